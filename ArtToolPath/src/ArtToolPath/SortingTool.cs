/*
 * Reorders the tool paths on one sheet, each identified as an (entity, tool path index) pair, and
 * writes the result back to the database as the sheet's new cut order. Each public method packs
 * its argument into an object array and calls Sort. Sort collects the sheet's paths in their
 * current cut-order order and pulls out "Grams" paths. It runs the chosen strategy and flattens
 * the groups it returns. It then enforces hole, group and cleanup-pass ordering rules, appends the
 * Grams paths and saves. The cell and sequence strategies set cleanup passes aside first, and
 * GroupByOutsideShape reinserts them behind the paths they clean.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;
using DataTools;
using ArtDataSet;
using CaldaRen.DelegateTypes;
using CaldaRen.Collections.Generic;

namespace ArtToolPath
{
    public partial class SortingTool
    {
        /// <summary>
        /// Database that supplies the sheet's entities, cut-order indices, groups and top-level
        /// status, and that receives the new order in ApplyCutOrder; set once in the constructor.
        /// </summary>
        private ArtDataSet.ArtTSDataBase dataBase;

        public SortingTool(ArtDataSet.ArtTSDataBase db)
        {
            this.dataBase = db;
        }

        /// <summary>
        /// For each item in sequence, finds the entity it belongs to and moves
        /// that entity to the position indicated by the item
        /// </summary>
        public void StartPointSortBySequence(List<Vector3D> sequence, int sheetNo)
        {
            // Sort's ByPath case casts args[0] back to List<Vector3D>, so the sequence must be the
            // first and only element.
            object[] arg = { sequence };

            this.Sort(StartPointSortType.ByPath, sheetNo, arg);
        }

        /// <summary>
        /// Group entities into cells by location
        /// </summary>
        /// <param name="numColumns">Desired number of cells for the sort</param>
        public void SortByColumns(int numColumns, int sheetNo)
        {
            // Sort unboxes args[0] as an int; a count of 1 or less puts every path into one cell.
            object[] arg = { numColumns };

            this.Sort(StartPointSortType.ByColumns, sheetNo, arg);
        }

        /// <summary>
        /// Group entities into cells by location
        /// </summary>
        /// <param name="numRows">Desired number of cells for the sort</param>
        public void SortByRows(int numRows, int sheetNo)
        {
            // Same packing as SortByColumns; the count becomes the number of horizontal bands.
            object[] arg = { numRows };

            this.Sort(StartPointSortType.ByRows, sheetNo, arg);
        }

        public void SortMinDist(int sheetNo)
        {
            // MinDist needs no arguments, and Sort never reads args for this case, so an empty
            // array is enough.
            this.Sort(StartPointSortType.MinDist, sheetNo, new object[0]);
        }

        /// <summary>
        /// Assigns each path to the nearest point of the sequence and orders the paths
        /// by that point, then by their distance to it.
        /// </summary>
        public static List<List<KeyValuePair<Entity, int>>> StartPointSortBySequenceInternal(
            List<Vector3D> sequence, List<KeyValuePair<Entity, int>> completePathList)
        {
            // With no reference points, the paths come back unchanged as a single group, without
            // the cleanup split or outside-shape grouping.
            if (sequence == null || sequence.Count == 0)
            {
                List<List<KeyValuePair<Entity, int>>> result = new List<List<KeyValuePair<Entity, int>>>();
                result.Add(completePathList);
                return result;
            }
            List<KeyValuePair<Entity, Int32>> list;
            List<KeyValuePair<Entity, Int32>> listOpeningChecks;
            // Cleanup passes are kept out of the nearest-point assignment; GroupByOutsideShape
            // later places each one right after the path it cleans up.
            SplitCleanupPasses(completePathList, out list, out listOpeningChecks);

            List<Vector3D> startPoints = new List<Vector3D>();
            foreach (KeyValuePair<Entity, Int32> kvp in list)
            {
                // startPoints is parallel to list, so startPoints[i] always belongs to list[i].
                startPoints.Add(kvp.Key.GetToolPath(kvp.Value).StartPoint.ToVector3D());
            }

            // One bucket per sequence point, created lazily, so points that attract no path stay
            // null and are skipped when combining.
            List<KeyValuePair<Entity, Int32>>[] listOfNewOrders =
                new List<KeyValuePair<Entity, int>>[sequence.Count];
            List<Double>[] listOfDistances = new List<Double>[sequence.Count];
            for (Int32 i = 0; i < startPoints.Count; i++)
            {
                Vector3D startPoint = startPoints[i];
                Double minDistance = Double.PositiveInfinity;
                Int32 index = 0;
                for (Int32 j = 0; j < sequence.Count; j++)
                {
                    Vector3D refPoint = sequence[j];
                    Double distance = (startPoint - refPoint).Length;
                    // Strict < means a tie goes to the earliest sequence point: a start at (0,0)
                    // against points (3,4), (0,5), (5,0) gives distance 5 each time and lands in
                    // bucket 0.
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        index = j;
                    }
                }
                if (listOfNewOrders[index] == null)
                {
                    listOfNewOrders[index] = new List<KeyValuePair<Entity, int>>();
                    listOfDistances[index] = new List<Double>();
                }
                listOfNewOrders[index].Add(list[i]);
                listOfDistances[index].Add(minDistance);
            }
            for (Int32 j = 0; j < listOfNewOrders.Length; j++)
            {
                if (listOfNewOrders[j] != null)
                {
                    KeyValuePair<Entity, int>[] lnj = listOfNewOrders[j].ToArray();
                    Double[] dnj = listOfDistances[j].ToArray();
                    // Sorts each bucket by distance to its point, nearest first, by sorting the
                    // distance keys and carrying the paths along; Array.Sort is not stable, so
                    // equal distances can come out in any order.
                    Array.Sort(dnj, lnj);
                    listOfNewOrders[j] = new List<KeyValuePair<Entity, int>>(lnj);
                }
            }
            List<KeyValuePair<Entity, int>> combineOrders = new List<KeyValuePair<Entity, int>>();
            // Buckets are joined in sequence order, so all paths nearest point 0 come before those
            // nearest point 1, and so on.
            for (Int32 j = 0; j < listOfNewOrders.Length; j++)
            {
                if (listOfNewOrders[j] != null)
                {
                    combineOrders.AddRange(listOfNewOrders[j]);
                }
            }
            return GroupByOutsideShape(combineOrders, listOpeningChecks);
        }

        /// <summary>
        /// Sorts the completePathList by the grouping or cleanup operations: opening check, hole, shape cleanup
        /// </summary>
        private static List<List<KeyValuePair<Entity, int>>> GroupByOutsideShape(List<KeyValuePair<Entity, int>>
            listofPathsToCheck, List<KeyValuePair<Entity, int>> listOfPathToCheckOpeningsFor)
        {
            // listOfShapes keeps the first-appearance order of entities whose own paths count as
            // outside cuts, and that order decides the output order. shapesToRoaks maps an outside
            // shape to the inner paths under it. shapesToCheckOpennings maps an entity to its own
            // tool path indices.
            List<Entity> listOfShapes = new List<Entity>();
            Dictionary<Entity, List<KeyValuePair<Entity, int>>> shapesToRoaks = new Dictionary<Entity, List<KeyValuePair<Entity, int>>>();
            Dictionary<Entity, List<int>> shapesToCheckOpennings = new Dictionary<Entity, List<int>>();
            foreach (KeyValuePair<Entity, int> kvp in listofPathsToCheck)
            {
                // A path counts as the entity's own outside cut when the entity is itself an
                // outside shape, has no outside shape, or has a closed outside shape with no
                // closed tool paths. Otherwise the path is filed under its outside shape.
                Entity e = kvp.Key;
                // opening checks
                if (kvp.Key.IsOutsideShape ||
                        (kvp.Key.OutsideShape == null || ((kvp.Key.OutsideShape is ClosedShape && kvp.Key.OutsideShape.ClosedToolPathCount() == 0))))
                {
                    if (!listOfShapes.Contains(e))
                    {
                        listOfShapes.Add(e);
                    }
                    if (!shapesToCheckOpennings.ContainsKey(e))
                    {
                        shapesToCheckOpennings[e] = new List<Int32>();
                    }
                    shapesToCheckOpennings[e].Add(kvp.Value);
                }
                else
                {
                    if (!shapesToRoaks.ContainsKey(e.OutsideShape))
                    {
                        shapesToRoaks[e.OutsideShape] = new List<KeyValuePair<Entity, int>>();
                    }
                    shapesToRoaks[e.OutsideShape].Add(kvp);
                }
            }
            // orphaned
            foreach (Entity e in (new List<Entity>(shapesToRoaks.Keys)))
            {
                if (shapesToCheckOpennings.ContainsKey(e))
                {
                    continue;
                }
                // The cast and the first link.Source read require e to be a ClosedShape whose
                // first closed tool path has a previous link.
                LinkData link = ((ClosedShape)e).GetClosedToolPath(0).PreviousLink;
                ClosedShape furthestLinkSource;
                // Walks the PreviousLink chain back until a tool path has no previous link; the
                // source reached last takes over e's inner paths.
                do
                {
                    furthestLinkSource = link.Source;
                    Int32 furthestLinkSourceToolpathIndex = link.SourceToolpathIndex;
                    link = furthestLinkSource.GetClosedToolPath(furthestLinkSourceToolpathIndex).PreviousLink;
                } while (link != null);
                if (!shapesToRoaks.ContainsKey(furthestLinkSource))
                {
                    // With no list yet under the chain's source, e's list object is moved there as
                    // is.
                    shapesToRoaks[furthestLinkSource] = shapesToRoaks[e];
                }
                else
                {
                    // Merges the two lists, then rebuilds the source's list by filtering the
                    // original input, so the merged paths keep their input order rather than list
                    // order.
                    List<KeyValuePair<Entity, int>> newList = new List<KeyValuePair<Entity, int>>(shapesToRoaks[e]);
                    newList.AddRange(shapesToRoaks[furthestLinkSource]);
                    shapesToRoaks[furthestLinkSource].Clear();
                    shapesToRoaks[furthestLinkSource].AddRange(DelegateFunctions.Filter(listofPathsToCheck,
                            delegate(KeyValuePair<Entity, int> kvp) { return newList.Contains(kvp); }));
                }
                shapesToRoaks.Remove(e);
            }

            List<KeyValuePair<Entity, int>> result = new List<KeyValuePair<Entity, int>>();
            // For each shape in first-appearance order, its inner paths go out first and the
            // shape's own paths after them, so inner cuts come before the outside cut.
            foreach (Entity e in listOfShapes)
            {
                if (shapesToRoaks.ContainsKey(e))
                {
                    // Both calls reorder the lists in place, so the AddRange and foreach right
                    // after them see the reordered paths.
                    InterleaveCleanupPasses(shapesToRoaks[e]);
                    result.AddRange(shapesToRoaks[e]);
                }
                if (shapesToCheckOpennings.ContainsKey(e))
                {
                    InterleaveCleanupPasses(e, shapesToCheckOpennings[e]);
                    foreach (Int32 i in shapesToCheckOpennings[e])
                    {
                        result.Add(new KeyValuePair<Entity, int>(e, i));
                    }
                }
            }
            // put olines in regular cut order
            for (Int32 i = listOfPathToCheckOpeningsFor.Count - 1; i >= 0; i--)
            {
                KeyValuePair<Entity, int> kvp_i = listOfPathToCheckOpeningsFor[i];
                ToolPath tp_i = kvp_i.Key.GetRawToolPath(listOfPathToCheckOpeningsFor[i].Value);
                for (Int32 j = result.Count - 1; j >= 0; j--)
                {
                    KeyValuePair<Entity, int> kvp_j = result[j];
                    ToolPath tp_j = kvp_j.Key.GetRawToolPath(result[j].Value);
                    if (tp_j.CleanupPass == tp_i)
                    {
                        ToolPath tp = tp_j;
                        Int32 k = 0;
                        // Relies on a chain of cleanup passes sitting consecutively in
                        // listOfPathToCheckOpeningsFor, since i + k must stay in range and point
                        // to the next link. Example: A cleans P and B cleans A; then P, A, B end
                        // up adjacent in result.
                        do
                        {
                            KeyValuePair<Entity, int> kvp_ik = listOfPathToCheckOpeningsFor[i + k];
                            ToolPath tp_ik = kvp_ik.Key.GetRawToolPath(listOfPathToCheckOpeningsFor[i + k].Value);
                            result.Insert(j + 1 + k, listOfPathToCheckOpeningsFor[i + k]);
                            tp = tp_ik;
                            k++;
                        } while (tp.CleanupPass != null);
                        // Only the last matching path in result gets the insertions.
                        break;
                    }
                }
            }
            List<List<KeyValuePair<Entity, Int32>>> listOfSortedPaths = new List<List<KeyValuePair<Entity, Int32>>>();
            // Wrapped in an outer list only to match the strategy return type; Sort flattens it.
            listOfSortedPaths.Add(result);
            return listOfSortedPaths;
        }


        private void ApplyCutOrder(Int32 sheetNo, List<KeyValuePair<Entity, int>> cutOrder)
        {
            // Hands the full ordered list to the database, which makes it the cut order for the
            // sheet.
            dataBase.SetNewCutOrder(cutOrder, sheetNo);
        }

        /// <summary>
        /// For rastered entities, this re-orders its operations to cut one inside
        /// at a time (rather than all of the exterior operations, then all the insides)
        /// </summary>
        /// <param name="completePathList"></param>
        private static void InterleaveCleanupPasses(List<KeyValuePair<Entity, Int32>> completePathList)
        {
            // Partitions a copy of the list into classes of equivalent paths (see equiv), each
            // class keeping its first-seen order.
            List<KeyValuePair<Entity, Int32>> completePathListCopy = new List<KeyValuePair<Entity, int>>(completePathList);
            List<List<KeyValuePair<Entity, Int32>>> listOfLists = new List<List<KeyValuePair<Entity, int>>>();
            while (completePathListCopy.Count > 0)
            {
                List<KeyValuePair<Entity, Int32>> list;
                listOfLists.Add(list = new List<KeyValuePair<Entity, int>>());
                list.Add(completePathListCopy[0]);
                completePathListCopy.RemoveAt(0);
                for (Int32 i = 0; i < completePathListCopy.Count; i++)
                {
                    if (equiv(list[0], completePathListCopy[i]))
                    {
                        list.Add(completePathListCopy[i]);
                        completePathListCopy.RemoveAt(i);
                        // Steps back so the element that shifted into slot i after RemoveAt is
                        // still checked.
                        i--;
                    }
                }
            }
            foreach (List<KeyValuePair<Entity, Int32>> list in listOfLists)
            {
                // A list with a single path has nothing to reorder.
                if (completePathList.Count != 1)
                {
                    Int32 roakIndex = -1;
                    for (Int32 i = 0; i < list.Count; i++)
                    {
                        if (list[i].Key.GetToolPath(list[i].Value).IsCleanupPass)
                        {
                            roakIndex = i;
                            break;
                        }
                    }
                    if (roakIndex >= 0)
                    {
                        // Moves every non-cleanup path after the class's first cleanup pass to
                        // just before that pass, keeping their relative order. Example: class [C,
                        // P1, P2] with C a cleanup pass becomes P1, P2, C in completePathList.
                        for (Int32 j = roakIndex + 1; j < list.Count; j++)
                        {
                            if (!list[j].Key.GetToolPath(list[j].Value).IsCleanupPass)
                            {
                                completePathList.Remove(list[j]);
                                completePathList.Insert(completePathList.IndexOf(list[roakIndex]), list[j]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Two paths are equivalent when their entities share an EntityID and following CleanupPass
        /// links from each ends at the same ToolPath object. A path with no cleanup pass ends at
        /// itself, so it matches only paths whose chain ends at it.
        /// </summary>
        private static Boolean equiv(KeyValuePair<Entity, Int32> a, KeyValuePair<Entity, Int32> b)
        {
            if (a.Key.EntityID != b.Key.EntityID)
            {
                return false;
            }
            ToolPath tp = a.Key.GetToolPath(a.Value);
            while (tp.CleanupPass != null)
            {
                tp = tp.CleanupPass;
            }
            ToolPath tp2 = b.Key.GetToolPath(b.Value);
            while (tp2.CleanupPass != null)
            {
                tp2 = tp2.CleanupPass;
            }
            return tp == tp2;
        }

        /// <summary>
        /// Wraps the entity's indices as pairs, reorders them with the list overload, and writes
        /// them back into the same list object, so any dictionary holding that list sees the new
        /// order.
        /// </summary>
        private static void InterleaveCleanupPasses(Entity entity, List<Int32> listOfTpiForAnEntity)
        {
            List<KeyValuePair<Entity, Int32>> listOfPaths = new List<KeyValuePair<Entity, int>>();
            foreach (Int32 tpi in listOfTpiForAnEntity)
            {
                listOfPaths.Add(new KeyValuePair<Entity, int>(entity, tpi));
            }
            listOfTpiForAnEntity.Clear();
            InterleaveCleanupPasses(listOfPaths);
            foreach (KeyValuePair<Entity, Int32> kvp in listOfPaths)
            {
                listOfTpiForAnEntity.Add(kvp.Value);
            }
        }

        /// <summary>
        /// Plain ascending order, so the SortedDictionary of cells lists cell 0 first.
        /// </summary>
        private sealed class AscendingIntComparer : IComparer<Int32>
        {
            Int32 IComparer<int>.Compare(Int32 x, Int32 y)
            {
                return x.CompareTo(y);
            }
        }

        private static List<List<KeyValuePair<Entity, int>>> SortIntoCells(Boolean byColumns,
            int numCells, List<KeyValuePair<Entity, int>> pathList)
        {
            List<KeyValuePair<Entity, int>> paths;
            List<KeyValuePair<Entity, int>> cleanupPaths;
            SplitCleanupPasses(pathList, out paths, out cleanupPaths);
            SortedDictionary<Int32, List<KeyValuePair<Entity, Int32>>> cellNumberToList = new SortedDictionary<int, List<KeyValuePair<Entity, int>>>(new AscendingIntComparer());
            // Bounds cover only the start points of non-cleanup paths.
            Bounds bounds = Bounds.NoBounds;
            foreach (KeyValuePair<Entity, Int32> kvp in paths)
            {
                ToolPath toolPath = kvp.Key.GetToolPath(kvp.Value);
                DPoint3D point = toolPath.StartPoint;
                bounds = bounds.Combine(point);
            }
            if (byColumns)
            {
                if (numCells > 1)
                {
                    // Each cell is span / (numCells - 1) wide and the grid starts half a cell
                    // early, so the extreme points fall in cell centers. Example: X from 0 to 10
                    // with 3 cells gives width 5 and start -2.5; x = 0 maps to 0.5 and cell 0, x =
                    // 4 maps to 1.3 and cell 1, x = 10 maps to 2.5 and cell 2.
                    Double XMax = bounds.XMax - bounds.XMin;
                    Double cellWidth = XMax / (numCells - 1);
                    Double newXMin = bounds.XMin - (cellWidth / 2);
                    foreach (KeyValuePair<Entity, Int32> kvp in paths)
                    {
                        Double curX = kvp.Key.GetToolPath(kvp.Value).StartPoint.X;
                        // A zero width, when all start X values are equal, sends everything to
                        // cell 0. The cast truncates toward zero, and the clamps below keep
                        // rounding at the edges inside 0 to numCells - 1.
                        Int32 cellIndex = (int)(((cellWidth == 0.0) ? 0.0 : ((curX- newXMin) / cellWidth)));
                        if (cellIndex < 0)
                        {
                            cellIndex = 0;
                        }
                        else if (cellIndex >= numCells)
                        {
                            cellIndex = numCells - 1;
                        }
                        if (!cellNumberToList.ContainsKey(cellIndex))
                        {
                            cellNumberToList.Add(cellIndex, new List<KeyValuePair<Entity, int>>());
                        }
                        cellNumberToList[cellIndex].Add(kvp);
                    }
                }
                else
                {
                    cellNumberToList.Add(0, new List<KeyValuePair<Entity, int>>(paths));
                }

                // Serpentine order: sorted by Y ascending in one column, descending in the next.
                // Only cells that received paths exist in the dictionary, so an empty column does
                // not flip the direction.
                bool ascending = true;
                foreach (List<KeyValuePair<Entity, int>> cell in cellNumberToList.Values)
                {
                    KeyValuePair<Entity, int>[] cellPaths = cell.ToArray();
                    Double[] cellKeys = new Double[cellPaths.Length];
                    for (Int32 i = 0; i < cellPaths.Length; i++)
                    {
                        cellKeys[i] = cellPaths[i].Key.GetToolPath(cellPaths[i].Value).StartPoint.Y;
                    }
                    // Array.Sort is not stable, so paths with equal Y can come out in any order
                    // within a cell.
                    Array.Sort(cellKeys, cellPaths);
                    if (!ascending)
                    {
                        Array.Reverse(cellPaths);
                    }
                    ascending = !ascending;
                    cell.Clear();
                    cell.AddRange(cellPaths);
                }
            }
            else
            {
                if (numCells > 1)
                {
                    // Mirrors the column case on Y: with Y from 0 to 10 and 3 rows, the row height
                    // is 5 and the grid starts at -2.5.
                    Double YMax = bounds.YMax - bounds.YMin;
                    Double cellHeight = YMax / (numCells - 1);
                    Double newYMin = bounds.YMin - (cellHeight / 2);
                    foreach (KeyValuePair<Entity, Int32> kvp in paths)
                    {
                        Double curY = kvp.Key.GetToolPath(kvp.Value).StartPoint.Y;
                        Int32 cellIndex = (int)((cellHeight == 0.0) ? 0.0 : (curY - newYMin) / cellHeight);
                        if (cellIndex < 0)
                        {
                            cellIndex = 0;
                        }
                        else if (cellIndex >= numCells)
                        {
                            cellIndex = numCells - 1;
                        }
                        if (!cellNumberToList.ContainsKey(cellIndex))
                        {
                            cellNumberToList.Add(cellIndex, new List<KeyValuePair<Entity, int>>());
                        }
                        cellNumberToList[cellIndex].Add(kvp);
                    }
                }
                else
                {
                    cellNumberToList.Add(0, new List<KeyValuePair<Entity, int>>(paths));
                }

                // Rows alternate between ascending and descending X, counting only rows that have
                // paths.
                bool ascending = true;
                foreach (List<KeyValuePair<Entity, int>> cell in cellNumberToList.Values)
                {
                    KeyValuePair<Entity, int>[] cellPaths = cell.ToArray();
                    Double[] cellKeys = new Double[cellPaths.Length];
                    for (Int32 j = 0; j < cellPaths.Length; j++)
                    {
                        cellKeys[j] = cellPaths[j].Key.GetToolPath(cellPaths[j].Value).StartPoint.X;
                    }
                    Array.Sort(cellKeys, cellPaths);
                    if (!ascending)
                    {
                        Array.Reverse(cellPaths);
                    }
                    ascending = !ascending;
                    cell.Clear();
                    cell.AddRange(cellPaths);
                }
            }
            List<KeyValuePair<Entity, int>> combined = new List<KeyValuePair<Entity, int>>();
            foreach (List<KeyValuePair<Entity, int>> cell in cellNumberToList.Values)
            {
                combined.AddRange(cell);
            }
            // Cell order only sets the first appearance of each outside shape; GroupByOutsideShape
            // still gathers inner paths with their shape and restores the cleanup passes.
            return GroupByOutsideShape(combined, cleanupPaths);
        }

        /// <summary>
        /// Both outputs keep the input order; a path goes to cleanupPaths when its tool path
        /// reports IsCleanupPass.
        /// </summary>
        private static void SplitCleanupPasses(List<KeyValuePair<Entity, int>> pathList,
            out List<KeyValuePair<Entity, int>> otherPaths,
            out List<KeyValuePair<Entity, int>> cleanupPaths)
        {
            cleanupPaths = new List<KeyValuePair<Entity, int>>();
            otherPaths = new List<KeyValuePair<Entity, int>>();
            foreach (KeyValuePair<Entity, Int32> kvp in pathList)
            {
                if (kvp.Key.GetToolPath(kvp.Value).IsCleanupPass)
                {
                    cleanupPaths.Add(kvp);
                }
                else
                {
                    otherPaths.Add(kvp);
                }
            }
        }

        private void Sort(StartPointSortType sortType, int sheetNo,
            object[] args)
        {
            List<List<KeyValuePair<Entity, int>>> doHere;
            // Paths arrive sorted by current cut-order index, which sets the tie order the
            // strategies start from.
            List<KeyValuePair<Entity, int>> componentEntities =
                this.GetPathsOnSheet(sheetNo);
            // Removes Grams paths from componentEntities in place, so they must be taken out
            // before a strategy sees the list.
            List<KeyValuePair<Entity, int>> noCutorder =
                this.ExtractGramsPaths(componentEntities);
            switch (sortType)
            {
                case StartPointSortType.ByColumns:
                    doHere = SortIntoCells(true, ((int)args[0]), componentEntities);
                    break;
                case StartPointSortType.ByRows:
                    doHere = SortIntoCells(false, ((int)args[0]), componentEntities);
                    break;
                case StartPointSortType.ByPath:
                    doHere = StartPointSortBySequenceInternal((List<Vector3D>)args[0], componentEntities);
                    break;
                case StartPointSortType.MinDist:
                    doHere = SortByMinDistance(componentEntities);
                    break;
                default:
                    // Any sort type without a case here throws instead of leaving the cut order
                    // untouched.
                    throw new ArgumentException("غave;", "a");
            }
            List<KeyValuePair<Entity, int>> orderedEntities = new List<KeyValuePair<Entity, int>>();
            foreach (List<KeyValuePair<Entity, int>> list in doHere)
            {
                orderedEntities.AddRange(list);
            }
            // Constraints are applied to the strategy's order before the Grams paths are appended,
            // so Grams paths are neither reordered nor constrained and always end the cut order.
            this.ApplyOrderingConstraints(orderedEntities);
            orderedEntities.AddRange(noCutorder);
            this.ApplyCutOrder(sheetNo, orderedEntities);
        }

        private List<KeyValuePair<Entity, int>> ExtractGramsPaths(List<KeyValuePair<Entity, int>> pathList)
        {
            List<KeyValuePair<Entity, int>> list = new List<KeyValuePair<Entity, int>>();
            // Walks backwards so RemoveAt does not shift entries not yet visited; Insert(0) keeps
            // the removed paths in their original relative order.
            for (int i = pathList.Count - 1; i >= 0; i--)
            {
                if (pathList[i].Key.Properties.ContainsKey("Grams"))
                {
                    list.Insert(0, pathList[i]);
                    pathList.RemoveAt(i);
                }
            }
            return list;
        }

        private List<KeyValuePair<Entity, int>> GetPathsOnSheet(int sheetNo)
        {
            Entity entity;
            List<KeyValuePair<Entity, int>> list = new List<KeyValuePair<Entity, int>>();
            // One pair per tool path index of every individual entity on the sheet.
            foreach (ArtDataSet.Entity component in dataBase.EntitiesOnSheetNumber(sheetNo).AllIndividualEntities())
            {
                entity = component;
                for (Int32 j = 0; j < entity.GetToolPaths().Count; j++)
                {
                    list.Add(new KeyValuePair<Entity, int>(entity, j));
                }
            }
            // Orders pairs by their current database cut-order index, putting pairs with no index
            // last (see CompareCutOrderIndex).
            list.Sort(this.CompareCutOrderIndex);
            return list;
        }

        /// <summary>
        /// Flattens the sheet into its top-level entities, the components of complex shapes, and
        /// the holes and open contours of closed shapes, one level below each closed shape.
        /// </summary>
        private List<Entity> GetEntitiesOnSheet(int sheetNo)
        {
            Entity figureOutTopLevelShape;
            List<Entity> completeEntitiesList = new List<Entity>();
            foreach (ArtDataSet.Entity entity in dataBase.EntitiesOnSheetNumber(sheetNo))
            {
                figureOutTopLevelShape = entity;
                completeEntitiesList.Add(figureOutTopLevelShape);
                if (figureOutTopLevelShape is IComplexShape)
                {
                    foreach (Entity component in ((IComplexShape)figureOutTopLevelShape).ComponentShapes)
                    {
                        completeEntitiesList.Add(component);
                        if (component is ClosedShape)
                        {
                            ClosedShape cs = (ClosedShape)component;
                            foreach (ClosedShape hole in cs.Holes)
                            {
                                completeEntitiesList.Add(hole);
                            }
                            foreach (OpenContour oc in cs.OpenContours)
                            {
                                completeEntitiesList.Add(oc);
                            }
                        }
                    }
                }
                else if (figureOutTopLevelShape is ClosedShape)
                {
                    ClosedShape cs = (ClosedShape)figureOutTopLevelShape;
                    foreach (ClosedShape hole in cs.Holes)
                    {
                        completeEntitiesList.Add(hole);
                    }
                    foreach (OpenContour oc in cs.OpenContours)
                    {
                        completeEntitiesList.Add(oc);
                    }
                }
            }
            return completeEntitiesList;
        }

        /// <summary>
        /// partitions into several ordered chains. Holes and internal shapes must be cut before their outside shapes.
        /// Multiple operations on the same shape must be kept in order
        /// </summary>
        /// <param name="cutList"></param>
        private void ApplyOrderingConstraints(IList<KeyValuePair<Entity, Int32>> cutList)
        {
            // Gathers every constraint before the single reorder call, because Sort uses cutList
            // itself afterwards and not a returned list.
            List<PartiallyOrderedSet<KeyValuePair<Entity,Int32>>.Constraint> mainConstraints = 
                new List<PartiallyOrderedSet<KeyValuePair<Entity, int>>.Constraint>();
            mainConstraints.AddRange(HoleConstraints(cutList));
            mainConstraints.AddRange(GroupConstraints(cutList, dataBase));
            mainConstraints.AddRange(CleanupPassConstraints(cutList));
            PartiallyOrderedSet<KeyValuePair<Entity, int>>.MinimumReorder(cutList, mainConstraints);
        }

        /// <summary>
        /// Cut any holes inside of a shape before cutting that shape.
        /// </summary>
        private static List<PartiallyOrderedSet<KeyValuePair<Entity,Int32>>.Constraint> HoleConstraints(IList<KeyValuePair<Entity, Int32>> cutList)
        {
            List<PartiallyOrderedSet<KeyValuePair<Entity, Int32>>.Constraint> constraints =
                new List<PartiallyOrderedSet<KeyValuePair<Entity, int>>.Constraint>();
            Dictionary<Entity, Entity> holesToOuterShapes = 
                new Dictionary<Entity,Entity>();
            Dictionary<Entity, List<KeyValuePair<Entity, Int32>>> pathDictionary = 
                new Dictionary<Entity, List<KeyValuePair<Entity, Int32>>>();

            // Maps each entity to its paths in cutList and records the holes and open contours of
            // closed shapes against their parent. A hole belonging to two closed shapes in the
            // list would make Add throw.
            foreach (KeyValuePair<Entity, Int32> ees in cutList)
            {
                if (!pathDictionary.ContainsKey(ees.Key))
                {
                    pathDictionary.Add(ees.Key, new List<KeyValuePair<Entity, int>>());
                    if (ees.Key is ClosedShape)
                    {
                        foreach (OpenContour oc in ((ClosedShape)ees.Key).OpenContours)
                        {
                            holesToOuterShapes.Add(oc, ees.Key);
                        }
                        foreach (ClosedShape cs in ((ClosedShape)ees.Key).Holes)
                        {
                            holesToOuterShapes.Add(cs, ees.Key);
                        }
                    }
                }
                pathDictionary[ees.Key].Add(ees);
            }
            foreach (KeyValuePair<Entity, List<KeyValuePair<Entity, int>>> kvp in pathDictionary)
            {
                
                // A constraint is made only when the hole and its parent both have paths in
                // cutList, pairing every inner path with every outer path; 2 hole paths and 3
                // outer paths give 6 constraints.
                if (holesToOuterShapes.ContainsKey(kvp.Key) && pathDictionary.ContainsKey(holesToOuterShapes[kvp.Key]))
                {
                    List<KeyValuePair<Entity, int>> outsideShape = pathDictionary[holesToOuterShapes[kvp.Key]];
                    foreach (KeyValuePair<Entity, int> inner in kvp.Value)
                    {
                        foreach (KeyValuePair<Entity, int> outer in outsideShape)
                        {
                            constraints.Add(new PartiallyOrderedSet<KeyValuePair<Entity, int>>.Constraint(inner, outer));
                        }
                    }
                }
            }
            return constraints;
        }

        /// <summary>
        /// grouped entities get kept together in the cutorder
        /// </summary>
        private static List<PartiallyOrderedSet<KeyValuePair<Entity, int>>.Constraint> GroupConstraints(IList<KeyValuePair<Entity, int>> cutList, ArtTSDataBase doc)
        {
            List<PartiallyOrderedSet<KeyValuePair<Entity, int>>.Constraint> constraints = 
                new List<PartiallyOrderedSet<KeyValuePair<Entity, int>>.Constraint>();
            Dictionary<Group, KeyValuePair<List<KeyValuePair<Entity, Int32>>,
                List<KeyValuePair<Entity, Int32>>>> groupToStartPointListsAndAfterList =
                    new Dictionary<Group, KeyValuePair<List<KeyValuePair<Entity, Int32>>,
                        List<KeyValuePair<Entity, Int32>>>>();
            foreach (KeyValuePair<Entity, Int32> item in cutList)
            {
                // Only paths of top-level shapes, or paths whose outside shape is SimpleText, take
                // part; others get no group constraints here.
                if (item.Key.OutsideShape is SimpleText || doc.IsTopLevelShape(item.Key))
                {
                    Group group = doc.GetContainingGroup(item.Key);
                    if (group != null)
                    {
                        if (!groupToStartPointListsAndAfterList.ContainsKey(group))
                        {
                            groupToStartPointListsAndAfterList.Add(group, new KeyValuePair<List<KeyValuePair<Entity, int>>,
                                List<KeyValuePair<Entity, int>>>(new List<KeyValuePair<Entity, int>>(),
                                    new List<KeyValuePair<Entity, int>>()));
                        }
                        // Key collects a group's outside-shape paths and Value its other paths.
                        if (item.Key.IsOutsideShape)
                        {
                            groupToStartPointListsAndAfterList[group].Key.Add(item);
                        }
                        else
                        {
                            groupToStartPointListsAndAfterList[group].Value.Add(item);
                        }
                    }
                }
            }
            foreach (KeyValuePair<List<KeyValuePair<Entity, int>>, List<KeyValuePair<Entity, int>>> kvp in groupToStartPointListsAndAfterList.Values)
            {
                // Constraints exist only for groups with both kinds of path. Each non-outside path
                // comes first in the pair, as the inner path does in HoleConstraints.
                if (kvp.Key.Count > 0 && kvp.Value.Count > 0)
                {
                    foreach (KeyValuePair<Entity, int> after in kvp.Value)
                    {
                        foreach (KeyValuePair<Entity, int> fist in kvp.Key)
                        {
                            constraints.Add(new PartiallyOrderedSet<KeyValuePair<Entity,int>>.Constraint(after, fist));
                        }
                    }
                }
            }
            return constraints;
        }

        private static List<PartiallyOrderedSet<KeyValuePair<Entity,int>>.Constraint> CleanupPassConstraints(IList<KeyValuePair<Entity, Int32>> cutList)
        {
            List<PartiallyOrderedSet<KeyValuePair<Entity,int>>.Constraint> results = 
                new List<PartiallyOrderedSet<KeyValuePair<Entity, int>>.Constraint>();
            Dictionary<Entity, List<Int32>> entityToToolpaths = 
                new Dictionary<Entity, List<int>>();
            foreach (KeyValuePair<Entity, Int32> kvp in cutList)
            {
                if (!entityToToolpaths.ContainsKey(kvp.Key))
                {
                    entityToToolpaths.Add(kvp.Key, new List<Int32>());
                }
                entityToToolpaths[kvp.Key].Add(kvp.Value);
            }
            foreach (KeyValuePair<Entity, List<Int32>> kvp in entityToToolpaths)
            {
                // An entity with a single path in cutList has nothing to order against.
                if (kvp.Value.Count > 1)
                {
                    Dictionary<Int32, Int32> cleanupPassIndexes = new Dictionary<int, int>();
                    Int32 index = 0;
                    IList<ToolPath> tps = kvp.Key.GetRawToolPaths();
                    // Maps the raw index of each cleanup pass to the index of the tool path it
                    // cleans; only cleanup passes found in the same raw list are recorded.
                    foreach (ToolPath tp in tps)
                    {
                        if (tp.CleanupPass != null)
                        {
                            Int32 cpIndex = tps.IndexOf(tp.CleanupPass);
                            if (cpIndex >= 0 && !cleanupPassIndexes.ContainsKey(cpIndex))
                            {
                                cleanupPassIndexes.Add(cpIndex, index);
                            }
                        }
                        index++;
                    }
                    Dictionary<Int32, List<Int32>> algorithm = new Dictionary<int, List<int>>();
                    foreach (KeyValuePair<Int32, Int32> oo in cleanupPassIndexes)
                    {
                        Int32 startAt = oo.Value;
                        // Climbs from a cleanup pass's parent to the root of its chain. Example: 0
                        // is cleaned by 1 and 1 by 2, giving map {1→0, 2→1}; both 1 and 2 reach
                        // root 0. The chains must not loop, or this loop never ends.
                        while (cleanupPassIndexes.ContainsKey(startAt))
                        {
                            startAt = cleanupPassIndexes[startAt];                            
                        }
                        if (!algorithm.ContainsKey(startAt))
                        {
                            algorithm.Add(startAt, new List<Int32>());
                        }
                        algorithm[startAt].Add(oo.Key);
                    }
                    foreach (KeyValuePair<Int32, List<Int32>> kvpO in algorithm)
                    {
                        // Adds root-before-cleanup constraints only for roots and cleanup passes
                        // that are in cutList; in the example that means (0 before 1) and (0
                        // before 2).
                        if (kvp.Value.Contains(kvpO.Key))
                        {
                            foreach (Int32 i in kvpO.Value)
                            {
                                if (kvp.Value.Contains(i))
                                {
                                    results.Add(
                                        new PartiallyOrderedSet<KeyValuePair<Entity,int>>.Constraint(
                                        new KeyValuePair<Entity,int>(kvp.Key,kvpO.Key), new KeyValuePair<Entity, int>(kvp.Key, i)));
                                }
                            }
                        }
                    }
                }
            }
            return results;
        }

        private int CompareCutOrderIndex(KeyValuePair<Entity, int> first, KeyValuePair<Entity, int> second)
        {
            // -1 is treated as having no place in the current cut order.
            int aIndex = dataBase.GetCutorderIndexOf(first);
            int bIndex = dataBase.GetCutorderIndexOf(second);
            // Equal indices, including both -1, compare as equal.
            if (aIndex == bIndex)
            {
                return 0;
            }
            // A path without an index sorts after any path that has one.
            if (aIndex == -1)
            {
                return 1;
            }
            if (bIndex == -1)
            {
                return -1;
            }
            return aIndex.CompareTo(bIndex);
        }
    }
}
