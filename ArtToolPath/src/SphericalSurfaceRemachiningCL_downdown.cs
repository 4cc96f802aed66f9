/*
 * Builds an undirected graph from one layer's contour loops, prunes it, and splits what is left
 * into segment chains between end and branch nodes. A second class answers resource-resolve
 * requests by loading assemblies on first use. The ContourGraph constructor cleans each loop and
 * rotates it to start on the layer height. It then links consecutive points into shared GraphNode
 * objects keyed by position and marks reflex nodes on the layer. Every pruning step in Simplify
 * removes an edge from both endpoint lists, so neighbour lists stay symmetric. BuildSegmentPairs
 * fills its table only on its first call, so later graph changes are not reflected in it.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;

/// <summary>
/// Graph for one layer. rimNodes lists nodes whose Z equals the layer height, nodesByPoint maps
/// each live position to its node, and segmentPairs stays null until BuildSegmentPairs runs.
/// </summary>
internal sealed class ContourGraph {
    private List<GraphNode> rimNodes;
    private Dictionary<Vector3D, GraphNode> nodesByPoint;
    // 当前层高度
    private double zLevel;
    /// <summary>
    /// For each ordered pair of end nodes, the chains joining them; each entry pairs the segments
    /// run from the outer key to the inner key with the same segments reversed.
    /// </summary>
    private Dictionary<GraphNode, Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>> segmentPairs;
    /// <summary>
    /// Loops for which no rotation puts a layer point first and an off-layer point last; only
    /// RemoveSharedEdges reads them.
    /// </summary>
    private List<Polygon> unanchoredLoops = new List<Polygon>();
    public ContourGraph(IList<Polygon> pLoops, double z_Level) {
        zLevel = z_Level;
        rimNodes = new List<GraphNode>();
        nodesByPoint = new Dictionary<Vector3D, GraphNode>();
        Dictionary<GraphNode, Polygon> loopsBySecondPoint = new Dictionary<GraphNode, Polygon>();
        Dictionary<GraphNode, Polygon> loopsByFirstPoint = new Dictionary<GraphNode, Polygon>();
        for (int i = 0; i < pLoops.Count; i++) {
            //去除重复点
            Polygon loop = pLoops[i];
            // Indexed loops skip cleanup. Scanning from the end lets RemoveAt(j) drop one of two
            // equal neighbours without shifting indices still to be checked, so A,B,B,C becomes
            // A,B,C.
            if (!loop.HasIndex() && loop.GetPoints().Count > 0) {
                for (int j = loop.GetPoints().Count - 2; j >= 0; j--) {
                    if (loop.GetPoints()[j] == loop.GetPoints()[j + 1]) {
                        //从 List<T> 移除 index 处的元素。
                        loop.GetPoints().RemoveAt(j);
                    }
                }
                // A closing point equal to the first is dropped; the loop is stored open and
                // closed by the edge added after the chain.
                if ((loop.GetPoints().Count > 1) && (loop.GetPoints()[0] == loop.GetPoints()[loop.GetPoints().Count - 1])) {
                    loop.GetPoints().RemoveAt(0);
                }
            }
            //调整圈顺序，使圈头在当前层、圈尾不在当前层
            if (!loop.HasIndex()) { if (loop.GetPoints().Count > 2) {
                    // k counts rotations. After more rotations than points, every start has been
                    // tried, so the loop is filed as unanchored but still enters the graph below
                    // in its last rotated order.
                    int k = 0;
                    // Rotates until the first point is on the layer and the last is not. For
                    // example, the Z pattern on, off, on becomes on, on, off after two rotations.
                    while (loop.GetPoints()[loop.GetPoints().Count - 1].Z == z_Level || loop.GetPoints()[0].Z != z_Level) {
                        Vector3D point = loop.GetPoints()[0];
                        loop.GetPoints().RemoveAt(0);
                        loop.GetPoints().Add(point);
                        if (++k > loop.GetPoints().Count) {
                            unanchoredLoops.Add(loop);
                            break;
                        }
                    }
                }
            }
            GraphNode item;
            //构造关系链表
            if (nodesByPoint.ContainsKey(loop.GetPoints()[0])) {
                item = nodesByPoint[loop.GetPoints()[0]];
            } else {
                item = new GraphNode();
                item.Position = loop.GetPoints()[0];
                nodesByPoint.Add(loop.GetPoints()[0], item);
                if (item.Position.Z == z_Level) {
                    rimNodes.Add(item);
                }
            }
            GraphNode previous = item;
            for (int j = 1; j < loop.GetPoints().Count; j++) {
                GraphNode node;
                if (nodesByPoint.ContainsKey(loop.GetPoints()[j])) {
                    node = nodesByPoint[loop.GetPoints()[j]];
                } else {
                    node = new GraphNode();
                    node.Position = loop.GetPoints()[j];
                    nodesByPoint.Add(loop.GetPoints()[j], node);
                    if (node.Position.Z == z_Level) {
                        rimNodes.Add(node);
                    }
                }
                // Both lists change together, so checking one side is enough to avoid a duplicate
                // edge when loops retrace the same edge.
                if (!previous.Neighbours.Contains(node)) {
                    previous.Neighbours.Add(node);
                    node.Neighbours.Add(previous);
                }
                previous = node;
            }
            // Closes the loop with an edge from the last point back to the first.
            if (!previous.Neighbours.Contains(item)) {
                previous.Neighbours.Add(item);
                item.Neighbours.Add(previous);
            }
            if (loop.GetPoints().Count > 1) {
                // Only loops whose first two points both lie on the layer are indexed; if two
                // such loops share the same first or second node, the later one is kept.
                if ((loop.GetPoints()[0].Z == z_Level) && (loop.GetPoints()[1].Z == z_Level)) {
                    loopsBySecondPoint[nodesByPoint[loop.GetPoints()[1]]] = loop;
                    loopsByFirstPoint[nodesByPoint[loop.GetPoints()[0]]] = loop;
                }
            }
        }
        // A node that is the second point of one indexed loop and the first point of another is
        // marked reflex when the XY angle from the first loop's start, through the node, to the
        // other loop's second point is at least pi. For example, loops [P, N, ...] and [N, Q, ...]
        // give the angle P-N-Q.
        foreach (GraphNode node in loopsBySecondPoint.Keys) {
            if (loopsByFirstPoint.ContainsKey(node) && (DPoint2D.AngleRadians(loopsBySecondPoint[node].GetPoints()[0].ToVector2D(), node.Position.ToVector2D(), loopsByFirstPoint[node].GetPoints()[1].ToVector2D()) >= 3.1415926535897931)) {
                node.IsReflex = true;
            }
        }
    }

    //当前层上的点
    public List<ContourGraph.GraphNode> GetRimNodes() {
        return rimNodes;
    }
    public void SetRimNodes(List<GraphNode> value) { rimNodes = value; }

    //点-节点
    public Dictionary<Vector3D, GraphNode> GetNodesByPoint() {
        return nodesByPoint;
    }
    public void SetNodesByPoint(Dictionary<Vector3D, GraphNode> value) { nodesByPoint = value; }

    //层高度
    public double GetZLevel() {
        return zLevel;
    }
    /// <summary>
    /// Null before BuildSegmentPairs has run.
    /// </summary>
    public Dictionary<GraphNode, Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>> GetSegmentPairs() {
        return segmentPairs;
    }
    /// <summary>
    /// Cuts edges from nodes whose every neighbour lies more than d below them, when the drop along
    /// the edge matches horizontal length times tan(z_Angle) within d. Passes repeat until one
    /// changes nothing, because cutting an upper edge can leave a neighbour with only lower
    /// neighbours.
    /// </summary>
    private void RemoveSlopeEdges(double z_Angle, double d) {
        double slope = Math.Tan(z_Angle);
        bool changed;
        do {
            changed = false;
            // Iterates a snapshot so nodes can leave nodesByPoint mid-pass. Reversing and then
            // walking backwards keeps the dictionary's enumeration order.
            List<GraphNode> nodes = new List<GraphNode>(this.nodesByPoint.Values);
            nodes.Reverse();
            for (int i = nodes.Count - 1; i >= 0; i--) {
                GraphNode node = nodes[i];
                bool hasNeighbourNotBelow = false;
                for (int j = node.Neighbours.Count - 1; j >= 0; j--) {
                    // Any neighbour that is higher, level, or no more than d below exempts the
                    // node.
                    if (node.Neighbours[j].Position.Z >= (node.Position.Z - d)) {
                        hasNeighbourNotBelow = true;
                        break;
                    }
                }
                if (!hasNeighbourNotBelow && 0 != node.Neighbours.Count) {
                    for (int j = node.Neighbours.Count - 1; j >= 0; j--) {
                        Vector3D position = node.Neighbours[j].Position;
                        Vector2D offset = position.ToVector2D().Minus(node.Position.ToVector2D());
                        // The expected drop is -length*slope. With z_Angle = pi/4 the slope is 1:
                        // a neighbour 2 away in XY and 2 lower gives |-2 - (-2)| = 0, so the edge
                        // is cut. One 4 away and 2 lower gives 2, so it is kept when d < 2.
                        if (Math.Abs((-offset.Length * slope) - (position.Z - node.Position.Z)) <= d) {
                            node.Neighbours[j].Neighbours.Remove(node);
                            node.Neighbours.RemoveAt(j);
                            changed = true;
                        }
                    }
                    // Only the examined node is dropped when it loses its last edge. Neighbours
                    // emptied here stay in nodesByPoint.
                    if (0 == node.Neighbours.Count)
                    {
                        if (rimNodes.Contains(node))
                        {
                            rimNodes.Remove(node);
                        }
                        nodesByPoint.Remove(node.Position);
                        nodes.RemoveAt(i);
                    }
                }
            }
        }
        while (changed);
    }
    /// <summary>
    /// For reflex rim nodes only, cuts each edge to a neighbour strictly below the layer.
    /// </summary>
    private void RemoveLowerEdgesAtReflexNodes() {
        foreach (GraphNode node in rimNodes) {
            if (!node.IsReflex) {
                continue;
            }
            for (int i = node.Neighbours.Count - 1; i >= 0; i--) {
                if (node.Neighbours[i].Position.Z < zLevel) {
                    node.Neighbours[i].Neighbours.Remove(node);
                    node.Neighbours.RemoveAt(i);
                }
            }
        }
    }
    /// <summary>
    /// Removes edgeless rim nodes from both collections; off-layer nodes are not checked.
    /// </summary>
    private void RemoveIsolatedRimNodes() {
        for (int i = this.rimNodes.Count - 1; i >= 0; i--) {
            if (0 == this.rimNodes[i].Neighbours.Count) {
                this.nodesByPoint.Remove(this.rimNodes[i].Position);
                this.rimNodes.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Cuts every edge whose two ends both lie exactly at the layer height.
    /// </summary>
    private void RemoveLevelEdges() {
        for (int i = this.rimNodes.Count - 1; i >= 0; i--) {
            for (int j = this.rimNodes[i].Neighbours.Count - 1; j >= 0; j--) {
                // Backward indexing keeps RemoveAt(j) valid while the list shrinks.
                if (this.rimNodes[i].Neighbours[j].Position.Z == this.zLevel) {
                    this.rimNodes[i].Neighbours[j].Neighbours.Remove(this.rimNodes[i]);
                    this.rimNodes[i].Neighbours.RemoveAt(j);
                }
            }
        }
    }

    /// <summary>
    /// For each pair of unanchored loops, cuts an edge between two shared, still-live positions
    /// when those positions are consecutive in both loops and the loops do not lie on one side of
    /// each other.
    /// </summary>
    private void RemoveSharedEdges(double d)
    {
        for (int i = 0; i < unanchoredLoops.Count - 1; i++) {
            Polygon loop1 = unanchoredLoops[i];
            List<Vector3D> points1 = loop1.GetPoints();
            for (int j = i + 1; j < unanchoredLoops.Count; j++) {
                Polygon loop2 = unanchoredLoops[j];
                List<Vector3D> points2 = loop2.GetPoints();
                // Shared positions are matched through Vector3D equality. A new set per pair
                // leaves points1 unchanged.
                HashSet<Vector3D> set = new HashSet<Vector3D>(points1);
                set.IntersectWith(points2);
                List<Vector3D> sharedPoints = new List<Vector3D>(set);
                for (int k = sharedPoints.Count - 1; k >= 0; k--)
                {
                    if (!nodesByPoint.ContainsKey(sharedPoints[k])) {
                        sharedPoints.RemoveAt(k);
                    }
                }
                for (int m = 0; m < sharedPoints.Count - 1; m++) {
                    Vector3D node1 = sharedPoints[m];
                    for (int n = m + 1; n < sharedPoints.Count; n++) {
                        Vector3D node2 = sharedPoints[n];
                        // IndexOf gives the first occurrence. Consecutive indices count as
                        // adjacent, and so does the wrap pair: in [A, B, C, D], A and D (0 and
                        // Count - 1) are adjacent.
                        int index1 = points1.IndexOf(node1);
                        int index2 = points1.IndexOf(node2);
                        if (((index1 == (index2 + 1)) || (index2 == (index1 + 1))) || (((index1 == 0) && (index2 == (points1.Count - 1))) || ((index2 == 0) && (index1 == (points1.Count - 1))))) {
                            index1 = points2.IndexOf(node1);
                            index2 = points2.IndexOf(node2);
                            if (index1 == (index2 + 1) || (index2 == (index1 + 1)) || (((index1 == 0) && (index2 == (points2.Count - 1))) || ((index2 == 0) && (index1 == (points2.Count - 1))))) {
                                // Each loop's points are measured from node1 along the other
                                // loop's normalized GetDirection vector. A single point more than
                                // d behind makes onSameSide false, and the second test runs only
                                // if the first passed.
                                bool onSameSide = true;
                                Vector3D normalized = loop1.GetDirection().Normalized();
                                foreach (Vector3D item in points2) {
                                    if (normalized.Dot(item - node1) < -d) {
                                        onSameSide = false;
                                        break;
                                    }
                                }
                                if (onSameSide) {
                                    normalized = loop2.GetDirection().Normalized();
                                    foreach (Vector3D item in points1) {
                                        if (normalized.Dot(item - node1) < -d) {
                                            onSameSide = false;
                                            break;
                                        }
                                    }
                                }
                                // An endpoint left without edges leaves nodesByPoint but stays in
                                // rimNodes until RemoveIsolatedRimNodes.
                                if (!onSameSide && nodesByPoint.ContainsKey(node1) && nodesByPoint.ContainsKey(node2)) {
                                    GraphNode first = nodesByPoint[node1];
                                    GraphNode second = nodesByPoint[node2];
                                    if (first.Neighbours.Contains(second)) {
                                        first.Neighbours.Remove(second);
                                    }
                                    if (second.Neighbours.Contains(first)) {
                                        second.Neighbours.Remove(first);
                                    }
                                    if (0 == first.Neighbours.Count) {
                                        nodesByPoint.Remove(first.Position);
                                    }
                                    if (0 == second.Neighbours.Count) {
                                        nodesByPoint.Remove(second.Position);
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
    /// RemoveIsolatedRimNodes runs last so rim nodes emptied by any earlier step are removed. z_Rad
    /// is the distance tolerance for both the shared-edge and slope steps.
    /// </summary>
    public void Simplify(double z_Angle, double z_Rad)
    {
        RemoveLevelEdges();
        RemoveLowerEdgesAtReflexNodes();
        RemoveSharedEdges(z_Rad);
        RemoveSlopeEdges(z_Angle, z_Rad);
        RemoveIsolatedRimNodes();
    }

    //统计端点之间的线段链
    public void BuildSegmentPairs()
    {
        // Later calls return without rebuilding.
        if (segmentPairs == null) {
            segmentPairs = new Dictionary<GraphNode, Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>>();
            List<GraphNode> endNodes = new List<GraphNode>();
            //保存端点和分叉点
            foreach (GraphNode node in nodesByPoint.Values) {
                // End nodes have 0, 1, or 3 or more neighbours. A closed loop made only of
                // two-neighbour nodes has none, so it yields no entries.
                if (node.Neighbours.Count == 2) {
                    continue;
                }
                endNodes.Add(node);
            }
            foreach (GraphNode startNode in endNodes) {
                Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>> dictionary = new Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>();
                // A start may already hold entries written when it was the far end of an earlier
                // chain.
                if (!segmentPairs.ContainsKey(startNode))
                {
                    segmentPairs.Add(startNode, dictionary);
                }
                else
                {
                    dictionary = segmentPairs[startNode];
                }
                // Iterates a copy, because splicing inner nodes below rewrites startNode's
                // neighbour list. Only the ends stored before this loop were stored from the
                // other end; a chain traced below may end at a neighbour also reached directly.
                HashSet<GraphNode> storedFromOtherEnd = new HashSet<GraphNode>(dictionary.Keys);
                foreach (GraphNode neighbour in new List<GraphNode>(startNode.Neighbours))
                {
                    if (storedFromOtherEnd.Contains(neighbour))
                    {
                        continue;
                    }
                    // Neighbours spliced out by an earlier trace are no longer in nodesByPoint and
                    // are skipped.
                    if (nodesByPoint.ContainsKey(neighbour.Position))
                    {
                        //相邻节点为端点
                        if (neighbour.Neighbours.Count != 2)
                        {
                            // A direct edge between two end nodes becomes a one-segment chain,
                            // stored forward under start then neighbour and reversed under the
                            // swapped keys.
                            List<DSegment2D> segments = new List<DSegment2D>();
                            segments.Add(new DLine3D(startNode.Position, neighbour.Position));
                            IList<DSegment2D> reversedSegments = DSegment2D.Duplicate(segments);
                            DSegment2D.Swap(reversedSegments);
                            if (!dictionary.ContainsKey(neighbour))
                            {
                                dictionary.Add(neighbour, new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>());
                            }
                            dictionary[neighbour].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(segments, reversedSegments));
                            if (!segmentPairs.ContainsKey(neighbour))
                            {
                                segmentPairs.Add(neighbour, new Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>());
                            }
                            if (!segmentPairs[neighbour].ContainsKey(startNode))
                            {
                                segmentPairs[neighbour].Add(startNode, new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>());
                            }
                            segmentPairs[neighbour][startNode].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(reversedSegments, segments));
                        }
                        //沿中间节点追踪到下一个端点
                        else {
                            List<Vector3D> memberNodes = new List<Vector3D>();
                            memberNodes.Add(startNode.Position);
                            GraphNode current = neighbour;
                            GraphNode previous = startNode;
                            List<GraphNode> innerNodes = new List<GraphNode>();
                            // Walks away from previous until reaching a node without exactly two
                            // neighbours. For S-A-B-E, with A and B of degree 2, memberNodes is S,
                            // A, B, E and the segments are S-A, A-B, B-E.
                            do
                            {
                                innerNodes.Add(current);
                                memberNodes.Add(current.Position);
                                GraphNode next = (current.Neighbours[0] == previous) ? current.Neighbours[1] : current.Neighbours[0];
                                previous = current;
                                current = next;
                            }
                            while (current.Neighbours.Count == 2);
                            memberNodes.Add(current.Position);
                            List<DSegment2D> segments = new List<DSegment2D>();
                            for (int k = 1; k < memberNodes.Count; k++)
                            {
                                segments.Add(new DLine3D(memberNodes[k - 1], memberNodes[k]));
                            }
                            IList<DSegment2D> reversedSegments = DSegment2D.Duplicate(segments);
                            DSegment2D.Swap(reversedSegments);
                            if (!dictionary.ContainsKey(current))
                            {
                                dictionary.Add(current, new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>());
                            }
                            dictionary[current].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(segments, reversedSegments));
                            // A chain that returns to its own start is stored only once.
                            if (startNode != current)
                            {
                                if (!segmentPairs.ContainsKey(current))
                                {
                                    segmentPairs.Add(current, new Dictionary<GraphNode, IList<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>>());
                                }
                                if (!segmentPairs[current].ContainsKey(startNode))
                                {
                                    segmentPairs[current].Add(startNode, new List<KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>>());
                                }
                                segmentPairs[current][startNode].Add(new KeyValuePair<IList<DSegment2D>, IList<DSegment2D>>(reversedSegments, segments));
                            }
                            // Each inner node's two neighbours are linked directly and the node is
                            // dropped. Done in chain order, this leaves S and E joined by one
                            // edge, which storedFromOtherEnd skips when E is processed later.
                            foreach (GraphNode innerNode in innerNodes)
                            {
                                GraphNode first = innerNode.Neighbours[0];
                                GraphNode second = innerNode.Neighbours[1];
                                first.Neighbours.Remove(innerNode);
                                first.Neighbours.Add(second);
                                second.Neighbours.Remove(innerNode);
                                second.Neighbours.Add(first);
                                this.nodesByPoint.Remove(innerNode.Position);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Vertex for one distinct position; IsReflex is set only by the ContourGraph constructor.
    /// </summary>
    public sealed class GraphNode {
        public Vector3D Position;
        internal bool IsReflex;
        public List<GraphNode> Neighbours = new List<GraphNode>();
        public GraphNode() {
        }
        public override string ToString() {
            return Position.ToString();
        }
    }
}
/// <summary>
/// Maps requested resource names to assemblies that are loaded on first use.
/// </summary>
internal static class AssemblyResolver {
    private static readonly System.Reflection.Assembly ownAssembly;
    private static volatile Dictionary<string, LazyAssembly> assembliesByResource;
    static AssemblyResolver() {
        ownAssembly = typeof(AssemblyResolver).Assembly;
    }
    /// <summary>
    /// Each call adds the handler again.
    /// </summary>
    internal static void Register() {
        AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
    }
    private static System.Reflection.Assembly OnResourceResolve(object sender, ResolveEventArgs e) {
        EnsureMap();
        LazyAssembly value;
        // Unknown names return null so other handlers can answer. Known names are served only when
        // this assembly's code is on the call stack.
        if (!assembliesByResource.TryGetValue(e.Name, out value)) {
            return null;
        }
        if (!IsRequestedByOwnAssembly()) {
            return null;
        }
        return value.GetAssembly();
    }
    /// <summary>
    /// Double-checked locking on ownAssembly. The volatile field is published in one assignment, so
    /// readers never see a half-filled map.
    /// </summary>
    private static void EnsureMap() {
        string s;
        if (assembliesByResource == null) {
            System.Reflection.Assembly lockObject = AssemblyResolver.ownAssembly;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if (assembliesByResource == null) {
                    s = StringLookup.fl(1654180561);
                    // Entries are split on ':' and each entry on '|'. The first part is the name
                    // given to Assembly.Load; each later part is a resource name mapped to that
                    // shared LazyAssembly. A resource name listed twice makes Add throw.
                    string[] entries = s.Split(':');
                    int count = entries.Length;
                    // Lookups are ordinal and case-sensitive.
                    Dictionary<string, LazyAssembly> dictionary = new Dictionary<string, LazyAssembly>(29, StringComparer.Ordinal);
                    for (int i = 0; i < count; i++) {
                        string[] parts = entries[i].Split('|');
                        LazyAssembly lazyAssembly = new LazyAssembly(parts[0]);
                        int partCount = parts.Length;
                        int j = 1;
                        string resourceName;
                        while (j != partCount)
                        {
                            resourceName = parts[j];
                            dictionary.Add(resourceName, lazyAssembly);
                            j++;
                        }
                    }
                    assembliesByResource = dictionary;
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(lockObject);
            }
        }
    }
    /// <summary>
    /// Frames 0 and 1 are this method and OnResourceResolve, so the scan starts at 2. Any exception
    /// counts as a yes.
    /// </summary>
    private static bool IsRequestedByOwnAssembly() {
        try {
            System.Diagnostics.StackFrame[] frames = new System.Diagnostics.StackTrace().GetFrames();
            for (int i = 2; i < frames.Length; i++) {
                System.Diagnostics.StackFrame stackFrame = frames[i];
                if (stackFrame.GetMethod().Module.Assembly == AssemblyResolver.ownAssembly) {
                    return true;
                }
            }
            return false;
        } catch {
            return true;
        }
    }
    /// <summary>
    /// Loads its assembly at most once under a lock on itself. If Assembly.Load throws, nothing is
    /// cached and the next request retries.
    /// </summary>
    private sealed class LazyAssembly {
        private readonly string fileName;
        private volatile System.Reflection.Assembly loaded;
        internal LazyAssembly(string fileName) {
            this.fileName = fileName;
        }
        internal System.Reflection.Assembly GetAssembly() {
            if (loaded == null) {
                LazyAssembly lockObject = this;
                System.Threading.Monitor.Enter(lockObject);
                try {
                    if (loaded == null) {
                        loaded = System.Reflection.Assembly.Load(fileName);
                    }
                } finally {
                    System.Threading.Monitor.Exit(lockObject);
                }
            }
            return loaded;
        }
    }
}
