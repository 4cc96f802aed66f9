/*
 * Generates fill toolpaths that cover each selected closed shape, working inward around its holes,
 * and stores them as engravings in the dataset. EngraveSelection walks the selection, expanding
 * complex shapes into their components, and hands each closed shape to EngraveHole. That method
 * pulls successive rings of offset paths from the lazy GetToolpathIterations iterator and files
 * them into an EngravingTree. It then patches uncovered gaps with ProcessNode and
 * ProcessMissingAreas and joins everything into one continuous route with the recursive
 * CalculatePath and a ProximityNet. The route gets depth and pass handling, an optional cleanup
 * route is built the same way, and UpdateDatabase records both.
 */
namespace ArtToolPath
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Reflection;
    using System.Windows.Forms;

    using CaldaRen;
    using ArtDataSet;
    using ArtGeometry;
    using SettingsData.Engraving;
    using SettingsData.Toolpathing;

    using DPoint2D = ArtGeometry.DPoint2D;
    using DSegment2D = ArtGeometry.DSegment2D;
    using ProximityNetNode = CaldaRen.ProximityNet<EngravingTree.EngravingTreeNode>.Node;

    /// <summary>
    /// Works with one strategy at a time and reports progress through an optional BackgroundWorker;
    /// every toolpath step reads strategy.Tool.
    /// </summary>
    class IslandFillEngravingTool
    {
        /// <summary>
        /// Supplies the selection to engrave and receives the resulting engravings through
        /// AddEngraving.
        /// </summary>
        private ArtTSDataBase dataSet;
        private EngravingStrategy strategy;
        /// <summary>
        /// May be null, in which case progress is simply not reported.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// Orders proximity-net nodes by descending Distance by negating the ascending comparison,
        /// so the farthest nodes come first and the smallest distance ends up last. Reading
        /// Distance.Value requires CalculateDistances to have given every node a distance.
        /// </summary>
        private static Comparison<ProximityNetNode> SortComparison =
            delegate(ProximityNetNode node1, ProximityNetNode node2)
            {
                return -node1.Distance.Value.CompareTo(node2.Distance.Value);
            };

        /// <summary>
        /// Progress counters, reset at the start of every EngraveSelection call.
        /// </summary>
        private int totalClosedShapes;
        private int totalProcessed;

        /// <summary>
        /// Integer percentage of shapes handled; for example 3 of 8 gives 300 / 8 = 37. When read
        /// from EngraveSelection a closed shape has already been counted, so the divisor is at
        /// least 1.
        /// </summary>
        private int ProgressPercentage
        {
            get { return TotalProcessed * 100 / TotalClosedShapes; }
        }

        public int TotalClosedShapes
        {
            get { return totalClosedShapes; }
        }
        public int TotalProcessed
        {
            get { return totalProcessed; }
        }

        public EngravingStrategy Strategy
        {
            [DebuggerStepThrough]
            get { return strategy; }
            set { strategy = value; }
        }

        /// <summary>
        /// Counts closed shapes reachable from the selection, using a work list that expands
        /// complex shapes into their components; entities of neither kind are dropped. Appending
        /// components rather than prepending changes only the visit order, so the count matches
        /// what EngraveSelection processes.
        /// </summary>
        private int GetTotalClosedShapes()
        {
            int count = 0;

            List<Entity> shapes = new List<Entity>(dataSet.Selection);
            while (shapes.Count > 0)
            {
                Entity shape = shapes[0];
                shapes.RemoveAt(0);

                if (shape is ClosedShape)
                {
                    ++count;
                }
                else if (shape is IComplexShape)
                {
                    IComplexShape cs = shape as IComplexShape;
                    // Components are queued as well, so nested complex shapes are expanded at any
                    // depth.
                    shapes.AddRange(cs.ComponentShapes);
                }
            }

            return count;
        }

        /// <summary>
        /// Fills every closed shape in the selection, one engraving per shape, and reports progress
        /// after each shape.
        /// </summary>
        public void EngraveSelection()
        {
            // Reverse direction is the default when the tool does not expose the parameter.
            bool reverseDirection = true;

            object propValue = ToolParameter.GetPropertyValue(
                strategy.Tool,
                ToolParameter.ReverseDirection.Name,
                typeof(bool));
            if (propValue != null)
            {
                reverseDirection = (bool)propValue;
            }

            // Starts at 1 so the report after the first shape reads 1 / N; with N = 4 the reported
            // percentages are 25, 50, 75 and 100.
            totalProcessed = 1;
            totalClosedShapes = GetTotalClosedShapes();

            // A copy of the selection serves as the work list, so consuming entries leaves the
            // dataset's collection untouched.
            List<Entity> shapes = new List<Entity>(dataSet.Selection);
            while (shapes.Count > 0)
            {
                Entity shape = shapes[0];
                shapes.RemoveAt(0);

                if (shape is ClosedShape)
                {
                    ClosedShape cs = shape as ClosedShape;
                    if (cs != null)
                    {
                        EngraveHole(cs, reverseDirection);

                        if (worker != null)
                        {
                            worker.ReportProgress(
                                ProgressPercentage,
                                TotalProcessed.ToString() + " / " + TotalClosedShapes.ToString());
                        }
                        ++totalProcessed;
                    }
                }
                else if (shape is IComplexShape)
                {
                    IComplexShape cs = shape as IComplexShape;
                    // Components go to the front of the list, so each complex shape's parts are
                    // engraved, in their own order, before the rest of the selection.
                    shapes.InsertRange(0, cs.ComponentShapes);
                }
            }
        }
        /// <summary>
        /// Builds and stores the fill toolpath for one closed shape. Each ring yielded by the
        /// iterator enters the tree tagged with its iteration number. Gaps are then filled per
        /// top-level node, and the node routes are concatenated. Nothing is stored when the
        /// iterator yields nothing or the final route is empty.
        /// </summary>
        private void EngraveHole(ClosedShape cs, bool reverseDirection)
        {
            IEnumerator<IList<IList<DSegment2D>>> iter = GetToolpathIterations(cs, reverseDirection, false);

            IList<IList<DSegment2D>> spiral = null;
            // The first yield is the outermost set of offset paths, tagged 0; if there is no
            // yield, the first offset produced no paths and no engraving is made.
            if (iter.MoveNext())
            {
                spiral = iter.Current;
            }
            else
            {
                return;
            }

            EngravingTree tree = new EngravingTree();

            tree.AddData(spiral, 0);

            int i = 1;
            while (iter.MoveNext())
            {
                IList<IList<DSegment2D>> current = iter.Current;
                // An empty ring ends the fill, and no later rings are requested.
                if (current.Count == 0)
                {
                    break;
                }
                tree.AddData(current, i);
                ++i;
            }
            
            // Calculate runs once after all rings are added, before TopLevelNodes is read.
            tree.Calculate();

            List<DSegment2D> route = new List<DSegment2D>();

            foreach (EngravingTree.OutsideNode node in tree.TopLevelNodes)
            {
                // Gap filling must run before CalculatePath, because it adds new inner paths to
                // the node and can splice spurs into existing child paths, and the route must
                // include all of them.
                ProcessNode(node);

                // Maintain a prioritized list of what to clear
                route.AddRange(CalculatePath(node, null, null));
            }

            List<DSegment2D> cleanupPath = null;

            if (route.Count > 0)
            {
                if (strategy.CleanupPassParameters != null
                    && strategy.CleanupPassParameters.HasCleanupPass)
                {
                    cleanupPath = CalculateCleanupPath(cs, reverseDirection);
                }
                // Defaults of zero plunge and one pass apply when the tool lacks these parameters.
                double plungeValue = 0;
                int numberOfPasses = 1;

                object propValue = ToolParameter.GetPropertyValue(
                    strategy.Tool,
                    ToolParameter.Depth.Name,
                    typeof(double));
                if (propValue != null)
                {
                    // Depth is stored as a positive value and negated into a plunge. With a
                    // cleanup pass, the main route stops short by the pass thickness: depth 2 with
                    // thickness 0.3 gives a plunge of -1.7, leaving the last 0.3 for the cleanup
                    // route.
                    plungeValue = -(double)propValue;

                    if (strategy.CleanupPassParameters != null
                        && strategy.CleanupPassParameters.HasCleanupPass)
                    {
                        plungeValue += strategy.CleanupPassParameters.CleanupPassThickness;
                    }
                }
                
                propValue = ToolParameter.GetPropertyValue(
                    strategy.Tool,
                    ToolParameter.NumberOfPasses.Name,
                    typeof(int));
                if (propValue != null)
                {
                    numberOfPasses = (int)propValue;
                }

                // Applies plunge, passes and ramping to route; the same list object is stored
                // afterwards.
                EngravingTool.PassesPlungeRaiseAndDepth(
                    route,
                    plungeValue,
                    numberOfPasses,
                    strategy.HasRamping,
                    strategy.RampingAngle,
                    ToolPathingTool.ToolpathingTolerance);

                UpdateDatabase(cs, route, cleanupPath);
            }
        }
        /// <summary>
        /// Builds the cleanup route the same way EngraveHole builds the main route, but from
        /// offsets that leave out the cleanup-offset widening. It plunges to the full tool depth in
        /// a single pass and returns null when no route results.
        /// </summary>
        private List<DSegment2D> CalculateCleanupPath(ClosedShape cs, bool reverseDirection)
        {
            IEnumerator<IList<IList<DSegment2D>>> iter = GetToolpathIterations(cs, reverseDirection, true);

            IList<IList<DSegment2D>> spiral = null;
            if (iter.MoveNext())
            {
                spiral = iter.Current;
            }
            else
            {
                return null;
            }

            EngravingTree tree = new EngravingTree();

            tree.AddData(spiral, 0);

            int i = 1;
            while (iter.MoveNext())
            {
                IList<IList<DSegment2D>> current = iter.Current;
                if (current.Count == 0)
                {
                    break;
                }
                tree.AddData(current, i);
                ++i;
            }
            
            tree.Calculate();

            List<DSegment2D> route = new List<DSegment2D>();

            foreach (EngravingTree.OutsideNode node in tree.TopLevelNodes)
            {
                ProcessNode(node);

                // Maintain a prioritized list of what to clear
                route.AddRange(CalculatePath(node, null, null));
            }

            if (route.Count > 0)
            {
                double plungeValue = 0;
                object propValue = ToolParameter.GetPropertyValue(
                    strategy.Tool,
                    ToolParameter.Depth.Name,
                    typeof(double));
                if (propValue != null)
                {
                    plungeValue = -(double)propValue;
                }
                // The cleanup route always uses one pass, whatever the tool's pass count.
                EngravingTool.PassesPlungeRaiseAndDepth(
                    route,
                    plungeValue,
                    1,
                    strategy.HasRamping,
                    strategy.RampingAngle,
                    ToolPathingTool.ToolpathingTolerance);

                return route;
            }
            return null;
        }
        /// <summary>
        /// Recursively orders a node and its neighbours into one path. The node's islands and inner
        /// paths are arranged in a proximity net around it. Every net node except the one sorted
        /// last is routed first, farthest Distance first, each by a recursive call, and then the
        /// node's own closed path is appended. neighborhood and completedNodes describe the
        /// caller's net and are null at the top level.
        /// </summary>
        private IEnumerable<DSegment2D> CalculatePath(
            EngravingTree.EngravingTreeNode node,
            ProximityNetNode neighborhood,
            List<ProximityNetNode> completedNodes)
        {
            EngravingTree.OutsideNode outsideNode = node as EngravingTree.OutsideNode;
            ProximityNet<EngravingTree.EngravingTreeNode> net;
            if (outsideNode != null)
            {
                // For an outside node, both inner paths and islands are neighbours; an inside node
                // has only its inner paths, which are passed in the islands slot.
                net = SortNodesIntoNet(node, outsideNode.InnerPaths, outsideNode.Islands);
            }
            else
            {
                net = SortNodesIntoNet(node, null, ((EngravingTree.InsideNode)node).InnerPaths);
            }

            net.CalculateDistances();
            List<ProximityNetNode> nodes = SortNodes(net);

            List<DSegment2D> route = new List<DSegment2D>();

            // Net nodes already routed at this level; recursive calls receive this list so they
            // can choose start points away from finished work.
            List<ProximityNetNode> currentlyCompletedNodes =
                new List<ProximityNetNode>();

            // Some segments on the last pass will not be done since we need to stop
            // at the point we began at.
            for (int i = 0; i < nodes.Count - 1; ++i)
            {
                route.AddRange(CalculatePath(nodes[i].Value, nodes[i], currentlyCompletedNodes));
                currentlyCompletedNodes.Add(nodes[i]);
            }

            // If nothing was routed before, the node's path is taken from its own first segment.
            // Otherwise the loop is rotated to start at a point chosen relative to where the route
            // currently ends.
            if (route.Count > 0)
            {
                // closestPoint is the nearest point on the node's path to the current end;
                // segIndex and distance locate it, with distance used as the offset along segment
                // segIndex.
                DPoint2D endPoint = route[route.Count - 1].P2;

                int segIndex;
                double distance;
                DPoint2D closestPoint = Methods.FindNearestPoint2D(
                    node.Path, endPoint, out segIndex, out distance);
                double cutWidth = (double)ToolParameter.GetPropertyValue(
                    strategy.Tool, ToolParameter.CutWidth.Name, typeof(double));
                // The preferred option is a short link of at most one cut width straight onto the
                // node's path, provided that point is not nearer to finished siblings than to
                // unfinished ones.
                bool returnTowardsEdge =
                    closestPoint.IsWithinDistance(endPoint, cutWidth)
                    && IsStartPointValidInContext(neighborhood, closestPoint, completedNodes);
                if (returnTowardsEdge)
                {
                    // The loop is traced from the link point back to itself: the rest of segment
                    // segIndex, the later segments, the earlier segments, then the first part of
                    // segIndex. For a 4-segment path with segIndex 1 this gives the tail of 1,
                    // then 2, 3, 0, then the head of 1; the length and zero checks drop empty
                    // pieces.
                    route.Add(new DLine2D(endPoint, closestPoint));
                    double segmentLength = Methods.Length2D(node.Path[segIndex]);
                    if (distance < segmentLength)
                    {
                        route.Add(Methods.GetRemainderAfter(node.Path[segIndex], distance));
                    }
                    for (int i = segIndex + 1; i < node.Path.Count; ++i)
                    {
                        route.Add(node.Path[i]);
                    }
                    for (int i = 0; i < segIndex; ++i)
                    {
                        route.Add(node.Path[i]);
                    }
                    if (distance > 0)
                    {
                        route.Add(Methods.GetUntil(node.Path[segIndex], distance));
                    }
                }
                else
                {
                    // The next option starts at the path's own first point, leaving a jump from
                    // the current end.
                    bool jumpTowardsEdge =
                        IsStartPointValidInContext(neighborhood, node.Path[0].P1, completedNodes);
                    if (jumpTowardsEdge)
                    {
                        route.AddRange(node.Path);
                    }
                    else
                    {
                        // As a fallback, the loop starts at the point closest to the first sibling
                        // whose Distance is lower than this node's. This branch only runs with a
                        // non-null neighborhood, because a null one makes both validity checks
                        // true.
                        IList<DSegment2D> childPath = null;
                        foreach (ProximityNetNode child in neighborhood.Siblings)
                        {
                            if (child.Distance < neighborhood.Distance)
                            {
                                childPath = child.Value.Path;
                                break;
                            }
                        }

                        double closestDistance = double.PositiveInfinity;
                        int startSegIndex = 0;
                        double startSegDistance = 0;
                        // Candidates are each segment's start point (offset 0) and midpoint
                        // (offset of half its length). Strict comparison keeps the earliest
                        // minimum, so on a tie a start point beats the midpoint of the same
                        // segment.
                        for (int i = 0; i < node.Path.Count; ++i)
                        {
                            double endpointDistance = Methods.MinDistance2D(childPath, node.Path[i].P1);
                            if (endpointDistance < closestDistance)
                            {
                                startSegIndex = i;
                                startSegDistance = 0;
                                closestDistance = endpointDistance;
                            }
                            double midPointDistance = Methods.MinDistance2D(childPath, node.Path[i].Midpoint);
                            if (midPointDistance < closestDistance)
                            {
                                startSegIndex = i;
                                startSegDistance = Methods.Length2D(node.Path[i]) / 2;
                                closestDistance = midPointDistance;
                            }
                        }
                        // The rotation matches the one above; with startSegDistance 0, the whole
                        // segment is emitted first and no head piece is added at the end.
                        double segLength = Methods.Length2D(node.Path[startSegIndex]);
                        if (startSegDistance < segLength)
                        {
                            route.Add(Methods.GetRemainderAfter(node.Path[startSegIndex], startSegDistance));
                        }
                        for (int i = startSegIndex + 1; i < node.Path.Count; ++i)
                        {
                            route.Add(node.Path[i]);
                        }
                        for (int i = 0; i < startSegIndex; ++i)
                        {
                            route.Add(node.Path[i]);
                        }
                        if (startSegDistance > 0)
                        {
                            route.Add(Methods.GetUntil(node.Path[startSegIndex], startSegDistance));
                        }
                    }
                }
            }
            else
            {
                route.AddRange(node.Path);
            }

            return route;
        }

        /// <summary>
        /// Decides whether a start point keeps the tool working towards unfinished siblings. It is
        /// valid when the nearest unfinished sibling path is at least as close as the nearest
        /// finished one. Ties, no siblings (both distances infinite) and a null neighborhood all
        /// count as valid; for example, 3.0 to finished and 1.5 to unfinished gives true.
        /// </summary>
        private bool IsStartPointValidInContext(
            ProximityNetNode neighborhood,
            DPoint2D startPoint,
            List<ProximityNetNode> currentlyCompletedNodes)
        {
            if (neighborhood == null)
            {
                return true;
            }

            double completedDistance = double.PositiveInfinity;
            double notCompletedDistance = double.PositiveInfinity;
            foreach (ProximityNetNode node in neighborhood.Siblings)
            {
                if (currentlyCompletedNodes.Contains(node))
                {
                    completedDistance = Math.Min(completedDistance,
                        Methods.MinDistance2D(node.Value.Path, startPoint));
                }
                else
                {
                    notCompletedDistance = Math.Min(notCompletedDistance,
                        Methods.MinDistance2D(node.Value.Path, startPoint));
                }
            }
            return completedDistance >= notCompletedDistance;
        }
        /// <summary>
        /// Stable sort, so nodes with equal distances keep the order the net returns them in.
        /// </summary>
        private List<ProximityNetNode> SortNodes(ProximityNet<EngravingTree.EngravingTreeNode> net)
        {
            List<ProximityNetNode> nodes =
                new List<ProximityNetNode>(net.GetAllNodes());

            nodes.StableSort(SortComparison);

            return nodes;
        }
        /// <summary>
        /// Builds an undirected adjacency net around outerNode. Islands are added first, then inner
        /// paths, and each new node is linked both ways to every earlier node, centre included,
        /// whose path comes within cutWidth plus tolerance. With width 0.5 and tolerance 0.01,
        /// paths 0.505 apart are linked and paths 0.52 apart are not.
        /// </summary>
        private ProximityNet<EngravingTree.EngravingTreeNode> SortNodesIntoNet(
                EngravingTree.EngravingTreeNode outerNode,
                IList<EngravingTree.OutsideNode> innerNodes,
                IList<EngravingTree.InsideNode> islands)
        {
            double cutWidth = (double)ToolParameter.GetPropertyValue(
                strategy.Tool, ToolParameter.CutWidth.Name, typeof(double));
            ProximityNet<EngravingTree.EngravingTreeNode> net =
                new ProximityNet<EngravingTree.EngravingTreeNode>();

            net.Centre = new ProximityNetNode();
            net.Centre.Value = outerNode;

            List<ProximityNetNode> addedNodes = new List<ProximityNetNode>();
            addedNodes.Add(net.Centre);

            if (islands != null)
            {
                foreach (EngravingTree.InsideNode node in islands)
                {
                    ProximityNetNode proxNode = new ProximityNetNode();
                    proxNode.Value = node;

                    foreach (ProximityNetNode addedNode in addedNodes)
                    {
                        if (Methods.MinDistance2D(addedNode.Value.Path, proxNode.Value.Path)
                            < cutWidth + ToolPathingTool.ToolpathingTolerance)
                        {
                            addedNode.Siblings.Add(proxNode);
                            proxNode.Siblings.Add(addedNode);
                        }
                    }
                    addedNodes.Add(proxNode);
                }
            }
            if (innerNodes != null)
            {
                foreach (EngravingTree.OutsideNode node in innerNodes)
                {
                    ProximityNetNode proxNode = new ProximityNetNode();
                    proxNode.Value = node;

                    foreach (ProximityNetNode addedNode in addedNodes)
                    {
                        if (Methods.MinDistance2D(addedNode.Value.Path, proxNode.Value.Path)
                            < cutWidth + ToolPathingTool.ToolpathingTolerance)
                        {
                            addedNode.Siblings.Add(proxNode);
                            proxNode.Siblings.Add(addedNode);
                        }
                    }
                    addedNodes.Add(proxNode);
                }
            }
            return net;
        }

        /// <summary>
        /// Fills uncovered gaps inside an outside node from the bottom up: islands and inner paths
        /// are processed first, so their own new paths exist before this node's remaining area is
        /// measured. Each gap path becomes a new OutsideNode appended to InnerPaths, after the loop
        /// over InnerPaths has finished.
        /// </summary>
        private void ProcessNode(EngravingTree.OutsideNode node)
        {
            // Have to make new island areas to be processed by their hole.
            foreach (EngravingTree.InsideNode island in node.Islands)
            {
                ProcessNode(island);
            }
            foreach (EngravingTree.OutsideNode subNode in node.InnerPaths)
            {
                ProcessNode(subNode);
            }

            IList<IList<DSegment2D>> missingAreas = GetMissingAreas(node);
            IList<IList<DSegment2D>> children = new List<IList<DSegment2D>>();
            foreach (EngravingTree.OutsideNode inner in node.InnerPaths)
            {
                children.Add(inner.Path);
            }
            foreach (EngravingTree.InsideNode island in node.Islands)
            {
                children.Add(island.Path);
            }
            IList<IList<DSegment2D>> newNodes = ProcessMissingAreas(node.Path, children, missingAreas);
            foreach (IList<DSegment2D> path in newNodes)
            {
                EngravingTree.OutsideNode newNode = new EngravingTree.OutsideNode();
                newNode.Path = path;
                node.InnerPaths.Add(newNode);
            }
        }
        /// <summary>
        /// Applies the same gap filling to an island; an island without inner paths is left as it
        /// is, so only its outline is cut.
        /// </summary>
        private void ProcessNode(EngravingTree.InsideNode node)
        {
            if (node.InnerPaths.Count == 0)
            {
                return;
            }

            foreach (EngravingTree.InsideNode subNode in node.InnerPaths)
            {
                ProcessNode(subNode);
            }

            IList<IList<DSegment2D>> missingAreas = GetMissingAreas(node);
            IList<IList<DSegment2D>> children = new List<IList<DSegment2D>>();
            foreach (EngravingTree.InsideNode inner in node.InnerPaths)
            {
                children.Add(inner.Path);
            }
            IList<IList<DSegment2D>> newNodes = ProcessMissingAreas(node.Path, children, missingAreas);
            foreach (IList<DSegment2D> path in newNodes)
            {
                EngravingTree.InsideNode newNode = new EngravingTree.InsideNode();
                newNode.Path = path;
                node.InnerPaths.Add(newNode);
            }
        }

        /// <summary>
        /// Turns each uncovered region into something the tool can cut. A tiny region is discarded.
        /// A thin strip with no nearby child becomes a single line, and a thin strip touching one
        /// or two children becomes an out-and-back spur spliced into the first such child. Anything
        /// else becomes a closed path rotated to start next to the parent. Only the standalone
        /// paths are returned; spurs go into the children's lists, and discarded regions are
        /// emptied in missingAreas.
        /// </summary>
        private IList<IList<DSegment2D>> ProcessMissingAreas(
            IList<DSegment2D> parent,
            IList<IList<DSegment2D>> children,
            IList<IList<DSegment2D>> missingAreas)
        {
            Bounds[] childBounds = new Bounds[children.Count];
            for (int i = 0; i < children.Count; ++i)
            {
                childBounds[i] = Bounds.GetBounds(children[i]);
            }
            Bounds[] missingBounds = new Bounds[missingAreas.Count];
            for (int i = 0; i < missingAreas.Count; ++i)
            {
                missingBounds[i] = Bounds.GetBounds(missingAreas[i]);
            }

            // Cut width falls back to 1.0 when the tool lacks it. Later checks compare against
            // half the width plus the toolpathing tolerance; for example, width 0.5 and tolerance
            // 0.01 give 0.26.
            double cutWidth = 1.0;
            object propValue = ToolParameter.GetPropertyValue(
                Strategy.Tool,
                ToolParameter.CutWidth.Name,
                typeof(double));
            if (propValue != null)
            {
                cutWidth = ((double)propValue);
            }
            double halfWidth = cutWidth / 2.0;
            double tolerance = ToolPathingTool.ToolpathingTolerance;

            List<IList<DSegment2D>> newPaths = new List<IList<DSegment2D>>();
            for (int areaIndex = 0; areaIndex < missingAreas.Count; ++areaIndex)
            {
                // Find only setups of child and missing areas that are adjacent to each other
                // For these adjacent pairs, check closest segment of child and make it the
                // parent for the new side.
                IList<DSegment2D> setup = missingAreas[areaIndex];
                if (setup.Count <= 1)
                {
                    // There was only a corner or small bit, assume it was removed by other cuts
                    setup.Clear();
                    continue;
                }

                List<int> childIndices = new List<int>();
                List<int> parentIndices = new List<int>();
                // For each child within reach of the region's bounds, records the first segment
                // whose start point lies within the threshold of the region; parentIndices holds
                // that segment's index within the child.
                for (int childIndex = 0; childIndex < children.Count; ++childIndex)
                {
                    if (Methods.MinDistance2D(missingBounds[areaIndex], childBounds[childIndex])
                         > halfWidth + tolerance)
                    {
                        // Child is too far away to possibly be adjacent
                        continue;
                    }
                    IList<DSegment2D> childPath = children[childIndex];
                    for (int i = 0; i < childPath.Count; ++i)
                    {
                        DSegment2D segment = childPath[i];
                        if (Methods.MinDistance2D(segment.Bounds, missingBounds[areaIndex])
                             > halfWidth + tolerance)
                        {
                            // Segment is too far away to possibly be adjacent
                            continue;
                        }

                        double distance = Methods.MinDistance2D(setup, segment.P1);
                        if (distance <= halfWidth + tolerance)
                        {
                            childIndices.Add(childIndex);
                            parentIndices.Add(i);
                            break;
                        }
                    }
                }

                // Three or more touching children skip both shortcuts. Inside this switch,
                // continue applies to the enclosing for loop, so it moves on to the next region
                // without adding a closed path, while break falls through to the default handling
                // below.
                switch (childIndices.Count)
                {
                    case 0:
                        // See if its a straight line.
                        Pair<DPoint2D, DPoint2D> extremities = Methods.GetExtremities(setup);

                        DLine2D extremeLine = new DLine2D(extremities.Value1, extremities.Value2);
                        
                        // The region counts as a strip when none of it lies farther than the
                        // threshold from the line between its extremities; the line must also stay
                        // more than the tolerance away from the parent.
                        double extremeDistance = Methods.MaxDistanceFrom2D(extremeLine, setup);
                        if (extremeDistance <= halfWidth + tolerance)
                        {
                            double parentDistance = Methods.MinDistance2D(parent, extremeLine);
                            if (parentDistance > tolerance)
                            {
                                List<DSegment2D> linePath = new List<DSegment2D>();
                                linePath.Add(extremeLine);
                                newPaths.Add(linePath);
                                continue; // Skip default processing
                            }
                        }
                        break;

                    case 1:
                    case 2:
                        // Only the first adjacent child is used, even when two are found; the line
                        // runs from its touching segment's start to the region start point
                        // farthest from it.
                        DPoint2D childPoint = children[childIndices[0]][parentIndices[0]].P1;
                        DPoint2D otherChildPoint = null;
                        double farthestDistance = 0;
                        foreach (DSegment2D otherSegment in setup)
                        {
                            double childDistance = DPoint2D.Distance(childPoint, otherSegment.P1);
                            if (otherChildPoint == null || childDistance > farthestDistance)
                            {
                                otherChildPoint = otherSegment.P1;
                                farthestDistance = childDistance;
                            }
                        }
                        DLine2D childLine = new DLine2D(childPoint, otherChildPoint);
                        double childExtremeDistance = Methods.MaxDistanceFrom2D(childLine, setup);

                        if (childExtremeDistance <= halfWidth + tolerance)
                        {
                            double childParentDistance = Methods.MinDistance2D(parent, childLine);
                            if (childParentDistance > tolerance)
                            {
                                // Inserting the reverse line and then the forward line at the same
                                // index gives forward, reverse, original segment. The child's path
                                // therefore leaves childPoint, reaches the far end and returns
                                // before continuing unchanged.
                                children[childIndices[0]].Insert(
                                    parentIndices[0],
                                    new DLine2D(childLine.P2, childLine.P1));
                                children[childIndices[0]].Insert(parentIndices[0], childLine);
                                continue; // Skip default processing
                            }
                        }
                        break;
                }

                // Keep the new path joined together.
                List<DSegment2D> newPath = new List<DSegment2D>();
                // By default, the region becomes a closed loop starting at the midpoint of its
                // longest non-zero segment whose midpoint lies near the parent. For lengths 2, 5
                // and 3, all near the parent, it runs second half of segment 1, segment 2, segment
                // 0, first half of segment 1.
                int? startIndex = null;
                double maxDistance = 0;

                // Find longest 'non-ignored' line in path.
                for (int i = 0; i < setup.Count; ++i)
                {
                    DSegment2D segment = setup[i];
                    if (Methods.Length2D(segment) != 0
                         && Methods.MinDistance2D(parent, segment.Midpoint)
                                < halfWidth + tolerance)
                    {
                        double length =  Methods.Length2D(segment);
                        if (!startIndex.HasValue || length > maxDistance)
                        {
                            startIndex = i;
                            maxDistance = length;
                        }
                    }
                }

                if (startIndex.HasValue)
                {
                    DSegment2D middle = setup[startIndex.Value];
                    double middleLength = Methods.Length2D(middle);

                    newPath.Add(Methods.GetRemainderAfter(middle, middleLength / 2.0));

                    for (int i = startIndex.Value + 1; i < setup.Count; ++i)
                    {
                        newPath.Add(setup[i]);
                    }
                    for (int i = 0; i < startIndex.Value; ++i)
                    {
                        newPath.Add(setup[i]);
                    }

                    newPath.Add(Methods.GetUntil(middle, middleLength / 2.0));
                }
                else
                {
                    // All the segments are on the border, choose one closest to parent
                    int? closestIndex = null;
                    double closestDistance = double.PositiveInfinity;
                    // Takes the first segment whose start point is within the threshold of the
                    // parent, or else the one whose start point is closest. Because the region has
                    // at least two segments, the first pass of the loop always sets closestIndex.
                    for (int i = 0; i < setup.Count; ++i)
                    {
                        DSegment2D segment = setup[i];
                        
                        double distance = Methods.MinDistance2D(parent, segment.P1);
                        if (distance < halfWidth + tolerance)
                        {
                            // Make sure the segment is nearby.
                            closestIndex = i;
                            break;
                        }
                        if (!closestIndex.HasValue || distance < closestDistance)
                        {
                            closestIndex = i;
                            closestDistance = distance;
                        }
                    }

                    // Only whole segments are used here, so the loop starts exactly at the chosen
                    // segment's start point.
                    for (int i = closestIndex.Value; i < setup.Count; ++i)
                    {
                        newPath.Add(setup[i]);
                    }
                    for (int i = 0; i < closestIndex.Value; ++i)
                    {
                        newPath.Add(setup[i]);
                    }
                }
                newPaths.Add(newPath);
            }

            return newPaths;
        }

        /// <summary>
        /// Measures the part of an outside node's area not reached by its islands and inner paths
        /// at the tool's cut width, or 1.0 when the tool lacks it.
        /// </summary>
        private IList<IList<DSegment2D>> GetMissingAreas(EngravingTree.OutsideNode node)
        {
            List<IList<DSegment2D>> children = new List<IList<DSegment2D>>();
            foreach (EngravingTree.InsideNode island in node.Islands)
            {
                children.Add(island.Path);
            }
            foreach (EngravingTree.OutsideNode child in node.InnerPaths)
            {
                children.Add(child.Path);
            }
            double cutWidth = 1.0;
            object propValue = ToolParameter.GetPropertyValue(
                Strategy.Tool,
                ToolParameter.CutWidth.Name,
                typeof(double));
            if (propValue != null)
            {
                cutWidth = ((double)propValue);
            }
            return SegmentPath.RemainingAreas(node.Path, children, cutWidth, ToolPathingTool.ToolpathingTolerance);
        }

        /// <summary>
        /// Applies the same measure to an island, with only its inner paths as children.
        /// </summary>
        private IList<IList<DSegment2D>> GetMissingAreas(EngravingTree.InsideNode node)
        {
            List<IList<DSegment2D>> children = new List<IList<DSegment2D>>();
            foreach (EngravingTree.InsideNode child in node.InnerPaths)
            {
                children.Add(child.Path);
            }
            double cutWidth = 1.0;
            object propValue = ToolParameter.GetPropertyValue(
                Strategy.Tool,
                ToolParameter.CutWidth.Name,
                typeof(double));
            if (propValue != null)
            {
                cutWidth = ((double)propValue);
            }
            return SegmentPath.RemainingAreas(node.Path, children, cutWidth, ToolPathingTool.ToolpathingTolerance);
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the first MoveNext. It first yields the ring of paths
        /// offset from the shape outline and its holes. It then repeatedly offsets each
        /// outer-plus-holes pair of the previous ring by the step margin and yields the result,
        /// stopping when a step produces no pairs. For the main route with a cleanup pass
        /// configured, the first offset is widened to leave material for cleanup.
        /// </summary>
        private IEnumerator<IList<IList<DSegment2D>>> GetToolpathIterations(
            ClosedShape cs,
            bool reverseDirection,
            bool isCleanupPath)
        {
            // Sharp corners and cut width are read by reflection, so both properties must exist on
            // the tool type with these types.
            Type mainToolType = strategy.Tool.GetType();
            PropertyInfo pi = mainToolType.GetProperty(ToolParameter.SharpCorners.Name);
            bool sharpCorners = (bool)pi.GetValue(strategy.Tool, null);
            pi = mainToolType.GetProperty(ToolParameter.CutWidth.Name);
            double baseCutWidth = (double)pi.GetValue(strategy.Tool, null);

            List<IList<DSegment2D>> holes = new List<IList<DSegment2D>>();
            foreach (ClosedShape hole in cs.Holes)
            {
                holes.Add(hole.GetRelativeRawSegments(cs.DX, cs.DY, cs.DZ, cs.DTheta));
            }
            double margin = baseCutWidth;
            List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>
                routeSet = new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();

            IList<DSegment2D> originalSegments = cs.RawSegments;
            
            if (strategy.HasInlay)
            {
                // Inlay reduces the first margin by the overlap only when the margin is larger:
                // width 0.5 and overlap 0.1 give 0.4, while overlap 0.6 leaves 0.5.
                if (margin > strategy.InlayOverlap)
                {
                    margin -= strategy.InlayOverlap;
                }
                // The outline and holes are chamfered with a radius of at least half the cut
                // width, at half the usual tolerance; each hole list is replaced at its own index.
                double chamferRadius = Math.Max(baseCutWidth / 2.0, strategy.InlayChamferRadius);

                originalSegments = Chamfer.ChamferPath(
                    originalSegments,
                    chamferRadius,
                    ToolPathingTool.ToolpathingTolerance / 2.0);
                for (int i = 0; i < holes.Count; ++i)
                {
                    IList<DSegment2D> holeSegments = holes[i];
                    holeSegments = Chamfer.ChamferPath(
                        holeSegments,
                        chamferRadius,
                        ToolPathingTool.ToolpathingTolerance / 2.0);
                    holes.RemoveAt(i);
                    holes.Insert(i, holeSegments);
                }
            }
            
            if (!isCleanupPath && strategy.CleanupPassParameters != null
                && strategy.CleanupPassParameters.HasCleanupPass)
            {
                // The main route's margin is widened by twice the cleanup offset, for example 0.4
                // + 2 × 0.05 = 0.5.
                margin += 2 * strategy.CleanupPassParameters.CleanupOffset;
            }

            IList<IList<DSegment2D>> routes = SegmentPath.InnerOuterToolpaths(
                originalSegments,
                holes,
                margin,
                ToolPathingTool.ToolpathingTolerance,
                sharpCorners,
                null);
            // If the first offset produces no paths, the iterator yields nothing.
            if (routes.Count != 0)
            {
                // Paths are reversed before grouping, so each later ring is offset from the
                // reversed paths and is itself reversed again.
                if (reverseDirection)
                {
                    foreach (IList<DSegment2D> path in routes)
                    {
                        DSegment2D.Swap(path);
                    }
                }
                // Groups the paths into pairs of an outer path and its enclosed holes, which are
                // the input for the next offset step.
                routeSet.AddRange(TreeCalculations.HierarchySortRoutes(routes));

                yield return routes;

                List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>
                    lastRouteSet = routeSet;
                // The step between rings is twice the cut width reduced by the overlap percentage;
                // width 0.5 and overlap 20 give 2 × 0.5 × 0.8 = 0.8.
                margin = 2 * baseCutWidth * (1 - strategy.Overlap / 100.0);
                while (true)
                {
                    routeSet = new List<Pair<IList<DSegment2D>, IList<IList<DSegment2D>>>>();
                    List<IList<DSegment2D>> returnSet = new List<IList<DSegment2D>>();
                    foreach (Pair<IList<DSegment2D>, IList<IList<DSegment2D>>> set in lastRouteSet)
                    {
                        IList<IList<DSegment2D>> returnPaths =
                            SegmentPath.InnerOuterToolpaths(
                                set.Value1,
                                set.Value2,
                                margin,
                                ToolPathingTool.ToolpathingTolerance,
                                sharpCorners,
                                2);
                        if (reverseDirection)
                        {
                            foreach (IList<DSegment2D> returnPath in returnPaths)
                            {
                                DSegment2D.Swap(returnPath);
                            }
                        }
                        returnSet.AddRange(returnPaths);
                        routeSet.AddRange(TreeCalculations.HierarchySortRoutes(returnPaths));
                    }
                    // Stops when no pairs remain, even if this step produced paths, so such a ring
                    // is never yielded.
                    if (routeSet.Count == 0)
                    {
                        break;
                    }

                    yield return returnSet;
                    lastRouteSet = routeSet;
                }
            }
        }
        /// <summary>
        /// Stores the result under the shape, giving each engraving its own EngravingStrategy built
        /// from the current strategy. With a cleanup route, the main engraving references it as
        /// CleanupPass, the cleanup engraving is flagged IsCleanupPass, and both are added.
        /// </summary>
        private void UpdateDatabase(
            ClosedShape cs,
            IList<DSegment2D> finalPath,
            IList<DSegment2D> cleanupPath)
        {
            if (cleanupPath == null)
            {
                Engraving engraving = new Engraving(finalPath);
                engraving.Strategy = new EngravingStrategy(strategy);
                dataSet.AddEngraving(cs, engraving);
            }
            else
            {
                Engraving engraving = new Engraving(finalPath);
                Engraving cleanupEngraving = new Engraving(cleanupPath);
                engraving.Strategy = new EngravingStrategy(strategy);
                cleanupEngraving.Strategy = new EngravingStrategy(strategy);
                engraving.CleanupPass = cleanupEngraving;
                cleanupEngraving.IsCleanupPass = true;
                // This is done since only the engravings and not the hierarchy
                // are created up front and so the Outline and cleanup Engraving
                // weren't added to the database.
                dataSet.AddEngraving(cs, engraving);
                dataSet.AddEngraving(cs, cleanupEngraving);
            }
        }

        /// <summary>
        /// Strategy is not set here and must be assigned before EngraveSelection; backgroundWorker
        /// may be null.
        /// </summary>
        public IslandFillEngravingTool(ArtTSDataBase database, BackgroundWorker backgroundWorker)
        {
            dataSet = database;
            worker = backgroundWorker;
        }
    }
}
