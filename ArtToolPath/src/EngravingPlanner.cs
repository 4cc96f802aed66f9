/*
 * Turns closed shapes into engraving toolpaths and stores them in the database. EngraveShapes
 * flattens complex shapes depth-first and hands each closed shape to ProcessClosedShape, reporting
 * progress through an optional BackgroundWorker. For each shape getEngraving yields the outline
 * offset and then successive inner offset levels, and ContourNester arranges these into a tree of
 * contours with islands and holes. optimiseToolpathEnds then adds routes for areas the offsets
 * leave uncut, and getLinesFromSortedToolpath walks the tree to link every contour into one
 * segment list. That list goes with a depth and pass count to EngravingTool.BuildOffsetSegments
 * and is saved as an Engraving, optionally linked to a cleanup engraving that is built the same
 * way.
 */
using System;
using System.Collections.Generic;

using ArtGeometry;

using ArtDataSet;

using CaldaRen;

using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;


using System.ComponentModel;


using ArtToolPath;

/// <summary>
/// The progress counters are reset at the start of each EngraveShapes call, so TotalShapes and
/// CompletedShapes describe only the most recent run.
/// </summary>
internal sealed class EngravingPlanner
{
    /// <summary>
    /// Source of the selection for EngraveSelection and the store that addEngravingToDesign writes
    /// finished engravings into.
    /// </summary>
    private ArtTSDataBase artDataBase;

    /// <summary>
    /// May be null; progress reporting and the cancellation check are then skipped entirely.
    /// </summary>
    private BackgroundWorker backgroundWorker;

    /// <summary>
    /// Number of closed shapes found by countClosedShapes before processing starts; the denominator
    /// for progress.
    /// </summary>
    private int _totalCount;

    /// <summary>
    /// One-based index of the shape being finished when progress is reported, so the first report
    /// already reads as one shape done.
    /// </summary>
    private int _processCount;

    public EngravingPlanner(ArtTSDataBase db, BackgroundWorker worker)
    {
        this.artDataBase = db;
        backgroundWorker = worker;
    }

    /// <summary>
    /// Used to get progress percentage
    /// </summary>
    private int getPercentageComplete()
    {
        // Integer percentage that truncates. With 3 shapes, the report after the first shape gives
        // 1 * 100 / 3 = 33. It is only called after a closed shape has been counted, so the total
        // is at least 1 there.
        return ((CompletedShapes() * 100) / TotalShapes());
    }

    public int TotalShapes()
    {
        return _totalCount;
    }

    public int CompletedShapes()
    {
        return _processCount;
    }

