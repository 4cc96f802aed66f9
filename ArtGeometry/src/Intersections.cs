using System;
using System.Collections.Generic;
using ArtMathLibrary;

namespace ArtGeometry
{
    /// <summary>
    /// Crossing points of bounded lines, arcs and circles, and the nearest point of a segment to
    /// a point. Segment ends count as on the segment. Parallel lines and concentric circles give
    /// no crossing. The lists returned may be added to by the caller.
    /// </summary>
    public static class Intersections
    {
        /// <summary>
        /// The crossing of two line segments, or null when they are parallel or do not meet
        /// within both lengths.
        /// </summary>
        public static DPoint2D Intersect(DLine2D line1, DLine2D line2)
        {
            if (line1 == null)
            {
                throw new ArgumentNullException("line1");
            }
            if (line2 == null)
            {
                throw new ArgumentNullException("line2");
            }
            Vector2D p = line1.P1.ToVector2D();
            Vector2D r = line1.Displacement;
            Vector2D s = line2.Displacement;
            double denominator = r.X * s.Y - r.Y * s.X;
            if (denominator == 0.0)
            {
                return null;
            }
            Vector2D qp = line2.P1.ToVector2D().Minus(p);
            // t runs along line1 and u along line2, both from 0 at P1 to 1 at P2.
            double t = (qp.X * s.Y - qp.Y * s.X) / denominator;
            double u = (qp.X * r.Y - qp.Y * r.X) / denominator;
            if (t < 0.0 || t > 1.0 || u < 0.0 || u > 1.0)
            {
                return null;
            }
            return new DPoint2D(p.Plus(r.Times(t)));
        }

        public static IList<DPoint2D> Intersect(DArc2D arc1, DArc2D arc2)
        {
            if (arc1 == null)
            {
                throw new ArgumentNullException("arc1");
            }
            if (arc2 == null)
            {
                throw new ArgumentNullException("arc2");
            }
            // A bulge of 0 is a straight segment.
            if (arc1.Bulge == 0.0)
            {
                return Intersect(arc2, new DLine2D(arc1.P1, arc1.P2));
            }
            if (arc2.Bulge == 0.0)
            {
                return Intersect(arc1, new DLine2D(arc2.P1, arc2.P2));
            }
            DPoint2D centre1 = arc1.Centre;
            DPoint2D centre2 = arc2.Centre;
            List<DPoint2D> result = new List<DPoint2D>();
            foreach (DPoint2D point in CircleCrossings(centre1, arc1.Radius, centre2, arc2.Radius))
            {
                if (IsOnArc(arc1, centre1, point) && IsOnArc(arc2, centre2, point))
                {
                    result.Add(point);
                }
            }
            return result;
        }

        public static IList<DPoint2D> Intersect(DArc2D arc, DLine2D line)
        {
            if (arc == null)
            {
                throw new ArgumentNullException("arc");
            }
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            List<DPoint2D> result = new List<DPoint2D>();
            if (arc.Bulge == 0.0)
            {
                DPoint2D crossing = Intersect(new DLine2D(arc.P1, arc.P2), line);
                if (crossing != null)
                {
                    result.Add(crossing);
                }
                return result;
            }
            DPoint2D centre = arc.Centre;
            foreach (DPoint2D point in LineCircleCrossings(line, centre, arc.Radius))
            {
                if (IsOnArc(arc, centre, point))
                {
                    result.Add(point);
                }
            }
            return result;
        }

        /// <summary>
        /// Where the line segment crosses the whole circle, in order from the line's P1.
        /// </summary>
        public static IList<DPoint2D> Intersect(DCircle2D circle, DLine2D line)
        {
            if (circle == null)
            {
                throw new ArgumentNullException("circle");
            }
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            return LineCircleCrossings(line, circle.Centre, circle.Radius);
        }

