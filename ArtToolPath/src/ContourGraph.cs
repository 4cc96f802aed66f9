/*
 * Builds an undirected graph from 3D contour polygons, with one GraphNode per distinct vertex and
 * each polygon edge linked in both directions, then trims and condenses it around the base height
 * baseZ. The constructor normalizes each contour, builds the nodes and flags reflex corners on
 * baseZ. Simplify then cuts edges and nodes in a fixed order. BuildSegmentPairs collapses runs of
 * two-neighbor nodes into segment chains keyed by their end nodes. All these steps share and
 * change the nodes list, lookup and every Neighbors list, and BuildSegmentPairs keeps the result
 * of its first call.
 */
using ArtGeometry;
using System;
using System.Collections.Generic;

sealed class ContourGraph {

    /// <summary>
    /// Nodes whose point lies exactly on baseZ, in the order first met. Some steps remove nodes
    /// from lookup without touching this list, so it can hold nodes that are no longer in lookup.
    /// </summary>
    private List<GraphNode> nodes;
    /// <summary>
    /// Every node still in the graph, keyed by its point, so the same Vector3D value met in two
    /// contours maps to one shared node.
    /// </summary>
    private Dictionary<Vector3D, GraphNode> lookup;
    private double baseZ;
    /// <summary>
    /// Filled by BuildSegmentPairs. For end nodes A and B, hatches[A][B] lists each chain from A to
    /// B as a pair: the walked segments first, and their Duplicate/Swap copy second. hatches[B][A]
    /// holds the same pairs with the two lists exchanged. The field stays null until that method
    /// runs.
    /// </summary>
    private Dictionary<GraphNode, Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>> hatches;
    /// <summary>
    /// Contours that no rotation could make start on baseZ and end off it; they are still added to
    /// the graph, and RemoveSharedEdges compares them pairwise.
    /// </summary>
    private List<Polygon> closeShapesToDelete = new List<Polygon>();

