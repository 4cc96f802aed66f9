using System;
using System.Collections.Generic;

using ArtGeometry;

namespace ArtGeometry.Optimizations
{
    public static partial class Enclosures
    {
        /// <summary>
        /// The smallest circle that holds every point, or null for no points or when its radius
        /// would exceed maxRadius. NearCircle takes the points in a shuffled order: points in
        /// order round a circle are the slow case of this incremental search.
        /// </summary>
        public static DCircle2D MinBoundingCircle2D(IList<Vector2D> points, MinBoundsOptimization flags, double maxRadius)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }
            if (points.Count == 0)
            {
                return null;
            }
            List<Vector2D> list = new List<Vector2D>(points);
            if ((flags & MinBoundsOptimization.NearCircle) != 0)
            {
                Random random = new Random(0);
                for (int i = list.Count - 1; i > 0; i--)
                {
                    int j = random.Next(i + 1);
                    Vector2D swap = list[i];
                    list[i] = list[j];
                    list[j] = swap;
                }
            }

            Vector2D centre = list[0];
            double radius = 0;
            for (int i = 1; i < list.Count; i++)
            {
                if (IsInside(centre, radius, list[i]))
                {
                    continue;
                }
                // list[i] lies on the circle of the points so far.
                centre = list[i];
                radius = 0;
                for (int j = 0; j < i; j++)
                {
                    if (IsInside(centre, radius, list[j]))
                    {
                        continue;
                    }
                    // list[i] and list[j] both lie on it.
                    centre = list[i].Plus(list[j]).Divide(2);
                    radius = list[i].Minus(centre).Length;
                    for (int k = 0; k < j; k++)
                    {
                        if (!IsInside(centre, radius, list[k]))
                        {
                            Circumcircle(list[i], list[j], list[k], out centre, out radius);
                        }
                    }
                }
                if (radius > maxRadius)
                {
                    return null;
                }
            }
            return new DCircle2D(centre.X, centre.Y, radius);
        }

        private static bool IsInside(Vector2D centre, double radius, Vector2D point)
        {
            // A relative allowance keeps points on the circle from counting as outside through
            // rounding.
            return point.Minus(centre).Length <= radius + 1e-12 * (1 + radius);
        }

        private static void Circumcircle(Vector2D a, Vector2D b, Vector2D c, out Vector2D centre, out double radius)
        {
            Vector2D ab = b.Minus(a);
            Vector2D ac = c.Minus(a);
            double det = 2 * (ab.X * ac.Y - ab.Y * ac.X);
            if (det == 0)
            {
                // Points in a row: the circle on the two farthest apart.
                Vector2D p = a, q = b;
                if (ac.Length > ab.Length)
                {
                    q = c;
                }
                if (c.Minus(b).Length > q.Minus(p).Length)
                {
                    p = b;
                    q = c;
                }
                centre = p.Plus(q).Divide(2);
                radius = p.Minus(centre).Length;
                return;
            }
            double ab2 = ab.Dot(ab);
            double ac2 = ac.Dot(ac);
            Vector2D offset = new Vector2D((ac.Y * ab2 - ab.Y * ac2) / det, (ab.X * ac2 - ac.X * ab2) / det);
            centre = a.Plus(offset);
            radius = offset.Length;
        }
    }
}
