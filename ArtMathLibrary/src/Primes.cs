using System;
using System.Collections.Generic;

namespace ArtMathLibrary {
	// Finds prime factors for small(ish) integers
	// I don't think it's a very important class - 
	//	I need it to simplify fractions that are products
	//	of small numbers - such as ratios of elements'
	//	arrangement number (comparisons)
	// This class may move into MathsLibrary.cs
	public class Primes {
		public static void Simplify(IList<int> numerators,
			IList<int> denominators) {
			// A zero denominator is rejected before the zero-numerator shortcut can clear the
			// lists.
			if (denominators.Contains(0)) {
				throw new DivideByZeroException();
			}

			// A zero numerator makes the whole fraction 0/1
			if (numerators.Contains(0)) {
				numerators.Clear();
				numerators.Add(0);
				denominators.Clear();
				denominators.Add(1);
			}

			// Negative values are rejected because Factorize only handles positive factors.
			foreach (int i in numerators) {
				if (i<0) {
					throw new ArgumentOutOfRangeException("numerators");
				}
			}
			foreach (int i in denominators) {
				if (i<0) {
					throw new ArgumentOutOfRangeException("denominators");
				}
			}

			// The lists are changed in place, so the caller's lists hold the result.
			UnsafeSimplify(numerators,denominators);
		}

		// Assumes that the lists are fully dereferenced
		static void UnsafeSimplify(IList<int> numerators,
			IList<int> denominators) {

			// This algorithm factorises the integers to get their
			//	prime factors, then it removes those factors that
			//	there are pairs of: one in the numerators and one
			//	in the denominators

			// It will get messy if large numbers are involved
			
			// Remove ones from lists
			for (int i=numerators.Count-1;i>=0;i--) {
				// A 1 carries no factors and would otherwise sit in the lists unmatched.
				if (numerators[i]==1) {
					numerators.RemoveAt(i);
				}
			}
			for (int i=denominators.Count-1;i>=0;i--) {
				if (denominators[i]==1) {
					denominators.RemoveAt(i);
				}
			}

			// Pre-purge
			// if n/n then remove them
			for (int i=numerators.Count-1;i>=0;i--) {
				int otherIndex=denominators.IndexOf(numerators[i]);
				if (otherIndex>=0) {
					// Found two on opposite sides - quickly
					//	remove them from the equation
					numerators.RemoveAt(i);
					denominators.RemoveAt(otherIndex);
				}
			}

			// If one side is empty, no pair can cancel, so factorising would gain nothing.
			if (numerators.Count==0 || denominators.Count==0) {
				// We have already done all we can
				return;
			}

			// Split both lists into factors
			Factorize(numerators);
			Factorize(denominators);

			// Remove not-yet-seen pairs if such exist
			for (int i=0;i<numerators.Count;i++) {
				// Both lists are sorted primes here. For 12/18, 2,2,3 against 2,3,3 leaves 2 over
				// 3.
				int otherIndex=denominators.IndexOf(numerators[i]);
				if (otherIndex>=0) {
					numerators.RemoveAt(i);
					denominators.RemoveAt(otherIndex);

					// Don't forget to re-check for matches where
					//	currentIndex held the removed factor
					i--;
				}
			}
		}

		// Converts integers to a sorted set of prime factors
		static void Factorize(IList<int> factors) {
			// This method is intended to simplify ratios of multiplied
			//	supers from ElementMiddle.cs - they can multiply up to
			//	ratios of over 4000! (1:4000 compare 1:L)

			for (int i=factors.Count-1;i>=0;i--) {
				// The loop runs backwards so that appended primes, which sit after i, are never
				// revisited. A value of 1 is removed without being factorised.
				if (factors[i]!=1) {
					foreach (int prime in PrimesSequence()) {
						// Repeated division collects the multiplicity of each prime, so 12 becomes
						// 2, 2, 3.
						while (factors[i]%prime==0) {
							factors.Add(prime);

							factors[i]/=prime;
						}

						if (factors[i]==1) {
							// Done it
							break; // out of foreach loop
						}
					}
				}

				// Get rid of the original number now that
				//	its factors have been appended
				factors.RemoveAt(i);
			}

			// Sort them into numeric order
			if (factors is List<int>) {
				((List<int>) factors).Sort();
			} else {
				List<int> v=new List<int>(factors);
				v.Sort();
				factors.Clear();
				foreach (int i in v) {
					factors.Add(i);
				}
			}
		}

		#region PrimesSequence
		// It avoids rechecking something that is already
		//	known - the primes found so far are kept in a
		//	static list and handed out first
		static List<int> primesList;

		public static IEnumerable<int> PrimesSequence() {
			// The cache is static and shared without any lock.
			if (primesList==null) {
				primesList=new List<int>();

				primesList.Add(2);
				primesList.Add(3);
			}

			foreach (int i in primesList) {
				// Give up the next known value
				yield return i;
			}

			// Then there's none left - keep finding the next one
			int current=primesList[primesList.Count-1];
			while (true) {
				bool found;
				do {
					found=true;
					current+=2; // Skip all evens
					foreach (int i in primesList) {
						if (current%i==0) {
							found=false; // not a prime
							break;
						}
						// Once the trial divisor passes √current, no larger factor can exist.
						if (i>Math.Sqrt(current)) {
							break; // because it will be a new found prime
						}
					}
				} while (!found);
				// Each newly found prime is cached, so later enumerations yield it straight from
				// the list.
				primesList.Add(current);

				// And give up the next (latest found)
				yield return current;
			}
		}
		#endregion PrimesSequence
	}// class Primes
}// namespace ArtMathLibrary
