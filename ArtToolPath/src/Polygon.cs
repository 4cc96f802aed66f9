/*
 * Turns 2D segments into a ring of linked Polygon pieces for tool paths, and cuts a piece off at a
 * given depth. BuildPaths creates the pieces with CreateFromSegment, using slopes derived from the
 * wall angle. ApplyCorners then joins each neighbouring pair through Next and Previous, may insert
 * clipped or fanned corner pieces, and sets the startAngle and endAngle each side uses.
 * ResolveCollisions runs next, and MergeCoincident then moves near-coincident vertices onto shared
 * points through a PathTracer. ClipAtDepth later reads CursorIndex, Axis, BasisY and those angles
 * to add the points where a piece's side rays reach a depth, before triangulating.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;
using ArtToolPath;
using SettingsData;
using SettingsData.Engraving;

internal sealed partial class Polygon
{
    /// <summary>
    /// Vertices of this piece, in order; ClipAtDepth treats the list as cyclic, so the vertex after
    /// the last one is index 0.
    /// </summary>
    private List<Vector3D> vertices = new List<Vector3D>();
    /// <summary>
    /// Index of the vertex after which ClipAtDepth inserts its clipped points; null means no
    /// clipping. GetIndex and SetIndex expose null as -1.
    /// </summary>
    private int? CursorIndex;
    /// <summary>
    /// Angle used with Axis and BasisY to build the ray from the vertex after CursorIndex;
    /// ApplyCorners sets it to the negation of the previous piece's endAngle.
    /// </summary>
    private double startAngle;
    private double endAngle;
    /// <summary>
    /// Copied by the copy constructor and written when a clipped corner is placed between the last
    /// and first pieces.
    /// </summary>
    private double offsetIn;
    private double offsetOut;
    /// <summary>
    /// Its XY projection gives the piece's heading when ApplyCorners measures corner angles; it is
    /// also the vector rotated to make clipping rays.
    /// </summary>
    private Vector3D Axis;
    /// <summary>
    /// Returned by GetDirection; used as the turning axis in ClipAtDepth and turned together with
    /// Axis when a round fan is built.
    /// </summary>
    private Vector3D BasisY;
    /// <summary>
    /// Neighbours in the ring that ApplyCorners links; the first piece's Previous is the last piece
    /// or the corner pieces placed after it.
    /// </summary>
    private Polygon Next;
    private Polygon Previous;
    /// <summary>
    /// Read and written only through IsMarked and SetMarked; the copy constructor carries it over.
    /// </summary>
    private bool IsReversed;
    private static Comparison<Polygon> HierarchyComparer;

    public Polygon()
    {        }

    /// <summary>
    /// Copies every geometric field and makes a new list of vertices, so adding or removing
    /// vertices on the copy leaves the source list unchanged; Next and Previous stay null, so the
    /// copy is not linked into any ring.
    /// </summary>
    internal Polygon(Polygon other)
    {
        Axis = other.Axis;
        IsReversed = other.IsReversed;
        BasisY = other.BasisY;
        startAngle = other.startAngle;
        endAngle = other.endAngle;
        CursorIndex = other.CursorIndex;
        offsetIn = other.offsetIn;
        offsetOut = other.offsetOut;
        vertices = new List<Vector3D>(other.vertices);
    }

    /// <summary>
    /// Returns the live list, not a copy; changes made by the caller change this piece.
    /// </summary>
    public List<Vector3D> GetPoints()
    {
        return vertices;
    }

    /// <summary>
    /// Keeps the caller's list reference, so later changes to that list show up in this piece.
    /// </summary>
    public void SetPoints(List<Vector3D> points)
    {
        vertices = points;
    }

    /// <summary>
    /// Maps a null cursor to -1, so SetIndex(GetIndex()) returns the piece to the same state.
    /// </summary>
    public int GetIndex()
    {
        int? vertexIndex = CursorIndex;
        if (!vertexIndex.HasValue)
        {
            return -1;
        }
        return vertexIndex.GetValueOrDefault();
    }

    /// <summary>
    /// -1 clears the cursor; any other value, negative ones included, is stored as given.
    /// </summary>
    public void SetIndex(int index)
    {
        if (index == -1)
        {
            CursorIndex = new int?();
            return;
        }
        CursorIndex = index;
    }

    public bool IsMarked()
    {
        return IsReversed;
    }

    public void SetMarked(bool marked)
    {
        IsReversed = marked;
    }

    public Vector3D GetDirection()
    {
        return BasisY;
    }

    public Vector3D GetPosition()
    {
        return Axis;
    }

    public bool HasIndex()
    {
        return CursorIndex.HasValue;
    }

    public double GetAngleIn()
    {
        return startAngle;
    }

    public double GetAngleOut()
    {
        return endAngle;
    }

    /// <summary>
    /// Builds the piece's outline cut at the given Z: the vertices up to the cursor, then up to two
    /// points where side rays from the cursor vertex and its successor reach Z = depth, then the
    /// remaining vertices. The result goes to Triangulate.
    /// </summary>
    public IList<Vector3D> ClipAtDepth(double depth)
    {
        List<Vector3D> points = new List<Vector3D>();
        // With no cursor there is nothing to clip, so the outline is just the vertices.
        if (!this.CursorIndex.HasValue)
        {
            points.AddRange(this.vertices);
        }
        else
        {
            // Keeps vertices 0 through the cursor, inclusive, before the inserted points.
            points.AddRange(this.vertices.GetRange(0, this.CursorIndex.Value + 1));
            Vector3D vertex = this.vertices[this.CursorIndex.Value];
            // A ray is needed only when the vertex lies above the depth plane; vertices at or
            // below it get no extra point.
            double height = vertex.Z - depth;
            if (height > 0)
            {
                // The outgoing ray is Axis rotated by endAngle about BasisY; only a ray with
                // negative Z can go down to the plane.
                Vector3D rotatedOut = this.Axis.Rotate(this.BasisY, this.endAngle);
                Vector3D directionOut = rotatedOut.Normalized();
                if (directionOut.Z < 0)
                {
                    // Distance along the unit ray at which Z falls by height. Example: vertex Z 5,
                    // depth 2, direction Z -0.5 gives height 3 and distance 6, so the point lands
                    // at Z 2.
                    double distanceOut = -height / directionOut.Z;
                    Vector3D clippedOut = this.vertices[this.CursorIndex.Value].Plus(directionOut.Times(distanceOut));
                    // A ray with Z very near zero can give an infinite or NaN point; such a point
                    // is dropped rather than added.
                    if (!double.IsInfinity(clippedOut.X))
                    {
                        if (!double.IsInfinity(clippedOut.Y) && !double.IsInfinity(clippedOut.Z) && !double.IsNaN(clippedOut.X) && !double.IsNaN(clippedOut.Y) && !double.IsNaN(clippedOut.Z))
                        {
                            points.Add(clippedOut);
                        }
                    }
                }
            }
            // The incoming ray starts from the vertex after the cursor; past the last vertex this
            // wraps to vertex 0.
            int nextIndex = this.CursorIndex.Value + 1;
            if (nextIndex == this.vertices.Count)
            {
                nextIndex = 0;
            }
            vertex = this.vertices[nextIndex];
            height = vertex.Z - depth;
            if (height > 0)
            {
                // Same construction as above, but with startAngle, so the two rays of neighbouring
                // pieces meet the shared edge from both sides.
                Vector3D rotatedIn = this.Axis.Rotate(this.BasisY, this.startAngle);
                Vector3D directionIn = rotatedIn.Normalized();
                if (directionIn.Z < 0)
                {
                    double distanceIn = -height / directionIn.Z;
                    Vector3D clippedIn = this.vertices[nextIndex].Plus(directionIn.Times(distanceIn));
                    if (!double.IsInfinity(clippedIn.X) && !double.IsInfinity(clippedIn.Y) && !double.IsInfinity(clippedIn.Z) && !double.IsNaN(clippedIn.X) && !double.IsNaN(clippedIn.Y) && !double.IsNaN(clippedIn.Z))
                    {
                        points.Add(clippedIn);
                    }
                }
            }
            // Adds the vertices after the cursor; when the cursor is the last index nothing
            // follows, and the wrapped vertex 0 is already in the list.
            if (this.CursorIndex.Value + 1 < this.vertices.Count)
            {
                points.AddRange(this.vertices.GetRange(this.CursorIndex.Value + 1, this.vertices.Count - this.CursorIndex.Value - 1));
            }
        }
        return Triangulate(points);
    }

    /// <summary>
    /// Returns no pieces for null or empty input. Otherwise builds the pieces, adds corners,
    /// resolves collisions and merges near-equal vertices, in that order, because each step works
    /// on the ring the step before it produced.
    /// </summary>
    public static IList<Polygon> BuildPaths(IList<DSegment2D> segments, double angle, bool reverse, CornerType associationCornerType, double rMin)
    {
        if (segments == null || segments.Count == 0)
        {
            return new List<Polygon>();
        }
        // The wall angle becomes two slopes: slopeIn = -tan(angle) and slopeOut = tan(π/2 -
        // angle). Example: angle π/4 gives slopeIn -1 and slopeOut 1.
        double slopeIn = Math.Tan(-angle);
        double slopeOut = Math.Tan(1.5707963267948966 - angle);
        List<Polygon> polygons = new List<Polygon>();
        foreach (DSegment2D segment in segments)
        {
            polygons.AddRange(CreateFromSegment(segment, slopeIn, slopeOut, reverse));
        }
        // Corners are added before merging, so the vertices shared by corner pieces take part in
        // the merge.
        ApplyCorners(polygons, slopeIn, slopeOut, associationCornerType, rMin);
        double toolpathingTolerance = ToolPathingTool.ToolpathingTolerance;
        ResolveCollisions(polygons, toolpathingTolerance);
        // A skipZ of 0 leaves every vertex whose Z is exactly 0 out of the merge.
        MergeCoincident(polygons, toolpathingTolerance, 0);
        return polygons;
    }

    /// <summary>
    /// Merges near-coincident vertices in two stages. Points are first grouped by single linkage
    /// within tolerance/100; each group is then moved to a common point: a pair to its midpoint, a
    /// tight group to its centroid. A group wider than tolerance/10 is first split into tighter
    /// subgroups. All moves go to one PathTracer and are applied by a single call at the end.
    /// </summary>
    private static void MergeCoincident(IList<Polygon> polygons, double tolerance, double skipZ)
    {
        // Each cluster is a list of distinct points that are chained together by distances below
        // tolerance/100.
        List<List<Vector3D>> clusters = new List<List<Vector3D>>();
        // Used only as a set, so a repeated vertex value is clustered once.
        Dictionary<Vector3D, int> visited = new Dictionary<Vector3D, int>();
        foreach (Polygon polygon in polygons)
        {
            foreach (Vector3D point in polygon.vertices)
            {
                // Points at exactly skipZ are neither clustered nor moved.
                if (point.Z == skipZ)
                {
                    continue;
                }
                if (!visited.ContainsKey(point))
                {
                    visited.Add(point, 0);
                    int found = -1;
                    // Scans clusters from newest to oldest. When the point touches more than one
                    // cluster, the later cluster is folded into the earlier one. Removing the
                    // higher index leaves clusterIndex valid, so a point can join clusters that
                    // were separate until now.
                    for (int clusterIndex = clusters.Count - 1; clusterIndex >= 0; clusterIndex--)
                    {
                        foreach (Vector3D member in clusters[clusterIndex])
                        {
                            Vector3D difference = point.Minus(member);
                            if (difference.Length < tolerance / 100)
                            {
                                // The point itself was added only to the first cluster it matched,
                                // and arrives here inside that cluster's members.
                                if (found != -1)
                                {
                                    clusters[clusterIndex].AddRange(clusters[found]);
                                    clusters.RemoveAt(found);
                                }
                                else
                                {
                                    clusters[clusterIndex].Add(point);
                                }
                                found = clusterIndex;
                                break;
                            }
                        }
                    }
                    // A point near no cluster starts a new one.
                    if (found == -1)
                    {
                        List<Vector3D> newCluster = new List<Vector3D>() { point };
                        clusters.Add(newCluster);
                    }
                }
            }
        }
        // The tracer gets every polygon, so moving a point can affect each piece that holds that
        // vertex.
        PathTracer tracer = new PathTracer(polygons);
        // Runs backward because clusters are removed or replaced at index during the loop.
        for (int index = clusters.Count - 1; index >= 0; index--)
        {
            // A lone point has no partner and stays where it is.
            if (clusters[index].Count == 1)
            {
                clusters.RemoveAt(index);
            }
            else if (clusters[index].Count == 2)
            {
                // Two points both move to their midpoint. Example: (0,0,1) and (0.00004,0,1) both
                // go to (0.00002,0,1).
                Vector3D first = clusters[index][0];
                Vector3D sum = first.Plus(clusters[index][1]);
                Vector3D middle = sum.Divide(2);
                tracer.MovePoint(clusters[index][0], middle, false);
                tracer.MovePoint(clusters[index][1], middle, false);
                clusters.RemoveAt(index);
            }
            else
            {
                // Largest pairwise distance in the cluster. A chain of points each closer than
                // tolerance/100 can still stretch much farther end to end.
                double spread = 0;
                for (int i = 0; i < clusters[index].Count - 1; i++)
                {
                    Vector3D left = clusters[index][i];
                    for (int j = i + 1; j < clusters[index].Count; j++)
                    {
                        Vector3D right = clusters[index][j];
                        spread = Math.Max(spread, left.Minus(right).Length);
                    }
                }
                // With tolerance 0.01, a cluster whose ends are 0.001 or more apart is split
                // instead of being collapsed to one point.
                if (spread >= tolerance / 10)
                {
                    List<List<Vector3D>> groups = new List<List<Vector3D>>();
                    foreach (Vector3D point in clusters[index])
                    {
                        List<Vector3D> single = new List<Vector3D>();
                        single.Add(point);
                        groups.Add(single);
                    }
                    // Candidate linking radii are the pairwise distances below tolerance/10. This
                    // list is never empty, because neighbouring members are closer than
                    // tolerance/100.
                    List<double> distances = new List<double>();
                    for (int i = 0; i < clusters[index].Count - 1; i++)
                    {
                        Vector3D left = clusters[index][i];
                        for (int j = i + 1; j < clusters[index].Count; j++)
                        {
                            Vector3D right = clusters[index][j];
                            Vector3D difference = left.Minus(right);
                            double length = difference.Length;
                            if (length < tolerance / 10)
                            {
                                distances.Add(length);
                            }
                        }
                    }
                    // Sorted ascending with equal values removed, so each pass links at a strictly
                    // larger radius.
                    distances.Sort();
                    for (int d = distances.Count - 2; d >= 0; d--)
                    {
                        if (distances[d] == distances[d + 1])
                        {
                            distances.RemoveAt(d);
                        }
                    }
                    // Each pass links the current groups at the next larger radius. The result is
                    // kept only while every group stays narrower than tolerance/10, and the first
                    // pass that breaks that limit ends the loop without being kept.
                    double groupSpread;
                    do
                    {
                        // Linking uses a strict less-than, so two points exactly threshold apart
                        // are not joined on this pass.
                        double threshold = distances[0];
                        distances.RemoveAt(0);
                        // Built by single linkage: a group that touches several merged groups
                        // joins them all into the one it met last.
                        List<List<Vector3D>> merged = new List<List<Vector3D>>();
                        foreach (List<Vector3D> group in groups)
                        {
                            List<Vector3D> current = new List<Vector3D>(group);
                            int target = -1;
                            // Runs from high to low so that removing the earlier target leaves the
                            // index k valid.
                            for (int k = merged.Count - 1; k >= 0; k--)
                            {
                                bool touching = false;
                                for (int s = 0; s < current.Count && !touching; s++)
                                {
                                    Vector3D candidate = current[s];
                                    for (int t = 0; t < merged[k].Count; t++)
                                    {
                                        Vector3D other = merged[k][t];
                                        Vector3D difference = candidate.Minus(other);
                                        if (difference.Length < threshold)
                                        {
                                            touching = true;
                                            break;
                                        }
                                    }
                                }
                                if (touching)
                                {
                                    merged[k].AddRange(current);
                                    current = merged[k];
                                    // The group already absorbed at target is now contained in
                                    // merged[k], so the old entry is dropped.
                                    if (target != -1)
                                    {
                                        merged.RemoveAt(target);
                                    }
                                    target = k;
                                }
                            }
                            if (target == -1)
                            {
                                merged.Add(current);
                            }
                        }
                        // Widest group after this pass; it decides both whether the pass is kept
                        // and whether the loop goes on.
                        groupSpread = 0;
                        foreach (List<Vector3D> group in merged)
                        {
                            for (int i = 0; i < group.Count - 1; i++)
                            {
                                Vector3D left = group[i];
                                for (int j = i + 1; j < group.Count; j++)
                                {
                                    Vector3D right = group[j];
                                    groupSpread = Math.Max(groupSpread, left.Minus(right).Length);
                                }
                            }
                        }
                        // Keeping only passes under the limit means every group in groups is
                        // narrower than tolerance/10.
                        if (groupSpread < tolerance / 10)
                        {
                            groups = merged;
                        }
                    }
                    while (distances.Count > 0 && groupSpread < tolerance / 10);
                    // The wide cluster is replaced by its subgroups in place.
                    clusters.RemoveAt(index);
                    clusters.InsertRange(index, groups);
                    // After the loop's decrement, index points at the last inserted subgroup, so
                    // the subgroups are handled in later iterations: singles are dropped, pairs go
                    // to midpoints, and larger groups, now narrow, collapse to centroids.
                    index = index + groups.Count;
                }
                else
                {
                    // Narrow clusters of three or more collapse to the mean of their points.
                    Vector3D total = Vector3D.Zero;
                    foreach (Vector3D point in clusters[index])
                    {
                        total = total.Plus(point);
                    }
                    Vector3D average = total.Divide(clusters[index].Count);
                    foreach (Vector3D point in clusters[index])
                    {
                        tracer.MovePoint(point, average, false);
                    }
                    clusters.RemoveAt(index);
                }
            }
        }
        tracer.Apply();
    }

    /// <summary>
    /// Rounds each coordinate to the nearest multiple of step.
    /// </summary>
    private static Vector3D SnapToGrid(Vector3D point, double step)
    {
        double x = SnapValue(point.X, step);
        double y = SnapValue(point.Y, step);
        return new Vector3D(x, y, SnapValue(point.Z, step));
    }

    /// <summary>
    /// Adds half a step and floors, so halfway values round upward. Example: step 0.1 gives 0.26 →
    /// 0.3 and -0.25 → -0.2.
    /// </summary>
    private static double SnapValue(double value, double step)
    {
        return step * Math.Floor((value + step / 2) / step);
    }

    /// <summary>
    /// Closes the pieces into a ring. Each neighbouring pair, including last-to-first, is linked
    /// through Next and Previous; when the corner is not Sharp and its XY angle is below π, a
    /// Clipped piece or a Round fan is inserted between them, and startAngle and endAngle are set
    /// on each side.
    /// </summary>
    private static void ApplyCorners(List<Polygon> polygons, double slopeIn, double slopeOut, CornerType associationCornerType, double rMin)
    {
        // The fan step stays 0 for every corner type except Round.
        double stepAngle = 0;
        if (associationCornerType == CornerType.Round)
        {
            double toolpathingTolerance = ToolPathingTool.ToolpathingTolerance;
            // This is the step angle at which a chord on a circle of radius rMin is at most the
            // tolerance away from the arc. Example: rMin 1, tolerance 0.01 gives acos(0.99) ≈
            // 0.1415 rad.
            stepAngle = Math.Acos((rMin - toolpathingTolerance) / rMin);
            // A tolerance greater than 2·rMin makes the Acos argument fall below -1, which gives
            // NaN; that case and very coarse steps are capped at π/2. A step of 0, from zero
            // tolerance, is raised to a small positive value, so the fan count stays finite.
            if (stepAngle > 1.5707963267948966 || double.IsNaN(stepAngle))
            {
                stepAngle = 1.5707963267948966;
            }
            else if (stepAngle <= 0)
            {
                stepAngle = 0.0017453292519943296;
            }
        }
        // count holds the number of pieces before insertion; the backward loop below uses it so
        // that it visits only the original neighbouring pairs.
        int count = polygons.Count;
        if (count < 2)
        {
            return;
        }
        // The wrap-around corner, from the last piece to the first, is handled first. Its inserted
        // pieces are appended at the end, past every index the loop below visits.
        Vector2D previousAxis = polygons[polygons.Count - 1].Axis.ToVector2D();
        Vector2D nextAxis = polygons[0].Axis.ToVector2D();
        // Angle between the two piece headings; below π the corner gets an inserted piece when the
        // type allows one.
        double vertexAngle = DPoint2D.AngleRadians(previousAxis, Vector2D.Zero, nextAxis);
        // Sharp corners, and corners whose angle is π or more, fall to the else branch, which only
        // links the pair and sets opposing angles.
        if (associationCornerType != CornerType.Sharp && vertexAngle < Math.PI)
        {
            if (associationCornerType == CornerType.Clipped)
            {
                // A clipped corner is one piece holding the preceding piece's cursor vertex, with
                // the cursor set to that vertex.
                Polygon corner = new Polygon();
                corner.vertices.Add(polygons[polygons.Count - 1].vertices[polygons[polygons.Count - 1].CursorIndex.Value]);
                corner.CursorIndex = 0;
                Vector2D direction = polygons[polygons.Count - 1].Axis.ToVector2D();
                direction = direction.Normalized();
                Vector2D followingDirection = polygons[0].Axis.ToVector2D();
                direction = direction.Plus(followingDirection.Normalized());
                // Sum of the two unit headings, normalized: this bisects the corner in the XY
                // plane.
                Vector2D bisector = direction.Normalized();
                Vector3D bisector3D = bisector.ToVector3D();
                // Axis and BasisY are tilted from the bisector by the same slopes used for the
                // segment pieces.
                corner.Axis = bisector3D.Plus(Vector3D.K.Times(slopeIn)).Normalized();
                bisector3D = bisector.ToVector3D();
                corner.BasisY = bisector3D.Plus(Vector3D.K.Times(slopeOut)).Normalized();
                corner.CursorIndex = 0;
                // Half the angle from the preceding heading to the bisector, which is a quarter of
                // the corner angle.
                double halfAngle = DPoint2D.AngleRadians(polygons[polygons.Count - 1].Axis.ToVector2D(), Vector2D.Zero, bisector) / 2;
                // slopeAngle is atan(tan(angle)), the wall angle again, for angles between -π/2
                // and π/2.
                double slopeAngle = Math.Atan(-slopeIn);
                // Projects the planar half angle onto the sloped wall: offset =
                // atan(cos(slopeAngle)·tan(halfAngle)).
                double offset = Math.Atan(Math.Cos(slopeAngle) * Math.Tan(halfAngle));
                polygons[polygons.Count - 1].endAngle = offset;
                corner.startAngle = -offset;
                corner.endAngle = offset;
                polygons[0].startAngle = -offset;
                polygons[polygons.Count - 1].offsetOut = offset;
                corner.offsetIn = -offset;
                corner.offsetOut = offset;
                polygons[0].offsetIn = -offset;
                // Order in the ring: last piece, corner, first piece.
                polygons[0].Previous = corner;
                corner.Next = polygons[0];
                corner.Previous = polygons[polygons.Count - 1];
                polygons[polygons.Count - 1].Next = corner;
                polygons.Add(corner);
            }
            else
            {
                // Number of fan pieces. Example: a π/2 corner with step 0.1415 gives ceil(11.1) =
                // 12 pieces, each turning π/24.
                double segmentCount = Math.Ceiling(vertexAngle / stepAngle);
                List<Polygon> fan = new List<Polygon>();
                for (int i = 0; i < segmentCount; i++)
                {
                    fan.Add(new Polygon());
                }
                // Every fan piece holds one vertex, the vertex after the following piece's cursor,
                // and has its cursor at index 0.
                int apexIndex = polygons[0].CursorIndex.Value + 1;
                if (apexIndex == polygons[0].vertices.Count)
                {
                    apexIndex = 0;
                }
                Vector3D apex = polygons[0].vertices[apexIndex];
                foreach (Polygon piece in fan)
                {
                    piece.vertices.Add(apex);
                    piece.CursorIndex = 0;
                }
                // Spreads the corner evenly. The first piece turns by half a step from the
                // preceding heading, and each later piece by one full step more, so the pieces sit
                // at the middle of equal sectors.
                double step = vertexAngle / segmentCount;
                // Rotate about K turns Axis and BasisY in the XY plane, keeping their tilt.
                Vector3D axis = polygons[polygons.Count - 1].Axis.Rotate(Vector3D.K, step / 2);
                Vector3D basis = polygons[polygons.Count - 1].BasisY.Rotate(Vector3D.K, step / 2);
                for (int j = 0; j < segmentCount; j++)
                {
                    fan[j].Axis = axis;
                    fan[j].BasisY = basis;
                    axis = axis.Rotate(Vector3D.K, step);
                    basis = basis.Rotate(Vector3D.K, step);
                }
                // Ring order: last piece, fan[0] through the final fan piece, first piece.
                polygons[polygons.Count - 1].Next = fan[0];
                fan[0].Previous = polygons[polygons.Count - 1];
                for (int k = 1; k < fan.Count; k++)
                {
                    fan[k - 1].Next = fan[k];
                    fan[k].Previous = fan[k - 1];
                }
                fan[fan.Count - 1].Next = polygons[0];
                polygons[0].Previous = fan[fan.Count - 1];
                // Each joint takes its fold from ComputeFoldAngle; the earlier piece gets it as
                // endAngle and the later piece gets its negation as startAngle.
                double firstFold = ComputeFoldAngle(fan[0].Axis, polygons[polygons.Count - 1].Axis);
                polygons[polygons.Count - 1].endAngle = firstFold;
                fan[0].startAngle = -firstFold;
                for (int l = 1; l < fan.Count; l++)
                {
                    double fold = ComputeFoldAngle(fan[l].Axis, fan[l - 1].Axis);
                    fan[l - 1].endAngle = fold;
                    fan[l].startAngle = -fold;
                }
                double lastFold = ComputeFoldAngle(polygons[0].Axis, fan[fan.Count - 1].Axis);
                fan[fan.Count - 1].endAngle = lastFold;
                polygons[0].startAngle = -lastFold;
                polygons.AddRange(fan);
            }
        }
        else
        {
            // For sharp or reflex corners the offset uses half of the outer opening, 2π minus the
            // corner angle. Example: a corner of 3π/2 gives a half opening of π/4.
            double halfOpening = (6.2831853071795862 - vertexAngle) / 2;
            double slopeAngle = Math.Atan(-slopeIn);
            // Example: wall angle π/4 and half opening π/4 give atan(0.707·1) ≈ 0.615 rad. The
            // signs are the reverse of the clipped case.
            double offset = Math.Atan(Math.Cos(slopeAngle) * Math.Tan(halfOpening));
            polygons[polygons.Count - 1].endAngle = -offset;
            polygons[0].startAngle = offset;
            // No piece is inserted, so the two pieces link directly.
            polygons[0].Previous = polygons[polygons.Count - 1];
            polygons[polygons.Count - 1].Next = polygons[0];
        }
        // Walks the remaining pairs backward, so an insertion at m+1 leaves polygons[m] and
        // polygons[m+1] as the original pair for every m still to be visited.
        for (int m = count - 2; m >= 0; m--)
        {
            previousAxis = polygons[m].Axis.ToVector2D();
            nextAxis = polygons[m + 1].Axis.ToVector2D();
            vertexAngle = DPoint2D.AngleRadians(previousAxis, Vector2D.Zero, nextAxis);
            if (associationCornerType != CornerType.Sharp && vertexAngle < Math.PI)
            {
                if (associationCornerType == CornerType.Clipped)
                {
                    Polygon corner = new Polygon();
                    // Same clipped corner as above, placed at the preceding piece's cursor vertex.
                    corner.vertices.Add(polygons[m].vertices[polygons[m].CursorIndex.Value]);
                    nextAxis = polygons[m].Axis.ToVector2D();
                    nextAxis = nextAxis.Normalized();
                    previousAxis = polygons[m + 1].Axis.ToVector2D();
                    nextAxis = nextAxis.Plus(previousAxis.Normalized());
                    Vector2D bisector = nextAxis.Normalized();
                    Vector3D bisector3D = bisector.ToVector3D();
                    corner.Axis = bisector3D.Plus(Vector3D.K.Times(slopeIn)).Normalized();
                    bisector3D = bisector.ToVector3D();
                    corner.BasisY = bisector3D.Plus(Vector3D.K.Times(slopeOut)).Normalized();
                    corner.CursorIndex = 0;
                    // Quarter of the corner angle, measured from the preceding heading to the
                    // bisector, as in the wrap-around case.
                    double halfAngle = DPoint2D.AngleRadians(polygons[m].Axis.ToVector2D(), Vector2D.Zero, bisector) / 2;
                    double slopeAngle = Math.Atan(-slopeIn);
                    double offset = Math.Atan(Math.Cos(slopeAngle) * Math.Tan(halfAngle));
                    polygons[m].endAngle = offset;
                    corner.startAngle = -offset;
                    corner.endAngle = offset;
                    polygons[m + 1].startAngle = -offset;
                    polygons[m + 1].Previous = corner;
                    corner.Next = polygons[m + 1];
                    corner.Previous = polygons[m];
                    polygons[m].Next = corner;
                    // Inserting at m+1 puts the corner between its neighbours, matching the links
                    // just set.
                    polygons.Insert(m + 1, corner);
                }
                else
                {
                    // The fan count and step follow the same rule as the wrap-around fan.
                    double segmentCount = Math.Ceiling(vertexAngle / stepAngle);
                    List<Polygon> fan = new List<Polygon>();
                    for (int n = 0; n < segmentCount; n++)
                    {
                        fan.Add(new Polygon());
                    }
                    // The fan's shared vertex comes from the following piece, wrapping to index 0
                    // past the end.
                    int apexIndex = polygons[m + 1].CursorIndex.Value + 1;
                    if (apexIndex == polygons[m + 1].vertices.Count)
                    {
                        apexIndex = 0;
                    }
                    Vector3D apex = polygons[m + 1].vertices[apexIndex];
                    foreach (Polygon piece in fan)
                    {
                        piece.vertices.Add(apex);
                        piece.CursorIndex = 0;
                    }
                    // Equal step per fan piece; the first piece starts half a step past the
                    // preceding heading.
                    double step = vertexAngle / segmentCount;
                    Vector3D axis = polygons[m].Axis.Rotate(Vector3D.K, step / 2);
                    Vector3D basis = polygons[m].BasisY.Rotate(Vector3D.K, step / 2);
                    for (int o = 0; o < segmentCount; o++)
                    {
                        fan[o].Axis = axis;
                        fan[o].BasisY = basis;
                        axis = axis.Rotate(Vector3D.K, step);
                        basis = basis.Rotate(Vector3D.K, step);
                    }
                    // Links the preceding piece, the fan and the following piece into one chain.
                    polygons[m].Next = fan[0];
                    fan[0].Previous = polygons[m];
                    for (int link = 1; link < fan.Count; link++)
                    {
                        fan[link - 1].Next = fan[link];
                        fan[link].Previous = fan[link - 1];
                    }
                    fan[fan.Count - 1].Next = polygons[m + 1];
                    polygons[m + 1].Previous = fan[fan.Count - 1];
                    // Fold angles at each joint are set as opposing endAngle and startAngle pairs,
                    // as in the wrap-around fan.
                    double firstFold = ComputeFoldAngle(fan[0].Axis, polygons[m].Axis);
                    polygons[m].endAngle = firstFold;
                    fan[0].startAngle = -firstFold;
                    for (int f = 1; f < fan.Count; f++)
                    {
                        double fold = ComputeFoldAngle(fan[f].Axis, fan[f - 1].Axis);
                        fan[f - 1].endAngle = fold;
                        fan[f].startAngle = -fold;
                    }
                    double lastFold = ComputeFoldAngle(polygons[m + 1].Axis, fan[fan.Count - 1].Axis);
                    fan[fan.Count - 1].endAngle = lastFold;
                    polygons[m + 1].startAngle = -lastFold;
                    // The whole fan is inserted in order right after the preceding piece.
                    polygons.InsertRange(m + 1, fan);
                }
            }
            else
            {
                // Outer half opening and projected offset for sharp or reflex corners, as for the
                // wrap-around pair.
                double halfOpening = (6.2831853071795862 - vertexAngle) / 2;
                double slopeAngle = Math.Atan(-slopeIn);
                double offset = Math.Atan(Math.Cos(slopeAngle) * Math.Tan(halfOpening));
                polygons[m].endAngle = -offset;
                polygons[m + 1].startAngle = offset;
                // Direct link between neighbours, since no piece is inserted.
                polygons[m + 1].Previous = polygons[m];
                polygons[m].Next = polygons[m + 1];
            }
        }
    }
}
