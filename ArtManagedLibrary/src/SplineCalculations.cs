using System.Collections.Generic;
using ArtGeometry;
namespace ArtManagedLibrary
{
    /// <summary>
    /// Converts a NURBS curve into a chain of straight lines whose deviation from the curve stays
    /// within a given tolerance.
    /// </summary>
    internal static class SplineCalculations
    {
        /// <summary>
        /// Expects at least one knot and one control point. Weights may be empty, which means a
        /// non-rational curve, or else must hold one weight per control point. The result always
        /// starts at the first control point and ends at the last one.
        /// </summary>
        public static List<DSegment2D> CalculatePath(int degree, List<double> knotValues, List<Vector2D> controlPoints,
            List<double> weights, double tolerance)
        {
            double firstKnot = knotValues[0];
            double lastKnot = knotValues[knotValues.Count - 1];
            double knotLength = lastKnot - firstKnot;
            //this kind of spline is really a line if the knot is 0 (which probably wouldn't happen)
            if (knotLength == 0)
            {
                // When every knot has the same value there is no parameter range to sample, so the
                // curve collapses to a single chord between its end control points.
                return new List<DSegment2D> { new DLine2D(new DPoint2D(controlPoints[0]),
                    new DPoint2D(controlPoints[controlPoints.Count - 1])) };
            }
            else
            {
                //normalize knot vector
                List<double> normKnot = new List<double>();
                // The ends are set to exactly 0 and 1 rather than computed, so the equality tests
                // below see exact end values with no rounding error.
                normKnot.Add(0);
                for (int i = 1; i < knotValues.Count - 1; i++)
                {
                    // Maps every knot into [0,1]. For example, knots 2,2,5,8,8 become 0,0,0.5,1,1.
                    normKnot.Add((knotValues[i] - firstKnot) / knotLength);
                }
                normKnot.Add(1);
                knotValues = normKnot;

                //calculate length of control polygon
                double controlLength = 0;
                for (int i = 0; i < controlPoints.Count - 1; i++)
                {
                    // The length of the control polygon is an upper bound on the curve length. It
                    // turns a parameter gap into a rough distance for the tolerance test.
                    controlLength += controlPoints[i + 1].Minus(controlPoints[i]).Length;
                }

                //start path
                List<double> splinePoints = new List<double>();
                List<DPoint2D> localPoints = new List<DPoint2D>();
                localPoints.Add(new DPoint2D(controlPoints[0]));
                splinePoints.Add(0);
                // Seeds the sample list with the curve point at each interior knot, in knot order.
                // Knots equal to 0 are skipped and the loop stops at the first knot equal to 1, so
                // clamped end knots are not added twice.
                for (int i = 0; i < knotValues.Count; i++)
                {
                    if (knotValues[i] != 0 && knotValues[i] != 1)
                    {
                        localPoints.Add(new DPoint2D(NurbsValue(degree, knotValues[i], knotValues, controlPoints, weights)));
                        splinePoints.Add(knotValues[i]);
                    }
                    else if (knotValues[i] == 1)
                    {
                        break;
                    }
                }
                // The end points are taken from the control points instead of being evaluated.
                // This assumes a clamped curve, and it avoids the degree-0 basis test, which
                // returns 0 at the parameter value 1.
                localPoints.Add(new DPoint2D(controlPoints[controlPoints.Count - 1]));
                splinePoints.Add(knotValues[knotValues.Count - 1]);
                DPoint2D currentPoint;
                // The lists work as a stack from the back. A finished tail parameter is popped,
                // but its point stays in localPoints. The loop ends when only parameter 0 is left,
                // and by then localPoints holds every accepted point in order.
                while (splinePoints.Count > 1)
                {
                    //if the last two progress variables are too close in value
                    //(this is a fraction of the total possible progress variable (1))
                    //remove the last progress variable and point
                    if ((splinePoints[splinePoints.Count - 1] - splinePoints[splinePoints.Count - 2]) /
                        knotValues[knotValues.Count - 1] * controlLength < tolerance)
                    {
                        splinePoints.RemoveAt(splinePoints.Count - 1);
                    }
                    //eval nurbs at average between the last two progress variables
                    else
                    {
                        double middleSplinePoint = (splinePoints[splinePoints.Count - 1] +
                            splinePoints[splinePoints.Count - 2]) / 2;
                        currentPoint = new DPoint2D(NurbsValue(degree, middleSplinePoint, knotValues,
                            controlPoints, weights));
                        // The midpoint is inserted between the two tail points. Its index is
                        // always splinePoints.Count - 1 because localPoints and the active part of
                        // splinePoints stay aligned index by index.
                        localPoints.Insert(splinePoints.Count - 1, currentPoint);
                        // Measures how far the midpoint lies off the chord between its neighbours.
                        // This chord deviation is what decides whether the chord is close enough
                        // to the curve.
                        double spaceBetweenPoints = Methods.MinDistance2D(new DLine2D(localPoints[splinePoints.Count - 2],
                            localPoints[splinePoints.Count]), currentPoint);
                        //if those last two points are too close together, remove the last point and progress variable
                        if (spaceBetweenPoints < tolerance)
                        {
                            splinePoints.RemoveAt(splinePoints.Count - 1);
                        //otherwise add this new progress variable to the list and continue the loop
                        }
                        else
                        {
                            // The new parameter goes in before the tail, so the next pass
                            // subdivides the left half first.
                            splinePoints.Insert(splinePoints.Count - 1, middleSplinePoint);
                        }
                    }
                }
                //finish path
                List<DSegment2D> path = new List<DSegment2D>();
                for (int i = 0; i < localPoints.Count - 1; i++)
                {
                    path.Add(new DLine2D(localPoints[i], localPoints[i + 1]));
                }
                return path;
            }
        }
        //calculates the nurbs value for the spline given a progress variable value
        public static Vector2D NurbsValue(int degree, double progressVariable, IList<double> knotVector, IList<Vector2D> controlPoints,
            IList<double> weights)
        {
            if (weights.Count > 0) //this is a rational nurbs spline
            {
                double denominator = 0;
                for (int i = 0; i < controlPoints.Count; i++)
                {
                    denominator += weights[i] * BasisFunction(degree, i, progressVariable, knotVector);
                }

                Vector2D numerator = new Vector2D();  //there is no default Vector2D constructor
                for (int i = 0; i < controlPoints.Count; i++)
                {
                    Vector2D controlPoint = controlPoints[i];
					numerator = numerator.Plus(controlPoint.Times(weights[i] *
                        BasisFunction(degree, i, progressVariable, knotVector)));
                }
                if (denominator != 0)
                {
                    return numerator.Divide(denominator);
                }
                return numerator;
            }
            else  //non-rational
            {
                Vector2D returnVector = new Vector2D();  //there is no default Vector2D consructor
                for (int i = 0; i < controlPoints.Count; i++)
                {
					returnVector = returnVector.Plus(controlPoints[i].Times(
                        BasisFunction(degree, i, progressVariable, knotVector)));
                }
                return returnVector;
            }
        }
        //sums of  the products of basis function values for each control point and the coordinates for those control points
        //to calculate the point location of a spline at a given progress variable along the spline ([0,1])

