using System;
using System.Collections.Generic;

namespace ArtMathLibrary {
	public struct CyclicRange {

		// This routine was developed to work in El.cs and
		//	Gd.cs in their psColorAdjust.cs editors. It's
		//	for finding the range between any two colours
		//	on the range of an HSL hue.
		public IList<CyclicRange> Intersect(CyclicRange other) {
			List<CyclicRange> returnValue=new List<CyclicRange>();
			// An empty range on either side intersects to an empty list, never to a single empty
			// range.
			if (isEmpty || other.isEmpty) {
				return returnValue;
			}

			// A range with maximum<minimum wraps past the top of the circle, so (300, 60) covers
			// 300 up to the wrap point and 0 up to 60.
			if (crossesInfinity) {
				if (other.crossesInfinity) {
					// When both ranges wrap, both contain the wrap point, so the overlap includes a
					// wrapped range from the larger minimum to the smaller maximum, plus any
					// piece where one range's minimum lies below the other's maximum.
					returnValue.Add(new CyclicRange(Math.Max(
						minimum,other.minimum),
						Math.Min(maximum,other.maximum)));
					if (minimum<other.maximum) {
						returnValue.Add(new CyclicRange(minimum,other.maximum));
					}
					if (other.minimum<maximum) {
						returnValue.Add(new CyclicRange(other.minimum,maximum));
					}
				} else {
					// There are at most two ranges
					// Go round anticlockwise
					double value=Math.Max(minimum,other.minimum);
					// The parts before and after the wrap point are tested separately. For (300,
					// 60) against (20, 330) this gives (300, 330) and (20, 60).
					if (value<other.maximum) {
						returnValue.Add(new CyclicRange(value,
							other.maximum));
					}
					// Then go clockwise
					value=Math.Min(maximum,other.maximum);
					if (value>other.minimum) {
						returnValue.Add(new CyclicRange(other.minimum,
							value));
					}
				}
			} else {
				// This mirrors the branch above with the roles swapped, so the non-wrapping range
				// supplies the limits.
				if (other.crossesInfinity) {
					// Still two ranges in general, but
					// not guaranteed
					// Do it the other way round
					double value=Math.Max(minimum,other.minimum);
					if (value<maximum) {
						returnValue.Add(new CyclicRange(value,
							maximum));
					}
					value=Math.Min(maximum,other.maximum);
					if (value>minimum) {
						returnValue.Add(new CyclicRange(minimum,
							value));
					}
				} else {
					// One case remaining: i.e. neither range
					//	crosses infinity
					// Easy life!
					double value=Math.Max(minimum,other.minimum);
					double maxi=Math.Min(maximum,other.maximum);
					// Ranges that only touch at one point produce nothing, because the test is
					// strict.
					if (value<maxi) {
						returnValue.Add(new CyclicRange(value,maxi));
					}
				}
			}
			return returnValue;
		}
		public IList<CyclicRange> Intersect(IList<CyclicRange> others) {
			List<CyclicRange> returnValue=new List<CyclicRange>();
			foreach (CyclicRange other in others) {
				// The results for each range are concatenated without merging, so overlapping or
				// adjacent pieces can appear twice.
				returnValue.AddRange(Intersect(other));
			}
			return returnValue;
		}

		#region Operators
		public override string ToString() {
			if (isEmpty) {
				return "Empty";
			}
			return String.Format("({0:F2}, {1:F2})",
				minimum,maximum);
		}

		#endregion Operators

		#region Properties
		public double Minimum {
			get {return minimum;}
			set {minimum=value;}
		}
		double minimum;

		public double Maximum {
			get {return maximum;}
			set {maximum=value;}
		}
		double maximum;

		public bool CrossesInfinity {
			get {return crossesInfinity;}
			set {crossesInfinity=value;}
		}
		bool crossesInfinity;

		public bool IsEmpty {
			get {return isEmpty;}
			set {isEmpty=value;}
		}
		bool isEmpty;
		#endregion Properties

		#region Constructors
		public CyclicRange(double minimum,double maximum) {
			this.minimum=minimum;
			this.maximum=maximum;
			// Whether a range wraps is fixed here. Setting Minimum or Maximum later does not
			// update CrossesInfinity.
			this.crossesInfinity=maximum<minimum;
			this.isEmpty=false;
		}
		public static CyclicRange Empty {
			get {
				// The other fields stay at zero, so only IsEmpty marks this value.
				return new CyclicRange {isEmpty=true};
			}
		}
		#endregion Constructors
	}// class CyclicRange
}// namespace ArtMathLibrary
