/*
 * Provides the shared base for planar path segments and the static tools that work on lists of
 * them: signed area and orientation, reversal, mirroring, duplication, equality and corner
 * rounding. Each segment stores two 2D end points. The base reports Z as zero and discards writes
 * to it; only subclasses that override Z1 and Z2 keep heights, and P13D and P23D combine those
 * heights with the points. RoundCorners drops zero-length segments and short-circuits full
 * circles. Otherwise it hands the list to CollapseToArcs, which repeatedly asks
 * FindMaximalSectionForward (and, for closed paths, FindMaximalSectionBackward) for the longest
 * run that Combinable accepts. Combinable tries a straight chord first and then narrows bulge
 * ranges built by CalculateBulgeLimits, and each accepted run becomes one line or arc from its
 * first start to its last end.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using CycRange = ArtMathLibrary.CyclicRange;
using CircleType = ArtGeometry.Optimizations.Enclosures;

namespace ArtGeometry
{

    /// <summary>
    /// Abstract base for line and arc segments. It holds only the two planar end points; subclasses
    /// supply bounds, translation and end tangents, and may override Z1/Z2 to keep heights.
    /// </summary>
    [Serializable]
    public abstract class DSegment2D
    {
        /// <summary>
        /// The end points. Rotate, Swap, MirrorY, IsConnectedTo, Area, Midpoint and the constructor
        /// use these fields directly, so overrides of the P1/P2 properties do not run on those
        /// paths.
        /// </summary>
        private DPoint2D _p2;
        private DPoint2D _p1;

        public abstract Bounds Bounds
        {
            get;
        }

        /// <summary>
        /// Translates the segment by the given values.
        /// </summary>
        public abstract DSegment2D Translate(double dx, double dy);

        /// <summary>
        /// Tangent at the first point.
        /// </summary>
        public abstract Vector2D Tangent1();

        /// <summary>
        /// Tangent at the second point.
        /// </summary>
        public abstract Vector2D Tangent2();

        /// <summary>
        /// Clockwise rotation (+ve)
        /// </summary>
        public void Rotate(double radians)
        {
            // Standard rotation matrix about the origin, not about the segment itself: with
            // radians = π/2, P1 = (1, 0) becomes (0, 1). All four values are computed from the old
            // coordinates before either field is replaced.
            double c1x = this.P1.X * Math.Cos(radians) - this.P1.Y * Math.Sin(radians);
            double c1y = this.P1.X * Math.Sin(radians) + this.P1.Y * Math.Cos(radians);
            double c2x = this.P2.X * Math.Cos(radians) - this.P2.Y * Math.Sin(radians);
            double c2y = this.P2.X * Math.Sin(radians) + this.P2.Y * Math.Cos(radians);

            this._p1 = new DPoint2D(c1x, c1y);
            this._p2 = new DPoint2D(c2x, c2y);
        }

        /// <summary>
        /// Shifts both ends in place: the P1 and P2 getters return the stored point objects, so
        /// changing their X and Y alters the segment itself. The Z shift only sticks for subclasses
        /// that override Z1 and Z2; the base setters discard it.
        /// </summary>
        public void Move(double dx, double dy, double dz)
        {
            this.P1.X += dx;
            this.P2.X += dx;
            this.P1.Y += dy;
            this.P2.Y += dy;
            this.Z1 += dz;
            this.Z2 += dz;
        }

        /// <summary>
        /// Checks whether another segment is within a given distance of this segment
        /// </summary>
        public bool IsConnectedTo(DSegment2D segment, double tolerance)
        {
            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }

            // Compares squared distances so no square root is needed; squaring also drops the
            // sign, so -0.1 acts like 0.1. Example: tolerance 0.1 gives tolSq 0.01, and ends 0.05
            // apart give 0.0025, which counts as connected.
            double tolSq = tolerance * tolerance;
            // Tries the four end-to-end pairings in turn and returns at the first match, so the
            // direction of either segment does not matter.
            double dx = this._p1.X - segment._p1.X;
            double dy = this._p1.Y - segment._p1.Y;
            if (dx * dx + dy * dy <= tolSq)
            {
                return true;
            }
            dx = this._p1.X - segment._p2.X;
            dy = this._p1.Y - segment._p2.Y;
            if (dx * dx + dy * dy <= tolSq)
            {
                return true;
            }
            dx = this._p2.X - segment._p1.X;
            dy = this._p2.Y - segment._p1.Y;
            if (dx * dx + dy * dy <= tolSq)
            {
                return true;
            }
            dx = this._p2.X - segment._p2.X;
            dy = this._p2.Y - segment._p2.Y;
            return (dx * dx + dy * dy <= tolSq);
        }

        /// <summary>
        /// Checks whether another segment is connected within the limits of double precision.
        /// </summary>
        public bool IsConnectedTo(DSegment2D segment)
        {
            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }
            // Exact comparison with DPoint2D's == operator over the same four end pairings; no
            // tolerance is applied.
            if (this._p1 == segment._p1)
            {
                return true;
            }
            if (this._p1 == segment._p2)
            {
                return true;
            }
            if (this._p2 == segment._p1)
            {
                return true;
            }
            return (this._p2 == segment._p2);
        }

        /// <summary>
        /// Swaps the end points to mirror the segment.
        /// </summary>
        public virtual void Swap()
        {
            // Exchanges both the stored points and the heights. The heights go through the virtual
            // Z1/Z2, so subclasses that keep them swap too, while the base setters ignore the
            // write.
            DPoint2D c = this._p1;
            this._p1 = this._p2;
            this._p2 = c;
            double c2 = this.Z1;
            this.Z1 = this.Z2;
            this.Z2 = c2;
        }

        /// <summary>
        /// Mirrors in the Y direction.
        /// </summary>
        public virtual void MirrorY()
        {
            // Only the planar points are mirrored, through DPoint2D.MirrorY; Z values are left as
            // they are.
            this._p1 = DPoint2D.MirrorY(this._p1);
            this._p2 = DPoint2D.MirrorY(this._p2);
        }

        /// <summary>
        /// Converts an arbitrary set of segments to a single path by reversing the segments.
        /// </summary>
        /// <param name="list">Reverses the arrangement order of a list of segments by swapping
        /// start and end points.</param>
        public static void Swap(IList<DSegment2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            // Copies the items first because the list is cleared before reinsertion. Inserting
            // each swapped segment at index 0 reverses the order, so [A, B, C] becomes [C', B',
            // A'], where ' marks a swapped segment, and the path runs back the other way. Each
            // front insert shifts the list, so the cost grows with the square of the count.
            List<DSegment2D> tempArray = new List<DSegment2D>();
            tempArray.AddRange(list);
            list.Clear();
            foreach (DSegment2D current in tempArray)
            {
                current.Swap();
                list.Insert(0, current);
            }
        }

        /// <summary>
        /// Mirrors a list of segments in the Y direction.
        /// </summary>
        public static void MirrorY(IList<DSegment2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            // Mirrors every segment in place; the order of the list is unchanged.
            foreach (DSegment2D current in list)
            {
                current.MirrorY();
            }
        }

        /// <summary>
        /// First point.
        /// </summary>
        public virtual DPoint2D P1
        {
            get
            {
                // Returns the stored instance rather than a copy, so changes the caller makes to
                // it change the segment; Move relies on this.
                return this._p1;
            }
            set
            {
                // Stores a new point built from the value, so later changes to the caller's object
                // do not reach the segment.
                this._p1 = new DPoint2D(value);
            }

        }

        /// <summary>
        /// Second point.
        /// </summary>
        public virtual DPoint2D P2
        {
            get
            {
                return this._p2;
            }
            set
            {
                this._p2 = new DPoint2D(value);
            }

        }

        /// <summary>
        /// Calculates the mid point of the segment
        /// </summary>
        public virtual DPoint2D Midpoint
        {
            get
            {
                // The result comes from the / operator that DPoint2D defines for the two stored
                // end points.
                return this._p1 / this._p2;
            }
        }

        /// <summary>
        /// Checks direction of the list of connected segments (assumed to be closed in the plane).
        /// </summary>
        /// <param name="list">List of connected segments</param>
        /// <returns>true if the segments are CCW, false if they are CW.</returns>
        public static bool IsCounterClockwise(IList<DSegment2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            // Fewer than two items makes IsClockwise false, so this returns true; a zero area
            // counts as clockwise, so this returns false for it.
            return !IsClockwise(list);
        }

        /// <summary>
        /// Checks direction of the list of connected segments (assumed to be closed in the plane).
        /// </summary>
        public static bool IsClockwise(IList<DSegment2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            // Fewer than two items encloses no region and is reported as not clockwise.
            if (list.Count < 2)
            {
                return false;
            }
            // Area uses a sign convention where a clockwise loop in y-up coordinates is positive;
            // a zero area is treated as clockwise.
            return (Area(list) >= 0.0);
        }

        public static bool IsCounterClockwise(IList<Vector2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            // Same rules as the segment overload, with the vectors taken as the polygon's corners
            // in order.
            return !IsClockwise(list);
        }

        public static bool IsClockwise(IList<Vector2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }
            if (list.Count < 2)
            {
                return false;
            }
            // As for segments: fewer than two corners is not clockwise, and a zero or positive
            // area is clockwise.
            return (Area(list) >= 0.0);
        }

        public static double Area(IList<DSegment2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // List must be closed in 2d.
            double total = 0.0;
            // Only end points are read: each segment contributes its P2, and starting from the
            // last segment's end closes the loop, so the list is assumed to form a closed chain.
            // An empty list reads index -1, which List<T> rejects with an exception.
            DPoint2D last = list[list.Count - 1]._p2;
            double lastX = last.X;
            double lastY = last.Y;
            for (int i = 0; i < list.Count; i++)
            {
                double thisX = list[i]._p2.X;
                double thisY = list[i]._p2.Y;
                // Cross term taken as this × last, the negative of the usual shoelace order.
                // Example: the square (0,0), (1,0), (1,1), (0,1) listed counterclockwise sums to
                // -2, giving an area of -1; the same square listed clockwise gives +1.
                total += (thisX * lastY - thisY * lastX);
                // The cross term fully covers a straight edge; an arc also adds the circular
                // segment between its chord and its curve.
                DArc2D arcSeg = list[i] as DArc2D;
                if (arcSeg != null)
                {
                    // Arcs require additional work:
                    double bulge2 = arcSeg.Bulge;
                    double x = thisX - lastX;
                    double y = thisY - lastY;
                    double chordSqr = (x * x + y * y);
                    // The bulge is taken as the tangent of a quarter of the included angle, so a
                    // bulge of 1 gives an angle of π.
                    double angle = 4.0 * Math.Atan(bulge2);
                    // Near a zero angle, sin θ − θ and 1 − cos θ both vanish. Their ratio tends to
                    // −θ/3, which is used instead, so the code does not divide by a value close to
                    // zero.
                    if (Math.Abs(angle) < 0.00001)
                    {
                        total += chordSqr / 2.0 * (angle / (-3.0));
                    }
                    else
                    {
                        // Adds minus twice the circular segment area, which the shared halving at
                        // the end brings to minus one area. Example: bulge 1 over a chord of
                        // length 2 gives θ = π and chordSqr = 4, so the term is 2·(0 − π)/2 = −π,
                        // which becomes −π/2 after halving: the area of a unit half circle with
                        // this file's sign.
                        total += chordSqr / 2.0 * ((Math.Sin(angle) - angle) / (1.0 - Math.Cos(angle)));
                    }
                }
                lastX = thisX;
                lastY = thisY;
            }
            // Halves the doubled sum built from the cross terms.
            return (total / 2.0);
        }

        public static double Area(IList<Vector2D> list)
        {
            if (list == null)
            {
                throw new ArgumentNullException("list");
            }

            // List must be closed in 2d.
            double total = 0.0;
            // Same shoelace sum over the vectors as corners, without arc terms. The last vector
            // pairs with the first to close the loop, and an empty list has no element at index
            // -1.
            Vector2D last = list[list.Count - 1];
            double lastX = last.X;
            double lastY = last.Y;
            for (int i = 0; i < list.Count; i++)
            {
                double thisX; double thisY;

                thisX = list[i].X;
                thisY = list[i].Y;
                
                total += (thisX * lastY - thisY * lastX);
                lastX = thisX;
                lastY = thisY;
            }
            return (total / 2.0);
        }

        /// <summary>
        /// Absolute z value of p1
        /// </summary>
        public virtual double Z1
        {
            // Planar segments have no height: reads give 0 and writes are discarded unless a
            // subclass overrides these.
            get { return 0.0; }
            set { }
        }

        /// <summary>
        /// Absolute z value of p2
        /// </summary>
        public virtual double Z2
        {
            get { return 0.0; }
            set { }
        }

        /// <summary>
        /// Point 3d from P2
        /// </summary>
        public DPoint3D P23D
        {
            get
            {
                // Builds a new point on every read, so changing the returned object does not
                // affect the segment.
                return new DPoint3D(this.P2.X, this.P2.Y, this.Z2);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Routes through the virtual P2 and Z2, so subclass overrides apply, such as
                // DLine2D clearing its cached bounds or DLine3D storing the height.
                this.P2 = new DPoint2D(value.X, value.Y);
                this.Z2 = value.Z;
            }
        }

        /// <summary>
        /// Point 3d from P1 
        /// </summary>
        public DPoint3D P13D
        {
            get
            {
                return new DPoint3D(this.P1.X, this.P1.Y, this.Z1);
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // Same routing as the P23D setter, through P1 and Z1.
                this.P1 = new DPoint2D(value.X, value.Y);
                this.Z1 = value.Z;
            }

        }

        /// <summary>
        /// Makes a copy of the supplied item
        /// </summary>
        public static DSegment2D Duplicate(DSegment2D other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            // Looks up a public constructor whose single parameter is exactly the runtime type,
            // such as DLine2D(DLine2D) or DLine3D(DLine3D), and invokes it to make the copy. A
            // type without one gives null instead of an exception.
            ConstructorInfo info = other.GetType().GetConstructor(new Type[] { other.GetType() });
            if (info != null)
            {
                return (DSegment2D)info.Invoke(new object[] { other });
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Duplicates each segment in a path
        /// </summary>
        public static IList<DSegment2D> Duplicate(IEnumerable<DSegment2D> path)
        {
            // Copies each item in order. An item whose type lacks such a constructor appears as a
            // null entry, and a null item throws from Duplicate.
            List<DSegment2D> outList = new List<DSegment2D>();
            foreach (DSegment2D current in path)
            {
                outList.Add(Duplicate(current));
            }
            return outList;
        }

        /// <summary>
        /// Checks if two segments are equal, taking into account that simple equality is not enough as the
        /// loci must be considered.
        /// </summary>
        public static bool TwoDEquals(DSegment2D segment1, DSegment2D segment2)
        {
            // The same reference, including two nulls, counts as equal without further checks.
            if (ReferenceEquals(segment1, segment2))
            {
                return true;
            }
            DArc2D arc1 = segment1 as DArc2D;
            DArc2D arc2 = segment2 as DArc2D;
            // An arc never equals a non-arc.
            if ((arc1 == null) != (arc2 == null))
            {
                return false;
            }
            if (arc1 != null)
            {
                // Arcs match only with an equal bulge and the same ends in the same direction, so
                // a reversed arc is not equal; heights are not compared.
                return (arc1.Bulge == arc2.Bulge && arc1.P1 == arc2.P1 && arc2.P2 == arc1.P2);
            }
            else
            {
                // A non-arc must be a DLine2D, and a DLine3D also passes; a null here or any other
                // segment type throws ArgumentException.
                if (!(segment1 is DLine2D))
                {
                    throw new ArgumentException("Unknown type", "segment1");
                }
                if (!(segment2 is DLine2D))
                {
                    throw new ArgumentException("Unknown type", "segment2");
                }
                // Lines compare their end points in order with DPoint2D's ==, so A→B does not
                // equal B→A, and Z is ignored.
                return (segment1.P1 == segment2.P1 && segment2.P2 == segment1.P2);
            }
        }

        protected DSegment2D()
        {
            // Both ends start as default DPoint2D instances, so the members that read the fields
            // directly have objects to work with before P1/P2 are ever set.
            this._p1 = new DPoint2D();
            this._p2 = new DPoint2D();
        }

        public override string ToString()
        {
            // Falls back to object.ToString, which gives the type name; DLine2D and DLine3D supply
            // their own text.
            return base.ToString();
        }

        /// <summary>
        /// Replaces runs of consecutive segments that fit one line or arc within tolerance by a
        /// single segment. The input list is not modified, but the result may hold the same segment
        /// objects that were in it.
        /// </summary>
        public static IList<DSegment2D> RoundCorners(IList<DSegment2D> path, double tolerance, bool isClosedPath)
        {
            // Eliminate small segments
            List<DSegment2D> remainingSegments = new List<DSegment2D>();
            foreach (DSegment2D current in path)
            {
                // Drops segments whose 3D start and end compare equal, so zero-length pieces take
                // no part in fitting.
                if (current.P13D != current.P23D)
                {
                    remainingSegments.Add(current);
                }
            }

            // With at most one real segment there is nothing to merge. The copy is of the original
            // path, so any dropped zero-length segments are still in it.
            if (remainingSegments.Count <= 1)
            {
                // Only one segment - return copy of path
                return new List<DSegment2D>(path);
            }

            List<DSegment2D> replacement;

            // Check for full circle
            if (isClosedPath)
            {
                // Three arcs form a full circle if their start points and midpoints all lie within
                // tolerance of one circle centred at the mean of the three starts; such a path is
                // returned unchanged. This check reads the original path, not the filtered list.
                if (path.Count == 3 && path[0] is DArc2D && path[1] is DArc2D && path[2] is DArc2D)
                {
                    Vector2D centre = new Vector2D(
                        (path[0].P1.X + path[1].P1.X + path[2].P1.X) / 3,
                        (path[0].P1.Y + path[1].P1.Y + path[2].P1.Y) / 3);
                    double thisRadius = path[0].P1.ToVector2D().Minus(centre).Length;
                    if (Math.Abs(path[1].P1.ToVector2D().Minus(centre).Length - thisRadius) < tolerance)
                    {
                        if (Math.Abs(path[2].P1.ToVector2D().Minus(centre).Length - thisRadius) < tolerance)
                        {
                            if (Math.Abs(path[0].Midpoint.ToVector2D().Minus(centre).Length - thisRadius) < tolerance)
                            {
                                if (Math.Abs(path[1].Midpoint.ToVector2D().Minus(centre).Length - thisRadius) < tolerance)
                                {
                                    if (Math.Abs(path[2].Midpoint.ToVector2D().Minus(centre).Length - thisRadius) < tolerance)
                                    {
                                        return new List<DSegment2D>(path);
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Fits a circle to the start points of the remaining segments; a null result means
                // no circle was found, and the code moves on to collapsing.
                System.Collections.Generic.List<Vector2D> points = new List<Vector2D>();

                foreach (DSegment2D current in remainingSegments)
                {
                    points.Add(current.P1.ToVector2D());
                }

                DCircle2D circle = CircleType.CircleApproximation(points, tolerance);

                if (circle != null)
                {
                    // Do machined points fit a full circle?
                    // For the arc (within tolerance of error)
                    bool isFullCCWCircle = true;
                    // Every start and midpoint must lie within tolerance of the fitted radius; one
                    // miss ends the test.
                    foreach (DSegment2D current in remainingSegments)
                    {
                        Vector2D dst = current.P1.ToVector2D().Minus(circle.Centre.ToVector2D());

                        if (Math.Abs(dst.Length - circle.Radius) > tolerance)
                        {
                            isFullCCWCircle = false;
                            break;
                        }

                        dst = current.Midpoint.ToVector2D().Minus(circle.Centre.ToVector2D());

                        if (Math.Abs(dst.Length - circle.Radius) > tolerance)
                        {
                            isFullCCWCircle = false;
                            break;
                        }
                    }

                    if (isFullCCWCircle)
                    {
                        // Do not collapse - angle of 2*pi
                        // Make a triangle to avoid angle wrapping (all of the points are identical on the circle).
                        remainingSegments.Clear();
                        // A full circle cannot be a single arc because its start and end coincide.
                        // It is rebuilt as three arcs with angle parameters 0 to 2π/3, 2π/3 to
                        // −2π/3, and −2π/3 to 0, and the original segments are discarded.
                        remainingSegments.Add(new DArc2D(circle.Centre, circle.Radius, 0.0, 2.0 * Math.PI / 3.0, true));
                        remainingSegments.Add(new DArc2D(circle.Centre, circle.Radius, 2.0 * Math.PI / 3.0, -2.0 * Math.PI / 3.0, true));
                        remainingSegments.Add(new DArc2D(circle.Centre, circle.Radius, -2.0 * Math.PI / 3.0, 0.0, true));
                        return remainingSegments;

                    }
                }

                // Otherwise an arc that wraps the discontinuity at angle=0
                // CollapseToArcs will never have a full circle!
                
            }

            // Every other path, open or closed, goes to the run merger, which consumes
            // remainingSegments.
            replacement = CollapseToArcs(remainingSegments, tolerance, isClosedPath);

            return replacement;
        }


        /// <summary>
        /// Builds the output in one pass. The first run is found from index 0 and, on a closed
        /// path, extended backwards across the wrap; then runs are peeled off the front until no
        /// segments remain. remainingSegments is emptied as a side effect.
        /// </summary>
        private static List<DSegment2D> CollapseToArcs(List<DSegment2D> remainingSegments, double tolerance, bool isClosedPath)
        {
            List<DSegment2D> replacement = new List<DSegment2D>();

            int finalSegIndex;
            double arcBulge;

            // Try each pair of original segments to see if they form an arc (in linear time)
            // For each arc check whether the next pair can be combined

            FindMaximalSectionForward(remainingSegments, tolerance, isClosedPath, out finalSegIndex, out arcBulge);

            // Create temporary segment list for seeding backward routine
            List<DSegment2D> tempSegments = remainingSegments.GetRange(0, finalSegIndex + 1);

            // On a closed path, the run at the end of the list may continue into the run at its
            // start, so tail segments that still combine with the first run are moved in front of
            // it.
            if (isClosedPath)
            {
                // Virtually join array at zero
                int newindex = FindMaximalSectionBackward(remainingSegments, tolerance, finalSegIndex, ref arcBulge, tempSegments);
                // The tail is removed before the front run. Removing the tail does not shift
                // earlier indices, so finalSegIndex stays valid for the RemoveRange below; the
                // opposite order would move newindex. When nothing wraps, newindex equals Count
                // and both ranges are empty.
                tempSegments.InsertRange(0, remainingSegments.GetRange(newindex, remainingSegments.Count - newindex));
                remainingSegments.RemoveRange(newindex, remainingSegments.Count - newindex);

            }

            // Removes the first run, which now lives in tempSegments.
            remainingSegments.RemoveRange(0, finalSegIndex + 1);

            // A run of one segment is kept as the same object rather than rebuilt.
            if (tempSegments.Count == 1)
            {
                // Otherwise we would have arc with two identical points - 
                // Angle could be 0 or 2pi but choose to do nothing where tempSegments.Count < 3
                replacement.Add(tempSegments[0]);
            }
            else
            {
                // Build the arc or line
                if (arcBulge == 0.0)
                {
                    // A bulge of 0 means the run fits a straight line. A nonzero start height on
                    // the first segment selects the 3D types, which carry heights; Combinable has
                    // already required every segment's Z2 to equal that Z1.
                    if (tempSegments[0].Z1 != 0.0)
                    {
                        replacement.Add(new DLine3D(tempSegments[0].P13D, 
                            tempSegments[tempSegments.Count - 1].P23D));
                    }
                    else
                    {
                        replacement.Add(new DLine2D(tempSegments[0].P1, tempSegments[tempSegments.Count - 1].P2));
                    }
                }
                else
                {
                    if (tempSegments[0].Z1 != 0.0)
                    {
                        // The arc spans from the run's first start to its last end with the bulge
                        // Combinable chose; the 3D version also takes the shared height.
                        replacement.Add(new DArc3D(tempSegments[0].P1, tempSegments[tempSegments.Count - 1].P2, arcBulge, tempSegments[0].Z1));
                    }
                    else
                    {
                        replacement.Add(new DArc2D(tempSegments[0].P1, tempSegments[tempSegments.Count - 1].P2, arcBulge));
                    }

                }
            }

            // Each pass removes at least one segment, because finalSegIndex is never negative, so
            // the loop ends.
            while (remainingSegments.Count > 0)
            {
                FindMaximalSectionForward(remainingSegments, tolerance, isClosedPath, out finalSegIndex, out arcBulge);

                // Build the arc or line
                if (finalSegIndex == 0)
                {
                    // finalSegIndex 0 means the first segment combines with nothing after it, so
                    // it is kept as it is.
                    replacement.Add(remainingSegments[0]);
                }
                else if (arcBulge == 0.0)
                {
                    if (remainingSegments[0].Z1 != 0.0)
                    {
                        replacement.Add(new DLine3D(remainingSegments[0].P13D,
                            remainingSegments[finalSegIndex].P23D));
                    }
                    else
                    {
                        replacement.Add(new DLine2D(remainingSegments[0].P1,
                            remainingSegments[finalSegIndex].P2));
                    }
                }
                else
                {
                    if (remainingSegments[0].Z1 != 0.0)
                    {
                        replacement.Add(new DArc3D(remainingSegments[0].P1, remainingSegments[finalSegIndex].P2, arcBulge, remainingSegments[0].Z1));
                    }
                    else
                    {
                        replacement.Add(new DArc2D(remainingSegments[0].P1, remainingSegments[finalSegIndex].P2, arcBulge));
                    }
                }
                // Drops the run just replaced.
                remainingSegments.RemoveRange(0, finalSegIndex + 1);
            }        
            
            return replacement;
        }

        private static int FindMaximalSectionBackward(List<DSegment2D> remainingSegments, double tolerance, 
            int finalSegIndex, ref double arcBulge, List<DSegment2D> segmentsSoFar)
        {
            // Returns Count when no tail segment combines, which makes the caller's ranges empty.
            int newIndex = remainingSegments.Count;
            // Repeatedly decrease index - don't bother with exponential search
            for (int i = remainingSegments.Count - 1; i > finalSegIndex; i--)
            {
                double newBulge;

                // Tests the tail from i to the end followed by the leading run, which is the path
                // read across the wrap point. Index i never reaches finalSegIndex, so no segment
                // is used twice.
                List<DSegment2D> sectionToTest = remainingSegments.GetRange(i, remainingSegments.Count - i);
                sectionToTest.AddRange(segmentsSoFar);
                // Stops at the first failure instead of testing further back.
                if (!Combinable(sectionToTest, tolerance, out newBulge))
                {
                    break;
                }
                else
                {
                    // arcBulge changes only on success, so on return it belongs to the longest
                    // wrapped run that passed, or keeps the forward value.
                    newIndex = i;
                    arcBulge = newBulge;
                }
            }
            return newIndex;
        }

        private static void FindMaximalSectionForward(List<DSegment2D> remainingSegments, double tolerance, bool isClosedPath,
                out int finalSegIndex, out double arcBulge)
        {
            // Starting at 0, find index where combined section fails, using exponential search

            finalSegIndex = 0;
            // A one-segment prefix always passes Combinable, so returnIndex starts at 0 with bulge
            // 0.
            arcBulge = 0.0;

            // returnIndex is the last index of a prefix known to combine, and lastIndex is the
            // largest end index still considered; the search narrows the two until they meet.
            int returnIndex = 0;
            int lastIndex = remainingSegments.Count - 1;
            int currentEndIndex;
            double p;

            // Exponential phase
            for (currentEndIndex = 2; currentEndIndex < remainingSegments.Count; currentEndIndex *= 2)
            {
                // Tests prefix lengths 2, 4, 8 and so on below Count. A pass moves returnIndex to
                // that length minus one; a failure caps lastIndex at the length minus two and ends
                // the phase. If every tested length passes, lastIndex stays Count − 1.
                if (Combinable(remainingSegments.GetRange(0, currentEndIndex), tolerance, out p))
                {
                    returnIndex = currentEndIndex - 1;
                    arcBulge = p;
                }
                else
                {
                    lastIndex = currentEndIndex - 2;
                    break;
                }
            }

            // Binary phase
            while (returnIndex != lastIndex)
            {
                // labda is a prefix length whose last index, labda − 1, lies above returnIndex and
                // at most lastIndex, so each step makes progress. Example: Count 10 with lengths
                // 2, 4 and 8 passing gives returnIndex 7 and lastIndex 9, so labda = (7+9+1)/2+1 =
                // 9. If length 9 passes, the next labda is 10; if it fails, lastIndex becomes 7
                // and the search ends at 7.
                int labda = (returnIndex + lastIndex + 1) / 2 + 1;
                double q;
                if (Combinable(remainingSegments.GetRange(0, labda), tolerance, out q))
                {
                    returnIndex = labda - 1;
                    arcBulge = q;
                }
                else
                {
                    lastIndex = labda - 2;
                }
            }
            // With one segment neither loop runs, and the result is 0.
            finalSegIndex = returnIndex;
        }


        /// <summary>
        /// Caclulates whether path can be combined into single arc segment
        /// </summary>
        /// <param name="path">List of segments</param>
        /// <param name="tolerance">Allowed deviation</param>
        /// <param name="bulge">Resulting bulge value (if applicable)</param>
        /// <returns>True if path can be converted into a single arc, false otherwise.</returns>
        /// <remarks>100% accurate iff tolerance is 0, otherwise finds all that can be formed</remarks>
        private static bool Combinable(IList<DSegment2D> path, double tolerance, out double bulge)
        {
            // A bulge of 0 together with true means a straight line. Callers read bulge only when
            // this returns true.
            bulge = 0.0;
            if (path.Count <= 1)
            {
                return true;
            }

            // Check all in same z plane
            double z = path[0].Z1;
            // Every segment's end height must equal the first start height exactly; otherwise no
            // single planar segment can replace the run.
            for (int i = 0; i < path.Count; i++)
            {
                if (path[i].Z2 != z)
                {
                    return false;
                }
            }

            // Check no obvious obstacles - segments too far apart
            for (int i = 0; i < path.Count - 1; i++)
            {
                // Consecutive segments must meet within tolerance in 3D; a larger gap cannot be
                // bridged.
                if (!path[i].P23D.IsWithinDistance(path[i + 1].P13D, tolerance))
                {
                    return false;
                }
            }

            // Not too far apart. Try a line first

            DLine2D chord = new DLine2D(path[0].P1, path[path.Count - 1].P2);
            // Unit direction and both unit normals of the chord from the first start to the last
            // end. The normals locate how far an arc bulges away from the chord.
            Vector2D chordDir = chord.Displacement.Normalized();
            Vector2D chordUnitNormal = chordDir.Rotate90();
            Vector2D chordUnitOppositeNormal = chordDir.RotateNeg90();

            // Check for collinear list of segments
            bool linear = true;
            foreach (DSegment2D current2 in path)
            {
                // Every end point must lie within tolerance of the chord.
                if (Methods.MinDistance2D(chord, current2.P1) > tolerance)
                {
                    linear = false;
                    break;
                }
                if (Methods.MinDistance2D(chord, current2.P2) > tolerance)
                {
                    linear = false;
                    break;
                }
                // Each segment must move forward along the chord. A segment whose end projects
                // before its start turns back, so the run is not a straight line.
                if(current2.P2.ToVector2D().Dot(chordDir) < current2.P1.ToVector2D().Dot(chordDir))
                {
                    linear = false;
                    break;
                }
                
                DArc2D arc = current2 as DArc2D;
                if(arc != null && arc.Bulge != 0.0)
                {
                    // If the arc's angular span includes a chord normal, its farthest point in
                    // that direction is centre + normal × radius, and that point must also lie
                    // within tolerance of the chord.
                    if (arc.IsWithinAngle(chordUnitNormal.Direction))
                    {
                        if(Methods.MinDistance2D(chord, new DPoint2D(arc.Centre.ToVector2D().Plus(chordUnitNormal.Times(arc.Radius)))) 
                            > tolerance)
                        {
                            linear = false;
                            break;
                        }
                    }
                    if (arc.IsWithinAngle(chordUnitOppositeNormal.Direction))
                    {
                        if (Methods.MinDistance2D(chord, new DPoint2D(arc.Centre.ToVector2D().Plus(chordUnitOppositeNormal.Times(arc.Radius))))
                            > tolerance)
                        {
                            linear = false;
                            break;
                        }
                    }
                }
            }
            // All checks passed: a line fits, and bulge stays 0.
            if (linear)
            {
                return true;
            }

            // Interval arithmetic

            IList<CycRange> intersections = new List<CycRange>();

            // Candidate bulges start as the whole range and are cut down by each interior joint.
            intersections.Add(new CycRange(double.NegativeInfinity, double.PositiveInfinity));

            DPoint2D P0 = path[0].P1;
            DPoint2D Pn = path[path.Count - 1].P2;

            // Bounds test (10')
            for (int i = 1; i < path.Count; i++)
            {
                // Each interior joint, the start of every segment after the first, limits the
                // bulges for which an arc from P0 to Pn passes within tolerance of it.
                // Intersecting keeps only the bulges that satisfy all joints; Intersect returns a
                // list because cyclic ranges can split into pieces.
                DPoint2D PI = path[i].P1;

                // [Phi(x), Delta(x)] interval test (9', 7' etc)
                CycRange newIntersection = CalculateBulgeLimits(P0, Pn, PI, tolerance);       

                intersections = newIntersection.Intersect(intersections);
            }

            // Collision points
            while (intersections.Count > 0)
            {
                // Empty and zero-width ranges cannot supply a usable bulge, so they are dropped.
                // If none remain, no arc fits and the method returns false.
                for (int i = intersections.Count - 1; i >= 0; i--)
                {
                    if (intersections[i].IsEmpty || intersections[i].Minimum == intersections[i].Maximum)
                    {
                        intersections.RemoveAt(i);
                    }
                }
                if (intersections.Count == 0)
                {
                    break;
                }


                // The widest range, measured as Maximum − Minimum, is tried first.
                CycRange largest = intersections[0];
                for (int i = 1; i < intersections.Count; i++)
                {
                    if (intersections[i].Maximum - intersections[i].Minimum > largest.Maximum - largest.Minimum)
                    {
                        largest = intersections[i];
                    }
                }

                // A range that crosses infinity has no finite midpoint, so the end with the
                // smaller magnitude is taken, which gives the flatter arc.
                if (largest.CrossesInfinity)
                {
                    // If it crosses infinity, use an extreme case instead!
                    if (Math.Abs(largest.Minimum) < Math.Abs(largest.Maximum))
                    {
                        bulge = largest.Minimum;
                    }
                    else
                    {
                        bulge = largest.Maximum;
                    }
                }
                else
                {
                    // Otherwise the midpoint is used. Infinite ends can still make it NaN (−∞ plus
                    // +∞), which falls back to 0, or make it infinite, which falls back to the end
                    // with the smaller magnitude.
                    bulge = (largest.Maximum + largest.Minimum) / 2.0;
                    if (double.IsNaN(bulge))
                    {
                        bulge = 0.0;
                    }
                    if (double.IsInfinity(bulge))
                    {
                        if (Math.Abs(largest.Minimum) < Math.Abs(largest.Maximum))
                        {
                            bulge = largest.Minimum;
                        }
                        else
                        {
                            bulge = largest.Maximum;
                        }
                    }
                }

                // Candidate arc through the path's first start and last end with the chosen bulge;
                // every segment is now checked against it.
                DArc2D SAG = new DArc2D(path[0].P1, path[path.Count - 1].P2, bulge);
                Vector2D SAGCentre = SAG.Centre.ToVector2D();

                bool narrowed = false;

                // Check for collision
                foreach (DSegment2D current2 in path)
                {
                    // A stray end point, or a segment whose P2 lies before its P1 by the positions
                    // FindNearestPoint2D reports along SAG, rejects the whole run at once without
                    // trying another bulge.
                    if (Methods.MinDistance2D(SAG, current2.P1) > tolerance)
                    {
                        return false;
                    }
                    if (Methods.MinDistance2D(SAG, current2.P2) > tolerance)
                    {
                        return false;
                    }
                    double nearest, start, end;
                    Methods.FindNearestPoint2D(SAG, current2.P1, out nearest, out start);
                    Methods.FindNearestPoint2D(SAG, current2.P2, out nearest, out end);
                    if (end < start)
                    {
                        return false;
                    }

                    DArc2D aq = current2 as DArc2D;

                    // Add in (11') limit, and intervals c0, c1, c2 for subycklic set of equation (7')
                    if (aq != null && aq.Bulge != 0)
                    {
                        Vector2D centre = aq.Centre.ToVector2D();
                        double radius = aq.Radius;

                        Vector2D vecN = centre.Minus(SAGCentre);

                        // Concentric circles have no single line of centres, so this arc is
                        // skipped.
                        if (vecN.Length == 0.0) // Overlapping circles!
                        {
                            continue;
                        }

                        // Along the line of centres, the points of aq's circle nearest to and
                        // farthest from SAG's centre are centre ± vecN × radius. Each one is
                        // checked only if aq actually covers that angle.
                        vecN = vecN.Normalized();

                        if (aq.IsWithinAngle(vecN.Direction))
                        {
                            DPoint2D PC = new DPoint2D(centre.Plus(vecN.Times(radius)));

                            if (Methods.MinDistance2D(SAG, PC) > tolerance)
                            {
                                // A deviating extreme point becomes another guiding point: the
                                // ranges are cut by its limits, and the outer loop picks a new
                                // bulge. Only the first violation in each pass is used.
                                CycRange newIntersection = CalculateBulgeLimits(P0, Pn, PC, tolerance);

                                intersections = newIntersection.Intersect(intersections);
                                narrowed = true;
                                break;
                            }
                        }

                        vecN = vecN.Negate();

                        if (aq.IsWithinAngle(vecN.Direction))
                        {
                            DPoint2D PC = new DPoint2D(centre.Plus(vecN.Times(radius)));

                            if (Methods.MinDistance2D(SAG, PC) > tolerance)
                            {
                                CycRange newIntersection = CalculateBulgeLimits(P0, Pn, PC, tolerance);

                                intersections = newIntersection.Intersect(intersections);
                                narrowed = true;
                                break;
                            }
                        }

                    }
                    else
                    {
                        // Line normal from point equation
                        // A tolerance gives an interval that must be factored in
                        Vector2D PM = current2.P2.ToVector2D();
                        // For a straight segment, the foot of the perpendicular from SAG's centre
                        // onto its line is where the segment comes closest to that centre.
                        Vector2D v = PM.Minus(current2.P1.ToVector2D());
                        Vector2D vu = v.Normalized();
                        Vector2D normal = vu.Rotate90();
                        Vector2D PC = current2.P2.ToVector2D();

                        // Signed distance along the normal from SAG's centre to the line, used to
                        // step from the centre to that foot.
                        double dist = PC.Minus(SAGCentre).Dot(normal);

                        DPoint2D intersection = new DPoint2D(SAGCentre.Plus(normal.Times(dist)));

                        // The foot counts only if it lies on the segment itself, within 1e-8, and
                        // not on its extension.
                        if (Methods.MinDistance2D(current2, intersection) < 0.00000001)
                        {
                            if (Methods.MinDistance2D(SAG, intersection) > tolerance)
                            {
                                CycRange newIntersection = CalculateBulgeLimits(P0, Pn, intersection, tolerance);
                                intersections = newIntersection.Intersect(intersections);
                                narrowed = true;
                                break;
                            }
                        }
                    }
                }

                // No point needed narrowing, so the arc fits and bulge keeps its value.
                if (!narrowed)
                {
                    return true;
                }
            }
            // The ranges ran out before a fitting arc was found.
            return false;
        }


        /// <summary>
        /// Returns the cyclic range of bulges, for arcs from p1 to p2, that this method derives for
        /// passing within tolerance of guidingPoint. The two ends come from quadratics solved by
        /// Quadratics.AutoSolution1 and divided by the half chord.
        /// </summary>
        private static CycRange CalculateBulgeLimits(DPoint2D p1, DPoint2D p2, DPoint2D guidingPoint, double tolerance)
        {
            // This function returns the set Φ(x) for a given point x from equation (10’),
            // Subequations (6'), (7') and (8').

            Vector2D chordUnit = p1.ToVector2D().Minus(p2.ToVector2D()).Normalized();

            // The chord's half length and midpoint set up a local frame centred on the chord.
            double halfChord = DPoint2D.Distance(p1, p2) / 2.0;

            Vector2D midPoint = p1.ToVector2D().Plus(p2.ToVector2D()).Times(0.5);

            // Coordinates of the guiding point in that frame: chordDistance along the chord, which
            // points from p2 to p1, and normalDistance across it.
            double chordDistance = guidingPoint.ToVector2D().Minus(midPoint).Dot(chordUnit);
            double normalDistance = guidingPoint.ToVector2D().Minus(midPoint).Dot(chordUnit.Rotate90());

            // The two quadratics share b and differ in how the tolerance is applied: a = n − tol
            // with c = −h²(n + tol) gives the right end, and a = n + tol with c = −h²(n − tol)
            // gives the left end.
            double a = normalDistance - tolerance;

            double b = (halfChord * halfChord) + (tolerance * tolerance) - chordDistance * chordDistance - normalDistance * normalDistance;

            double cPlus = -(halfChord * halfChord) * (normalDistance + tolerance);

            double CMinusPlusFromRight = ArtMathLibrary.Quadratics.AutoSolution1(a, b, cPlus) / halfChord;

            // With care, the substitution x = -1/t yields:
            //
            // 1 + bx + cx^2  =  x^2 [ (-cy) + +(-y)(-by) + y^2 ]

            a = normalDistance + tolerance;

            double cMinus = -(halfChord * halfChord) * (normalDistance - tolerance);

            double CMinusPlusFromLeft = ArtMathLibrary.Quadratics.AutoSolution1(a, b, cMinus) / halfChord;

            // Example: a half chord of 1, a point one unit straight off the midpoint and a
            // tolerance of 0 give a = 1, b = 0 and c = −1 in both calls. Both ends are therefore
            // equal, and the range has zero width, the kind that Combinable discards.
            CycRange thisIntersection = new CycRange(CMinusPlusFromLeft, CMinusPlusFromRight);

            return thisIntersection;
        }
    }
}
