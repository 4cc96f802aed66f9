using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using ArtGeometry;
using ArtDataSet;
using Methods = ArtGeometry.Methods;
using CaldaRen;

namespace DataTools
{
	/// <summary>
	/// Grid path search for a tool move on one sheet. SetNewEnd must be called before FindPath or
	/// FindPath2, because both read end without a null check. Nodes are cached in nodes and shared
	/// across searches, so links and fixed distances built for one end carry over to the next until
	/// SetNewEnd clears the end-side state.
	/// </summary>
	public partial class PathFinder2D
	{
        #region *** Members ***

        /// <summary>
        /// Slack taken off the cut width before halving it for the clearance test. With a cut width
        /// of 2 the required clearance is (2 - 0.01) / 2 = 0.995, so a path that touches a shape at
        /// exactly half the cut width still passes.
        /// </summary>
        static double ToolPathingTolerance = 0.01;

        private NodeInfo start;
        private NodeInfo realStartPoint;
        private NodeInfo end;
        double cutWidth;
        ArtTSDataBase dataSet;
        double sheetWidth;
        double sheetHeight;
        double gridInterval;
        /// <summary>
        /// Length of the best path found so far. It stays null until a first path is reached, and
        /// every pruning test treats null as no bound.
        /// </summary>
        double? minDistance = null;
        BackgroundWorker worker;
        /// <summary>
        /// Used as a set, with each key mapped to itself. FindPath2 fills it, FindOptimalPath
        /// clears it, and ExamineOptions reads and adds to it.
        /// </summary>
        Dictionary<NodeInfo, NodeInfo> triedAlready = new Dictionary<NodeInfo, NodeInfo>();
        /// <summary>
        /// Every node made by GetNodeInfo, searched linearly by distance, so lookups cost O(n) per
        /// neighbour.
        /// </summary>
        IList<NodeInfo> nodes = new List<NodeInfo>();
        /// <summary>
        /// Frontier lists kept between FindOptimalPath calls so a later call resumes where the last
        /// one stopped. Null means the search starts fresh from start or from end.
        /// </summary>
        List<NodeInfo> savedStartCandidates = null;
        List<NodeInfo> savedEndCandidates = null;

        #endregion

        #region *** Properties ***

        public bool Cancel
        {
            get
            {
                return worker != null && worker.CancellationPending;
            }
        }

        /// <summary>
        /// The interval size of the grid in which the path finding mechanism will travel. 
        /// </summary>
        public double GridInterval
        {
            get { return gridInterval; }
            set { gridInterval = value; }
        }

        #endregion

        #region *** Construction ***

        public PathFinder2D(DPoint2D from, double cutWidth, ArtTSDataBase dataSet,
            double sheetWidth, double sheetHeight)
        {
            if (from == null)
                throw new ArgumentNullException("from");

            start = new NodeInfo(this, from);
            nodes.Add(start);

            this.cutWidth = cutWidth;
            this.dataSet = dataSet;
            this.sheetWidth = sheetWidth;
            this.sheetHeight = sheetHeight;
            // A grid step of half the cut width means adjacent grid points are half a tool width
            // apart, for example a cut of 6 gives steps of 3.
            gridInterval = cutWidth / 2.0;
        }

        #endregion

        #region *** Private Methods ***

        /// <summary>
        /// Takes a value and rounds it to be as close as possible to a multiple of the GridInterval.
        /// </summary>
        /// <param name="value">The value to round.</param>
        /// <returns>The rounded value nearest value which is closest GridInterval.</returns>
        private double RoundToValue(double value)
        {
            // If the grid interval is zero, r1 becomes infinite or NaN and the value is returned
            // unrounded instead of being snapped.
            try
            {
                // divide by getridinterval.
                var r1 = value / GridInterval;

                // round this to the nearest whole number.
                var r2 = Math.Round(r1);

                // multiply by gridinternal to get the rounded value.
                var r3 = r2 * GridInterval;
                // Math.Round on a double does not throw for large values, so this check is what
                // keeps an infinite or NaN result off the grid.
                if (double.IsInfinity(r3) || double.IsNaN(r3))
                    return value;
                return r3;
            }
            catch (OverflowException)
            {
                return value;
            }
        }

        /// <summary>
        /// Takes a point and rounds it to be as close as possible to the closest grid point as defined by GridInterval..
        /// </summary>
        /// <param name="point">The point to round.</param>
        /// <returns>The rounded value nearest value which is closest GridInterval.</returns>
        private DPoint2D RoundToGrid(DPoint2D point)
        {
            // Snaps both coordinates independently. With an interval of 0.5, the point (1.3, 2.76)
            // becomes (1.5, 3.0).
            return new DPoint2D(RoundToValue(point.X), RoundToValue(point.Y));
        }

