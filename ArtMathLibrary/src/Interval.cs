using System.Text;

namespace ArtMathLibrary {
	// Useful for this case because Real Numbers and Intervals
	//	are growing closely together in my Mathematics

	// This struct is like Spans of Times
	public struct Interval {

		/// <summary>
		/// This is the default value: 0..0 with both ends exclusive, which IsEmpty reports as
		/// empty.
		/// </summary>
		public static Interval EmptyInterval;

		public Interval(double lowerBound,bool lowerBoundInclusive,
			double upperBound,bool upperBoundInclusive) {
			this.lowerBound=lowerBound;
			this.lowerBoundInclusive=lowerBoundInclusive;
			this.upperBound=upperBound;
			this.upperBoundInclusive=upperBoundInclusive;
		}

		// Assumes closed interval at both ends
		public Interval(double lowerBound,double upperBound)
			: this(lowerBound,true,upperBound,true) {
		}

		#region Properties
		public bool LowerBoundInclusive {
			get {
				return lowerBoundInclusive;
			}
			set {
				lowerBoundInclusive=value;
			}
		}
		bool lowerBoundInclusive;

		public bool UpperBoundInclusive {
			get {
				return upperBoundInclusive;
			}
			set {
				upperBoundInclusive=value;
			}
		}
		bool upperBoundInclusive;

		public double LowerBound {
			get {
				return lowerBound;
			}
			set {
				lowerBound=value;
			}
		}
		double lowerBound;

		public double UpperBound {
			get {
				return upperBound;
			}
			set {
				upperBound=value;
			}
		}
		double upperBound;
		#endregion Properties

		public bool IsEmpty() {
			// Only a zero-width interval with at least one open end counts as empty. Bounds that
			// are reversed are not detected here.
			return upperBound==lowerBound &&
				!(upperBoundInclusive && lowerBoundInclusive);
		}

		// This is what this struct is all about - Intersection:
		//	the remains after colour matching,
		//	the remains after matching pawns,
		//	the remains after considering Clash of Time and Place
		//	the remains after determining the subset of one
		//		interval that lies inside another (Venn Diagrammes)

		public static Interval operator &(Interval i1,Interval i2) {
			Interval returned;

			if (i1.IsEmpty() || i2.IsEmpty()) {
				return EmptyInterval;
			}

			// Lower Bound Evaluation
			if (i2.lowerBound>i1.lowerBound) {
				returned=new Interval();
				returned.lowerBound=i2.lowerBound;
				returned.lowerBoundInclusive=
					i2.lowerBoundInclusive;
			} else if (i2.lowerBound==i1.lowerBound) {
				returned=new Interval();
				returned.lowerBound=i2.lowerBound;
				returned.lowerBoundInclusive=
					i2.lowerBoundInclusive && i1.lowerBoundInclusive;
			} else {
				returned=new Interval();
				returned.lowerBound=i1.lowerBound;
				returned.lowerBoundInclusive=
					i1.lowerBoundInclusive;
			}

			// Upper Bound Evaluation
			if (i2.upperBound<i1.upperBound) {
				returned.upperBound=i2.upperBound;
				returned.upperBoundInclusive=
					i2.upperBoundInclusive;
			} else if (i2.upperBound==i1.upperBound) {
				returned.upperBound=i2.upperBound;
				returned.upperBoundInclusive=
					i2.upperBoundInclusive && i1.upperBoundInclusive;
			} else {
				returned.upperBound=i1.upperBound;
				returned.upperBoundInclusive=
					i1.upperBoundInclusive;
			}

			// Check interval is non-null

			// Possible Zero cases
			// upperBound<lowerBound: strictly or non-$equality
			// > yields }; a null interval that only
			//	extends over the value of lowerBound
			if (returned.upperBound<returned.lowerBound ||
				returned.upperBound==returned.lowerBound &&
				(!returned.upperBoundInclusive ||
				!returned.lowerBoundInclusive)) {
				// Remember that this catches null, too
				return EmptyInterval;
			} else {
				return returned;
			}
		}

