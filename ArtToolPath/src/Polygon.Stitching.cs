/*
 * Computes where the tool path crosses from one polygon to the next, and splices chains of
 * segments back into the polygons they came from. FindBridgePoint turns two neighbouring polygons'
 * vertex rings into closed segment rings and intersects them in the plane. It lifts the chosen
 * crossing to a height taken from the current polygon's Axis. CloseEdgeGaps joins chain endpoints
 * that lie within a tolerance of each other. The two RebuildContours methods cut part of a
 * polygon's vertex ring and splice the chain's points into the gap, changing the vertex lists in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ArtGeometry;

internal sealed partial class Polygon
{
    #region Private methods: calculate edge points

    /// <summary>
    /// Returns null when the two rings do not cross; otherwise it returns one crossing point,
    /// raised in Z along the current polygon's slope. infeedDirection is negated when the current
    /// polygon's reference vertex lies behind the next polygon's reference vertex along the probe
    /// direction. That same comparison later decides which ring goes through DSegment2D.Swap before
    /// the crossings are ranked. Both polygons need at least one vertex, because each ring's
    /// closing segment is built from vertices[Count - 1].
    /// </summary>
    private static Vector3D? FindBridgePoint(
        Polygon currentNode, 
        Polygon nextNode,
        double radius, 
        ref Vector3D infeedDirection)
    {
        Vector3D entryDirection = Vector3D.Zero;
        Vector3D entryPoint = currentNode.Axis;
        Vector3D edgePoint;

        // The probe direction is the Axis projected onto XY and turned by minus 90 degrees, then
        // given unit length. It is used only to rank the two polygons' reference vertices against
        // each other.
        Vector2D perp = (currentNode.Axis.ToVector2D()).RotateNeg90().Normalized();
        Vector3D
            direction = perp.ToVector3D();

        double? maxLength = null;
        Vector3D maxLengthPoint = Vector3D.Zero;

        // The reference vertex is the first vertex with Z exactly 0. Its projection onto the probe
        // direction is stored in maxLength, and the vertex itself is later the base for the height
        // ramp.
        foreach (Vector3D rampPoint in currentNode.vertices)
        {
            entryDirection = rampPoint;
            if (entryDirection.Z != 0)
            {
                continue;
            }

            maxLength = direction.Dot(entryDirection);
            maxLengthPoint = entryDirection;
            break;
        }

        // With no vertex at Z 0, the highest vertex is used instead. The comparison is strict, so
        // on a tie the first of the highest vertices wins.
        if (maxLength == null)
        {
            double 
                maxZ = double.NegativeInfinity;

            foreach (Vector3D rampPoint in currentNode.vertices)
            {
                if (rampPoint.Z > maxZ)
                {
                    maxZ = rampPoint.Z;
                    maxLength = direction.Dot(rampPoint);
                    maxLengthPoint = rampPoint;
                }
            }
        }

        double? nextNodeMaxLength = null;

        // The next polygon's reference vertex is chosen by the same rules. Only its projection is
        // kept, not the vertex itself.
        foreach (Vector3D rampPoint in nextNode.vertices)
        {
            if (rampPoint.Z == 0)
            {
                nextNodeMaxLength = direction.Dot(rampPoint);
                break;
            }
        }

        if (nextNodeMaxLength == null)
        {
            double maxZ = double.NegativeInfinity;
            foreach (Vector3D rampPoint in nextNode.vertices)
            {
                if (rampPoint.Z > maxZ)
                {
                    maxZ = rampPoint.Z;
                    nextNodeMaxLength = direction.Dot(rampPoint);
                }
            }
        }

        // These are lifted nullable comparisons, so a null on either side counts as false and
        // leaves infeedDirection unchanged. A null only arises when a polygon has no vertices.
        if (maxLength < nextNodeMaxLength)
        {
            infeedDirection = infeedDirection.Negate();
        }

        List<DSegment2D> currentNodeLines = new List<DSegment2D>();
        // Starting from the last vertex makes the first segment the closing edge from the last
        // vertex back to vertex 0. The ring therefore has exactly as many segments as there are
        // vertices.
        Vector3D prevPt = currentNode.vertices[currentNode.vertices.Count - 1];
        foreach (Vector3D pt in currentNode.vertices)
        {
            currentNodeLines.Add(new DLine3D(prevPt, pt));
            prevPt = pt;
        }

        List<Vector3D> nextNodePoints = new List<Vector3D>();
        // When the next polygon carries an index, two extra points are spliced in after the vertex
        // at that index. The first is that vertex moved radius along Axis rotated about BasisY by
        // endAngle. The second is the following vertex moved radius along Axis rotated by
        // startAngle. This widens that edge by the radius before the rings are intersected.
        if (nextNode.HasIndex())
        {
            int index = 0;
            foreach (Vector3D pt in nextNode.vertices)
            {
                nextNodePoints.Add(pt);
                if (index == nextNode.GetIndex())
                {
                    nextNodePoints.Add(pt.Plus(nextNode.Axis.Rotate(nextNode.BasisY, nextNode.endAngle).Times(radius)));
                    int nextIndex = index + 1;
                    // The following vertex wraps to 0 after the last one, so an index on the final
                    // vertex pairs it with the first vertex.
                    if (nextIndex == nextNode.vertices.Count) nextIndex = 0;
                    nextNodePoints.Add(nextNode.vertices[nextIndex].Plus(nextNode.Axis.Rotate(nextNode.BasisY, nextNode.startAngle).Times(radius)));
                }
                ++index;
            }
        }
        else
        {
            nextNodePoints.AddRange(nextNode.vertices);
        }

        List<DSegment2D> nextNodeLines = new List<DSegment2D>();
        prevPt = nextNodePoints[nextNodePoints.Count - 1];
        foreach (Vector3D pt in nextNodePoints)
        {
            nextNodeLines.Add(new DLine3D(prevPt, pt));
            prevPt = pt;
        }

        List<DPoint2D> pPts = new List<DPoint2D>(Intersections.Intersect(currentNodeLines, nextNodeLines));
        // No crossing means no bridge; infeedDirection may already have been negated by this
        // point.
        if (pPts.Count == 0) return null;

        DPoint2D pPt = null;
        if (pPts.Count == 1)
        {
            pPt = pPts[0];
        }
        else
        {
            // Repeats the earlier reference comparison: a negated infeed swaps the current ring,
            // otherwise the next ring is swapped. In both cases the rings are then rotated to a
            // common start.
            if (maxLength < nextNodeMaxLength)
            {
                // "swap" the super segment with its opposite edge
                DSegment2D.Swap(currentNodeLines);

                // rotate it to align back with its entry point
                int rotateCnt = 0;
                // The ring is rotated left until its first segment starts at Z 0 and ends off Z 0.
                // If no segment fits, rotateCnt stays 0 and the ring keeps its order.
                int rotateIndex = 0;
                foreach (var pt in currentNodeLines)
                {
                    if (pt.Z1 == 0 && pt.Z2 != 0)
                    {
                        rotateCnt = rotateIndex;
                        break;
                    }
                    ++rotateIndex;
                }
                for (int i = 0; i < rotateCnt; ++i)
                {
                    currentNodeLines.Add(currentNodeLines[0]);
                    currentNodeLines.RemoveAt(0);
                }

                rotateCnt = 0;
                rotateIndex = 0;
                foreach (var pt in nextNodeLines)
                {
                    if (pt.Z1 == 0 && pt.Z2 != 0)
                    {
                        rotateCnt = rotateIndex;
                        break;
                    }
                    ++rotateIndex;
                }
                for (int i = 0; i < rotateCnt; ++i)
                {
                    nextNodeLines.Add(nextNodeLines[0]);
                    nextNodeLines.RemoveAt(0);
                }

                // Each crossing is scored by its distance walked along both rotated rings from
                // their starts. That is the full lengths of the segments before the nearest
                // segment, plus the length FindNearestPoint2D returns on that segment, added up
                // over both rings. The crossing with the smallest total wins; a later crossing
                // must be strictly shorter to replace an earlier one.
                double minLength = double.PositiveInfinity;
                foreach (var p in pPts)
                {
                    int index;
                    double length;
                    Methods.FindNearestPoint2D(currentNodeLines, p, out index, out length);

                    double lengthSum = length;
                    for (int i = 0; i < index; ++i)
                        lengthSum += Methods.Length2D(currentNodeLines[i]);

                    Methods.FindNearestPoint2D(nextNodeLines, p, out index, out length);
                    lengthSum += length;
                    for (int i = 0; i < index; ++i)
                        lengthSum += Methods.Length2D(nextNodeLines[i]);

                    if (lengthSum < minLength)
                    {
                        minLength = lengthSum;
                        pPt = p;
                    }
                }

            }
            else
            {
                // Mirror of the branch above: the current ring is only rotated, while the next
                // ring is swapped and then rotated.
                int rotateCnt = 0;
                int rotateIndex = 0;
                foreach (var pt in currentNodeLines)
                {
                    if (pt.Z1 == 0 && pt.Z2 != 0)
                    {
                        rotateCnt = rotateIndex;
                        break;
                    }
                    ++rotateIndex;
                }
                for (int i = 0; i < rotateCnt; ++i)
                {
                    currentNodeLines.Add(currentNodeLines[0]);
                    currentNodeLines.RemoveAt(0);
                }

                DSegment2D.Swap(nextNodeLines);

                rotateCnt = 0;
                rotateIndex = 0;
                foreach (var pt in nextNodeLines)
                {
                    if (pt.Z1 == 0 && pt.Z2 != 0)
                    {
                        rotateCnt = rotateIndex;
                        break;
                    }
                    ++rotateIndex;
                }
                for (int i = 0; i < rotateCnt; ++i)
                {
                    nextNodeLines.Add(nextNodeLines[0]);
                    nextNodeLines.RemoveAt(0);
                }

                double minLength = double.PositiveInfinity;
                foreach (var p in pPts)
                {
                    int index;
                    double length;
                    Methods.FindNearestPoint2D(currentNodeLines, p, out index, out length);

                    double lengthSum = length;
                    for (int i = 0; i < index; ++i)
                        lengthSum += Methods.Length2D(currentNodeLines[i]);

                    Methods.FindNearestPoint2D(nextNodeLines, p, out index, out length);
                    lengthSum += length;
                    for (int i = 0; i < index; ++i)
                        lengthSum += Methods.Length2D(nextNodeLines[i]);

                    if (lengthSum < minLength)
                    {
                        minLength = lengthSum;
                        pPt = p;
                    }
                }
            }
        }

        // Only the XY of the crossing is kept; its height is rebuilt below.
        Vector3D
            p0 = pPt.ToVector2D().ToVector3D();

        // The slope is the Axis rise over its horizontal length.
        double
            slope = entryPoint.Z / entryPoint.ToVector2D().Length;

        // The crossing's height is the slope times its horizontal offset from the reference
        // vertex, measured along the unit horizontal Axis. For example, with Axis (3, 0, 1) the
        // slope is 1/3, so an offset of 6 along X gives Z = 2.
        edgePoint = p0.Plus(Vector3D.K.Times(slope * p0.Minus(maxLengthPoint).Dot(entryPoint.ToVector2D().Normalized().ToVector3D())));
        return edgePoint;
    }

    #endregion
    #region Private methods: stitch boundaries

    /// <summary>
    /// Only forwards to StitchEdges, with the same arguments.
    /// </summary>
    private static void StitchBoundaries(List<SegmentState> a, IList<Polygon> radiusNodesA, IList<Polygon> radiusNodesB, double min)
    {
        StitchEdges(a, radiusNodesA, radiusNodesB, min);
    }

    private static void StitchEdges(List<SegmentState> a, IList<Polygon> radiusNodesA, IList<Polygon> radiusNodesB, double min)
    {
        // The clipping tolerance min is passed both to the builder and to ClipBoundaries.
        ContourBuilder s = new ContourBuilder(a, radiusNodesA, radiusNodesB, min);
        s.ClipBoundaries(min);
        // The list is refilled in place rather than replaced, so callers holding a reference to it
        // see the stitched edges.
        a.Clear();
        a.AddRange(s.outputEdges);
    }

    #endregion
    #region Private methods: connect segments

    /// <summary>
    /// Treats the list as a closed chain in which each segment's Direction should equal the next
    /// segment's Position, and the last Direction should equal the first Position. Gaps shorter
    /// than min are closed by moving both ends to their midpoint. Wider gaps are left open, with a
    /// debugger break if one is attached. An empty list throws on segments[0].
    /// </summary>
    private static void CloseEdgeGaps(List<SegmentState> segments, double min)
    {
        Vector3D avgPt;

        // fix the first point to the last point
        if (segments[0].Position != segments[segments.Count - 1].Direction)
        {
            Vector3D 
                delta = segments[0].Position.Minus(segments[segments.Count - 1].Direction);

            // For example, with min 0.5, an end at (0, 0, 0) and a start at (0.2, 0, 0) are both
            // moved to (0.1, 0, 0).
            if (delta.Length < min)
            {
                avgPt = (segments[0].Position
                    .Plus(segments[segments.Count - 1].Direction)).Times(0.5);

                segments[0].Position = avgPt;
                segments[segments.Count - 1].Direction = avgPt;

            }
            else if (System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        // This runs after the wrap-around joint, so the first segment's Position may already have
        // been moved once. A single segment skips this loop and is only checked against itself.
        for (int k = 0; k < segments.Count - 1; ++k)
        {
            if (segments[k + 1].Position != segments[k].Direction)
            {
                Vector3D 
                    delta = segments[k + 1].Position.Minus(segments[k].Direction);
                
                if (delta.Length < min)
                {
                    avgPt = (segments[k + 1].Position.Plus(segments[k].Direction)).Times(0.5);
                    segments[k + 1].Position = avgPt;
                    segments[k].Direction = avgPt;
                }
                else if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
            }
        }
    }

    /// <summary>
    /// For each chain, cuts the FirstAnchor polygon's vertex ring and splices the chain in. The
    /// polygon keeps the vertices from IndexA forward, cyclically, to StepCountX. The chain's
    /// points go between vertex StepCountX and vertex IndexA. Each chain must have at least one
    /// edge.
    /// </summary>
    private static void RebuildContoursForward(List<List<SegmentState>> rings)
    {
        List<SegmentState>
            edges;

        Polygon
            parentNode;

        int
            i0, i1;

        List<Vector3D>
            insert;

        int j;

        foreach (List<SegmentState> s in rings)
        {
            edges = s;
            parentNode = edges[0].FirstAnchor;

            if (edges.Count == 1)
            {
                // CursorIndex is cleared before the vertex list is rewritten.
                parentNode.CursorIndex = null;

                // Case IndexA before StepCountX: the tail and head are trimmed, the splice goes
                // between the last and first kept vertices. For example, with 6 vertices, IndexA 1
                // and StepCountX 3, the ring becomes [v1, v2, v3]. The insert lands at index 0,
                // giving v3, Position, Direction, v1.
                if (edges[0].IndexA < edges[0].StepCountX)
                {
                    if (edges[0].StepCountX < parentNode.vertices.Count - 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].StepCountX + 1, parentNode.vertices.Count - edges[0].StepCountX - 1);
                    }

                    if (edges[0].IndexA > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[0].IndexA);
                    }

                    i0 = parentNode.vertices.Count - 1;
                }
                else if (edges[0].IndexA == edges[0].StepCountX)
                {
                    if (edges[0].IndexA < parentNode.vertices.Count - 1)
                    {
                        // When IndexA equals StepCountX, only that one vertex survives. i0 is 0,
                        // i1 wraps to 0, and the chain closes the ring around it.
                        parentNode.vertices.RemoveRange(edges[0].IndexA + 1, parentNode.vertices.Count - edges[0].IndexA - 1);
                    }

                    if (edges[0].StepCountX > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[0].StepCountX);
                    }

                    i0 = 0;
                }
                else
                {
                    // Case IndexA past StepCountX: only the vertices strictly between the two are
                    // removed. Vertex IndexA then sits right after vertex StepCountX at i1.
                    if (edges[0].IndexA > edges[0].StepCountX + 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].StepCountX + 1, edges[0].IndexA - edges[0].StepCountX - 1);
                    }

                    i0 = edges[0].StepCountX;
                }

                // i1 wraps to 0 when i0 is the last vertex, so the insert then goes at the front,
                // which in a ring is the same gap.
                i1 = i0 + 1;
                if (i1 == parentNode.vertices.Count)
                {
                    i1 = 0;
                }

                insert = new List<Vector3D>();
                // An endpoint that already equals its neighbouring kept vertex is skipped, so no
                // duplicate vertex is created.
                if (edges[0].Position != parentNode.vertices[i0])
                {
                    insert.Add(edges[0].Position);
                }
                if (edges[0].Direction != parentNode.vertices[i1])
                {
                    insert.Add(edges[0].Direction);
                }

                parentNode.vertices.InsertRange(i1, insert);
            }
            else
            {
                parentNode.CursorIndex = null;

                // With several edges, the cut is bounded by the last edge's IndexA and the first
                // edge's StepCountX. The same three cases apply as for a single edge.
                if (edges[edges.Count - 1].IndexA < edges[0].StepCountX)
                {
                    // 1 < cnt
                    if (edges[0].StepCountX < parentNode.vertices.Count - 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].StepCountX + 1, parentNode.vertices.Count - edges[0].StepCountX - 1);
                    }

                    if (edges[edges.Count - 1].IndexA > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[edges.Count - 1].IndexA);
                    }

                    i0 = parentNode.vertices.Count - 1;
                }
                else if (edges[edges.Count - 1].IndexA == edges[0].StepCountX)
                {
                    if (edges[0].StepCountX < parentNode.vertices.Count - 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].StepCountX + 1, parentNode.vertices.Count - edges[0].StepCountX - 1);
                    }

                    if (edges[0].StepCountX > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[0].StepCountX);
                    }

                    i0 = 0;
                }
                else
                {
                    // 1 < cnt
                    if (edges[edges.Count - 1].IndexA > edges[0].StepCountX + 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].StepCountX + 1, edges[edges.Count - 1].IndexA - edges[0].StepCountX - 1);
                    }

                    i0 = edges[0].StepCountX;
                }

                i1 = i0 + 1;
                if (i1 == parentNode.vertices.Count)
                {
                    i1 = 0;
                }

                insert = new List<Vector3D>();
                if (edges[0].Position != parentNode.vertices[i0])
                {
                    insert.Add(edges[0].Position);
                }

                // The inner joints come from each edge's Direction. The first edge's Direction is
                // always added, while only the two outer ends are checked for duplicates.
                insert.Add(edges[0].Direction);
                for (j = 1; j < edges.Count - 1; ++j)
                {
                    insert.Add(edges[j].Direction);
                }

                if (edges[edges.Count - 1].Direction != parentNode.vertices[i1])
                {
                    insert.Add(edges[edges.Count - 1].Direction);
                }

                parentNode.vertices.InsertRange(i1, insert);
            }
        }
    }

    /// <summary>
    /// Same splice as RebuildContoursForward, applied to each chain's SecondAnchor using IndexB and
    /// StepCountY. The chain's points are inserted in reverse, so the polygon's ring walks the
    /// chain from its end back to its start.
    /// </summary>
    private static void RebuildContoursReversed(List<List<SegmentState>> rings)
    {
        List<SegmentState>
            edges;

        Polygon
            parentNode;

        int
            i0, i1;

        List<Vector3D>
            insert;

        int j;

        foreach (List<SegmentState> s in rings)
        {
            edges = s;
            parentNode = edges[0].SecondAnchor;

            if (edges.Count == 1)
            {
                parentNode.CursorIndex = null;

                // Single edge: the run from IndexB forward to StepCountY is kept. Direction then
                // Position fill the gap after vertex StepCountY.
                if (edges[0].IndexB < edges[0].StepCountY)
                {
                    if (edges[0].StepCountY < parentNode.vertices.Count - 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].StepCountY + 1, parentNode.vertices.Count - edges[0].StepCountY - 1);
                    }

                    if (edges[0].IndexB > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[0].IndexB);
                    }

                    i0 = parentNode.vertices.Count - 1;
                }
                else if (edges[0].IndexB == edges[0].StepCountY)
                {
                    if (edges[0].IndexB < parentNode.vertices.Count - 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].IndexB + 1, parentNode.vertices.Count - edges[0].IndexB - 1);
                    }

                    if (edges[0].StepCountY > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[0].StepCountY);
                    }

                    i0 = 0;
                }
                else
                {
                    if (edges[0].IndexB > edges[0].StepCountY + 1)
                    {
                        parentNode.vertices.RemoveRange(edges[0].StepCountY + 1, edges[0].IndexB - edges[0].StepCountY - 1);
                    }

                    i0 = edges[0].StepCountY;
                }

                i1 = i0 + 1;
                if (i1 == parentNode.vertices.Count)
                {
                    i1 = 0;
                }

                insert = new List<Vector3D>();
                if (edges[0].Direction != parentNode.vertices[i0])
                {
                    insert.Add(edges[0].Direction);
                }
                if (edges[0].Position != parentNode.vertices[i1])
                {
                    insert.Add(edges[0].Position);
                }

                parentNode.vertices.InsertRange(i1, insert);
            }
            else
            {
                parentNode.CursorIndex = null;

                // With several edges, the cut is bounded by the first edge's IndexB and the last
                // edge's StepCountY, mirroring the forward method.
                if (edges[0].IndexB < edges[edges.Count - 1].StepCountY)
                {
                    // 1 < cnt
                    if (edges[edges.Count - 1].StepCountY < parentNode.vertices.Count - 1)
                    {
                        parentNode.vertices.RemoveRange(edges[edges.Count - 1].StepCountY + 1, parentNode.vertices.Count - edges[edges.Count - 1].StepCountY - 1);
                    }

                    if (edges[0].IndexB > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[0].IndexB);
                    }

                    i0 = parentNode.vertices.Count - 1;
                }
                else if (edges[0].IndexB == edges[edges.Count - 1].StepCountY)
                {
                    if (edges[edges.Count - 1].StepCountY < parentNode.vertices.Count - 1)
                    {
                        parentNode.vertices.RemoveRange(edges[edges.Count - 1].StepCountY + 1, parentNode.vertices.Count - edges[edges.Count - 1].StepCountY - 1);
                    }

                    if (edges[edges.Count - 1].StepCountY > 0)
                    {
                        parentNode.vertices.RemoveRange(0, edges[edges.Count - 1].StepCountY);
                    }

                    i0 = 0;
                }
                else
                {
                    // 1 < cnt
                    if (edges[0].IndexB > edges[edges.Count - 1].StepCountY + 1)
                    {
                        parentNode.vertices.RemoveRange(edges[edges.Count - 1].StepCountY + 1, edges[0].IndexB - edges[edges.Count - 1].StepCountY - 1);
                    }

                    i0 = edges[edges.Count - 1].StepCountY;
                }

                i1 = i0 + 1;
                if (i1 == parentNode.vertices.Count)
                {
                    i1 = 0;
                }

                // The list is built by prepending. It ends up as the last edge's Direction (unless
                // it equals vertex i0), then the inner Directions from last to first, then the
                // first edge's Direction, then its Position (unless it equals vertex i1).
                insert = new List<Vector3D>();
                if (edges[0].Position != parentNode.vertices[i1])
                {
                    insert.Add(edges[0].Position);
                }

                insert.Insert(0, edges[0].Direction);
                for (j = 1; j < edges.Count - 1; ++j)
                {
                    insert.Insert(0, edges[j].Direction);
                }

                if (edges[edges.Count - 1].Direction != parentNode.vertices[i0])
                {
                    insert.Insert(0, edges[edges.Count - 1].Direction);
                }

                parentNode.vertices.InsertRange(i1, insert);
            }
        }
    }
    #endregion
}
