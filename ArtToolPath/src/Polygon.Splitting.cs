/*
 * Splits a polygon below its highest vertex or adjacent pair of highest vertices. From there it
 * walks the outline in plan (XY) both ways toward the cursor vertex and keeps the shortest pair of
 * walks whose lines cross each other. The outline between the two walks, closed by the crossing
 * lifted onto the polygon's plane, goes to the PathTracer through SetVertices. A cut path then
 * grows from that point across the neighbouring polygons, one step per pass on whichever side's
 * candidate point is nearer, and each step's points are written into the neighbours through the
 * tracer. When one side's polygon reports HasIndex, the other side is walked alone until it does
 * too; the two end polygons are then trimmed to the path, linked through Previous and Next, and
 * given opposite fold angles. If no crossing is found, the edge after the cursor vertex is split
 * at its midpoint instead.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;

internal sealed partial class Polygon
{
    /// <summary>
    /// Precondition: polygon.CursorIndex has a value and polygon has at least one vertex, since
    /// peaks[0] is read unconditionally. Every index walk below wraps modulo
    /// polygon.vertices.Count, so the outline is treated as closed. toolSize sets the distance
    /// tolerances: a sixteenth of it for near-coincident points and a quarter of it for edges near
    /// the probe.
    /// </summary>
    private static void SplitPolygon(List<Polygon> polygons, Polygon polygon, double toolSize, PathTracer tracer)
    {
        int peakStart;
        int peakEnd;
        // Starts below every real height, so the first vertex always becomes the first peak.
        double highest = double.NegativeInfinity;

        // Collects the indices of all vertices tied at the greatest Z, in list order; a strictly
        // higher vertex clears the earlier ties. For Z values 1, 5, 3, 5 the list ends as [1, 3].
        List<int> peaks = new List<int>();
        int index = 0;
        foreach (Vector3D vertex in polygon.vertices)
        {
            if (vertex.Z > highest)
            {
                highest = vertex.Z;
                peaks.Clear();
                peaks.Add(index);
            }
            else if (vertex.Z == highest)
            {
                peaks.Add(index);
            }
            index++;
        }
        // Only the first two tied peaks are used. When peaks[1] directly follows peaks[0], the top
        // runs from peaks[0] to peaks[1]. Any other pair is taken in reverse order, which for
        // peaks [0, n-1] makes the top run from n-1 across the wrap to 0.
        if (peaks.Count == 1)
        {
            peakStart = peaks[0];
            peakEnd = peaks[0];
        }
        else
        {
            if (peaks[0] + 1 == peaks[1])
            {
                peakStart = peaks[0];
                peakEnd = peaks[1];
            }
            else
            {
                peakStart = peaks[1];
                peakEnd = peaks[0];
            }
        }

        // Walks backwards from peakStart, adding one plan-view line per step that starts at the
        // nearer vertex. The walk stops when the next vertex would be the cursor, so the edge
        // between the cursor and its successor is never included. If peakStart directly follows
        // the cursor, the list stays empty.
        List<DLine2D> backLines = new List<DLine2D>();
        int backFrom = peakStart;
        int backTo = backFrom - 1;
        if (backTo == -1) { backTo = polygon.vertices.Count - 1; }
        while (backTo != polygon.CursorIndex.Value)
        {
            backLines.Add(new DLine2D(polygon.vertices[backFrom].ToVector2D(), polygon.vertices[backTo].ToVector2D()));
            backFrom = backTo--;
            if (backTo == -1) { backTo = polygon.vertices.Count - 1; }
        }

        // Walks forwards from peakEnd and, unlike the backward walk, includes the edge that
        // arrives at the cursor vertex. Together the two walks cover every edge except cursor to
        // cursor+1, which is the edge the fallback below splits. Example with 6 vertices, peak 3
        // and cursor 0: the back lines are 3-2 and 2-1, and the forward lines are 3-4, 4-5 and
        // 5-0.
        List<DLine2D> forwardLines = new List<DLine2D>();
        int forwardFrom = peakEnd;
        int forwardTo = forwardFrom + 1;
        if (forwardTo == polygon.vertices.Count) { forwardTo = 0; }
        while (forwardFrom != polygon.CursorIndex.Value)
        {
            forwardLines.Add(new DLine2D(polygon.vertices[forwardFrom].ToVector2D(), polygon.vertices[forwardTo].ToVector2D()));
            forwardFrom = forwardTo++;
            if (forwardTo == polygon.vertices.Count) { forwardTo = 0; }
        }

        // Holds the best meeting so far: the plan-view crossing point, the indices of the back and
        // forward lines it lies on, and the summed walk length to reach it.
        double bestLength = double.PositiveInfinity;
        DPoint2D crossing = null;
        int backSegment = -1;
        int forwardSegment = -1;
        bool adjacent = false;

        int backIndex = 0;
        // Tries every back line against every forward line. A crossing at the start of the first
        // back line (vertices[peakStart]) is ignored: with a single peak both walks begin at that
        // point, and it would otherwise count as a meeting of length zero.
        foreach (DLine2D backLine in backLines)
        {
            int forwardIndex = 0;
            foreach (DLine2D forwardLine in forwardLines)
            {
                DPoint2D point = Intersections.Intersect(backLine, forwardLine);
                if (point != null && point != backLines[0].P1)
                {
                    // The walk length to the crossing is the full plan length of every line before
                    // each hit line, plus the distance from each hit line's start to the crossing.
                    // Example: back lines of length 2 and 3 with the hit 1 unit into the second,
                    // and a forward hit 4 units into the first, give 2 + 1 + 0 + 4 = 7.
                    double length = 0;
                    for (int k = 0; k < backIndex; k++) { length += Methods.Length2D(backLines[k]); }
                    for (int k = 0; k < forwardIndex; k++) { length += Methods.Length2D(forwardLines[k]); }
                    length += DPoint2D.Distance(backLines[backIndex].P1, point);
                    length += DPoint2D.Distance(forwardLines[forwardIndex].P1, point);

                    if (length < bestLength)
                    {
                        bestLength = length;
                        crossing = point;
                        backSegment = backIndex;
                        forwardSegment = forwardIndex;
                        // Once the best meeting lies on the first line of both walks, both loops
                        // stop without testing the remaining pairs.
                        if (backIndex == 0 && forwardIndex == 0)
                        {
                            adjacent = true;
                            break;
                        }
                    }
                }
                forwardIndex++;
            }
            if (adjacent) { break; }
            backIndex++;
        }

        // Reached when no meeting was found, which includes the case where either walk is empty.
        // The edge from the cursor to the next vertex is split at its midpoint through the tracer,
        // and nothing else changes here.
        if (crossing == null)
        {
            Vector3D cursorPoint = polygon.vertices[polygon.CursorIndex.Value];
            int nextIndex = polygon.CursorIndex.Value + 1;
            if (nextIndex == polygon.vertices.Count) { nextIndex = 0; }
            Vector3D nextPoint = polygon.vertices[nextIndex];
            tracer.SplitEdge(cursorPoint.Plus(nextPoint).Divide(2), polygon);
            return;
        }

        // Trims each walk to end exactly at the crossing. The lines before the hit line are kept
        // whole. The hit line is kept in full if the crossing is its end, or cut short at the
        // crossing unless the crossing is its start. In every case the last line of backPath ends
        // at the crossing, which becomes the apex below.
        List<DLine2D> backPath = new List<DLine2D>();
        for (int k = 0; k < backSegment; k++) { backPath.Add(backLines[k]); }
        if (crossing == backLines[backSegment].P2) { backPath.Add(backLines[backSegment]); }
        else if (crossing != backLines[backSegment].P1) { backPath.Add(new DLine2D(backLines[backSegment].P1, crossing)); }

        List<DLine2D> forwardPath = new List<DLine2D>();
        for (int k = 0; k < forwardSegment; k++) { forwardPath.Add(forwardLines[k]); }
        if (crossing == forwardLines[forwardSegment].P2) { forwardPath.Add(forwardLines[forwardSegment]); }
        else if (crossing != forwardLines[forwardSegment].P1) { forwardPath.Add(new DLine2D(forwardLines[forwardSegment].P1, crossing)); }

        // Builds the outline of the part being cut away, in the polygon's own order. It holds the
        // peak vertex or pair, preceded by the original vertices the back path passes and followed
        // by those the forward path passes. Each loop takes Count - 1 vertices because each path's
        // final point is the crossing, which is added separately as the apex. Example: peak 3, a
        // backPath of 2 lines and a forwardPath of 3 lines give vertices 2, 3, 4, 5.
        List<Vector3D> cut = new List<Vector3D>();
        if (peakStart == peakEnd) { cut.Add(polygon.vertices[peakStart]); }
        else
        {
            cut.Add(polygon.vertices[peakStart]);
            cut.Add(polygon.vertices[peakEnd]);
        }
        int backVertex = peakStart;
        for (int k = 1; k < backPath.Count; k++)
        {
            if ((backVertex -= 1) == -1) { backVertex = polygon.vertices.Count - 1; }
            cut.Insert(0, polygon.vertices[backVertex]);
        }
        int forwardVertex = peakEnd;
        for (int k = 1; k < forwardPath.Count; k++)
        {
            if ((forwardVertex += 1) == polygon.vertices.Count) { forwardVertex = 0; }
            cut.Add(polygon.vertices[forwardVertex]);
        }
        // The crossing has only plan coordinates, so its height is solved on the plane through
        // vertices[peakStart] with BasisY as its normal: z = z0 - (xy - xy0)·BasisY.xy / BasisY.z.
        // This needs BasisY.Z to be non-zero. Example: reference (0, 0, 10), BasisY (0, 1, 2) and
        // apex (3, 4) give a dot product of 4, so z = 10 - 4 / 2 = 8.
        Vector2D apex = backPath[backPath.Count - 1].P2.ToVector2D();
        Vector3D reference = polygon.vertices[peakStart];
        double referenceZ = reference.Z;
        double apexZ = referenceZ - apex.Minus(reference.ToVector2D()).Dot(polygon.BasisY.ToVector2D()) / polygon.BasisY.Z;
        cut.Add(new Vector3D(apex.X, apex.Y, apexZ));

        // These are the original indices of the first and last cut vertices and of their outside
        // neighbours, each wrapped into range. Example with 6 vertices, peak 3, backPath 2 and
        // forwardPath 3: firstIndex 2, beforeFirst 1, lastIndex 5, and afterLast 6, which wraps to
        // 0.
        int firstIndex = peakStart - backPath.Count + 1;
        if (firstIndex < 0) { firstIndex += polygon.vertices.Count; }
        int beforeFirst = firstIndex - 1;
        if (beforeFirst == -1) { beforeFirst = polygon.vertices.Count - 1; }
        int lastIndex = peakEnd + forwardPath.Count - 1;
        if (lastIndex >= polygon.vertices.Count) { lastIndex -= polygon.vertices.Count; }
        int afterLast = lastIndex + 1;
        if (afterLast == polygon.vertices.Count) { afterLast = 0; }

        // These four vertices are read before tracer.SetVertices receives the polygon and the cut.
        // The edge leftPrevious→leftStart enters the cut part and rightStart→rightNext leaves it,
        // and these two edges pick the polygons that start each side of the cut path.
        Vector3D leftStart = polygon.vertices[firstIndex];
        Vector3D leftPrevious = polygon.vertices[beforeFirst];
        Vector3D rightStart = polygon.vertices[lastIndex];
        Vector3D rightNext = polygon.vertices[afterLast];

        // Each side starts from the first polygon FindSharedContours returns for its edge; an
        // empty result would make shared[0] throw.
        tracer.SetVertices(polygon, cut);
        List<Polygon> shared = tracer.FindSharedContours(leftStart, leftPrevious, polygon);
        Polygon left = shared[0];
        shared = tracer.FindSharedContours(rightStart, rightNext, polygon);
        Polygon right = shared[0];

        // The cut path starts at the apex. lastSide records which side last received points.
        // leftSkip and rightSkip count edges to pass over after a chosen edge turned out to have
        // no polygon beyond it.
        List<Vector3D> path = new List<Vector3D>();
        path.Add(cut[cut.Count - 1]);
        CutKind lastSide = CutKind.None;
        int rightSkip = 0;
        int leftSkip = 0;

        // Each pass finds one candidate point on each side and advances only the side whose point
        // is nearer the path's end in plan. The loop ends as soon as the current left or right
        // polygon reports HasIndex.
        while (!left.HasIndex() && !right.HasIndex())
        {
            // Rotates the left edge list so it begins with the edge after the one starting at
            // leftStart. It then drops leading edges that FindSharedContours finds no polygon
            // across, counting them in leftFree. Example: edges e0..e4 with leftStart at e1's
            // start become e2, e3, e4, e0.
            List<DLine3D> leftEdges = new List<DLine3D>(EnumerateEdges(left));
            int leftOffset = 0;
            foreach (DLine3D edge in leftEdges)
            {
                if (edge.P13D.ToVector3D() == leftStart) { break; }
                leftOffset++;
            }
            leftEdges.AddRange(leftEdges.GetRange(0, leftOffset));
            leftEdges.RemoveRange(0, leftOffset + 1);
            int leftFree = 0;
            while (tracer.FindSharedContours(leftEdges[0].P13D.ToVector3D(), leftEdges[0].P23D.ToVector3D(), left).Count == 0)
            {
                leftEdges.RemoveAt(0);
                leftFree++;
            }

            // Does the same preparation for the right polygon through EnumerateSegments. The index
            // arithmetic below steps through right.vertices downwards, mirroring the upward steps
            // on the left.
            List<DLine3D> rightEdges = new List<DLine3D>(EnumerateSegments(right));
            int rightOffset = 0;
            foreach (DLine3D edge in rightEdges)
            {
                if (edge.P13D.ToVector3D() == rightStart) { break; }
                rightOffset++;
            }
            rightEdges.AddRange(rightEdges.GetRange(0, rightOffset));
            rightEdges.RemoveRange(0, rightOffset + 1);
            int rightFree = 0;
            while (tracer.FindSharedContours(rightEdges[0].P13D.ToVector3D(), rightEdges[0].P23D.ToVector3D(), right).Count == 0)
            {
                rightEdges.RemoveAt(0);
                rightFree++;
            }

            // An edge whose only neighbour is the current right polygon gives the left side no way
            // onward. Such edges are stepped over and counted in leftShift.
            List<Polygon> leftNeighbours = tracer.FindSharedContours(leftEdges[0].P13D.ToVector3D(), leftEdges[0].P23D.ToVector3D(), left);
            int leftShift = 0;
            while (leftNeighbours.Count == 1 && leftNeighbours[0] == right)
            {
                leftShift++;
                leftNeighbours = tracer.FindSharedContours(leftEdges[leftShift].P13D.ToVector3D(), leftEdges[leftShift].P23D.ToVector3D(), left);
            }
            // Finds the candidate left edge by index: leftPrevious's position plus the free and
            // shifted edges, wrapped once. leftPoint is the edge's start vertex. Example with 8
            // vertices: leftPrevious at 6, leftFree 1 and leftShift 2 give 9, which wraps to 1, so
            // the edge runs from vertex 1 to vertex 2.
            int leftIndex = left.vertices.IndexOf(leftPrevious);
            leftIndex += leftFree + leftShift;
            if (leftIndex >= left.vertices.Count) { leftIndex -= left.vertices.Count; }
            Vector3D leftPoint;
            Vector3D leftEdgeStart = leftPoint = left.vertices[leftIndex];
            leftIndex++;
            if (leftIndex == left.vertices.Count) { leftIndex = 0; }
            Vector3D leftEdgeEnd = left.vertices[leftIndex];

            // Mirrors the left side: edges whose only neighbour is the current left polygon are
            // stepped over.
            List<Polygon> rightNeighbours = tracer.FindSharedContours(rightEdges[0].P13D.ToVector3D(), rightEdges[0].P23D.ToVector3D(), right);
            int rightShift = 0;
            while (rightNeighbours.Count == 1 && rightNeighbours[0] == left)
            {
                rightShift++;
                rightNeighbours = tracer.FindSharedContours(rightEdges[rightShift].P13D.ToVector3D(), rightEdges[rightShift].P23D.ToVector3D(), right);
            }
            // Counts back from rightNext by the free and shifted edges, wrapping once, and takes
            // the edge from that vertex down to the one before it. Example with 5 vertices:
            // rightNext at 1 and 2 skipped edges give -1, which wraps to 4, so the edge runs from
            // vertex 4 to vertex 3.
            int rightIndex = right.vertices.IndexOf(rightNext);
            rightIndex -= rightFree + rightShift;
            if (rightIndex < 0) { rightIndex += right.vertices.Count; }
            Vector3D rightPoint;
            Vector3D rightEdgeStart = rightPoint = right.vertices[rightIndex];
            rightIndex--;
            if (rightIndex < 0) { rightIndex = right.vertices.Count - 1; }
            Vector3D rightEdgeEnd = right.vertices[rightIndex];

            // The two candidate vertices are kept as they are only if both tests pass. Each must
            // be more than a sixteenth of toolSize from the path end, and each must satisfy the
            // other side's ContainsPoint with toolSize. Example: a toolSize of 8 requires both
            // points to be more than 0.5 away.
            bool direct = (leftPoint - path[path.Count - 1]).Length > toolSize / 16
                && (rightPoint - path[path.Count - 1]).Length > toolSize / 16
                && left.ContainsPoint(rightPoint, toolSize)
                && right.ContainsPoint(leftPoint, toolSize);
            // Otherwise both candidates are recomputed from a probe segment. It is cast from the
            // path end along left.Axis, turned about left.BasisY by minus the fold angle between
            // the two axes, flattened to plan and normalised.
            if (!direct)
            {
                double foldAngle = ComputeFoldAngle(left.Axis, right.Axis);
                Vector2D direction = left.Axis.Rotate(left.BasisY, -foldAngle).ToVector2D().Normalized();
                // reach is the largest distance along the probe direction, either way, from the
                // path end to any vertex of either polygon. This makes the probe long enough to
                // span both polygons in that direction.
                double reach = double.NegativeInfinity;
                Vector2D origin = path[path.Count - 1].ToVector2D();

                foreach (Vector3D vertex in left.vertices)
                {
                    reach = Math.Max(reach, Math.Abs(vertex.ToVector2D().Minus(origin).Dot(direction)));
                }
                foreach (Vector3D vertex in right.vertices)
                {
                    reach = Math.Max(reach, Math.Abs(vertex.ToVector2D().Minus(origin).Dot(direction)));
                }
                DLine2D probe = new DLine2D(origin, origin.Plus(direction.Times(reach)));

                // Edges already rejected for having no polygon beyond them are removed first.
                // Edges that collapse to a single point in plan are ignored.
                for (int k = 0; k < leftSkip; k++) { leftEdges.RemoveAt(0); }
                foreach (DLine3D edge in leftEdges)
                {
                    if (edge.P1.ToVector2D() != edge.P2.ToVector2D())
                    {
                        // A crossing with the probe is taken unless the edge ends strictly left of
                        // the probe and at or ahead of its origin. The crossing's height is solved
                        // on left's plane through vertices[0] with BasisY as normal, as for the
                        // apex.
                        DPoint2D hit = Intersections.Intersect(edge, probe);
                        if (hit != null)
                        {
                            if (probe.IsLeftOfLine(edge.P2) && probe.Displacement.Dot(edge.P2.ToVector2D() - probe.Position) >= 0) { continue; }
                            Vector3D plane = left.vertices[0];
                            double hitZ = plane.Z - hit.ToVector2D().Minus(plane.ToVector2D()).Dot(left.BasisY.ToVector2D()) / left.BasisY.Z;
                            Vector3D hitPoint = new Vector3D(hit.X, hit.Y, hitZ);
                            leftEdgeStart = edge.P13D.ToVector3D();
                            leftEdgeEnd = edge.P23D.ToVector3D();
                            leftPoint = hitPoint;
                            break;
                        }
                        // Without a crossing, the edge's start is taken if it lies on or right of
                        // the probe. It is also taken if the edge's end lies on or right of the
                        // probe and its start is within a quarter tool size of it. Because &&
                        // binds tighter than ||, the distance test applies only to that second
                        // condition.
                        if (probe.IsRightOfOrOnLine(edge.P1)
                            || probe.IsRightOfOrOnLine(edge.P2) && Intersections.Distance(probe, edge.P1) < toolSize / 4)
                        {
                            Vector3D startPoint = edge.P13D.ToVector3D();
                            leftEdgeStart = edge.P13D.ToVector3D();
                            leftEdgeEnd = edge.P23D.ToVector3D();
                            leftPoint = startPoint;
                            break;
                        }
                    }
                }

                for (int k = 0; k < rightSkip; k++) { rightEdges.RemoveAt(0); }
                foreach (DLine3D edge in rightEdges)
                {
                    // Mirrors the left search with left and right swapped in the side tests. The
                    // height of a crossing is still solved on left's plane.
                    if (edge.P1.ToVector2D() != edge.P2.ToVector2D())
                    {
                        DPoint2D hit = Intersections.Intersect(edge, probe);
                        if (hit != null)
                        {
                            if (probe.IsRightOfLine(edge.P2) && probe.Displacement.Dot(edge.P2.ToVector2D() - probe.Position) >= 0) { continue; }
                            Vector3D plane = left.vertices[0];
                            double hitZ = plane.Z - hit.ToVector2D().Minus(plane.ToVector2D()).Dot(left.BasisY.ToVector2D()) / left.BasisY.Z;
                            Vector3D hitPoint = new Vector3D(hit.X, hit.Y, hitZ);
                            rightEdgeStart = edge.P13D.ToVector3D();
                            rightEdgeEnd = edge.P23D.ToVector3D();
                            rightPoint = hitPoint;
                            break;
                        }
                        if (probe.IsLeftOfOrOnLine(edge.P1)
                            || probe.IsLeftOfOrOnLine(edge.P2) && Intersections.Distance(probe, edge.P1) < toolSize / 4)
                        {
                            Vector3D startPoint = edge.P13D.ToVector3D();
                            rightEdgeStart = edge.P13D.ToVector3D();
                            rightEdgeEnd = edge.P23D.ToVector3D();
                            rightPoint = startPoint;
                            break;
                        }
                    }
                }
            }

            // Ties go to the right side. A side advances only if a polygon lies beyond its chosen
            // edge. If none does, its skip count grows so a later probe search starts one edge
            // further on, and nothing is added to the path.
            double leftDistance = leftPoint.Minus(path[path.Count - 1]).ToVector2D().Length;
            double rightDistance = rightPoint.Minus(path[path.Count - 1]).ToVector2D().Length;
            if (leftDistance < rightDistance)
            {
                List<Polygon> nextLeft = tracer.FindSharedContours(leftEdgeStart, leftEdgeEnd, left);
                if (nextLeft.Count == 0) { leftSkip++; }
                else
                {
                    // After a switch from the right side, the whole path held so far is inserted
                    // into left between leftStart and leftEdgeEnd, and the path is cut back to its
                    // last two points. While the left side keeps advancing, only the newest
                    // segment is inserted.
                    path.Add(leftPoint);
                    switch (lastSide)
                    {
                        case CutKind.Right:
                            tracer.InsertPointRun(left, left.vertices.IndexOf(leftStart), left.vertices.IndexOf(leftEdgeEnd), path);
                            if (path.Count > 2) { path.RemoveRange(0, path.Count - 2); }
                            break;
                        default:
                            tracer.InsertPointRun(left, left.vertices.IndexOf(leftStart), left.vertices.IndexOf(leftEdgeEnd), path.GetRange(path.Count - 2, 2));
                            break;
                    }
                    // The polygon across the chosen edge becomes the new left side, entered
                    // through that edge, so leftStart and leftPrevious take the edge's end and
                    // start.
                    lastSide = CutKind.Left;
                    left = nextLeft[0];
                    leftStart = leftEdgeEnd;
                    leftPrevious = leftEdgeStart;
                    leftSkip = 0;
                }
            }
            else
            {
                List<Polygon> nextRight = tracer.FindSharedContours(rightEdgeStart, rightEdgeEnd, right);
                if (nextRight.Count == 0) { rightSkip++; }
                else
                {
                    // Insertions on the right run in reverse order. After a switch from the left,
                    // the path is reversed for InsertPointRun and restored before trimming.
                    // Otherwise InsertEdgePair receives the last two points by reference, and
                    // their values afterwards are written back into the path.
                    path.Add(rightPoint);
                    switch (lastSide)
                    {
                        case CutKind.Left:
                            path.Reverse();
                            tracer.InsertPointRun(right, right.vertices.IndexOf(rightEdgeEnd), right.vertices.IndexOf(rightStart), path);
                            path.Reverse();
                            if (path.Count > 2) { path.RemoveRange(0, path.Count - 2); }
                            break;
                        default:
                            Vector3D last = path[path.Count - 1];
                            Vector3D beforeLast = path[path.Count - 2];
                            tracer.InsertEdgePair(right, right.vertices.IndexOf(rightEdgeEnd), right.vertices.IndexOf(rightStart), ref last, ref beforeLast);
                            path[path.Count - 1] = last;
                            path[path.Count - 2] = beforeLast;
                            break;
                    }
                    // rightStart and rightNext likewise take the crossed edge's end and start.
                    lastSide = CutKind.Right;
                    right = nextRight[0];
                    rightStart = rightEdgeEnd;
                    rightNext = rightEdgeStart;
                    rightSkip = 0;
                }
            }
        }

        // The left side finished first, so the right side is walked alone until right also reports
        // HasIndex. The probe reach is measured over right's vertices only.
        if (left.HasIndex())
        {
            while (!right.HasIndex())
            {
                double foldAngle = ComputeFoldAngle(left.Axis, right.Axis);
                Vector2D direction = left.Axis.Rotate(left.BasisY, -foldAngle).ToVector2D().Normalized();
                double reach = double.NegativeInfinity;
                Vector2D origin = path[path.Count - 1].ToVector2D();
                foreach (Vector3D vertex in right.vertices)
                {
                    reach = Math.Max(reach, Math.Abs(vertex.ToVector2D().Minus(origin).Dot(direction)));
                }
                DLine2D probe = new DLine2D(origin, origin.Plus(direction.Times(reach)));
                List<DLine3D> rightEdges = new List<DLine3D>(EnumerateSegments(right));
                int rightOffset = 0;
                foreach (DLine3D edge in rightEdges)
                {
                    if (edge.P13D.ToVector3D() == rightStart) { break; }
                    rightOffset++;
                }
                rightEdges.AddRange(rightEdges.GetRange(0, rightOffset));
                rightEdges.RemoveRange(0, rightOffset + 1);
                while (tracer.FindSharedContours(rightEdges[0].P13D.ToVector3D(), rightEdges[0].P23D.ToVector3D(), right).Count == 0) { rightEdges.RemoveAt(0); }
                // The skip count carried over from the main loop or an earlier pass drops edges
                // that had no polygon beyond them.
                for (int k = 0; k < rightSkip; k++) { rightEdges.RemoveAt(0); }

                Vector3D point = default(Vector3D);
                Vector3D edgeStart = default(Vector3D);
                Vector3D edgeEnd = default(Vector3D);
                foreach (DLine3D edge in rightEdges)
                {
                    if (edge.P1.ToVector2D() != edge.P2.ToVector2D())
                    {
                        DPoint2D hit = Intersections.Intersect(edge, probe);
                        if (hit != null)
                        {
                            if (probe.IsRightOfLine(edge.P2) && probe.Displacement.Dot(edge.P2.ToVector2D() - probe.Position) >= 0) { continue; }
                            Vector3D plane = left.vertices[0];
                            double hitZ = plane.Z - hit.ToVector2D().Minus(plane.ToVector2D()).Dot(left.BasisY.ToVector2D()) / left.BasisY.Z;
                            Vector3D hitPoint = new Vector3D(hit.X, hit.Y, hitZ);
                            edgeStart = edge.P13D.ToVector3D();
                            edgeEnd = edge.P23D.ToVector3D();
                            point = hitPoint;
                            break;
                        }
                        if (probe.IsLeftOfOrOnLine(edge.P1)
                            || probe.IsLeftOfOrOnLine(edge.P2) && Intersections.Distance(probe, edge.P1) < toolSize / 4)
                        {
                            Vector3D startPoint = edge.P13D.ToVector3D();
                            edgeStart = edge.P13D.ToVector3D();
                            edgeEnd = edge.P23D.ToVector3D();
                            point = startPoint;
                            break;
                        }
                        // A third choice covers edges lying wholly within a quarter tool size of
                        // the probe. Offsets are measured across the line through left's vertex
                        // after GetIndex, which runs along left.Axis turned by left.startAngle. An
                        // edge qualifies if it moves toward the positive side, ends on or past
                        // that line, and starts no more than a quarter tool size beyond it. It is
                        // then taken at its start if the start is on or past the line, else where
                        // it crosses the line.
                        if (Intersections.Distance(probe, edge.P1) < toolSize / 4 && Intersections.Distance(probe, edge.P2) < toolSize / 4)
                        {
                            Vector2D startDirection = left.Axis.Rotate(left.BasisY, left.startAngle).ToVector2D().Normalized();
                            int cornerIndex = left.GetIndex() + 1;
                            if (cornerIndex == left.vertices.Count) { cornerIndex = 0; }
                            Vector2D corner = left.vertices[cornerIndex].ToVector2D();
                            Vector2D normal = startDirection.RotateNeg90();
                            double endOffset = normal.Dot(edge.P2.ToVector2D() - corner);
                            double startOffset = normal.Dot(edge.P1.ToVector2D() - corner);
                            if (endOffset - startOffset > 0 && endOffset >= 0 && startOffset <= toolSize / 4)
                            {
                                if (startOffset >= 0)
                                {
                                    Vector3D startPoint = edge.P13D.ToVector3D();
                                    edgeStart = edge.P13D.ToVector3D();
                                    edgeEnd = edge.P23D.ToVector3D();
                                    point = startPoint;
                                    break;
                                }
                                Vector3D segmentStart = edge.P13D.ToVector3D();
                                Vector3D segmentEnd = edge.P23D.ToVector3D();
                                // Interpolates linearly to zero offset with t = -startOffset /
                                // (endOffset - startOffset). Example: offsets -1 and 3 give t =
                                // 0.25, a quarter of the way along the edge in all three
                                // coordinates.
                                Vector3D crossPoint = segmentStart - (segmentEnd - segmentStart) * startOffset / (endOffset - startOffset);
                                edgeStart = segmentStart;
                                edgeEnd = segmentEnd;
                                point = crossPoint;
                                break;
                            }
                        }
                    }
                }
                // Unlike the main loop, the point is added and inserted into right before checking
                // for a polygon beyond the edge. If there is none, rightSkip is set to 1 and right
                // stays current for the next pass.
                path.Add(point);
                switch (lastSide)
                {
                    case CutKind.Left:
                        path.Reverse();
                        tracer.InsertPointRun(right, right.vertices.IndexOf(edgeEnd), right.vertices.IndexOf(rightStart), path);
                        path.Reverse();
                        if (path.Count > 2) { path.RemoveRange(0, path.Count - 2); }
                        break;
                    default:
                        Vector3D last = path[path.Count - 1];
                        Vector3D beforeLast = path[path.Count - 2];
                        tracer.InsertEdgePair(right, right.vertices.IndexOf(edgeEnd), right.vertices.IndexOf(rightStart), ref last, ref beforeLast);
                        path[path.Count - 1] = last;
                        path[path.Count - 2] = beforeLast;
                        break;
                }
                List<Polygon> nextRight = tracer.FindSharedContours(edgeStart, edgeEnd, right);
                lastSide = CutKind.Right;
                if (nextRight.Count == 0) { rightSkip = 1; }
                else
                {
                    right = nextRight[0];
                    rightStart = edgeEnd;
                    rightNext = edgeStart;
                    rightSkip = 0;
                }
            }
            // Closes the right end: AppendAtCursor attaches the path's end at rightStart's index
            // in right, and the value it leaves in endPoint replaces the path's last point.
            int rightStartIndex = right.vertices.IndexOf(rightStart);
            Vector3D endPoint = path[path.Count - 1];
            tracer.AppendAtCursor(right, rightStartIndex, ref endPoint);
            path[path.Count - 1] = endPoint;
            // After resolving leftStart through the tracer, removes left's vertex at its cursor
            // until the cursor vertex equals leftStart. The post-decrement tests the old value, so
            // a cursor at 0 steps back to Count - 1. The remaining path is then inserted into left
            // as a run.
            leftStart = tracer.Resolve(leftStart);
            while (left.vertices[left.CursorIndex.Value] != leftStart)
            {
                tracer.RemoveVertexAt(left.CursorIndex.Value, left);
                if (left.CursorIndex-- == 0)
                {
                    left.CursorIndex = left.vertices.Count - 1;
                }
            }
            tracer.InsertRun(left, path);
            // Links the two end polygons and gives them opposite fold angles: left ends at -angle
            // and right starts at +angle.
            right.Previous = left;
            left.Next = right;

            double angle = ComputeFoldAngle(left.Axis, right.Axis);
            left.endAngle = -angle;
            right.startAngle = angle;
            return;
        }
        // Mirror case: the right side finished first, so the left side is walked alone until it
        // reports HasIndex. The same probe, skip and third-choice rules apply.
        if (right.HasIndex())
        {
            while (!left.HasIndex())
            {
                double foldAngle = ComputeFoldAngle(left.Axis, right.Axis);
                Vector2D direction = left.Axis.Rotate(left.BasisY, -foldAngle).ToVector2D().Normalized();
                double reach = double.NegativeInfinity;
                Vector2D origin = path[path.Count - 1].ToVector2D();
                foreach (Vector3D vertex in left.vertices)
                {
                    reach = Math.Max(reach, Math.Abs(vertex.ToVector2D().Minus(origin).Dot(direction)));
                }
                DLine2D probe = new DLine2D(origin, origin.Plus(direction.Times(reach)));
                List<DLine3D> leftEdges = new List<DLine3D>(EnumerateEdges(left));
                int leftOffset = 0;
                foreach (DLine3D edge in leftEdges)
                {
                    if (edge.P13D.ToVector3D() == leftStart) { break; }
                    leftOffset++;
                }
                leftEdges.AddRange(leftEdges.GetRange(0, leftOffset));
                leftEdges.RemoveRange(0, leftOffset + 1);
                while (tracer.FindSharedContours(leftEdges[0].P13D.ToVector3D(), leftEdges[0].P23D.ToVector3D(), left).Count == 0) { leftEdges.RemoveAt(0); }
                for (int k = 0; k < leftSkip; k++) { leftEdges.RemoveAt(0); }

                Vector3D point = default(Vector3D);
                Vector3D edgeStart = default(Vector3D);
                Vector3D edgeEnd = default(Vector3D);
                foreach (DLine3D edge in leftEdges)
                {
                    if (edge.P1.ToVector2D() != edge.P2.ToVector2D())
                    {
                        DPoint2D hit = Intersections.Intersect(edge, probe);
                        if (hit != null)
                        {
                            if (probe.IsLeftOfLine(edge.P2) && probe.Displacement.Dot(edge.P2.ToVector2D() - probe.Position) >= 0) { continue; }
                            Vector3D plane = left.vertices[0];
                            double hitZ = plane.Z - hit.ToVector2D().Minus(plane.ToVector2D()).Dot(left.BasisY.ToVector2D()) / left.BasisY.Z;
                            Vector3D hitPoint = new Vector3D(hit.X, hit.Y, hitZ);
                            edgeStart = edge.P13D.ToVector3D();
                            edgeEnd = edge.P23D.ToVector3D();
                            point = hitPoint;
                            break;
                        }
                        if (probe.IsRightOfOrOnLine(edge.P1)
                            || probe.IsRightOfOrOnLine(edge.P2) && Intersections.Distance(probe, edge.P1) < toolSize / 4)
                        {
                            Vector3D startPoint = edge.P13D.ToVector3D();
                            edgeStart = edge.P13D.ToVector3D();
                            edgeEnd = edge.P23D.ToVector3D();
                            point = startPoint;
                            break;
                        }
                        if (Intersections.Distance(probe, edge.P1) < toolSize / 4 && Intersections.Distance(probe, edge.P2) < toolSize / 4)
                        {
                            // Here the reference line runs through right's vertex at GetIndex
                            // along right.Axis turned by right.endAngle. The normal uses Rotate90
                            // rather than RotateNeg90.
                            Vector2D endDirection = right.Axis.Rotate(right.BasisY, right.endAngle).ToVector2D().Normalized();
                            Vector2D corner = right.vertices[right.GetIndex()].ToVector2D();
                            Vector2D normal = endDirection.Rotate90();
                            double endOffset = normal.Dot(edge.P2.ToVector2D() - corner);
                            double startOffset = normal.Dot(edge.P1.ToVector2D() - corner);
                            if (endOffset - startOffset > 0 && endOffset >= 0 && startOffset <= toolSize / 4)
                            {
                                if (startOffset >= 0)
                                {
                                    Vector3D startPoint = edge.P13D.ToVector3D();
                                    edgeStart = edge.P13D.ToVector3D();
                                    edgeEnd = edge.P23D.ToVector3D();
                                    point = startPoint;
                                    break;
                                }
                                Vector3D segmentStart = edge.P13D.ToVector3D();
                                Vector3D segmentEnd = edge.P23D.ToVector3D();
                                Vector3D crossPoint = segmentStart - (segmentEnd - segmentStart) * startOffset / (endOffset - startOffset);
                                edgeStart = edge.P13D.ToVector3D();
                                edgeEnd = edge.P23D.ToVector3D();
                                point = crossPoint;
                                break;
                            }
                        }
                    }
                }
                path.Add(point);
                switch (lastSide)
                {
                    case CutKind.Right:
                        tracer.InsertPointRun(left, left.vertices.IndexOf(leftStart), left.vertices.IndexOf(edgeEnd), path);
                        if (path.Count > 2) { path.RemoveRange(0, path.Count - 2); }
                        break;
                    default:
                        tracer.InsertPointRun(left, left.vertices.IndexOf(leftStart), left.vertices.IndexOf(edgeEnd), path.GetRange(path.Count - 2, 2));
                        break;
                }
                lastSide = CutKind.Left;
                // The neighbour is looked up after the point has already been inserted. If there
                // is none, leftSkip is set to 1 and left stays current.
                List<Polygon> nextLeft = tracer.FindSharedContours(edgeStart, edgeEnd, left);
                if (nextLeft.Count == 0) { leftSkip = 1; }
                else
                {
                    left = nextLeft[0];
                    leftStart = edgeEnd;
                    leftPrevious = edgeStart;
                    leftSkip = 0;
                }
            }
            // Removes right's vertices starting just after its cursor until the resolved
            // rightStart is next. Each removal shifts later vertices down, so the index stays put
            // and wraps to 0 only when it falls off the end.
            int removeIndex = right.CursorIndex.Value + 1;
            if (removeIndex == right.vertices.Count) { removeIndex = 0; }
            rightStart = tracer.Resolve(rightStart);
            while (right.vertices[removeIndex] != rightStart)
            {
                tracer.RemoveVertexAt(removeIndex, right);
                if (removeIndex == right.vertices.Count) { removeIndex = 0; }
            }
            // The path goes into right reversed, then its final point is inserted into left at
            // leftStart's resolved position. Unlike the left-first case, endPoint is passed by
            // reference but its value afterwards is not written back into the path.
            tracer.InsertReversedRun(right, path);
            Vector3D endPoint = path[path.Count - 1];
            leftStart = tracer.Resolve(leftStart);
            tracer.InsertPoint(left, left.vertices.IndexOf(leftStart), ref endPoint);
            left.Next = right;
            right.Previous = left;

            double angle = ComputeFoldAngle(left.Axis, right.Axis);
            left.endAngle = -angle;
            right.startAngle = angle;
            return;
        }
        throw new InvalidOperationException();
    }
}
