/*
 * Turns a set of directed segments into a node graph and reduces it to the one closed loop that
 * encloses a centre point. It can then splice that loop into polygons. The constructor snaps
 * segment endpoints into MeshMerger nodes and splits edges where they touch or cross. It prunes
 * dead ends, duplicate edges and back-and-forth edges, keeps the smallest-area loop around the
 * centre, and averages each node's vertices into one point; outputEdges then holds the loop's
 * edges. ClipBoundaries is called afterwards: it walks the loop's nodes along each boundary and
 * path, splices those runs into the polygons, and moves or removes path points the splice left
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtGeometry;

/// <summary>
/// Each MeshMerger in segments is a graph node. Its vertices are the raw endpoint positions snapped
/// to it, primaryEdges are edges leaving it (their Position lies at the node) and secondaryEdges
/// are edges arriving at it (their Direction lies at the node). The pruning methods remove an edge
/// from both its start node and its end node, so the two sides stay in step.
/// </summary>
internal sealed class ContourBuilder
{
    /// <summary>
    /// One full turn in radians, used by the two comparers to wrap angle differences into a single
    /// turn.
    /// </summary>
    private const double FullTurn = 2 * Math.PI;

    /// <summary>
    /// Polygons edited in place by ClipBoundaries; polygons split off for reversed chains are
    /// appended here at the end of that method.
    /// </summary>
    private IList<Polygon> paths;
    /// <summary>
    /// Polygons used by FindCenter to pick the centre, spliced by ClipBoundaries, and searched by
    /// ReattachPoints for the nearest vertex to snap a point to.
    /// </summary>
    private IList<Polygon> boundaries;
    /// <summary>
    /// Edges of the smallest-area loop found so far around the centre; stays null when no loop
    /// encloses it, in which case the graph is emptied.
    /// </summary>
    private List<SegmentState> cornerToCorner;
    /// <summary>
    /// Start nodes of the cornerToCorner edges, in loop order; nodes in this list are protected
    /// from pruning while later corners are tried.
    /// </summary>
    private List<MeshMerger> triCorners;
    /// <summary>
    /// Closed outline through the midpoints of the chosen loop's joins; once set, FindBridgesFrom
    /// ignores edges that end outside it and farther than four neighborhoods from it.
    /// </summary>
    private List<Vector3D> loopOutline;
    /// <summary>
    /// Point the chosen loop must enclose; also the reference for sorting corners by distance and
    /// first edges by angle.
    /// </summary>
    private Vector3D centreOfRotation;
    /// <summary>
    /// The node graph. Nodes are added, merged and removed by most methods, so loops that remove
    /// nodes iterate over copies or run backwards by index.
    /// </summary>
    List<MeshMerger> segments = new List<MeshMerger>();
    /// <summary>
    /// Edges of the final loop, each listed once, filled by CollectOutputEdges at the end of
    /// construction.
    /// </summary>
    public List<SegmentState> outputEdges = new List<SegmentState>();

    public ContourBuilder(List<SegmentState> demarcationInTri, IList<Polygon> paths, double neighborhood)
    {
    }

    /// <summary>
    /// The steps run in a fixed order. Edges must be in nodes before they can be split, and splits
    /// can create self-loops and dead ends that the next three passes clear. The centre must be
    /// known before loop selection sorts and filters by it. Vertex merging comes last, so it only
    /// moves the endpoints of edges that survive.
    /// </summary>
    public ContourBuilder(List<SegmentState> demarcationInTri, IList<Polygon> paths, IList<Polygon> boundaries, double neighborhood)
    {
        this.paths = paths;
        this.boundaries = boundaries;
        // A segment whose two ends snap to the same node may become a self-loop here;
        // RemoveSelfLoops discards it.
        foreach (SegmentState segment in demarcationInTri)
            SetBorderSegment(segment, neighborhood);
        SplitCrossingEdges(neighborhood);
        RemoveSelfLoops();
        EliminòSuperflus();
        RemoveParallelEdges();
        // The centre is taken from the boundaries, not from paths.
        centreOfRotation = FindCenter(boundaries);
        SelectLoopAroundCentre(neighborhood);
        MergeNodeVertices();
        CollectOutputEdges();
    }

    /// <summary>
    /// Repeats passes until one makes no split. Each pass compares every pair of unsettled edges.
    /// First it checks whether an endpoint of one edge lies within neighborhood of the other edge's
    /// line and, if that endpoint's node is not already on the edge, splits the edge there. Then it
    /// checks for a proper crossing at similar height. Edges touched by a change are rechecked in
    /// the next pass.
    /// </summary>
    private void SplitCrossingEdges(double neighborhood)
    {
        // Edges found to need no split; later passes leave them out, so repeated passes do not
        // redo the full pairwise check.
        HashSet<SegmentState> settled = new HashSet<SegmentState>();
        bool wasChange;
        do
        {
            wasChange = false;
            // Splits can make an edge start and end at one node; clearing those first keeps them
            // out of the comparison.
            RemoveSelfLoops();
            List<SegmentState> edges = new List<SegmentState>();
            // Only primaryEdges are gathered, so each edge is taken once, from its start node.
            foreach (MeshMerger node in this.segments)
                foreach (SegmentState edge in node.primaryEdges)
                    if (!settled.Contains(edge))
                        edges.Add(edge);
            for (int i = 0; i < edges.Count - 1; i++)
            {
                SegmentState first = edges[i];
                DLine3D firstLine = new DLine3D(first.Position, first.Direction);
                bool split = false;
                for (int j = i + 1; j < edges.Count; j++)
                {
                    SegmentState second = edges[j];
                    DLine3D secondLine = new DLine3D(second.Position, second.Direction);
                    // Endpoint checks come first. If a split fails, continue moves to the next
                    // second edge and skips the rest of this pair's checks.
                    if (Methods.MinDistance3D((DLine2D)firstLine, secondLine.P13D) < neighborhood)
                    {
                        MeshMerger node = FindBCCContain(second.Position);
                        if (!node.primaryEdges.Contains(first) && !node.secondaryEdges.Contains(first))
                        {
                            if (!SplitEdgeAt(second.Position, first, neighborhood))
                                continue;
                            wasChange = true;
                            split = true;
                            // The split replaced first with two new edges, so first is dropped
                            // from this pass's list. The halves are compared in the next pass,
                            // which wasChange forces.
                            edges.RemoveAt(i);
                            i--;
                            break;
                        }
                    }
                    if (Methods.MinDistance3D((DLine2D)firstLine, secondLine.P23D) < neighborhood)
                    {
                        MeshMerger node = FindBCCContain(second.Direction);
                        if (!node.primaryEdges.Contains(first) && !node.secondaryEdges.Contains(first))
                        {
                            if (!SplitEdgeAt(second.Direction, first, neighborhood))
                                continue;
                            wasChange = true;
                            split = true;
                            edges.RemoveAt(i);
                            i--;
                            break;
                        }
                    }
                    // Mirror checks: an endpoint of first lying on second's line splits second.
                    // Here j is removed and the scan over j goes on with first unchanged.
                    if (Methods.MinDistance3D((DLine2D)secondLine, firstLine.P13D) < neighborhood)
                    {
                        MeshMerger node = FindBCCContain(first.Position);
                        if (!node.primaryEdges.Contains(second) && !node.secondaryEdges.Contains(second))
                        {
                            if (!SplitEdgeAt(first.Position, second, neighborhood))
                                continue;
                            wasChange = true;
                            split = true;
                            edges.RemoveAt(j);
                            j--;
                            continue;
                        }
                    }
                    if (Methods.MinDistance3D((DLine2D)secondLine, firstLine.P23D) < neighborhood)
                    {
                        MeshMerger node = FindBCCContain(first.Direction);
                        if (!node.primaryEdges.Contains(second) && !node.secondaryEdges.Contains(second))
                        {
                            if (!SplitEdgeAt(first.Direction, second, neighborhood))
                                continue;
                            wasChange = true;
                            split = true;
                            edges.RemoveAt(j);
                            j--;
                            continue;
                        }
                    }
                    // No endpoint touched, so look for a crossing in the plane; a null result
                    // means the lines do not cross.
                    DPoint2D crossing = Intersections.Intersect(firstLine, secondLine);
                    if (crossing != null)
                    {
                        double distance;
                        double firstPosition;
                        Methods.FindNearestPoint2D(firstLine, crossing, out distance, out firstPosition);
                        // Heights are interpolated from where the crossing falls along each line.
                        // For example, Z1 = 0, Z2 = 10 and a crossing 3 along a line of 2D length
                        // 4 give ratio 0.75 and Z 7.5. A ratio that is NaN (zero length) or
                        // outside 0 to 1 falls back to 0.5, the line's middle height.
                        double firstRatio = firstPosition / Methods.Length2D(firstLine);
                        if (double.IsNaN(firstRatio) || firstRatio < 0 || firstRatio > 1)
                            firstRatio = 0.5;
                        double firstZ = firstLine.Z1 + firstRatio * (firstLine.Z2 - firstLine.Z1);
                        double secondPosition;
                        Methods.FindNearestPoint2D(secondLine, crossing, out distance, out secondPosition);
                        double secondRatio = secondPosition / Methods.Length2D(secondLine);
                        if (double.IsNaN(secondRatio) || secondRatio < 0 || secondRatio > 1)
                            secondRatio = 0.5;
                        double secondZ = secondLine.Z1 + secondRatio * (secondLine.Z2 - secondLine.Z1);
                        // Lines that cross in plan but at heights a neighborhood or more apart are
                        // treated as passing over each other and left alone.
                        if (Math.Abs(firstZ - secondZ) < neighborhood)
                        {
                            bool connected = false;
                            // Edges that already share a node meet only there, so they are not
                            // split again.
                            foreach (MeshMerger node in this.segments)
                            {
                                if ((node.secondaryEdges.Contains(first) || node.primaryEdges.Contains(first))
                                    && (node.secondaryEdges.Contains(second) || node.primaryEdges.Contains(second)))
                                {
                                    connected = true;
                                    break;
                                }
                            }
                            if (!connected)
                            {
                                // Both edges are split at one point with the mean height, so the
                                // new node joins all four halves. second is split before first, so
                                // first's break out of the j loop comes last.
                                Vector3D point = new Vector3D(crossing.X, crossing.Y, (firstZ + secondZ) / 2d);
                                if (SplitEdgeAt(point, second, neighborhood))
                                {
                                    wasChange = true;
                                    split = true;
                                    edges.RemoveAt(j);
                                    j--;
                                }
                                if (SplitEdgeAt(point, first, neighborhood))
                                {
                                    wasChange = true;
                                    split = true;
                                    edges.RemoveAt(i);
                                    i--;
                                    break;
                                }
                            }
                        }
                    }
                }
                // wasChange covers the whole pass, so after the first change in a pass no later
                // edge in it is settled either.
                if (!split && !wasChange)
                    settled.Add(first);
            }
        } while (wasChange);
    }

    /// <summary>
    /// Replaces edge with two edges joined at point: head runs from edge's start to point and tail
    /// from point to edge's end. Each copies the other fields, with IsVisible and IsSelected
    /// cleared. The node for point is found or created within neighborhood and may merge nearby
    /// nodes. Returns false and changes nothing when that node already holds edge, so an edge is
    /// never split at its own endpoint.
    /// </summary>
    private bool SplitEdgeAt(Vector3D point, SegmentState edge, double neighborhood)
    {
        MeshMerger node = FindBCCContain(point, neighborhood);
        if (node.secondaryEdges.Contains(edge) || node.primaryEdges.Contains(edge))
            return false;
        SegmentState head = new SegmentState();
        head.Direction = point;
        head.FirstAnchor = edge.FirstAnchor;
        head.IndexA = edge.IndexA;
        head.IsVisible = false;
        head.StepCountX = edge.StepCountX;
        head.IsEnabled = edge.IsEnabled;
        head.SecondAnchor = edge.SecondAnchor;
        head.IndexB = edge.IndexB;
        head.IsSelected = false;
        head.StepCountY = edge.StepCountY;
        head.IsLocked = edge.IsLocked;
        head.Position = edge.Position;
        SegmentState tail = new SegmentState();
        tail.Direction = edge.Direction;
        tail.FirstAnchor = edge.FirstAnchor;
        tail.IndexA = edge.IndexA;
        tail.IsVisible = false;
        tail.StepCountX = edge.StepCountX;
        tail.IsEnabled = edge.IsEnabled;
        tail.SecondAnchor = edge.SecondAnchor;
        tail.IndexB = edge.IndexB;
        tail.IsSelected = false;
        tail.StepCountY = edge.StepCountY;
        tail.IsLocked = edge.IsLocked;
        tail.Position = point;
        // head takes edge's place in the start node and tail in the end node, so the surrounding
        // nodes keep their edge counts.
        MeshMerger start = this.segments.Find(n => n.primaryEdges.Contains(edge));
        start.primaryEdges.Remove(edge);
        start.primaryEdges.Add(head);
        MeshMerger end = this.segments.Find(n => n.secondaryEdges.Contains(edge));
        end.secondaryEdges.Remove(edge);
        end.secondaryEdges.Add(tail);
        // At the split node head arrives and tail leaves.
        node.secondaryEdges.Add(head);
        node.primaryEdges.Add(tail);
        return true;
    }

    /// <summary>
    /// Works in two stages. The first keeps one edge for each ordered pair of nodes joined by
    /// several same-direction edges and removes the rest from both nodes. The second removes
    /// back-and-forth steps: at a node with one incoming and several outgoing edges, an outgoing
    /// edge back to where the incoming edge came from is removed, with the mirror case for one
    /// outgoing edge. Each round of removals is followed by EliminòSuperflus.
    /// </summary>
    private void RemoveParallelEdges()
    {
        foreach (MeshMerger source in this.segments)
        {
            if (source.primaryEdges.Count <= 1)
                continue;
            foreach (MeshMerger target in this.segments)
            {
                if (target.secondaryEdges.Count <= 1)
                    continue;
                List<SegmentState> shared = new List<SegmentState>();
                foreach (SegmentState edge in source.primaryEdges)
                    if (target.secondaryEdges.Contains(edge))
                        shared.Add(edge);
                if (shared.Count > 1)
                {
                    // Counting down to 1 keeps shared[0], the first of the duplicates in source
                    // order.
                    for (int i = shared.Count - 1; i > 0; i--)
                    {
                        source.primaryEdges.Remove(shared[i]);
                        target.secondaryEdges.Remove(shared[i]);
                    }
                    // Once source is down to one outgoing edge, no other target can share two with
                    // it.
                    if (source.primaryEdges.Count == 1)
                        break;
                }
            }
        }
        while (true)
        {
            bool wasChange = false;
            foreach (MeshMerger node in this.segments)
            {
                // For example, with A→B, B→A and B→C, B has one incoming edge from A. Its edge
                // back to A is removed, leaving A→B→C.
                if (node.secondaryEdges.Count == 1 && node.primaryEdges.Count > 1)
                {
                    MeshMerger origin = FindBCCContain(node.secondaryEdges[0].Position);
                    for (int i = 0; i < node.primaryEdges.Count; i++)
                    {
                        MeshMerger target = FindBCCContain(node.primaryEdges[i].Direction);
                        if (origin == target)
                        {
                            target.secondaryEdges.Remove(node.primaryEdges[i]);
                            node.primaryEdges.RemoveAt(i);
                            wasChange = true;
                            // Only one edge is removed per node per scan; the outer loop repeats
                            // until a scan changes nothing.
                            break;
                        }
                    }
                }
                else if (node.primaryEdges.Count == 1 && node.secondaryEdges.Count > 1)
                {
                    MeshMerger target = FindBCCContain(node.primaryEdges[0].Direction);
                    for (int i = 0; i < node.secondaryEdges.Count; i++)
                    {
                        MeshMerger origin = FindBCCContain(node.secondaryEdges[i].Position);
                        if (origin == target)
                        {
                            target.primaryEdges.Remove(node.secondaryEdges[i]);
                            node.secondaryEdges.RemoveAt(i);
                            wasChange = true;
                            break;
                        }
                    }
                }
            }
            if (!wasChange)
                break;
            EliminòSuperflus();
        }
    }

    /// <summary>
    /// Reduces each node to a single point. Vertices that no incoming edge ends at and no outgoing
    /// edge starts at are dropped, and the rest are averaged. Every edge end at the node is moved
    /// to that average, so the output edges meet exactly. For example, used vertices (0,0,0) and
    /// (2,0,0) give (1,0,0).
    /// </summary>
    private void MergeNodeVertices()
    {
        foreach (MeshMerger node in this.segments)
        {
            // A node with one vertex is skipped, so its edge ends are not moved here.
            if (node.vertices.Count == 1)
                continue;
            // Iterates a copy because unused vertices are removed from the live list.
            foreach (Vector3D vertex in new List<Vector3D>(node.vertices))
            {
                bool used = false;
                foreach (SegmentState edge in node.secondaryEdges)
                    if (edge.Direction == vertex)
                    {
                        used = true;
                        break;
                    }
                if (!used)
                {
                    foreach (SegmentState edge in node.primaryEdges)
                        if (edge.Position == vertex)
                        {
                            used = true;
                            break;
                        }
                    if (!used)
                        node.vertices.Remove(vertex);
                }
            }
            Vector3D centre = Vector3D.Zero;
            foreach (Vector3D vertex in node.vertices)
                centre += vertex;
            centre /= node.vertices.Count;
            node.vertices.Clear();
            node.vertices.Add(centre);
            foreach (SegmentState edge in node.secondaryEdges)
                edge.Direction = centre;
            foreach (SegmentState edge in node.primaryEdges)
                edge.Position = centre;
        }
    }

    /// <summary>
    /// An edge listed as both arriving at and leaving the same node is a self-loop. It is removed
    /// from both lists, and a node left with no edges is removed from the graph. Copies of both
    /// lists are iterated so removal during the scan is allowed.
    /// </summary>
    private void RemoveSelfLoops()
    {
        foreach (MeshMerger node in new List<MeshMerger>(this.segments))
            foreach (SegmentState edge in new List<SegmentState>(node.secondaryEdges))
                if (node.primaryEdges.Contains(edge))
                {
                    node.secondaryEdges.Remove(edge);
                    node.primaryEdges.Remove(edge);
                    if (node.secondaryEdges.Count == 0 && node.primaryEdges.Count == 0)
                        this.segments.Remove(node);
                }
    }

    /// <summary>
    /// Takes each node's outgoing edges; the Contains check keeps any edge from being added twice.
    /// </summary>
    private void CollectOutputEdges()
    {
        foreach (MeshMerger node in this.segments)
            foreach (SegmentState edge in node.primaryEdges)
                if (!outputEdges.Contains(edge))
                    outputEdges.Add(edge);
    }

    /// <summary>
    /// Finds the node whose vertices contain point exactly, by Vector3D equality, and returns null
    /// when none does. Callers that use the result rely on the point having been snapped into a
    /// node earlier.
    /// </summary>
    private MeshMerger FindBCCContain(Vector3D point)
    {
        foreach (MeshMerger node in this.segments)
            if (node.vertices.Contains(point))
                return node;
        return null;
    }

    /// <summary>
    /// Finds or makes the node for point. An exact match is returned as is; otherwise every node
    /// with a vertex closer than neighborhood is gathered. With none, a new node holding point is
    /// made. With one, point is added to its vertices. With several, they are merged into the
    /// first: their edge and vertex lists are appended and the others leave segments. The result
    /// always holds point exactly, so later exact lookups find it.
    /// </summary>
    private MeshMerger FindBCCContain(Vector3D point, double neighborhood)
    {
        MeshMerger found = FindBCCContain(point);
        if (found != null)
            return found;
        List<MeshMerger> list = new List<MeshMerger>();
        foreach (MeshMerger node in this.segments)
        {
            foreach (Vector3D vertex in node.vertices)
            {
                if ((vertex - point).Length < neighborhood)
                {
                    list.Add(node);
                    break;
                }
            }
        }
        if (list.Count == 0)
        {
            MeshMerger created = new MeshMerger();
            created.vertices.Add(point);
            this.segments.Add(created);
            return created;
        }
        else if (list.Count == 1)
        {
            if (!list[0].vertices.Contains(point))
                list[0].vertices.Add(point);
            return list[0];
        }
        else
        {
            // Merging can join nodes that were each within neighborhood of point but farther than
            // that from each other, so one call can collapse a whole cluster.
            for (int i = list.Count - 1; i > 0; i--)
            {
                list[0].secondaryEdges.AddRange(list[i].secondaryEdges);
                list[0].primaryEdges.AddRange(list[i].primaryEdges);
                list[0].vertices.AddRange(list[i].vertices);
                this.segments.Remove(list[i]);
            }
            if (!list[0].vertices.Contains(point))
                list[0].vertices.Add(point);
            return list[0];
        }
    }

    /// <summary>
    /// Chooses the loop that encloses centreOfRotation with the smallest area and strips everything
    /// else. Start nodes are the branching nodes plus one node from each connected part without a
    /// branch. They are tried nearest the centre first, and every simple directed cycle through
    /// each is enumerated. When a smaller enclosing loop is found, nodes far outside it are removed
    /// at once. A corner that yields no new best loop is removed too, unless it lies on the best
    /// loop.
    /// </summary>
    private void SelectLoopAroundCentre(double neighborhood)
    {
        List<MeshMerger> corners = new List<MeshMerger>();
        // Nodes with more than one edge out or in are where loops can branch.
        foreach (MeshMerger node in this.segments)
            if (node.primaryEdges.Count > 1 || node.secondaryEdges.Count > 1)
                corners.Add(node);
        HashSet<MeshMerger> reached = new HashSet<MeshMerger>(corners);
        // Breadth-first search along edges in both directions from all reached nodes. After each
        // search one arbitrary unreached node is added as an extra corner, until every node is
        // reached, so no connected part is left without a start node.
        do
        {
            List<MeshMerger> front = new List<MeshMerger>(reached);
            while (front.Count > 0)
            {
                List<MeshMerger> next = new List<MeshMerger>();
                foreach (MeshMerger node in front)
                {
                    foreach (SegmentState edge in node.primaryEdges)
                    {
                        MeshMerger target = FindBCCContain(edge.Direction);
                        if (!reached.Contains(target))
                        {
                            next.Add(target);
                            reached.Add(target);
                        }
                    }
                    foreach (SegmentState edge in node.secondaryEdges)
                    {
                        MeshMerger origin = FindBCCContain(edge.Position);
                        if (!reached.Contains(origin))
                        {
                            next.Add(origin);
                            reached.Add(origin);
                        }
                    }
                }
                front = next;
            }
            HashSet<MeshMerger> unreached = new HashSet<MeshMerger>(this.segments);
            unreached.ExceptWith(reached);
            if (unreached.Count > 0)
            {
                MeshMerger extra = unreached.First();
                corners.Add(extra);
                reached.Add(extra);
            }
        } while (reached.Count < this.segments.Count);
        if (corners.Count == 0)
            return;
        // Sorts by 2D distance from the centre to each node's mean vertex, so corners nearest the
        // centre are tried first.
        corners.Sort((first, second) =>
        {
            Vector3D firstCentre = Vector3D.Zero;
            foreach (Vector3D vertex in first.vertices)
                firstCentre += vertex;
            firstCentre /= first.vertices.Count;
            double firstDistance = (firstCentre - this.centreOfRotation).ToVector2D().Length;
            Vector3D secondCentre = Vector3D.Zero;
            foreach (Vector3D vertex in second.vertices)
                secondCentre += vertex;
            secondCentre /= second.vertices.Count;
            double secondDistance = (secondCentre - this.centreOfRotation).ToVector2D().Length;
            return firstDistance.CompareTo(secondDistance);
        });
        List<List<SegmentState>> knownLoops = new List<List<SegmentState>>();
        double smallestArea = double.PositiveInfinity;
        foreach (MeshMerger corner in corners)
        {
            // Corners removed by earlier pruning are skipped, as is a corner on the current best
            // loop that has only one outgoing edge.
            if (!this.segments.Contains(corner))
                continue;
            if (this.triCorners != null && corner.primaryEdges.Count == 1 && this.triCorners.Contains(corner))
                continue;
            List<MeshMerger> loopNodes = null;
            // Loops arrive lazily, so the pruning below changes the graph while FindBridgesFrom is
            // still walking it; the generator checks for removed nodes after each yield.
            foreach (List<SegmentState> loop in FindBridgesFrom(corner, neighborhood))
            {
                bool known = false;
                foreach (List<SegmentState> other in knownLoops)
                {
                    // A loop counts as known when it has the same edges as an earlier one in any
                    // order, so a cycle found again from another corner is not evaluated twice.
                    if (other.Count == loop.Count && loop.All(other.Contains))
                    {
                        known = true;
                        break;
                    }
                }
                if (known)
                    continue;
                knownLoops.Add(loop);
                List<MeshMerger> nodesOfLoop = new List<MeshMerger>();
                // Nodes of the loop, taken from each edge's start, in loop order.
                foreach (SegmentState edge in loop)
                    nodesOfLoop.Add(FindBCCContain(edge.Position));
                List<Vector3D> midpoints = new List<Vector3D>();
                // Each midpoint lies between the end of one edge and the start of the next. These
                // sit in the same node but may differ before vertices are merged. The first
                // midpoint closes the loop from the last edge to the first.
                midpoints.Add((loop[loop.Count - 1].Direction + loop[0].Position) / 2d);
                for (int i = 0; i < loop.Count - 1; i++)
                    midpoints.Add((loop[i].Direction + loop[i + 1].Position) / 2d);
                // Loops that do not enclose the centre in plan are ignored.
                if (!Methods.IsWithin2D(midpoints, this.centreOfRotation))
                    continue;
                List<DSegment2D> sides = new List<DSegment2D>();
                Vector3D previous = midpoints[midpoints.Count - 1];
                foreach (Vector3D point in midpoints)
                {
                    sides.Add(new DLine3D(previous, point));
                    previous = point;
                }
                double area = Math.Abs(Methods.Area(sides));
                // Written as not-less-than, so neither an equal area nor a NaN area replaces the
                // current best.
                if (!(area < smallestArea))
                    continue;
                smallestArea = area;
                this.cornerToCorner = loop;
                this.triCorners = nodesOfLoop;
                loopNodes = nodesOfLoop;
                this.loopOutline = midpoints;
                // Prunes the graph against the new best outline: every other node whose mean
                // vertex is outside it and at least four neighborhoods away is disconnected and
                // removed.
                foreach (MeshMerger node in new List<MeshMerger>(this.segments))
                {
                    if (loopNodes.Contains(node) || !this.segments.Contains(node))
                        continue;
                    Vector3D centroid = Vector3D.Zero;
                    foreach (Vector3D vertex in node.vertices)
                        centroid += vertex;
                    centroid /= node.vertices.Count;
                    if (Methods.IsWithin2D(midpoints, centroid) || Methods.MinDistance2D(midpoints, centroid) < neighborhood * 4)
                        continue;
                    foreach (SegmentState edge in node.primaryEdges)
                    {
                        MeshMerger target = FindBCCContain(edge.Direction);
                        if (target != null)
                            target.secondaryEdges.Remove(edge);
                    }
                    node.primaryEdges.Clear();
                    foreach (SegmentState edge in node.secondaryEdges)
                    {
                        MeshMerger origin = FindBCCContain(edge.Position);
                        if (origin != null)
                            origin.primaryEdges.Remove(edge);
                    }
                    node.secondaryEdges.Clear();
                    this.segments.Remove(node);
                    // Starting at Count - 2 keeps the last known loop, the one just recorded as
                    // best, while dropping earlier loops with an edge ending at the removed node.
                    for (int i = knownLoops.Count - 2; i >= 0; i--)
                    {
                        for (int j = 0; j < knownLoops[i].Count; j++)
                        {
                            if (FindBCCContain(knownLoops[i][j].Direction) == node)
                            {
                                knownLoops.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    // Removing a node can leave dead ends and doubled edges, which are cleared
                    // before the walk resumes.
                    EliminòSuperflus();
                    RemoveParallelEdges();
                }
            }
            // loopNodes is set only when this corner produced a new best loop. Otherwise the
            // corner is disconnected and removed if it is still present and not on the best loop,
            // and known loops through it are dropped.
            if (loopNodes == null && this.segments.Contains(corner) && (this.triCorners == null || !this.triCorners.Contains(corner)))
            {
                foreach (SegmentState edge in corner.primaryEdges)
                {
                    MeshMerger target = FindBCCContain(edge.Direction);
                    if (target != null)
                        target.secondaryEdges.Remove(edge);
                }
                corner.primaryEdges.Clear();
                foreach (SegmentState edge in corner.secondaryEdges)
                {
                    MeshMerger origin = FindBCCContain(edge.Position);
                    if (origin != null)
                        origin.primaryEdges.Remove(edge);
                }
                corner.secondaryEdges.Clear();
                this.segments.Remove(corner);
                for (int i = knownLoops.Count - 1; i >= 0; i--)
                {
                    for (int j = 0; j < knownLoops[i].Count; j++)
                    {
                        if (FindBCCContain(knownLoops[i][j].Direction) == corner)
                        {
                            knownLoops.RemoveAt(i);
                            break;
                        }
                    }
                }
                EliminòSuperflus();
                RemoveParallelEdges();
            }
        }
        // No enclosing loop was found, so nothing remains.
        if (this.cornerToCorner == null)
        {
            this.segments.Clear();
            return;
        }
        // Keeps only the best loop's nodes, each cut down to the loop's edges.
        foreach (MeshMerger node in new List<MeshMerger>(this.segments))
        {
            if (!this.triCorners.Contains(node))
                this.segments.Remove(node);
            else
            {
                foreach (SegmentState edge in new List<SegmentState>(node.secondaryEdges))
                    if (!this.cornerToCorner.Contains(edge))
                        node.secondaryEdges.Remove(edge);
                foreach (SegmentState edge in new List<SegmentState>(node.primaryEdges))
                    if (!this.cornerToCorner.Contains(edge))
                        node.primaryEdges.Remove(edge);
            }
        }
    }

    /// <summary>
    /// Starts the cycle search at start with an empty chain. Each yielded list is a separate closed
    /// sequence of edges that leaves start and returns to it.
    /// </summary>
    private IEnumerable<List<SegmentState>> FindBridgesFrom(MeshMerger start, double neighborhood)
    {
        List<MeshMerger> visited = new List<MeshMerger>();
        visited.Add(start);
        foreach (var loop in FindBridgesFrom(new List<SegmentState>(), visited, neighborhood))
            yield return loop;
    }

    /// <summary>
    /// Depth-first enumeration of simple directed cycles. visited holds the chain's nodes with the
    /// current node last, and chain holds the edges leading to it. Outgoing edges are tried in
    /// sorted order: by angle from the centre at the first step, and by turn from the incoming edge
    /// after that. New lists are made at each step, so a yielded loop is not changed later.
    /// </summary>
    private IEnumerable<List<SegmentState>> FindBridgesFrom(List<SegmentState> chain, List<MeshMerger> visited, double neighborhood)
    {
        List<SegmentState> candidates = new List<SegmentState>(visited[visited.Count - 1].primaryEdges);
        if (visited.Count == 1)
            candidates.Sort(CompareByCentreAngle);
        else
            candidates.Sort((first, second) => CompareAroundChain(chain, neighborhood, first, second));
        foreach (SegmentState edge in candidates)
        {
            // The candidate list is a copy, so an edge removed by pruning since sorting is
            // skipped. Once a best outline exists, edges ending outside it and more than four
            // neighborhoods away are skipped too.
            if (!visited[visited.Count - 1].primaryEdges.Contains(edge)
                || (this.loopOutline != null && !Methods.IsWithin2D(this.loopOutline, edge.Direction) && Methods.MinDistance2D(this.loopOutline, edge.Direction) > neighborhood * 4))
                continue;
            MeshMerger next = FindBCCContain(edge.Direction);
            if (next == visited[0])
            {
                List<SegmentState> closed = new List<SegmentState>(chain);
                closed.Add(edge);
                yield return closed;
                continue;
            }
            // Reaching a node other than the start a second time would repeat a node, so that edge
            // is not followed.
            if (visited.Contains(next))
                continue;
            List<SegmentState> longerChain = new List<SegmentState>(chain);
            longerChain.Add(edge);
            List<MeshMerger> longerVisited = new List<MeshMerger>(visited);
            longerVisited.Add(next);
            foreach (List<SegmentState> loop in FindBridgesFrom(longerChain, longerVisited, neighborhood))
            {
                yield return loop;
                // After each yield the caller may have removed nodes. If any node of this chain is
                // gone the whole branch stops; if only next is gone, the search moves on to the
                // next candidate edge.
                HashSet<MeshMerger> removed = new HashSet<MeshMerger>(visited);
                removed.ExceptWith(this.segments);
                if (removed.Count > 0)
                    yield break;
                if (!this.segments.Contains(next))
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the first point found with Z exactly 0. If there is none, it returns the point with
    /// the largest Z, or Vector3D.Zero when the polygons hold no points. The caller passes the
    /// boundaries.
    /// </summary>
    private Vector3D FindCenter(IList<Polygon> paths)
    {
        double maxZ = Double.NegativeInfinity;
        Vector3D point = Vector3D.Zero;
        foreach (Polygon path in paths)
            foreach (Vector3D p in path.GetPoints())
            {
                if (p.Z == 0)
                    return p;
                if (p.Z > maxZ)
                {
                    maxZ = p.Z;
                    point = p;
                }
            }
        return point;
    }

    /// <summary>
    /// Repeatedly removes nodes that cannot lie on a loop: those with no incoming or no outgoing
    /// edge, and those whose edges all lead to or from one single node. For example, a node reached
    /// only by A→B and left only by B→A is removed. Scanning backwards lets RemoveBorderSegment
    /// remove by index without skipping a node. Afterwards, vertices that no remaining edge uses
    /// are dropped from each node.
    /// </summary>
    private void EliminòSuperflus()
    {
        bool wasChange;
        do
        {
            wasChange = false;
            for (int i = this.segments.Count - 1; i >= 0; i--)
                if (this.segments[i].secondaryEdges.Count == 0 || this.segments[i].primaryEdges.Count == 0)
                {
                    RemoveBorderSegment(i);
                    wasChange = true;
                }
                else
                {
                    // Collects distinct neighbour nodes and stops once two are seen; the outgoing
                    // side is checked only when the incoming side found at most one.
                    HashSet<MeshMerger> set = new HashSet<MeshMerger>();
                    foreach (var c in this.segments[i].secondaryEdges)
                    {
                        MeshMerger neighbour = FindBCCContain(c.Position);
                        if (set.Contains(neighbour))
                            continue;
                        set.Add(neighbour);
                        if (set.Count > 1)
                            break;
                    }
                    if (set.Count <= 1)
                        foreach (var c in this.segments[i].primaryEdges)
                        {
                            var neighbour = FindBCCContain(c.Direction);
                            if (!set.Contains(neighbour))
                            {
                                set.Add(neighbour);
                                if (set.Count > 1)
                                    break;
                            }
                        }
                    if (set.Count == 1)
                    {
                        RemoveBorderSegment(i);
                        wasChange = true;
                    }
                }
        } while (wasChange);
        // Vertices left behind by removed edges are dropped, so later nearness lookups do not snap
        // to positions no edge uses.
        foreach (var s in this.segments)
        {
            foreach (Vector3D vertex in new List<Vector3D>(s.vertices))
            {
                bool used = false;
                foreach (SegmentState edge in s.primaryEdges)
                    if (edge.Position == vertex)
                    {
                        used = true;
                        break;
                    }
                if (!used)
                    foreach (SegmentState edge in s.secondaryEdges)
                        if (edge.Direction == vertex)
                        {
                            used = true;
                            break;
                        }
                if (!used)
                    s.vertices.Remove(vertex);
            }
        }
    }

    /// <summary>
    /// Removes the node at index and removes its edges from every other node, so no edge is left
    /// attached at only one end.
    /// </summary>
    private void RemoveBorderSegment(int index)
    {
        List<SegmentState> edges = new List<SegmentState>();
        edges.AddRange(this.segments[index].secondaryEdges);
        edges.AddRange(this.segments[index].primaryEdges);
        this.segments.RemoveAt(index);
        foreach (MeshMerger node in this.segments)
            foreach (SegmentState edge in edges)
            {
                if (node.secondaryEdges.Contains(edge))
                    node.secondaryEdges.Remove(edge);
                if (node.primaryEdges.Contains(edge))
                    node.primaryEdges.Remove(edge);
            }
    }

    /// <summary>
    /// Adds segment to the graph. Every node ContainsNearVertex reports near the segment's Position
    /// is merged into one, or a new node is made, and the segment becomes its outgoing edge; the
    /// same is done for Direction with an incoming edge. Scanning backwards lets merged nodes be
    /// removed by index. The end lookup runs after the start node already holds the segment, so it
    /// can pick that node.
    /// </summary>
    private void SetBorderSegment(SegmentState segment, double neighborhood)
    {
        MeshMerger start = null;
        for (int i = this.segments.Count - 1; i >= 0; --i)
        {
            if (this.segments[i].ContainsNearVertex(segment.Position, neighborhood))
            {
                if (start != null)
                {
                    start.MergeFrom(this.segments[i]);
                    this.segments.RemoveAt(i);
                }
                else
                    start = this.segments[i];
            }
        }
        if (start == null)
        {
            start = new MeshMerger();
            this.segments.Add(start);
        }
        start.AddPrimaryEdge(segment);
        MeshMerger end = null;
        for (int i = this.segments.Count - 1; i >= 0; --i)
        {
            if (this.segments[i].ContainsNearVertex(segment.Direction, neighborhood))
            {
                if (end != null)
                {
                    end.MergeFrom(this.segments[i]);
                    this.segments.RemoveAt(i);
                }
                else
                    end = this.segments[i];
            }
        }
        if (end == null)
        {
            end = new MeshMerger();
            this.segments.Add(end);
        }
        end.AddSecondaryEdge(segment);
    }

    /// <summary>
    /// Splices the loop into the polygons. For each boundary, each run of loop nodes lying on it
    /// replaces the boundary section between the run's ends. Paths get the same treatment, except
    /// that a run whose ends fall in reverse order along the path is spliced into a copy, which
    /// becomes a new path. Points that the forward splices removed from paths are then handled by
    /// ReattachPoints. Expects each node to have one vertex and edges on both sides.
    /// </summary>
    public void ClipBoundaries(double neighborhood)
    {
        foreach (Polygon boundary in this.boundaries)
        {
            List<List<MeshMerger>> chains = FindChainsOnBoundary(boundary, neighborhood);
            if (chains.Count == 0)
                continue;
            List<Vector3D> allPoints = new List<Vector3D>();
            allPoints.AddRange(boundary.GetPoints());
            foreach (List<MeshMerger> chain in chains)
                foreach (MeshMerger node in chain)
                    allPoints.Add(node.vertices[0]);
            Vector3D centre = Vector3D.Zero;
            foreach (Vector3D point in allPoints)
                centre += point;
            centre /= allPoints.Count;
            // reach is ten times the largest distance from the centre of all involved points;
            // SplicePoints uses it as the distance it offsets its added points.
            double reach = double.NegativeInfinity;
            foreach (Vector3D point in allPoints)
                reach = Math.Max(reach, (point - centre).Length);
            reach *= 10;
            foreach (List<MeshMerger> chain in chains)
            {
                List<Vector3D> chainPoints = new List<Vector3D>();
                foreach (MeshMerger node in chain)
                    chainPoints.Add(node.vertices[0]);
                // Cuts out a revisit: if point i appears again at j, the points after i up to j
                // are removed. For example, A, B, C, B, D becomes A, B, D.
                for (int i = 0; i < chainPoints.Count - 1; i++)
                    for (int j = chainPoints.Count - 1; j > i; j--)
                        if (chainPoints[i] == chainPoints[j])
                        {
                            chainPoints.RemoveRange(i + 1, j - i);
                            break;
                        }
                SplicePoints(boundary, chainPoints, reach);
            }
            // Splicing can leave repeated neighbours and a last point equal to the first; both are
            // removed from the list GetPoints returns.
            var boundaryPoints = boundary.GetPoints();
            for (int i = boundaryPoints.Count - 2; i >= 0; i--)
                if (boundaryPoints[i] == boundaryPoints[i + 1])
                    boundaryPoints.RemoveAt(i);
            if (boundaryPoints[0] == boundaryPoints[boundaryPoints.Count - 1])
                boundaryPoints.RemoveAt(boundaryPoints.Count - 1);
        }
        HashSet<Vector3D> detached = new HashSet<Vector3D>();
        List<Polygon> addedPolygons = new List<Polygon>();
        foreach (Polygon path in this.paths)
        {
            List<List<MeshMerger>> chains = FindChainsOnPolygon(path, neighborhood);
            if (chains.Count == 0)
                continue;
            List<Vector3D> allPoints = new List<Vector3D>();
            allPoints.AddRange(path.GetPoints());
            foreach (List<MeshMerger> chain in chains)
                foreach (MeshMerger node in chain)
                    allPoints.Add(node.vertices[0]);
            Vector3D centre = Vector3D.Zero;
            foreach (Vector3D point in allPoints)
                centre += point;
            centre /= allPoints.Count;
            double reach = double.NegativeInfinity;
            foreach (Vector3D point in allPoints)
                reach = Math.Max(reach, (point - centre).Length);
            reach *= 10;
            List<List<MeshMerger>> reversedChains = new List<List<MeshMerger>>();
            List<DSegment2D> outline = new List<DSegment2D>();
            int topIndex = -1;
            double topZ = double.NegativeInfinity;
            var pathPoints = path.GetPoints();
            // Builds the closed outline and records in topIndex the segment that starts at the
            // highest point; segment i starts at point i - 1, and segment 0 at the last point.
            Vector3D previous = pathPoints[pathPoints.Count - 1];
            for (int i = 0; i < pathPoints.Count; i++)
            {
                Vector3D current = pathPoints[i];
                outline.Add(new DLine3D(previous, current));
                if (previous.Z > topZ)
                {
                    topZ = previous.Z;
                    topIndex = i;
                }
                previous = current;
            }
            // When the highest point does not start segment 0, the outline is rebuilt from two
            // Methods.GetSection calls split at topIndex. The chain ends below are located on that
            // rebuilt outline.
            if (topIndex != 0)
            {
                List<DSegment2D> rotated = new List<DSegment2D>(Methods.GetSection(topIndex, 0d, 0, 0d, outline));
                rotated.AddRange(Methods.GetSection(0, 0d, topIndex, 0d, outline));
                outline = rotated;
            }
            // A chain whose first node projects onto a later segment than its last, or farther
            // along the same segment, runs against the outline's order and is moved to
            // reversedChains. Counting down makes RemoveAt safe.
            for (int i = chains.Count - 1; i >= 0; i--)
            {
                int startSection;
                double startPosition;
                Methods.FindNearestPoint2D(outline, new DPoint2D(chains[i][0].vertices[0].ToVector2D()), out startSection, out startPosition);
                int endSection;
                double endPosition;
                Methods.FindNearestPoint2D(outline, new DPoint2D(chains[i][chains[i].Count - 1].vertices[0].ToVector2D()), out endSection, out endPosition);
                if (startSection > endSection || startSection == endSection && startPosition > endPosition)
                {
                    reversedChains.Add(chains[i]);
                    chains.RemoveAt(i);
                }
            }
            // Reversed chains are spliced into copies of the path and leave the path itself
            // untouched; the copies join paths only at the end.
            foreach (List<MeshMerger> chain in reversedChains)
            {
                Polygon copy = new Polygon(path);
                List<Vector3D> chainPoints = new List<Vector3D>();
                foreach (MeshMerger node in chain)
                    chainPoints.Add(node.vertices[0]);
                for (int i = 0; i < chainPoints.Count - 1; i++)
                    for (int j = chainPoints.Count - 1; j > i; j--)
                        if (chainPoints[i] == chainPoints[j])
                        {
                            chainPoints.RemoveRange(i + 1, j - i);
                            break;
                        }
                SplicePoints(copy, chainPoints, reach);
                var copyPoints = copy.GetPoints();
                for (int i = copyPoints.Count - 2; i >= 0; i--)
                    if (copyPoints[i] == copyPoints[i + 1])
                        copyPoints.RemoveAt(i);
                if (copyPoints[0] == copyPoints[copyPoints.Count - 1])
                    copyPoints.RemoveAt(copyPoints.Count - 1);
                addedPolygons.Add(copy);
            }
            foreach (List<MeshMerger> chain in chains)
            {
                List<Vector3D> chainPoints = new List<Vector3D>();
                foreach (MeshMerger node in chain)
                    chainPoints.Add(node.vertices[0]);
                for (int i = 0; i < chainPoints.Count - 1; i++)
                    for (int j = chainPoints.Count - 1; j > i; j--)
                        if (chainPoints[i] == chainPoints[j])
                        {
                            chainPoints.RemoveRange(i + 1, j - i);
                            break;
                        }
                // Points of the path that the splice removed are gathered for reattaching.
                foreach (Vector3D point in SplicePoints(path, chainPoints, reach))
                    detached.Add(point);
            }
            var remaining = path.GetPoints();
            for (int i = remaining.Count - 2; i >= 0; i--)
                if (remaining[i] == remaining[i + 1])
                    remaining.RemoveAt(i);
            if (remaining[0] == remaining[remaining.Count - 1])
                remaining.RemoveAt(remaining.Count - 1);
        }
        // Points that a new copy still uses are not reattached. The copies are added to paths
        // after ReattachPoints, so it searches only the existing paths.
        foreach (Polygon polygon in addedPolygons)
            detached.ExceptWith(polygon.GetPoints());
        ReattachPoints(new List<Vector3D>(detached), neighborhood);
        foreach (Polygon polygon in addedPolygons)
            this.paths.Add(polygon);
    }

    /// <summary>
    /// For each removed point that some path still holds and that is not already a boundary vertex:
    /// in each holding polygon where the point is not close to in line with its neighbours, it is
    /// replaced by the nearest boundary vertex. If exactly one polygon still holds it and it is
    /// within a hundredth of neighborhood of being in line there, it is deleted. Its former
    /// neighbours are then inserted into other paths whose edges pass near them.
    /// </summary>
    private void ReattachPoints(IList<Vector3D> points, double neighborhood)
    {
        Dictionary<Vector3D, List<Polygon>> owners = new Dictionary<Vector3D, List<Polygon>>();
        // Counts down so that points held by no path can be removed during the scan; owners keeps
        // the polygons holding each remaining point.
        for (int i = points.Count - 1; i >= 0; i--)
        {
            Vector3D point = points[i];
            List<Polygon> polygons = new List<Polygon>();
            foreach (Polygon path in this.paths)
                if (path.GetPoints().Contains(point))
                    polygons.Add(path);
            if (polygons.Count == 0)
                points.RemoveAt(i);
            else
                owners.Add(point, polygons);
        }
        foreach (Vector3D point in points)
        {
            List<Polygon> polygons = owners[point];
            Vector3D nearest = default(Vector3D);
            double nearestDistance = double.PositiveInfinity;
            foreach (Polygon boundary in this.boundaries)
                foreach (Vector3D candidate in boundary.GetPoints())
                {
                    double distance = (candidate - point).Length;
                    if (distance < nearestDistance)
                    {
                        nearestDistance = distance;
                        nearest = candidate;
                    }
                }
            // A point already at a boundary vertex stays where it is.
            if (nearestDistance == 0)
                continue;
            for (int i = polygons.Count - 1; i >= 0; i--)
            {
                Polygon polygon = polygons[i];
                var polygonPoints = polygon.GetPoints();
                int index = polygonPoints.IndexOf(point);
                Vector3D following = polygonPoints[(index + 1) % polygonPoints.Count];
                Vector3D preceding = polygonPoints[(index - 1 + polygonPoints.Count) % polygonPoints.Count];
                bool replace = true;
                // The point stays in this polygon when the preceding point lies within a tenth of
                // neighborhood of the line from it to the following point, or the following point
                // within neighborhood of the line to the preceding point. Otherwise every copy is
                // replaced by the nearest boundary vertex and the polygon is struck from the list.
                if (Methods.MinDistance3D((DLine2D)new DLine3D(point, following), new DPoint3D(preceding)) < neighborhood / 10)
                    replace = false;
                else if (Methods.MinDistance3D((DLine2D)new DLine3D(point, preceding), new DPoint3D(following)) < neighborhood)
                    replace = false;
                if (replace)
                {
                    for (int j = 0; j < polygonPoints.Count; j++)
                        if (polygonPoints[j] == point)
                            polygonPoints[j] = nearest;
                    polygons.RemoveAt(i);
                }
            }
            // Only a point left in exactly one polygon is considered for deletion.
            if (polygons.Count == 1)
            {
                foreach (Polygon polygon in polygons)
                {
                    var polygonPoints = polygon.GetPoints();
                    int index = polygonPoints.IndexOf(point);
                    Vector3D following = polygonPoints[(index + 1) % polygonPoints.Count];
                    Vector3D preceding = polygonPoints[(index - 1 + polygonPoints.Count) % polygonPoints.Count];
                    bool collapse = false;
                    if (Methods.MinDistance3D((DLine2D)new DLine3D(point, following), new DPoint3D(preceding)) < neighborhood / 100)
                        collapse = true;
                    else if (Methods.MinDistance3D((DLine2D)new DLine3D(point, preceding), new DPoint3D(following)) < neighborhood / 100)
                        collapse = true;
                    if (collapse)
                    {
                        int position = polygonPoints.IndexOf(point);
                        // Each pass removes one occurrence, together with any run of the same
                        // point after it and, at index 0, a copy at the end. Both new neighbours
                        // of the gap are then linked into other paths with a tenth of neighborhood
                        // as tolerance. The loop ends once IndexOf returns -1.
                        while (position >= 0)
                        {
                            while (position + 1 < polygonPoints.Count && polygonPoints[position + 1] == point)
                                polygonPoints.RemoveAt(position);
                            if (position == 0 && polygonPoints[polygonPoints.Count - 1] == point)
                                polygonPoints.RemoveAt(polygonPoints.Count - 1);
                            polygonPoints.RemoveAt(position);
                            // Removing the last point leaves position past the end, so it wraps to
                            // 0, the point after it in the closed polygon.
                            if (position == polygonPoints.Count)
                                position = 0;
                            InsertIntoNeighbours(polygon, position, neighborhood / 10);
                            position--;
                            if (position < 0)
                                position = polygonPoints.Count - 1;
                            InsertIntoNeighbours(polygon, position, neighborhood / 10);
                            position = polygonPoints.IndexOf(point);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Takes the point at index and its two neighbours in polygon. Any other path that lacks the
    /// point but contains a neighbour gets the point inserted next to that neighbour: on the
    /// neighbour's following edge if the point lies within tolerance of it, otherwise on its
    /// preceding edge if within tolerance there. Paths that already hold the point, polygon
    /// included, are skipped.
    /// </summary>
    private void InsertIntoNeighbours(Polygon polygon, int index, double tolerance)
    {
        var points = polygon.GetPoints();
        Vector3D point = points[index];
        Vector3D following = points[(index + 1) % points.Count];
        Vector3D preceding = points[(index - 1 + points.Count) % points.Count];
        List<Polygon> withFollowing = new List<Polygon>();
        List<Polygon> withPreceding = new List<Polygon>();
        foreach (Polygon path in this.paths)
        {
            if (path.GetPoints().Contains(point))
                continue;
            if (path.GetPoints().Contains(following))
                withFollowing.Add(path);
            if (path.GetPoints().Contains(preceding))
                withPreceding.Add(path);
        }
        foreach (Polygon path in withFollowing)
        {
            var pathPoints = path.GetPoints();
            int at = pathPoints.IndexOf(following);
            // Inserting at at + 1 puts the point between the neighbour and the next vertex. When
            // at is the last index this appends, which still lies between last and first in the
            // closed polygon.
            int after = (at + 1) % pathPoints.Count;
            if (Methods.MinDistance3D((DLine2D)new DLine3D(following, pathPoints[after]), new DPoint3D(point)) < tolerance)
                pathPoints.Insert(at + 1, point);
            else
            {
                int before = (at - 1 + pathPoints.Count) % pathPoints.Count;
                if (Methods.MinDistance3D((DLine2D)new DLine3D(following, pathPoints[before]), new DPoint3D(point)) < tolerance)
                    pathPoints.Insert(at, point);
            }
        }
        foreach (Polygon path in withPreceding)
        {
            var pathPoints = path.GetPoints();
            int at = pathPoints.IndexOf(preceding);
            int after = (at + 1) % pathPoints.Count;
            if (Methods.MinDistance3D((DLine2D)new DLine3D(preceding, pathPoints[after]), new DPoint3D(point)) < tolerance)
                pathPoints.Insert(at + 1, point);
            else
            {
                int before = (at - 1 + pathPoints.Count) % pathPoints.Count;
                if (Methods.MinDistance3D((DLine2D)new DLine3D(preceding, pathPoints[before]), new DPoint3D(point)) < tolerance)
                    pathPoints.Insert(at, point);
            }
        }
    }

    /// <summary>
    /// Replaces the part of polygon between the chain's ends with the chain. The segments nearest
    /// in plan to the chain's first and last points are found, the points between them are removed,
    /// and the chain is inserted. The closing segment from the last point to the first counts as
    /// segment Count - 1. Returns the polygon's earlier points that are no longer in it.
    /// </summary>
    private static IEnumerable<Vector3D> SplicePoints(Polygon polygon, List<Vector3D> chain, double offset)
    {
        HashSet<Vector3D> dropped = new HashSet<Vector3D>(polygon.GetPoints());
        List<Vector3D> points = new List<Vector3D>(polygon.GetPoints());
        // When the polygon carries an index, two points are added after it. One is offset from the
        // indexed vertex and one from the next vertex, each by offset along the polygon's position
        // vector rotated about its direction by the out or in angle. SetIndex(-1) then clears the
        // index, so later splices do not add them again.
        if (polygon.HasIndex())
        {
            int index = polygon.GetIndex();
            int next = index + 1;
            if (next == polygon.GetPoints().Count)
                next = 0;
            Vector3D outPoint = points[index].Plus(polygon.GetPosition().Rotate(polygon.GetDirection(), polygon.GetAngleOut()).Normalized().Times(offset));
            Vector3D inPoint = points[next].Plus(polygon.GetPosition().Rotate(polygon.GetDirection(), polygon.GetAngleIn()).Normalized().Times(offset));
            // Both inserts go at index + 1, so outPoint ends up before inPoint.
            points.Insert(index + 1, inPoint);
            points.Insert(index + 1, outPoint);
            polygon.SetIndex(-1);
        }
        DPoint2D start = new DPoint2D(chain[0].ToVector2D());
        int startSection = -1;
        double startDistance = double.PositiveInfinity;
        for (int i = 0; i < points.Count - 1; i++)
        {
            double distance = Methods.MinDistance2D(new DLine3D(points[i], points[i + 1]), start);
            if (distance < startDistance)
            {
                startDistance = distance;
                startSection = i;
            }
        }
        // The closing segment wins only when strictly nearer, so a tie keeps the earlier segment.
        if (Methods.MinDistance2D(new DLine3D(points[points.Count - 1], points[0]), start) < startDistance)
            startSection = points.Count - 1;
        DPoint2D end = new DPoint2D(chain[chain.Count - 1].ToVector2D());
        int endSection = -1;
        double endDistance = double.PositiveInfinity;
        for (int i = 0; i < points.Count - 1; i++)
        {
            double distance = Methods.MinDistance2D(new DLine3D(points[i], points[i + 1]), end);
            if (distance < endDistance)
            {
                endDistance = distance;
                endSection = i;
            }
        }
        if (Methods.MinDistance2D(new DLine3D(points[points.Count - 1], points[0]), end) < endDistance)
            endSection = points.Count - 1;
        // For example, with points P0 to P5, a start on segment 1 and an end on segment 3 remove
        // P2 and P3 and put the chain after P1. With the start on segment 4 and the end on segment
        // 1, the chain wraps past P0: P5, P0 and P1 are removed and the chain is appended after
        // P2, P3 and P4.
        if (endSection >= startSection)
        {
            if (endSection > startSection)
                points.RemoveRange(startSection + 1, endSection - startSection);
            points.InsertRange(startSection + 1, chain);
        }
        else
        {
            points.RemoveRange(startSection + 1, points.Count - startSection - 1);
            points.RemoveRange(0, endSection + 1);
            points.AddRange(chain);
        }
        polygon.SetPoints(points);
        // The set began with all the original points, so removing those still present leaves the
        // dropped ones.
        dropped.ExceptWith(polygon.GetPoints());
        return dropped;
    }

    /// <summary>
    /// Builds chains until no unused node is left whose first incoming edge has polygon as
    /// FirstAnchor. Each chain grows from such a node along the loop while its nodes lie on
    /// polygon, and its members are marked used so the next search starts elsewhere. Indexing [0]
    /// assumes each node keeps an incoming edge.
    /// </summary>
    private List<List<MeshMerger>> FindChainsOnPolygon(Polygon polygon, double tolerance)
    {
        List<List<MeshMerger>> chains = new List<List<MeshMerger>>();
        List<MeshMerger> used = new List<MeshMerger>();
        bool found;
        do
        {
            found = false;
            foreach (MeshMerger node in this.segments)
            {
                if (!used.Contains(node) && node.secondaryEdges[0].FirstAnchor == polygon)
                {
                    found = true;
                    List<MeshMerger> chain = new List<MeshMerger>();
                    chain.Add(node);
                    ExtendChain(chain, polygon, tolerance);
                    foreach (MeshMerger member in chain)
                        used.Add(member);
                    chains.Add(chain);
                    break;
                }
            }
        } while (found);
        return chains;
    }

    /// <summary>
    /// Same search as FindChainsOnPolygon, but seeded by SecondAnchor, and each chain is reversed
    /// after it is grown.
    /// </summary>
    private List<List<MeshMerger>> FindChainsOnBoundary(Polygon boundary, double tolerance)
    {
        List<List<MeshMerger>> chains = new List<List<MeshMerger>>();
        List<MeshMerger> used = new List<MeshMerger>();
        bool found;
        do
        {
            found = false;
            foreach (MeshMerger node in this.segments)
            {
                if (!used.Contains(node) && node.secondaryEdges[0].SecondAnchor == boundary)
                {
                    found = true;
                    List<MeshMerger> chain = new List<MeshMerger>();
                    chain.Add(node);
                    ExtendChainReversed(chain, boundary, tolerance);
                    foreach (MeshMerger member in chain)
                        used.Add(member);
                    chains.Add(chain);
                    break;
                }
            }
        } while (found);
        return chains;
    }

    private void ExtendChainReversed(List<MeshMerger> chain, Polygon polygon, double tolerance)
    {
        ExtendChain(chain, polygon, tolerance);
        chain.Reverse();
    }

    /// <summary>
    /// Grows the chain forward by following the last node's first outgoing edge to the node it
    /// arrives at. It then grows backward through the first node's first incoming edge. Growth
    /// continues while the next node is not yet in the chain and its first vertex lies within
    /// tolerance of polygon; the Contains check stops the walk after one trip round a closed loop.
    /// The ends are then trimmed.
    /// </summary>
    private void ExtendChain(List<MeshMerger> chain, Polygon polygon, double tolerance)
    {
        MeshMerger next = FindNodeWithSecondary(chain[chain.Count - 1].primaryEdges[0]);
        while (!chain.Contains(next) && polygon.ContainsPoint(next.vertices[0], tolerance))
        {
            chain.Add(next);
            next = FindNodeWithSecondary(chain[chain.Count - 1].primaryEdges[0]);
        }
        MeshMerger previous = FindNodeWithPrimary(chain[0].secondaryEdges[0]);
        while (!chain.Contains(previous) && polygon.ContainsPoint(previous.vertices[0], tolerance))
        {
            chain.Insert(0, previous);
            previous = FindNodeWithPrimary(chain[0].secondaryEdges[0]);
        }
        TrimChain(chain, polygon);
    }

    /// <summary>
    /// Removes nodes from both ends until the end node has a first incoming or first outgoing edge
    /// anchored to polygon. The seed node from either chain search has such an edge, so trimming
    /// never empties the chain.
    /// </summary>
    private void TrimChain(List<MeshMerger> chain, Polygon polygon)
    {
        while (chain[0].secondaryEdges[0].FirstAnchor != polygon
            && chain[0].secondaryEdges[0].SecondAnchor != polygon
            && chain[0].primaryEdges[0].FirstAnchor != polygon
            && chain[0].primaryEdges[0].SecondAnchor != polygon)
            chain.RemoveAt(0);
        while (chain[chain.Count - 1].secondaryEdges[0].FirstAnchor != polygon
            && chain[chain.Count - 1].secondaryEdges[0].SecondAnchor != polygon
            && chain[chain.Count - 1].primaryEdges[0].FirstAnchor != polygon
            && chain[chain.Count - 1].primaryEdges[0].SecondAnchor != polygon)
            chain.RemoveAt(chain.Count - 1);
    }

    /// <summary>
    /// First node where edge arrives, or null when none holds it.
    /// </summary>
    private MeshMerger FindNodeWithSecondary(SegmentState edge)
    {
        return this.segments.FirstOrDefault(node => node.secondaryEdges.Contains(edge));
    }

    private MeshMerger FindNodeWithPrimary(SegmentState edge)
    {
        return this.segments.FirstOrDefault(node => node.primaryEdges.Contains(edge));
    }

    /// <summary>
    /// Orders a cycle's first edges by the angle from each edge's direction to the direction toward
    /// the centre, wrapped into 0 up to one full turn; both angles are measured from
    /// first.Position. For example, with the centre direction at 1.0 rad, an edge at 0.8 gives 0.2
    /// and one at 1.2 gives about 6.08, so the first sorts earlier.
    /// </summary>
    private int CompareByCentreAngle(SegmentState first, SegmentState second)
    {
        Vector2D toCentre = (this.centreOfRotation - first.Position).ToVector2D();
        double centreDirection = toCentre.Direction;
        double firstAngle = centreDirection - (first.Direction - first.Position).ToVector2D().Direction;
        while (firstAngle >= FullTurn)
            firstAngle -= FullTurn;
        while (firstAngle < 0)
            firstAngle += FullTurn;
        double secondAngle = centreDirection - (second.Direction - first.Position).ToVector2D().Direction;
        while (secondAngle >= FullTurn)
            secondAngle -= FullTurn;
        while (secondAngle < 0)
            secondAngle += FullTurn;
        return firstAngle.CompareTo(secondAngle);
    }

    /// <summary>
    /// Orders candidate edges at the chain's current node by the angle from the direction back
    /// along the incoming edge to each candidate. Each angle is wrapped into a window shifted up by
    /// a margin: tolerance divided by the back vector's length plus tolerance divided by the
    /// candidate's length. A candidate that nearly doubles back therefore sorts last, not first.
    /// For example, tolerance 0.1, back length 10 and candidate length 5 give a margin of 0.03, so
    /// an angle of 0.02 is raised to about 6.30.
    /// </summary>
    private static int CompareAroundChain(List<SegmentState> chain, double tolerance, SegmentState first, SegmentState second)
    {
        Vector2D back = (chain[chain.Count - 1].Position - first.Position).ToVector2D();
        double backDirection = back.Direction;
        double backMargin = tolerance / back.Length;
        Vector2D firstVector = (first.Direction - first.Position).ToVector2D();
        double firstAngle = backDirection - firstVector.Direction;
        double firstMargin = tolerance / firstVector.Length;
        while (firstAngle > FullTurn + backMargin + firstMargin)
            firstAngle -= FullTurn;
        while (firstAngle < backMargin + firstMargin)
            firstAngle += FullTurn;
        Vector2D secondVector = (second.Direction - first.Position).ToVector2D();
        double secondAngle = backDirection - secondVector.Direction;
        double secondMargin = tolerance / secondVector.Length;
        while (secondAngle > FullTurn + backMargin + secondMargin)
            secondAngle -= FullTurn;
        while (secondAngle < backMargin + secondMargin)
            secondAngle += FullTurn;
        return firstAngle.CompareTo(secondAngle);
    }
}
