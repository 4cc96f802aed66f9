/*
 * Fits circles to point sets. CircleApproximation starts from the mean point and mean distance,
 * then repeatedly moves the centre toward the point furthest off the circle and re-averages the
 * radius. It stops when every point is within tolerance, or returns null when the fit stalls or is
 * rejected. MinBoundingCircle2D without a limit forwards positive infinity as its third argument.
 */
using System;
using System.Collections.Generic;

using ArtGeometry;
using ArtMathLibrary;

namespace ArtGeometry.Optimizations
{
    public static partial class Enclosures
    {
        [Flags]
        public enum MinBoundsOptimization
        {
            /// <summary>
            /// Marked as flags, so values can be combined; None is 0.
            /// </summary>
            None = 0,
            NearCircle = 1,
        }

        public static DCircle2D MinBoundingCircle2D(IList<Vector2D> points, MinBoundsOptimization flags)
        {
            return MinBoundingCircle2D(points, flags, double.PositiveInfinity);
        }

        public static DCircle2D CircleApproximation(IList<Vector2D> points, double tolerance)
        {
            // Fewer than three points, an average radius of 0 (all points in one spot) or a point
            // exactly at the centre make the fit fail with null.
            if (points.Count <= 2)
            {
                return null;
            }
            
            List<double> xs = new List<double>();
            List<double> ys = new List<double>();
            foreach (var p in points)
            {
                xs.Add(p.X);
                ys.Add(p.Y);
            }

            Vector2D initCenter = new Vector2D(AccumulativeAccuracy.Average(xs), AccumulativeAccuracy.Average(ys));
            List<double> rs = new List<double>();
            foreach (var i in points)
            {
                rs.Add(i.Minus(initCenter).Length);
            }

            double initRadius = AccumulativeAccuracy.Average(rs);
            if (initRadius == 0)
            {
                return null;
            }
            double maxRadius = double.PositiveInfinity;

            Vector2D center = initCenter;
            double radius = initRadius;
            while (true)
            {
                List<Vector2D> negs = new List<Vector2D>();
                double worstTolerance = 0;
                foreach (var i in points)
                {
                    Vector2D neg = i.Minus(center);
                    if (neg.Length == 0)
                    {
                        return null;
                    }
                    // neg is the radial gap from the circle to the point: outward along p - c when
                    // the point is outside, inward when inside. With centre at the origin and
                    // radius 2, point (3, 0) gives (1, 0).
                    neg = neg.Times(1 - radius / neg.Length);
                    if (neg.Length > worstTolerance)
                    {
                        worstTolerance = neg.Length;
                    }
                    negs.Add(neg);
                }

                Vector2D maxTangent = negs[0];
                foreach (var i in negs)
                {
                    if (i.Length > maxTangent.Length)
                    {
                        maxTangent = i;
                    }
                }
                // maxTangent is the largest gap; when it is zero every point lies on the circle.
                if (maxTangent.X == 0 && maxTangent.Y == 0)
                {
                    break;
                }

                double circleError = 0;
                foreach (var i in negs)
                {
                    // circleError is the largest gap of any point in the direction opposite
                    // maxTangent, i.e. how far that side would be pushed off if the centre moved
                    // toward the worst point.
                    double err = - i.Dot(maxTangent) / maxTangent.Length;
                    if (err > circleError)
                    {
                        circleError = err;
                    }
                }

                if (circleError > tolerance)
                {
                    return null;
                }

                // maxRadius holds the previous largest gap; if it did not shrink, the fit is not
                // converging and is abandoned.
                if (maxRadius <= maxTangent.Length)
                {
                    return null;
                }

                maxRadius = maxTangent.Length;
                // While the largest gap minus the opposing error is at least tolerance, the centre
                // moves along maxTangent by that difference and the radius is re-averaged.
                // Otherwise the loop ends, and succeeds only if every gap is within tolerance.
                if (!(maxTangent.Length - circleError < tolerance))
                {
                    // not tangent
                    Vector2D normal = maxTangent.Times(1 - circleError / maxTangent.Length);
                    center = center.Plus(normal);
                    rs = new List<double>();
                    foreach (var i in points)
                    {
                        rs.Add(i.Minus(center).Length);
                    }
                    radius = AccumulativeAccuracy.Average(rs);
                }
                else
                {
                    if (worstTolerance <= tolerance)
                    {
                        break;
                    }
                    else
                    {
                        return null;
                    }
                }
            }

            return new DCircle2D(center.X, center.Y, radius);
        }

    }
}
