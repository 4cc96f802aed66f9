using System;
using System.Collections.Generic;

namespace ArtGeometry
{
    public partial class DLine2D
    {
        public DLine2D(Vector2D point1, Vector2D point2)
            : this(new DPoint2D(point1), new DPoint2D(point2))
        {
        }

        /// <summary>
        /// Returns true if the passed point is to the right of the line when aligned from P1 to P2.
        /// </summary>
        public bool IsRightOfLine(DPoint2D point)
        {
            return !IsLeftOfOrOnLine(point);
        }

        /// <summary>
        /// Same as IsRightOfLine but includes the points on the line.
        /// </summary>
        public bool IsRightOfOrOnLine(DPoint2D point)
        {
            return !IsLeftOfLine(point);
        }
    }

    public partial class DLine3D
    {
        public DLine3D(Vector3D point1, Vector3D point2)
            : this(new DPoint3D(point1), new DPoint3D(point2))
        {
        }

        /// <summary>
        /// The 2D line lifted to height z1 at its first point and z2 at its second.
        /// </summary>
        public DLine3D(DLine2D line, double z1, double z2)
            : this(line.P1.X, line.P1.Y, z1, line.P2.X, line.P2.Y, z2)
        {
        }
    }

    public partial class Bounds
    {
        /// <summary>
        /// Bounds holding nothing: combined with any bounds or point, they give those.
        /// </summary>
        public static Bounds NoBounds
        {
            get
            {
                return new Bounds(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity,
                    double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
            }
        }

        /// <summary>
        /// These bounds grown to take in the point.
        /// </summary>
        public Bounds Combine(DPoint3D point)
        {
            return new Bounds(Math.Min(XMin, point.X), Math.Min(YMin, point.Y), Math.Min(ZMin, point.Z),
                Math.Max(XMax, point.X), Math.Max(YMax, point.Y), Math.Max(ZMax, point.Z));
        }

        /// <summary>The middle of the box (2D).</summary>
        public DPoint2D Center
        {
            get { return new DPoint2D((XMin + XMax) / 2, (YMin + YMax) / 2); }
        }

        /// <summary>The box grown to take in the point.</summary>
        public Bounds Combine(DPoint2D point)
        {
            return new Bounds(Math.Min(XMin, point.X), Math.Min(YMin, point.Y), ZMin,
                Math.Max(XMax, point.X), Math.Max(YMax, point.Y), ZMax);
        }

        /// <summary>The overlap of two boxes; an empty box (no area) when they do not meet.</summary>
        public Bounds GetIntersection(Bounds other)
        {
            double xmin = Math.Max(XMin, other.XMin), xmax = Math.Min(XMax, other.XMax);
            double ymin = Math.Max(YMin, other.YMin), ymax = Math.Min(YMax, other.YMax);
            if (xmin > xmax || ymin > ymax)
            {
                return new Bounds(xmin, ymin, 0, xmin, ymin, 0);
            }
            return new Bounds(xmin, ymin, Math.Max(ZMin, other.ZMin), xmax, ymax, Math.Min(ZMax, other.ZMax));
        }
    }

    public partial class DCircle2D
    {
        /// <summary>
        /// The circle the closed outline follows, or null when it is no circle: every segment end
        /// and every segment middle must lie within tolerance of the circle fitted through them.
        /// </summary>
        public static DCircle2D CircleApproximation(IList<DSegment2D> segments, double tolerance)
        {
            if (segments == null || segments.Count == 0)
                return null;
            List<DPoint2D> points = new List<DPoint2D>();
            foreach (DSegment2D segment in segments)
            {
                points.Add(segment.P1);
                points.Add(Methods.GetPoint2D(segment, Methods.Length2D(segment) / 2));
            }
            if (points.Count < 4 || !segments[segments.Count - 1].P2.IsWithinDistance(segments[0].P1, tolerance))
                return null;
            // Least-squares fit of x^2 + y^2 + D x + E y + F = 0, about the points' mean.
            double mx = 0, my = 0;
            foreach (DPoint2D p in points)
            {
                mx += p.X;
                my += p.Y;
            }
            mx /= points.Count;
            my /= points.Count;
            double suu = 0, svv = 0, suv = 0, suuu = 0, svvv = 0, suvv = 0, svuu = 0;
            foreach (DPoint2D p in points)
            {
                double u = p.X - mx, v = p.Y - my;
                suu += u * u; svv += v * v; suv += u * v;
                suuu += u * u * u; svvv += v * v * v; suvv += u * v * v; svuu += v * u * u;
            }
            double det = suu * svv - suv * suv;
            if (Math.Abs(det) < 1e-12)
                return null;
            double bu = (suuu + suvv) / 2, bv = (svvv + svuu) / 2;
            double uc = (bu * svv - bv * suv) / det;
            double vc = (bv * suu - bu * suv) / det;
            double radius = Math.Sqrt(uc * uc + vc * vc + (suu + svv) / points.Count);
            DPoint2D centre = new DPoint2D(uc + mx, vc + my);
            foreach (DPoint2D p in points)
            {
                if (Math.Abs(DPoint2D.Distance(p, centre) - radius) > tolerance)
                    return null;
            }
            return new DCircle2D(centre, radius);
        }
    }