        /// <summary>
        /// Crossings of two segments, each a line or an arc.
        /// </summary>
        public static IList<DPoint2D> Intersect(DSegment2D segment1, DSegment2D segment2)
        {
            if (segment1 == null)
            {
                throw new ArgumentNullException("segment1");
            }
            if (segment2 == null)
            {
                throw new ArgumentNullException("segment2");
            }
            DLine2D line1 = segment1 as DLine2D;
            DLine2D line2 = segment2 as DLine2D;
            if (line1 != null && line2 != null)
            {
                List<DPoint2D> result = new List<DPoint2D>();
                DPoint2D crossing = Intersect(line1, line2);
                if (crossing != null)
                {
                    result.Add(crossing);
                }
                return result;
            }
            if (line1 != null)
            {
                return Intersect((DArc2D)segment2, line1);
            }
            if (line2 != null)
            {
                return Intersect((DArc2D)segment1, line2);
            }
            return Intersect((DArc2D)segment1, (DArc2D)segment2);
        }

        /// <summary>
        /// Every crossing of any segment of the first path with any segment of the second.
        /// </summary>
        public static IList<DPoint2D> Intersect(IEnumerable<DSegment2D> segments1, IEnumerable<DSegment2D> segments2)
        {
            if (segments1 == null)
            {
                throw new ArgumentNullException("segments1");
            }
            if (segments2 == null)
            {
                throw new ArgumentNullException("segments2");
            }
            List<DPoint2D> result = new List<DPoint2D>();
            foreach (DSegment2D segment1 in segments1)
            {
                Bounds bounds1 = segment1.Bounds;
                foreach (DSegment2D segment2 in segments2)
                {
                    if (Methods.MinDistance2D(bounds1, segment2.Bounds) > 0.0)
                    {
                        continue;
                    }
                    result.AddRange(Intersect(segment1, segment2));
                }
            }
            return result;
        }

