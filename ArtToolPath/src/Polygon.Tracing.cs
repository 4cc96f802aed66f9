/*
 * Repeatedly picks the cheapest collision point between neighbouring polygons in a linked ring and
 * resolves it by tracing a path across the polygons or by splitting one. ResolveCollisions drives
 * the process. It scores candidates, sorts each winner into one of four cut kinds and dispatches
 * to TraceLeft, TraceRight, SplitPolygon or the tracer's SplitEdge. The two trace methods walk
 * neighbouring contours through a shared PathTracer, crossing fold lines until they reach the
 * origin polygon's ring neighbour. Then they relink the ring around the origin, set the new fold
 * angles and detach it. IsInArcForward and IsInArcBackward limit that walk by the polygons'
 * positions in the shared list.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;

internal sealed partial class Polygon
{
    /// <summary>
    /// Works on the ring formed by each polygon's Next/Previous links and its CursorIndex. Each
    /// pass of the outer loop resolves at most one collision; the loop ends when a pass finds
    /// nothing, even after the relaxed retry.
    /// </summary>
    private static void ResolveCollisions(List<Polygon> polygons, double tolerance)
    {
        // With fewer than three polygons there is no ring to resolve, so the list is left
        // untouched.
        if (polygons.Count < 3) return;

        // One tracer spans the whole run, so every vertex insertion made by the trace and split
        // calls goes through it and stays consistent across passes.
        var tracer = new PathTracer(polygons);
        // A working copy: entries are removed as polygons lose their cursor, while the original
        // list is still handed to the trace and split methods.
        var pending = new List<Polygon>(polygons);
        bool found;
        // When true, IsPathClear is asked for the looser test. It is set only after a strict pass
        // finds nothing, and it is cleared again once a relaxed pass succeeds.
        bool relaxed = false;
        do
        {
            found = false;
            var bestCost = double.PositiveInfinity;
            Polygon best = null;
            var bestPoint = Vector3D.Zero;
            // Iterates backwards so that RemoveAt(i) does not shift the entries still to be
            // visited.
            for (int i = pending.Count - 1; i >= 0; i--)
            {
                // A polygon whose cursor was cleared, here or by a trace, no longer takes part.
                if (pending[i].CursorIndex == null)
                {
                    pending.RemoveAt(i);
                    continue;
                }

                // Two polygons pointing at each other are the last pair of a ring. Both are
                // unlinked and their cursors cleared, and nothing is traced between them.
                if (pending[i].Next.Next == pending[i])
                {
                    pending[i].Next.Next = null;
                    pending[i].Next.Previous = null;
                    var current = pending[i].CursorIndex.Value;
                    var following = current + 1;
                    pending[i].CursorIndex = null;
                    if (following == pending[i].vertices.Count) following = 0;
                    // If the cursor vertex equals the one after it, the repeated vertex is removed
                    // from this polygon, and the matching cursor vertex is removed from its
                    // partner. This must happen before the partner's cursor is cleared on the next
                    // line.
                    if (pending[i].vertices[current] == pending[i].vertices[following])
                    {
                        pending[i].vertices.RemoveAt(current);
                        pending[i].Next.vertices.RemoveAt(pending[i].Next.CursorIndex.Value);
                    }
                    pending[i].Next.CursorIndex = null;
                    pending[i].Next = null;
                    pending[i].Previous = null;
                    // Only this entry is removed now. The partner is dropped when a scan next
                    // reaches it with its now-null cursor.
                    pending.RemoveAt(i);
                    continue;
                }
                // Only polygons whose start angle exceeds their end angle are scored. A NaN angle
                // also fails this test and is skipped.
                if (!(pending[i].startAngle > pending[i].endAngle)) continue;

                var cursorIndex = pending[i].CursorIndex.Value;
                var nextIndex = cursorIndex + 1;
                if (nextIndex == pending[i].vertices.Count) nextIndex = 0;
                var nextVertex = pending[i].vertices[nextIndex];
                var cursorVertex = pending[i].vertices[cursorIndex];
                var basis = pending[i].BasisY;
                var axis = pending[i].Axis;
                // The start and end directions are BasisY rotated about Axis by the two angles.
                // The apex lies on the line from the cursor vertex along the end direction, scaled
                // by the ratio of two triple products taken along BasisY.
                var startDirection = axis.Rotate(basis, pending[i].startAngle);
                var endDirection = axis.Rotate(basis, pending[i].endAngle);
                var edge = cursorVertex.Minus(nextVertex);
                var normal = edge.Cross(startDirection);
                // If the start and end directions are parallel, the denominator is zero, and the
                // apex becomes infinite or NaN.
                var apex = cursorVertex.Plus(endDirection.Times(normal.Dot(basis) / startDirection.Cross(endDirection).Dot(basis)));
                var toNext = apex - nextVertex;
                // Cost is the length of the two legs from the apex back to the cursor vertex and
                // to the next vertex; the cheapest polygon wins.
                var cost = toNext.Length + (apex - cursorVertex).Length;
                // Ties are not skipped, so a later-scanned polygon with equal cost replaces the
                // earlier one. Because the scan runs backwards, the lower index wins a tie.
                if (cost > bestCost) continue;
                if (!IsPathClear(pending, i, apex, tolerance, relaxed)) continue;
                var reach = cursorVertex.Minus(apex);
                // Apexes too far from the cursor vertex are rejected. For example, with a
                // tolerance of 0.01 the limit is 10000 / 0.01 = 1,000,000 units.
                if (reach.Length > 10000d / tolerance) continue;
                found = true;
                bestPoint = apex;
                best = pending[i];
                bestCost = cost;
            }
            if (found)
            {
                // Classifies the winner by projecting onto the XY plane. It compares the apex
                // offset from the cursor vertex with the end direction, and the offset from the
                // next vertex with the start direction.
                var endVector = best.Axis.Rotate(best.BasisY, best.endAngle);
                var endFlat = endVector.ToVector2D();
                var offset = bestPoint.Minus(best.vertices[best.CursorIndex.Value]);
                var offsetFlat = offset.ToVector2D();
                CutKind kind;
                // The apex lies behind the end direction. If it is also behind the start direction
                // the cut is a Split; otherwise it is Left.
                if (offsetFlat.Dot(endFlat) < 0)
                {
                    var startVector = best.Axis.Rotate(best.BasisY, best.startAngle);
                    var startFlat = startVector.ToVector2D();
                    int nextIndex = best.CursorIndex.Value + 1;
                    if (nextIndex == best.vertices.Count) nextIndex = 0;
                    var offsetNext = bestPoint.Minus(best.vertices[nextIndex]);
                    var offsetNextFlat = offsetNext.ToVector2D();
                    if (offsetNextFlat.Dot(startFlat) < 0)
                    {
                        kind = CutKind.Split;
                    }
                    else
                    {
                        kind = CutKind.Left;
                    }
                }
                else
                {
                    int nextIndex = best.CursorIndex.Value + 1;
                    if (nextIndex == best.vertices.Count) nextIndex = 0;
                    var startVector = best.Axis.Rotate(best.BasisY, best.startAngle);
                    var startFlat = startVector.ToVector2D();
                    var offsetNext = bestPoint.Minus(best.vertices[nextIndex]);
                    // The apex lies ahead of the end direction. Behind the start direction makes
                    // it Right; ahead of both makes it Edge, which only splits an edge through the
                    // tracer.
                    if (offsetNext.ToVector2D().Dot(startFlat) < 0)
                    {
                        kind = CutKind.Right;
                    }
                    else
                    {
                        kind = CutKind.Edge;
                    }
                }

                // A non-split cut is upgraded to Split when the polygon's two chains down from its
                // highest vertex cross each other in XY.
                if (kind != CutKind.Split)
                {
                    // Collects every index sharing the maximum Z; a new higher Z resets the list.
                    var topZ = double.NegativeInfinity;
                    var topIndices = new List<int>();
                    var index = 0;
                    foreach (Vector3D vertex in best.vertices)
                    {
                        if (vertex.Z > topZ)
                        {
                            topZ = vertex.Z;
                            topIndices.Clear();
                            topIndices.Add(index);
                        }
                        else if (vertex.Z == topZ)
                        {
                            topIndices.Add(index);
                        }

                        index++;
                    }

                    int rightStart;
                    int leftStart;
                    // A single top vertex starts both chains. Two adjacent top vertices, for
                    // example 3 and 4, make 3 the left start and 4 the right start. Otherwise, for
                    // example 0 and the last index, the order is swapped, because the pair wraps
                    // around. Only the first two ties are used.
                    if (topIndices.Count == 1)
                        rightStart = leftStart = topIndices[0];
                    else if (topIndices[0] + 1 == topIndices[1])
                    {
                        leftStart = topIndices[0];
                        rightStart = topIndices[1];
                    }
                    else
                    {
                        leftStart = topIndices[1];
                        rightStart = topIndices[0];
                    }

                    // The left chain walks indices downward with wrap-around, from the left start
                    // toward the cursor. It stops before adding the edge that reaches the cursor.
                    var leftLines = new List<DLine2D>();
                    int leftFrom = leftStart;
                    int leftTo = leftFrom - 1;
                    if (leftTo == -1) leftTo = best.vertices.Count - 1;
                    while (leftTo != best.CursorIndex.Value)
                    {
                        leftLines.Add(new DLine2D(best.vertices[leftFrom].ToVector2D(), best.vertices[leftTo].ToVector2D()));
                        leftFrom = leftTo--;
                        if (leftTo == -1) leftTo = best.vertices.Count - 1;
                    }

                    // The right chain walks indices upward with wrap-around, from the right start.
                    // It does include the edge that arrives at the cursor.
                    var rightLines = new List<DLine2D>();
                    for (int rightFrom = rightStart, rightTo = rightFrom + 1;
                        rightFrom != best.CursorIndex.Value;
                        rightFrom = rightTo++)
                    {
                        if (rightTo == best.vertices.Count) rightTo = 0;
                        rightLines.Add(new DLine2D(best.vertices[rightFrom].ToVector2D(), best.vertices[rightTo].ToVector2D()));
                    }

                    bool crossing = false;
                    foreach (DLine2D left in leftLines)
                    {
                        foreach (DLine2D right in rightLines)
                        {
                            DPoint2D hit;
                            // An intersection at the first left line's start point is ignored,
                            // because both chains share that top vertex when there is one top
                            // vertex.
                            if ((hit = Intersections.Intersect(left, right)) != null && hit != leftLines[0].P1)
                            {
                                crossing = true;
                                break;
                            }
                        }

                        if (crossing) break;
                    }

                    if (crossing)
                    {
                        kind = CutKind.Split;
                    }
                }

                // The tracer and the polygon links are changed only here, after the winner is
                // chosen. The next pass rescans with the updated ring.
                switch (kind)
                {
                    case CutKind.Left:
                        TraceLeft(polygons, best, tolerance, tracer);
                        break;

                    case CutKind.Edge:
                        tracer.SplitEdge(bestPoint, best);
                        break;

                    case CutKind.Right:
                        TraceRight(polygons, best, tolerance, tracer);
                        break;

                    case CutKind.Split:
                        SplitPolygon(polygons, best, tolerance, tracer);
                        break;

                    default:
                        throw new InvalidOperationException();
                }
            }

            // This gives two-level retry. A strict pass that finds nothing while polygons remain
            // forces one more pass in relaxed mode. A relaxed pass that succeeds returns to strict
            // mode, and a relaxed pass that fails ends the loop.
            if (relaxed)
            {
                if (found)
                    relaxed = false;
            }
            else if (!found && pending.Count > 0)
            {
                relaxed = true;
                found = true;
            }
        } while (found);
    }

    /// <summary>
    /// Gathers every distinct vertex of all polygons, then runs CollectContactLines once for each
    /// unordered pair of polygons (i &lt; j). The contact states it appends are returned.
    /// </summary>
    private static List<SegmentState> BuildConnections(List<Polygon> polygons, double tolerance)
    {
        var contacts = new List<Pair<Vector3D, Vector3D>>();
        var states = new List<SegmentState>();
        var points = new HashSet<Vector3D>();
        foreach (Polygon polygon in polygons)
        {
            foreach (Vector3D vertex in polygon.vertices)
            {
                points.Add(vertex);
            }
        }

        // The search reach passed to each pair is twice the largest vertex distance among the
        // distinct points.
        var reach = MaxVertexDistance(new List<Vector3D>(points)) * 2;

        for (int i = 0; i < polygons.Count; i++)
        {
            for (int j = i + 1; j < polygons.Count; j++)
            {
                CollectContactLines(contacts, states, polygons[i], polygons[j], reach, tolerance);
            }
        }

        return states;
    }

    /// <summary>
    /// Handles a Left cut. It casts a ray from the vertex after the cursor along the start
    /// direction and enters the polygon's boundary where the ray crosses it. It then walks
    /// neighbouring polygons from edge to edge, crossing each fold line, until it reaches
    /// polygon.Next. If the ray hits nothing, it falls back to SplitPolygon.
    /// </summary>
    private static void TraceLeft(List<Polygon> polygons, Polygon polygon, double tolerance, PathTracer tracer)
    {
        var segments = new List<DLine3D>(EnumerateSegments(polygon));
        // The last segment is left out of the ray test.
        segments.RemoveAt(segments.Count - 1);
        int segmentIndex = 0;
        Vector3D entry = Vector3D.Zero;
        bool hit = false;
        var direction = polygon.Axis.Rotate(polygon.BasisY, polygon.startAngle).ToVector2D().Normalized();
        double extent = double.NegativeInfinity;
        int nextIndex = polygon.CursorIndex.Value + 1;
        if (nextIndex == polygon.vertices.Count) nextIndex = 0;
        var origin = polygon.vertices[nextIndex];
        foreach (var vertex in polygon.vertices)
        {
            // The largest absolute projection of any vertex onto the ray direction. Doubling it in
            // the next step makes the ray long enough to cross the whole polygon.
            extent = System.Math.Max(extent, System.Math.Abs(direction.Dot(vertex.Minus(origin).ToVector2D())));
        }
        var ray = new DLine2D(origin.ToVector2D(), origin.ToVector2D().Plus(direction.Times(extent * 2)));
        foreach (var segment in segments)
        {
            DPoint2D crossing;
            if ((crossing = Intersections.Intersect(segment, ray)) != null)
            {
                Vector2D segmentEnd = segment.P2.ToVector2D();
                Vector2D toEnd = segmentEnd.Minus(ray.P1.ToVector2D());
                Vector2D rayDisplacement = ray.Displacement;
                Vector2D rayDirection = rayDisplacement.Normalized();
                // A crossing whose segment end lies more than the tolerance on the RotateNeg90
                // side of the ray is passed over. The index still advances, so it keeps matching
                // the segment list.
                if (toEnd.Dot(rayDirection.RotateNeg90()) > tolerance) { segmentIndex++; continue; }
                var reference = polygon.vertices[0];
                // Lifts the 2D crossing onto the polygon's plane, treating BasisY as the plane
                // normal: z = ref.Z − (Δxy · normal.xy) / normal.Z. This needs BasisY.Z to be
                // nonzero.
                entry = new Vector3D(crossing.X, crossing.Y, reference.Z - crossing.ToVector2D().Minus(reference.ToVector2D()).Dot(polygon.BasisY.ToVector2D()) / polygon.BasisY.Z);
                // The entry is passed by ref, so the tracer may replace it. The value kept
                // afterwards is what goes into the path.
                tracer.InsertWithRotation(polygon, segmentIndex, ref entry);
                hit = true;
                break;
            }
            else if (ray.IsLeftOfOrOnLine(segment.P1) || (ray.IsLeftOfOrOnLine(segment.P2) && Intersections.Distance(ray, segment.P1) < tolerance / 4))
            {
                // A segment whose start touches the ray, or lies on its left, is entered at that
                // start vertex instead of at a computed crossing.
                entry = segment.P13D.ToVector3D();
                tracer.InsertWithRotation(polygon, segmentIndex, ref entry);
                hit = true;
                break;
            }
            segmentIndex++;
        }

        if (!hit)
        {
            SplitPolygon(polygons, polygon, tolerance, tracer);
        }
        else
        {
            // The entered edge's endpoints come from the segment list built before the insertion.
            // They are used to find the contour on the other side of the edge.
            var edgeStart = segments[segmentIndex].P13D.ToVector3D();
            var edgeEnd = segments[segmentIndex].P23D.ToVector3D();
            var path = new List<Vector3D>();
            path.Add(entry);
            var neighbours = tracer.FindSharedContours(edgeStart, edgeEnd, polygon);
            var current = neighbours[0];
            int skipped = 0;
            // Each iteration either crosses into a neighbour or increments skipped and retries the
            // same polygon, starting further along its edges.
            while (current != polygon.Next)
            {
                // Taken before the segment list is rebuilt; it later tells InsertEdgePair where
                // the entry edge ends in this polygon.
                var endIndex = current.vertices.IndexOf(edgeEnd);
                segments = new List<DLine3D>(EnumerateSegments(current));
                int offset = 0;
                // offset is the index of the segment that starts at edgeEnd. If no segment starts
                // there, it equals the segment count.
                foreach (var line in segments)
                {
                    if (line.P13D.ToVector3D() == edgeEnd)
                    {
                        break;
                    }
                    offset++;
                }
                // Rotates the list so it begins just after that segment and drops the segment
                // itself. For example, with five segments and offset 2, [s0..s4] becomes [s3, s4,
                // s0, s1].
                segments.AddRange(segments.GetRange(0, offset));
                segments.RemoveRange(0, offset + 1);
                // Skips the candidates rejected on earlier retries of this same polygon.
                for (int k = 0; k < skipped; k++)
                {
                    segments.RemoveAt(0);
                }
                // Leading edges that no other contour shares cannot lead onward, so they are
                // discarded.
                while (segments.Count > 0 && tracer.FindSharedContours(segments[0].P13D.ToVector3D(), segments[0].P23D.ToVector3D(), current).Count == 0)
                {
                    segments.RemoveAt(0);
                }
                var nextStart = new Vector3D();
                var nextEnd = new Vector3D();
                var exitPoint = new Vector3D();
                var entryPoint = new Vector3D();
                // If the polygon has the same axis as polygon.Previous within tolerance/10, no
                // fold is crossed. The path exits at the start of the first remaining edge, and
                // the rotated list is rebuilt if filtering emptied it.
                if (polygon.Previous.Axis.Minus(current.Axis).Length < tolerance / 10)
                {
                    if (segments.Count == 0)
                    {
                        segments = new List<DLine3D>(EnumerateSegments(current));
                        segments.AddRange(segments.GetRange(0, offset));
                        segments.RemoveRange(0, offset + 1);
                    }
                    var first = segments[0];
                    exitPoint = first.P13D.ToVector3D();
                    entryPoint = tracer.Resolve(path[path.Count - 1]);
                    nextStart = first.P13D.ToVector3D();
                    nextEnd = first.P23D.ToVector3D();
                }
                else
                {
                    // Otherwise a fold ray is cast from the current path end. Its direction is the
                    // current axis rotated by the fold angle between polygon.Previous and this
                    // polygon, and its length uses the same doubled-extent rule as the first ray.
                    var foldAngle = ComputeFoldAngle(polygon.Previous.Axis, current.Axis);
                    var foldAxis = current.Axis.Rotate(current.BasisY, foldAngle);
                    var foldDirection = foldAxis.ToVector2D().Normalized();
                    var pathEnd = path[path.Count - 1].ToVector2D();
                    var reach = double.NegativeInfinity;
                    foreach (var point in current.vertices)
                    {
                        reach = System.Math.Max(reach, System.Math.Abs(point.ToVector2D().Minus(pathEnd).Dot(foldDirection)));
                    }
                    var foldRay = new DLine2D(pathEnd, pathEnd.Plus(foldDirection.Times(reach * 2)));
                    // With no shared edge left, the path exits at the start of the first edge of
                    // the rotated list.
                    if (segments.Count == 0)
                    {
                        segments = new List<DLine3D>(EnumerateSegments(current));
                        segments.AddRange(segments.GetRange(0, offset));
                        segments.RemoveRange(0, offset + 1);
                        exitPoint = segments[0].P13D.ToVector3D();
                        entryPoint = tracer.Resolve(path[path.Count - 1]);
                        nextStart = segments[0].P13D.ToVector3D();
                        nextEnd = segments[0].P23D.ToVector3D();
                    }
                    else
                    {
                        foreach (var candidate in segments)
                        {
                            DPoint2D foldCrossing;
                            if ((foldCrossing = Intersections.Intersect(candidate, foldRay)) != null)
                            {
                                // Crossings whose edge ends on the right of the fold ray are
                                // passed over in favour of a later edge.
                                if (foldRay.IsRightOfLine(candidate.P2)) continue;
                                var anchor = current.vertices[0];
                                // Same plane lift as the entry point, using this polygon's first
                                // vertex and BasisY.
                                var z = anchor.Z - foldCrossing.ToVector2D().Minus(anchor.ToVector2D()).Dot(current.BasisY.ToVector2D()) / current.BasisY.Z;
                                exitPoint = new Vector3D(foldCrossing.X, foldCrossing.Y, z);
                                // The path end is resolved through the tracer, because earlier
                                // insertions may have replaced that vertex.
                                entryPoint = tracer.Resolve(path[path.Count - 1]);
                                nextStart = candidate.P13D.ToVector3D();
                                nextEnd = candidate.P23D.ToVector3D();
                                break;
                            }
                            else if (foldRay.IsLeftOfOrOnLine(candidate.P1) || (foldRay.IsLeftOfOrOnLine(candidate.P2) && Intersections.Distance(foldRay, candidate.P1) < tolerance / 4))
                            {
                                exitPoint = candidate.P13D.ToVector3D();
                                entryPoint = tracer.Resolve(path[path.Count - 1]);
                                nextStart = candidate.P13D.ToVector3D();
                                nextEnd = candidate.P23D.ToVector3D();
                                break;
                            }
                        }
                    }
                }

                // The contour across the chosen exit edge is the next polygon to walk.
                var shared = tracer.FindSharedContours(nextStart, nextEnd, current);
                // The walk advances only onto a contour that lies in the forward arc between this
                // polygon and the origin. A lone shared contour outside that arc, or none at all,
                // counts as a skip, and the next retry starts one edge later.
                if (shared.Count == 0 || (shared.Count == 1 && !IsInArcForward(polygons, polygon, current, shared[0])))
                {
                    skipped++;
                }
                else
                {
                    // Inserts the exit and entry points into this polygon between the entry edge's
                    // end and the exit edge's end. Both points come back by ref, and the path
                    // records the values the tracer kept.
                    tracer.InsertEdgePair(current, current.vertices.IndexOf(nextEnd), endIndex, ref exitPoint, ref entryPoint);
                    path[path.Count - 1] = entryPoint;
                    path.Add(exitPoint);
                    // The edge endpoints are re-resolved, because the insertion may have replaced
                    // those vertices.
                    edgeStart = tracer.Resolve(nextStart);
                    edgeEnd = tracer.Resolve(nextEnd);
                    current = shared[0];
                    skipped = 0;
                }
            }

            // On polygon.Next, the final path point is placed at the position of the entered
            // edge's end.
            var endPosition = current.vertices.IndexOf(edgeEnd);
            var last = path[path.Count - 1];
            tracer.AppendAtCursor(current, endPosition, ref last);
            path[path.Count - 1] = last;
            var previous = polygon.Previous;
            // Inserts the whole path into polygon.Previous and links Previous directly to the
            // polygon reached. This bypasses the traced polygon in the ring.
            tracer.InsertRun(previous, path);
            current.Previous = previous;
            previous.Next = current;
            // The fold angle between the new neighbours is split with opposite signs: −angle
            // becomes Previous's end angle and +angle becomes the start angle of the polygon
            // reached.
            var angle = ComputeFoldAngle(previous.Axis, current.Axis);
            previous.endAngle = -angle;
            current.startAngle = angle;
            // polygon is detached from the ring, and its cursor is cleared.
            polygon.CursorIndex = null;
            polygon.Next = null;
            polygon.Previous = null;
        }
    }

    /// <summary>
    /// Mirror of TraceLeft for a Right cut. Here the ray starts at the cursor vertex along the end
    /// direction, edges come from EnumerateEdges, and the side tests are reversed. The walk runs
    /// until it reaches polygon.Previous, and the path ends up reversed in polygon.Next.
    /// </summary>
    private static void TraceRight(List<Polygon> polygons, Polygon polygon, double tolerance, PathTracer tracer)
    {
        var segments = new List<DLine3D>(EnumerateEdges(polygon));
        segments.RemoveAt(segments.Count - 1);
        int segmentIndex = 0;
        Vector3D entry = Vector3D.Zero;
        bool hit = false;
        Vector2D direction = polygon.Axis.Rotate(polygon.BasisY, polygon.endAngle).ToVector2D().Normalized();
        double extent = double.NegativeInfinity;
        Vector3D origin = polygon.vertices[polygon.CursorIndex.Value];
        foreach (var vertex in polygon.vertices)
        {
            extent = System.Math.Max(extent, System.Math.Abs(direction.Dot(vertex.Minus(origin).ToVector2D())));
        }
        var ray = new DLine2D(origin.ToVector2D(), origin.ToVector2D().Plus(direction.Times(extent * 2)));
        foreach (var segment in segments)
        {
            DPoint2D crossing;
            if ((crossing = Intersections.Intersect(segment, ray)) != null)
            {
                // A crossing whose segment ends left of the ray is passed over, with the index
                // kept in step.
                if (ray.IsLeftOfLine(segment.P2)) { segmentIndex++; continue; }
                var reference = polygon.vertices[0];
                // Same plane lift as in TraceLeft: BasisY is used as the plane normal, and
                // BasisY.Z must be nonzero.
                entry = new Vector3D(crossing.X, crossing.Y, reference.Z - crossing.ToVector2D().Minus(reference.ToVector2D()).Dot(polygon.BasisY.ToVector2D()) / polygon.BasisY.Z);
                tracer.InsertAfterCursor(polygon, segmentIndex, ref entry);
                hit = true;
                break;
            }
            else if (ray.IsRightOfOrOnLine(segment.P1) || (ray.IsRightOfOrOnLine(segment.P2) && Intersections.Distance(ray, segment.P1) < tolerance / 4))
            {
                entry = segment.P13D.ToVector3D();
                tracer.InsertAfterCursor(polygon, segmentIndex, ref entry);
                hit = true;
                break;
            }
            segmentIndex++;
        }

        if (!hit)
        {
            SplitPolygon(polygons, polygon, tolerance, tracer);
        }
        else
        {
            var edgeStart = segments[segmentIndex].P13D.ToVector3D();
            var edgeEnd = segments[segmentIndex].P23D.ToVector3D();
            var path = new List<Vector3D>();
            path.Add(entry);
            var neighbours = tracer.FindSharedContours(edgeStart, edgeEnd, polygon);
            var current = neighbours[0];
            int skipped = 0;
            // Same walk structure as TraceLeft: rotate the edge list past edgeEnd, skip the edges
            // rejected earlier, and drop edges with no neighbour. The walk ends at
            // polygon.Previous instead of polygon.Next.
            while (current != polygon.Previous)
            {
                var endIndex = current.vertices.IndexOf(edgeEnd);
                segments = new List<DLine3D>(EnumerateEdges(current));
                int offset = 0;
                foreach (var line in segments)
                {
                    if (line.P13D.ToVector3D() == edgeEnd)
                    {
                        break;
                    }
                    offset++;
                }
                segments.AddRange(segments.GetRange(0, offset));
                segments.RemoveRange(0, offset + 1);
                for (int k = 0; k < skipped; k++)
                {
                    segments.RemoveAt(0);
                }
                while (segments.Count > 0 && tracer.FindSharedContours(segments[0].P13D.ToVector3D(), segments[0].P23D.ToVector3D(), current).Count == 0)
                {
                    segments.RemoveAt(0);
                }
                var nextStart = new Vector3D();
                var nextEnd = new Vector3D();
                var exitPoint = new Vector3D();
                var entryPoint = new Vector3D();
                // The no-fold case compares against polygon.Next's axis, because this walk heads
                // in the other direction around the ring.
                if (polygon.Next.Axis.Minus(current.Axis).Length < tolerance / 10)
                {
                    if (segments.Count == 0)
                    {
                        segments = new List<DLine3D>(EnumerateEdges(current));
                        segments.AddRange(segments.GetRange(0, offset));
                        segments.RemoveRange(0, offset + 1);
                    }
                    var first = segments[0];
                    exitPoint = first.P13D.ToVector3D();
                    entryPoint = tracer.Resolve(path[path.Count - 1]);
                    nextStart = first.P13D.ToVector3D();
                    nextEnd = first.P23D.ToVector3D();
                }
                else
                {
                    var foldAngle = ComputeFoldAngle(current.Axis, polygon.Next.Axis);
                    // The fold angle is taken from this polygon to polygon.Next and applied
                    // negated, so the ray turns the opposite way to TraceLeft.
                    var foldAxis = current.Axis.Rotate(current.BasisY, -foldAngle);
                    var foldDirection = foldAxis.ToVector2D().Normalized();
                    var pathEnd = path[path.Count - 1].ToVector2D();
                    var reach = double.NegativeInfinity;
                    foreach (var point in current.vertices)
                    {
                        reach = System.Math.Max(reach, System.Math.Abs(point.ToVector2D().Minus(pathEnd).Dot(foldDirection)));
                    }
                    var foldRay = new DLine2D(pathEnd, pathEnd.Plus(foldDirection.Times(reach * 2)));
                    if (segments.Count == 0)
                    {
                        segments = new List<DLine3D>(EnumerateEdges(current));
                        segments.AddRange(segments.GetRange(0, offset));
                        segments.RemoveRange(0, offset + 1);
                        exitPoint = segments[0].P13D.ToVector3D();
                        entryPoint = tracer.Resolve(path[path.Count - 1]);
                        nextStart = segments[0].P13D.ToVector3D();
                        nextEnd = segments[0].P23D.ToVector3D();
                    }
                    else
                    {
                        foreach (var candidate in segments)
                        {
                            DPoint2D foldCrossing;
                            if ((foldCrossing = Intersections.Intersect(candidate, foldRay)) != null)
                            {
                                var candidateEnd = candidate.P2.ToVector2D();
                                var toEnd = candidateEnd.Minus(foldRay.P1.ToVector2D());
                                var rayDirection = foldRay.Displacement.Normalized();
                                // Crossings whose edge end lies more than the tolerance on the
                                // Rotate90 side of the fold ray are passed over.
                                if (toEnd.Dot(rayDirection.Rotate90()) > tolerance) continue;
                                var anchor = current.vertices[0];
                                var x = foldCrossing.X;
                                var y = foldCrossing.Y;
                                var z = anchor.Z - foldCrossing.ToVector2D().Minus(anchor.ToVector2D()).Dot(current.BasisY.ToVector2D()) / current.BasisY.Z;
                                exitPoint = new Vector3D(x, y, z);
                                entryPoint = tracer.Resolve(path[path.Count - 1]);
                                nextStart = candidate.P13D.ToVector3D();
                                nextEnd = candidate.P23D.ToVector3D();
                                break;
                            }
                            else if (foldRay.IsRightOfOrOnLine(candidate.P1) || (foldRay.IsRightOfOrOnLine(candidate.P2) && Intersections.Distance(foldRay, candidate.P1) < tolerance / 4))
                            {
                                exitPoint = candidate.P13D.ToVector3D();
                                entryPoint = tracer.Resolve(path[path.Count - 1]);
                                nextStart = candidate.P13D.ToVector3D();
                                nextEnd = candidate.P23D.ToVector3D();
                                break;
                            }
                        }
                    }
                }

                var shared = tracer.FindSharedContours(nextStart, nextEnd, current);
                // The backward arc test replaces the forward one, so the walk only moves toward
                // polygon.Previous.
                if (shared.Count == 0 || (shared.Count == 1 && !IsInArcBackward(polygons, polygon, current, shared[0])))
                {
                    skipped++;
                }
                else
                {
                    // The insertion bounds are in the opposite order to TraceLeft (entry edge end
                    // first), and so are the two ref points.
                    tracer.InsertEdgePair(current, endIndex, current.vertices.IndexOf(nextEnd), ref entryPoint, ref exitPoint);
                    path[path.Count - 1] = entryPoint;
                    path.Add(exitPoint);
                    edgeStart = tracer.Resolve(nextStart);
                    edgeEnd = tracer.Resolve(nextEnd);
                    current = shared[0];
                    skipped = 0;
                }
            }

            var endPosition = current.vertices.IndexOf(edgeEnd);
            var last = path[path.Count - 1];
            // The final path point is inserted into the polygon reached at the position of the
            // entered edge's end, and the path keeps the value the tracer returns.
            tracer.InsertPoint(current, endPosition, ref last);
            path[path.Count - 1] = last;

            var next = polygon.Next;
            // The path goes into polygon.Next in reverse order. Then the polygon reached and Next
            // are linked, which removes the traced polygon from the ring.
            tracer.InsertReversedRun(next, path);
            current.Next = next;
            next.Previous = current;
            // As in TraceLeft, the fold angle is split with opposite signs: −angle becomes the end
            // angle of the polygon reached and +angle becomes Next's start angle.
            var angle = ComputeFoldAngle(current.Axis, next.Axis);
            current.endAngle = -angle;
            polygon.Next.startAngle = angle;
            polygon.CursorIndex = null;
            polygon.Next = null;
            polygon.Previous = null;
        }
    }

    /// <summary>
    /// Tells whether the candidate lies strictly on the cyclic arc that runs from current forward
    /// in the list until origin. For example, in a six-entry list with origin 1 and current 4,
    /// indices 5 and 0 return true and 2 returns false. When origin equals current the result is
    /// false.
    /// </summary>
    private static bool IsInArcForward(List<Polygon> polygons, Polygon origin, Polygon current, Polygon candidate)
    {
        int originIndex = polygons.IndexOf(origin);
        int currentIndex = polygons.IndexOf(current);
        int candidateIndex = polygons.IndexOf(candidate);
        if (originIndex < currentIndex)
            return originIndex > candidateIndex || candidateIndex > currentIndex;
        return currentIndex < candidateIndex && candidateIndex < originIndex;
    }

    /// <summary>
    /// Tells whether the candidate lies strictly on the cyclic arc that runs from current backward
    /// in the list until origin. For example, with origin 4 and current 1, indices 0 and 5 return
    /// true and 2 returns false. When origin equals current the result is false.
    /// </summary>
    private static bool IsInArcBackward(List<Polygon> polygons, Polygon origin, Polygon current, Polygon candidate)
    {
        int originIndex = polygons.IndexOf(origin);
        int currentIndex = polygons.IndexOf(current);
        int candidateIndex = polygons.IndexOf(candidate);
        if (currentIndex < originIndex)
            return currentIndex > candidateIndex || candidateIndex > originIndex;
        return originIndex < candidateIndex && candidateIndex < currentIndex;
    }
}