    public partial class Pair<T1, T2>
    {
        public Pair(T1 value1, T2 value2)
        {
            Value1 = value1;
            Value2 = value2;
        }
    }

    public static partial class Methods
    {
        /// <summary>Straight-line length of a segment between its 3D end points.</summary>
        public static double Length3D(DSegment2D segment)
        {
            return segment.P23D.ToVector3D().Minus(segment.P13D.ToVector3D()).Length;
        }

        /// <summary>A path as straight lines: arcs are split within the error and angle given.</summary>
        public static IList<DLine2D> ToLines(IEnumerable<DSegment2D> path, double maxError, double maxAngleRadians)
        {
            List<DLine2D> lines = new List<DLine2D>();
            foreach (DSegment2D segment in path)
            {
                DArc2D arc = segment as DArc2D;
                if (arc != null)
                {
                    lines.AddRange(ToLines(arc, maxError, maxAngleRadians));
                }
                else
                {
                    lines.Add(new DLine2D(segment.P1, segment.P2));
                }
            }
            return lines;
        }

        /// <summary>
        /// The part of the segment up to the given length along it (see GetUntil).
        /// </summary>
        public static DSegment2D GetUntil2D(this DSegment2D segment, double lengthAlongSegment)
        {
            return GetUntil(segment, lengthAlongSegment);
        }

        /// <summary>
        /// The part of the segment after the given length along it (see GetRemainderAfter).
        /// </summary>
        public static DSegment2D GetRemainderAfter2D(this DSegment2D segment, double lengthAlongSegment)
        {
            return GetRemainderAfter(segment, lengthAlongSegment);
        }

        /// <summary>
        /// The segments up to the given length along them (see GetUntil).
        /// </summary>
        public static IList<DSegment2D> GetUntil2D(IEnumerable<DSegment2D> segments, double distance)
        {
            return GetUntil(segments, distance);
        }

        /// <summary>
        /// Walks length along the path from startPosition on segment startIndex (backwards for a
        /// negative length) and returns the point reached. A closed path wraps round; an open one
        /// stops at its ends.
        /// </summary>
        public static DPoint2D GetNextPoint(IList<DSegment2D> segments, bool closed, int startIndex, double startPosition,
            double length, out int endIndex, out double endPosition)
        {
            int index = startIndex;
            double position = startPosition;
            double remaining = length;
            double total = Length2D(segments);
            if (closed && total > 0 && Math.Abs(remaining) > total)
                remaining = remaining % total;
            if (remaining >= 0)
            {
                while (position + remaining > Length2D(segments[index]))
                {
                    double segmentLength = Length2D(segments[index]);
                    if (index == segments.Count - 1 && !closed)
                    {
                        remaining = 0;
                        position = segmentLength;
                        break;
                    }
                    remaining -= segmentLength - position;
                    index = (index + 1) % segments.Count;
                    position = 0;
                }
                position += remaining;
            }
            else
            {
                remaining = -remaining;
                while (remaining > position)
                {
                    if (index == 0 && !closed)
                    {
                        remaining = 0;
                        position = 0;
                        break;
                    }
                    remaining -= position;
                    index = (index - 1 + segments.Count) % segments.Count;
                    position = Length2D(segments[index]);
                }
                position -= remaining;
            }
            endIndex = index;
            endPosition = position;
            return GetPoint2D(segments[index], position);
        }

        /// <summary>
        /// Whether the point lies inside the closed outline through the points, seen from above.
        /// </summary>
        public static bool IsWithin2D(IList<Vector3D> closedArea, Vector3D vector)
        {
            List<Vector2D> area = new List<Vector2D>(closedArea.Count);
            foreach (Vector3D point in closedArea)
                area.Add(point.ToVector2D());
            return IsWithin2D(area, vector.ToVector2D());
        }

        /// <summary>
        /// The distance, seen from above, from the point to the closed outline through the points.
        /// </summary>
        public static double MinDistance2D(IList<Vector3D> closedArea, Vector3D vector)
        {
            double min = double.PositiveInfinity;
            DPoint2D point = new DPoint2D(vector.ToVector2D());
            for (int i = 0; i < closedArea.Count; i++)
            {
                Vector3D next = closedArea[(i + 1) % closedArea.Count];
                DLine2D edge = new DLine2D(closedArea[i].ToVector2D(), next.ToVector2D());
                min = Math.Min(min, MinDistance2D(edge, point));
            }
            return min;
        }

        /// <summary>
        /// As MinDistance3D for a 3D line; a plain 2D line lies at height 0.
        /// </summary>
        public static double MinDistance3D(DLine2D line, DPoint3D point)
        {
            DLine3D line3D = line as DLine3D;
            if (line3D == null)
                line3D = new DLine3D(line, 0, 0);
            return MinDistance3D(line3D, point);
        }
    }
}
