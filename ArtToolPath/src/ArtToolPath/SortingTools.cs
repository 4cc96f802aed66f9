/*
 * Reorders the cutting sequence of one sheet's toolpaths and writes it back to the database. Each
 * public sort calls SortInternal. SortInternal builds (entity, path index) entries for the sheet
 * in the current database cut order and sets aside entries flagged with a ToolOrder property. It
 * reorders the rest with the chosen strategy, appends the set-aside entries and passes the
 * flattened list to db.SetNewCutOrder. The column, row and sequence strategies here first split
 * off cleanup passes and order the remaining paths. They then regroup paths under their outside
 * shape and reinsert each cleanup pass chain right after the path that owns it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtGeometry;
using ArtDataSet;
using CaldaRen.DelegateTypes;

namespace ArtToolPath
{
    public partial class SortingTool
    {
        /// <summary>
        /// Source of the sheet's entities and current cut order, and the target that receives the
        /// new order; set once in the constructor.
        /// </summary>
        ArtTSDataBase db;

        public SortingTool(ArtTSDataBase db)
        {
            this.db = db;
        }


        /// <summary>
        /// Orders paths by the nearest point of sequence, taking the points in list order; with a
        /// null or empty sequence the database order is kept, except that ToolOrder entries move to
        /// the end.
        /// </summary>
        public void StartPointSortBySequence(List<Vector3D> sequence, int sheetNo)
        {
            SortInternal(StartPointSortType.ByPath, sheetNo, sequence);
        }

        /// <summary>
        /// Splits start points into numColumns vertical bands by X and walks them as a serpentine
        /// by Y; a value of 1 or less yields a single band sorted by ascending Y.
        /// </summary>
        public void SortByColumns(int numColumns , int sheetNo)
        {
            SortInternal(StartPointSortType.ByColumns, sheetNo, numColumns);
        }

        /// <summary>
        /// Splits start points into numRows horizontal bands by Y and walks them as a serpentine by
        /// X; a value of 1 or less yields a single band sorted by ascending X.
        /// </summary>
        public void SortByRows(int numRows, int sheetNo)
        {
            SortInternal(StartPointSortType.ByRows, sheetNo, numRows);
        }

        /// <summary>
        /// Uses the minimum-distance strategy; like the other sorts, it replaces the sheet's stored
        /// cut order.
        /// </summary>
        public void SortMinDist(int sheetNo)
        {
            SortInternal(StartPointSortType.MinDist, sheetNo);
        }

        /// <summary>
        /// Assigns each non-cleanup path to the sequence point nearest its start point, orders each
        /// point's group by that distance and concatenates the groups in sequence order. Example:
        /// with S0=(0,0) and S1=(100,0), paths starting at (90,0), (5,0) and (60,0) go to S1 (10),
        /// S0 (5) and S1 (40), giving (5,0), then (90,0), (60,0). Ties go to the lower sequence
        /// index because only a strictly smaller distance replaces the best.
        /// </summary>
        public static List<List<KeyValuePair<Entity, int>>> StartPointSortBySequenceInternal(List<Vector3D> sequence, List<KeyValuePair<Entity, int>> completePathList)
        {
            // No sequence means no reordering: the list, cleanup passes included, is returned as
            // one group and skips the regrouping step.
            if (sequence == null || sequence.Count == 0)
            {
                var result = new List<List<KeyValuePair<Entity, int>>>();
                result.Add(completePathList);
                return result;
            }


            List<KeyValuePair<Entity, int>> completePathListClean;
            List<KeyValuePair<Entity, int>> completePathListCleanup;

            // Cleanup passes are kept out of the distance sort and are reinserted behind their
            // owning paths at the end.
            SeparateCleanup(completePathList, out completePathListClean, out completePathListCleanup);

            var startPoints = new List<Vector3D>();

            foreach (var item in completePathListClean)
            {
                startPoints.Add(item.Key.GetToolPath(item.Value).StartPoint.ToVector3D());
            }


            // Indexed by sequence point; a slot stays null until a path is assigned to it, and
            // null slots are skipped below. distanceList runs parallel, holding one distance per
            // assigned path.
            var resultList = new List<KeyValuePair<Entity, int>>[sequence.Count];
            var distanceList = new List<double>[sequence.Count];

            for (int i = 0; i < startPoints.Count; i++)
            {
                var sp = startPoints[i];
                double minDist = double.PositiveInfinity;
                int bestIndex = 0;
                for (int j = 0; j < sequence.Count; j++)
                {
                    var snp = sequence[j];
                    double dist = (sp - snp).Length;
                    if (dist < minDist)
                    {
                        minDist = dist;
                        bestIndex = j;
                    }
                }

                if (resultList[bestIndex] == null)
                {
                    resultList[bestIndex] = new List<KeyValuePair<Entity,int>>();
                    distanceList[bestIndex] = new List<double>();
                }

                resultList[bestIndex].Add(completePathListClean[i]);
                distanceList[bestIndex].Add(minDist);
            }

            for (int i = 0; i < resultList.Length; i++)
            {
                if (resultList[i] != null)
                {
                    var resArray = resultList[i].ToArray();
                    var distArray = distanceList[i].ToArray();
                    
                    // Sorts the paths using their distances as keys; Array.Sort is not stable, so
                    // paths at equal distance have no guaranteed order.
                    Array.Sort(distArray, resArray);
                    
                    resultList[i] = new List<KeyValuePair<Entity, int>>(resArray);
                }
            }

            var completeResult = new List<KeyValuePair<Entity, int>>();

            // Reading slots by index makes the group order follow the sequence order.
            for (int i = 0; i < resultList.Length; i++)
            {
                if (resultList[i] != null)
                {
                    completeResult.AddRange(resultList[i]);
                }
            }

            return StartPointSortBySequenceInternalCleanup(completeResult, completePathListCleanup);
        }

        /// <summary>
        /// Rebuilds one ordered list from the sorted clean paths. Paths of inner shapes whose
        /// outside shape has toolpaths are gathered under that outside shape. They are emitted
        /// before the outside shape's own paths, where the outside shape first appears. Each
        /// cleanup pass chain is then inserted right after its owning path. Returns a single group.
        /// </summary>
        private static List<List<KeyValuePair<Entity, int>>> StartPointSortBySequenceInternalCleanup(List<KeyValuePair<Entity, int>> cleanPathList, List<KeyValuePair<Entity, int>> cleanUpList)
        {

            var cleanShapes = new List<Entity>();
            var cleanUpDict = new Dictionary<Entity, List<KeyValuePair<Entity, int>>>();
            var cleanPathDict = new Dictionary<Entity, List<int>>();

            // cleanShapes keeps the first-seen order of shapes emitted directly and cleanPathDict
            // holds their path indices in input order. cleanUpDict holds inner-shape entries keyed
            // by their outside shape.
            foreach (var kvp in cleanPathList)
            {
                Entity e = kvp.Key;
                // A path is redirected to its outside shape only when its entity is not itself an
                // outside shape and the outside shape has toolpaths; otherwise it counts as its
                // own entity's path.
                if (!e.IsOutsideShape && e.OutsideShape != null && e.OutsideShape.ToolPaths.Count != 0)
                {
                    e = e.OutsideShape;
                    if (!cleanUpDict.ContainsKey(e))
                    {
                        cleanUpDict[e] = new List<KeyValuePair<Entity, int>>();
                    }
                    cleanUpDict[e].Add(kvp);
                    continue;
                }

                if (!cleanShapes.Contains(e))
                {
                    cleanShapes.Add(e);
                }

                if (!cleanPathDict.ContainsKey(e))
                {
                    cleanPathDict[e] = new List<int>();
                }
                cleanPathDict[e].Add(kvp.Value);

            }

            // Iterates a copy of the keys because entries are added and removed inside the loop.
            // An outside shape whose own paths are not in the list cannot anchor its group, so the
            // group moves to the shape at the start of that shape's link chain.
            foreach (var item in new List<Entity>(cleanUpDict.Keys))
            {
                if (cleanPathDict.ContainsKey(item))
                {
                    continue;
                }

                var tp = ((ClosedShape)item).ToolPaths[0];

                /////get previous cutorder
                var link = tp.PreviousLink;
                ClosedShape source;

                // Follows PreviousLink back through each source's linked toolpath until a link has
                // no predecessor; source ends as the first shape of the chain.
                do
                {
                    source = link.Source;
                    int tpInd = link.SourceToolpathIndex;
                    link = source.ToolPaths[tpInd].PreviousLink;
                }
                while (link != null);

                // When the chain's first shape already has a group, both groups are combined and
                // rebuilt by passing cleanPathList through DelegateFunctions.Filter with
                // membership in the combined list as the test.
                if (cleanUpDict.ContainsKey(source))
                {
                    var temp = new List<KeyValuePair<Entity, int>>(cleanUpDict[item]);
                    temp.AddRange(cleanUpDict[source]);
                    cleanUpDict[source].Clear();
                    cleanUpDict[source].AddRange(DelegateFunctions.Filter(cleanPathList, m => temp.Contains(m)));
                }
                else
                {
                    cleanUpDict[source] = cleanUpDict[item];
                }
                cleanUpDict.Remove(item);   
            }

            // Only keys present in cleanShapes are emitted; for each one, its inner-shape group
            // comes first, then its own paths.
            var mergedPathList = new List<KeyValuePair<Entity, int>>();

            foreach (Entity e in cleanShapes)
            {
                if (cleanUpDict.ContainsKey(e))
                {
                    SortCleanup(cleanUpDict[e]);
                    mergedPathList.AddRange(cleanUpDict[e]);
                }
                if (cleanPathDict.ContainsKey(e))
                {
                    SortCleanupPath(e, cleanPathDict[e]);
                    foreach (int ind in cleanPathDict[e])
                    {
                        mergedPathList.Add(new KeyValuePair<Entity, int>(e, ind));
                    }
                }
            }

            // Walks the cleanup passes from the end. A pass whose owner is itself a cleanup pass
            // finds no match while that owner is not yet inserted, so each chain goes in whole
            // when its first pass is reached. Example: P.CleanupPass = A1, A1.CleanupPass = A2,
            // cleanUpList [A1, A2]: i=1 finds nothing; i=0 finds P at j and inserts A1 at j+1 and
            // A2 at j+2. A chain's passes must be consecutive in cleanUpList, and a pass with no
            // matching owner is not inserted.
            for (int i = cleanUpList.Count - 1; i >= 0; i--)
            {
                var tp = cleanUpList[i].Key.GetRawToolPath(cleanUpList[i].Value);

                // Searches from the end, so the last path whose CleanupPass is this pass is
                // chosen; break stops after that first match.
                for (int j = mergedPathList.Count - 1; j >= 0; j--)
                {
                    var mtp = mergedPathList[j].Key.GetRawToolPath(mergedPathList[j].Value);
                    if (mtp.CleanupPass == tp)
                    {
                        var ctp = mtp;
                        int count = 0;
                        do
                        {
                            // Inserts cleanUpList entries i, i+1, ... in order right after the
                            // owning path; the loop runs while ctp.CleanupPass is not null, and
                            // since ctp is set to the pass just inserted, it ends once that pass
                            // has no further finishing pass.
                            mergedPathList.Insert(j + 1 + count, cleanUpList[i + count]);
                            ctp = cleanUpList[i + count].Key.GetRawToolPath(cleanUpList[i + count].Value);
                            count++;
                        }
                        while (ctp.CleanupPass != null);
                        break;
                    }
                }

            }


            var result = new List<List<KeyValuePair<Entity, int>>>();
            result.Add(mergedPathList);
            return result;
        }

        /// <summary>
        /// Flattens the groups in order, including the ToolOrder group that SortInternal appended
        /// last, and stores the result as the sheet's cut order.
        /// </summary>
        private void StartPointSortFinalize(int sheetNo, List<List<KeyValuePair<Entity, int>>> cutOrderList)
        {
            var mergeList = new List<KeyValuePair<Entity, int>>();

            foreach (var list in cutOrderList)
            {
                mergeList.AddRange(list);
            }

            db.SetNewCutOrder(mergeList, sheetNo);
        }

        /// <summary>
        /// Reorders cutOrderList in place. Entries are first grouped into toolpath sequences: same
        /// entity and same final pass along the CleanupPass chain. Within each sequence, every
        /// non-cleanup entry after the first cleanup pass is moved to just before that pass.
        /// Example: [P1, C1, P2, P3] becomes [P1, P2, P3, C1]. A single-entry list is left
        /// unchanged.
        /// </summary>
        private static void SortCleanup(List<KeyValuePair<Entity, int>> cutOrderList)
        {
            var remaining = new List<KeyValuePair<Entity, int>>(cutOrderList);
            var sequenceLists = new List<List<KeyValuePair<Entity, int>>>();

            // Each round seeds a sequence with the first remaining entry and pulls every later
            // match into it, so each sequence keeps input order.
            while (remaining.Count > 0)
            {
                var seqList = new List<KeyValuePair<Entity, int>>();
                sequenceLists.Add(seqList);
                seqList.Add(remaining[0]);
                remaining.RemoveAt(0);

                for (int i = 0; i < remaining.Count; i++)
                {
                    if (IsFromSameToolpathSequence(seqList[0], remaining[i]))
                    {
                        seqList.Add(remaining[i]);
                        remaining.RemoveAt(i);
                        // Steps back because RemoveAt shifted the next entry into index i.
                        i--;
                    }
                }
            }

            foreach (List<KeyValuePair<Entity, int>> sequence in sequenceLists)
            {
                if (cutOrderList.Count != 1)
                {


                    int maxIndex = -1;
                    for (int i = 0; i < sequence.Count; i++)
                    {
                        // Finds the first cleanup pass in the sequence; later non-cleanup entries
                        // are moved ahead of it.
                        if (sequence[i].Key.GetToolPath(sequence[i].Value).IsCleanupPass)
                        {
                            maxIndex = i;
                            break;
                        }

                    }

                    if (maxIndex >= 0)
                    {
                        for (int j = maxIndex + 1; j < sequence.Count; j++)
                        {
                            if (!sequence[j].Key.GetToolPath(sequence[j].Value).IsCleanupPass)
                            {
                                cutOrderList.Remove(sequence[j]);
                                // Inserts at the current index of that first cleanup pass, which
                                // places the moved entry just before it and after entries moved
                                // earlier.
                                cutOrderList.Insert(cutOrderList.IndexOf(sequence[maxIndex]), sequence[j]);
                            }
                        }
                    }
                }

            }



        }

        /// <summary>
        /// Two entries belong to one sequence when their entities share an EntityID and following
        /// CleanupPass from both toolpaths ends at the same last pass, compared with ==. A path and
        /// its own cleanup pass therefore match.
        /// </summary>
        private static bool IsFromSameToolpathSequence(KeyValuePair<Entity, int> kvp1, KeyValuePair<Entity, int> kvp2)
        {
            if (kvp1.Key.EntityID != kvp2.Key.EntityID)
            {
                return false;
            }

            var tp1 = kvp1.Key.GetToolPath(kvp1.Value);

            while (tp1.CleanupPass != null)
            {
                tp1 = tp1.CleanupPass;
            }

            var tp2 = kvp2.Key.GetToolPath(kvp2.Value);

            while (tp2.CleanupPass != null)
            {
                tp2 = tp2.CleanupPass;
            }

            return tp1 == tp2;
        }

        /// <summary>
        /// Sorts one entity's path indices with SortCleanup and writes the new order back into the
        /// same list object, so the list held by the caller changes.
        /// </summary>
        private static void SortCleanupPath(Entity e, List<int> list)
        {
            var klist = new List<KeyValuePair<Entity, int>>();

            foreach (var item in list)
            {
                klist.Add(new KeyValuePair<Entity, int>(e, item));
            }

            list.Clear();

            SortCleanup(klist);

            foreach (var kvp in klist)
            {
                list.Add(kvp.Value);
            }
        }

        /// <summary>
        /// Bins the non-cleanup start points along X (columns) or Y (rows) and orders each bin
        /// along the other axis. Direction alternates between successive non-empty bins, giving a
        /// serpentine path. The concatenated bins then go to the cleanup regrouping.
        /// </summary>
        private static List<List<KeyValuePair<Entity, int>>> SortByBoundAxis(bool columns, int divisions, List<KeyValuePair<Entity, int>> list)
        {
            List<KeyValuePair<Entity, int>> cleanList;
            List<KeyValuePair<Entity, int>> cleanupList;

            SeparateCleanup(list, out cleanList, out cleanupList);

            // Keys are bin numbers; ascending key order makes bins run from low to high
            // coordinate, and only bins that receive a path exist.
            var dict = new SortedDictionary<int, List<KeyValuePair<Entity, int>>>(new IntAscendingComparer());

            Bounds bounds = Bounds.NoBounds;

            foreach (var kvp in cleanList)
            {
                var tp = kvp.Key.GetToolPath(kvp.Value);
                var sp = tp.StartPoint;
                // Bounds cover start points only, so the outermost bands are centred on the
                // extreme start points.
                bounds=bounds.Combine(sp);
            }

            if (columns)
            {
                if (divisions > 1)
                {
                    var totalWidth = bounds.XMax - bounds.XMin;
                    // Bands are divWidth wide and shifted by half a band so XMin and XMax fall at
                    // band centres. Example: XMin 0, XMax 100, 3 divisions gives divWidth 50 and
                    // minWidth -25. x=0 gives 0.5, bin 0; x=30 gives 1.1, bin 1; x=100 gives 2.5,
                    // bin 2.
                    var divWidth = totalWidth / (divisions - 1);
                    var minWidth = bounds.XMin - divWidth / 2;
                    foreach (var kvp in cleanList)
                    {
                        var xval = kvp.Key.GetToolPath ( kvp.Value).StartPoint.X;
                        // A zero width, where all start points share X, puts every path in bin 0;
                        // the cast truncates, and the clamps below keep bins within 0 to
                        // divisions-1.
                        int bin = (int)(divWidth == 0 ? 0 : (xval - minWidth) / divWidth);
                        if (bin < 0)
                        {
                            bin = 0;
                        }
                        if (bin >= divisions)
                        {
                            bin = divisions - 1;
                        }
                        if (!dict.ContainsKey(bin))
                        {
                            dict.Add(bin, new List<KeyValuePair<Entity, int>>());
                        }
                        dict[bin].Add(kvp);
                    }
                }
                else
                {
                    dict.Add(0, new List<KeyValuePair<Entity, int>>(cleanList));
                }

                // The first non-empty bin keeps ascending Y and every second bin is reversed to
                // descending Y; Array.Sort is not stable, so equal Y values have no guaranteed
                // order.
                bool reverse = true;

                foreach (var item in dict.Values)
                {
                    var itemArray = item.ToArray();
                    var ycoords = new double[itemArray.Length];
                    for (int i = 0; i < itemArray.Length; i++)
                    {
                        ycoords[i] = itemArray[i].Key.GetToolPath(itemArray[i].Value).StartPoint.Y;
                    }
                    Array.Sort(ycoords, itemArray);
                    if (!reverse)
                    {
                        Array.Reverse(itemArray);
                    }
                    reverse = !reverse;
                    item.Clear();
                    item.AddRange(itemArray);
                }
            }
            else
            {
                if (divisions > 1)
                {
                    var totalWidth = bounds.YMax - bounds.YMin;
                    var divWidth = totalWidth / (divisions - 1);
                    // Same half-band banding as for columns, applied to Y with YMin and YMax.
                    var minWidth = bounds.YMin - divWidth / 2;
                    foreach (var kvp in cleanList)
                    {
                        var yval = kvp.Key.GetToolPath(kvp.Value).StartPoint.Y;
                        int bin = (int)(divWidth == 0 ? 0 : (yval - minWidth) / divWidth);
                        if (bin < 0)
                        {
                            bin = 0;
                        }
                        if (bin >= divisions)
                        {
                            bin = divisions - 1;
                        }
                        if (!dict.ContainsKey(bin))
                        {
                            dict.Add(bin, new List<KeyValuePair<Entity, int>>());
                        }
                        dict[bin].Add(kvp);
                    }
                }
                else
                {
                    dict.Add(0, new List<KeyValuePair<Entity, int>>(cleanList));
                }

                // Bins along Y alternate between ascending and descending X, starting ascending.
                bool reverse = true;

                foreach (var item in dict.Values)
                {
                    var itemArray = item.ToArray();
                    var xcoords = new double[itemArray.Length];
                    for (int i = 0; i < itemArray.Length; i++)
                    {
                        xcoords[i] = itemArray[i].Key.GetToolPath(itemArray[i].Value).StartPoint.X;
                    }
                    Array.Sort(xcoords, itemArray);
                    if (!reverse)
                    {
                        Array.Reverse(itemArray);
                    }
                    reverse = !reverse;
                    item.Clear();
                    item.AddRange(itemArray);
                }
            }

            var overallList = new List<KeyValuePair<Entity, int>>();

            foreach (var item in dict.Values)
            {
                overallList.AddRange(item);

            }

            return StartPointSortBySequenceInternalCleanup(overallList, cleanupList);
        }

        /// <summary>
        /// Splits entries by IsCleanupPass of each entry's toolpath, keeping input order in both
        /// outputs.
        /// </summary>
        private static void SeparateCleanup(List<KeyValuePair<Entity, int>> list, out List<KeyValuePair<Entity, int>> cleanList, out List<KeyValuePair<Entity, int>> cleanupList)
        {
            cleanupList = new List<KeyValuePair<Entity, int>>();
            cleanList = new List<KeyValuePair<Entity, int>>();
            foreach (var kvp in list)
            {
                if (kvp.Key.GetToolPath(kvp.Value).IsCleanupPass)
                {
                    cleanupList.Add(kvp);
                }
                else
                {
                    cleanList.Add(kvp);
                }
            }
        }

        /// <summary>
        /// The order of steps matters: getToolOrder removes ToolOrder entries from cutOrderList
        /// before the strategy sees it, and they are appended as the last group so they follow all
        /// sorted paths. args must hold what the strategy casts: an int for columns and rows, a
        /// List&lt;Vector3D&gt; for ByPath.
        /// </summary>
        private void SortInternal(StartPointSortType sortType, int sheetNumber, params object[] args)
        {
            List<List<KeyValuePair<Entity, int>>> entityOrderList;

            var cutOrderList = getCutOrderList(sheetNumber);

            var toolOrder = getToolOrder(cutOrderList);

            switch (sortType)
            {

                case StartPointSortType.ByColumns:
                    entityOrderList = SortByBoundAxis(true, (int)args[0], cutOrderList);
                    break;
                case StartPointSortType.ByRows:
                    entityOrderList = SortByBoundAxis(false, (int)args[0], cutOrderList);
                    break;
                case StartPointSortType.ByPath:
                    entityOrderList = StartPointSortBySequenceInternal((List<Vector3D>)args[0], cutOrderList);
                    break;
                case StartPointSortType.MinDist:
                    entityOrderList = SortMinimumDistances(cutOrderList);
                    break;
                default:
                    throw new ArgumentException("StartPointSortType", "Invalid enumerator value");
            }

            entityOrderList.Add(toolOrder);            
            StartPointSortFinalize(sheetNumber, entityOrderList);
        }

        /// <summary>
        /// Walks from the end so RemoveAt does not shift unvisited entries, and inserts at the
        /// front so returned entries keep their relative order. The passed list is modified.
        /// </summary>
        private List<KeyValuePair<Entity, int>> getToolOrder(List<KeyValuePair<Entity, int>> list)
        {
            var result = new List<KeyValuePair<Entity, int>>();

            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].Key.Properties.ContainsKey("ToolOrder"))
                {
                    result.Insert(0, list[i]);
                    list.RemoveAt(i);
                }
            }

            return result;
        }

        private List<KeyValuePair<Entity, int>> getCutOrderList(int sheetNumber)
        {
            var entityList = getEntityCutOrderList(sheetNumber);
            var cutOrderList = fillCutOrderList(entityList);
            return cutOrderList;
        }

        /// <summary>
        /// Turns entities into (entity, path index) entries. A ClosedShape uses indices 0..n-1 for
        /// its toolpaths and continues at n for engravings. An OpenContour contributes its
        /// toolpaths. Any other entity is cast to IComplexShape, which throws InvalidCastException
        /// if it does not implement it, and contributes its additional toolpaths.
        /// </summary>
        private List<KeyValuePair<Entity, int>> fillCutOrderList(List<Entity> baseList)
        {
            var bottomUpList = new List<KeyValuePair<Entity, int>>();
            foreach (var entity in baseList)
            {
                if (entity is ClosedShape)
                {

                    var cs = (ClosedShape)entity;

                    for (int i = 0; i < cs.ToolPaths.Count; i++)
                    {
                        bottomUpList.Add(new KeyValuePair<Entity, int>(entity, i));
                    }

                    for (int i = 0; i < cs.Engravings.Count; i++)
                    {
                        bottomUpList.Add(new KeyValuePair<Entity, int>(entity, cs.ToolPaths.Count + i));
                    }
                }


                else if (entity is OpenContour)
                {
                    var oc = (OpenContour)entity;
                    for (int i = 0; i < oc.ToolPaths.Count; i++)
                    {
                        bottomUpList.Add(new KeyValuePair<Entity, int>(entity, i));
                    }

                }
                else
                {
                    var ic = (IComplexShape)entity;

                    for (int i = 0; i < ic.AdditionalToolpaths.Count; i++)
                    {
                        bottomUpList.Add(new KeyValuePair<Entity, int>(entity, i));
                    }
                }
            }

            // Orders entries by their index in the database cut order, with unfound entries (-1)
            // after all found ones; List.Sort is not stable, so entries with equal index,
            // including all unfound ones, have no guaranteed order.
            bottomUpList.Sort(new Comparison<KeyValuePair<Entity, int>>((x, y) =>
               {
                   int indx = db.GetCutorderIndexOf(x);
                   int indy = db.GetCutorderIndexOf(y);
                   if (indx == indy)
                   {
                       return 0;
                   }
                   if (indx == -1)
                   {
                       return 1;
                   }

                   if (indy == -1)
                   {
                       return -1;
                   }

                   return indx.CompareTo(indy);
               }));

            return bottomUpList;
        }

        /// <summary>
        /// Lists the sheet's entities with children after their parent. A complex shape is followed
        /// by each component shape, and each closed component by its holes and then its open
        /// contours. A plain closed shape is followed by its holes and open contours. Children are
        /// taken only one level deep.
        /// </summary>
        private List<Entity> getEntityCutOrderList(int sheetNumber)
        {
            var entityList = new List<Entity>();

            foreach (var item in db.EntitiesOnSheetNumber(sheetNumber))
            {
                entityList.Add(item);
                if (item is IComplexShape)
                {
                    var ics = (IComplexShape)item;
                    foreach (var cs in ics.ComponentShapes)
                    {
                        entityList.Add(cs);
                        if (cs is ClosedShape)
                        {
                            var ccs = (ClosedShape)cs;
                            foreach (var hole in ccs.Holes)
                            {
                                entityList.Add(hole);
                            }
                            foreach (var oc in ccs.OpenContours)
                            {
                                entityList.Add(oc);
                            }

                        }
                    }
                }

                else if (item is ClosedShape)
                {
                    var cs = (ClosedShape)item;
                    foreach (var hole in cs.Holes)
                    {
                        entityList.Add(hole);
                    }
                    foreach (var oc in cs.OpenContours)
                    {
                        entityList.Add(oc);
                    }
                }
            }


            return entityList;
        }

        /// <summary>
        /// Plain ascending order for the bin numbers used in SortByBoundAxis.
        /// </summary>
        private sealed class IntAscendingComparer : IComparer<int>
        {
            int IComparer<int>.Compare(int x, int y)
            {
                return x.CompareTo(y);
            }
        }

    }
}
