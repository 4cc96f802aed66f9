/*
 * Keeps a set of linked polygons consistent while their outlines are edited, treating vertices
 * with the same XY projection as one shared point. The nested PathTracer maps every projected
 * point both to the polygons that use it and to one stored 3D vertex, which keeps the highest Z
 * seen and is written back into the owners. The editing methods first cut a span out of a
 * polygon's vertex list with RemoveVertexAt, which gives up ownership. They then insert new points
 * and pass them through Resolve, AttachVertex or RegisterVertex, which snap them to the stored
 * vertex and clean up duplicates. Polygons are chained through Next and Previous around a cursor
 * edge, and dropping that edge relinks the neighbours and recomputes their fold angles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ArtGeometry;
using CaldaRen.Collections.Generic;
using Microsoft.DirectX.Direct3D;
using System.Collections;
using D3DDevice = Microsoft.DirectX.Direct3D.Device;
using Enumerable = System.Linq.Enumerable;
using Math = System.Math;


sealed partial class Polygon
{
    /// <summary>
    /// Returns the lowest Z among the vertices, starting from the first one, so the polygon must
    /// have at least one vertex.
    /// </summary>
    static double MinHeight(Polygon @this, Vector2D enabledP, Vector2D progP)
    {
        var min = @this.vertices[0].Z;
        for (int i = 1; i < @this.vertices.Count; i++)
        {
            var pi = @this.vertices[i];
            if (pi.Z < min)
                min = @this.vertices[i].Z;
        }
        return min;
    }

    public override string ToString()
    {
        var builder = new StringBuilder(@"{");
        int i = 0;
        foreach (var p in vertices)
        {
            builder.Append(p.ToString());
            // Marks with '*' the vertex whose position matches GetIndex(); the marker follows that
            // vertex's text.
            if (i == GetIndex())
                builder.Append('*');
            i++;
        }
        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// A point whose offset from the first vertex, measured along BasisY, is epsilon or more is
    /// rejected; anything below that, including large negative offsets, goes on to the surface
    /// test.
    /// </summary>
    internal bool ContainsPoint(Vector3D p, double epsilon)
    {
        // Quick rejection by the distance along the basis direction.
        if (p.Minus(vertices[0]).Dot(BasisY) >= epsilon)
            return false;

        return ContainsPointOnSurface(p, epsilon);
    }

    internal bool ContainsPointOnSurface(Vector3D p, double epsilon)
    {
        // Builds the closed outline: the edges between consecutive vertices, plus a final edge
        // from the last vertex back to the first.
        List<DSegment2D> lines = new List<DSegment2D>();
        for (int i = 0; i < vertices.Count - 1; i++)
        {
            lines.Add(new DLine3D(vertices[i], vertices[i+1]));
        }
        lines.Add(new DLine3D(vertices[vertices.Count-1], vertices[0]));

        // The outline tests run on the XY projection of p; only the cross-product checks below use
        // the full 3D point.
        DPoint2D point = new DPoint2D(p.ToVector2D());

        // A point inside the outline or within epsilon of any edge is accepted at once; the
        // remaining steps only widen the area at the cursor edge.
        if (Methods.IsWithin2D(lines, point))
            return true;

        if (Methods.MinDistance2D(lines, point) < epsilon)
            return true;

        // Without a cursor there is no edge to widen, so the outline alone decides.
        if (!HasIndex())
            return false;

        // The cursor edge runs from vertex CursorIndex to the next vertex, wrapping to vertex 0
        // after the last; with 4 vertices and cursor 3, pii is vertex 0.
        var pi = vertices[CursorIndex.Value];
        var nexti = CursorIndex.Value + 1;
        if (nexti == vertices.Count)
            nexti = 0;
        Vector3D pii = vertices[nexti];

        DLine3D outerLine = new DLine3D(pii, pi);

        //create inner line using our calculated lead angle
        Vector3D tempIncrement = Axis.Rotate(BasisY, startAngle);

        // Both rays are BasisY turned about Axis: by startAngle for the ray anchored at pii, and
        // by endAngle for the ray anchored at pi.
        DLine3D innerLine = new DLine3D(pii.Plus(tempIncrement), pii);

        // The cross product's length is the distance from p to the ray's infinite line times the
        // ray's length, so a point on either line, in front of or behind its anchor, is accepted.
        if (pii.Minus(p).Cross(tempIncrement).Length < epsilon)
            return true;

        Vector3D tempIncrement2 = Axis.Rotate(BasisY, endAngle);

        DLine3D console = new DLine3D(pi, pi.Plus(tempIncrement2));

        if (pi.Minus(p).Cross(tempIncrement2).Length < epsilon)
            return true;

        // The remaining checks treat the region as a wedge bounded by the outer edge and the two
        // rays; whether all side tests must hold or one is enough depends on how the rays turn
        // relative to the edge.
        Vector2D disp = outerLine.Displacement.ToVector2D();

        // A zero-length cursor edge leaves only the two rays: when they point into the same
        // half-plane (positive dot) the point must be right of both, otherwise right of either.
        if (disp.Length == 0)
        {
            var other = tempIncrement.ToVector2D();
            if (other.Dot(tempIncrement2.ToVector2D()) > 0)
                return console.IsRightOfOrOnLine(point)
                    && innerLine.IsRightOfOrOnLine(point);
            else
                return console.IsRightOfOrOnLine(point)
                    || innerLine.IsRightOfOrOnLine(point);
        }

        Vector2D newDisp = tempIncrement2.ToVector2D();

        // Splits on whether the end ray leans toward the edge's Rotate90 normal or away from it;
        // the two branches combine the three side tests differently.
        if (newDisp.Dot(disp.Rotate90()) >= 0)
        {
            if (console.IsRightOfOrOnLine(point))
            {
                Vector2D newDisp2 = tempIncrement2.ToVector2D();

                // With the point right of the end ray, it is accepted outright when the start ray
                // lies on the non-negative side of the end ray's rotated normal; otherwise it must
                // also be right of the inner line.
                if (newDisp2.Rotate90().Dot(tempIncrement.ToVector2D()) >= 0)
                    return true;
                else
                    return innerLine.IsRightOfOrOnLine(point);
            }
            Vector2D newDisp3 = disp.RotateNeg90();
            // When the start ray leans toward the edge's RotateNeg90 side, the point must be right
            // of both the outer and the inner line; otherwise either one suffices.
            if (newDisp3.Dot(tempIncrement.ToVector2D()) > 0)
                return outerLine.IsRightOfOrOnLine(point)
                    && innerLine.IsRightOfOrOnLine(point);
            return outerLine.IsRightOfOrOnLine(point)
                || innerLine.IsRightOfOrOnLine(point);
        }
        else
        {
            Vector2D newDisp3 = disp.RotateNeg90();
            // The end ray turns the other way here; a start ray on the RotateNeg90 side requires
            // all three side tests to hold.
            if (newDisp3.Dot(tempIncrement.ToVector2D()) > 0)
                return innerLine.IsRightOfOrOnLine(point)
                    && outerLine.IsRightOfOrOnLine(point)
                    && console.IsRightOfOrOnLine(point);
            else
            {
                if (innerLine.IsRightOfOrOnLine(point))
                {
                    // Being right of the inner line is enough when the end ray does not lie on the
                    // Rotate90 side of the start ray; otherwise the end ray must also agree.
                    if (tempIncrement.ToVector2D().Rotate90().Dot(tempIncrement2.ToVector2D()) <= 0)
                        return true;

                    return console.IsRightOfOrOnLine(point);
                }
                else
                    return outerLine.IsRightOfOrOnLine(point)
                        && console.IsRightOfOrOnLine(point);
            }

        }
    }

    /// <summary>
    /// Clones each polygon with the copy constructor, then rewires Next and Previous so that clones
    /// point at clones by position in the input list. A link whose target is not in the list is not
    /// reassigned. IndexOf makes this quadratic in the list length and finds only the first of
    /// duplicate entries.
    /// </summary>
    public static IList<Polygon> CopyContours(IList<Polygon> moves)
    {
        Polygon prev = null;
        List<Polygon> result = new List<Polygon>();
        foreach (var move in moves)
        {
            prev = move;
            result.Add(new Polygon(prev));
        }
        int i = 0;
        foreach (var move in moves)
        {
            if (move.Next != null)
            {
                int ri = moves.IndexOf(move.Next);
                if (ri >= 0)
                    result[i].Next = result[ri];
            }
            if (move.Previous != null)
            {
                int ri = moves.IndexOf(move.Previous);
                if (ri >= 0)
                    result[i].Previous = result[ri];
            }
            i++;
        }
        return result;
    }

    /// <summary>
    /// Tests only each polygon's first vertex: returns 1 when second's first vertex lies within
    /// first, -1 when the reverse holds and 0 when neither does. The first check wins if both hold.
    /// </summary>
    private static int ClassifyPosition(Polygon first, Polygon second)
    {
        if (Methods.IsWithin2D(first.vertices, second.vertices[0]))
            return 1;

        if (Methods.IsWithin2D(second.vertices, first.vertices[0]))
            return -1;

        return 0;
    }

    internal sealed partial class PathTracer : IDictionary<Vector2D, IList<Polygon>>
    {
        /// <summary>
        /// Maps each XY-projected point to the polygons that use it.
        /// </summary>
        private Dictionary<Vector2D, EventList<Polygon>> OwnersByKey;
        /// <summary>
        /// Holds the one 3D vertex that currently stands for each projected point; Resolve and
        /// AttachVertex raise it to the highest Z seen.
        /// </summary>
        private Dictionary<Vector2D, Vector3D> VerticesByKey;
        /// <summary>
        /// Holds chains of projected points that Resolve follows when a point has no stored vertex
        /// of its own.
        /// </summary>
        Dictionary<Vector2D, Vector2D> Redirects = new Dictionary<Vector2D, Vector2D>();

        /// <summary>
        /// Construction without polygons is refused; the index must be built from the constructor
        /// that takes them.
        /// </summary>
        public PathTracer()
        {
            throw new NotSupportedException();
        }

        public PathTracer(IEnumerable<Polygon> moves)
        {
            OwnersByKey = new Dictionary<Vector2D, EventList<Polygon>>();
            VerticesByKey = new Dictionary<Vector2D, Vector3D>();
            // The first occurrence of a projected point fixes its stored 3D vertex, and Add on the
            // owner list is called for every occurrence, repeats included.
            foreach (var move in moves)
                foreach (var point in move.GetPoints())
                {
                    Vector2D mapPoint = point.ToVector2D();
                    if (!OwnersByKey.ContainsKey(mapPoint))
                        AddVertex(point);
                    OwnersByKey[mapPoint].Add(move);
                }
        }

        private void AddVertex(Vector3D point)
        {
            // Creates the owner list and the stored vertex for a new key. Dictionary.Add throws on
            // an existing key, so callers check ContainsKey first.
            var @this = new { mapPoint = point.ToVector2D() };
            OwnersByKey.Add(@this.mapPoint, new EventList<Polygon>());
            OwnersByKey[@this.mapPoint].ListEmptied += delegate
            {
            };
            VerticesByKey.Add(@this.mapPoint, point);
        }

        /// <summary>
        /// Walks the keys in dictionary order, which Dictionary does not define. The first key
        /// yields only its first owner. Each later key yields every owner whose start point does
        /// not project onto the previous key, so a polygon can be yielded more than once.
        /// </summary>
        public IEnumerable<Polygon> EnumerateOwners()
        {
            Vector2D? lastPoint = new Vector2D?();
            foreach (var moveList in OwnersByKey)
            {
                if (lastPoint == null)
                    yield return moveList.Value[0];
                else
                    foreach (var move0 in moveList.Value)
                        if (move0.StartPoint.ToVector2D() != lastPoint.Value)
                            yield return move0;

                lastPoint = moveList.Key;
            }
        }

        /// <summary>
        /// Snaps a point to the stored vertex for its projection and keeps the higher Z. With
        /// (1,2,5) stored, input (1,2,3) returns (1,2,5), while input (1,2,7) replaces the stored
        /// vertex in every owner and is returned itself.
        /// </summary>
        public Vector3D Resolve(Vector3D inputPoint)
        {
            Vector2D flatFormGiven = inputPoint.ToVector2D();
            Vector2D flatForm = flatFormGiven;
            if (VerticesByKey.ContainsKey(flatForm))
            {
                Vector3D f0 = VerticesByKey[flatForm];
                if (f0.Z >= inputPoint.Z)
                    return f0;
                ReplacePoint(flatForm, inputPoint);
                return inputPoint;
            }
            // An unknown key follows Redirects until it reaches a key with a stored vertex or
            // comes back to the starting key; if neither happens, the input is returned unchanged
            // and nothing is registered.
            while (Redirects.ContainsKey(flatForm))
            {
                flatForm = Redirects[flatForm];
                if (flatForm == flatFormGiven)
                    break;
                if (VerticesByKey.ContainsKey(flatForm))
                    return VerticesByKey[flatForm];
            }
            return inputPoint;
        }

        public void ResolveAll(List<Vector3D> arr)
        {
            for (int i = 0; i < arr.Count; i++)
                arr[i] = Resolve(arr[i]);
        }

        /// <summary>
        /// Returns the polygons that own both resolved points, minus exclude. Both projections must
        /// already be keys, or the dictionary indexer throws KeyNotFoundException. Resolve may
        /// raise stored vertices as a side effect.
        /// </summary>
        public List<Polygon> FindSharedContours(Vector3D p1, Vector3D p2, Polygon exclude)
        {
            p1 = Resolve(p1);
            Vector2D mapP1 = p1.ToVector2D();
            Vector2D mapP2 = Resolve(p2).ToVector2D();

            var result = new List<Polygon>(OwnersByKey[mapP1]);
            var searchSpace = OwnersByKey[mapP2];
            // Filters backward so that RemoveAt does not shift entries still to be checked.
            for (int i = result.Count - 1; i >= 0; i--)
                if (!searchSpace.Contains(result[i]))
                    result.RemoveAt(i);
            result.Remove(exclude);
            return result;
        }

        /// <summary>
        /// Inserts add after the cursor of move, prev and next. Move leaves the chain with its
        /// cursor and links cleared, and prev and next are linked directly. All three need cursors,
        /// and move needs both neighbours.
        /// </summary>
        public void SplitEdge(Vector3D add, Polygon move)
        {
            Polygon next = move.Next;
            Polygon prev = move.Previous;
            move.vertices.Insert(move.CursorIndex.Value + 1, add);
            move.CursorIndex = null;
            move.Previous = null;
            move.Next = null;

            prev.Next = next;
            next.Previous = prev;

            prev.vertices.Insert(prev.CursorIndex.Value + 1, add);
            // Prev's cursor moves onto the inserted point, so its cursor edge now starts at add,
            // while next keeps its cursor, so its cursor edge now ends at add.
            prev.CursorIndex = prev.CursorIndex.Value + 1;
            next.vertices.Insert(next.CursorIndex.Value + 1, add);

            // The fold between the prev and next axes sets both joint angles, with opposite signs
            // on prev's end and next's start.
            double newLeadAngle = ComputeFoldAngle(prev.Axis, next.Axis);
            prev.endAngle = -newLeadAngle;
            next.startAngle = newLeadAngle;

            // Each registration can snap add to the stored vertex through the ref, so the later
            // calls use the snapped value.
            RegisterVertex(ref add, move);
            RegisterVertex(ref add, prev);
            RegisterVertex(ref add, next);
        }

        /// <summary>
        /// Removes one vertex and drops move from that point's owners unless another of its
        /// vertices still projects there. The stored vertex and its key stay even when no owner
        /// remains, and the cursor is not adjusted.
        /// </summary>
        public void RemoveVertexAt(int index, Polygon move)
        {
            var remove = move.vertices[index].ToVector2D();

            move.vertices.RemoveAt(index);

            // Keep the owner link while another vertex still maps to the same point.
            {
                bool stop = false;
                foreach (var mapped in move.vertices)
                    if (mapped.ToVector2D() == remove)
                    {
                        stop = true;
                        break;
                    }
                if (!stop)
                {
                    OwnersByKey[remove].Remove(move);
                }
            }
        }

        /// <summary>
        /// Same as AttachVertex with the loop collapse enabled.
        /// </summary>
        public void RegisterVertex(ref Vector3D add, Polygon move)
        {
            AttachVertex(ref add, move, true);
        }

        public void AttachVertex(ref Vector3D add, Polygon move, bool check)
        {
            // A new key is stored as given and returns before any cleanup.
            var mapAdd = add.ToVector2D();
            // Add all points if they do not exist.
            if (!OwnersByKey.ContainsKey(mapAdd))
            {
                AddVertex(add);
                OwnersByKey[mapAdd].Add(move);
                return;
            }

            // For a known key the higher Z wins. A higher add replaces the stored vertex in all
            // owners; otherwise each of move's vertices on this key takes the stored value, and
            // add is rewritten to it for the caller.
            Vector3D exitsPoint = VerticesByKey[mapAdd];
            var zPoint = add.Z;
            if (zPoint > exitsPoint.Z)
            {
                ReplacePoint(mapAdd, add);
            }
            else
            {
                for (var i = move.GetPoints().Count - 1; i >= 0; i--)
                    if (move.GetPoints()[i].ToVector2D() == mapAdd)
                        move.GetPoints()[i] = VerticesByKey[mapAdd];
                add = VerticesByKey[mapAdd];
            }
            // Guards against listing move twice for a key it already owns.
            if (!OwnersByKey[mapAdd].Contains(move))
                OwnersByKey[mapAdd].Add(move);

            // Clean the data.
            RemoveDegenerateVertices(move);

            // Callers that attach several points in a row pass false and run CollapseLoops once at
            // the end.
            if (check) CollapseLoops(move);
        }

        /// <summary>
        /// Drops vertices equal in 3D to their successor, including a last vertex equal to the
        /// first. When the dropped vertex is the cursor, move leaves the chain: its neighbours are
        /// linked, their fold angles recomputed, and its cursor and links cleared. This needs Next
        /// and Previous set whenever the cursor vertex is removed.
        /// </summary>
        private static void RemoveDegenerateVertices(Polygon move)
        {
            if (move.vertices.Count <= 1)
                return;

            // Scanning backward keeps the indices below i stable. A removal at i shifts only later
            // vertices, so a cursor above i is decremented to stay on the same vertex.
            for (int i = move.vertices.Count - 2; i >= 0; i--)
            {
                if (move.vertices[i] == move.vertices[i + 1])
                {
                    move.vertices.RemoveAt(i);
                    if (!move.CursorIndex.HasValue)
                        continue;
                    if (move.CursorIndex.Value == i)
                    {
                        move.CursorIndex = null;
                        move.Next.Previous = move.Previous;
                        move.Previous.Next = move.Next;

                        double newleadAngle = ComputeFoldAngle(
                            move.Previous.Axis, move.Next.Axis);
                        move.Previous.endAngle = -newleadAngle;
                        move.Next.startAngle = newleadAngle;

                        move.Previous = null;
                        move.Next = null;
                        continue;
                    }
                    if (move.CursorIndex.Value > i)
                        move.CursorIndex = move.CursorIndex.Value - 1;
                }
            }

            // The closing edge from last to first is degenerate only when the two ends are equal.
            if (move.vertices[0] != move.vertices[move.vertices.Count - 1])
                return;

            if (move.CursorIndex.HasValue && (move.CursorIndex.Value == (move.vertices.Count - 1)))
            {
                move.CursorIndex = null;
                move.Next.Previous = move.Previous;
                move.Previous.Next = move.Next;

                double newleadAngle = ComputeFoldAngle(
                    move.Previous.Axis, move.Next.Axis);
                move.Previous.endAngle = -newleadAngle;
                move.Next.startAngle = newleadAngle;

                move.Previous = null;
                move.Next = null;
            }

            // Removing vertex 0 drops the duplicate start; [A,B,C,A] with cursor 0 becomes [B,C,A]
            // with cursor 2, still on A.
            move.vertices.RemoveAt(0);
            if (move.CursorIndex.HasValue)
                move.CursorIndex = move.CursorIndex.Value == 0 ? move.vertices.Count - 1 : move.CursorIndex.Value - 1;
        }

        /// <summary>
        /// Sets the stored vertex for the key. In each owner it replaces only the last vertex
        /// exactly equal to the old stored vertex.
        /// </summary>
        private void ReplacePoint(Vector2D point, Vector3D add)
        {
            var core = VerticesByKey[point];
            VerticesByKey[point] = add;

            foreach (var replaceMove in OwnersByKey[point])
                for (int i = replaceMove.GetPoints().Count - 1; i >= 0; i--)
                    if (replaceMove.GetPoints()[i] == core)
                    {
                        replaceMove.GetPoints()[i] = add;
                        break;
                    }
        }

        /// <summary>
        /// Replaces move's outline with arrList, which becomes its vertex list by reference rather
        /// than as a copy. Vertices missing from arrList first give up ownership. Each new vertex
        /// is then attached and written back snapped, CollapseLoops runs once, and the cursor is
        /// cleared.
        /// </summary>
        public void SetVertices(Polygon eachMove, List<Vector3D> arrList)
        {
            for (int i = eachMove.vertices.Count - 1; i >= 0; i--)
                if (!arrList.Contains(eachMove.vertices[i]))
                    RemoveVertexAt(i, eachMove);

            eachMove.vertices = arrList;
            for (int i = 0; i < arrList.Count; i++)
            {
                var eachArr = arrList[i];

                AttachVertex(ref eachArr, eachMove, false);
                arrList[i] = eachArr;
            }

            CollapseLoops(eachMove);

            eachMove.CursorIndex = null;
        }

        /// <summary>
        /// Replaces index+1 vertices ending at the cursor with add, wrapping through the start.
        /// With oldIndex 5 and index 2, vertices 5, 4 and 3 go and add lands at 3. With the cursor
        /// already cleared, the degenerate cleanup in RegisterVertex leaves the chain links alone.
        /// </summary>
        public void InsertWithRotation(Polygon move, int index, ref Vector3D add)
        {
            var oldIndex = move.CursorIndex.Value;

            move.CursorIndex = null;
            if (oldIndex >= index)
            {
                for (int i = 0; i <= index; i++)
                    RemoveVertexAt(oldIndex - i, move);
                move.vertices.Insert(oldIndex - index, add);
                RegisterVertex(ref add, move);
            }
            else
            {
                // When the span wraps, vertices 0 to oldIndex go and then index-oldIndex vertices
                // from the end. With 8 vertices, oldIndex 1 and index 3, two vertices go at each
                // end and add becomes vertex 0.
                for (int i = 0; i <= oldIndex; i++)
                    RemoveVertexAt(0, move);

                int from_bottom = index - oldIndex;
                for (int i = 0; i < from_bottom; i++)
                    RemoveVertexAt(move.vertices.Count - 1, move);

                move.vertices.Insert(0, add);
                RegisterVertex(ref add, move);
            }
        }

        /// <summary>
        /// Replaces the count+1 vertices after the cursor with add, and clears the cursor.
        /// </summary>
        public void InsertAfterCursor(Polygon move, int count, ref Vector3D add)
        {
            var oldIndex = move.CursorIndex.Value;

            move.CursorIndex = null;
            // This branch handles a span that fits after the cursor without wrapping.
            if (oldIndex + count + 1 < move.vertices.Count)
            {
                for (int i = 0; i <= count; i++)
                    RemoveVertexAt(oldIndex + 1, move);
                move.vertices.Insert(oldIndex + 1, add);
                RegisterVertex(ref add, move);
                return;
            }

            // Otherwise the span wraps. With 8 vertices, cursor 5 and count 3, from_top is 2
            // (vertices 6 and 7) and from_bottom is 2 (vertices 0 and 1), and add goes in at 0.
            int from_top = move.vertices.Count - oldIndex - 1;
            for (int i = 0; i < from_top; i++)
                RemoveVertexAt(oldIndex + 1, move);

            int from_bottom = count - from_top + 1;
            for (int i = 0; i < from_bottom; i++)
                RemoveVertexAt(0, move);

            move.vertices.Insert(0, add);
            RegisterVertex(ref add, move);
        }

        /// <summary>
        /// Puts the resolved start and end between vertex endind and vertex startIndex, dropping
        /// what lay between them along the outline.
        /// </summary>
        public void InsertEdgePair(Polygon move, int endind, 
            int startIndex, ref Vector3D start, 
            ref Vector3D end)
        {
            end = Resolve(end);
            start = Resolve(start);
            // With startIndex after endind, the vertices strictly between are dropped; end and
            // then start are inserted at the same spot, which leaves start before end.
            if (startIndex > endind)
            {
                if (startIndex > endind + 1)
                    for (int i = startIndex - 1; i > endind; i--)
                        RemoveVertexAt(i, move);

                move.vertices.Insert(endind + 1, end);
                move.vertices.Insert(endind + 1, start);


                // A distinct end is attached without the loop check, and registering start last
                // runs CollapseLoops once for both. This case compares full 3D points, while the
                // other two compare projections.
                if (start != end)
                {
                    AttachVertex(ref end, move, false);
                    RegisterVertex(ref start, move);
                }
                else
                {
                    RegisterVertex(ref end, move);
                }

                return;
            }

            // With equal indices, only vertex endind survives, followed by start and end.
            if (startIndex == endind)
            {
                // This line is special because there can not be a forward zero shim move in at the start.
                for (int i = move.vertices.Count - 1; i >= 0; i--)
                    if (i != endind)
                        RemoveVertexAt(i, move);

                move.vertices.Add(start);
                move.vertices.Add(end);

                if (start.ToVector2D() != end.ToVector2D())
                {
                    AttachVertex(ref end, move, false);
                    RegisterVertex(ref start, move);
                }
                else
                    RegisterVertex(ref end, move);

                return;
            }

            // With startIndex before endind, vertices startIndex to endind are kept. The tail is
            // trimmed first so the head indices are still valid, and then start and end are
            // appended.
            if (endind < (move.vertices.Count - 1))
            {
                for (int i = move.vertices.Count - 1; i > endind; i--)
                    RemoveVertexAt(i, move);
            }

            if (startIndex > 0)
            {
                for (int i = startIndex - 1; i >= 0; i--)
                    RemoveVertexAt(i, move);
            }

            move.vertices.Add(start);
            move.vertices.Add(end);

            if (start.ToVector2D() != end.ToVector2D())
            {
                AttachVertex(ref end, move, false);
                RegisterVertex(ref start, move);
            }
            else
            {
                RegisterVertex(ref end, move);
            }

        }

        /// <summary>
        /// Handles the same three layouts as InsertEdgePair, but with a run of points. The run is
        /// resolved and its consecutive duplicates removed in the caller's list before insertion.
        /// </summary>
        public void InsertPointRun(Polygon move, int endind, int startIndex,
            List<Vector3D> arrlist)
        {
            for (int i = 0; i < arrlist.Count; i++)
                arrlist[i] = Resolve(arrlist[i]);

            for (int i = arrlist.Count - 2; i >= 0; i--)
                if (arrlist[i] == arrlist[i + 1])
                    arrlist.RemoveAt(i);


            if (startIndex > endind)
            {
                if (startIndex > endind + 1)
                    for (int i = startIndex - 1; i > endind; i--)
                        RemoveVertexAt(i, move);

                // In this case and the next one, the values snapped by AttachVertex are not stored
                // back into arrlist; only the last case writes them back.
                move.vertices.InsertRange(endind + 1, arrlist);
                for (int k = 0; k < arrlist.Count; k++)
                {
                    var each = arrlist[k];
                    AttachVertex(ref each, move, false);
                }
            }
            else if (startIndex == endind)
            {
                // This line is special because there can not be a forward zero shim move in at the start.
                for (int i = move.vertices.Count - 1; i >= 0; i--)
                    if (i != endind)
                        RemoveVertexAt(i, move);

                move.vertices.AddRange(arrlist);
                for (int i = 0; i < arrlist.Count; i++)
                {
                    var each = arrlist[i];
                    AttachVertex(ref each, move, false);
                }
            }
            else
            {
                for (int i = move.vertices.Count - 1; i > endind; i--)
                    RemoveVertexAt(i, move);

                for (int i = startIndex - 1; i >= 0; i--)
                    RemoveVertexAt(i, move);

                move.vertices.AddRange(arrlist);
                for (int i = 0; i < arrlist.Count; i++)
                {
                    var each = arrlist[i];
                    AttachVertex(ref each, move, false);
                    arrlist[i] = each;
                }
            }

            // When CollapseLoops reports true, the run is resolved again so that arrlist matches
            // the stored vertices.
            if (CollapseLoops(move))
                ResolveAll(arrlist);
        }

        /// <summary>
        /// Joins the cursor vertex to the selected vertex with drawnPointMap between them, dropping
        /// what lay between.
        /// </summary>
        public void AppendAtCursor(Polygon eachMove, int drawnPointSelectedIndex,
            ref Vector3D drawnPointMap)
        {
            // In the forward case, the vertices strictly between the cursor and the selected index
            // go, and the point is inserted right after the cursor.
            if (drawnPointSelectedIndex > eachMove.CursorIndex.Value)
            {
                for (int i = drawnPointSelectedIndex - 1; i > eachMove.CursorIndex.Value; i--)
                    RemoveVertexAt(i, eachMove);

                eachMove.vertices.Insert(eachMove.CursorIndex.Value + 1, drawnPointMap);
                RegisterVertex(ref drawnPointMap, eachMove);
            }
            else
            {
                // In the wrapping case, everything after the cursor and before the selected index
                // is dropped, and the cursor shifts down by the count removed from the front. With
                // 7 vertices, cursor 4 and selected 2, the list becomes [v2, v3, v4, point] with
                // cursor 2.
                for (int i = eachMove.vertices.Count - 1; i > eachMove.CursorIndex.Value; i--)
                    RemoveVertexAt(i, eachMove);

                for (int i = drawnPointSelectedIndex - 1; i >= 0; i--)
                    RemoveVertexAt(i, eachMove);

                eachMove.CursorIndex -= drawnPointSelectedIndex;
                eachMove.vertices.Add(drawnPointMap);
                RegisterVertex(ref drawnPointMap, eachMove);
            }
        }

        /// <summary>
        /// Splices a resolved, de-duplicated run in after the cursor and moves the cursor onto its
        /// last point. All points but the last attach without the loop check; the last one
        /// registers, so CollapseLoops runs once. The run must be non-empty, because its last
        /// element is indexed directly.
        /// </summary>
        public void InsertRun(Polygon eachMove, List<Vector3D> ret)
        {
            for (int i = 0; i < ret.Count; i++)
                ret[i] = Resolve(ret[i]);

            for (int i = ret.Count - 2; i >= 0; i--)
                if (ret[i] == ret[i + 1])
                    ret.RemoveAt(i);

            eachMove.vertices.InsertRange(eachMove.CursorIndex.Value + 1, ret);
            // With cursor 3 and a 2-point run, the points sit at 4 and 5 and the cursor becomes 5.
            eachMove.CursorIndex += ret.Count;

            for (int i = 0; i < ret.Count - 1; i++)
            {
                var each = ret[i];
                {
                    AttachVertex(ref each, eachMove, false);
                    ret[i] = each;
                }
            }
            var each0 = ret[ret.Count - 1];
            {
                RegisterVertex(ref each0, eachMove);
                ret[ret.Count - 1] = each0;
            }
        }

        /// <summary>
        /// Works backward from the cursor: the selected vertex connects to drawnPointMap, which
        /// becomes the new cursor vertex.
        /// </summary>
        public void InsertPoint(Polygon eachMove, int drawnPointSelectedIndex, 
            ref Vector3D drawnPointMap)
        {
            // With cursor 5 and selected 2, vertices 5, 4 and 3 go, the cursor becomes 3, and the
            // point is inserted there.
            if (drawnPointSelectedIndex < eachMove.CursorIndex.Value)
            {
                for (int i = eachMove.CursorIndex.Value; i > drawnPointSelectedIndex; i--)
                    RemoveVertexAt(i, eachMove);

                eachMove.CursorIndex = drawnPointSelectedIndex + 1;
                eachMove.vertices.Insert(eachMove.CursorIndex.Value, drawnPointMap);
                RegisterVertex(ref drawnPointMap, eachMove);
            }
            else
            {
                // In the wrapping case, everything after the selected index is dropped, then the
                // cursor vertex and all before it. With 8 vertices, cursor 1 and selected 4, the
                // list becomes [v2, v3, v4, point] and the cursor becomes 3.
                for (int i = eachMove.vertices.Count - 1; i > drawnPointSelectedIndex; i--)
                    RemoveVertexAt(i, eachMove);

                for (int i = eachMove.CursorIndex.Value; i >= 0; i--)
                    RemoveVertexAt(i, eachMove);

                eachMove.vertices.Add(drawnPointMap);
                eachMove.CursorIndex = eachMove.vertices.Count - 1;
                RegisterVertex(ref drawnPointMap, eachMove);
            }
        }

        /// <summary>
        /// Works like InsertRun but splices the run in reverse order and leaves the cursor where it
        /// was. The final Reverse restores the caller's order, now holding snapped values. The
        /// point registered last, which triggers CollapseLoops, is the run's original first point.
        /// </summary>
        public void InsertReversedRun(Polygon eachMove, List<Vector3D> ret)
        {
            for (int i = 0; i < ret.Count; i++)
                ret[i] = Resolve(ret[i]);

            for (int i = ret.Count - 2; i >= 0; i--)
                if (ret[i] == ret[i + 1])
                    ret.RemoveAt(i);

            ret.Reverse();
            eachMove.vertices.InsertRange(eachMove.CursorIndex.Value + 1, ret);

            for (int i = 0; i < ret.Count - 1; i++)
            {
                var each = ret[i];
                {
                    AttachVertex(ref each, eachMove, false);
                    ret[i] = each;
                }
            }
            var each0 = ret[ret.Count - 1];
            {
                RegisterVertex(ref each0, eachMove);
                ret[ret.Count - 1] = each0;
            }

            ret.Reverse();
        }

    }
}