    private int countClosedShapes(List<Entity> entities)
    {
        // Works on a copy so the caller's list is left intact. It uses the same
        // ClosedShape-then-IComplexShape tests as EngraveShapes, so the count matches the number
        // of shapes that loop will process even though the visiting order differs.
        List<Entity> entitiesCopy = new List<Entity>(entities);
        int count = 0;

        while (entitiesCopy.Count > 0)
        {
            Entity entity = entitiesCopy[0];
            entitiesCopy.RemoveAt(0);
            // A ClosedShape is counted as one shape and its components are not examined, mirroring
            // EngraveShapes.
            if (entity is ClosedShape)
            {
                count++;
            }
            else if (entity is IComplexShape)
            {
                IComplexShape complexShape = entity as IComplexShape;
                foreach (Entity et in complexShape.ComponentShapes)
                {
                    entitiesCopy.Add(et);
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Engraves all selected entities in the database
    /// </summary>
    public void EngraveSelection(EngravingStrategy engravingStrategy)
    {
        // Copies the selection because EngraveShapes consumes the list it is given by removing
        // entries as it goes.
        List<Entity> entities = new List<Entity>(artDataBase.Selection);
        EngraveShapes(entities, engravingStrategy);
    }

    /// <summary>
    /// Consumes the given list: entries are removed from the front and complex shapes are replaced
    /// in place by their components, so the caller's list is empty after a full run.
    /// </summary>
    public void EngraveShapes(List<Entity> entities, EngravingStrategy engravingStrategy)
    {
        // Reset before counting so each run reports from 1 of its own total.
        _processCount = 1;
        _totalCount = countClosedShapes(entities);

        while (entities.Count > 0)
        {
            Entity entity = entities[0];
            entities.RemoveAt(0);
            // The ClosedShape test comes first, so a closed shape that is also complex is engraved
            // as a whole and its components are never expanded.
            if (entity is ClosedShape)
            {
                ClosedShape closedShape = entity as ClosedShape;
                if (closedShape != null)
                {
                    ProcessClosedShape(closedShape, engravingStrategy);

                    if (backgroundWorker != null)
                    {
                        // The user state is a text such as "2/5", alongside the truncated
                        // percentage.
                        backgroundWorker.ReportProgress(getPercentageComplete(), CompletedShapes().ToString() + "/" + TotalShapes().ToString());

                        // Cancellation is only checked after a shape's engraving has been added,
                        // so a shape is never left half done. The remaining entries stay
                        // unprocessed and the counter is not advanced.
                        if (backgroundWorker.CancellationPending)
                        {
                            return;
                        }
                    }

                    _processCount++;
                }
            }
            else if (entity is IComplexShape)
            {
                IComplexShape complexShape = entity as IComplexShape;
                // Inserting at the front gives depth-first order. For a list [A, B] where A has
                // components [a1, a2], the processing order is a1, a2, B.
                entities.InsertRange(0, complexShape.ComponentShapes);
            }
        }
    }

    #region Process Engraving

    /// <summary>
    /// Creates the engraving path of a shape including its cleanup pass
    /// </summary>
    private void ProcessClosedShape(ClosedShape t_closedShape, EngravingStrategy engravingStrategy)
    {
        // The material thickness of the shape's own worksheet resets the strategy's depth before
        // any parameters are read.
        double thickness = Globals.GetWorkSheetMaterial(t_closedShape.SheetNumber).Thickness;
        engravingStrategy.ResetMaterialDepth(thickness);

        // Defaults to reversed paths when the tool has no ReverseDirection value.
        bool reversedPath = true;
        object reverseObject = ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.ReverseDirection.Name, typeof(bool));
        if (reverseObject != null)
        {
            reversedPath = (bool)reverseObject;
        }

        bool sharpCorners = (bool)ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.SharpCorners.Name, typeof(bool));
        double cutWidth = (double)ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.CutWidth.Name, typeof(double));

        // Without cleanup pass parameters the main engraving is neither widened nor made shallower
        // for a cleanup.
        bool hasCleanupPass = false;
        double CleanupOffset = 0.0;

        if (engravingStrategy.CleanupPassParameters != null)
        {
            hasCleanupPass = engravingStrategy.CleanupPassParameters.HasCleanupPass;
            CleanupOffset = engravingStrategy.CleanupPassParameters.CleanupOffset;
        }

        // Not a cleanup pass, so getEngraving widens the first offset by the cleanup offset when a
        // cleanup pass is configured.
        IEnumerator<IList<IList<DSegment2D>>> subroutines =
            this.getEngraving(t_closedShape, reversedPath, false, sharpCorners, cutWidth,
            engravingStrategy.HasInlay, engravingStrategy.InlayOverlap, engravingStrategy.InlayChamferRadius,
            hasCleanupPass, CleanupOffset,
            engravingStrategy.Overlap);

        IList<IList<DSegment2D>> f;

        // No first level means the shape produced no toolpath; nothing is added for it.
        if (subroutines.MoveNext())
        {
            f = subroutines.Current;
        }
        else
        {
            return;
        }

        ContourNester nester = new ContourNester();
        // Level 0 is the outline offset. Later levels get increasing order numbers, so the nester
        // knows which ring each contour belongs to.
        nester.AddLevel(f, 0);

        int order = 1;

        while (subroutines.MoveNext())
        {
            IList<IList<DSegment2D>> segList = subroutines.Current;

            // An empty level ends the collection early even if the enumerator could continue.
            if (segList.Count == 0)
            {
                break;
            }

            nester.AddLevel(segList, order);
            order++;
        }

        // Nesting must be finished before the top contours and their islands and holes are read
        // below.
        nester.NestAll();

        List<DSegment2D> allLines = new List<DSegment2D>();

        foreach (ContourNester.OuterContour contour in nester.GetTopContours())
        {
            // Must run before the lines are gathered: it adds extra islands and holes, and inserts
            // spurs into child paths, which the linking step then picks up from the contour tree.
            optimiseToolpathEnds(contour, cutWidth);
            allLines.AddRange(getLinesFromSortedToolpath(contour, cutWidth));
        }

        List<DSegment2D> cleanupComponentShapes = null;
        // If every contour came out empty, no engraving and no cleanup is created for this shape.
        if (allLines.Count > 0)
        {
            IList<SegmentType> cleanupNotches1 = null;

            if (hasCleanupPass)
            {
                cleanupComponentShapes = getCleanupPassAndNotches(t_closedShape, reversedPath, engravingStrategy, out cleanupNotches1);
            }
            double depth1 = 0.0;
            int numberOfPasses1 = 1;

            object speedObject2 = ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.Depth.Name, typeof(double));
            if (speedObject2 != null)
            {
                // Depth is stored as a negative value. With a tool depth of 3 and a cleanup pass
                // thickness of 0.5, the main engraving gets -3 + 0.5 = -2.5, leaving the last 0.5
                // for the cleanup engraving.
                depth1 = -(double)speedObject2;
                if (engravingStrategy.CleanupPassParameters != null && engravingStrategy.CleanupPassParameters.HasCleanupPass)
                    depth1 += engravingStrategy.CleanupPassParameters.CleanupPassThickness;
            }

            // Defaults to a single pass when the tool has no NumberOfPasses value.
            speedObject2 = ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.NumberOfPasses.Name, typeof(int));
            if (speedObject2 != null)
            {
                numberOfPasses1 = (int)speedObject2;
            }

            IList<SegmentType> list = EngravingTool.BuildOffsetSegments(allLines, depth1, numberOfPasses1, engravingStrategy.HasRamping, engravingStrategy.RampingAngle, ToolPathingTool.ToolpathingTolerance);

            // The cleanup lists are still null here when no cleanup pass is configured or it
            // produced nothing; addEngravingToDesign then stores a single engraving.
            addEngravingToDesign(t_closedShape, allLines, cleanupComponentShapes, list, cleanupNotches1, engravingStrategy);
        }
    }

    #endregion

    /// <summary>
    /// Builds the cleanup engraving the same way as ProcessClosedShape, with three differences: the
    /// toolpaths are generated as a cleanup pass, so the first offset is not widened by the cleanup
    /// offset; the cleanup thickness is not added back to the depth; and only one pass is made. It
    /// returns the linked segment list and hands back the depth segments through notches, or null
    /// for both when nothing was generated.
    /// </summary>
    private List<DSegment2D> getCleanupPassAndNotches(ClosedShape t_closedShape, bool reversedPath, EngravingStrategy engravingStrategy, out IList<SegmentType> notches)
    {
        bool sharpCorners = (bool)ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.SharpCorners.Name, typeof(bool));
        double cutWidth = (double)ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.CutWidth.Name, typeof(double));

        bool hasCleanupPass = false;
        double CleanupOffset = 0.0;

        if (engravingStrategy.CleanupPassParameters != null)
        {
            hasCleanupPass = engravingStrategy.CleanupPassParameters.HasCleanupPass;
            CleanupOffset = engravingStrategy.CleanupPassParameters.CleanupOffset;
        }

        // isCleanupPass is true here, so getEngraving ignores cleanupOffset when sizing the first
        // offset.
        IEnumerator<IList<IList<DSegment2D>>> subroutines =
            this.getEngraving(t_closedShape, reversedPath, true, sharpCorners, cutWidth,
            engravingStrategy.HasInlay, engravingStrategy.InlayOverlap, engravingStrategy.InlayChamferRadius,
            hasCleanupPass, CleanupOffset,
            engravingStrategy.Overlap);

        IList<IList<DSegment2D>> f;

        if (subroutines.MoveNext())
        {
            f = subroutines.Current;
        }
        else
        {
            //has no cleanuppass
            notches = null;
            return null;
        }

        ContourNester nester = new ContourNester();
        nester.AddLevel(f, 0);

        int order = 1;

        while (subroutines.MoveNext())
        {
            IList<IList<DSegment2D>> segList = subroutines.Current;

            if (segList.Count == 0)
            {
                break;
            }

            nester.AddLevel(segList, order);
            order++;
        }

        nester.NestAll();

        List<DSegment2D> allLines = new List<DSegment2D>();

        foreach (ContourNester.OuterContour contour in nester.GetTopContours())
        {
            optimiseToolpathEnds(contour, cutWidth);
            allLines.AddRange(getLinesFromSortedToolpath(contour, cutWidth));
        }

        if (allLines.Count > 0)
        {
            double depth1 = 0.0;

            object speedObject2 = ToolParameter.GetPropertyValue(engravingStrategy.Tool, ToolParameter.Depth.Name, typeof(double));
            if (speedObject2 != null)
            {
                // Full tool depth, unlike the main engraving which stops short by the cleanup
                // thickness.
                depth1 = -(double)speedObject2;
            }

            // A single pass regardless of the tool's NumberOfPasses.
            notches = EngravingTool.BuildOffsetSegments(allLines, depth1, 1, engravingStrategy.HasRamping, engravingStrategy.RampingAngle, ToolPathingTool.ToolpathingTolerance);

            return allLines;
        }
        else
        {
            notches = null;
            return null;
        }
    }

    // Generate a list of segments based on the sorted tool path list
    private IEnumerable<DSegment2D> getLinesFromSortedToolpath(ContourNester.ContourBase rootToolpath, double clearance)
    {
        // Depth-first walk of the contour tree that uses explicit stacks in place of recursion.
        // The seven stacks hold one frame each: contour, its net node, the nodes already plotted
        // beside it, its sorted siblings, its segment list, the loop index and its own plotted
        // list. Each contour's children are linked into a fresh list first, and that list is
        // appended to the parent's list when the child's frame is popped.
        Stack<ContourNester.ContourBase> childStack = new Stack<ContourNester.ContourBase>();
        Stack<ProximityNet<ContourNester.ContourBase>.Node> nodeStack = new Stack<ProximityNet<ContourNester.ContourBase>.Node>();
        Stack<List<ProximityNet<ContourNester.ContourBase>.Node>> parentsStack = new Stack<List<ProximityNet<ContourNester.ContourBase>.Node>>();
        Stack<List<ProximityNet<ContourNester.ContourBase>.Node>> siblingsStack = new Stack<List<ProximityNet<ContourNester.ContourBase>.Node>>();
        Stack<List<DSegment2D>> segmentStack = new Stack<List<DSegment2D>>();

        Stack<List<ProximityNet<ContourNester.ContourBase>.Node>> visitedNodesStack = new Stack<List<ProximityNet<ContourNester.ContourBase>.Node>>();

        Stack<int> siblings_i = new Stack<int>();

        ContourNester.ContourBase t = rootToolpath;
        ProximityNet<ContourNester.ContourBase>.Node n = null;
        List<ProximityNet<ContourNester.ContourBase>.Node> p = null;

        //Get the siblings of the current toolpath sorted by their distance from the centre
        List<ProximityNet<ContourNester.ContourBase>.Node> siblings = getToolPathProxNetSiblings(t, clearance);
        List<DSegment2D> segs = new List<DSegment2D>();
        List<ProximityNet<ContourNester.ContourBase>.Node> visitedPlotedNodes = new List<ProximityNet<ContourNester.ContourBase>.Node>();
        int i = 0;

        while (true)
        {
            // The last entry of the sorted list, the one with the smallest Distance, is never
            // descended into; reaching it means the current contour's own path is due. For
            // siblings with distances [2, 1, 0], indices 0 and 1 are descended into, and then t
            // itself is linked.
            if (i < siblings.Count - 1)
            {
                //Push our stack
                childStack.Push(t);
                nodeStack.Push(n);
                parentsStack.Push(p);
                siblingsStack.Push(siblings);
                segmentStack.Push(segs);
                siblings_i.Push(i);
                visitedNodesStack.Push(visitedPlotedNodes);

                t = siblings[i].Value;
                n = siblings[i];
                // The child's parents are the nodes plotted so far at this level, which
                // nodeIsCloserFromParent uses to decide where the child should join.
                p = visitedPlotedNodes;

                // A child's own net is built from its own islands and holes. A contour with no
                // children gives a list of length 1, so the walk ends there.
                siblings = getToolPathProxNetSiblings(t, clearance);
                segs = new List<DSegment2D>();
                visitedPlotedNodes = new List<ProximityNet<ContourNester.ContourBase>.Node>();
                i = 0;
                continue;
            }

            //Process the final toolpath.
            toolPathLinesFromInnerShape(t, n, p, clearance, segs);

            if (childStack.Count == 0)
            {
                // The walk ends when the root frame is finished; its list then holds the lines of
                // the whole tree.
                return segs;
            }

            List<DSegment2D> childSegs = segs;

            t = childStack.Pop();
            n = nodeStack.Pop();
            p = parentsStack.Pop();
            siblings = siblingsStack.Pop();
            segs = segmentStack.Pop();
            i = siblings_i.Pop();
            visitedPlotedNodes = visitedNodesStack.Pop();

            //Add the lines of the processed sibling
            segs.AddRange(childSegs);

            // Marks the child just finished as plotted, so later siblings at this level see it as
            // a parent.
            visitedPlotedNodes.Add(siblings[i]);
            i++;
        }
    }

    /// <summary>
    /// Appends the closed path of toolPath to segs. When segs is empty the path is added as is.
    /// Otherwise the path is rotated to start near the end of the existing segments, so the cut
    /// continues from where it left off.
    /// </summary>
    private void toolPathLinesFromInnerShape(ContourNester.ContourBase toolPath, ProximityNet<ContourNester.ContourBase>.Node node, List<ProximityNet<ContourNester.ContourBase>.Node> parents, double clearance, List<DSegment2D> segs)
    {
        //Get the remaining lines to plot
        if (segs.Count > 0)
        {
            DPoint2D centerNodeEndPoint = segs[segs.Count - 1].P2;

            int outerMatchIndex;
            double position;

            // Finds the closest point on the path to the current end, returning the segment index
            // and the distance along that segment.
            DPoint2D p = ArtGeometry.Methods.FindNearestPoint2D(toolPath.Path, centerNodeEndPoint, out outerMatchIndex, out position);

            // The join is only used if the gap is within the clearance and the
            // nodeIsCloserFromParent check on the found point passes.
            if (p.IsWithinDistance(centerNodeEndPoint, clearance) && nodeIsCloserFromParent(node, p, parents))
            {
                //Join up the Tool Path
                segs.Add(new DLine2D(centerNodeEndPoint, p));

                double length = ArtGeometry.Methods.Length2D(toolPath.Path[outerMatchIndex]);

                // The rotation starts and ends at p. For 4 segments matched at index 2 with
                // position 0.3, the order is: seg 2 after 0.3, seg 3, seg 0, seg 1, then seg 2 up
                // to 0.3. At position 0 only the full remainder is added; at the segment's full
                // length only the leading part is added.
                if (position < length)
                {
                    segs.Add(ArtGeometry.Methods.GetRemainderAfter2D(toolPath.Path[outerMatchIndex], position));
                }

                for (int i = outerMatchIndex + 1; i < toolPath.Path.Count; i++)
                {
                    segs.Add(toolPath.Path[i]);
                }

                for (int i = 0; i < outerMatchIndex; i++)
                {
                    segs.Add(toolPath.Path[i]);
                }

                if (position > 0)
                {
                    segs.Add(ArtGeometry.Methods.GetUntil2D(toolPath.Path[outerMatchIndex], position));
                }
            }
            else
            {
                // Start from the beginning of the toolpath
                if (nodeIsCloserFromParent(node, toolPath.Path[0].P1, parents))
                {
                    segs.AddRange(toolPath.Path);
                    return;
                }

                //Find the path nearer to the centre than our node
                IList<DSegment2D> parentPath = null;

                // Uses the first neighbour in the net with a smaller Distance as the reference
                // path for choosing a start point.
                foreach (ProximityNet<ContourNester.ContourBase>.Node n in node.Siblings)
                {
                    if (n.Distance < node.Distance)
                    {
                        parentPath = n.Value.Path;
                        break;
                    }
                }

                //Start at the point of the toolpath closest to that path
                double minDistance = double.PositiveInfinity;
                outerMatchIndex = 0;
                position = 0.0;

                // Each segment's start point and midpoint are candidates. A midpoint wins only if
                // strictly closer, and it sets position to half the segment's length so the
                // rotation below splits that segment in two.
                for (int i = 0; i < toolPath.Path.Count; i++)
                {
                    double distanceFromStart = ArtGeometry.Methods.MinDistance2D(parentPath, toolPath.Path[i].P1);
                    if (distanceFromStart < minDistance)
                    {
                        outerMatchIndex = i;
                        position = 0.0;
                        minDistance = distanceFromStart;
                    }

                    double distanceFromMidpoint = ArtGeometry.Methods.MinDistance2D(parentPath, toolPath.Path[i].Midpoint);
                    if (distanceFromMidpoint < minDistance)
                    {
                        outerMatchIndex = i;
                        position = ArtGeometry.Methods.Length2D(toolPath.Path[i]) / 2;
                        minDistance = distanceFromMidpoint;
                    }
                }

                double length = ArtGeometry.Methods.Length2D(toolPath.Path[outerMatchIndex]);

                // Same rotation as the joined case: the loop begins and ends at the chosen start
                // point.
                if (position < length)
                {
                    segs.Add(ArtGeometry.Methods.GetRemainderAfter2D(toolPath.Path[outerMatchIndex], position));
                }

                for (int i = outerMatchIndex + 1; i < toolPath.Path.Count; i++)
                {
                    segs.Add(toolPath.Path[i]);
                }

                for (int i = 0; i < outerMatchIndex; i++)
                {
                    segs.Add(toolPath.Path[i]);
                }

                if (position > 0)
                {
                    segs.Add(ArtGeometry.Methods.GetUntil2D(toolPath.Path[outerMatchIndex], position));
                }
            }
        }
        else
        {
            // The first contour at a level starts at its own first segment.
            segs.AddRange(toolPath.Path);
        }
    }

    /// <summary>
    /// Builds the proximity net centred on the contour. Outer contours contribute their islands and
    /// holes; anything else is cast to InnerContour and contributes only its sub-holes. It returns
    /// all nodes sorted with the largest Distance first.
    /// </summary>
    private List<ProximityNet<ContourNester.ContourBase>.Node> getToolPathProxNetSiblings(ContourNester.ContourBase outerLine, double clearance)
    {
        ProximityNet<ContourNester.ContourBase> net;

        ContourNester.OuterContour outerContour = outerLine as ContourNester.OuterContour;
        if (outerContour != null)
        {
            net = contructProximityNetFromToolPath(outerLine, outerContour.GetIslands(), outerContour.GetHoles(), clearance);
        }
        else
        {
            net = contructProximityNetFromToolPath(outerLine, null, ((ContourNester.InnerContour)outerLine).GetSubHoles(), clearance);
        }

        //Precalculate the distances from our central node
        net.CalculateDistances();

        List<ProximityNet<ContourNester.ContourBase>.Node> nodes = getAllNodes(net);

        return nodes;
    }

    /// <summary>
    /// Returns true when there is no node, no plotted neighbours, or when the point is at least as
    /// close to an unplotted neighbour as to any plotted one. If every neighbour is plotted, the
    /// others' distance stays infinite and the result is false; if none is plotted, the result is
    /// true.
    /// </summary>
    private bool nodeIsCloserFromParent(ProximityNet<ContourNester.ContourBase>.Node node, DPoint2D point, List<ProximityNet<ContourNester.ContourBase>.Node> parents)
    {
        if (node == null)
        {
            return true;
        }
        else if (parents == null || parents.Count == 0)
        {
            return true;
        }

        double distanceFromParent = double.PositiveInfinity;
        double distanceFromOthers = double.PositiveInfinity;

        foreach (ProximityNet<ContourNester.ContourBase>.Node n in node.Siblings)
        {
            // A neighbour counts as a parent when it is in the list of nodes already plotted at
            // this level.
            if (parents.Contains(n))
            {
                distanceFromParent = System.Math.Min(distanceFromParent, ArtGeometry.Methods.MinDistance2D(n.Value.Path, point));
            }
            else
            {
                distanceFromOthers = System.Math.Min(distanceFromOthers, ArtGeometry.Methods.MinDistance2D(n.Value.Path, point));
            }
        }

        return distanceFromParent >= distanceFromOthers;
    }

    private List<ProximityNet<ContourNester.ContourBase>.Node> getAllNodes(ProximityNet<ContourNester.ContourBase> net)
    {
        // Sorts a copy of the net's nodes; swapList is only another name for that same list.
        List<ProximityNet<ContourNester.ContourBase>.Node> nodes = new List<ProximityNet<ContourNester.ContourBase>.Node>(net.GetAllNodes());

        //Sort the list so the nodes furthest from the centre are processed first
        List<ProximityNet<ContourNester.ContourBase>.Node> swapList = nodes;
        swapList.StableSort(
            delegate(ProximityNet<ContourNester.ContourBase>.Node n1, ProximityNet<ContourNester.ContourBase>.Node n2)
            {
                // Negating the comparison gives descending Distance. The stable sort keeps the
                // net's order among equal distances, so the linking order does not change from run
                // to run. Every node needs a Distance value here, which CalculateDistances
                // provides.
                return -n1.Distance.Value.CompareTo(n2.Distance.Value);
            }
        );

        return nodes;
    }

    /// <summary>
    /// Only the Centre is stored on the net here; every other node is attached purely through its
    /// Siblings links. Holes are added before islands, and each new node is compared with every
    /// node added before it, the centre included, so each pair is tested once and links are
    /// symmetric.
    /// </summary>
    private ProximityNet<ContourNester.ContourBase> contructProximityNetFromToolPath(ContourNester.ContourBase t_routePath, IList<ContourNester.OuterContour> islands, IList<ContourNester.InnerContour> holes, double clearance)
    {
        ProximityNet<ContourNester.ContourBase> net = new ProximityNet<ContourNester.ContourBase>();
        net.Centre = new ProximityNet<ContourNester.ContourBase>.Node();
        net.Centre.Value = t_routePath;

        List<ProximityNet<ContourNester.ContourBase>.Node> allNodes = new List<ProximityNet<ContourNester.ContourBase>.Node>();
        allNodes.Add(net.Centre);

        if (holes != null)
        {
            foreach (ContourNester.InnerContour hole in holes)
            {
                ProximityNet<ContourNester.ContourBase>.Node newNode = new ProximityNet<ContourNester.ContourBase>.Node();
                newNode.Value = hole;

                foreach (ProximityNet<ContourNester.ContourBase>.Node node in allNodes)
                {
                    double distance = ArtGeometry.Methods.MinDistance2D(node.Value.Path, newNode.Value.Path);

                    // Two contours are neighbours when their paths come closer than the clearance
                    // plus tolerance. With a clearance of 2 and a tolerance of 0.01, a gap of
                    // 2.005 links them and 2.02 does not.
                    if (distance < clearance + ToolPathingTool.ToolpathingTolerance)
                    {
                        node.Siblings.Add(newNode);
                        newNode.Siblings.Add(node);
                    }
                }
                allNodes.Add(newNode);
            }
        }

        if (islands != null)
        {
            foreach (ContourNester.OuterContour island in islands)
            {
                ProximityNet<ContourNester.ContourBase>.Node newNode = new ProximityNet<ContourNester.ContourBase>.Node();
                newNode.Value = island;

                //Check against all nodes, the island may be nearer to another child than to its parent
                foreach (ProximityNet<ContourNester.ContourBase>.Node node in allNodes)
                {
                    double distance = ArtGeometry.Methods.MinDistance2D(node.Value.Path, newNode.Value.Path);

                    if (distance < clearance + ToolPathingTool.ToolpathingTolerance)
                    {
                        node.Siblings.Add(newNode);
                        newNode.Siblings.Add(node);
                    }
                }

                allNodes.Add(newNode);
            }
        }

        return net;
    }

    /// <summary>
    /// Adds routes for the areas left uncut inside a contour and its islands. Children are completed before their parent.
    /// </summary>
    private void optimiseToolpathEnds(ContourNester.OuterContour area, double clearance)
    {
        // Post-order walk over the island tree using explicit stacks. The holes of each contour
        // are optimised as soon as the contour is entered, and its island routes are added only
        // after all its islands are done. Routes added to a contour are not visited by the walk,
        // because control returns straight to the parent.
        Stack<ContourNester.OuterContour> contourStack = new Stack<ContourNester.OuterContour>();
        Stack<int> indexStack = new Stack<int>();

        ContourNester.OuterContour contour = area;
        optimiseHoles(contour, clearance);
        int index = 0;

        while (true)
        {
            // The island count is re-read on each loop, but a contour's list only grows in
            // addIslandRoutes, after its index has run past the end.
            if (index < contour.GetIslands().Count)
            {
                contourStack.Push(contour);
                indexStack.Push(index);

                contour = contour.GetIslands()[index];
                optimiseHoles(contour, clearance);
                index = 0;
                continue;
            }

            addIslandRoutes(contour, clearance);

            if (contourStack.Count == 0)
            {
                break;
            }

            // Resumes the parent at the island after the one just finished.
            index = indexStack.Pop() + 1;
            contour = contourStack.Pop();
        }
    }

    private void optimiseHoles(ContourNester.OuterContour contour, double clearance)
    {
        foreach (ContourNester.InnerContour hole in contour.GetHoles())
        {
            optimiseHoleEnds(hole, clearance);
        }
    }

    private void addIslandRoutes(ContourNester.OuterContour contour, double clearance)
    {
        // Remaining areas are computed before any routes are added, so new routes do not count as
        // children here.
        IList<IList<DSegment2D>> remainingAreas = getIslandRemainingAreas(contour, clearance);
        IList<IList<DSegment2D>> childPaths = new List<IList<DSegment2D>>();

        foreach (ContourNester.OuterContour island in contour.GetIslands())
        {
            childPaths.Add(island.Path);
        }

        foreach (ContourNester.InnerContour hole in contour.GetHoles())
        {
            childPaths.Add(hole.Path);
        }

        // getRemainingAreaRoutes may also insert spurs directly into the child path lists gathered
        // above.
        IList<IList<DSegment2D>> routes = getRemainingAreaRoutes(contour.Path, childPaths, remainingAreas, clearance);
        foreach (IList<DSegment2D> route in routes)
        {
            // Each route becomes a new island, so getLinesFromSortedToolpath later links it like
            // any other child contour.
            ContourNester.OuterContour newIsland = new ContourNester.OuterContour();
            newIsland.Path = route;
            contour.GetIslands().Add(newIsland);
        }
    }

    /// <summary>
    /// Adds routes for the areas left uncut inside a hole and its sub holes. Children are completed before their parent.
    /// </summary>
    private void optimiseHoleEnds(ContourNester.InnerContour area, double clearance)
    {
        // Same post-order walk as optimiseToolpathEnds, over sub-holes. Routes are added only to
        // holes that already have sub-holes; a hole with none is left unchanged.
        Stack<ContourNester.InnerContour> contourStack = new Stack<ContourNester.InnerContour>();
        Stack<int> indexStack = new Stack<int>();

        ContourNester.InnerContour contour = area;
        int index = 0;

        while (true)
        {
            int subHoleCount = contour.GetSubHoles().Count;

            if (subHoleCount > 0 && index < subHoleCount)
            {
                contourStack.Push(contour);
                indexStack.Push(index);

                contour = contour.GetSubHoles()[index];
                index = 0;
                continue;
            }

            if (subHoleCount > 0)
            {
                addSubHoleRoutes(contour, clearance);
            }

            if (contourStack.Count == 0)
            {
                break;
            }

            // Resumes the parent hole at the sub-hole after the one just finished.
            index = indexStack.Pop() + 1;
            contour = contourStack.Pop();
        }
    }

    private void addSubHoleRoutes(ContourNester.InnerContour contour, double clearance)
    {
        IList<IList<DSegment2D>> remainingAreas = getHoleRemainingAreas(contour, clearance);
        IList<IList<DSegment2D>> childPaths = new List<IList<DSegment2D>>();

        foreach (ContourNester.InnerContour subHole in contour.GetSubHoles())
        {
            childPaths.Add(subHole.Path);
        }

        // Each returned route is added as a new sub-hole of this hole.
        IList<IList<DSegment2D>> routes = getRemainingAreaRoutes(contour.Path, childPaths, remainingAreas, clearance);
        foreach (IList<DSegment2D> route in routes)
        {
            ContourNester.InnerContour newHole = new ContourNester.InnerContour();
            newHole.Path = route;
            contour.GetSubHoles().Add(newHole);
        }
    }

    /// <summary>
    /// Turns the areas left uncut between a boundary and its child paths into routes. A narrow area becomes a single line
    /// or a spur on a child path it touches, any other area becomes a loop opened at a suitable point.
    /// </summary>
    private IList<IList<DSegment2D>> getRemainingAreaRoutes(IList<DSegment2D> boundary, IList<IList<DSegment2D>> childPaths, IList<IList<DSegment2D>> remainingAreas, double cutWidth)
    {
        // Bounds are computed once so distant child paths and segments can be rejected cheaply
        // before the exact distance tests.
        ArtGeometry.Bounds[] childBounds = new ArtGeometry.Bounds[childPaths.Count];
        for (int i = 0; i < childPaths.Count; i++)
        {
            childBounds[i] = ArtGeometry.Bounds.GetBounds(childPaths[i]);
        }

        ArtGeometry.Bounds[] areaBounds = new ArtGeometry.Bounds[remainingAreas.Count];
        for (int i = 0; i < remainingAreas.Count; i++)
        {
            areaBounds[i] = ArtGeometry.Bounds.GetBounds(remainingAreas[i]);
        }

        // cutWidth is the clearance passed down from ProcessClosedShape. With a cut width of 2 and
        // tolerance t, the area must lie within 1 + t of a line to be cleared by it.
        double halfWidth = cutWidth / 2;
        double tolerance = ToolPathingTool.ToolpathingTolerance;
        List<IList<DSegment2D>> routes = new List<IList<DSegment2D>>();

        for (int areaIndex = 0; areaIndex < remainingAreas.Count; areaIndex++)
        {
            IList<DSegment2D> area = remainingAreas[areaIndex];
            // An area of one segment or none yields no route, and the area list itself is cleared.
            if (area.Count <= 1)
            {
                area.Clear();
                continue;
            }

            //Find the child paths that touch the area
            List<int> touchingPaths = new List<int>();
            List<int> touchingSegments = new List<int>();

            for (int pathIndex = 0; pathIndex < childPaths.Count; pathIndex++)
            {
                // At most one segment is recorded per child path: the first whose start point lies
                // within half a cut width of the area.
                if (ArtGeometry.Methods.MinDistance2D(areaBounds[areaIndex], childBounds[pathIndex]) > halfWidth + tolerance)
                {
                    continue;
                }

                IList<DSegment2D> childPath = childPaths[pathIndex];
                for (int segIndex = 0; segIndex < childPath.Count; segIndex++)
                {
                    DSegment2D seg = childPath[segIndex];
                    if (ArtGeometry.Methods.MinDistance2D(seg.Bounds, areaBounds[areaIndex]) > halfWidth + tolerance)
                    {
                        continue;
                    }

                    if (ArtGeometry.Methods.MinDistance2D(area, seg.P1) <= halfWidth + tolerance)
                    {
                        touchingPaths.Add(pathIndex);
                        touchingSegments.Add(segIndex);
                        break;
                    }
                }
            }

            // Zero touching paths tries a straight line, one or two try a spur, and three or more
            // go straight to the loop route. The continue statements skip to the next area; break
            // falls through to the loop route.
            switch (touchingPaths.Count)
            {
                case 0:
                    {
                        //A free area that a single line can clear
                        Pair<DPoint2D, DPoint2D> ends = ArtGeometry.Methods.GetExtremities(area);
                        // The line joins the area's extremities and is kept only if the whole area
                        // lies within half a cut width of it and the line stays more than the
                        // tolerance away from the boundary.
                        DLine2D line = new DLine2D(ends.Value1, ends.Value2);
                        if (ArtGeometry.Methods.MaxDistanceFrom2D(line, area) <= halfWidth + tolerance)
                        {
                            DSegment2D lineSegment = line;
                            if (ArtGeometry.Methods.MinDistance2D(boundary, lineSegment) > tolerance)
                            {
                                List<DSegment2D> lineRoute = new List<DSegment2D>();
                                lineRoute.Add(lineSegment);
                                routes.Add(lineRoute);
                                continue;
                            }
                        }
                        break;
                    }
                case 1:
                case 2:
                    {
                        //An area touching a child path that a spur out and back can clear
                        DPoint2D start = childPaths[touchingPaths[0]][touchingSegments[0]].P1;
                        DPoint2D furthest = null;
                        double furthestDistance = 0.0;
                        foreach (DSegment2D seg in area)
                        {
                            double distance = DPoint2D.Distance(start, seg.P1);
                            if (furthest == null || distance > furthestDistance)
                            {
                                furthest = seg.P1;
                                furthestDistance = distance;
                            }
                        }

                        DLine2D spur = new DLine2D(start, furthest);
                        if (ArtGeometry.Methods.MaxDistanceFrom2D(spur, area) <= halfWidth + tolerance)
                        {
                            DSegment2D spurSegment = spur;
                            if (ArtGeometry.Methods.MinDistance2D(boundary, spurSegment) > tolerance)
                            {
                                // Two inserts at the same index leave the spur, then its reverse,
                                // then the original segment. With touching segment index 3,
                                // positions 3, 4 and 5 hold the spur, the return and the old
                                // segment 3, so the cut goes out and back before continuing. No
                                // separate route is added.
                                childPaths[touchingPaths[0]].Insert(touchingSegments[0], new DLine2D(spurSegment.P2, spurSegment.P1));
                                childPaths[touchingPaths[0]].Insert(touchingSegments[0], spurSegment);
                                continue;
                            }
                        }
                        break;
                    }
            }

            //Open the loop of the area at the longest segment lying along the boundary
            List<DSegment2D> route = new List<DSegment2D>();
            int? longestIndex = null;
            double longestLength = 0.0;

            for (int segIndex = 0; segIndex < area.Count; segIndex++)
            {
                DSegment2D segment = area[segIndex];
                // Only non-zero segments whose midpoint is within half a cut width of the boundary
                // can be used to open the loop; the longest one wins.
                if (ArtGeometry.Methods.Length2D(segment) != 0.0 && ArtGeometry.Methods.MinDistance2D(boundary, segment.Midpoint) < halfWidth + tolerance)
                {
                    double length = ArtGeometry.Methods.Length2D(segment);
                    if (!longestIndex.HasValue || length > longestLength)
                    {
                        longestIndex = segIndex;
                        longestLength = length;
                    }
                }
            }

            if (longestIndex.HasValue)
            {
                DSegment2D split = area[longestIndex.Value];
                // The route starts and ends at the split segment's midpoint. For a split of length
                // 4, it runs from 2 to the end of that segment, around the rest of the loop, then
                // from the start of that segment to 2.
                double half = ArtGeometry.Methods.Length2D(split) / 2;
                route.Add(ArtGeometry.Methods.GetRemainderAfter2D(split, half));
                for (int segIndex = longestIndex.Value + 1; segIndex < area.Count; segIndex++)
                {
                    route.Add(area[segIndex]);
                }
                for (int segIndex = 0; segIndex < longestIndex.Value; segIndex++)
                {
                    route.Add(area[segIndex]);
                }
                route.Add(ArtGeometry.Methods.GetUntil2D(split, half));
            }
            else
            {
                //Otherwise start at the point nearest to the boundary
                int? nearestIndex = null;
                double nearestDistance = double.PositiveInfinity;
                for (int segIndex = 0; segIndex < area.Count; segIndex++)
                {
                    double distance = ArtGeometry.Methods.MinDistance2D(boundary, area[segIndex].P1);
                    // The first start point within half a cut width is taken immediately;
                    // otherwise the start point nearest the boundary is used. The area has at
                    // least two segments here, so an index is always set.
                    if (distance < halfWidth + tolerance)
                    {
                        nearestIndex = segIndex;
                        break;
                    }
                    if (!nearestIndex.HasValue || distance < nearestDistance)
                    {
                        nearestIndex = segIndex;
                        nearestDistance = distance;
                    }
                }

                for (int segIndex = nearestIndex.Value; segIndex < area.Count; segIndex++)
                {
                    route.Add(area[segIndex]);
                }
                for (int segIndex = 0; segIndex < nearestIndex.Value; segIndex++)
                {
                    route.Add(area[segIndex]);
                }
            }

            routes.Add(route);
        }

        return routes;
    }

    /// <summary>
    /// Children are the contour's holes and islands; SegmentPath.RemainingAreas returns the areas
    /// between them and the contour's path.
    /// </summary>
    private IList<IList<DSegment2D>> getIslandRemainingAreas(ContourNester.OuterContour contour, double clearance)
    {
        List<IList<DSegment2D>> childPaths = new List<IList<DSegment2D>>();

        foreach (ContourNester.InnerContour hole in contour.GetHoles())
        {
            childPaths.Add(hole.Path);
        }

        foreach (ContourNester.OuterContour island in contour.GetIslands())
        {
            childPaths.Add(island.Path);
        }

        return SegmentPath.RemainingAreas(contour.Path, childPaths, clearance, ToolPathingTool.ToolpathingTolerance);
    }

    /// <summary>
    /// Same as getIslandRemainingAreas, with the hole's sub-holes as the only children.
    /// </summary>
    private IList<IList<DSegment2D>> getHoleRemainingAreas(ContourNester.InnerContour contour, double clearance)
    {
        List<IList<DSegment2D>> childPaths = new List<IList<DSegment2D>>();

        foreach (ContourNester.InnerContour subHole in contour.GetSubHoles())
        {
            childPaths.Add(subHole.Path);
        }

        return SegmentPath.RemainingAreas(contour.Path, childPaths, clearance, ToolPathingTool.ToolpathingTolerance);
    }

    /// <summary>
    /// Generates the offset toolpaths of a shape, first its outline and then each level of cleanup passes.
    /// </summary>
    private IEnumerator<IList<IList<DSegment2D>>> getEngraving(ClosedShape t_closedShape, bool reversedPath, bool isCleanupPass, bool sharpCorners, double cutWidth, bool hasInlay, double inlayOverlap, double inlayChamferRadius, bool hasCleanupPass, double cleanupOffset, double overlap)
    {
        // The first yield is the outline level: the shape offset inward by the working cut width,
        // with its holes. Each later yield offsets every region of the previous level again by the
        // step width, until a level produces no regions. Holes are taken relative to the shape's
        // position and rotation.
        List<IList<DSegment2D>> holeSegs = new List<IList<DSegment2D>>();

        // Compile the hole segments into a single list
        foreach (ClosedShape hole in t_closedShape.Holes)
        {
            holeSegs.Add(hole.GetRelativeRawSegments(t_closedShape.DX, t_closedShape.DY, t_closedShape.DZ, t_closedShape.DTheta));
        }

        double workingCutWidth = cutWidth;

        var cleanupPasses = new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();

        IList<DSegment2D> baseCurve = t_closedShape.RawSegments;

        if (hasInlay)
        {
            // The inlay overlap narrows the cut only when the cut is wider than it. A cut width of
            // 2 with an overlap of 0.5 gives 1.5; with an overlap of 3 it stays at 2.
            if (workingCutWidth > inlayOverlap)
            {
                workingCutWidth -= inlayOverlap;
            }

            // The chamfer is at least half the cut width. A cut width of 2 with a chamfer radius
            // of 0.4 gives 1.
            double inlayChamfer = Math.Max(cutWidth / 2, inlayChamferRadius);

            baseCurve = ArtGeometry.Chamfer.ChamferPath(baseCurve, inlayChamfer, ToolPathingTool.ToolpathingTolerance / 2);
            for (int i = 0; i < holeSegs.Count; i++)
            {
                IList<DSegment2D> holePath = holeSegs[i];
                holePath = ArtGeometry.Chamfer.ChamferPath(holePath, inlayChamfer, ToolPathingTool.ToolpathingTolerance / 2);
                // The list entry is replaced in place, so the loop index stays aligned with the
                // holes.
                holeSegs.RemoveAt(i);
                holeSegs.Insert(i, holePath);
            }
        }

        if (!isCleanupPass && hasCleanupPass)
        {
            // Widens the main outline so the cleanup pass has room. With a cut width of 1.5 and a
            // cleanup offset of 0.2, the width becomes 1.9.
            workingCutWidth += cleanupOffset * 2;
        }

        IList<IList<DSegment2D>> result =
            SegmentPath.InnerOuterToolpaths(baseCurve, holeSegs, workingCutWidth, ToolPathingTool.ToolpathingTolerance, sharpCorners, null);

        if (result.Count == 0)
        {
            // An empty outline ends the enumeration with nothing yielded, which callers treat as
            // no toolpath.
            yield break;
        }

        if (reversedPath)
        {
            foreach (IList<DSegment2D> t_innerPath in result)
            {
                // Each path is reversed before it is stored, so both the yielded paths and the
                // regions for later levels run in the reversed direction.
                DSegment2D.Swap(t_innerPath);
            }
        }
        // Groups the offset paths into outer paths with their holes; these become the regions
        // offset at the next level.
        cleanupPasses.AddRange(ArtGeometry.TreeCalculations.HierarchySortRoutes<DSegment2D>(result));
        yield return result;

        // The step between later levels depends only on the cut width and the overlap percentage.
        // With a cut width of 2 and an overlap of 25, it is 2 * 2 * 0.75 = 3.
        workingCutWidth = 2 * cutWidth * (1 - overlap / 100);

        while (true)
        {
            var internalCleanupPasses = new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();
            var expandedList = new List<IList<DSegment2D>>();

            foreach (Pair<IList<DSegment2D>, IList<IList<DSegment2D>>> tp in cleanupPasses)
            {
                IList<IList<DSegment2D>> cleanupResult =
                    SegmentPath.InnerOuterToolpaths(tp.Value1, tp.Value2, workingCutWidth, ToolPathingTool.ToolpathingTolerance, sharpCorners, 2.0);

                if (reversedPath)
                {
                    foreach (IList<DSegment2D> t_innerPath in cleanupResult)
                    {
                        DSegment2D.Swap(t_innerPath);
                    }
                }

                expandedList.AddRange(cleanupResult);

                internalCleanupPasses.AddRange(ArtGeometry.TreeCalculations.HierarchySortRoutes<DSegment2D>(cleanupResult));
            }

            // Stops when no region produced a further offset, so the last yielded level is the
            // innermost one.
            if (internalCleanupPasses.Count == 0)
            {
                yield break;
            }

            //Return the next level of toolpaths
            yield return expandedList;

            // The regions found at this level replace the previous ones for the next offset.
            cleanupPasses = internalCleanupPasses;
        }
    }

    /// <summary>
    /// Stores one engraving, or a main engraving plus a cleanup engraving on the same shape. Each
    /// gets its own copy of the strategy, so later changes to the caller's strategy do not reach
    /// the stored engravings.
    /// </summary>
    private void addEngravingToDesign(ClosedShape t_closedShape, List<DSegment2D> segs, List<DSegment2D> cleanupComponentShapes, IList<SegmentType> list, IList<SegmentType> cleanupNotches, EngravingStrategy engravingStrategy)
    {
        if (cleanupComponentShapes == null)
        {
            Engraving t_engraving = new Engraving(segs, list);
            t_engraving.Strategy = new EngravingStrategy(engravingStrategy);
            artDataBase.AddEngraving(t_closedShape, t_engraving);
        }
        else
        {
            Engraving t_engraving = new Engraving(segs, list);
            Engraving t_engraving1 = new Engraving(cleanupComponentShapes, cleanupNotches);
            t_engraving.Strategy = new EngravingStrategy(engravingStrategy);
            t_engraving1.Strategy = new EngravingStrategy(engravingStrategy);
            // The main engraving references its cleanup pass, and the cleanup is flagged as one.
            // Both are added to the shape, main first.
            t_engraving.CleanupPass = t_engraving1;
            t_engraving1.IsCleanupPass = true;
            artDataBase.AddEngraving(t_closedShape, t_engraving);
            artDataBase.AddEngraving(t_closedShape, t_engraving1);
        }
    }
}
