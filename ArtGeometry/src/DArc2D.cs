/*
 * Represents a 2D circular arc by its two end points and a bulge equal to the tangent of a quarter
 * of the included angle. Centre, radius, angles, arc midpoint and bounds are all derived from
 * those three values when asked for, not stored. Setting P1 keeps the current centre and end angle
 * and recomputes the bulge from the new point's angle. Setting P2 reuses that logic by swapping
 * the arc, setting P1 and swapping back. Bounds are cached in _bounds and cleared by the Bulge and
 * end-point setters. Static helpers fit an arc to a run of sampled points and plot a shallow arc
 * as points offset from its chord using a Taylor series.
 */
using System;
using System.Collections.Generic;

namespace ArtGeometry
{
    /// <summary>
    /// Arc defined by 2 points and a bulge.
    /// 0 = straight line.
    /// 1 = semi circle
    /// Negative value indicates:  arc is traversed draw clockwise from point 1 to point 2.
    /// </summary>
    [Serializable]
    public class DArc2D : DSegment2D
    {
        /// <summary>
        /// Cached result of Bounds; null means the next read rebuilds it. Translate hands a shifted
        /// copy of it to the new arc instead of recomputing.
        /// </summary>
        private Bounds _bounds = null;
        /// <summary>
        /// Holds tan(included angle / 4): 0 is a straight chord, ±1 a semicircle, and the sign
        /// picks the sweep direction, so 4·atan(bulge) keeps the included angle within (-2π, 2π).
        /// </summary>
        private double _bulge;

        public override void Swap()
        {
            base.Swap();
            // Exchanging the ends reverses the sweep, so the bulge changes sign to keep the same
            // curve.
            this._bulge = -this._bulge;
        }

        public override void MirrorY()
        {
            base.MirrorY();
            // Mirroring reverses the turning direction of the arc, so the bulge sign flips along
            // with the points.
            this._bulge = -this._bulge;
        }

        public double EndAngleInRadians 
        {
            get 
            {
                // Angle of P2 seen from Centre, in Atan2's range -π to π. It is not wrapped
                // relative to StartAngleInRadians; the sweep comes from IncludedAngleInRadians.
                Vector2D diff = P2.ToVector2D().Minus(Centre.ToVector2D());
                return Math.Atan2(diff.Y, diff.X);
            }
        }

        public double StartAngleInRadians 
        {
            get 
            {
                Vector2D diff = this.P1.ToVector2D().Minus(Centre.ToVector2D());
                return Math.Atan2(diff.Y, diff.X);
            }
        }

        public double IncludedAngleInRadians
        {
            get
            {
                // Inverse of bulge = tan(θ/4); e.g. bulge 1 gives 4·π/4 = π, a semicircle, and
                // bulge -1 gives -π.
                return 4 * Math.Atan(this._bulge);
            }
        }

        public double EndAngleInDegrees
        {
            get { return this.EndAngleInRadians * 180.0 / Math.PI; }
        }

        public double StartAngleInDegrees
        {
            get { return this.StartAngleInRadians * 180.0 / Math.PI; }
        }

        public double IncludedAngleInDegrees
        {
            get { return this.IncludedAngleInRadians * 180.0 / Math.PI; }
        }

        public DPoint2D Centre
        {
            get
            {
                // With bulge 0 the formula below would divide by zero, so a straight chord reports
                // its own midpoint as the centre.
                if (this._bulge == 0)
                {
                    // straight line
                    return new DPoint2D((this.P1.X + P2.X) / 2, (this.P1.Y + P2.Y) / 2);
                }

                // Mrr is the centre's distance from the chord midpoint in half-chord units,
                // cot(θ/2) = (1 - b²)/(2b); bulge 1 gives 0 (centre on the chord), bulge 0.5 gives
                // 0.75.
                double Mrr = (1 - this._bulge * this._bulge) / this._bulge / 2;
                Vector2D Pc = this.P1.ToVector2D();
                Vector2D Pd = this.P2.ToVector2D();
                Vector2D Pm;
                Pm = Pc.Plus(Pd).Divide(2);
                Vector2D rv = Pd.Minus(Pm);
                // rv is the half chord from the midpoint to P2, turned a quarter turn so the
                // offset runs perpendicular to the chord; a negative Mrr (|bulge| > 1, more than a
                // semicircle) puts the centre on the other side.
                return new DPoint2D(Pm.Plus(rv.Rotate90().Times(Mrr)));
            }
        }

