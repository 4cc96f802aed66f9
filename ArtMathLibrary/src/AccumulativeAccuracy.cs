using System;
using System.Collections.Generic;

namespace ArtMathLibrary {
	public static class AccumulativeAccuracy {

		// Adding numbers of the same sign is OK,
		// but try to mix positive and negative
		//	and you can be in trouble

		// So - I'll use reduction algorithm.
		// There is a new problem to solve: 
		// the highest absolute value element
		// shouldn't get to the end of the list
		// before the sum is complete

		public static double Sum(IList<double> list) {
			// Neighbouring elements are added pairwise,
			//	round by round, until one element is left.

			// But exactly half of the elements are halved 
			//	each time, plus one additional element is
			//	removed for an odd number.

			List<double> halves=new List<double>(list);

			// Each round merges pairs from the end backwards so that earlier indices stay valid.
			// Five elements become three, then two, then one, and an odd leftover at the end is
			// carried into the next round.
			while (halves.Count>1) {
				for (int i=halves.Count/2-1;i>=0;i--) {
					// Last one is not odd on first time round
					// No worries here
					double newHalf=halves[i]+halves[i+1];
					halves.RemoveAt(i);
					halves.RemoveAt(i);
					halves.Insert(i,newHalf);
				}
			}

			// An empty input list never enters the loop and sums to 0.0.
			return halves.Count==0 ?0.0 :halves[0];
		}

		// For this algorithm to work, the average should
		//	be subtracted from each of the numbers.
		// This gives a very satisfactory result for the
		//	numbers around zero which have been treated
		//	in this programme so far
		public static double Average(IList<double> list) {
			if (list.Count == 0) {
				return 0;
			}
			List<double> newlist=new List<double>(list);
			newlist.Sort();

			// newValue need only be roughly the mean value
			// To speed up operation use a known entry rather
			//	than find the true mean value
			double newValue=list[list.Count/2];

			// If you try to subtract the average from each
			//	of the elements then they will only work
			//	for numbers around zero - which happens to
			//	be the main purpose of this method

			for (int i=0;i<newlist.Count;i++) {
				newlist[i]-=newValue;
			}

			double sum=Sum(newlist);
			double avgTruth=sum/newlist.Count;

			// Adding the mean offset back restores the scale. For {10, 11, 12} with pivot 11 the
			// offsets sum to 0, giving 11.
			newValue+=avgTruth;
			return newValue;
		}
	}
}