        /// <summary>
        /// Determines whether the path from one point to another is valid.
        /// </summary>
        /// <param name="p1">The start point.</param>
        /// <param name="p2">The end point.</param>
        /// <returns>Whether no entity of the design comes too close to the path.</returns>
        private bool IsPathValid(DPoint2D p1, DPoint2D p2)
        {
            DLine2D line = new DLine2D(p1, p2);
            foreach (var entity in dataSet.Entities)
            {
                var dist = Methods.MinDistance2D(entity, line);
                // Any entity closer than the clearance rejects the whole segment. Each call walks
                // every entity, so the cost grows with design size times the number of tested
                // segments.
                if (dist < (cutWidth - ToolPathingTolerance) / 2)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether a point is valid within the confines of the cut.
        /// </summary>
        /// <param name="point">The point to check its validity.</param>
        /// <returns>Whether the point is valid.</returns>
        private bool IsValid(DPoint2D point)
        {
            // check if the points gets outside the sheet range.
            if (point.X < Methods.PrecisionTolerance || 
                point.Y < Methods.PrecisionTolerance || 
                point.X > sheetWidth - Methods.PrecisionTolerance || 
                point.Y > sheetHeight - Methods.PrecisionTolerance)
                return false;

            // check the validity against the design
            foreach (var entity in dataSet.Entities)
            {
                var cs = entity as ClosedShape;
                // && binds tighter than ||, so this reads as (inside a closed shape) or (too close
                // to any entity).
                if (cs != null && Methods.IsWithin2D(cs, point.X, point.Y) ||
                    Methods.MinDistance2D(entity, point) < (cutWidth - ToolPathingTolerance) / 2)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// True when a straight cut from the point to end clears every entity. GetForwardLinks then
        /// links only to end.
        /// </summary>
        private bool IsFinishableFrom(DPoint2D point)
        {
            return IsPathValid(point, end.Point);
        }

        /// <summary>
        /// Mirror of IsFinishableFrom toward the current start, which may be the moved start set in
        /// CheckAndAdjustStartPoint.
        /// </summary>
        private bool IsStartableFrom(DPoint2D point)
        {
            return IsPathValid(point, start.Point);
        }

        /// <summary>
        /// Reports a candidate path with ReportProgress at 100. When the start was moved off a
        /// shape, the original start point is put back at the front, on a copy so the caller's list
        /// is left unchanged.
        /// </summary>
        private void OnNewSolutionAvailable(IList<DPoint2D> path)
        {
            if (realStartPoint != null)
            {
                // A copy is made because the caller's list may be reused, and because IList from
                // an array would not support Insert.
                path = new List<DPoint2D>(path);
                path.Insert(0, realStartPoint.Point);
            }
            solutionsAvailable.Add(path);
            if (worker != null)
                worker.ReportProgress(100, path);
        }

        private void OnNewPercentageAvailable(int percentage)
        {
            if (worker != null)
                worker.ReportProgress(percentage, null);
        }

        #endregion

        #region *** Methods ***

        /// <summary>
        /// Finds paths by searching from the end point back to the start point.
        /// </summary>
        /// <param name="worker">The worker to run this calculation on.</param>
        public void FindPath(BackgroundWorker worker)
        {
            // Searches backward from end through ExamineOptions. Each yielded path runs end to
            // start and is reversed before reporting. The start must already be set and both
            // endpoints valid, or nothing is reported.
            this.worker = worker;

            foreach (var path in end.GetPathToStart())
            {
                var invPath = new List<DPoint2D>(path);
                invPath.Reverse();

                // We found the mtach
                OnNewSolutionAvailable(invPath);
            }
        }

        /// <summary>
        /// Two phases. A greedy best-first search backward from end stops at the first reach of
        /// start and reports that path. Then FindOptimalPath refines it with a bidirectional search
        /// bounded by minDistance.
        /// </summary>
        public void FindPath2(BackgroundWorker worker)
        {
            this.worker = worker;

            // check to see whether the starting point is valid
            if (!IsValid(start.Point))
                return;

            // Add otherwise if no other points are added.
            if (IsPathValid(start.Point, end.Point))
            {
                var list = new List<DPoint2D>();
                list.Add(start.Point);
                list.Add(end.Point);
                OnNewSolutionAvailable(list);
                return;
            }

            // check to see if the start point is valid - if not, adjust it to be as so.
            if (!CheckAndAdjustStartPoint())
                return;

            var backwardList = new List<NodeInfo>();
            backwardList.Add(end);
            // The end is marked as seen before the loop so it is never queued again.
            triedAlready.Add(end, end);

            while (backwardList.Count > 0 && !Cancel)
            {
                // Re-sorting the whole list on each pass makes this greedy: the node nearest start
                // in straight-line distance is always expanded next. The result is fast but not
                // shortest, which is why FindOptimalPath follows.
                backwardList.Sort((ni1, ni2) => DPoint2D.Distance(ni1.Point, start.Point).CompareTo(DPoint2D.Distance(ni2.Point, start.Point)));
                var node = backwardList[0];
                backwardList.RemoveAt(0);

                // IsStartNode compares against the current start field, so after an adjustment
                // this means reaching the moved start.
                if (node.IsStartNode)
                {
                    // DistanceToEnd follows the To chain, which GetBackwardLinks set as each node
                    // was discovered.
                    minDistance = node.DistanceToEnd;
                    var path = new List<DPoint2D>();
                    NodeInfo ni;
                    // Walks To toward end and sets From the other way, so the chain can be
                    // followed in both directions during refinement.
                    for (ni = node; ni != null; ni = ni.To)
                    {
                        path.Add(ni.Point);
                        if (ni.To != null)
                            ni.To.From = ni;
                    }
                    OnNewSolutionAvailable(path);
                    FindOptimalPath();
                    return;
                }

                // Report back percentage done. Always set to between 0 and 100.
                var percentageDone = Math.Max(0, Math.Min(100 - (int)(DPoint2D.Distance(node.Point, start.Point) / DPoint2D.Distance(start.Point, end.Point) * 100), 100));
                OnNewPercentageAvailable(percentageDone);

                // find all possible points leading back to the start.
                foreach (NodeInfo candidate in node.GetBackwardLinks())
                {
                    // Each node is queued at most once, so every node is expanded once per
                    // FindPath2 run.
                    if (!triedAlready.ContainsKey(candidate))
                    {
                        backwardList.Add(candidate);
                        triedAlready.Add(candidate, candidate);
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the start point is valid, and if it is not, adjusts it so that it is on the line of a design.
        /// </summary>
        /// <returns>Whether the start node is suitable.</returns>
        private bool CheckAndAdjustStartPoint()
        {
            // Find the appropriate start node
            ClosedShape nearestShape = null;
            double dist = double.PositiveInfinity;
            // If start already has forward links it is taken as usable, and no move happens.
            // Calling this also builds and caches start's forward links.
            if (start.GetForwardLinks().Count > 0)
                return true;

            // Iterates the data set itself rather than dataSet.Entities, as IsValid does.
            foreach (var ent in (IEnumerable<Entity>)dataSet)
            {
                var cs = ent as ClosedShape;
                if (cs == null)
                    continue;

                // Early abort - no point trying to find the smallest distance 
                // when the smallest possible distance from the bounds of the entity
                // is larger than the previous nearest shape.
                if (nearestShape != null && ArtGeometry.Methods.MinDistance2D(cs.Bounds, start.Point) > dist)
                    continue;

                // We now find the distance from the start point to an entity.
                var newDist = Methods.MinDistance2D(ent, start.Point);

                // Set this as the nearest if we have not already set a nearest,
                // or this dsitance is nearer than the previous.
                if (nearestShape == null || newDist < dist)
                {
                    nearestShape = cs;
                    dist = newDist;
                }
            }

            // Because we can't move the start point without any knowledge of there being a closed shape,
            // we assume the start point is valid.
            if (nearestShape == null)
                return true;

            // Now that we have found the nearest shape, we now go and find the segment that they start point
            // is closest to.
            DPoint2D result = null;
            dist = double.PositiveInfinity;
            foreach (DSegment2D segment in nearestShape.Segments)
            {
                // The first segment sets the initial best distance, and later segments are pruned
                // against it.
                if (result == null)
                {
                    // Find the nearest point on this shape.
                    double u;
                    result = ArtGeometry.Methods.FindNearestPoint2D(segment, start.Point.X, start.Point.Y, out dist, out u);
                }
                else
                {
                    // Early abort for this segment if it is not closer than one found before.
                    if (ArtGeometry.Methods.MinDistance2D(segment.Bounds, start.Point) >= dist)
                        continue;

                    double dist2;
                    double u;
                    var nearest = ArtGeometry.Methods.FindNearestPoint2D(segment, start.Point.X, start.Point.Y, out dist2, out u);
                    if (dist2 < dist)
                    {
                        result = nearest;
                        dist = dist2;
                    }
                }
            }

            // Having found the nearest point to the start point that is on the shape, we now calculate
            // the inverse vector that points from the start point to the nearest point on the shape.
            // Multiplying the vector by the grid interval will enable us to find the first point on 
            // the grid on the line that is intersecting the start point and the nearest point on the shape.

            // Because we are moving away from the designed shape, we need to check the validity of the line between
            // the start point on this new grid and the original start point. If it is not valid, then something
            // has gone wrong, so we exit here.
            NodeInfo prevNode = start;
            // Steps away from the nearest shape point in tenths of a grid interval, up to one full
            // interval (i runs 0.1 to 1.0, with 1.05 allowing for float drift), stopping as soon
            // as the new node has forward links. With an interval of 2, the tries are 0.2, 0.4 and
            // so on up to 2.0 away. If the start sits exactly on the shape, v1 is zero, and what
            // Normalized does then is left to that library.
            for (double i = 0.1; prevNode.GetForwardLinks().Count == 0 && i < 1.05; i += 0.1)
            {
                DPoint2D p1 = start.Point;
                
                // the vector that goes from the nearest point on the shape to the start point
                var v1 = p1.ToVector2D().Minus(result.ToVector2D());
                // normalise it because we don't care about the magnitude of this difference.
                var nv1norm = v1.Normalized();

                // the new point is along an inverse vector, but at a multiple of the grid interval.
                var newP = new DPoint2D(nv1norm.Times(i * this.GridInterval).
                    Plus(start.Point.ToVector2D()));

                // The move from the original start must itself clear the design, because that leg
                // is put back into reported paths.
                if (!IsPathValid(newP, start.Point))
                    return false;

                // These trial nodes are not added to nodes, so GetNodeInfo will not find them
                // again.
                prevNode = new NodeInfo(this, newP);
            }
            // The original start is kept for reports, and the moved node becomes start for every
            // later search. If the loop never ran a step, prevNode is start and realStartPoint
            // still gets set.
            this.realStartPoint = start;
            start = prevNode;

            return true;
        }

        /// <summary>
        /// Formulates the optimum path from the node of the end up to the start.
        /// </summary>
        private void FindOptimalPath()
        {
            // Clears the set left by FindPath2, since the bidirectional phase does not use it.
            triedAlready.Clear();

            List<NodeInfo> startList;
            if (savedStartCandidates == null)
            {
                startList = new List<NodeInfo>();
                startList.Add(start);
                // Start and end seed the two frontiers at distance zero. Each frontier list is
                // kept sorted by its fixed distance through the binary-search inserts below.
                start.FixedDistanceFromStart = 0;
            }
            else
            {
                startList = savedStartCandidates;
            }

            List<NodeInfo> endList;
            if (savedEndCandidates == null)
            {
                endList = new List<NodeInfo>();
                endList.Add(end);
                end.FixedDistanceToEnd = 0;
            }
            else
            {
                endList = savedEndCandidates;
            }

            double startMinimum;
            double endMinimum;

            // Each pass expands one node from each side. The loop stops once the two frontier
            // minimums add up to more than minDistance, because no joined path through them can be
            // shorter. It also stops on cancel, on both lists empty, or when no further
            // improvement is possible.
            do
            {
                if (Cancel || !CheckForRemainingMinimalPath(startList, endList))
                    break;

                var nearestToEnd = ProcessEndCandidates(endList);
                var nearestFromStart = ProcessStartCandidates(startList);
                // minDistance is non-null here because FindOptimalPath is only reached after
                // FindPath2 sets it.
                OnNewPercentageAvailable(Math.Min(100, (int)(((nearestFromStart ?? 0) + (nearestToEnd ?? 0)) / minDistance.Value * 100)));

                if (nearestFromStart == null && nearestToEnd == null)
                    break;

                startMinimum = nearestFromStart ?? 0;
                endMinimum = nearestToEnd ?? 0;
            } while (startMinimum + endMinimum <= minDistance.Value);

            savedEndCandidates = endList;
            savedStartCandidates = startList;
        }

        private bool CheckForRemainingMinimalPath(
            List<NodeInfo> startList, List<NodeInfo> endList)
        {
            var result = false;
            double dist;
            // An empty list returns true so the loop goes on and the other side keeps expanding.
            // The null returns from Process* then end it.
            if (startList.Count == 0 || endList.Count == 0)
                return true;

            // examine whether there is a connecting node between any of the nodes in the start list
            // and the end list which forms a shorter path that what we are currently looking at.
            foreach (var sNI in startList)
            {
                foreach (var eNI in endList)
                {
                    // The straight-line distance is a lower bound for the gap, so a pair that
                    // fails this test cannot improve the path even with detours.
                    dist = sNI.FixedDistanceFromStart.Value + eNI.FixedDistanceToEnd.Value +
                        DPoint2D.Distance(sNI.Point, eNI.Point);
                    if (minDistance == null || minDistance.Value > dist)
                    {
                        // a shorter path may still be found.
                        result = true;
                        // The break on an invalid join only leaves the inner loop for this start
                        // node. Result stays true, so the search goes on.
                        if (!IsPathValid(sNI.Point, eNI.Point))
                            break;

                        // A valid straight join is taken at once and becomes the new bound.
                        // Breaking out moves on to the next start node.
                        minDistance = dist;
                        sNI.To = eNI;
                        eNI.From = sNI;

                        var path = new List<DPoint2D>();
                        NodeInfo ni;
                        // The path is built from To links past eNI and From links before sNI,
                        // which this join has just connected.
                        for (ni = eNI; ni != null; ni = ni.To)
                            path.Add(ni.Point);
                        for (ni = sNI; ni != null; ni = ni.From)
                            path.Insert(0, ni.Point);
                        OnNewSolutionAvailable(path);
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Processes one start candidate point.
        /// </summary>
        /// <param name="startList">The current list to draw start candidates from.</param>
        /// <returns>The distance from the start of the nearest remaining start candidate.</returns>
        private double? ProcessStartCandidates(List<NodeInfo> startList)
        {
            if (startList.Count == 0)
                return null;

            var candidate = startList[0];
            startList.RemoveAt(0);

            // The node was already reached from both sides, so its two fixed distances together
            // make a complete path. Comparing with a null minDistance on a lifted nullable gives
            // false.
            if (candidate.FixedDistanceToEnd != null && 
                candidate.FixedDistanceFromStart + candidate.FixedDistanceToEnd <
                minDistance)
            {
                minDistance = candidate.FixedDistanceFromStart + candidate.FixedDistanceToEnd;

                var path = new List<DPoint2D>();
                NodeInfo ni;
                for (ni = candidate; ni != null; ni = ni.To)
                    path.Add(ni.Point);
                for (ni = candidate.From; ni != null; ni = ni.From)
                    path.Insert(0, ni.Point);
                OnNewSolutionAvailable(path);
            }

            // The forward links reuse the same eight-neighbour generation as the backward ones,
            // and for a node next to end the only link is end.
            foreach (var link in candidate.GetForwardLinks())
            {
                // find the distance between the candidate and the new link.
                var newDistance = DPoint2D.Distance(link.Point, candidate.Point);

                #region Check to see if there are the two paths available and whether they merge in the right direction.

                // The link already has a known way to end, so joining it to this candidate closes
                // a path.
                if (link.FixedDistanceToEnd != null &&
                    link.FixedDistanceToEnd.Value + newDistance + candidate.FixedDistanceFromStart <
                    minDistance.Value)
                {
                    // the link forms a shorter path than what we have found so far
                    // so we store it in the appropriate node.
                    link.From = candidate;
                    candidate.To = link;

                    // now store this path which we can use if required later on.
                    minDistance = candidate.FixedDistanceFromStart + link.FixedDistanceToEnd + newDistance;

                    var path = new List<DPoint2D>();
                    NodeInfo ni;
                    for (ni = link; ni != null; ni = ni.To)
                        path.Add(ni.Point);
                    for (ni = candidate; ni != null; ni = ni.From)
                        path.Insert(0, ni.Point);
                    OnNewSolutionAvailable(path);
                }

                #endregion

                // The end is never queued on the start frontier. The FixedDistanceFromStart null
                // check means each node is queued on this side at most once.
                if (!link.IsEndNode)
                {
                    if (link.FixedDistanceFromStart == null)
                    {
                        // Sets FixedDistanceFromStart, either as a straight shot to start or as
                        // the best already-fixed backward neighbour. If neither exists it stays
                        // null, and .Value below would throw.
                        LinkNodeToStart(link);

                        if (minDistance != null)
                        {
                            // Because we cannot merge at either of these points, dont bother 
                            // adding it to the list of candidates to examine.

                            // Cannot merge because going backwards, it is the worst possible path.
                            if (link.FixedDistanceToEnd != null &&
                                link.FixedDistanceToEnd.Value + link.FixedDistanceFromStart.Value >= minDistance.Value)
                            {
                                continue;
                            }

                            // Cannot merge because going forwards, it is the worst possible path.
                            if (link.FixedDistanceFromStart.Value + DPoint2D.Distance(link.Point, end.Point) >= minDistance.Value)
                                continue;
                        }

                        // insert this node into the start list before the first node that is
                        // further away from the start as this current one.
                        
                        // do a binary search to find the index of the first bigger number
                        var low = 0;
                        var high = startList.Count;
                        while (low < high)
                        {
                            var mid = (low + high) / 2;
                            if (startList[mid].FixedDistanceFromStart.Value < link.FixedDistanceFromStart.Value)
                                low = mid + 1;
                            else
                                high = mid;
                        }

                        startList.Insert(low, link);
                    }
                }

            }

            // The frontier minimum is used by the loop's stop test in FindOptimalPath.
            return (startList.Count > 0) ? startList[0].FixedDistanceFromStart : null;
        }

        /// <summary>
        /// Processes one at end candidate point.
        /// </summary>
        /// <param name="endList">The current list to draw end candidates from.</param>
        /// <returns>The distance to the end of the nearest remaining end candidate.</returns>
        private double? ProcessEndCandidates(List<NodeInfo> endList)
        {
            if (endList.Count == 0)
                return null;

            var candidate = endList[0];
            endList.RemoveAt(0);

            if (candidate.FixedDistanceFromStart != null &&
                candidate.FixedDistanceFromStart + candidate.FixedDistanceToEnd <
                minDistance)
            {
                minDistance = candidate.FixedDistanceFromStart + candidate.FixedDistanceToEnd;

                var path = new List<DPoint2D>();
                NodeInfo ni;
                for (ni = candidate; ni != null; ni = ni.To)
                    path.Add(ni.Point);
                for (ni = candidate.From; ni != null; ni = ni.From)
                    path.Insert(0, ni.Point);
                OnNewSolutionAvailable(path);
            }

            foreach (var link in candidate.GetBackwardLinks())
            {
                // find the distance between the candidate and the new link.
                var newDistance = DPoint2D.Distance(link.Point, candidate.Point);

                #region Check to see if there are the two paths available and whether they merge in the right direction.

                if (link.FixedDistanceFromStart != null &&
                    link.FixedDistanceFromStart.Value + newDistance + candidate.FixedDistanceToEnd <
                    minDistance.Value)
                {
                    // the link forms a shorter path than what we have found so far
                    // so we store it in the appropriate node.
                    link.To = candidate;
                    candidate.From = link;

                    // now store this path which we can use if required later on.
                    minDistance = link.FixedDistanceFromStart + candidate.FixedDistanceToEnd + newDistance;

                    var path = new List<DPoint2D>();
                    NodeInfo ni;
                    for (ni = candidate; ni != null; ni = ni.To)
                        path.Add(ni.Point);
                    for (ni = link; ni != null; ni = ni.From)
                        path.Insert(0, ni.Point);
                    OnNewSolutionAvailable(path);
                }

                #endregion

                if (!link.IsStartNode)
                {
                    if (link.FixedDistanceToEnd == null)
                    {
                        // This may leave FixedDistanceToEnd null when no forward neighbour has a
                        // fixed distance, and .Value below would throw.
                        LinkNodeToEnd(link);

                        if (minDistance != null)
                        {
                            // Because we cannot merge at either of these points, dont bother 
                            // adding it to the list of candidates to examine.

                            // Cannot merge because going backwards, it is the worst possible path.
                            if (link.FixedDistanceFromStart != null &&
                                link.FixedDistanceFromStart.Value + link.FixedDistanceToEnd.Value >= minDistance.Value)
                            {
                                continue;
                            }

                            // Cannot merge because going forwards, it is the worst possible path.
                            if (link.FixedDistanceToEnd.Value + DPoint2D.Distance(link.Point, start.Point) >= minDistance.Value)
                                continue;
                        }

                        // insert this node into the end list before the first node that is
                        // further away from the end as this current one.
                        
                        // do a binary search to find the index of the first bigger number
                        var low = 0;
                        var high = endList.Count;
                        while (low < high)
                        {
                            var mid = (low + high) / 2;
                            if (endList[mid].FixedDistanceToEnd.Value < link.FixedDistanceToEnd.Value)
                                low = mid + 1;
                            else
                                high = mid;
                        }

                        endList.Insert(low, link);
                    }
                }

            }

            return (endList.Count > 0) ? endList[0].FixedDistanceToEnd : null;
        }

        private void LinkNodeToStart(NodeInfo candidate)
        {
            // A direct line to start overrides any neighbour-based distance. The start node keeps
            // its seeded value of zero.
            if (IsStartableFrom(candidate.Point))
            {
                if (!candidate.IsStartNode)
                {
                    candidate.FixedDistanceFromStart = DPoint2D.Distance(candidate.Point, start.Point);
                    candidate.From = start;
                }
                return;
            }
            else
            {
                foreach (NodeInfo link in candidate.GetBackwardLinks())
                {
                    if (link.FixedDistanceFromStart == null)
                        continue;

                    var newDistance = DPoint2D.Distance(link.Point, candidate.Point);
                    // Keeps the shortest distance among the backward neighbours that already have
                    // a fixed distance from start. The first one found sets the initial value.
                    if (candidate.FixedDistanceFromStart != null &&
                        link.FixedDistanceFromStart.Value + newDistance >= candidate.FixedDistanceFromStart.Value)
                        continue;

                    candidate.FixedDistanceFromStart = link.FixedDistanceFromStart.Value + newDistance;
                    candidate.From = link;
                }
            }
        }

        private void LinkNodeToEnd(NodeInfo candidate)
        {
            if (IsFinishableFrom(candidate.Point))
            {
                if (!candidate.IsEndNode)
                {
                    candidate.FixedDistanceToEnd = DPoint2D.Distance(candidate.Point, end.Point);
                    candidate.To = end;
                }
                return;
            }
            else
            {
                foreach (NodeInfo link in candidate.GetForwardLinks())
                {
                    if (link.FixedDistanceToEnd == null)
                        continue;

                    var newDistance = DPoint2D.Distance(link.Point, candidate.Point);
                    if (candidate.FixedDistanceToEnd != null &&
                        link.FixedDistanceToEnd.Value + newDistance >= candidate.FixedDistanceToEnd.Value)
                        continue;

                    candidate.FixedDistanceToEnd = link.FixedDistanceToEnd.Value + newDistance;
                    candidate.To = link;
                }
            }
        }

        /// <summary>
        /// Returns the shared node for a point, so grid points reached from different neighbours
        /// become one node and their links and distances are shared. New nodes are tested for
        /// validity only once.
        /// </summary>
        private NodeInfo GetNodeInfo(DPoint2D point)
        {
            // if this point has already been created, return the NodeInfo item.
            NodeInfo ni = null;
            foreach (NodeInfo item in nodes)
            {
                // this will also catch start and end, which are added before the other
                // valid points.
                if (DPoint2D.Distance(point, item.Point) < Methods.PrecisionTolerance)
                {
                    ni = item;
                    break;
                }
            }

            // otherwise generate it new.
            if (ni == null)
            {
                ni = new NodeInfo(this, point); // create it.
                nodes.Add(ni);                  // cont it

                ni.IsInvalid = !IsValid(point); // see whether it's valie.
            }

            return ni;
        }

        /// <summary>
        /// Sets a new end point.
        /// </summary>
        /// <param name="point">The new end point.</param>
        public void SetNewEnd(DPoint2D point)
        {
            // Clears all end-dependent state while keeping the grid nodes and their start-side
            // data. Forward lists of exactly one entry are dropped because that shape is what
            // GetForwardLinks makes for a direct link to the old end. A real single-neighbour list
            // is also dropped and rebuilt later.
            if (end != null)
            {
                // Removed before reuse, so the old end can be recreated through GetNodeInfo.
                nodes.Remove(end);
                foreach (NodeInfo ni in nodes)
                {
                    ni.To = null;
                    ni.IsTooFarAwayPostCalc = false;
                    ni.FixedDistanceToEnd = null;
                    if (ni.forwardLinks != null && ni.forwardLinks.Count == 1)
                        ni.forwardLinks = null;
                }
                minDistance = null;
                savedEndCandidates = null;
                triedAlready.Clear();
            }
            // The new end comes from GetNodeInfo, so it may be an existing grid node with backward
            // links that are already cached.
            end = GetNodeInfo(point);
        }

        #endregion

        #region NodeInfo class
        
        /// <summary>
        /// A class which stores points in the arithemtic mesh design for the design.
        /// Each NodeInfo encapsulates a legitmately valid point of the design, and has
        /// knowledge of its links to others and to the start point.
        /// </summary>
        private class NodeInfo
        {
            #region *** Members ***

            DPoint2D point;
            NodeInfo to;
            NodeInfo from;
            PathFinder2D pathFinder;
            IList<NodeInfo> backwardLinks;
            internal IList<NodeInfo> forwardLinks;
            bool isInvalid;
            bool isTooFarAwayPostCalc;
            double? fixedDistanceFromStart;
            double? fixedDistanceToEnd;

            #endregion

            #region *** Properties ***

            /// <summary>
            /// Returns the point of this NodeInfo.
            /// </summary>
            public DPoint2D Point
            {
                get { return point; }
            }

            /// <summary>
            /// Gets and sets the NodeInfo that this NodeInfo leads to in the final path.
            /// The endNode has this to null.
            /// </summary>
            public NodeInfo To
            {
                get { return to; }
                set { to = value; }
            }

            /// <summary>
            /// Gets and sets the NodeInfo that this NodeInfo came from in the path finding algorith.
            /// The startNode has this to null.
            /// </summary>
            public NodeInfo From
            {
                get { return from; }
                set { from = value; }
            }

            /// <summary>
            /// Gets whether this node is a node that represents the end of the program.
            /// </summary>
            public bool IsEndNode
            {
                // These identity checks follow whatever start and end currently hold, so they
                // change after CheckAndAdjustStartPoint or SetNewEnd.
                get { return this == pathFinder.end; }
            }

            /// <summary>
            /// Gets whether this node is a node that represents the start of the program.
            /// </summary>
            public bool IsStartNode
            {
                get { return this == pathFinder.start; }
            }
            /// <summary>
            /// Gets whether this node is invalid (meaning the design already covers this area).
            /// </summary>
            public bool IsInvalid
            {
                get { return isInvalid; }
                set { isInvalid = value; }
            }

            /// <summary>
            /// Gets the distance to the end node.
            /// </summary>
            public double? DistanceToEnd
            {
                // Computed by walking To links, which recurses once per node. A cycle in the To
                // links would recurse without end.
                get
                {
                    if (IsEndNode)
                        return 0.0;
                    if (to == null)
                        return null;
                    var result = to.DistanceToEnd;
                    if (result == null)
                        return null;
                    return result.Value + DPoint2D.Distance(to.point, this.point);
                }
            }

            /// <summary>
            /// Gets the distance from the start node.
            /// </summary>
            public double? DistanceFromStart
            {
                get
                {
                    if (IsStartNode)
                        return 0.0;
                    if (from == null)
                        return null;
                    var result = from.DistanceFromStart;
                    if (result == null)
                        return null;
                    return result.Value + DPoint2D.Distance(from.point, this.point);
                }
            }

            public double? FixedDistanceToEnd
            {
                get { return fixedDistanceToEnd; }
                set { fixedDistanceToEnd = value; }
            }

            public double? FixedDistanceFromStart
            {
                get { return fixedDistanceFromStart; }
                set { fixedDistanceFromStart = value; }
            }

            /// <summary>
            /// Gets where the current path to this node is longer than the best
            /// path to this node. used to remove invlaid links.
            /// </summary>
            public bool TooFarAway
            {
                get
                {
                    // if result has already been calculated, don't bother recalculating it
                    if (isTooFarAwayPostCalc == true)
                        return true;
                    if (IsStartNode)
                        return false;
                    if (pathFinder.minDistance == null)
                        return false;
                    var dfs = DistanceFromStart;
                    if (dfs != null && dfs.Value > pathFinder.minDistance.Value)
                        return isTooFarAwayPostCalc = true;
                    var dte = DistanceToEnd;
                    if (dte != null && dte.Value > pathFinder.minDistance.Value)
                        return isTooFarAwayPostCalc = true;
                    // Caches false too, but the flag is read only as true, so a false result is
                    // worked out again next time.
                    return isTooFarAwayPostCalc = (dfs != null && dte != null && (dfs + dte).Value > pathFinder.minDistance.Value);
                }
            }

            internal bool IsTooFarAwayPostCalc
            {
                set { isTooFarAwayPostCalc = value; }
            }

            #endregion
            
            #region *** Construction ***

            public NodeInfo(PathFinder2D pathFinder, DPoint2D point)
            {
                this.pathFinder = pathFinder;
                this.point = point;
            }

            #endregion

            #region *** Links ***
            
            /// <summary>
            /// Gets the nodes from which this node can be reached on the way from the start.
            /// If the start can be reached directly from here, the start node is the only link.
            /// </summary>
            /// <returns>A list of neighbouring nodes leading back towards the start.</returns>
            internal IList<NodeInfo> GetBackwardLinks()
            {
                // Built once and cached. A node with a straight line to start links only to start.
                // The same cache also serves the refinement phase.
                if (backwardLinks == null)
                {
                    // we need to create the link
                    // set the links backward, because they will be definites as the first meandering to be run.
                    if (pathFinder.IsStartableFrom(point))
                    {
                        backwardLinks = new List<NodeInfo>();
                        backwardLinks.Add(pathFinder.start);
                    }
                    else
                        backwardLinks = new List<NodeInfo>(ValidPreviousPoints());
                }
                // because the previously constructed object has implicit information on where the next node
                // should be, we mark it us as a link now for future iterations.
                foreach (NodeInfo ni in backwardLinks)
                {
                    // Discovery sets To only when it is still empty, so the first node to discover
                    // a neighbour becomes its step toward end in FindPath2.
                    if (ni.to == null)
                        ni.to = this;
                }
                return backwardLinks;
            }

            /// <summary>
            /// Gets the nodes which can be reached from this node on the way to the end.
            /// If the end can be reached directly from here, the end node is the only link.
            /// </summary>
            /// <returns>A list of neighbouring nodes leading on towards the end.</returns>
            internal IList<NodeInfo> GetForwardLinks()
            {
                if (forwardLinks == null)
                {
                    // Uses the same neighbour generation as GetBackwardLinks, since grid moves are
                    // symmetric.
                    if (pathFinder.IsFinishableFrom(point))
                    {
                        forwardLinks = new List<NodeInfo>();
                        forwardLinks.Add(pathFinder.end);
                    }
                    else
                        forwardLinks = new List<NodeInfo>(ValidPreviousPoints());
                }
                foreach (NodeInfo ni in forwardLinks)
                {
                    if (ni.from == null)
                        ni.from = this;
                }
                return forwardLinks;
            }

            /// <summary>
            /// Returns the grid neighbours reachable from this node. Despite the name, both link
            /// directions use it.
            /// </summary>
            private IList<NodeInfo> ValidPreviousPoints()
            {
                var result = new List<NodeInfo>();

                if (IsEndNode)
                {
                    // if this is the end, we cannot go back within the grid, so what we have to do is
                    // go to the nearest grid lines, and then iterate till we hit the start again.
                    // this makes the design the closest to the start, without cutting it to remove the material on the way
                    // we do crate mathematrial distortion with this, but this should be ok for now.

                    // find out the nearest grid point position, because the lines formed by the end not being on a grid
                    // just doesn't work for us.
                    var xPos = pathFinder.RoundToValue(point.X);
                    var yPos = pathFinder.RoundToValue(point.Y);

                    var xDiff = point.X - xPos;
                    var yDiff = point.Y - yPos;

                    var xPositions = new List<double>();
                    var yPositions = new List<double>();
                    xPositions.Add(xPos);
                    if (xDiff < -Methods.PrecisionTolerance)
                        xPositions.Add(xPos - pathFinder.GridInterval);
                    else if (xDiff > Methods.PrecisionTolerance)
                        xPositions.Add(xPos + pathFinder.GridInterval);
                    yPositions.Add(yPos);
                    if (yDiff < -Methods.PrecisionTolerance)
                        yPositions.Add(yPos - pathFinder.GridInterval);
                    else if (yDiff > Methods.PrecisionTolerance)
                        yPositions.Add(yPos + pathFinder.GridInterval);

                    foreach (var xP in xPositions)
                    {
                        // The coordinates keep their fraction before snapping, so with a fractional
                        // grid interval the neighbour stays on the grid point at xP.
                        var x = xP;
                        foreach (var yP in yPositions)
                        {
                            var y = yP;
                            result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                                new DPoint2D(x, y))));
                        }
                    }
                }
                else
                {
                    // The eight neighbours, clockwise from top-left. Snapping keeps nodes off the
                    // end on the grid even when this node itself sits off it.
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X - pathFinder.gridInterval, point.Y + pathFinder.gridInterval))));
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X, point.Y + pathFinder.gridInterval))));
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X + pathFinder.gridInterval, point.Y + pathFinder.gridInterval))));
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X + pathFinder.gridInterval, point.Y))));
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X + pathFinder.gridInterval, point.Y - pathFinder.gridInterval))));
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X, point.Y - pathFinder.gridInterval))));
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X - pathFinder.gridInterval, point.Y - pathFinder.gridInterval))));
                    result.Add(pathFinder.GetNodeInfo(pathFinder.RoundToGrid(
                        new DPoint2D(point.X - pathFinder.gridInterval, point.Y))));
                }

                // we can check for validity because we know the start node is on the pathFinder.GridInterval,
                // so we only need to check the path from the origianl point to the surrounding nodes.

                for (int i = result.Count - 1; i >= 0; i--)
                {
                    // A neighbour counts only if its point is valid and the straight move there
                    // keeps clearance. The loop runs backward so removal does not skip entries.
                    if (result[i].IsInvalid || !pathFinder.IsPathValid(point, result[i].point))
                        result.RemoveAt(i);
                }

                return result;
            }

            #endregion

            #region *** Path Finding ***

            internal IEnumerable<IList<DPoint2D>> GetPathToStart()
            {
                // Yields nothing if either endpoint lies inside or too near the design.
                if (!pathFinder.start.IsInvalid && !this.IsInvalid)
                {
                    foreach (var subPath in this.ExamineOptions())
                    {
                        // A false from ExamineOptions means the branch failed, and the enumeration
                        // stops.
                        if (!subPath)
                            break;

                        var list = new List<DPoint2D>();
                        NodeInfo ni;
                        for (ni = this; ni != null; ni = ni.from)
                            list.Add(ni.point);
                        yield return list;
                    }
                }
            }

            /// <summary>
            /// Recursive, lazy depth search toward start, with one iterator per node on the stack.
            /// Each true means the From chain from this node now reaches start within the bound.
            /// Deep grids mean deep recursion.
            /// </summary>
            private IEnumerable<bool> ExamineOptions()
            {
                // stop examining once the calculation has been cancelled.
                if (pathFinder.Cancel)
                    yield break;

                // we've found a path back.
                if (this.IsStartNode)
                {
                    yield return true;
                    yield break;
                }

                // we've already done this point when the last optimum path was found
                // so don't try it again, as well as checking whether this node is too far
                // away to worry about.
                if (pathFinder.triedAlready.ContainsKey(this))
                {
                    // A node seen before is not expanded again. It reports success only if it
                    // already had a route that is still within bounds.
                    yield return (from != null && !TooFarAway);
                    yield break;
                }
                
                // check whether it's too far away - if it is, add it to triedAlready and exit.
                if (TooFarAway)
                {
                    // A node that is too far is recorded so that any later visit gets the cached
                    // answer above.
                    pathFinder.triedAlready.Add(this, this);
                    yield break;
                }
                
                IList<NodeInfo> candidates = new List<NodeInfo>();
                foreach (var choice in this.GetBackwardLinks())
                {
                    if (choice.IsStartNode)
                    {
                        from = choice;
                        pathFinder.triedAlready.Add(this, this);
                        
                        // find the distance beteen ourself and the choice, and add it to
                        // its to to make it part of the final result.
                        var disi = DPoint2D.Distance(point, choice.point);
                        var me = this.DistanceToEnd;
                        var ce = choice.DistanceToEnd;
                        // The lifted comparison is false when either distance is null, so neither
                        // branch runs unless both are known.
                        if (ce > me + disi)
                        {
                            choice.to = this;
                            candidates.Add(choice);
                        }
                        else if (me > ce + disi)
                        {
                            to = choice;
                        }

                        // A neighbour that is start ends the expansion at once, and the other
                        // candidates are not explored.
                        yield return !TooFarAway;
                        yield break;
                    }
                    else if (pathFinder.triedAlready.ContainsKey(choice))
                    {
                        if (choice.from != null && !TooFarAway)
                        {
                            candidates.Add(choice);
                        }
                    }
                    else if (this.to != choice)
                    {
                        // relink the two nodes in whichever direction gives the shorter
                        // distance to the end.
                        var disi = DPoint2D.Distance(point, choice.point);
                        var me = this.DistanceToEnd;
                        var ce = choice.DistanceToEnd;
                        if (ce > me + disi)
                        {
                            choice.to = this;
                            candidates.Add(choice);
                        }
                        else if (me > ce + disi)
                        {
                            to = choice;
                        }
                    }
                    else
                    {
                        candidates.Add(choice);
                    }
                }

                double? minDist = null;

                // The minimum distance we could achieve on this is the distance from here back
                // to the end.
                var minLen = this.DistanceToEnd.Value;

                // Nearer-to-start candidates are tried first, so good bounds are found early and
                // TooFarAway prunes more.
                candidates = SortByDistance(candidates);
                while (candidates.Count > 0)
                {
                    var candidate = candidates[0];
                    candidates.RemoveAt(0);

                    foreach (var option in candidate.ExamineOptions())
                    {
                        if (!option)
                            break;

                        var newDist = candidate.DistanceFromStart.Value + DPoint2D.Distance(candidate.point, this.point);
                        if (minDist == null || minDist.Value > newDist)
                        {
                            if (!candidate.IsStartNode)
                            {
                                // Shortcut: if the candidate's own predecessor can be reached in a
                                // straight line, skip the candidate, which trims grid zigzags.
                                if (pathFinder.IsPathValid(this.point, candidate.from.point))
                                {
                                    from = candidate.from;
                                    newDist = from.DistanceFromStart.Value + DPoint2D.Distance(from.point, this.point);
                                }
                                else
                                    from = candidate;
                            }
                            else
                                from = candidate;
                            
                            minDist = newDist;
                            var totalDist = newDist + minLen;
                            // A complete route through this node tightens the global bound used by
                            // every TooFarAway check.
                            if (pathFinder.minDistance == null ||
                                totalDist < pathFinder.minDistance.Value)
                                pathFinder.minDistance = totalDist;
                        }
                        if (from != null && !TooFarAway)
                        {
                            yield return true;
                        }
                    }
                }
            }

            /// <summary>
            /// Sorts a list of points based on their distance from the start.
            /// </summary>
            /// <param name="candidates">The candidates to search through.</param>
            /// <returns>A list sorted by their distance to the start point.</returns>
            private IList<NodeInfo> SortByDistance(IList<NodeInfo> candidates)
            {
                // Array.Sort with a key array sorts the nodes by the distance keys. The sort is
                // not stable, so ties keep no fixed order.
                var nodes = new NodeInfo[candidates.Count];
                double[] distances = new double[nodes.Length];
                for (int i = 0; i < nodes.Length; i++)
                {
                    nodes[i] = candidates[i];
                    distances[i] = DPoint2D.Distance(nodes[i].Point, pathFinder.start.Point);
                }
                Array.Sort(distances, nodes);
                return new List<NodeInfo>(nodes);
            }

            #endregion

            #region *** Debug ***

            public override string ToString()
            {
                return point.ToString();
            }

            #endregion
        }

        #endregion
	}
}