        public double Radius
        {
            get
            {
                // Half chord over sin(θ/2), where θ/2 = 2·atan(bulge); e.g. chord 2 and bulge 1
                // give 1 / sin(π/2) = 1. Abs keeps clockwise radii positive.
                double dist = DPoint2D.Distance(P1, P2);
                double sin_pipi = Math.Sin(Math.Atan(this._bulge) * 2);
                double rv = Math.Abs(dist / 2.0 / sin_pipi);
                // Bulge 0 makes sin 0 = 0, so the division yields infinity, or NaN when the end
                // points also coincide; both are reported as PositiveInfinity.
                if (double.IsNaN(rv) || double.IsInfinity(rv))
                {
                    return double.PositiveInfinity;
                }
                else return rv;
            }
        }

        public double Bulge
        {
            get { return this._bulge; }

            // A new bulge changes the curve, so the cached bounds are dropped.
            set { this._bulge = value; _bounds = null; }
        }

        public override DPoint2D P1
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                _bounds = null;
                // When the new start compares equal to P2 there is no chord left, so the arc
                // collapses to a straight segment.
                if (value == P2)
                {
                    this._bulge = 0;
                }
                else if (this._bulge != 0)
                {
                    // Centre, end angle and direction are read here, before base.P1 changes,
                    // because they are derived from the current P1. The arc keeps that centre and
                    // P2 and recomputes only the sweep to the new point.
                    DPoint2D center = this.Centre;
                    double inclAngle = this.IncludedAngleInRadians;
                    double eangle = this.EndAngleInRadians;
                    bool ccw = inclAngle >= 0;
                    double sangle;

                    // Counterclockwise: the new start angle is brought into (eangle - 2π, eangle],
                    // so the sweep lies in [0, 2π). For example, eangle π/2 and a new point at
                    // angle π give sangle 3π → -π and a sweep of 3π/2.
                    if (ccw)
                    {
                        sangle = Math.Atan2(value.Y - center.Y, value.X - center.X) + Math.PI * 2;
                        while (sangle > eangle)
                        {
                            sangle -= Math.PI * 2;
                        }
                    }
                    else
                    {
                        // Clockwise mirrors this: sangle ends in [eangle, eangle + 2π), giving a
                        // sweep in (-2π, 0].
                        sangle = Math.Atan2(value.Y - center.Y, value.X - center.X) - Math.PI * 2;
                        while (sangle < eangle)
                        {
                            sangle += Math.PI * 2;
                        }
                    }
                    double inclAng = eangle - sangle;
                    // Bulge from the new sweep, the inverse of IncludedAngleInRadians.
                    this._bulge = Math.Tan(inclAng / 4);
                }
                base.P1 = new DPoint2D(value);
            }
        }

        public override DPoint2D P2
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                // P2 reuses the P1 logic: Swap makes the P2 end the first end and negates the
                // bulge, the P1 setter recomputes the bulge for the new point, and the second Swap
                // restores the order and sign.
                Swap();
                P1 = value;
                Swap();
            }
        }

        public override DPoint2D Midpoint
        {
            get
            {
                if (this._bulge == 0)
                {
                    return base.Midpoint;
                }

                Vector2D c = P1.ToVector2D();
                Vector2D d = P2.ToVector2D();
                Vector2D m;

                m = c.Plus(d).Divide(2);

                Vector2D perp = d.Minus(m);
                // The arc midpoint sits on the chord's perpendicular bisector at bulge × half
                // chord, since tan(θ/4) = sagitta / half chord; e.g. bulge 1 with half chord 1
                // gives 1, the semicircle's radius. RotateNeg90 sets the side a positive bulge
                // bends to.
                return new DPoint2D(m.Plus(perp.RotateNeg90().Times(this._bulge)));
            }
        }

        /// <summary>Create a new DArc2D with the specified values.  See the Bulge property for an explination on the bulge value.</summary>
        /// <param name="point1">starting Point</param>
        /// <param name="point2">ending Point</param>
        /// <param name="bulge">See the Bulge property for more details.</param>
        public DArc2D(DPoint2D point1, DPoint2D point2, double bulge)
        {
            if (point1 == null)
            {
                throw new ArgumentNullException("point1");
            }
            if (point2 == null)
            {
                throw new ArgumentNullException("point2");
            }

            base.P1 = new DPoint2D(point1);
            base.P2 = new DPoint2D(point2);
            this._bulge = bulge;
        }

        /// <summary>Construct an arc from a known centre, radius, start and end angles.  Note the 3rd and 4th parameters are angles, not points.  If counterclockwise is false, the startAngle is always greater than the endAngle.  Likewise, if counterclockwise is true, the startAngle is always less than the endAngle.</summary>
        /// <param name="centre"></param>
        /// <param name="radius"></param>
        /// <param name="startAngleRadians"></param>
        /// <param name="endAngleRadians"></param>
        /// <param name="counterclockwise"></param>
        public DArc2D(DPoint2D centre, double radius, double startAngleRadians, double endAngleRadians, bool counterclockwise)
        {
            if (centre == null)
            {
                throw new ArgumentNullException("centre");
            }

            // Wraps the sweep so its sign matches the direction: [0, 2π) counterclockwise, (-2π,
            // 0] clockwise; e.g. start 0, end π/2, clockwise gives π/2 - 2π = -3π/2. Equal angles
            // give bulge 0.
            double includedAngleRadians = endAngleRadians - startAngleRadians;
            if (counterclockwise)
            {
                while (includedAngleRadians < 0)
                {
                    includedAngleRadians += Math.PI * 2;
                }
            }
            else
            {
                while (includedAngleRadians > 0)
                {
                    includedAngleRadians -= Math.PI * 2;
                }
            }
            this._bulge = Math.Tan(includedAngleRadians / 4);

            // The end points are placed on the given circle; centre and radius are not stored, so
            // Centre and Radius later rebuild them from the points and bulge.
            base.P1 = new DPoint2D(centre.X + radius * Math.Cos(startAngleRadians), centre.Y + radius * Math.Sin(startAngleRadians));
            base.P2 = new DPoint2D(centre.X + radius * Math.Cos(endAngleRadians), centre.Y + radius * Math.Sin(endAngleRadians));
        }

        /// <summary>Constructs a DArc2D using a centre point and two known points along a circular arc that has inscribed angles from the centre to the first and second point.  The new DArc2D has P1 at the first point and P2 at the second point, traversed in the specified direction.</summary>
        /// <param name="centre"></param>
        /// <param name="point1"></param>
        /// <param name="point2"></param>
        /// <param name="counterclockwise"></param>
        public DArc2D(DPoint2D centre, DPoint2D point1, DPoint2D point2, bool counterclockwise)
        {
            if (centre == null)
            {
                throw new ArgumentNullException("centre");
            }
            if (point1 == null)
            {
                throw new ArgumentNullException("point1");
            }
            if (point2 == null)
            {
                throw new ArgumentNullException("point2");
            }

            // The points are used as given and their distances from centre are not compared, so
            // the derived Centre can match the given one only when both points are equally far
            // from it.
            base.P1 = new DPoint2D(point1);
            base.P2 = new DPoint2D(point2);

            double startAngleRadians = Math.Atan2(point1.Y - centre.Y, point1.X - centre.X);
            double endAngleRadians = Math.Atan2(point2.Y - centre.Y, point2.X - centre.X);

            // Counterclockwise lowers the start angle until it is at or below the end; clockwise
            // raises it until it is at or above. Either way the sign of the sweep matches the
            // direction.
            if (counterclockwise)
            {
                while (startAngleRadians > endAngleRadians)
                {
                    startAngleRadians -= Math.PI * 2;
                }
            }
            else
            {
                while (startAngleRadians < endAngleRadians)
                {
                    startAngleRadians += Math.PI * 2;
                }
            }

            double includedAngleRadians = endAngleRadians - startAngleRadians;
            this._bulge = Math.Tan(includedAngleRadians / 4);
        }

        /// <summary>Construct an arc from a known centre, radius, start angle and included angle.</summary>
        /// <param name="centre"></param>
        /// <param name="radius"></param>
        /// <param name="startAngleRadians"></param>
        /// <param name="inclAngleRadians"></param>
        public DArc2D(DPoint2D centre, double radius, double startAngleRadians, double inclAngleRadians)
        {
            if (centre == null)
            {
                throw new ArgumentNullException("centre");
            }
            // The included angle is used as given: its sign sets the direction and its size is not
            // wrapped.
            this._bulge = Math.Tan(inclAngleRadians / 4);
            double endAngleRadians = startAngleRadians + inclAngleRadians;

            base.P1 = new DPoint2D(centre.X + radius * Math.Cos(startAngleRadians), centre.Y + radius * Math.Sin(startAngleRadians));
            base.P2 = new DPoint2D(centre.X + radius * Math.Cos(endAngleRadians), centre.Y + radius * Math.Sin(endAngleRadians));
        }

        /// <summary>Create a new DArc2D that is a copy of the specified one.</summary>
        /// <param name="arc">The instance to copy.</param>
        public DArc2D(DArc2D arc)
        {
            if (arc == null)
            {
                throw new ArgumentNullException("arc");
            }
            base.P1 = new DPoint2D(arc.P1);
            base.P2 = new DPoint2D(arc.P2);
            this._bulge = arc._bulge;
        }

        /// <summary>Create a new DArc2D with both points at the origin and no bulge.</summary>
        public DArc2D()
        {
            base.P1 = new DPoint2D();
            base.P2 = new DPoint2D();
            this._bulge = 0;
        }

        public bool IsWithinAngle(double angle)
        {
            return Methods.IsWithinAngle(this.StartAngleInRadians, this.IncludedAngleInRadians, angle);
        }

        public override Bounds Bounds
        {
            get
            {
                if (_bounds == null)
                {
                    // Starts from the box of the two end points. The arc can only reach further
                    // out where it crosses one of the four axis directions from the centre, so
                    // only those extreme points are added.
                    Bounds b = new Bounds(Math.Min(P1.X, P2.X), Math.Min(P1.Y, P2.Y), 0, Math.Max(P1.X, P2.X), Math.Max(P1.Y, P2.Y), 0);

                    DPoint2D center = Centre;
                    double radius = Radius;
                    DPoint2D right = new DPoint2D(center.X + radius, center.Y);
                    DPoint2D left = new DPoint2D(center.X - radius, center.Y);
                    DPoint2D top = new DPoint2D(center.X, center.Y + radius);
                    DPoint2D bottom = new DPoint2D(center.X, center.Y - radius);

                    double startAngle = this.StartAngleInRadians;
                    // A zero bulge gives a zero sweep, so none of the axis points, which an
                    // infinite radius puts at infinity, is ever added.
                    double inclAngle = this.IncludedAngleInRadians;
                    // Axis angles paired with the circle's extreme points: π is left, π/2 top, 0
                    // right and -π/2 bottom.
                    double[] angles = new[] { Math.PI, Math.PI / 2, 0, -Math.PI / 2 };
                    DPoint2D[] points = new[] { left, top, right, bottom };
                    if (inclAngle >= 0)
                    {
                        // Counterclockwise: for each axis angle a, startAngle is moved into (a -
                        // 2π, a], so the arc passes a exactly when start plus sweep exceeds it.
                        // With start 0 and sweep π/2, the right point (a = 0) is added; for top
                        // the sum only equals π/2, and that point is P2 already.
                        for (int i = 0; i < 4; i++)
                        {
                            while (startAngle < angles[i])
                            {
                                startAngle += Math.PI * 2;
                            }
                            while (startAngle > angles[i])
                            {
                                startAngle -= Math.PI * 2;
                            }
                            if (startAngle + inclAngle > angles[i])
                            {
                                b = b.Combine(new Bounds(new DRectangle(points[i], points[i]), 0, 0));
                            }
                        }
                    }
                    else
                    {
                        // Clockwise mirrors this: start is moved into [a, a + 2π) and the point is
                        // added when the negative sweep reaches or passes a.
                        for (int i = 0; i < 4; i++)
                        {
                            while (startAngle > angles[i])
                            {
                                startAngle -= Math.PI * 2;
                            }
                            while (startAngle < angles[i])
                            {
                                startAngle += Math.PI * 2;
                            }
                            if (startAngle + inclAngle <= angles[i])
                            {
                                b = b.Combine(new Bounds(new DRectangle(points[i], points[i]), 0, 0));
                            }
                        }
                    }
                    // The result is cached until P1, P2 or Bulge is set through the properties.
                    _bounds = b;
                }
                return _bounds;
            }
        }

        public static DArc2D MakeArc(IList<DPoint2D> points, double precisionTolerance, double gapTolerance)
        {
            // Fewer than three points cannot define a circle.
            if (points.Count <= 2)
            {
                return null;
            }

            DPoint2D start = points[0];
            DPoint2D end = points[points.Count - 1];
            DPoint2D mid = points[(points.Count - 1) / 2];
            double angle = DPoint2D.AngleRadians(start, mid, end);
            // The start–mid–end angle is folded into [0, π], and runs where it is below 2π/3 are
            // rejected before any fitting.
            if (angle > Math.PI)
            {
                angle = Math.PI * 2 - angle;
            }
            if (angle < Math.PI * 2 / 3)
            {
                return null;
            }

            // from http://en.wikipedia.org/wiki/Circumscribed_circle
            double D = 2 * (end.X - start.X);
            // The centre (x, y) must be as far from end as from start and from mid, which gives
            // D·x + E·y = U1 and F·x + G·y = U2.
            double E = 2 * (end.Y - start.Y);
            double F = 2 * (end.X - mid.X);
            double G = 2 * (end.Y - mid.Y);
            double det = D * G - E * F;

            // A near-zero determinant means start, mid and end are collinear. The run is then
            // accepted as a straight DArc2D only if every interior point lies between start and
            // end along the line and within precisionTolerance of it.
            if (det * det < precisionTolerance)
            {
                // lines are parallel
                // arc is a line

                Vector2D S = start.ToVector2D();
                Vector2D E1 = end.ToVector2D();
                Vector2D line = E1.Minus(S);
                if (line.Length < precisionTolerance)
                {
                    return null;
                }
                else
                {
                    // perp is a unit normal, so perp·diff is the point's distance from the line;
                    // diff·line between 0 and line·line keeps its projection inside the segment.
                    Vector2D perp = line.Rotate90().Normalized();
                    for (int ix = 1; ix < points.Count - 1; ix++)
                    {
                        Vector2D pnt = points[ix].ToVector2D();
                        Vector2D diff = pnt.Minus(S);

                        if (diff.Dot(line) < 0)
                        {
                            return null;
                        }
                        if (Math.Abs(perp.Dot(diff)) > precisionTolerance)
                        {
                            return null;
                        }
                        if (diff.Dot(line) > line.Dot(line))
                        {
                            return null;
                        }
                    }
                    return new DArc2D(start, end, 0);
                }
            }

            // Right-hand sides of the equal-distance equations; the centre then follows by
            // Cramer's rule.
            double U1 = end.X * end.X - start.X * start.X + end.Y * end.Y - start.Y * start.Y;
            double U2 = end.X * end.X - mid.X * mid.X + end.Y * end.Y - mid.Y * mid.Y;

            var center = new DPoint2D((G * U1 - E * U2) / det,
                                          (-F * U1 + D * U2) / det);
            // The radius is measured to the mid sample, and every sample is then checked against
            // it.
            double radius = DPoint2D.Distance(center, mid);

            // log10 of the first step length. Later steps must stay within 0.477 of it, about a
            // factor of 3 since 10^0.477 ≈ 3, so unevenly spaced runs are rejected.
            double logdist = Math.Log10(DPoint2D.Distance(points[1], points[0]));
            for (int ix = 1; ix < points.Count; ix++)
            {
                // The angle between consecutive samples about the centre, folded into [0, π], must
                // not exceed π/8 (22.5°).
                double lastangle = DPoint2D.AngleRadians(points[ix - 1], center, points[ix]);
                if (lastangle > Math.PI)
                {
                    lastangle = Math.PI * 2 - lastangle;
                }
                if (lastangle > Math.PI / 8)
                {
                    return null;
                }

                double lastradius = DPoint2D.Distance(center, points[ix]);
                if (Math.Abs(lastradius - radius) > precisionTolerance)
                {
                    return null;
                }
                // The point from points[ix] / points[ix - 1] must lie within gapTolerance of the
                // circle.
                DPoint2D midpoint = points[ix] / points[ix - 1];
                if (Math.Abs(DPoint2D.Distance(midpoint, center) - radius) > gapTolerance)
                {
                    return null;
                }
                if (ix > 1)
                {
                    if (Math.Abs(Math.Log10(DPoint2D.Distance(points[ix], points[ix - 1])) - logdist) > 0.477)
                    {
                        return null;
                    }
                }
            }
            // Direction comes from the start–centre–end angle alone: below π counts as
            // counterclockwise.
            bool ccw = DPoint2D.AngleRadians(start, center, end) < Math.PI;

            return new DArc2D(center, start, end, ccw);
        }

        public override DSegment2D Translate(double dx, double dy)
        {
            // Translation leaves the bulge unchanged. Any cached bounds are shifted by the same
            // offsets, with Z limits of 0, instead of being recomputed.
            DArc2D rv = new DArc2D(new DPoint2D(P1.X + dx, P1.Y + dy), new DPoint2D(P2.X + dx, P2.Y + dy), this._bulge);
            if (this._bounds != null)
            {
                rv._bounds = new Bounds(this._bounds.XMin + dx, this._bounds.YMin + dy, 0, this._bounds.XMax + dx, this._bounds.YMax + dy, 0);
            }
            return rv;
        }

        #region DSegment2D
        public override Vector2D Tangent1()
        {
            // On a counterclockwise circle, travel at angle a heads along a + π/2, so start - π/2
            // faces back out of the arc at P1; clockwise uses the opposite turn. A zero sweep
            // takes the else branch.
            if (this.IncludedAngleInRadians > 0)
            {
                return new Vector2D(this.StartAngleInRadians - Math.PI / 2);
            }
            else
            {
                return new Vector2D(this.StartAngleInRadians + Math.PI / 2);
            }
        }

        public override Vector2D Tangent2()
        {
            // Tangent2 takes the forward travel direction at P2, so the two tangents face away
            // from the arc at their own ends.
            if (this.IncludedAngleInRadians > 0)
            {
                return new Vector2D(this.EndAngleInRadians + Math.PI / 2);
            }
            else
            {
                return new Vector2D(this.EndAngleInRadians - Math.PI / 2);
            }
        }
        #endregion

        public override string ToString()
        {
            return P1 + "->" + P2 + ", Bulge = " + Bulge;
        }

        public static IList<Vector2D> SmallBulgePlotLowAccuracy(DArc2D arc, int numberOfPoints)
        {
            List<Vector2D> rv = new List<Vector2D>();
            // Small counts are handled directly: 0 gives nothing, 1 only P1, 2 the chord ends, and
            // 3 adds the arc midpoint.
            if (numberOfPoints <= 0)
            {
                return rv;
            }
            rv.Add(arc.P1.ToVector2D());
            if (numberOfPoints == 1)
            {
                return rv;
            }
            if (numberOfPoints == 2)
            {
                rv.Add(arc.P2.ToVector2D());
                return rv;
            }
            if (numberOfPoints == 3)
            {
                rv.Add(arc.Midpoint.ToVector2D());
                rv.Add(arc.P2.ToVector2D());
                return rv;
            }
            
            double p1p2 = DPoint2D.Distance(arc.P1, arc.P2); // length of the chord on the circle

            double absBulge = Math.Abs(arc.Bulge);

            Vector2D A = arc.P1.ToVector2D();
            // Points are spaced evenly along the chord from P1 and pushed sideways along ABP, the
            // same RotateNeg90 side Midpoint uses for a positive bulge.
            Vector2D ab = arc.P2.ToVector2D().Minus(A).Normalized();
            Vector2D ABP = ab.RotateNeg90();
            int max = numberOfPoints - 1;
            if (arc.Bulge > 0)
            {
                for (int i = 1; i < max; i++)
                {
                    // stepDist is the distance from the chord midpoint. For 5 points on a chord of
                    // 8, max is 4 and the samples at 2, 4, 6 get stepDist 2, 0, 2, so the centre
                    // sample receives the full sagitta.
                    double stepDist = Math.Abs((double)i / max * p1p2 - p1p2 / 2);
                    double offset = SmallBulgeWidthLowAccuracy(stepDist, p1p2, absBulge);
                    Vector2D along = A.Plus(ab.Times((double)i / max * p1p2));
                    rv.Add(along.Plus(ABP.Times(offset)));
                }
            }
            else
            {
                for (int i = 1; i < max; i++)
                {
                    double stepDist = Math.Abs((double)i / max * p1p2 - p1p2 / 2);
                    // A negative bulge bends to the other side, so the offset is negated.
                    double offset = -SmallBulgeWidthLowAccuracy(stepDist, p1p2, absBulge);
                    Vector2D along = A.Plus(ab.Times((double)i / max * p1p2));
                    rv.Add(along.Plus(ABP.Times(offset)));
                }
            }
            rv.Add(arc.P2.ToVector2D());
            return rv;
        }

        private static double SmallBulgeWidthLowAccuracy(double stepDist, double p1p2, double absBulge)
        {
            // C is the sagitta, half chord times bulge: the arc's height above the chord midpoint.
            double C = p1p2 * absBulge / 2;
            double SB;
            double SBold = 0;
            // Mul is 1/radius: radius = chord·(1 + b²)/(4b), because sin(2·atan b) = 2b/(1 + b²).
            double Mul = 4 * absBulge / p1p2 / (1 + absBulge * absBulge);
            int i = 1;

            do
            {
                SB = SBold;
                double tay = TaylorSqrtFactor(i);
                // Each term subtracts r·tₙ·(x/r)^(2n), the Taylor series of r(1 - √(1 - (x/r)²)),
                // which is how far the circle drops below its top at distance x; n = 1 gives
                // x²/(2r). At x = half chord the drop equals C, so the offset is 0.
                SBold = SBold - tay * Math.Pow(stepDist * Mul, 2 * i - 1) * stepDist;
                i += 1;
            }
            while (SB != SBold);
            return C + SB;
        }

        private static double SmallBulgeWidthHighAccuracy(double stepDist, double p1p2, double absBulge)
        {
            // Same series terms as the low-accuracy version, collected until one evaluates to
            // exactly zero, then summed from the last term back to the first before the sagitta is
            // added.
            double Mul = 4 * absBulge / p1p2 / (1 + absBulge * absBulge);
            double SB;
            int i = 1;
            List<double> SBs = new List<double>();
            double tay;

            do
            {
                tay = TaylorSqrtFactor(i);
                SBs.Add(SB = tay * Math.Pow(stepDist * Mul, 2 * i - 1) * stepDist);
                i += 1;
            }
            while (0 != SB);

            double rv = 0;
            for (int ix = SBs.Count - 1; ix >= 0; ix--)
            {
                rv += SBs[ix];
            }
            rv += p1p2 * absBulge / 2;
            return rv;
        }

        private static double TaylorSqrtFactor(int n)
        {
            List<int> num = new List<int>();
            List<int> den = new List<int>();
            // For term n the numerator factors are 1..2n, i.e. (2n)!, and the denominator holds 2n
            // - 1, n!·n! and 4^n, giving (2n)!/((2n - 1)·(n!)²·4^n); n = 1 gives 2/4 = 1/2, n = 2
            // gives 24/192 = 1/8.
            den.Add(2 * n - 1);
            for (int ix = 1; ix <= n; ix++)
            {
                num.Add(2 * ix - 1);
                num.Add(2 * ix);
                den.Add(ix);
                den.Add(ix);
                den.Add(4);
            }

            ArtMathLibrary.Primes.Simplify(num, den);

            double rv = 1;
            foreach (var i in num)
            {
                rv *= i;
            }
            foreach (var i in den)
            {
                rv /= i;
            }
            return rv;
        }


    }
}