		// equality
		public static bool operator ==(Interval i1,Interval i2) {
			// All empty intervals compare equal, whatever their bounds.
			if (i1.IsEmpty()) {
				return i2.IsEmpty();
				// true: since i1==i2
				// false: i2 can't be null and be equal to a non-null
				//	interval
			}
			if (i2.IsEmpty()) {
				// inequality since i1!=null because of previous
				return false;
			}

			// Two infinite ends match regardless of their inclusive flags, since an infinite bound
			// is shown as open anyway.
			if (double.IsPositiveInfinity(i1.upperBound)) {

				if (!double.IsPositiveInfinity(i2.upperBound)) {
					return false;
					// + infinity can't be equivalent to a finite number
				}

				// Both sides are
				//	+ infinity
				// Then need to check lower bounds too
				return (double.IsNegativeInfinity(i1.lowerBound) &&
					double.IsNegativeInfinity(i2.lowerBound)) ||
					i1.lowerBound==i2.lowerBound &&
					i1.lowerBoundInclusive==i2.lowerBoundInclusive;
			} else { // i1 is non-positively- infinite; i.e. is real
				if (double.IsPositiveInfinity(i2.upperBound)) {
					return false; // as above
				}

				// i1 is real and i2 is real as we've just established
				if (double.IsNegativeInfinity(i1.lowerBound)) {
					if (!double.IsNegativeInfinity(i2.lowerBound)) {
						return false;
					}

					// Both sides are negative infinity
					// Also need to check upper bounds too
					return (double.IsPositiveInfinity(i1.upperBound) &&
						double.IsPositiveInfinity(i2.upperBound)) ||
						i1.upperBound==i2.upperBound &&
						i1.upperBoundInclusive==i2.upperBoundInclusive;
				} else {
					if (double.IsNegativeInfinity(i2.lowerBound)) {
						// Finite i1, infinite i2
						return false;
					}

					// i1 and i2 are intervals with a set of numbers
					// Only tighter bounds closure concepts can be equal
					return i1.upperBoundInclusive==i2.upperBoundInclusive &&
						i1.lowerBoundInclusive==i2.lowerBoundInclusive &&
						i1.lowerBound==i2.lowerBound &&
						i1.upperBound==i2.upperBound;
				}
			}
		}

		public static bool operator !=(Interval i1,Interval i2) {
			return !(i1==i2);
		}

		public override bool Equals(object obj) {
			if (!(obj is Interval)) {
				return false;
			}
			return this==(Interval) obj;
		}
		public override string ToString() {
			if (IsEmpty()) {
				return "()";
			}

			StringBuilder text=new StringBuilder();
			
			// An infinite bound is always shown as open, even if it is flagged as inclusive.
			if (!lowerBoundInclusive || double.IsInfinity(lowerBound)) {
				// may be inclusiveness of open set bounds (in calculus) is
				//	important, too but it isn't here because meaningless for
				//	the plus and minus infinity values. Hence I strip them
				//	out here
				text.Append('(');
			} else {
				// isn't infinity, plus or minus
				// may have inclusiveness requirements
				text.Append('[');
			}
			// Next 3 lines just added to help genuine join operations in 
			//	TimesColours (crossword)
			// 0<=x<9  append as    0..9
			//			[or infinity statement]
			text.Append(lowerBound);
			text.Append("..");
			text.Append(upperBound);
			if (!upperBoundInclusive || double.IsInfinity(upperBound)) {
				text.Append(')');
			} else {
				text.Append(']');
			}

			return text.ToString();
		}
		public override int GetHashCode() {
			// The hash comes from ToString, so equal intervals share a hash. For example, every
			// empty interval maps to "()".
			return ToString().GetHashCode();
		}
	}// struct Interval
}// namespace ArtMathLibrary