        public static double BasisFunction(int degree, int controlPointIndex, double progressVariable,
            IList<double> knotVector)
        {
            if (degree == 0)
            {
                // The interval is half-open, so at the parameter value 1 every degree-0 basis
                // returns 0.
                return progressVariable >= knotVector[controlPointIndex] && progressVariable < knotVector[controlPointIndex + 1]
                    ? 1 : 0;
            }
            else
            {
                double leftValue = BasisFunction(degree - 1, controlPointIndex, progressVariable, knotVector);
                double rightValue = BasisFunction(degree - 1, controlPointIndex + 1, progressVariable, knotVector);

                // Terms whose lower-degree basis is 0 are skipped, so a zero-length knot span adds
                // nothing. The helpers also return 0 when the two knots are equal, so no division
                // by zero happens.
                return (leftValue == 0 ? 0 : RisingLinearFunction(degree, controlPointIndex, progressVariable, knotVector) *
                    leftValue) + (rightValue == 0 ? 0 : FallingLinearFunction(degree, controlPointIndex + 1,
                    progressVariable, knotVector) * rightValue);
            }
        }
        private static double RisingLinearFunction(int degree, int controlPointIndex, double progressVariable,
            IList<double> knotVector)
        {
            double knot1 = knotVector[controlPointIndex];
            double knot2 = knotVector[controlPointIndex + degree];
            if (knot1 == knot2)
            {
                return 0;
            }
            return (progressVariable - knot1) / (knot2 - knot1);
        }
        private static double FallingLinearFunction(int degree, int controlPointIndex, double progressVariable,
            IList<double> knotVector)
        {
            double knot1 = knotVector[controlPointIndex];
            // Falling takes index i+1 and reads knots i+1 and i+1+degree, which gives the
            // (u[i+p+1] − t) / (u[i+p+1] − u[i+1]) term.
            double knot2 = knotVector[controlPointIndex + degree];
            if (knot1 == knot2)
            {
                return 0;
            }
            return (knot2 - progressVariable) / (knot2 - knot1);
        }
    }
}
