/*
 * Tests points against polygons and finds where pairs of polygons touch. A polygon with a
 * CursorIndex also owns a wedge. The wedge's boundary directions come from Axis.Rotate(BasisY,
 * startAngle), which starts at the vertex after the cursor, and Axis.Rotate(BasisY, endAngle),
 * which starts at the cursor vertex. IsPathClear rejects a point that is blocked by a neighbour's
 * wedge, by another polygon it lies behind, or by that polygon's wedge. ConnectPatches pairs each
 * patch with each other polygon, records every non-empty overlap as a line plus a SegmentState,
 * then stitches and merges the sets. Triangulate clips ears from a projected outline, and
 * ComputeFoldAngle derives one angle from two vectors.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;

internal sealed partial class Polygon
{
    /// <summary>
    /// Returns false at the first test that finds the point blocked, true once every test passes.
    /// When skipNeighbours is false, current.Next and current.Previous must both have a
    /// CursorIndex, because the final block reads CursorIndex.Value without checking, and
    /// Nullable.Value throws when empty.
    /// </summary>
    private static bool IsPathClear(List<Polygon> polygons, int index, Vector3D point, double tolerance, bool skipNeighbours)
    {
        Polygon current = polygons[index];
        var next = current.Next;
        var previous = current.Previous;

        if (!skipNeighbours)
        {
            // Once startAngle exceeds endAngle, the two boundary rays of next are tilted toward
            // each other and can meet, so the tip of the wedge is computed.
            if (next.startAngle > next.endAngle)
            {
                var cursor = next.CursorIndex.Value;
                var following = cursor + 1;
                if (following == next.vertices.Count)
                {
                    following = 0;
                }

                var followingVertex = next.vertices[following];
                var cursorVertex = next.vertices[cursor];
                var normal = next.BasisY;
                var axis = next.Axis;
                var startDirection = axis.Rotate(normal, next.startAngle);
                var endDirection = axis.Rotate(normal, next.endAngle);
                // The crossing is where the line C + tE meets F + sS, solved in the plane with
                // normal N = BasisY: t = ((C−F)×S·N) / ((S×E)·N). Here C is the cursor vertex, F
                // the following vertex, S the start direction and E the end direction.
                var crossing = cursorVertex.Plus(endDirection.Times(cursorVertex.Minus(followingVertex).Cross(startDirection).Dot(normal)/startDirection.Cross(endDirection).Dot(normal)));
                // The tip only counts when it lies ahead of both rays, with a positive dot along S
                // from F and along E from C. The point is then blocked if it is farther from F
                // than the tip is, e.g. tip 2 units from F and point 3 units away gives false.
                if (startDirection.Dot(crossing - followingVertex) > 0)
                {
                    if (endDirection.Dot(crossing - cursorVertex) > 0)
                    {
                        if ((crossing - followingVertex).Length < (point - followingVertex).Length)
                        {
                            return false;
                        }
                    }
                }
            }

            // Same wedge-tip test for previous, except the distance comparison is measured from
            // the cursor vertex rather than the following vertex.
            if (previous.startAngle > previous.endAngle)
            {
                var cursor = previous.CursorIndex.Value;
                var following = cursor + 1;
                if (following == previous.vertices.Count)
                {
                    following = 0;
                }

                var followingVertex = previous.vertices[following];
                var cursorVertex = previous.vertices[cursor];
                var normal = previous.BasisY;
                var axis = previous.Axis;
                var startDirection = axis.Rotate(normal, previous.startAngle);
                var endDirection = axis.Rotate(normal, previous.endAngle);
                var crossing = cursorVertex.Plus(endDirection.Times(cursorVertex.Minus(followingVertex).Cross(startDirection).Dot(normal)/startDirection.Cross(endDirection).Dot(normal)));
                if (((startDirection.Dot(crossing - followingVertex) > 0) && (endDirection.Dot(crossing - cursorVertex) > 0)))
                {
                    if ((crossing - cursorVertex).Length < (point - cursorVertex).Length)
                    {
                        return false;
                    }
                }
            }
        }

        for (var i = 0; i < polygons.Count; i++)
        {
            // Only polygons the point lies behind are tested: its signed distance along BasisY
            // from the polygon's first vertex must be below −tolerance/1000. With tolerance 0.01
            // that slack is 0.00001, so points on or barely behind the plane are skipped.
            if ((i == index) || (polygons[i] == next) || (polygons[i] == previous) ||
                (polygons[i].BasisY.Dot(point.Minus(polygons[i].vertices[0])) >= -tolerance/1000))
            {
                continue;
            }
            {
                // The outline is flattened with ToVector2D, so containment is judged in plan view
                // whatever the polygon's tilt.
                var outline = new List<Vector2D>();
                foreach (var vertex in polygons[i].vertices)
                {
                    outline.Add(vertex.ToVector2D());
                }

                if (Methods.IsWithin2D(outline, point.ToVector2D()))
                {
                    return false;
                }

                // Without a cursor a polygon has no wedge, so passing the outline test is enough.
                if (!polygons[i].CursorIndex.HasValue)
                {
                    continue;
                }
                {
                    // The point escapes this wedge if it is on the negative side of the start
                    // side, measured from the following vertex. It also escapes if it is on the
                    // positive side of the end side, measured from the cursor vertex. Each vector
                    // is flattened to XY and lifted back before the dot, so heights don't affect
                    // the signs.
                    var direction = polygons[i].Axis.Rotate(polygons[i].BasisY, polygons[i].startAngle);
                    var following = polygons[i].CursorIndex.Value + 1;
                    if (following == polygons[i].vertices.Count)
                    {
                        following = 0;
                    }

                    var followingVertex = polygons[i].vertices[following];
                    var startSide = polygons[i].BasisY.Cross(direction);
                    var startSide2D = startSide.ToVector2D();
                    var startSideFlat = startSide2D.ToVector3D();
                    var fromFollowing = point.Minus(followingVertex);
                    var fromFollowing2D = fromFollowing.ToVector2D();
                    var fromFollowingFlat = fromFollowing2D.ToVector3D();
                    if (startSideFlat.Dot(fromFollowingFlat) < 0)
                    {
                        continue;
                    }
                    direction = polygons[i].Axis.Rotate(polygons[i].BasisY, polygons[i].endAngle);
                    var cursorVertex = polygons[i].vertices[polygons[i].CursorIndex.Value];
                    var endSide = polygons[i].BasisY.Cross(direction);
                    var endSide2D = endSide.ToVector2D();
                    var endSideFlat = endSide2D.ToVector3D();
                    var fromCursor = point.Minus(cursorVertex);
                    var fromCursor2D = fromCursor.ToVector2D();
                    var fromCursorFlat = fromCursor2D.ToVector3D();
                    if (endSideFlat.Dot(fromCursorFlat) > 0)
                    {
                        continue;
                    }
                    var edge = cursorVertex.Minus(followingVertex);
                    var edgeSide = edge.Cross(polygons[i].BasisY);
                    var edgeSide2D = edgeSide.ToVector2D();
                    var edgeSideFlat = edgeSide2D.ToVector3D();
                    var fromEdge = point.Minus(followingVertex);
                    var fromEdge2D = fromEdge.ToVector2D();
                    var fromEdgeFlat = fromEdge2D.ToVector3D();
                    // Only a strictly negative dot against the cursor edge lets the point through;
                    // exactly zero counts as blocked.
                    if (!(edgeSideFlat.Dot(fromEdgeFlat) < 0))
                    {
                        return false;
                    }
                }
            }
        }

        // With skipNeighbours set, the neighbours' boundaries are never examined, so only the
        // other-polygon tests apply.
        if (skipNeighbours)
        {
            return true;
        }
        {
            // The final neighbour check uses full 3D dots with a tolerance/4 slack. The point may
            // lie up to that far beyond previous's start boundary (from its vertex after the
            // cursor) or next's end boundary (from its cursor vertex). With tolerance 0.04 the
            // slack is 0.01.
            var direction = previous.Axis.Rotate(previous.BasisY, previous.startAngle);
            var following = previous.CursorIndex.Value + 1;
            if (following == previous.vertices.Count)
            {
                following = 0;
            }
            {
                var followingVertex = previous.vertices[following];
                var startSide = previous.BasisY.Cross(direction);
                var fromFollowing = point.Minus(followingVertex);
                if ((startSide.Dot(fromFollowing) < -tolerance/4))
                {
                    return false;
                }
                direction = next.Axis.Rotate(next.BasisY, next.endAngle);
                var cursorVertex = next.vertices[next.CursorIndex.Value];
                var endSide = next.BasisY.Cross(direction);
                var fromCursor = point.Minus(cursorVertex);
                if ((endSide.Dot(fromCursor) > tolerance/4))
                {
                    return false;
                }
                return true;
            }
        }
    }

    /// <summary>
    /// Builds exactly one two-vertex polygon with both angles zero. CursorIndex 1 makes its cursor
    /// edge run from P2 to P1, since the following index wraps to 0. side is perpendicular to the
    /// segment in plan, and each slope lifts its vector by z = |side|·slope. A slope of 1 gives a
    /// 45 degree rise; the normal's parts pass through float first while the axis stays double.
    /// </summary>
    private static IList<Polygon> CreateFromSegment(DSegment2D segment, double axisSlope, double normalSlope, bool reversed)
    {
        var side = segment.Tangent2().RotateNeg90();
        var normal = new Vector3D((float)side.X, (float)side.Y, (float)(side.Length*normalSlope)).Normalized();
        var axis = new Vector3D(side.X, side.Y, side.Length*axisSlope).Normalized();
        Polygon polygon = new Polygon {IsReversed = reversed, Axis = axis, BasisY = normal, startAngle = 0f, endAngle = 0f, CursorIndex = 1};
        polygon.vertices.Add(segment.P13D.ToVector3D());
        polygon.vertices.Add(segment.P23D.ToVector3D());
        return new List<Polygon> {polygon};
    }

    /// <summary>
    /// Returns a flat list in which each run of three points is one triangle, in the original 3D
    /// coordinates. projected stays index-aligned with remaining, so every removal and reversal is
    /// applied to both. Example: a 4-point square clips one ear, adds one triangle, then appends
    /// the last three points, giving 6 points.
    /// </summary>
    private IList<Vector3D> Triangulate(List<Vector3D> points)
    {
        var remaining = new List<Vector3D>(points);
        var triangles = new List<Vector3D>();
        var projected = Vector3D.Project(remaining, BasisY.Normalized(), Axis.Normalized());
        // Both lists are reversed together when the projection tests counter-clockwise, so the
        // later convexity test (angle below π) always sees one winding.
        if (DSegment2D.IsCounterClockwise(projected))
        {
            remaining.Reverse();
            projected.Reverse();
        }

        // Counts passes that found no ear over the whole run; it is never reset. The second such
        // pass returns only the triangles built so far, leaving the remaining points out.
        int reversals = 0;
        while ((remaining.Count > 3))
        {
            // A candidate is skipped when an ear is already chosen and the candidate's shorter
            // adjacent edge is shorter, or equal with a shorter longer edge. The ear whose
            // shortest side is longest therefore wins, and an exact tie goes to the later index.
            var bestShortest = double.PositiveInfinity;
            var bestLongest = double.PositiveInfinity;
            var earIndex = -1;
            // Vertex 0 wraps to the last vertex. Its containment scan covers indices 2 to Count−2,
            // leaving out its own three corners. As the first candidate it is accepted without
            // comparing scores.
            if ((DPoint2D.AngleRadians(projected[projected.Count - 1], projected[0], projected[1]) < Math.PI))
            {
                var ear = new List<Vector2D>
                              {
                                  projected[projected.Count - 1],
                                  projected[0],
                                  projected[1]
                              };
                var blocked = false;
                for (int k = 2; k < (projected.Count - 1); k++)
                {
                    if (!Methods.IsWithin2D(ear, projected[k]))
                    {
                        continue;
                    }
                    blocked = true;
                    break;
                }

                if (!blocked)
                {
                    earIndex = 0;
                    var toNext = projected[0] - projected[1];
                    var nextLength = toNext.Length;
                    var toPrevious = projected[0] - projected[projected.Count - 1];
                    var previousLength = toPrevious.Length;
                    bestLongest = Math.Max(nextLength, previousLength);
                    bestShortest = Math.Min(nextLength, previousLength);
                }
            }

            // Interior vertices use their direct neighbours with no wrap-around.
            for (int i = 1; i < (projected.Count - 1); i++)
            {
                if ((DPoint2D.AngleRadians(projected[i - 1], projected[i], projected[i + 1]) < Math.PI))
                {
                    var ear = new List<Vector2D>
                                  {
                                      projected[i - 1],
                                      projected[i],
                                      projected[i + 1]
                                  };
                    var toNext = projected[i] - projected[i + 1];
                    var nextLength = toNext.Length;
                    var toPrevious = projected[i] - projected[i - 1];
                    var previousLength = toPrevious.Length;
                    var longest = Math.Max(nextLength, previousLength);
                    var shortest = Math.Min(nextLength, previousLength);
                    if (((earIndex >= 0) && ((shortest < bestShortest) || ((shortest == bestShortest) && (longest < bestLongest)))))
                    {
                        continue;
                    }
                    var blocked = false;
                    // Vertices i-1, i and i+1 are skipped. The checks
                    // only cover the indices on either side of the ear.
                    for (int k = i + 2; k < projected.Count; k++)
                    {
                        if (!Methods.IsWithin2D(ear, projected[k]))
                        {
                            continue;
                        }
                        blocked = true;
                        break;
                    }

                    if (!blocked)
                    {
                        for (int k = 0; k < (i - 1); k++)
                        {
                            if (!Methods.IsWithin2D(ear, projected[k]))
                            {
                                continue;
                            }
                            blocked = true;
                            break;
                        }
                    }

                    if (blocked)
                    {
                        continue;
                    }
                    earIndex = i;
                    bestLongest = longest;
                    bestShortest = shortest;
                }
            }

            // The last vertex wraps to vertex 0, and its scan covers indices 1 to Count−3.
            if ((DPoint2D.AngleRadians(projected[projected.Count - 2], projected[projected.Count - 1], projected[0]) < Math.PI))
            {
                var ear = new List<Vector2D>
                              {
                                  projected[projected.Count - 2],
                                  projected[projected.Count - 1],
                                  projected[0]
                              };
                var toNext = projected[projected.Count - 1] - projected[0];
                var nextLength = toNext.Length;
                var toPrevious = projected[projected.Count - 1] - projected[projected.Count - 2];
                var previousLength = toPrevious.Length;
                var longest = Math.Max(nextLength, previousLength);
                var shortest = Math.Min(nextLength, previousLength);
                // Like the other candidates, the last vertex is skipped when an ear already
                // exists and it scores lower by the test used above.
                if (!((earIndex >= 0) && ((shortest < bestShortest) || ((shortest == bestShortest) && (longest < bestLongest)))))
                {
                    var blocked = false;
                    for (int k = 1; k < (projected.Count - 2); k++)
                    {
                        if (!Methods.IsWithin2D(ear, projected[k]))
                        {
                            continue;
                        }
                        blocked = true;
                        break;
                    }

                    if (!blocked)
                    {
                        earIndex = remaining.Count - 1;
                        bestLongest = longest;
                        bestShortest = shortest;
                    }
                }
            }

            // The triangle keeps the order previous, ear, next, with wrap-around at both ends.
            // Removing only the ear vertex shrinks the outline by one point per pass, so the loop
            // ends.
            if ((earIndex >= 0))
            {
                var nextIndex = earIndex + 1;
                if (nextIndex == remaining.Count)
                {
                    nextIndex = 0;
                }

                var previousIndex = earIndex - 1;
                if (previousIndex < 0)
                {
                    previousIndex = remaining.Count - 1;
                }

                triangles.Add(remaining[previousIndex]);
                triangles.Add(remaining[earIndex]);
                triangles.Add(remaining[nextIndex]);
                remaining.RemoveAt(earIndex);
                projected.RemoveAt(earIndex);
            }
            else
            {
                // No unblocked convex vertex was found, so the same outline is retried with its
                // order reversed.
                remaining.Reverse();
                projected.Reverse();
                if ((++reversals == 2))
                {
                    return triangles;
                }
            }
        }

        // The loop stops at three points or fewer, and these become the last triangle. With fewer
        // than three input points nothing is clipped, and the result length is not a multiple of
        // three.
        triangles.AddRange(remaining);
        return triangles;
    }

    /// <summary>
    /// Uses the plan-view angle at the origin between the two vectors and the slope of first alone.
    /// Flat first, planAngle π/2: π − atan(tan(π/4)) = 3π/4. Flat first, planAngle 3π/2: halfOuter
    /// is π/4, giving atan(1) = π/4. A non-zero slope scales the tangent by cos(tilt), pulling the
    /// result toward π/2.
    /// </summary>
    private static double ComputeFoldAngle(Vector3D first, Vector3D second)
    {
        var first2D = first.ToVector2D();
        var second2D = second.ToVector2D();
        var planAngle = DPoint2D.AngleRadians(first2D, Vector2D.Zero, second2D);
        var slope = first.Z/first.ToVector2D().Length;
        var halfOuter = (2.0*Math.PI - planAngle)/2;
        var tilt = Math.Atan(-slope);
        double result;
        if ((planAngle > Math.PI))
        {
            result = Math.Atan(Math.Cos(tilt)*Math.Tan(halfOuter));
        }
        else
        {
            result = Math.PI - Math.Atan(Math.Cos(tilt)*Math.Tan(planAngle/2));
        }

        return result;
    }

    /// <summary>
    /// Each vertex key collects every polygon that has it, matched through Vector3D's own equality.
    /// A polygon that repeats a vertex is listed twice under it.
    /// </summary>
    public static void BuildVertexMap(IList<Polygon> polygons, IList<IList<Polygon>> groups)
    {
        Polygon polygon = default(Polygon);
        var map = new Dictionary<Vector3D, List<Polygon>>();
        foreach (var candidate in polygons)
        {
            polygon = candidate;
            foreach (var vertex in polygon.vertices)
            {
                if (!map.ContainsKey(vertex))
                {
                    map.Add(vertex, new List<Polygon>());
                }
                map[vertex].Add(polygon);
            }
        }
    }

    private static void ApplyEdgePairing(Polygon polygon, List<Vector3D> points, Pair<int, int> edge)
    {
    }

    /// <summary>
    /// lines and states start empty here, and only AddContactRecords appends to them, one line and
    /// one state per kept segment. That keeps lines[k] and states[k] describing the same segment.
    /// StitchBoundaries runs before others are appended, so it still sees the two sets apart;
    /// patches must accept Add.
    /// </summary>
    public static void ConnectPatches(IList<Polygon> patches, IList<Polygon> others, out List<Pair<Vector3D, Vector3D>> lines)
    {
        lines = new List<Pair<Vector3D, Vector3D>>();
        double tolerance = ArtToolPath.ToolPathingTool.ToolpathingTolerance;
        var states = new List<SegmentState>();
        foreach (var patch in patches)
        {
            foreach (var other in others)
            {
                var allVertices = new List<Vector3D>(patch.vertices);
                allVertices.AddRange(other.vertices);
                // The scale is 1000 times the largest vertex distance of the pair, e.g. a farthest
                // pair 2 units apart gives 2000.
                var scale = MaxVertexDistance(allVertices)*1000;
                CollectContactLines(lines, states, patch, other, scale, tolerance);
            }
        }

        StitchBoundaries(states, patches, others, ArtToolPath.ToolPathingTool.ToolpathingTolerance);
        foreach (var other in others)
        {
            patches.Add(other);
        }
    }

    private static void CollectContactLines(List<Pair<Vector3D, Vector3D>> lines, List<SegmentState> states, Polygon first, Polygon second, double scale, double tolerance)
    {
        var crossDirection = first.BasisY.Cross(second.BasisY);
        // Normals count as parallel when their cross product is shorter than tolerance/100. Planes
        // offset by at least tolerance along first.BasisY are then disjoint. Otherwise they are
        // treated as coplanar, and every edge line of both polygons is tried in both directions.
        if ((crossDirection.Length < tolerance/100))
        {
            var origin = first.GetPoints()[0];
            if ((Math.Abs(first.BasisY.Dot(origin.Minus(second.GetPoints()[0]))) >= tolerance))
            {
                return;
            }

            {
                // For a polygon with a cursor, the cursor edge is skipped and its two boundary
                // rays are tried instead, each from the vertex it starts at.
                if ((first.HasIndex()))
                {
                    for (int i = 0; i < first.vertices.Count; i++)
                    {
                        if (i != first.CursorIndex)
                        {
                            var following = i + 1;
                            if (following == first.vertices.Count)
                            {
                                following = 0;
                            }

                            var edge = first.vertices[following] - first.vertices[i];
                            var direction = edge.Normalized();
                            AddContactRecords(lines, tolerance, states, first, second, direction, first.vertices[i], scale);
                            AddContactRecords(lines, tolerance, states, first, second, -direction, first.vertices[i], scale);
                        }
                    }

                    var endDirection = first.Axis.Rotate(first.BasisY, first.endAngle);
                    // ReSharper disable once PossibleInvalidOperationException
                    AddContactRecords(lines, tolerance, states, first, second, endDirection, first.vertices[first.CursorIndex.Value], scale);
                    AddContactRecords(lines, tolerance, states, first, second, -endDirection, first.vertices[first.CursorIndex.Value], scale);
                    // ReSharper disable once PossibleInvalidOperationException
                    var afterCursor = first.CursorIndex.Value + 1;
                    if (afterCursor == first.vertices.Count)
                    {
                        afterCursor = 0;
                    }

                    var startDirection = first.Axis.Rotate(first.BasisY, first.startAngle);
                    AddContactRecords(lines, tolerance, states, first, second, startDirection, first.vertices[afterCursor], scale);
                    AddContactRecords(lines, tolerance, states, first, second, -startDirection, first.vertices[afterCursor], scale);
                }
                else
                {
                    for (int i = 0; i < first.vertices.Count; i++)
                    {
                        var following = i + 1;
                        if (following == first.vertices.Count)
                        {
                            following = 0;
                        }

                        var edge = first.vertices[following] - first.vertices[i];
                        var direction = edge.Normalized();
                        AddContactRecords(lines, tolerance, states, first, second, direction, first.vertices[i], scale);
                        AddContactRecords(lines, tolerance, states, first, second, -direction, first.vertices[i], scale);
                    }
                }

                if ((second.HasIndex()))
                {
                    for (int i = 0; i < second.vertices.Count; i++)
                    {
                        if (i != second.CursorIndex)
                        {
                            var following = i + 1;
                            if (following == second.vertices.Count)
                            {
                                following = 0;
                            }

                            var edge = second.vertices[following] - second.vertices[i];
                            var direction = edge.Normalized();
                            AddContactRecords(lines, tolerance, states, first, second, direction, second.vertices[i], scale);
                            AddContactRecords(lines, tolerance, states, first, second, -direction, second.vertices[i], scale);
                        }
                    }

                    // For the second polygon the end boundary is tried in the positive direction
                    // only; its start boundary and edges go both ways.
                    AddContactRecords(lines, tolerance, states, first, second, second.Axis.Rotate(second.BasisY, second.endAngle), second.vertices[second.CursorIndex.Value], scale);
                    var afterCursor = second.CursorIndex.Value + 1;
                    if (afterCursor == second.vertices.Count)
                    {
                        afterCursor = 0;
                    }

                    var startDirection = second.Axis.Rotate(second.BasisY, second.startAngle);
                    AddContactRecords(lines, tolerance, states, first, second, startDirection, second.vertices[afterCursor], scale);
                    AddContactRecords(lines, tolerance, states, first, second, -startDirection, second.vertices[afterCursor], scale);
                    // Returns so the plain-edge loop below runs only for a second polygon without
                    // a cursor.
                    return;
                }

                for (int i = 0; i < second.vertices.Count; i++)
                {
                    var following = i + 1;
                    if (following == second.vertices.Count)
                    {
                        following = 0;
                    }

                    var edge = second.vertices[following] - second.vertices[i];
                    var direction = edge.Normalized();
                    AddContactRecords(lines, tolerance, states, first, second, direction, second.vertices[i], scale);
                    AddContactRecords(lines, tolerance, states, first, second, -direction, second.vertices[i], scale);
                }
            }
        }
        else
        {
            // The two planes are n1·x = d1 and n2·x = d2. The point used is (n1(d1 − c·d2) + n2(d2
            // − c·d1)) / (1 − c²), which lies on both when the BasisY vectors are unit length.
            // Example: n1 = (0,0,1), d1 = 1, n2 = (1,0,0), d2 = 2, c = 0 gives (2,0,1). This
            // branch needs a cross product of at least tolerance/100, so with unit normals 1 − c²
            // cannot be zero.
            var cosine = first.BasisY.Dot(second.BasisY);
            var firstVertex = first.vertices[0];
            var firstOffset = firstVertex.Dot(first.BasisY);
            var secondVertex = second.vertices[0];
            var secondOffset = secondVertex.Dot(second.BasisY);
            var firstPart = first.BasisY.Times(firstOffset - cosine*secondOffset);
            var linePoint = firstPart.Plus(second.BasisY.Times(secondOffset - cosine*firstOffset)).Times(1.0/(1 - cosine*cosine));
            AddContactRecords(lines, tolerance, states, first, second, crossDirection, linePoint, scale);
        }
    }

    private static void AddContactRecords(List<Pair<Vector3D, Vector3D>> lines, double tolerance, List<SegmentState> states, Polygon first, Polygon second, Vector3D direction, Vector3D origin, double scale)
    {
        // Both polygons must split along the line origin + t·direction; if either split fails,
        // nothing is recorded for this line.
        if (!SplitAll(first, direction, origin, out var firstPieces, out var firstIndices, scale, tolerance))
        {
            return;
        }

        if (!SplitAll(second, direction, origin, out var secondPieces, out var secondIndices, scale, tolerance))
        {
            return;
        }

        // The step, flag and segment lists from SplitOverlaps are read with the same index i, so
        // they must stay aligned.
        SplitOverlaps(firstPieces, firstIndices, secondPieces, secondIndices, direction, out var firstSteps, out var secondSteps, out var segments, out var firstFlags, out var secondFlags, out var extraFlags);
        for (int i = 0; i < segments.Count; i++)
        {
            // Segments whose ends are equal are dropped from lines and states alike, keeping the
            // two lists in step.
            if ((segments[i].Value1 == segments[i].Value2))
            {
                continue;
            }

            lines.Add(segments[i]);
            // A segment's first point goes to Position and its second to Direction. For each
            // polygon's step pair, Value1 is the step count and Value2 the index. Each flag pair
            // maps the same way onto the two flags named for that polygon.
            var state = new SegmentState
                            {
                                Direction = segments[i].Value2,
                                FirstAnchor = first,
                                IndexA = firstSteps[i].Value2,
                                IsVisible = firstFlags[i].Value2,
                                StepCountX = firstSteps[i].Value1,
                                IsEnabled = firstFlags[i].Value1,
                                SecondAnchor = second,
                                IndexB = secondSteps[i].Value2,
                                IsSelected = secondFlags[i].Value2,
                                StepCountY = secondSteps[i].Value1,
                                IsLocked = secondFlags[i].Value1,
                                Position = segments[i].Value1
                            };
            states.Add(state);
        }
    }

    /// <summary>
    /// Each unordered pair is measured once (j &gt; i), so n points cost n(n−1)/2 distances. Fewer
    /// than two points return 0.
    /// </summary>
    private static double MaxVertexDistance(List<Vector3D> points)
    {
        double largest = 0;
        for (int i = (points.Count - 2); i >= 0; i--)
        {
            for (int j = (points.Count - 1); j > i; j--)
            {
                double distance = points[i].Minus(points[j]).Length;
                if ((distance <= largest))
                {
                    continue;
                }

                largest = distance;
            }
        }

        return largest;
    }
}
