/*
 * Collapses spots where a polygon's vertex ring visits the same vertex twice, folding the vertices
 * between the two visits into the repeated vertex and rewriting every polygon that shares them.
 * The tracer keeps two maps keyed by 2D vertex key: OwnersByKey, a list of owning polygons per
 * key, and VerticesByKey. Each merge records the retired key in Redirects and moves that key's
 * owners onto the survivor's list. ReplaceVertex and CollapseAll drive this, and CollapseAll
 * repeats whole passes until CollapseLoops reports no merge. The tracer also exposes OwnersByKey
 * through a partial dictionary interface, and two iterators walk owner lists and polygon edges.
 */
using System;
using System.Collections.Generic;

internal sealed partial class Polygon
{
    internal sealed partial class PathTracer: IDictionary<ArtGeometry.Vector2D, IList<Polygon>>
    {
        /// <summary>
        /// Works through a queue that starts with the given polygon and returns true if any merge
        /// happened. Each polygon's ring is rotated to start after its highest-Z vertex and
        /// searched for a vertex that appears again later. The span between the two visits, widened
        /// over overlapping repeats, is folded into that vertex, and every polygon it touches is
        /// cleaned and queued again. The polygon must have at least one vertex, or the rotation
        /// below gets a start index of -1.
        /// </summary>
        private bool CollapseLoops(Polygon polygon)
        {
            bool changed = false;
            List<Polygon> pending = new List<Polygon>();
            pending.Add(polygon);
            while (pending.Count > 0) {
                polygon = pending[0];
                pending.RemoveAt(0);
                // On equal Z the earliest index is kept, because only a strictly greater Z
                // replaces the pick.
                int topIndex = -1;
                double topZ = double.NegativeInfinity;
                for (int index = 0; index < polygon.vertices.Count; index++) {
                    if (polygon.vertices[index].Z > topZ) {
                        topIndex = index;
                        topZ = polygon.vertices[index].Z;
                    }
                }
                // Rotates the ring to start at the highest vertex and then drops that entry, so it
                // never takes part in a repeat; for vertices [A,B,C] with B highest, the ring
                // becomes [B,C,A] and then [C,A].
                List<ArtGeometry.Vector3D> ring = polygon.vertices.GetRange(topIndex, polygon.vertices.Count - topIndex);
                ring.AddRange(polygon.vertices.GetRange(0, topIndex));
                ring.RemoveAt(0);
                // For each position, records the farthest later position holding an equal
                // Vector3D, since the scan runs from the end and stops at the first match; for the
                // ring [A,B,C,B,D] the only pair is (1,3).
                List<ArtGeometry.Pair<int, int>> repeats = new List<ArtGeometry.Pair<int, int>>();
                for (int first = 0; first < ring.Count - 1; first++) {
                    for (int last = ring.Count - 1; last > first; last--) {
                        if (ring[first] == ring[last]) {
                            repeats.Add(new ArtGeometry.Pair<int, int>(first, last));
                            break;
                        }
                    }
                }
                // A ring with no repeated vertex needs no change, and the polygon simply leaves
                // the queue.
                if (repeats.Count == 0)
                    continue;
                changed = true;
                // Pairs are in ascending order of their first index, so the first one starts the
                // span. Any other pair that begins before the span's end overlaps it and may push
                // that end further. After each removal the scan restarts at index 0, because a
                // longer span can now overlap pairs it already passed over.
                ArtGeometry.Pair<int, int> span = repeats[0];
                repeats.RemoveAt(0);
                for (int index = 0; index < repeats.Count; index++) {
                    if (repeats[index].Value1 < span.Value2) {
                        span.Value2 = Math.Max(repeats[index].Value2, span.Value2);
                        repeats.RemoveAt(index);
                        index = -1;
                    }
                }
                // Collects the distinct vertices from the span's start to its end inclusive, and
                // the first of them, the repeated vertex, survives; in the [A,B,C,B,D] example
                // merged is [B,C], so C is folded into B.
                List<ArtGeometry.Vector3D> merged = new List<ArtGeometry.Vector3D>();
                for (int index = span.Value1; index <= span.Value2; index++) {
                    if (!merged.Contains(ring[index]))
                        merged.Add(ring[index]);
                }
                ArtGeometry.Vector3D survivor = merged[0];
                ArtGeometry.Vector2D survivorKey = survivor.ToVector2D();
                merged.RemoveAt(0);
                // Takes a snapshot of the survivor's owners before the loop below adds more of
                // them to OwnersByKey[survivorKey].
                List<Polygon> affected = new List<Polygon>(OwnersByKey[survivorKey]);
                foreach (ArtGeometry.Vector3D vertex in merged) {
                    ArtGeometry.Vector2D key = vertex.ToVector2D();
                    // Each retired 2D key is recorded as redirecting to the survivor's key, and
                    // its VerticesByKey entry is dropped.
                    Redirects.Add(key, survivorKey);
                    VerticesByKey.Remove(key);
                    // In every owner of the old key, each vertex with that 2D key is replaced, and
                    // the owner is listed under the survivor. The old list is then emptied, but
                    // its key stays in OwnersByKey.
                    foreach (Polygon owner in OwnersByKey[key]) {
                        for (int index = 0; index < owner.vertices.Count; index++) {
                            if (owner.vertices[index].ToVector2D() == key)
                                owner.vertices[index] = survivor;
                        }
                        if (!affected.Contains(owner))
                            affected.Add(owner);
                        if (!OwnersByKey[survivorKey].Contains(owner))
                            OwnersByKey[survivorKey].Add(owner);
                    }
                    OwnersByKey[key].Clear();
                }
                // Touched polygons are cleaned and queued unless they are already waiting; if the
                // polygon just handled is among them, it is searched again until its ring has no
                // repeats.
                foreach (Polygon owner in affected) {
                    RemoveDegenerateVertices(owner);
                    if (!pending.Contains(owner))
                        pending.Add(owner);
                }
            }
            return changed;
        }
        /// <summary>
        /// Adding through the dictionary interface throws. Of this interface only ContainsKey,
        /// Keys, Remove(key), the indexer getter, Clear and IsReadOnly do work, and all of them
        /// read or change OwnersByKey directly.
        /// </summary>
        void IDictionary<ArtGeometry.Vector2D, IList<Polygon>>.Add(ArtGeometry.Vector2D key, IList<Polygon> value)
        {
            throw new NotSupportedException();
        }
        bool IDictionary<ArtGeometry.Vector2D, IList<Polygon>>.ContainsKey(ArtGeometry.Vector2D key)
        {
            return OwnersByKey.ContainsKey(key);
        }
        ICollection<ArtGeometry.Vector2D> IDictionary<ArtGeometry.Vector2D, IList<Polygon>>.Keys
        {
            get
            {
                return OwnersByKey.Keys;
            }
        }
        /// <summary>
        /// Drops the key's owner list and, only when one existed, its VerticesByKey entry; a key
        /// that was never tracked returns false and leaves both maps alone.
        /// </summary>
        public bool Remove(ArtGeometry.Vector2D key)
        {
            bool removed = OwnersByKey.Remove(key);
            if (removed)
                VerticesByKey.Remove(key);
            return removed;
        }
        bool IDictionary<ArtGeometry.Vector2D, IList<Polygon>>.TryGetValue(ArtGeometry.Vector2D key, out IList<Polygon> value)
        {
            throw new NotSupportedException();
        }
        ICollection<IList<Polygon>> IDictionary<ArtGeometry.Vector2D, IList<Polygon>>.Values
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Returns the stored owner list itself, so changes made through it reach OwnersByKey; an
        /// untracked key throws, as a Dictionary lookup does.
        /// </summary>
        IList<Polygon> IDictionary<ArtGeometry.Vector2D, IList<Polygon>>.this[ArtGeometry.Vector2D key]
        {
            get
            {
                return OwnersByKey[key];
            }
            set
            {
                throw new NotSupportedException();
            }
        }
        void ICollection<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.Add(KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>> item)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Clears both maps together, so no vertex entry outlives its owner list.
        /// </summary>
        void ICollection<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.Clear()
        {
            OwnersByKey.Clear();
            VerticesByKey.Clear();
        }
        bool ICollection<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.Contains(KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>> item)
        {
            throw new NotSupportedException();
        }
        void ICollection<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.CopyTo(KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>[] array, int arrayIndex)
        {
            throw new NotSupportedException();
        }
        int ICollection<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.Count
        {
            get
            {
                throw new NotSupportedException();
            }
        }
        bool ICollection<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.IsReadOnly
        {
            get
            {
                return false;
            }
        }
        bool ICollection<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.Remove(KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>> item)
        {
            throw new NotSupportedException();
        }
        IEnumerator<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>> IEnumerable<KeyValuePair<ArtGeometry.Vector2D, IList<Polygon>>>.GetEnumerator()
        {
            throw new NotSupportedException();
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Moves every use of oldVertex's 2D key onto newVertex, and does nothing when both share a
        /// 2D key or the old key is untracked. newVertex passes through Resolve first. AttachVertex
        /// takes it by reference, so each later owner gets whatever value the previous call left in
        /// it. With collapse set, CollapseAll then runs over every owner.
        /// </summary>
        internal void ReplaceVertex(ArtGeometry.Vector3D oldVertex, ArtGeometry.Vector3D newVertex, bool collapse)
        {
            ArtGeometry.Vector2D key = oldVertex.ToVector2D();
            if (key == newVertex.ToVector2D())
                return;
            if (!OwnersByKey.ContainsKey(key))
                return;
            newVertex = Resolve(newVertex);
            // Copied because OwnersByKey[key].Remove(owner) below changes the list being walked.
            IList<Polygon> owners = new List<Polygon>(OwnersByKey[key]);
            foreach (Polygon owner in owners) {
                for (int index = 0; index < owner.vertices.Count; index++) {
                    if (owner.vertices[index].ToVector2D() == key) {
                        owner.vertices[index] = newVertex;
                    }
                }
                // Each owner leaves the old key's list before it is attached under the new vertex
                // and cleaned, but the list itself stays in OwnersByKey, possibly empty.
                OwnersByKey[key].Remove(owner);
                AttachVertex(ref newVertex, owner, false);
                RemoveDegenerateVertices(owner);
            }
            if (collapse)
                CollapseAll();
        }
        /// <summary>
        /// Runs passes over all owners until one full pass finds nothing to collapse. CollapseLoops
        /// edits OwnersByKey, so after a change a fresh enumeration starts rather than the old one
        /// going on.
        /// </summary>
        internal void CollapseAll()
        {
            bool changed;
            do {
                changed = false;
                foreach (Polygon owner in EnumerateOwners()) {
                    // Once a pass has merged, the remaining owners in that pass are skipped and
                    // another pass starts.
                    if (CollapseLoops(owner)) {
                        changed = true;
                        break;
                    }
                }
            } while (changed);
        }
        /// <summary>
        /// Pairs a key with a tracer so that HandleRemoval, which has the (object, EventArgs)
        /// event-handler shape, removes that key from both of the tracer's maps when the event it
        /// is attached to fires.
        /// </summary>
        internal sealed class EmptiedListWatcher
        {
            public ArtGeometry.Vector2D Key;
            public Polygon.PathTracer Owner;
            public void HandleRemoval(object sender, EventArgs e)
            {
                Owner.Remove(Key);
            }
        }
        /// <summary>
        /// Hand-written iterator that yields every polygon in every list in OwnersByKey. A polygon listed
        /// under several keys is yielded once per key. States: -2 is a fresh enumerable, 0 ready, 1
        /// between lists, 2 walking a list, 3 after a yield, and -1 running or done.
        /// </summary>
        internal sealed class OwnerEnumerator: IEnumerable<Polygon>, IEnumerator<Polygon>, System.Collections.IEnumerable, System.Collections.IEnumerator, IDisposable
        {
            /// <summary>
            /// Both current and currentContour hold the polygon last yielded, and current backs
            /// both Current properties.
            /// </summary>
            private Polygon current;
            private int state;
            /// <summary>
            /// Records the creating thread so that GetEnumerator hands back this same object only
            /// on that thread.
            /// </summary>
            private int initialThreadId;
            public PathTracer source;
            public IList<Polygon> currentList;
            public Polygon currentContour;
            /// <summary>
            /// Outer enumerator over OwnersByKey's values, a struct enumerator of the dictionary's
            /// value collection; innerEnumerator walks the list it last produced.
            /// </summary>
            public Dictionary<ArtGeometry.Vector2D, CaldaRen.Collections.Generic.EventList<Polygon>>.ValueCollection.Enumerator valueEnumerator;
            public IEnumerator<Polygon> innerEnumerator;
            [System.Diagnostics.DebuggerHidden]
            public OwnerEnumerator(int initialState)
            {
                state = initialState;
                initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
            }
            [System.Diagnostics.DebuggerHidden]
            IEnumerator<Polygon> IEnumerable<Polygon>.GetEnumerator()
            {
                OwnerEnumerator enumerator;
                if (System.Threading.Thread.CurrentThread.ManagedThreadId == initialThreadId && state == -2) {
                    state = 0;
                    enumerator = this;
                }
                else {
                    enumerator = new OwnerEnumerator(0);
                    enumerator.source = source;
                }
                return enumerator;
            }
            [System.Diagnostics.DebuggerHidden]
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return ((IEnumerable<Polygon>)this).GetEnumerator();
            }
            /// <summary>
            /// Resumes by state: 0 fetches the outer enumerator, 3 returns to the list whose
            /// element was just yielded, and any other state returns false. The loop yields the
            /// next element of the current list. When a list runs out, its enumerator is disposed
            /// and the next list is opened, and the outer enumerator is disposed once no lists
            /// remain.
            /// </summary>
            bool System.Collections.IEnumerator.MoveNext()
            {
                bool finished = false;
                try {
                    if (state == 0) {
                        // The state is -1 while the outer enumerator is fetched, so if that
                        // throws, Dispose finds nothing to release.
                        state = -1;
                        valueEnumerator = source.OwnersByKey.Values.GetEnumerator();
                        state = 1;
                    }
                    else if (state == 3) {
                        state = 2;
                    }
                    else {
                        finished = true;
                        return false;
                    }
                    while (true) {
                        if (state == 2) {
                            if (innerEnumerator.MoveNext()) {
                                currentContour = innerEnumerator.Current;
                                current = currentContour;
                                state = 3;
                                finished = true;
                                return true;
                            }
                            DisposeInnerEnumerator();
                        }
                        if (!valueEnumerator.MoveNext())
                            break;
                        currentList = valueEnumerator.Current;
                        innerEnumerator = currentList.GetEnumerator();
                        state = 2;
                    }
                    DisposeValueEnumerator();
                    finished = true;
                    return false;
                }
                finally {
                    // finished stays false only when an exception escapes, and Dispose then
                    // releases whichever enumerators the current state marks as open.
                    if (!finished)
                        ((IDisposable)this).Dispose();
                }
            }
            Polygon IEnumerator<Polygon>.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }
            [System.Diagnostics.DebuggerHidden]
            void System.Collections.IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }
            /// <summary>
            /// States 1, 2 and 3 have the outer enumerator open, and states 2 and 3 also an inner
            /// one; the inner one is disposed first, and the finally block disposes the outer one
            /// even if that throws.
            /// </summary>
            void IDisposable.Dispose()
            {
                switch (state) {
                case 1:
                case 2:
                case 3:
                    try {
                        if (state == 2 || state == 3)
                            DisposeInnerEnumerator();
                    }
                    finally {
                        DisposeValueEnumerator();
                    }
                    break;
                }
            }
            object System.Collections.IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHidden]
                get
                {
                    return current;
                }
            }
            private void DisposeValueEnumerator()
            {
                // Setting -1 before disposing makes any later MoveNext call return false.
                state = -1;
                valueEnumerator.Dispose();
            }
            private void DisposeInnerEnumerator()
            {
                // Returns to state 1, where the outer enumerator stays open and the next list can
                // be fetched.
                state = 1;
                if (innerEnumerator != null)
                    innerEnumerator.Dispose();
            }
        }
    }
    /// <summary>
    /// Yields a contour's edges as DLine3D segments. States: -2 fresh, 0 ready, 1 inside the cursor
    /// walk, 2 inside the whole-ring walk, 3 after the closing edge, and -1 running or done.
    /// GetEnumerator reuses this object only on the creating thread in state -2, and it copies
    /// sourceContour into contour on whichever enumerator it returns.
    /// </summary>
    private sealed class SegmentEnumerator: IEnumerable<ArtGeometry.DLine3D>, IEnumerator<ArtGeometry.DLine3D>, System.Collections.IEnumerable, System.Collections.IEnumerator, IDisposable
    {
        private ArtGeometry.DLine3D current;
        private int state;
        private int initialThreadId;
        public Polygon contour;
        public Polygon sourceContour;
        public List<ArtGeometry.Vector3D> forwardPoints;
        public int forwardIndex;
        public List<ArtGeometry.Vector3D> reversePoints;
        public int reverseIndex;
        [System.Diagnostics.DebuggerHidden]
        public SegmentEnumerator(int initialState)
        {
            state = initialState;
            initialThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
        [System.Diagnostics.DebuggerHidden]
        IEnumerator<ArtGeometry.DLine3D> IEnumerable<ArtGeometry.DLine3D>.GetEnumerator()
        {
            SegmentEnumerator enumerator;
            if (System.Threading.Thread.CurrentThread.ManagedThreadId == initialThreadId && state == -2) {
                state = 0;
                enumerator = this;
            }
            else {
                enumerator = new SegmentEnumerator(0);
            }
            enumerator.contour = sourceContour;
            return enumerator;
        }
        [System.Diagnostics.DebuggerHidden]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<ArtGeometry.DLine3D>)this).GetEnumerator();
        }
        bool System.Collections.IEnumerator.MoveNext()
        {
            switch (state) {
            case 0:
                state = -1;
                // With a cursor, the vertices are rotated so the cursor vertex comes last and then
                // reversed, giving an open walk backwards from the cursor vertex. For
                // [v0,v1,v2,v3] with cursor 1 the points are [v1,v0,v3,v2], giving segments v1-v0,
                // v0-v3 and v3-v2.
                if (contour.HasIndex()) {
                    forwardPoints = new List<ArtGeometry.Vector3D>(contour.vertices.GetRange(contour.CursorIndex.Value + 1, contour.vertices.Count - contour.CursorIndex.Value - 1));
                    forwardPoints.AddRange(contour.vertices.GetRange(0, contour.CursorIndex.Value + 1));
                    forwardPoints.Reverse();
                    forwardIndex = 1;
                    return NextForwardSegment();
                }
                // Without a cursor, the reversed vertex list is walked and a closing edge is
                // added, so [v0,v1,v2] yields v2-v1, v1-v0 and v0-v2.
                reversePoints = new List<ArtGeometry.Vector3D>(contour.vertices);
                reversePoints.Reverse();
                reverseIndex = 1;
                return NextReverseSegment();
            case 1:
                state = -1;
                forwardIndex++;
                return NextForwardSegment();
            case 2:
                state = -1;
                reverseIndex++;
                return NextReverseSegment();
            // After the closing edge, the next call ends the walk.
            case 3:
                state = -1;
                break;
            }
            return false;
        }
        private bool NextForwardSegment()
        {
            // When the points run out it returns false with the state still -1, so the cursor walk
            // has no closing edge, and a single point yields nothing.
            if (forwardIndex < forwardPoints.Count) {
                current = new ArtGeometry.DLine3D(forwardPoints[forwardIndex - 1], forwardPoints[forwardIndex]);
                state = 1;
                return true;
            }
            return false;
        }
        private bool NextReverseSegment()
        {
            if (reverseIndex < reversePoints.Count) {
                current = new ArtGeometry.DLine3D(reversePoints[reverseIndex - 1], reversePoints[reverseIndex]);
                state = 2;
                return true;
            }
            // After the last inner segment it yields the edge from the final point back to the
            // first, so a single vertex yields one segment from that vertex to itself.
            current = new ArtGeometry.DLine3D(reversePoints[reversePoints.Count - 1], reversePoints[0]);
            state = 3;
            return true;
        }
        ArtGeometry.DLine3D IEnumerator<ArtGeometry.DLine3D>.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return current;
            }
        }
        [System.Diagnostics.DebuggerHidden]
        void System.Collections.IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// There is nothing to release, because the walk holds only lists and indexes.
        /// </summary>
        void IDisposable.Dispose()
        {
        }
        object System.Collections.IEnumerator.Current
        {
            [System.Diagnostics.DebuggerHidden]
            get
            {
                return current;
            }
        }
    }
}
