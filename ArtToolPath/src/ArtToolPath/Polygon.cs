/*
 * Splits a polygon's outline against a straight cut line, working on the 2D projection of its
 * vertices. TrySplitPolygon copies the vertices and may insert two lead points after the cursor
 * vertex. It then walks the closed loop and records each stretch below the line as a pair of entry
 * and exit pieces, and maps the recorded indices back to the polygon's own vertex numbering. The
 * results are two parallel lists, pointChains and indexChains, which every step keeps in the same
 * order and reorders together. Chains are then sorted by their extent along the cut direction, and
 * overlapping chains of opposite orientation are cross-joined. BuildChains covers the case where
 * no vertex lies above the line; it turns the shared points list in place and adds to the caller's
 * rotation counter so the caller can undo the turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtGeometry;
    internal sealed partial class Polygon {
        #region Methods

        /// <summary>
        /// Returns false only from the rotation guard in the crossing walk; every other path
        /// returns true, and the chain lists may then be empty.
        /// </summary>
        private static bool TrySplitPolygon(Polygon polygon, Vector3D direction, Vector3D point, out List<Pair<List<Vector3D>, List<Vector3D>>> pointChains,
          out List<Pair<List<int>, List<int>>> indexChains, double radius, double tolerance) {
            // Both out lists are created before any return, so callers get non-null lists even
            // when the method returns false.
            pointChains = new List<Pair<List<Vector3D>, List<Vector3D>>>();
            indexChains = new List<Pair<List<int>, List<int>>>();

            // The cut line passes through point2D parallel to direction2D. A vertex's level is the
            // dot of its 2D projection with normal2D, and cutLevel is that level for point2D. A
            // level greater than, equal to or less than cutLevel puts a vertex above, on or below
            // the line.
            Vector2D direction2D = direction.ToVector2D().Normalized();
            Vector2D point2D = point.ToVector2D();
            Vector2D normal2D = direction2D.Rotate90();
            double cutLevel = normal2D.Dot(point2D);
            // Works on a copy, so lead insertions and rotations leave polygon.vertices untouched;
            // points.Count afterwards includes any inserted leads.
            List<Vector3D> points = new List<Vector3D>(polygon.vertices);
            // rotation counts how many places points is turned right, and insertedCount how many
            // leads were inserted; both are used after the walk to turn indices back into vertex
            // numbers.
            int rotation = 0;
            int insertedCount = 0;

            // With a cursor, lead points of length twice the radius are added next to the cursor
            // vertex, so the split treats them as part of the outline.
            if (polygon.HasIndex()) {
                Vector3D cursorVertex = points[polygon.CursorIndex.Value];
                // Wraps to vertex 0 when the cursor is the last vertex, so the closing edge of the
                // loop is used.
                int nextIndex = polygon.CursorIndex.Value + 1;
                if (nextIndex == points.Count) {
                        nextIndex = 0;
                }
                Vector3D nextVertex = points[nextIndex];
                double leadLength = radius * 2d;

                Vector3D rotated = polygon.Axis.Rotate(polygon.BasisY, polygon.startAngle);
                Vector3D startDirection = rotated.Normalized();
                // startLead starts at the vertex after the cursor and runs along Axis rotated by
                // startAngle; a lead with an infinite coordinate is neither inserted nor counted.
                Vector3D startLead = nextVertex.Plus(startDirection.Times(leadLength));
                if (!Double.IsInfinity(startLead.X) && !Double.IsInfinity(startLead.Y) && !Double.IsInfinity(startLead.Z)) {
                        points.Insert(polygon.CursorIndex.Value + 1, startLead);
                        insertedCount = insertedCount + 1;
                }

                rotated = polygon.Axis.Rotate(polygon.BasisY, polygon.endAngle);
                Vector3D endDirection = rotated.Normalized();
                Vector3D endLead = cursorVertex.Plus(endDirection.Times(leadLength));
                if (!Double.IsInfinity(endLead.X) && !Double.IsInfinity(endLead.Y) && !Double.IsInfinity(endLead.Z)) {
                        // Inserted into the same slot as startLead, giving the order cursor,
                        // endLead, startLead, next vertex, which the index remapping below relies
                        // on. Example with cursor 3: endLead is at 4, startLead at 5 and the
                        // former vertex 4 at 6.
                        points.Insert(polygon.CursorIndex.Value + 1, endLead);
                        insertedCount = insertedCount + 1;
                }
            }

            // Checks whether any vertex is strictly above the line; if none is, the crossing walk
            // has no above vertex to start from, so BuildChains records runs lying along the line
            // instead.
            bool allBelow = true;
            foreach (Vector3D vertex in points) {
                if ((vertex.ToVector2D()).Dot(normal2D) > cutLevel) {
                        allBelow = false;
                        break;
                }
            }

            if (allBelow) {
                // BuildChains gets a tenth of the tolerance as its band around the line and may
                // turn points and add to rotation.
                BuildChains(points, cutLevel, normal2D, direction2D, ref rotation, pointChains, indexChains, tolerance / 10d);
            }
            else {
                // Counts the vertices at the end of the list that are on or below the line,
                // stopping at the last vertex strictly above it.
                int index = points.Count - 1;
                while (index >= 0 && (points[index].ToVector2D()).Dot(normal2D) <= cutLevel) {
                    index--;
                    rotation = rotation + 1;
                }

                // Returns false with empty chains when the backward scan used up every vertex.
                if (rotation == points.Count) {
                        return false;
                }

                // Turning right by rotation moves the last above vertex to the end, so the walk
                // starts and ends above the line and every chain it opens is closed before the
                // loop ends. Example: five vertices with only 3 and 4 on or below give rotation 2
                // and the order 3, 4, 0, 1, 2.
                for (int step = 0; step < rotation; step++) {
                    Vector3D last = points[points.Count - 1];
                    points.RemoveAt(points.Count - 1);
                    points.Insert(0, last);
                }

                // The run holds either the last vertex seen off the line or the consecutive
                // vertices lying exactly on it; it is seeded with the final, above vertex, which
                // precedes vertex 0 in the closed loop.
                List<Vector3D> runPoints = new List<Vector3D>();
                runPoints.Add(points[points.Count - 1]);
                List<int> runIndices = new List<int>();
                runIndices.Add(points.Count - 1);

                // previousLevel starts above cutLevel and inside starts false to match the seed
                // vertex; inside stays true while the walk is below the line, between an open
                // chain's Value1 and its Value2.
                double previousLevel = (runPoints[0].ToVector2D()).Dot(normal2D);
                bool inside = false;
                for (int i = 0; i < points.Count; i++) {
                    Vector3D vertex = points[i];

                    double level = (vertex.ToVector2D()).Dot(normal2D);
                    // Exact equality decides whether a vertex is on the line; any other level
                    // takes one of the crossing branches.
                    if (level == cutLevel) {
                            // A new on-line run starts only when the previous vertex was off the
                            // line, so consecutive on-line vertices accumulate.
                            if (previousLevel != level) {
                                    runPoints.Clear();
                                    runIndices.Clear();
                            }
                            previousLevel = level;
                            runPoints.Add(vertex);
                            runIndices.Add(i);
                    }
                    else {
                            bool below = level < cutLevel;
                            // Leaving a run of on-line vertices: the branch depends on whether the
                            // walk was below before the run and on which side the current vertex
                            // lies.
                            if (previousLevel == cutLevel) {
                                    // Below, then on the line, then above: the on-line run becomes
                                    // the exit side of the open chain, with the on-line vertices
                                    // themselves as its indices.
                                    if (inside && !below) {
                                            pointChains[pointChains.Count - 1].Value2 = new List<Vector3D>(runPoints);
                                            indexChains[indexChains.Count - 1].Value2 = new List<int>(runIndices);
                                            inside = below;
                                            previousLevel = level;
                                            runPoints.Clear();
                                            runPoints.Add(vertex);
                                            runIndices.Clear();
                                            runIndices.Add(i);
                                    }
                                    else if (!inside && below) {
                                            // Above, then on the line, then below: a new chain
                                            // opens with the on-line run as its entry side.
                                            pointChains.Add(new Pair<List<Vector3D>, List<Vector3D>>());
                                            indexChains.Add(new Pair<List<int>, List<int>>());
                                            pointChains[pointChains.Count - 1].Value1 = new List<Vector3D>(runPoints);
                                            indexChains[indexChains.Count - 1].Value1 = new List<int>(runIndices);
                                            inside = below;
                                            previousLevel = level;
                                            runPoints.Clear();
                                            runPoints.Add(vertex);
                                            runIndices.Clear();
                                            runIndices.Add(i);
                                    }
                                    else if (runPoints.Count > 1 && !inside && !below) {
                                            // Above, then two or more on-line vertices, then above
                                            // again: the run becomes a closed chain from its first
                                            // to its last vertex. A single touching vertex falls
                                            // through to the next branch and records nothing.
                                            pointChains.Add(new Pair<List<Vector3D>, List<Vector3D>>());
                                            indexChains.Add(new Pair<List<int>, List<int>>());
                                            pointChains[pointChains.Count - 1].Value1 = new List<Vector3D>(new Vector3D[] { runPoints[0] });
                                            indexChains[indexChains.Count - 1].Value1 = new List<int>(new int[] { runIndices[0] });
                                            pointChains[pointChains.Count - 1].Value2 = new List<Vector3D>(new Vector3D[] { runPoints[runPoints.Count - 1] });
                                            indexChains[indexChains.Count - 1].Value2 = new List<int>(new int[] { runIndices[runIndices.Count - 1] });
                                            previousLevel = level;
                                            runPoints.Clear();
                                            runPoints.Add(vertex);
                                            runIndices.Clear();
                                            runIndices.Add(i);
                                    }
                                    else {
                                            // The walk stayed on the same side across the run, and
                                            // inside already equals below here; nothing is
                                            // recorded and the run restarts at this vertex.
                                            inside = below;
                                            previousLevel = level;
                                            runPoints.Clear();
                                            runPoints.Add(vertex);
                                            runIndices.Clear();
                                            runIndices.Add(i);
                                    }
                            }
                            else if (inside && !below) {
                                    // The edge from the last run vertex to this vertex crosses
                                    // from below to above. The interpolated crossing becomes the
                                    // chain's exit point, while its index side records this first
                                    // above vertex.
                                    Vector3D previous = runPoints[runPoints.Count - 1];
                                    double fromLevel = previous.Dot(normal2D.ToVector3D());
                                    double toLevel = vertex.Dot(normal2D.ToVector3D());
                                    // ratio is the fraction along the edge at which the level
                                    // reaches cutLevel. Example: fromLevel -1, toLevel 3 and
                                    // cutLevel 0 give ratio 0.25, so the crossing is 0.75 of the
                                    // previous vertex plus 0.25 of this one.
                                    double ratio = (cutLevel - fromLevel) / (toLevel - fromLevel);
                                    previous = runPoints[runPoints.Count - 1];
                                    previous = previous.Times(1d - ratio);
                                    Vector3D crossing = previous.Plus(vertex.Times(ratio));
                                    pointChains[pointChains.Count - 1].Value2 = new List<Vector3D>();
                                    pointChains[pointChains.Count - 1].Value2.Add(crossing);
                                    inside = below;
                                    runPoints.Clear();
                                    runPoints.Add(vertex);
                                    runIndices.Clear();
                                    runIndices.Add(i);
                                    indexChains[indexChains.Count - 1].Value2 = new List<int>(runIndices);
                            }
                            else if (!inside && below) {
                                    // Crossing from above to below: a new chain opens with the
                                    // interpolated point as entry, and its index side keeps the
                                    // run's index, which is the last above vertex before the
                                    // crossing.
                                    Vector3D previous = runPoints[runPoints.Count - 1];
                                    double fromLevel = previous.Dot(normal2D.ToVector3D());
                                    double toLevel = vertex.Dot(normal2D.ToVector3D());
                                    // Example: fromLevel 3, toLevel -1 and cutLevel 0 give ratio
                                    // 0.75, so the crossing is 0.25 of the previous vertex plus
                                    // 0.75 of this one.
                                    double ratio = (cutLevel - fromLevel) / (toLevel - fromLevel);
                                    previous = runPoints[runPoints.Count - 1];
                                    previous = previous.Times(1d - ratio);
                                    Vector3D crossing = previous.Plus(vertex.Times(ratio));
                                    pointChains.Add(new Pair<List<Vector3D>, List<Vector3D>>());
                                    pointChains[pointChains.Count - 1].Value1 = new List<Vector3D>();
                                    pointChains[pointChains.Count - 1].Value1.Add(crossing);
                                    indexChains.Add(new Pair<List<int>, List<int>>());
                                    // runIndices still holds the previous vertex's index here,
                                    // because it is cleared only afterwards.
                                    indexChains[indexChains.Count - 1].Value1 = new List<int>(runIndices);
                                    inside = below;
                                    previousLevel = level;
                                    runIndices.Clear();
                                    runIndices.Add(i);
                                    runPoints.Clear();
                                    runPoints.Add(vertex);
                            }
                            else {
                                    // Both vertices lie on the same side, so there is no crossing
                                    // and the run restarts at this vertex.
                                    inside = below;
                                    previousLevel = level;
                                    runIndices.Clear();
                                    runIndices.Add(i);
                                    runPoints.Clear();
                                    runPoints.Add(vertex);
                            }
                    }
                }
            }

            // Undoes the right turn: index j in the turned list is j minus rotation, wrapped by
            // points.Count. Example: 6 points and rotation 2 turn index 1 into -1 and then 5. This
            // also covers a turn made by BuildChains, which adds to the same counter and turns the
            // same list.
            if (rotation != 0) {
                foreach (Pair<List<int>, List<int>> chain in indexChains) {
                        for (int i = 0; i < chain.Value1.Count; i++) {
                                chain.Value1[i] = chain.Value1[i] - rotation;
                                if (chain.Value1[i] < 0) {
                                        chain.Value1[i] = chain.Value1[i] + points.Count;
                                }
                        }
                        for (int i = 0; i < chain.Value2.Count; i++) {
                                chain.Value2[i] = chain.Value2[i] - rotation;
                                if (chain.Value2[i] < 0) {
                                        chain.Value2[i] = chain.Value2[i] + points.Count;
                                }
                        }
                }
            }

            // Converts indices from the list with leads back to polygon vertex numbers.
            if (polygon.HasIndex()) {
                    // With leads at cursor+1 and cursor+2, both map to the cursor index and every
                    // later index moves down by two. Example with cursor 3: 4 becomes 3, 5 becomes
                    // 3 and 6 becomes 4.
                    if (insertedCount == 2) {
                            foreach (Pair<List<int>, List<int>> chain in indexChains) {
                                    for (int i = chain.Value1.Count - 1; i >= 0; i--) {
                                            if (chain.Value1[i] == polygon.CursorIndex.Value + 1) {
                                                chain.Value1[i] = chain.Value1[i] - 1;
                                            }
                                            else if (chain.Value1[i] > polygon.CursorIndex.Value + 1) {
                                                chain.Value1[i] = chain.Value1[i] - 2;
                                            }
                                    }
                                    for (int i = chain.Value2.Count - 1; i >= 0; i--) {
                                            if (chain.Value2[i] == polygon.CursorIndex.Value + 1) {
                                                chain.Value2[i] = chain.Value2[i] - 1;
                                            }
                                            else if (chain.Value2[i] > polygon.CursorIndex.Value + 1) {
                                                chain.Value2[i] = chain.Value2[i] - 2;
                                            }
                                    }
                            }
                    }
                    else if (insertedCount == 1) {
                            // With one lead at cursor+1, that lead maps to the cursor index and
                            // every later index moves down by one.
                            foreach (Pair<List<int>, List<int>> chain in indexChains) {
                                    for (int i = chain.Value1.Count - 1; i >= 0; i--) {
                                            if (chain.Value1[i] > polygon.CursorIndex.Value) {
                                                chain.Value1[i] = chain.Value1[i] - 1;
                                            }
                                    }
                                    for (int i = chain.Value2.Count - 1; i >= 0; i--) {
                                            if (chain.Value2[i] > polygon.CursorIndex.Value) {
                                                chain.Value2[i] = chain.Value2[i] - 1;
                                            }
                                    }
                            }
                    }
            }

            // Repeats sorting and cross-joining until a full pass makes no merge.
            bool merged;
            do {
                merged = false;
                // Selection sort by span, largest first. Span is the largest entry projection
                // along direction2D minus the smallest exit projection, and each pass of first
                // leaves the largest remaining span in that slot. Swaps move pointChains and
                // indexChains together.
                for (int first = 0; first < indexChains.Count - 1; first++) {

                    double firstMax = Double.NegativeInfinity;
                    foreach (Vector3D vertex in pointChains[first].Value1) {
                        // Dotting the vertex with direction2D.ToVector3D() gives its position
                        // along the cut direction.
                        double value = vertex.Dot(direction2D.ToVector3D());

                        if (value > firstMax) {
                            firstMax = value;
                        }
                    }
                    double firstMin = Double.PositiveInfinity;
                    foreach (Vector3D vertex in pointChains[first].Value2) {
                        double value = vertex.Dot(direction2D.ToVector3D());

                        if (value < firstMin) {
                            firstMin = value;
                        }
                    }
                    double firstSpan = firstMax - firstMin;

                    for (int second = first + 1; second < indexChains.Count; second++) {

                        double secondMax = Double.NegativeInfinity;
                        foreach (Vector3D vertex in pointChains[second].Value1) {
                            double value = vertex.Dot(direction2D.ToVector3D());

                            if (value > secondMax) {
                                secondMax = value;
                            }
                        }
                        double secondMin = Double.PositiveInfinity;
                        foreach (Vector3D vertex in pointChains[second].Value2) {
                            double value = vertex.Dot(direction2D.ToVector3D());

                            if (value < secondMin) {
                                secondMin = value;
                            }
                        }
                        double secondSpan = secondMax - secondMin;

                        if (firstSpan < secondSpan) {
                            Pair<List<int>, List<int>> indexSwap = indexChains[first];
                            indexChains[first] = indexChains[second];
                            indexChains[second] = indexSwap;
                            Pair<List<Vector3D>, List<Vector3D>> pointSwap = pointChains[first];
                            pointChains[first] = pointChains[second];
                            pointChains[second] = pointSwap;
                            firstSpan = secondSpan;
                        }
                    }
                }

                // Walks from the smallest span upward; a chain with a negative span, whose exit
                // lies ahead of its entry along direction2D, is a candidate for pairing with a
                // chain before it.
                for (int outer = pointChains.Count - 1; outer >= 0; outer--) {

                    double outerMax = Double.NegativeInfinity;
                    foreach (Vector3D vertex in pointChains[outer].Value1) {
                        double value = vertex.Dot(direction2D.ToVector3D());

                        if (value > outerMax) {
                            outerMax = value;
                        }
                    }
                    double outerMin = Double.PositiveInfinity;
                    foreach (Vector3D vertex in pointChains[outer].Value2) {
                        double value = vertex.Dot(direction2D.ToVector3D());

                        if (value < outerMin) {
                            outerMin = value;
                        }
                    }
                    double outerSpan = outerMax - outerMin;

                    // The list is sorted by descending span, so once a span is non-negative, no
                    // chain before it is negative and the search stops.
                    if (outerSpan >= 0d) {
                        break;
                    }

                    for (int inner = outer - 1; inner >= 0; inner--) {

                        double innerMax = Double.NegativeInfinity;
                        foreach (Vector3D vertex in pointChains[inner].Value1) {
                            double value = vertex.Dot(direction2D.ToVector3D());

                            if (value > innerMax) {
                                innerMax = value;
                            }
                        }
                        double innerMin = Double.PositiveInfinity;
                        foreach (Vector3D vertex in pointChains[inner].Value2) {
                            double value = vertex.Dot(direction2D.ToVector3D());

                            if (value < innerMin) {
                                innerMin = value;
                            }
                        }

                        // Pairs only when the inner chain has a positive span and the two
                        // projection intervals overlap, widened by tolerance. Example: inner 0 to
                        // 10, outer entry max 4, exit min 6, tolerance 0.1: 10.1 > 6 and -0.1 < 4,
                        // so they merge.
                        if (innerMax > innerMin && (innerMax + tolerance) > outerMin && (innerMin - tolerance) < outerMax) {
                            // Cross-joins the two chains: inner's entry with outer's exit, and
                            // outer's entry with inner's exit, with the outer pieces reversed.
                            Pair<List<Vector3D>, List<Vector3D>> firstPoints = new Pair<List<Vector3D>, List<Vector3D>>();
                            firstPoints.Value1 = pointChains[inner].Value1;
                            firstPoints.Value2 = pointChains[outer].Value2;
                            // List.Reverse works in place, so this also reverses the list still
                            // held by pointChains[outer]; that pair is removed just below.
                            firstPoints.Value2.Reverse();
                            Pair<List<int>, List<int>> firstIndices = new Pair<List<int>, List<int>>();
                            firstIndices.Value1 = indexChains[inner].Value1;
                            firstIndices.Value2 = indexChains[outer].Value2;
                            firstIndices.Value2.Reverse();
                            Pair<List<Vector3D>, List<Vector3D>> secondPoints = new Pair<List<Vector3D>, List<Vector3D>>();
                            secondPoints.Value1 = pointChains[outer].Value1;
                            secondPoints.Value1.Reverse();
                            secondPoints.Value2 = pointChains[inner].Value2;
                            Pair<List<int>, List<int>> secondIndices = new Pair<List<int>, List<int>>();
                            secondIndices.Value1 = indexChains[outer].Value1;
                            secondIndices.Value1.Reverse();
                            secondIndices.Value2 = indexChains[inner].Value2;
                            // outer is greater than inner, so removing outer first keeps inner's
                            // position valid; the new chains go to the end and the next pass
                            // re-sorts them.
                            indexChains.RemoveAt(outer);
                            indexChains.RemoveAt(inner);
                            indexChains.Add(firstIndices);
                            indexChains.Add(secondIndices);
                            pointChains.RemoveAt(outer);
                            pointChains.RemoveAt(inner);
                            pointChains.Add(firstPoints);
                            pointChains.Add(secondPoints);
                            merged = true;
                            // Leaves both loops and restarts the pass, since the lists have
                            // changed.
                            break;
                        }
                    }

                    if (merged) {
                        break;
                    }
                }
            } while (merged);
            // Returns true even when no chain was recorded.
            return true;
        }
        /// <summary>
        /// Fills chains when no vertex is above the line, treating a vertex as on the line when its
        /// level is at least level minus tolerance. Indices refer to points after any turn made
        /// here, and that turn is added to rotation.
        /// </summary>
        private static void BuildChains(List<Vector3D> points, double level, Vector2D normal, Vector2D direction, ref int rotation, List<Pair<List<Vector3D>, List<Vector3D>>> pointChains,
          List<Pair<List<int>, List<int>>> indexChains, double tolerance) {
            // Looks for any vertex clearly below the band.
            int firstBelow = -1;

            for (int i = 0; i < points.Count; i++) {
                Vector3D vertex = points[i];
                Vector2D vertex2D = vertex.ToVector2D();
                if (vertex2D.Dot(normal) < (level - tolerance)) {
                    firstBelow = i;
                    break;
                }
            }

            // No vertex is clearly below, so the whole outline lies in the band. One chain is
            // recorded from the vertex with the smallest projection on direction to the one with
            // the largest, and ties keep the first index.
            if (firstBelow == -1) {
                int minIndex = -1;
                int maxIndex = -1;
                double minValue = Double.PositiveInfinity;
                double maxValue = Double.NegativeInfinity;
                Vector3D vertex;
                Vector2D vertex2D;
                for (int j = 0; j < points.Count; j++) {
                    vertex = points[j];
                    vertex2D = vertex.ToVector2D();
                    double value = vertex2D.Dot(direction);
                    if (value < minValue) {
                            minValue = value;
                            minIndex = j;
                    }
                    if (value > maxValue) {
                            maxValue = value;
                            maxIndex = j;
                    }
                }
                pointChains.Add(new Pair<List<Vector3D>, List<Vector3D>>());
                indexChains.Add(new Pair<List<int>, List<int>>());
                pointChains[pointChains.Count - 1].Value1 = new List<Vector3D>(new Vector3D[] { points[minIndex] });
                indexChains[indexChains.Count - 1].Value1 = new List<int>(new int[] { minIndex });
                pointChains[pointChains.Count - 1].Value2 = new List<Vector3D>(new Vector3D[] { points[maxIndex] });
                indexChains[indexChains.Count - 1].Value2 = new List<int>(new int[] { maxIndex });
                return;
            }

            // Counts the in-band vertices at the end of the list, stopping at the last one clearly
            // below; rotation is added to, not reset.
            int index = points.Count - 1;
            while (index >= 0 && points[index].ToVector2D().Dot(normal) >= (level - tolerance)) {
                index--;
                rotation = rotation + 1;
            }

            // Turns the list right so its last vertex is clearly below the band; the run scan
            // below then stops at that vertex at the latest and never reads past the list.
            for (int step = 0; step < rotation; step++) {
                Vector3D last = points[points.Count - 1];
                points.RemoveAt(points.Count - 1);
                points.Insert(0, last);
            }

            int current;
            // Scans for runs of consecutive in-band vertices between below vertices.
            for (current = 0; current < points.Count; current++) {
                Vector3D vertex = points[current];
                Vector2D vertex2D = vertex.ToVector2D();
                if (vertex2D.Dot(normal) < (level - tolerance)) {
                    continue;
                }
                int start = current;
                int end = current;
                int next = end + 1;
                while (points[next].ToVector2D().Dot(normal) >= (level - tolerance)) {
                    end = next;
                    next++;
                }
                // Setting current to next, followed by the loop increment, skips next, which is
                // known to be below the band.
                current = next;
                // Only runs of two or more vertices become chains, from the run's first vertex to
                // its last; a single vertex touching the band is ignored.
                if (start != end) {
                    pointChains.Add(new Pair<List<Vector3D>, List<Vector3D>>());
                    indexChains.Add(new Pair<List<int>, List<int>>());
                    pointChains[pointChains.Count - 1].Value1 = new List<Vector3D>(new Vector3D[] { points[start] });
                    indexChains[indexChains.Count - 1].Value1 = new List<int>(new int[] { start });
                    pointChains[pointChains.Count - 1].Value2 = new List<Vector3D>(new Vector3D[] { points[end] });
                    indexChains[indexChains.Count - 1].Value2 = new List<int>(new int[] { end });
                }
            }
        }
        #endregion

    }
