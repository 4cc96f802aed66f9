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