        /// <summary>
        /// The point of the line nearest to point (Value1) and its distance (Value2).
        /// positionOnSegment is the length along the line from P1 to that point.
        /// </summary>
        public static Pair<DPoint2D, double> NearestPoint2D(DLine2D line, DPoint2D point, out double positionOnSegment)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }
            Vector2D displacement = line.Displacement;
            double length = displacement.Length;
            Vector2D offset = point.ToVector2D().Minus(line.P1.ToVector2D());
            positionOnSegment = displacement.Normalized().Dot(offset);
            DPoint2D nearest;
            if (length == 0.0 || positionOnSegment <= 0.0)
            {
                positionOnSegment = 0.0;
                nearest = new DPoint2D(line.P1);
            }
            else if (positionOnSegment >= length)
            {
                positionOnSegment = length;
                nearest = new DPoint2D(line.P2);
            }
            else
            {
                nearest = new DPoint2D(line.Position.Plus(displacement.Times(positionOnSegment / length)));
            }
            return MakePair(nearest, DPoint2D.Distance(nearest, point));
        }

        /// <summary>
        /// The point of the arc nearest to point (Value1) and its distance (Value2).
        /// positionOnSegment is the length along the arc from P1 to that point. A point at the
        /// centre is nearest to P1.
        /// </summary>
        public static Pair<DPoint2D, double> NearestPoint2D(DArc2D arc, DPoint2D point, out double positionOnSegment)
        {
            if (arc == null)
            {
                throw new ArgumentNullException("arc");
            }
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }
            if (arc.Bulge == 0.0)
            {
                return NearestPoint2D(new DLine2D(arc.P1, arc.P2), point, out positionOnSegment);
            }
            DPoint2D centre = arc.Centre;
            double radius = arc.Radius;
            Vector2D fromCentre = point.ToVector2D().Minus(centre.ToVector2D());
            if (centre != point && arc.IsWithinAngle(fromCentre.Direction))
            {
                DPoint2D nearest = new DPoint2D(centre.ToVector2D().Plus(fromCentre.Normalized().Times(radius)));
                positionOnSegment = Math.Min(Methods.DistanceAlongSegment(arc, nearest), Methods.Length2D(arc));
                return MakePair(nearest, Math.Abs(fromCentre.Length - radius));
            }
            double distance1 = DPoint2D.Distance(arc.P1, point);
            double distance2 = DPoint2D.Distance(arc.P2, point);
            if (distance2 < distance1)
            {
                positionOnSegment = Methods.Length2D(arc);
                return MakePair(new DPoint2D(arc.P2), distance2);
            }
            positionOnSegment = 0.0;
            return MakePair(new DPoint2D(arc.P1), distance1);
        }

        /// <summary>
        /// Distance from the point to the nearest point of the line segment.
        /// </summary>
        public static double Distance(DLine2D line, DPoint2D point)
        {
            return Methods.MinDistance2D(line, point);
        }

        private static Pair<DPoint2D, double> MakePair(DPoint2D point, double distance)
        {
            Pair<DPoint2D, double> pair = new Pair<DPoint2D, double>();
            pair.Value1 = point;
            pair.Value2 = distance;
            return pair;
        }

        private static bool IsOnArc(DArc2D arc, DPoint2D centre, DPoint2D point)
        {
            Vector2D fromCentre = point.ToVector2D().Minus(centre.ToVector2D());
            return arc.IsWithinAngle(fromCentre.Direction);
        }

        /// <summary>
        /// Solves |P1 + t(P2 - P1) - centre| = radius and keeps the roots with t in [0, 1],
        /// smallest t first. A touching line gives one point.
        /// </summary>
        private static List<DPoint2D> LineCircleCrossings(DLine2D line, DPoint2D centre, double radius)
        {
            List<DPoint2D> result = new List<DPoint2D>();
            Vector2D d = line.Displacement;
            Vector2D f = line.P1.ToVector2D().Minus(centre.ToVector2D());
            double a = d.Dot(d);
            double b = 2.0 * f.Dot(d);
            double c = f.Dot(f) - radius * radius;
            if (a == 0.0)
            {
                return result;
            }
            double discriminant = b * b - 4.0 * a * c;
            if (discriminant < 0.0)
            {
                return result;
            }
            double t1 = Quadratics.SimpleSolution2(a, b, c);
            double t2 = Quadratics.SimpleSolution1(a, b, c);
            if (t1 >= 0.0 && t1 <= 1.0)
            {
                result.Add(new DPoint2D(line.Position.Plus(d.Times(t1))));
            }
            if (discriminant > 0.0 && t2 >= 0.0 && t2 <= 1.0)
            {
                result.Add(new DPoint2D(line.Position.Plus(d.Times(t2))));
            }
            return result;
        }

        /// <summary>
        /// Crossing points of two whole circles: none when they are apart, one inside the other or
        /// concentric, one when they touch.
        /// </summary>
        private static List<DPoint2D> CircleCrossings(DPoint2D centre1, double radius1, DPoint2D centre2, double radius2)
        {
            List<DPoint2D> result = new List<DPoint2D>();
            Vector2D c1 = centre1.ToVector2D();
            Vector2D between = centre2.ToVector2D().Minus(c1);
            double d = between.Length;
            if (d == 0.0 || d > radius1 + radius2 || d < Math.Abs(radius1 - radius2))
            {
                return result;
            }
            // a is the distance from centre1 to the chord through the crossings, h half the chord.
            double a = (radius1 * radius1 - radius2 * radius2 + d * d) / (2.0 * d);
            double h = Math.Sqrt(Math.Max(0.0, radius1 * radius1 - a * a));
            Vector2D unit = between.Divide(d);
            Vector2D foot = c1.Plus(unit.Times(a));
            if (h == 0.0)
            {
                result.Add(new DPoint2D(foot));
                return result;
            }
            Vector2D across = unit.Rotate90().Times(h);
            result.Add(new DPoint2D(foot.Plus(across)));
            result.Add(new DPoint2D(foot.Minus(across)));
            return result;
        }
    }
}
