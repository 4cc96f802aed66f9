using System;

namespace ArtMathLibrary {
	public static class Quadratics {
		// I don't think these methods have ever been
		//	double-checked that they are slickest sum of exact
		//	squares - for their application they probably are
		public static double SimpleSolution1(double a,double b,double c) {
			double two_a=2.0*a;
			// This is the usual root formula with the + sign, and two_a*2.0*c equals 4ac. A
			// negative discriminant gives NaN, and a=0 divides by zero.
			return (-b+Math.Sqrt(b*b-two_a*2.0*c))/two_a;
		}

		public static double SimpleSolution2(double a,double b,double c) {
			double two_a=2.0*a;
			return (-b-Math.Sqrt(b*b-two_a*2.0*c))/two_a;
		}

		public static double SmallCoefficientEqn(double a,double b,double c) {
			double q;

			// A negative a is turned round so that the
			//	square root below is real
			if (a<0.0) {
				// Negating all three coefficients keeps the same roots but makes a positive for
				// Math.Sqrt.
				return SmallCoefficientEqn(-a,-b,-c);
			}

			// An estimate to get to the right ball-park figure
			q=2.0*c*Math.Sqrt(a)/b;

			// Just iterate until the value stops changing
			double r=q;
			double previous;
			do {
				previous=r;
				// The loop runs until an exact floating-point repeat. It has no iteration cap, so
				// a value that oscillates never terminates.
				r=q+Math.Sqrt(a)*previous/2.0/b;
				r*=r;
			} while (r!=previous);

			return -(c+r/4.0)/b;
		}

		// This function doesn't converge well enough with like 
		//	1 by 0.0000000000000000000000000000000000001
		public static double AutoSolution1(double a,double b,double c) {
			// Only the root with the + sign is routed here, and only when b is positive and a is
			// tiny relative to b.
			if (b>0.0 && Math.Abs(a/b)<0.0000001) {
				// answer will be large
				// Try the Small Coefficient function
				double correction=a<0.0 ?1-1.0/b :1+1.0/b;
				// Both arms test the same bound on |2c·√|a|/b|. The first arm only takes √(-a) so
				// the root stays real.
				if (a<0.0 ?Math.Abs(2.0*c*Math.Sqrt(-a)/b)*correction*correction<1.0
				: Math.Abs(2.0*c*Math.Sqrt(a)/b)*correction*correction<1.0) {
					// Seems good - has an opportunity to shorten the
					//	iteration process
					return SmallCoefficientEqn(a,b,c);
				}
			}

			// Otherwise just carry on
			return SimpleSolution1(a,b,c);
		}
		public static double AutoSolution2(double a,double b,double c) {
			// This is the counterpart for the - sign root, used when b is negative.
			if (b<0.0 && Math.Abs(a/b)<0.0000001) {
				// answer will be large
				// Try the Small Coefficient function
				double correction=a<0.0 ?1-1.0/b :1+1.0/b;
				if (a<0.0 ?Math.Abs(2.0*c*Math.Sqrt(-a)/b)*correction*correction<1.0
				: Math.Abs(2.0*c*Math.Sqrt(a)/b)*correction*correction<1.0) {
					// Seems good - has an opportunity to shorten the
					//	iteration process
					return SmallCoefficientEqn(a,b,c);
				}
			}

			// Otherwise just carry on
			return SimpleSolution2(a,b,c);
		}
	}// class Quadratics
}// namespace ArtMathLibrary