    /// <summary>
    /// Polygons without an index are cleaned and rotated in place, so callers see the changed point
    /// lists; every contour needs at least one point, since its first point is read
    /// unconditionally.
    /// </summary>
    public ContourGraph(IList<Polygon> contoursToProcess, double baseZ) {
        this.baseZ = baseZ;
        nodes = new List<GraphNode>();
        lookup = new Dictionary<Vector3D, GraphNode>();
        Dictionary<GraphNode, Polygon> starts = new Dictionary<GraphNode, Polygon>();
        Dictionary<GraphNode, Polygon> ends = new Dictionary<GraphNode, Polygon>();
        // Create node graph. nodes are the vertices of the contours
        for (int i = 0; i < contoursToProcess.Count; i++) {
            Polygon contour = contoursToProcess[i];
            if (!contour.HasIndex()) {
                // Clean contour first
                for (int j = contour.GetPoints().Count - 2; j >= 0; j--) {
                    // Walking backward keeps j valid after RemoveAt, so a run like A,A,A,B shrinks
                    // to A,B in one pass.
                    if (contour.GetPoints()[j] == contour.GetPoints()[j + 1]) {
                        contour.GetPoints().RemoveAt(j);
                    }
                }
                // A last point that repeats the first is dropped, because the closing edge is
                // added separately after the vertex loop below.
                if (contour.GetPoints().Count > 1 && contour.GetPoints()[0] == contour.GetPoints()[contour.GetPoints().Count - 1]) {
                    contour.GetPoints().RemoveAt(0);
                }
                // Rotate the contour so that it starts on the build plate
                // and its last vertex is off the build plate

                if (!contour.HasIndex() && contour.GetPoints().Count > 2) {
                    int cnt = 0;
                    // Each pass moves the first point to the end. For Z values 0,1,0,0 with baseZ
                    // 0, it stops after two moves at 0,0,0,1. If every point is on baseZ, or none
                    // is, cnt passes the point count and the contour is recorded instead.
                    while (contour.GetPoints()[contour.GetPoints().Count - 1].Z == baseZ || contour.GetPoints()[0].Z != baseZ) {
                        // Move the first point to the end
                        Vector3D keep = contour.GetPoints()[0];
                        contour.GetPoints().RemoveAt(0);
                        contour.GetPoints().Add(keep);
                        if (++cnt > contour.GetPoints().Count) {
                            closeShapesToDelete.Add(contour);
                            break;
                        }
                    }
                }
            }

            GraphNode current;
            // A vertex already seen in this or an earlier contour reuses its node, which is how
            // contours sharing a vertex become connected.
            if (lookup.ContainsKey(contour.GetPoints()[0])) {
                current = lookup[contour.GetPoints()[0]];
            } else {
                current = new GraphNode();
                current.Point = contour.GetPoints()[0];
                lookup.Add(contour.GetPoints()[0], current);
                // Only nodes exactly on baseZ join the boundary list; the others are reachable
                // only through lookup and Neighbors.
                if (current.Point.Z == baseZ) {
                    nodes.Add(current);
                }
            }
            GraphNode start = current;
            for (int j = 1; j < contour.GetPoints().Count; j++) {
                GraphNode next;
                if (lookup.ContainsKey(contour.GetPoints()[j])) {
                    next = lookup[contour.GetPoints()[j]];
                } else {
                    next = new GraphNode();
                    next.Point = contour.GetPoints()[j];
                    lookup.Add(contour.GetPoints()[j], next);
                    if (next.Point.Z == baseZ) {
                        nodes.Add(next);
                    }
                }
                // The check keeps Neighbors free of duplicates when two contours share an edge;
                // links are added in both directions together.
                if (!current.Neighbors.Contains(next)) {
                    current.Neighbors.Add(next);
                    next.Neighbors.Add(current);
                }
                current = next;
            }
            // Closes the polygon by linking its last vertex back to its first.
            if (!current.Neighbors.Contains(start)) {
                current.Neighbors.Add(start);
                start.Neighbors.Add(current);
            }
            if (contour.GetPoints().Count > 1) {
                // A contour whose first two vertices lie on baseZ is recorded twice: in starts
                // under its second vertex and in ends under its first. If two such contours share
                // the same key vertex, the later one is kept.
                if (contour.GetPoints()[0].Z == baseZ && contour.GetPoints()[1].Z == baseZ) {
                    starts[lookup[contour.GetPoints()[1]]] = contour;
                    ends[lookup[contour.GetPoints()[0]]] = contour;
                }
            }
        }
        // A node that is the second vertex of one contour and the first vertex of another joins
        // two on-plate edges. It is marked reflex when AngleRadians at it, measured from the first
        // contour's first vertex to the other contour's second vertex, is π or more.
        foreach (GraphNode start in starts.Keys) {
            if (ends.ContainsKey(start)) {
                Vector3D direction = starts[start].GetPoints()[0];
                if (DPoint2D.AngleRadians(direction.ToVector2D(), start.Point.ToVector2D(), ends[start].GetPoints()[1].ToVector2D()) >= Math.PI) {
                    start.IsReflex = true;
                }
            }
        }
    }
    public List<GraphNode> GetBoundaryNodes() {
        return nodes;
    }
    public void SetBoundaryNodes(List<GraphNode> value) {
        nodes = value;
    }
    public Dictionary<Vector3D, GraphNode> GetNodesByPoint() {
        return lookup;
    }
    public void SetNodesByPoint(Dictionary<Vector3D, GraphNode> value) {
        lookup = value;
    }
    public double GetZLevel() {
        return baseZ;
    }
    public Dictionary<GraphNode, Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>> GetSegmentPairs() {
        return hatches;
    }
    /// <summary>
    /// Remove almost horizontal segments that are 
    /// connected to lower segments
    /// </summary>
    /// <param name="lowAngle"></param>
    private void RemoveShortSegments(double lowAngle, double tolerance) {
        // An edge is cut when its drop matches that of a line at lowAngle over the same horizontal
        // distance, within tolerance. With tan 0.5, a neighbor 4 units away and 2 lower gives
        // maxHeight -2 and height -2, so the edge is cut. A neighbor 3 lower differs by 1 and
        // stays.
        double tan = Math.Tan(lowAngle);
        bool removed;
        // Repeats until a pass removes nothing, because cutting an edge takes an upper neighbor
        // away from the lower node, which may then qualify on a later pass.
        do {
            removed = false;
            // The snapshot lets lookup shrink during the pass. Reversing it and then scanning from
            // the end visits nodes in lookup's enumeration order, and removing index i never
            // shifts the entries still to come.
            List<GraphNode> keys = new List<GraphNode>(lookup.Values);
            keys.Reverse();
            for (int i = keys.Count - 1; i >= 0; i--) {
                GraphNode node = keys[i];
                // A node is trimmed only if every neighbor lies more than tolerance below it; a
                // single neighbor at or above leaves it unchanged.
                bool ascending = false;
                for (int j = node.Neighbors.Count - 1; j >= 0; j--) {
                    if (node.Neighbors[j].Point.Z >= node.Point.Z - tolerance) {
                        ascending = true;
                        break;
                    }
                }
                if (!ascending && node.Neighbors.Count != 0) {
                    for (int j = node.Neighbors.Count - 1; j >= 0; j--) {
                        Vector3D vertex = node.Neighbors[j].Point;
                        Vector2D dist = vertex.ToVector2D().Minus(node.Point.ToVector2D());
                        double height = vertex.Z - node.Point.Z;
                        double maxHeight = -dist.Length * tan;
                        if (Math.Abs(maxHeight - height) <= tolerance) {
                            node.Neighbors[j].Neighbors.Remove(node);
                            node.Neighbors.RemoveAt(j);
                            removed = true;
                        }
                    }
                    // A node left without neighbors leaves both the boundary list and lookup;
                    // nodes that had no neighbors from the start are not touched here.
                    if (node.Neighbors.Count == 0) {
                        if (nodes.Contains(node)) {
                            nodes.Remove(node);
                        }
                        lookup.Remove(node.Point);
                        keys.RemoveAt(i);
                    }
                }
            }
        } while (removed);
    }
    /// <summary>
    /// Remove the direct connections from upper nodes to lower nodes
    /// </summary>
    private void RemoveConnectionsFromUpperToLower() {
        // Only boundary nodes flagged reflex lose edges here, and only edges to neighbors strictly
        // below baseZ; the backward index keeps RemoveAt from skipping entries.
        foreach (GraphNode start in nodes) {
            if (start.IsReflex) {
                int i = start.Neighbors.Count - 1;
                while (i >= 0) {
                    if (start.Neighbors[i].Point.Z < baseZ) {
                        start.Neighbors[i].Neighbors.Remove(start);
                        start.Neighbors.RemoveAt(i);
                    }
                    i--;
                }
            }
        }
    }
    /// <summary>
    /// Remove the segments that lie on the build plate
    /// </summary>
    private void RemoveConnectionsToOtherLevels() {
        // Every edge whose two ends lie exactly on baseZ is cut from both sides, whichever end is
        // visited first. Nodes left without neighbors stay until
        // RemoveNodesWithoutConnectionsAfterRemovals.
        for (int i = nodes.Count - 1; i >= 0; i--) {
            for (int j = nodes[i].Neighbors.Count - 1; j >= 0; j--) {
                if (nodes[i].Neighbors[j].Point.Z == baseZ) {
                    nodes[i].Neighbors[j].Neighbors.Remove(nodes[i]);
                    nodes[i].Neighbors.RemoveAt(j);
                }
            }
        }
    }
    /// <summary>
    /// Remove all nodes without any connections.
    /// </summary>
    private void RemoveNodesWithoutConnectionsAfterRemovals() {
        // Only the boundary list is checked, so isolated nodes off baseZ stay in lookup.
        for (int i = nodes.Count - 1; i >= 0; i--) {
            if (nodes[i].Neighbors.Count == 0) {
                lookup.Remove(nodes[i].Point);
                nodes.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Remove the edges shared by two dropped contours
    /// unless each contour lies on the front side of the other.
    /// </summary>
    private void RemoveSharedEdges(double tolerance) {
        // Each unordered pair of recorded contours is compared once.
        for (int iNode = 0; iNode < closeShapesToDelete.Count - 1; iNode++) {
            Polygon closedNode = closeShapesToDelete[iNode];

            List<Vector3D> nodeClosedVertices = closedNode.GetPoints();
            for (int jNode = iNode + 1; jNode < closeShapesToDelete.Count; jNode++) {
                Polygon closedCompare = closeShapesToDelete[jNode];

                List<Vector3D> compareClosedVertices = closedCompare.GetPoints();
                // The set intersection yields each common point once, in no set order, so vStart
                // and vEnd below can come in either order.
                HashSet<Vector3D> sharedVertices = new HashSet<Vector3D>(nodeClosedVertices);
                sharedVertices.IntersectWith(compareClosedVertices);
                List<Vector3D> joinedSharedVertices = new List<Vector3D>(sharedVertices);
                // remove entries that are not nodes
                for (int n = joinedSharedVertices.Count - 1; n >= 0; n--) {
                    if (!lookup.ContainsKey(joinedSharedVertices[n])) {
                        joinedSharedVertices.RemoveAt(n);
                    }
                }
                if (joinedSharedVertices.Count > 1) {
                    for (int iShared = 0; iShared < joinedSharedVertices.Count - 1; iShared++) {
                        Vector3D vStart = joinedSharedVertices[iShared];
                        for (int jShared = iShared + 1; jShared < joinedSharedVertices.Count; jShared++) {
                            Vector3D vEnd = joinedSharedVertices[jShared];
                            // For the 2 shared nodes, make sure that they are adjacent in both shapes
                            int ixS0 = nodeClosedVertices.IndexOf(vStart);
                            int ixS1 = nodeClosedVertices.IndexOf(vEnd);
                            // Adjacency also accepts the wrap between the last index and index 0;
                            // IndexOf finds the first occurrence of each point.
                            if (Math.Abs(ixS0 - ixS1) == 1 // adjacent
                                || (ixS0 == 0 && ixS1 == nodeClosedVertices.Count - 1)
                                || (ixS1 == 0 && ixS0 == nodeClosedVertices.Count - 1)) {

                                int ixE0 = compareClosedVertices.IndexOf(vStart);
                                int ixE1 = compareClosedVertices.IndexOf(vEnd);
                                if (Math.Abs(ixE0 - ixE1) == 1 // adjacent
                                    || (ixE0 == 0 && ixE1 == compareClosedVertices.Count - 1)
                                    || (ixE1 == 0 && ixE0 == compareClosedVertices.Count - 1)) {
                                    // foldsOnEdge stays true only if every vertex of each contour
                                    // lies on or in front of the plane through vStart whose normal
                                    // is the other contour's normalized GetDirection, within
                                    // tolerance.
                                    bool foldsOnEdge = true;
                                    Vector3D vNormal = closedNode.GetDirection().Normalized();
                                    // Begin with testing normal from Node
                                    foreach (Vector3D v in compareClosedVertices) {
                                        if (vNormal.Dot(v - vStart) < -tolerance) {
                                            foldsOnEdge = false;
                                            break;
                                        }
                                    }
                                    if (foldsOnEdge) {
                                        vNormal = closedCompare.GetDirection().Normalized();
                                        // test the normal from Compare
                                        foreach (Vector3D v in nodeClosedVertices) {
                                            if (vNormal.Dot(v - vStart) < -tolerance) {
                                                foldsOnEdge = false;
                                                break;
                                            }
                                        }
                                    }
                                    // If either contour reaches behind the other, the shared edge
                                    // is cut from both nodes. A node left with no neighbors is
                                    // dropped from lookup only and stays in the boundary list.
                                    if (!foldsOnEdge && lookup.ContainsKey(vStart) && lookup.ContainsKey(vEnd)) {
                                        GraphNode nStart = lookup[vStart];
                                        GraphNode nEnd = lookup[vEnd];
                                        if (nStart.Neighbors.Contains(nEnd)) {
                                            nStart.Neighbors.Remove(nEnd);
                                        }
                                        if (nEnd.Neighbors.Contains(nStart)) {
                                            nEnd.Neighbors.Remove(nStart);
                                        }
                                        if (nStart.Neighbors.Count == 0) {
                                            lookup.Remove(nStart.Point);
                                        }
                                        if (nEnd.Neighbors.Count == 0) {
                                            lookup.Remove(nEnd.Point);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Cleanup using a few different methods
    /// </summary>
    public void Simplify(double lowAngle, double tolerance) {
        // The final step clears boundary nodes left isolated by the earlier trims, which do not
        // remove such nodes from the boundary list themselves.
        RemoveConnectionsToOtherLevels();
        RemoveConnectionsFromUpperToLower();
        RemoveSharedEdges(tolerance);
        RemoveShortSegments(lowAngle, tolerance);
        RemoveNodesWithoutConnectionsAfterRemovals();
    }
    // Build the segment chains between the branching nodes, in both directions
    public void BuildSegmentPairs() {
        // Later calls keep the first result even if the graph has changed since.
        if (hatches != null) {
            return;
        }
        hatches = new Dictionary<GraphNode, Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>>();
        // Chain ends are nodes with any neighbor count except two, including dead ends and nodes
        // with none; nodes with exactly two neighbors become chain interiors.
        List<GraphNode> uniqueNodes = new List<GraphNode>();
        foreach (GraphNode node in lookup.Values) {
            if (node.Neighbors.Count != 2) {
                uniqueNodes.Add(node);
            }
        }
        foreach (GraphNode start in uniqueNodes) {
            Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>> subDict;
            if (hatches.ContainsKey(start)) {
                subDict = hatches[start];
            } else {
                subDict = new Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>();
                hatches.Add(start, subDict);
            }
            // Iterates a copy because splicing a chain rewrites start.Neighbors. Only the ends
            // stored before this loop were stored from the other end; a chain walked below may
            // end at a neighbor that start also reaches by a direct edge.
            HashSet<GraphNode> storedFromOtherEnd = new HashSet<GraphNode>(subDict.Keys);
            foreach (GraphNode nextNode in new List<GraphNode>(start.Neighbors)) {
                if (storedFromOtherEnd.Contains(nextNode)) {
                    continue;
                }
                // Neighbors already spliced out as the inside of an earlier chain are no longer in
                // lookup and are skipped, such as the far side of a loop that leaves and returns
                // to start.
                if (lookup.ContainsKey(nextNode.Point)) {
                    if (nextNode.Neighbors.Count == 2) {
                        // On path to find next node
                        List<GraphNode> path = new List<GraphNode>();
                        List<Vector3D> pathVectors = new List<Vector3D>();
                        pathVectors.Add(start.Point);
                        GraphNode current = nextNode;
                        GraphNode previous = start;
                        // The walk ends on a node whose count isn't two, at the latest back at
                        // start. Splicing happens only after the walk, and it preserves neighbor
                        // counts. For S–A–B–E with S and E branching, path is A,B and pathVectors
                        // is S,A,B,E, giving three segments.
                        do {
                            path.Add(current);
                            pathVectors.Add(current.Point);
                            GraphNode target = current.Neighbors[0] != previous ? current.Neighbors[0] : current.Neighbors[1];
                            previous = current;
                            current = target;
                        } while (current.Neighbors.Count == 2);
                        pathVectors.Add(current.Point);
                        List<DSegment2D> segments = new List<DSegment2D>();
                        for (int i = 1; i < pathVectors.Count; i++) {
                            segments.Add(new DLine3D(pathVectors[i - 1], pathVectors[i]));
                        }
                        IList<DSegment2D> dud = DSegment2D.Duplicate(segments);
                        DSegment2D.Swap(dud);
                        if (!subDict.ContainsKey(current)) {
                            subDict[current] = new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>();
                        }
                        subDict[current].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(segments, dud));
                        // A loop that returns to start is stored only under subDict[start], with
                        // no mirrored entry.
                        if (start != current) {
                            if (!hatches.ContainsKey(current)) {
                                hatches[current] = new Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>();
                            }
                            if (!hatches[current].ContainsKey(start)) {
                                hatches[current][start] = new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>();
                            }
                            hatches[current][start].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(dud, segments));
                        }
                        // Each interior node is replaced by a direct link between its two
                        // neighbors and leaves lookup. For S–A–B–E, removing A links S–B and
                        // removing B links S–E, so E later finds S in its storedFromOtherEnd set
                        // and skips it.
                        foreach (GraphNode n in path) {
                            GraphNode n0 = n.Neighbors[0];
                            GraphNode n1 = n.Neighbors[1];
                            n0.Neighbors.Remove(n);
                            n0.Neighbors.Add(n1);
                            n1.Neighbors.Remove(n);
                            n1.Neighbors.Add(n0);
                            lookup.Remove(n.Point);
                        }
                    } else {
                        // direct node, start building
                        List<DSegment2D> segments = new List<DSegment2D>();
                        segments.Add(new DLine3D(start.Point, nextNode.Point));
                        IList<DSegment2D> dud = DSegment2D.Duplicate(segments);
                        DSegment2D.Swap(dud);
                        if (!subDict.ContainsKey(nextNode)) {
                            subDict.Add(nextNode, new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>());
                        }
                        subDict[nextNode].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(segments, dud));
                        if (!hatches.ContainsKey(nextNode)) {
                            hatches.Add(nextNode, new Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>());
                        }
                        if (!hatches[nextNode].ContainsKey(start)) {
                            hatches[nextNode].Add(start, new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>());
                        }
                        hatches[nextNode][start].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(dud, segments));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Graph vertex; each method that adds or cuts an edge updates the Neighbors lists of both
    /// ends.
    /// </summary>
    public sealed class GraphNode {
        public Vector3D Point;
        /// <summary>
        /// Set by the constructor on boundary nodes whose corner angle is π or more.
        /// </summary>
        internal bool IsReflex;
        public List<GraphNode> Neighbors = new List<GraphNode>();

        public override string ToString() {
            return Point.ToString();
        }
    }
}
