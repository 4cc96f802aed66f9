/*
 * Slices polygons against a horizontal plane at height level on Z and rebuilds outlines from what
 * is left. ClipPolygons keeps the parts above level and replaces each run below it with points
 * where edges cross level. It then merges off-level vertices that lie within a small distance of
 * each other and drops polygons left with two or fewer vertices. Next, CollectLevelSegments
 * gathers the edges lying on the level into graphs, TraceLoops turns each graph into closed loops,
 * and BuildHierarchy nests those loops. BuildRings does the mirror cut, keeping the parts at or
 * below level, then cuts each polygon into pieces between on-level vertices and groups pieces that
 * share vertices. Both entry points change the caller's list and polygons in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtGeometry;

internal sealed partial class Polygon
{
    /// <summary>
    /// Returns through hierarchy each outer loop on the level paired with its direct children. The
    /// list and its polygons are edited in place by clipping, vertex merging and pruning before the
    /// loops are traced. baseLevel marks a second height whose vertices, like those on level, are
    /// never merged. tolerance sets the merge radius.
    /// </summary>
    public static void ClipPolygons(IList<Polygon> polygons, double baseLevel, double level, double tolerance,
        out IList<Pair<Polygon, IList<Polygon>>> hierarchy)
    {
        // Walks the list backwards so that RemoveAt(i) shifts only entries that have already been
        // handled.
        for (Int32 i = polygons.Count - 1; i >= 0; i--)
        {
            Polygon polygon = polygons[i];
            // Stops at the first polygon that HasIndex and leaves hierarchy null. Because the walk
            // runs backwards, polygons later in the list have already been clipped by then.
            if (polygon.HasIndex())
            {
                hierarchy = null;
                return;
            }
            if (polygon.vertices.Count < 2)
            {
                polygons.RemoveAt(i);
            }
            else
            {
                // Stays true unless some vertex lies strictly above level. Vertices exactly on
                // level do not clear it, so a polygon that only touches the plane is removed too.
                Boolean belowOnly = true;
                // Vertices are also walked backwards. Each removal or insertion happens at index
                // j, so the indices below j that are still to be visited do not move.
                for (Int32 j = polygon.vertices.Count - 1; j >= 0; j--)
                {
                    Vector3D vertex = polygon.vertices[j];
                    if (vertex.Z > level)
                    {
                        belowOnly = false;
                    }
                    else if (vertex.Z != level)
                    {
                        // Reached only for a vertex strictly below level. Its neighbours are found
                        // cyclically, so the last vertex's next is index 0 and the first vertex's
                        // previous is the last one.
                        Int32 nextIndex = j + 1;
                        if (nextIndex == polygon.vertices.Count)
                        {
                            nextIndex = 0;
                        }
                        Vector3D next = polygon.vertices[nextIndex];
                        Int32 previousIndex = j - 1;
                        if (previousIndex < 0)
                        {
                            previousIndex = polygon.vertices.Count - 1;
                        }
                        Vector3D previous = polygon.vertices[previousIndex];
                        // With neither neighbour above level, no edge of this vertex crosses the
                        // plane and the vertex is simply dropped.
                        if (next.Z <= level && previous.Z <= level)
                        {
                            polygon.vertices.RemoveAt(j);
                        }
                        else
                        {
                            // The vertex is removed, and each edge that runs up to a neighbour
                            // above level is replaced by its crossing point. One vertex can
                            // therefore become zero, one or two vertices.
                            polygon.vertices.RemoveAt(j);
                            if (next.Z > level)
                            {
                                // ratio is the weight of the lower vertex at which Z interpolates
                                // to level. Example: vertex.Z = 0, next.Z = 10, level = 5 gives
                                // ratio = (5 - 10) / (0 - 10) = 0.5, so the crossing is the
                                // midpoint. The point is built with level as its Z, which lets the
                                // later exact comparisons against level find it.
                                Double ratio = (level - next.Z) / (vertex.Z - next.Z);
                                Double complement = 1.0 - ratio;
                                Vector3D crossing = new Vector3D(ratio * vertex.X + complement * next.X, ratio * vertex.Y + complement * next.Y, level);
                                polygon.vertices.Insert(j, crossing);
                            }
                            // This crossing is also inserted at j, ahead of the one toward next.
                            // That keeps the order previous, crossing, crossing, next.
                            if (previous.Z > level)
                            {
                                Double ratio = (level - previous.Z) / (vertex.Z - previous.Z);
                                Double complement = 1.0 - ratio;
                                Vector3D crossing = new Vector3D(ratio * vertex.X + complement * previous.X, ratio * vertex.Y + complement * previous.Y, level);
                                polygon.vertices.Insert(j, crossing);
                            }
                        }
                    }
                }
                if (belowOnly)
                {
                    polygons.RemoveAt(i);
                }
            }
        }
        // Maps each distinct vertex to the polygons that contain it, with each polygon listed once
        // per vertex. The merge pass and ResolveFork read this map.
        Dictionary<Vector3D, List<Polygon>> vertexOwners = new Dictionary<Vector3D, List<Polygon>>();
        foreach (Polygon polygon in polygons)
        {
            foreach (Vector3D vertex in polygon.vertices)
            {
                if (!vertexOwners.ContainsKey(vertex))
                {
                    vertexOwners.Add(vertex, new List<Polygon>());
                }
                if (!vertexOwners[vertex].Contains(polygon))
                {
                    vertexOwners[vertex].Add(polygon);
                }
            }
        }
        // Repeats until a full scan finds no cluster of two or more nearby vertices. Each
        // successful merge restarts the scan because it edits vertexOwners, whose keys are being
        // enumerated.
        Boolean merged;
        do
        {
            merged = false;
            foreach (Vector3D seed in vertexOwners.Keys)
            {
                // Vertices on baseLevel or on level are never used as seeds or joined to clusters,
                // so those two planes keep their exact heights.
                if (seed.Z != baseLevel && seed.Z != level)
                {
                    HashSet<Vector3D> cluster = new HashSet<Vector3D>();
                    cluster.Add(seed);
                    Boolean grown;
                    // Grows the cluster transitively. Any vertex close to any member joins, so a
                    // chain of points each within range of the next collapses into one, even when
                    // its ends lie far apart.
                    do
                    {
                        grown = false;
                        foreach (Vector3D candidate in vertexOwners.Keys)
                        {
                            if (candidate.Z != baseLevel && candidate.Z != level && !cluster.Contains(candidate))
                            {
                                foreach (Vector3D member in cluster)
                                {
                                    // The merge radius is a tenth of tolerance. For example,
                                    // tolerance 0.5 joins points less than 0.05 apart.
                                    if ((member - candidate).Length < tolerance / 10.0)
                                    {
                                        cluster.Add(candidate);
                                        grown = true;
                                        break;
                                    }
                                }
                            }
                        }
                    } while (grown);
                    if (cluster.Count > 1)
                    {
                        // The merged position is the plain average of the cluster members, so a
                        // cluster of (0,0,1) and (0.02,0,1) becomes (0.01,0,1).
                        Vector3D centre = Vector3D.Zero;
                        foreach (Vector3D member in cluster)
                        {
                            centre += member;
                        }
                        centre /= cluster.Count;
                        List<Polygon> touched = new List<Polygon>();
                        foreach (Vector3D member in cluster)
                        {
                            foreach (Polygon owner in vertexOwners[member])
                            {
                                if (!touched.Contains(owner))
                                {
                                    touched.Add(owner);
                                }
                                // Every occurrence of the member in each owning polygon is
                                // overwritten with the centre.
                                for (Int32 k = owner.vertices.Count - 1; k >= 0; k--)
                                {
                                    if (owner.vertices[k] == member)
                                    {
                                        owner.vertices[k] = centre;
                                    }
                                }
                                // Collapses neighbours that became equal after the overwrite.
                                // Example: [A, C, C, B] becomes [A, C, B].
                                for (Int32 l = owner.vertices.Count - 2; l >= 0; l--)
                                {
                                    if (owner.vertices[l] == owner.vertices[l + 1])
                                    {
                                        owner.vertices.RemoveAt(l);
                                    }
                                }
                                // Handles the wrap-around case, where the last vertex now equals
                                // the first, by dropping the first.
                                if (owner.vertices.Count > 1 && owner.vertices[owner.vertices.Count - 1] == owner.vertices[0])
                                {
                                    owner.vertices.RemoveAt(0);
                                }
                            }
                            // The member's key is removed, but the centre is not added as a key.
                            // Later lookups of the centre in vertexOwners therefore find nothing.
                            vertexOwners.Remove(member);
                        }
                        merged = true;
                        // Leaves the foreach at once, because vertexOwners has just been changed
                        // under it.
                        break;
                    }
                }
            }
        } while (merged);
        // Removes polygons of two or fewer vertices and also takes them out of vertexOwners,
        // deleting keys whose owner list becomes empty. This keeps the owner counts that
        // ResolveFork relies on consistent.
        for (Int32 j = polygons.Count - 1; j >= 0; j--)
        {
            Polygon polygon = polygons[j];
            if (polygon.vertices.Count <= 2)
            {
                foreach (Vector3D vertex in polygon.vertices)
                {
                    if (vertexOwners.ContainsKey(vertex))
                    {
                        if (vertexOwners[vertex].Contains(polygon))
                        {
                            vertexOwners[vertex].Remove(polygon);
                        }
                        if (vertexOwners[vertex].Count == 0)
                        {
                            vertexOwners.Remove(vertex);
                        }
                    }
                }
                polygons.RemoveAt(j);
            }
        }
        // Builds closed loops from the edges on level and nests them. Each loop gets its own Axis
        // and BasisY.
        List<Polygon> loops = CollectLevelSegments(polygons, level, vertexOwners);
        hierarchy = BuildHierarchy(loops);
    }

    /// <summary>
    /// Returns groups of polygon pieces that lie at or below level and touch one another. If any
    /// polygon HasIndex, it returns an empty list before anything is changed. The order of the
    /// three calls matters. Clipping first makes sure crossing points exist at exactly level, and
    /// SplitAtLevel relies on those points to cut the polygons.
    /// </summary>
    public static IList<IList<Polygon>> BuildRings(IList<Polygon> polygons, Double level)
    {
        for (Int32 i = polygons.Count - 1; i >= 0; i--)
        {
            if (polygons[i].HasIndex())
            {
                return new List<IList<Polygon>>();
            }
        }
        ClipBelowLevel(polygons, level);
        SplitAtLevel(polygons, level);
        return GroupIntoRings(polygons);
    }

    /// <summary>
    /// Partitions the polygons so that two polygons land in the same group when they share at least
    /// two vertices, directly or through other members. Polygons are handled in list order, and
    /// each is compared only with polygons handled before it. The order inside a returned group
    /// follows HashSet enumeration, not adjacency.
    /// </summary>
    private static IList<IList<Polygon>> GroupIntoRings(IList<Polygon> polygons)
    {
        List<HashSet<Polygon>> groups = new List<HashSet<Polygon>>();
        // groupVertices[i] is the union of all vertices in groups[i]. It serves as a cheap
        // pre-check before the slower owner-by-owner test.
        List<HashSet<Vector3D>> groupVertices = new List<HashSet<Vector3D>>();
        // Filled only after a polygon is placed, so it never lists the polygon being tested and no
        // polygon matches itself.
        Dictionary<Vector3D, List<Polygon>> vertexOwners = new Dictionary<Vector3D, List<Polygon>>();
        List<Polygon> pending = new List<Polygon>(polygons);
        while (pending.Count > 0)
        {
            Int32 joinedGroup = -1;
            Polygon polygon = pending[0];
            pending.RemoveAt(0);
            // Groups are scanned from the highest index down. Any group joined earlier therefore
            // has a larger index than i, and removing it after a merge leaves index i valid.
            for (Int32 i = groups.Count - 1; i >= 0; i--)
            {
                Int32 shared = 0;
                foreach (Vector3D vertex in polygon.vertices)
                {
                    if (groupVertices[i].Contains(vertex))
                    {
                        shared++;
                        if (shared == 2)
                        {
                            break;
                        }
                    }
                }
                // Two shared vertices with the group as a whole is required but not enough. The
                // loop below also needs one single member that shares two vertices with the
                // polygon.
                if (shared == 2)
                {
                    HashSet<Polygon> checkedOwners = new HashSet<Polygon>();
                    Boolean joined = false;
                    foreach (Vector3D vertex in polygon.vertices)
                    {
                        if (vertexOwners.ContainsKey(vertex))
                        {
                            foreach (Polygon owner in vertexOwners[vertex])
                            {
                                if (!checkedOwners.Contains(owner))
                                {
                                    checkedOwners.Add(owner);
                                    if (groups[i].Contains(owner))
                                    {
                                        // Counts vertices of the polygon that also occur in this
                                        // owner, stopping at two. The two need not be adjacent in
                                        // either polygon.
                                        Int32 common = 0;
                                        foreach (Vector3D point in polygon.vertices)
                                        {
                                            if (owner.vertices.Contains(point))
                                            {
                                                common++;
                                                if (common == 2)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        if (common >= 2)
                                        {
                                            // The first match adds the polygon to group i. A later
                                            // match in another group folds the earlier group into
                                            // group i, which bridges the two groups through this
                                            // polygon.
                                            if (joinedGroup == -1)
                                            {
                                                joinedGroup = i;
                                                groups[i].Add(polygon);
                                                groupVertices[i].UnionWith(polygon.vertices);
                                            }
                                            else
                                            {
                                                foreach (Polygon member in groups[joinedGroup])
                                                {
                                                    groups[i].Add(member);
                                                }
                                                groups.RemoveAt(joinedGroup);
                                                groupVertices[i].UnionWith(groupVertices[joinedGroup]);
                                                groupVertices.RemoveAt(joinedGroup);
                                                joinedGroup = i;
                                            }
                                            joined = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        if (joined)
                        {
                            break;
                        }
                    }
                }
            }
            // A polygon that matches no group starts a group of its own.
            if (joinedGroup == -1)
            {
                groups.Add(new HashSet<Polygon>(new Polygon[] { polygon }));
                groupVertices.Add(new HashSet<Vector3D>(polygon.vertices));
            }
            foreach (Vector3D vertex in polygon.vertices)
            {
                if (!vertexOwners.ContainsKey(vertex))
                {
                    vertexOwners.Add(vertex, new List<Polygon>());
                }
                vertexOwners[vertex].Add(polygon);
            }
        }
        IList<IList<Polygon>> rings = new List<IList<Polygon>>();
        foreach (HashSet<Polygon> group in groups)
        {
            rings.Add(new List<Polygon>(group));
        }
        return rings;
    }

    /// <summary>
    /// Cuts each polygon into pieces that each run from one on-level vertex to the next one. The
    /// walk is backwards over the list, and polygons that end up with two or fewer vertices are
    /// removed.
    /// </summary>
    private static void SplitAtLevel(IList<Polygon> polygons, Double level)
    {
        for (Int32 i = polygons.Count - 1; i >= 0; i--)
        {
            Polygon polygon = polygons[i];
            // Runs of on-level vertices are trimmed to at most two first. The splitting loop below
            // treats an adjacent pair as one edge lying on the level.
            RemoveDegenerateRuns(polygon, level);
            if (polygon.vertices.Count > 2)
            {
                // Each pass takes one piece out and removes its two on-level endpoints from the
                // source polygon, so the count falls by two. Example: [L0, A, L1, B, L2, C, L3]
                // gives the piece [L0, A, L1] and leaves [B, L2, C, L3], which has two on-level
                // vertices, so the loop ends.
                while (CountOnLevel(polygon, level) > 2)
                {
                    Int32 j;
                    for (j = 0; j < polygon.vertices.Count && polygon.vertices[j].Z != level; j++)
                    {
                    }
                    // If the first on-level vertex is followed by another, the piece starts at the
                    // second one, so the edge lying on the level stays out of the piece.
                    if (polygon.vertices[j + 1].Z == level)
                    {
                        j++;
                    }
                    Int32 k;
                    // This search needs another on-level vertex after j. More than two exist, so
                    // one is found.
                    for (k = j + 1; polygon.vertices[k].Z != level; k++)
                    {
                    }
                    Polygon piece = new Polygon();
                    piece.vertices.AddRange(polygon.vertices.GetRange(j, k - j + 1));
                    piece.Axis = polygon.Axis;
                    piece.IsReversed = polygon.IsReversed;
                    piece.BasisY = polygon.BasisY;
                    // The piece goes right after the current entry, at an index the backward walk
                    // has already passed. Pieces are therefore never split or pruned again in this
                    // call.
                    polygons.Insert(i + 1, piece);
                    polygon.vertices.RemoveRange(j, k - j + 1);
                }
            }
            else
            {
                polygons.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Uses exact equality, which matches crossing points because they were built with level as
    /// their Z.
    /// </summary>
    private static Int32 CountOnLevel(Polygon polygon, Double level)
    {
        Int32 count = 0;
        foreach (Vector3D vertex in polygon.vertices)
        {
            if (vertex.Z != level)
            {
                continue;
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// Keeps at most two consecutive on-level vertices in a row. On reaching a third, it removes
    /// the middle one, which keeps the first and newest ends. Example: [L1, L2, L3, A] becomes [L1,
    /// L3, A].
    /// </summary>
    private static void RemoveDegenerateRuns(Polygon polygon, Double level)
    {
        Int32 run = 0;
        for (Int32 j = 0; j < polygon.vertices.Count; j++)
        {
            Vector3D vertex = polygon.vertices[j];
            if (vertex.Z == level)
            {
                run++;
                if (run >= 3)
                {
                    run--;
                    polygon.vertices.RemoveAt(j - 1);
                    j--;
                }
            }
            else
            {
                run = 0;
            }
        }
        // A run still open at the end of the list may continue at its start, so counting carries
        // on from index 0.
        if (run > 0)
        {
            for (Int32 j = 0; j < polygon.vertices.Count; j++)
            {
                if (polygon.vertices[j].Z != level)
                {
                    break;
                }
                run++;
                if (run >= 3)
                {
                    run--;
                    // At index 0 the middle of the wrapped run is the last vertex. Example: [L1,
                    // A, L2, L3] ends the first pass with run = 2, then L1 raises it to 3 and L3
                    // is removed, giving [L1, A, L2].
                    if (j == 0)
                    {
                        polygon.vertices.RemoveAt(polygon.vertices.Count - 1);
                    }
                    else
                    {
                        polygon.vertices.RemoveAt(j - 1);
                        j--;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirror of the clipping in ClipPolygons. Vertices strictly above level are replaced by
    /// crossings on edges that run to neighbours below level. Polygons with no vertex below level,
    /// or with fewer than two vertices, are removed. It throws if any polygon HasIndex.
    /// </summary>
    private static void ClipBelowLevel(IList<Polygon> polygons, Double level)
    {
        for (Int32 i = polygons.Count - 1; i >= 0; i--)
        {
            Polygon polygon = polygons[i];
            if (polygon.HasIndex())
            {
                throw new InvalidOperationException();
            }
            if (polygon.vertices.Count < 2)
            {
                polygons.RemoveAt(i);
            }
            else
            {
                Boolean aboveOnly = true;
                for (Int32 k = polygon.vertices.Count - 1; k >= 0; k--)
                {
                    Vector3D vertex = polygon.vertices[k];
                    if (vertex.Z < level)
                    {
                        aboveOnly = false;
                    }
                    else if (vertex.Z != level)
                    {
                        Int32 nextIndex = k + 1;
                        if (nextIndex == polygon.vertices.Count)
                        {
                            nextIndex = 0;
                        }
                        Vector3D next = polygon.vertices[nextIndex];
                        Int32 previousIndex = k - 1;
                        if (previousIndex < 0)
                        {
                            previousIndex = polygon.vertices.Count - 1;
                        }
                        Vector3D previous = polygon.vertices[previousIndex];
                        // Neither edge of this vertex reaches below level, so nothing crosses and
                        // the vertex is only dropped.
                        if (next.Z >= level && previous.Z >= level)
                        {
                            polygon.vertices.RemoveAt(k);
                        }
                        else
                        {
                            polygon.vertices.RemoveAt(k);
                            if (next.Z < level)
                            {
                                // The same interpolation as in ClipPolygons with the roles
                                // flipped. Example: vertex.Z = 10, next.Z = 0, level = 5 gives
                                // ratio = 0.5.
                                Double ratio = (level - next.Z) / (vertex.Z - next.Z);
                                Double complement = 1.0 - ratio;
                                Vector3D crossing = new Vector3D(ratio * vertex.X + complement * next.X, ratio * vertex.Y + complement * next.Y, level);
                                polygon.vertices.Insert(k, crossing);
                            }
                            if (previous.Z < level)
                            {
                                Double ratio = (level - previous.Z) / (vertex.Z - previous.Z);
                                Double complement = 1.0 - ratio;
                                Vector3D crossing = new Vector3D(ratio * vertex.X + complement * previous.X, ratio * vertex.Y + complement * previous.Y, level);
                                polygon.vertices.Insert(k, crossing);
                            }
                        }
                    }
                }
                if (aboveOnly)
                {
                    polygons.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Splits all on-level vertices into connected groups, where two vertices connect if they are
    /// adjacent in some polygon. Each group becomes an undirected graph, and TraceLoops turns each
    /// graph into closed loops that are returned as new polygons.
    /// </summary>
    private static List<Polygon> CollectLevelSegments(IList<Polygon> polygons, Double level, Dictionary<Vector3D, List<Polygon>> vertexOwners)
    {
        // Maps each on-level vertex to the polygons holding it. A polygon is listed once for each
        // time it contains the vertex.
        Dictionary<Vector3D, List<Polygon>> levelOwners = new Dictionary<Vector3D, List<Polygon>>();
        for (Int32 j = polygons.Count - 1; j >= 0; j--)
        {
            for (Int32 k = 0; k < polygons[j].vertices.Count; k++)
            {
                Vector3D vertex = polygons[j].vertices[k];
                if (vertex.Z == level)
                {
                    if (!levelOwners.ContainsKey(vertex))
                    {
                        levelOwners.Add(vertex, new List<Polygon>());
                    }
                    levelOwners[vertex].Add(polygons[j]);
                }
            }
        }
        List<Polygon> loops = new List<Polygon>();
        // Each pass takes an arbitrary remaining vertex as the seed and explores its group
        // breadth-first. The group's vertices are then removed from levelOwners, so the outer loop
        // ends once every on-level vertex has been placed in a graph.
        while (levelOwners.Count > 0)
        {
            Dictionary<Vector3D, ContourGraph.GraphNode> graph = new Dictionary<Vector3D, ContourGraph.GraphNode>();
            List<Vector3D> visited = new List<Vector3D>();
            List<Vector3D> frontier = new List<Vector3D>();
            foreach (Vector3D seed in levelOwners.Keys)
            {
                frontier.Add(seed);
                visited.Add(seed);
                graph.Add(seed, new ContourGraph.GraphNode());
                graph[seed].Point = seed;
                break;
            }
            while (frontier.Count > 0)
            {
                List<Vector3D> nextFrontier = new List<Vector3D>();
                foreach (Vector3D current in frontier)
                {
                    foreach (Polygon owner in levelOwners[current])
                    {
                        // IndexOf finds the first occurrence. The previous and next vertices are
                        // then taken cyclically around that position.
                        Int32 i = owner.vertices.IndexOf(current);
                        Int32 l = i - 1;
                        if (l < 0)
                        {
                            l = owner.vertices.Count - 1;
                        }
                        Vector3D previous = owner.vertices[l];
                        // Only edges whose both ends lie on level become graph edges. The
                        // neighbour is queued once, thanks to visited, but it is linked even when
                        // it was seen before.
                        if (previous.Z == level)
                        {
                            if (!visited.Contains(owner.vertices[l]))
                            {
                                visited.Add(owner.vertices[l]);
                                nextFrontier.Add(owner.vertices[l]);
                            }
                            ContourGraph.GraphNode currentNode = graph[current];
                            Boolean linked = false;
                            foreach (ContourGraph.GraphNode neighbour in currentNode.Neighbors)
                            {
                                if (neighbour.Point == owner.vertices[l])
                                {
                                    linked = true;
                                    break;
                                }
                            }
                            // The Neighbors check keeps two polygons that share the same on-level
                            // edge from adding that edge twice.
                            if (!linked)
                            {
                                if (!graph.ContainsKey(owner.vertices[l]))
                                {
                                    graph.Add(owner.vertices[l], new ContourGraph.GraphNode());
                                    graph[owner.vertices[l]].Point = owner.vertices[l];
                                }
                                graph[owner.vertices[l]].Neighbors.Add(graph[current]);
                                graph[current].Neighbors.Add(graph[owner.vertices[l]]);
                            }
                        }
                        Int32 k = i + 1;
                        if (k == owner.vertices.Count)
                        {
                            k = 0;
                        }
                        if (owner.vertices[k].Z == level)
                        {
                            if (!visited.Contains(owner.vertices[k]))
                            {
                                visited.Add(owner.vertices[k]);
                                nextFrontier.Add(owner.vertices[k]);
                            }
                            ContourGraph.GraphNode currentNode = graph[current];
                            Boolean linked = false;
                            foreach (ContourGraph.GraphNode neighbour in currentNode.Neighbors)
                            {
                                if (neighbour.Point == owner.vertices[k])
                                {
                                    linked = true;
                                    break;
                                }
                            }
                            if (!linked)
                            {
                                if (!graph.ContainsKey(owner.vertices[k]))
                                {
                                    graph.Add(owner.vertices[k], new ContourGraph.GraphNode());
                                    graph[owner.vertices[k]].Point = owner.vertices[k];
                                }
                                graph[owner.vertices[k]].Neighbors.Add(graph[current]);
                                graph[current].Neighbors.Add(graph[owner.vertices[k]]);
                            }
                        }
                    }
                }
                frontier = nextFrontier;
            }
            List<List<Vector3D>> loopPoints = new List<List<Vector3D>>();
            foreach (Vector3D position in graph.Keys)
            {
                if (levelOwners.ContainsKey(position))
                {
                    levelOwners.Remove(position);
                }
            }
            // TraceLoops edits the graph and reads vertexOwners to decide forks. The Axis and
            // BasisY values on the new loops are fixed and do not come from the source polygons.
            loopPoints.AddRange(TraceLoops(graph, vertexOwners));
            foreach (List<Vector3D> points in loopPoints)
            {
                Polygon loop = new Polygon();
                loop.Axis = Vector3D.I;
                loop.BasisY = Vector3D.K;
                loop.vertices.AddRange(points);
                loops.Add(loop);
            }
        }
        return loops;
    }

    /// <summary>
    /// Nests the polygons by the comparison ClassifyPosition gives and returns each top-level
    /// polygon with its direct children. Deeper descendants are not put into the result.
    /// </summary>
    public static IList<Pair<Polygon, IList<Polygon>>> BuildHierarchy(IList<Polygon> polygons)
    {
        // The comparer is a static field that is created on first use and then reused by later
        // calls.
        if (HierarchyComparer == null)
        {
            HierarchyComparer = new System.Comparison<Polygon>(ClassifyPosition);
        }
        CaldaRen.Tree<Polygon> tree = CaldaRen.Tree<Polygon>.HierarchySort(polygons, HierarchyComparer);
        tree.EnumerationTransversalType = CaldaRen.TreeTransversalType.RootLast;
        tree.Flatten(2);
        List<Pair<Polygon, IList<Polygon>>> result = new List<Pair<Polygon, IList<Polygon>>>();
        foreach (CaldaRen.Tree<Polygon>.Node root in tree.RootSiblings)
        {
            Pair<Polygon, IList<Polygon>> entry = new Pair<Polygon, IList<Polygon>>();
            entry.Value1 = root.Value;
            entry.Value2 = new List<Polygon>();
            foreach (CaldaRen.Tree<Polygon>.Node child in root.Children)
            {
                entry.Value2.Add(child.Value);
            }
            result.Add(entry);
        }
        return result;
    }

    /// <summary>
    /// Reduces the graph until every node has exactly two neighbours, then pulls closed loops out
    /// of it one at a time. The graph is consumed. Nodes are removed as their edges are used, and
    /// the method returns when none are left.
    /// </summary>
    private static List<List<Vector3D>> TraceLoops(Dictionary<Vector3D, ContourGraph.GraphNode> nodes, Dictionary<Vector3D, List<Polygon>> vertexOwners)
    {
        // Self-links are removed first, so a node is never counted as its own neighbour.
        foreach (ContourGraph.GraphNode node in nodes.Values)
        {
            for (Int32 j = node.Neighbors.Count - 1; j >= 0; j--)
            {
                if (node.Neighbors[j] == node)
                {
                    node.Neighbors.RemoveAt(j);
                }
            }
        }
        // Repeats sweeps until one changes nothing. Removing a dead end can turn its neighbour
        // into a new dead end, so chains shrink one node per sweep.
        while (true)
        {
            Boolean changed = false;
            // The sweep goes over a copy because nodes are added and removed during it.
            foreach (KeyValuePair<Vector3D, ContourGraph.GraphNode> entry in new List<KeyValuePair<Vector3D, ContourGraph.GraphNode>>(nodes))
            {
                if (entry.Value.Neighbors.Count == 2)
                {
                    continue;
                }
                changed = true;
                if (entry.Value.Neighbors.Count == 0)
                {
                    nodes.Remove(entry.Key);
                    continue;
                }
                // A node with one neighbour is a dead end. Both directions of its edge are cut and
                // the node is deleted.
                if (entry.Value.Neighbors.Count == 1)
                {
                    Int32 backIndex = entry.Value.Neighbors[0].Neighbors.IndexOf(entry.Value);
                    if (backIndex != -1)
                    {
                        entry.Value.Neighbors[0].Neighbors.RemoveAt(backIndex);
                    }
                    entry.Value.Neighbors.Clear();
                    nodes.Remove(entry.Key);
                }
                else
                {
                    Int32 branchIndex;
                    Boolean sharedEdge = ResolveFork(entry.Value, vertexOwners, out branchIndex);
                    // The first edge is shared by two polygons, so it is dropped from both nodes
                    // and the node is checked again in a later sweep.
                    if (sharedEdge)
                    {
                        Int32 backIndex = entry.Value.Neighbors[0].Neighbors.IndexOf(entry.Value);
                        if (backIndex != -1)
                        {
                            entry.Value.Neighbors[0].Neighbors.RemoveAt(backIndex);
                        }
                        entry.Value.Neighbors.RemoveAt(0);
                        continue;
                    }
                    // Otherwise the fork is split. A new node is placed a tiny step from the
                    // original toward its first neighbour.
                    Vector3D direction = (entry.Value.Neighbors[0].Point - entry.Key).Normalized();
                    // Starts at the smallest positive double and keeps doubling until the scaled
                    // direction is no longer zero.
                    Double step = Double.Epsilon;
                    Vector3D offset = direction * step;
                    while (offset == Vector3D.Zero)
                    {
                        step *= 2;
                        offset = direction * step;
                    }
                    Vector3D splitPosition = entry.Key + offset;
                    // Adding a tiny offset to a large coordinate can round back to the same point,
                    // which is already a key. Doubling continues until the position is new.
                    while (nodes.ContainsKey(splitPosition))
                    {
                        step *= 2;
                        offset = direction * step;
                        splitPosition = entry.Key + offset;
                    }
                    ContourGraph.GraphNode splitNode = new ContourGraph.GraphNode();
                    splitNode.Point = splitPosition;
                    splitNode.IsReflex = entry.Value.IsReflex;
                    // The split node takes the chosen branch and the first neighbour, which leaves
                    // the original node with the remaining edges. Index branchIndex is removed
                    // before index 0, and branchIndex is always at least 1, so both removals hit
                    // the intended entries. The two neighbours link back to the split node, which
                    // joins the graph.
                    splitNode.Neighbors.Add(entry.Value.Neighbors[branchIndex]);
                    splitNode.Neighbors.Add(entry.Value.Neighbors[0]);
                    foreach (ContourGraph.GraphNode moved in splitNode.Neighbors)
                    {
                        // Each moved neighbour's link to the original node is redirected to the
                        // split node.
                        moved.Neighbors[moved.Neighbors.IndexOf(entry.Value)] = splitNode;
                    }
                    nodes.Add(splitPosition, splitNode);
                    entry.Value.Neighbors.RemoveAt(branchIndex);
                    entry.Value.Neighbors.RemoveAt(0);
                }
            }
            if (!changed)
            {
                break;
            }
        }
        // Every node now has exactly two neighbours. Each loop is found by a depth-first search
        // over neighbour choices, which starts from an arbitrary node and first follows
        // Neighbors[0] at every step.
        List<List<Vector3D>> loops = new List<List<Vector3D>>();
        while (nodes.Count > 0)
        {
            List<Vector3D> path = null;
            List<Int32> choices = null;
            // path holds the visited points, starting with the start node's first neighbour.
            // choices[i] is the neighbour index used to reach path[i] from path[i - 1]. choices[0]
            // is always 0.
            Vector3D start = default(Vector3D);
            foreach (Vector3D key in nodes.Keys)
            {
                start = key;
                break;
            }
            while (true)
            {
                Boolean deadEnd = false;
                if (path == null)
                {
                    path = new List<Vector3D>();
                    choices = new List<Int32>();
                    Vector3D current = start;
                    do
                    {
                        Vector3D next = nodes[current].Neighbors[0].Point;
                        // Reaching a point already on the path before returning to start is a dead
                        // end, which forces a backtrack.
                        if (path.Contains(next))
                        {
                            path.Add(next);
                            choices.Add(0);
                            deadEnd = true;
                            break;
                        }
                        path.Add(next);
                        choices.Add(0);
                        current = next;
                    } while (current != start);
                }
                else
                {
                    // Backtracking finds the deepest step that still has an untried neighbour. It
                    // then cuts the path at that step and tries the next index.
                    Int32 i = choices.Count - 1;
                    while (choices[i] + 1 == nodes[path[i - 1]].Neighbors.Count)
                    {
                        i--;
                        if (i == 0)
                        {
                            // If no step past the first has an untried choice, the whole call
                            // returns an empty list, and loops found earlier in this call are
                            // dropped.
                            return new List<List<Vector3D>>();
                        }
                    }
                    Int32 choice = choices[i] + 1;
                    choices.RemoveRange(i, choices.Count - i);
                    path.RemoveRange(i, path.Count - i);
                    Vector3D branch = nodes[path[i - 1]].Neighbors[choice].Point;
                    // An immediate repeat is appended and continue skips the success test, so the
                    // next turn of the loop backtracks again.
                    if (path.Contains(branch))
                    {
                        path.Add(branch);
                        choices.Add(choice);
                        continue;
                    }
                    path.Add(branch);
                    choices.Add(choice);
                    do
                    {
                        Vector3D next = nodes[branch].Neighbors[0].Point;
                        if (path.Contains(next))
                        {
                            path.Add(next);
                            choices.Add(0);
                            deadEnd = true;
                            break;
                        }
                        path.Add(next);
                        choices.Add(0);
                        branch = next;
                    } while (branch != start);
                }
                // A path of length two just goes out along one edge and straight back, such as [B,
                // A] from start A, so it is rejected like a dead end.
                if (!deadEnd && path.Count != 2)
                {
                    break;
                }
            }
            loops.Add(path);
            // The loop's edges are removed from both endpoints, including the closing edge from
            // the last point back to the first. Nodes left with no neighbours are deleted, so a
            // node shared by two loops stays for the second one.
            for (Int32 j = 0; j < path.Count - 1; j++)
            {
                ContourGraph.GraphNode from = nodes[path[j]];
                ContourGraph.GraphNode to = nodes[path[j + 1]];
                from.Neighbors.Remove(to);
                to.Neighbors.Remove(from);
                if (from.Neighbors.Count == 0)
                {
                    nodes.Remove(from.Point);
                }
                if (to.Neighbors.Count == 0)
                {
                    nodes.Remove(to.Point);
                }
            }
            ContourGraph.GraphNode last = nodes[path[path.Count - 1]];
            ContourGraph.GraphNode first = nodes[path[0]];
            last.Neighbors.Remove(first);
            first.Neighbors.Remove(last);
            if (last.Neighbors.Count == 0)
            {
                nodes.Remove(last.Point);
            }
            if (first.Neighbors.Count == 0)
            {
                nodes.Remove(first.Point);
            }
        }
        return loops;
    }

    /// <summary>
    /// Decides what to do at a node with three or more neighbours by looking at the edge to its
    /// first neighbour. It returns true when two polygons own that edge, and the caller then drops
    /// the edge. With a single owner it returns false and sets branchIndex to the other neighbour
    /// that the split node should take. Any other owner count throws InvalidOperationException.
    /// </summary>
    private static Boolean ResolveFork(ContourGraph.GraphNode node, Dictionary<Vector3D, List<Polygon>> vertexOwners, out Int32 branchIndex)
    {
        ContourGraph.GraphNode firstNeighbour = node.Neighbors[0];
        // The owners of the edge are the polygons that contain both end points. The lookups assume
        // both points are keys in vertexOwners.
        HashSet<Polygon> sharedOwners = new HashSet<Polygon>(vertexOwners[node.Point]);
        IList<Polygon> neighbourOwners = vertexOwners[firstNeighbour.Point];
        sharedOwners.IntersectWith(neighbourOwners);
        if (sharedOwners.Count == 1)
        {
            branchIndex = -1;
            Vector3D edge = firstNeighbour.Point - node.Point;
            ArtGeometry.Vector2D edge2D = edge.ToVector2D();
            ArtGeometry.Vector2D normal = edge2D.Rotate90();
            // The side is chosen by the sign of the dot product between a vector perpendicular to
            // the edge and the owner's Axis, both taken in 2D.
            Boolean turnsLeft = normal.Dot(sharedOwners.First().Axis.ToVector2D()) > 0;
            if (turnsLeft)
            {
                Double smallest = Double.PositiveInfinity;
                // Only neighbours from index 1 on are candidates. Each is scored by the absolute
                // direction of its offset, wrapped into [0, 2π), and the smallest score wins.
                for (Int32 j = 1; j < node.Neighbors.Count; j++)
                {
                    Vector3D offset = node.Neighbors[j].Point - node.Point;
                    ArtGeometry.Vector2D offset2D = offset.ToVector2D();
                    Double angle = offset2D.Direction;
                    while (angle >= 2 * Math.PI)
                    {
                        angle -= 2 * Math.PI;
                    }
                    while (angle < 0)
                    {
                        angle += 2 * Math.PI;
                    }
                    if (angle < smallest)
                    {
                        smallest = angle;
                        branchIndex = j;
                    }
                }
                return false;
            }
            else
            {
                // The mirror choice. Directions are wrapped into (-2π, 0] and the largest wins,
                // which picks the candidate closest to zero from below.
                Double largest = Double.NegativeInfinity;
                for (Int32 j = 1; j < node.Neighbors.Count; j++)
                {
                    ArtGeometry.Vector2D offset2D = (node.Neighbors[j].Point - node.Point).ToVector2D();
                    Double angle = offset2D.Direction;
                    while (angle <= -2 * Math.PI)
                    {
                        angle += 2 * Math.PI;
                    }
                    while (angle > 0)
                    {
                        angle -= 2 * Math.PI;
                    }
                    if (angle > largest)
                    {
                        largest = angle;
                        branchIndex = j;
                    }
                }
                return false;
            }
        }
        else if (sharedOwners.Count == 2)
        {
            branchIndex = -1;
            return true;
        }
        else
        {
            // Reached when the edge has no owner or more than two owners.
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Yields one directed line from each vertex to the next and closes back to the first. ++i
    /// inside the index moves the loop forward. Example: three vertices give (v0,v1), (v1,v2),
    /// (v2,v0). A single vertex gives one line from it to itself, and an empty polygon gives
    /// nothing.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<ArtGeometry.DLine3D>
        EnumerateEdges(Polygon polygon)
    { for (Int32 i = 0; i < polygon.vertices.Count;) { yield return new ArtGeometry.DLine3D(polygon.vertices[i], polygon.vertices[(++i) % polygon.vertices.Count]); } }
    /// <summary>
    /// Yields the same closed sequence of lines as EnumerateEdges, built the same way.
    /// </summary>
    private static System.Collections.Generic.IEnumerable<ArtGeometry.DLine3D>
        EnumerateSegments(Polygon polygon)
    { for (Int32 i = 0; i < polygon.vertices.Count;) { yield return new ArtGeometry.DLine3D(polygon.vertices[i], polygon.vertices[(++i) % polygon.vertices.Count]); } }
}
