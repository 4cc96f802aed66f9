/*
 * Projects pairs of point chains onto a direction and, for each pairing of a first-set chain with
 * a second-set chain whose projected spans meet, records where the shared span begins and ends on
 * both chains. SplitOverlaps does the projection and matching. It calls FindClosestIndex,
 * FindFirstCrossingIndex and FindLastClosestIndex to map a projected bound to a vertex position in
 * one side of a chain, and the parallel index lists turn that position into a caller index. Its
 * six output lists are parallel, so entry k of each describes the same matched pair. SplitAll
 * wraps TrySplitPolygon, whose out types match SplitOverlaps' chain and index inputs.
 */
using System;
using System.Collections.Generic;
using ArtMathLibrary;
using ArtGeometry;

internal sealed partial class Polygon
{
	/// <summary>
	/// Each chain is a Pair of two point lists, Value1 and Value2, and the matching entry in the
	/// index lists holds one index per point. The guards test the index list counts but loop over
	/// the chain counts, so both must have the same length. In every output Pair, Value1 belongs to
	/// the lower end of the shared span and Value2 to the upper end, except the index pairs, which
	/// follow the chain's own sides.
	/// </summary>
	private static void SplitOverlaps(List<Pair<List<Vector3D>, List<Vector3D>>> firstChains, List<Pair<List<int>, List<int>>> firstIndices, List<Pair<List<Vector3D>, List<Vector3D>>> secondChains, List<Pair<List<int>, List<int>>> secondIndices, Vector3D direction, out List<Pair<int, int>> firstIndexPairs, out List<Pair<int, int>> secondIndexPairs, out List<Pair<Vector3D, Vector3D>> overlapPoints, out List<Pair<bool, bool>> firstInRange, out List<Pair<bool, bool>> secondInRange, out List<Pair<bool, bool>> reversals)
	{
		// All outputs are created before any early exit, so empty input chain lists give six empty
		// lists rather than nulls.
		overlapPoints = new List<Pair<Vector3D, Vector3D>>();
		firstIndexPairs = new List<Pair<int, int>>();
		secondIndexPairs = new List<Pair<int, int>>();
		firstInRange = new List<Pair<bool, bool>>();
		secondInRange = new List<Pair<bool, bool>>();
		reversals = new List<Pair<bool, bool>>();
		// Both loops run from the last chain to the first, so matches are appended in reverse
		// chain order.
		for (int i = firstChains.Count - 1; i >= 0; i--)
		{
			// Only the first point of each side decides orientation: Value1[0] is treated as the
			// start and Value2[0] as the end.
			double firstStart = firstChains[i].Value1[0].Dot(direction);
			double firstEnd = firstChains[i].Value2[0].Dot(direction);
			bool firstReversed;
			Interval firstInterval;
			// Equal start and end projections fall into the reversed branch.
			if (firstStart < firstEnd)
			{
				firstReversed = false;
				// When the start lies below the end, the span is widened to the lowest projection
				// on Value1 and the highest on Value2. For example, Value1 projecting to [1, 0.5]
				// and Value2 to [5, 6] gives [0.5, 6].
				if (firstIndices[i].Value1.Count > 1)
				{
					for (int j = 1; j < firstChains[i].Value1.Count; j++)
					{
						double value = firstChains[i].Value1[j].Dot(direction);
						if (value < firstStart)
						{
							firstStart = value;
						}
					}
				}
				if (firstIndices[i].Value2.Count > 1)
				{
					for (int j = 1; j < firstChains[i].Value2.Count; j++)
					{
						double value = firstChains[i].Value2[j].Dot(direction);
						if (value > firstEnd)
						{
							firstEnd = value;
						}
					}
				}
				firstInterval = new Interval(firstStart, firstEnd);
			}
			else
			{
				// The reversed case mirrors this: the start grows to Value1's maximum and the end
				// shrinks to Value2's minimum, so Value2 now holds the low end of the span.
				firstReversed = true;
				if (firstIndices[i].Value1.Count > 1)
				{
					for (int j = 1; j < firstChains[i].Value1.Count; j++)
					{
						double value = firstChains[i].Value1[j].Dot(direction);
						if (value > firstStart)
						{
							firstStart = value;
						}
					}
				}
				if (firstIndices[i].Value2.Count > 1)
				{
					for (int j = 1; j < firstChains[i].Value2.Count; j++)
					{
						double value = firstChains[i].Value2[j].Dot(direction);
						if (value < firstEnd)
						{
							firstEnd = value;
						}
					}
				}
				// Bounds are passed low-first, so the Interval is ordered whichever way the chain
				// runs.
				firstInterval = new Interval(firstEnd, firstStart);
			}
			// Each second chain's span is computed again for every first chain. The work is the
			// same as above, only on secondChains and secondIndices.
			for (int n = secondChains.Count - 1; n >= 0; n--)
			{
				double secondStart = secondChains[n].Value1[0].Dot(direction);
				double secondEnd = secondChains[n].Value2[0].Dot(direction);
				bool secondReversed;
				Interval secondInterval;
				if (secondStart < secondEnd)
				{
					secondReversed = false;
					if (secondIndices[n].Value1.Count > 1)
					{
						for (int j = 1; j < secondChains[n].Value1.Count; j++)
						{
							double value = secondChains[n].Value1[j].Dot(direction);
							if (value < secondStart)
							{
								secondStart = value;
							}
						}
					}
					if (secondIndices[n].Value2.Count > 1)
					{
						for (int j = 1; j < secondChains[n].Value2.Count; j++)
						{
							double value = secondChains[n].Value2[j].Dot(direction);
							if (value > secondEnd)
							{
								secondEnd = value;
							}
						}
					}
					secondInterval = new Interval(secondStart, secondEnd);
				}
				else
				{
					secondReversed = true;
					if (secondIndices[n].Value1.Count > 1)
					{
						for (int j = 1; j < secondChains[n].Value1.Count; j++)
						{
							double value = secondChains[n].Value1[j].Dot(direction);
							if (value > secondStart)
							{
								secondStart = value;
							}
						}
					}
					if (secondIndices[n].Value2.Count > 1)
					{
						for (int j = 1; j < secondChains[n].Value2.Count; j++)
						{
							double value = secondChains[n].Value2[j].Dot(direction);
							if (value < secondEnd)
							{
								secondEnd = value;
							}
						}
					}
					secondInterval = new Interval(secondEnd, secondStart);
				}
				// Only pairs whose & of spans is non-empty produce output. For example, a first
				// span of [0.5, 6] and a reversed second span of [1.8, 4.5] continue with
				// LowerBound 1.8 and UpperBound 4.5.
				Interval interval = firstInterval & secondInterval;
				if (!interval.IsEmpty())
				{
					// These Pairs are only partly filled below. A point stays as constructed
					// unless a vertex projects exactly onto a bound, and the second chain's
					// assignments to points replace the first chain's.
					Pair<Vector3D, Vector3D> points = new Pair<Vector3D, Vector3D>();
					Pair<bool, bool> firstFlags = new Pair<bool, bool>();
					Pair<bool, bool> secondFlags = new Pair<bool, bool>();
					Pair<int, int> firstPair = new Pair<int, int>();
					Pair<int, int> secondPair = new Pair<int, int>();
					// The full projected min and max of each side are taken whatever the count
					// guards were, to test whether a bound lies on that side. The else-if is
					// enough because min never exceeds max.
					double firstMax1 = firstChains[i].Value1[0].Dot(direction);
					double firstMin1 = firstMax1;
					for (int j = 1; j < firstChains[i].Value1.Count; j++)
					{
						double value = firstChains[i].Value1[j].Dot(direction);
						if (value > firstMax1)
						{
							firstMax1 = value;
						}
						else if (value < firstMin1)
						{
							firstMin1 = value;
						}
					}
					double firstMax2 = firstChains[i].Value2[0].Dot(direction);
					double firstMin2 = firstMax2;
					for (int j = 1; j < firstChains[i].Value2.Count; j++)
					{
						double value = firstChains[i].Value2[j].Dot(direction);
						if (value > firstMax2)
						{
							firstMax2 = value;
						}
						else if (value < firstMin2)
						{
							firstMin2 = value;
						}
					}
					double secondMax1 = secondChains[n].Value1[0].Dot(direction);
					double secondMin1 = secondMax1;
					for (int j = 1; j < secondChains[n].Value1.Count; j++)
					{
						double value = secondChains[n].Value1[j].Dot(direction);
						if (value > secondMax1)
						{
							secondMax1 = value;
						}
						else if (value < secondMin1)
						{
							secondMin1 = value;
						}
					}
					double secondMax2 = secondChains[n].Value2[0].Dot(direction);
					double secondMin2 = secondMax2;
					for (int j = 1; j < secondChains[n].Value2.Count; j++)
					{
						double value = secondChains[n].Value2[j].Dot(direction);
						if (value > secondMax2)
						{
							secondMax2 = value;
						}
						else if (value < secondMin2)
						{
							secondMin2 = value;
						}
					}
					// On a reversed chain the lower bound is searched in Value2 and the upper
					// bound in Value1. In the other branch Value1 holds the lower bound.
					if (firstReversed)
					{
						// Inclusive range check. The flag records whether the bound truly lies
						// within this side's projected extent or was only approximated by the
						// nearest vertex.
						if (interval.LowerBound >= firstMin2 && interval.LowerBound <= firstMax2)
						{
							if (firstIndices[i].Value2.Count == 1)
							{
								points.Value1 = firstChains[i].Value2[0];
								firstPair.Value2 = firstIndices[i].Value2[0];
							}
							else
							{
								// When several vertices project onto the bound, this picks the
								// last one. Otherwise it picks the later end of the last segment
								// that brackets the bound.
								int index = FindLastClosestIndex(firstChains[i].Value2, interval.LowerBound, direction);
								firstPair.Value2 = firstIndices[i].Value2[index];
								// Exact floating equality: if the bound falls between vertices,
								// the index is still recorded but no point is stored.
								if (firstChains[i].Value2[index].Dot(direction) == interval.LowerBound)
								{
									points.Value1 = firstChains[i].Value2[index];
								}
							}
							firstFlags.Value2 = true;
						}
						else
						{
							// The bound lies outside this side, so the nearest vertex by
							// projection stands in and the flag is false. In the earlier example,
							// 1.8 against Value1 [1, 0.5] of the first chain picks index 0.
							if (firstIndices[i].Value2.Count == 1)
							{
								firstPair.Value2 = firstIndices[i].Value2[0];
							}
							else
							{
								int index = FindClosestIndex(firstChains[i].Value2, interval.LowerBound, direction);
								firstPair.Value2 = firstIndices[i].Value2[index];
							}
							firstFlags.Value2 = false;
						}
						// The upper bound on a reversed chain uses the first-crossing search on
						// Value1. This is the mirror of the FindLastClosestIndex call used for
						// Value2.
						if (interval.UpperBound >= firstMin1 && interval.UpperBound <= firstMax1)
						{
							if (firstIndices[i].Value1.Count == 1)
							{
								points.Value2 = firstChains[i].Value1[0];
								firstPair.Value1 = firstIndices[i].Value1[0];
							}
							else
							{
								// Returns the first exact match, otherwise the start of the first
								// segment that brackets the bound.
								int index = FindFirstCrossingIndex(firstChains[i].Value1, interval.UpperBound, direction);
								firstPair.Value1 = firstIndices[i].Value1[index];
								if (firstChains[i].Value1[index].Dot(direction) == interval.UpperBound)
								{
									points.Value2 = firstChains[i].Value1[index];
								}
							}
							firstFlags.Value1 = true;
						}
						else
						{
							if (firstIndices[i].Value1.Count == 1)
							{
								firstPair.Value1 = firstIndices[i].Value1[0];
							}
							else
							{
								int index = FindClosestIndex(firstChains[i].Value1, interval.UpperBound, direction);
								firstPair.Value1 = firstIndices[i].Value1[index];
							}
							firstFlags.Value1 = false;
						}
					}
					else
					{
						// For a forward chain the lower bound is searched in Value1 and the upper
						// bound in Value2. The steps are the same as in the reversed branch, with
						// the sides swapped.
						if (interval.LowerBound >= firstMin1 && interval.LowerBound <= firstMax1)
						{
							if (firstIndices[i].Value1.Count == 1)
							{
								points.Value1 = firstChains[i].Value1[0];
								firstPair.Value1 = firstIndices[i].Value1[0];
							}
							else
							{
								int index = FindFirstCrossingIndex(firstChains[i].Value1, interval.LowerBound, direction);
								firstPair.Value1 = firstIndices[i].Value1[index];
								if (interval.LowerBound == firstChains[i].Value1[index].Dot(direction))
								{
									points.Value1 = firstChains[i].Value1[index];
								}
							}
							firstFlags.Value1 = true;
						}
						else
						{
							firstFlags.Value1 = false;
							if (firstIndices[i].Value1.Count == 1)
							{
								firstPair.Value1 = firstIndices[i].Value1[0];
							}
							else
							{
								firstPair.Value1 = firstIndices[i].Value1[FindClosestIndex(firstChains[i].Value1, interval.LowerBound, direction)];
							}
						}
						// In the example, UpperBound 4.5 is outside the first chain's Value2 range
						// [5, 6]. Firstchain flag Value2 is therefore false and the closest
						// vertex, index 0, is used.
						if (interval.UpperBound >= firstMin2 && interval.UpperBound <= firstMax2)
						{
							if (firstIndices[i].Value2.Count == 1)
							{
								points.Value2 = firstChains[i].Value2[0];
								firstPair.Value2 = firstIndices[i].Value2[0];
							}
							else
							{
								int index = FindLastClosestIndex(firstChains[i].Value2, interval.UpperBound, direction);
								firstPair.Value2 = firstIndices[i].Value2[index];
								if (interval.UpperBound == firstChains[i].Value2[index].Dot(direction))
								{
									points.Value2 = firstChains[i].Value2[index];
								}
							}
							firstFlags.Value2 = true;
						}
						else
						{
							if (firstIndices[i].Value2.Count == 1)
							{
								firstPair.Value2 = firstIndices[i].Value2[0];
							}
							else
							{
								int index = FindClosestIndex(firstChains[i].Value2, interval.UpperBound, direction);
								firstPair.Value2 = firstIndices[i].Value2[index];
							}
							firstFlags.Value2 = false;
						}
					}
					// Same placement logic for the second chain. For the reversed example span,
					// LowerBound 1.8 matches Value2 [2, 1.8] exactly at index 1, so points.Value1
					// is set from that vertex.
					if (secondReversed)
					{
						if (interval.LowerBound >= secondMin2 && interval.LowerBound <= secondMax2)
						{
							if (secondIndices[n].Value2.Count == 1)
							{
								points.Value1 = secondChains[n].Value2[0];
								secondPair.Value2 = secondIndices[n].Value2[0];
							}
							else
							{
								int index = FindLastClosestIndex(secondChains[n].Value2, interval.LowerBound, direction);
								secondPair.Value2 = secondIndices[n].Value2[index];
								if (interval.LowerBound == secondChains[n].Value2[index].Dot(direction))
								{
									points.Value1 = secondChains[n].Value2[index];
								}
							}
							secondFlags.Value2 = true;
						}
						else
						{
							if (secondIndices[n].Value2.Count == 1)
							{
								secondPair.Value2 = secondIndices[n].Value2[0];
							}
							else
							{
								int index = FindClosestIndex(secondChains[n].Value2, interval.LowerBound, direction);
								secondPair.Value2 = secondIndices[n].Value2[index];
							}
							secondFlags.Value2 = false;
						}
						if (interval.UpperBound >= secondMin1 && interval.UpperBound <= secondMax1)
						{
							if (secondIndices[n].Value1.Count == 1)
							{
								points.Value2 = secondChains[n].Value1[0];
								secondPair.Value1 = secondIndices[n].Value1[0];
							}
							else
							{
								int index = FindFirstCrossingIndex(secondChains[n].Value1, interval.UpperBound, direction);
								secondPair.Value1 = secondIndices[n].Value1[index];
								if (interval.UpperBound == secondChains[n].Value1[index].Dot(direction))
								{
									points.Value2 = secondChains[n].Value1[index];
								}
							}
							secondFlags.Value1 = true;
						}
						else
						{
							if (secondIndices[n].Value1.Count == 1)
							{
								secondPair.Value1 = secondIndices[n].Value1[0];
							}
							else
							{
								int index = FindClosestIndex(secondChains[n].Value1, interval.UpperBound, direction);
								secondPair.Value1 = secondIndices[n].Value1[index];
							}
							secondFlags.Value1 = false;
						}
					}
					else
					{
						if (interval.LowerBound >= secondMin1 && interval.LowerBound <= secondMax1)
						{
							if (secondIndices[n].Value1.Count == 1)
							{
								points.Value1 = secondChains[n].Value1[0];
								secondPair.Value1 = secondIndices[n].Value1[0];
							}
							else
							{
								int index = FindFirstCrossingIndex(secondChains[n].Value1, interval.LowerBound, direction);
								secondPair.Value1 = secondIndices[n].Value1[index];
								if (interval.LowerBound == secondChains[n].Value1[index].Dot(direction))
								{
									points.Value1 = secondChains[n].Value1[index];
								}
							}
							secondFlags.Value1 = true;
						}
						else
						{
							if (secondIndices[n].Value1.Count == 1)
							{
								secondPair.Value1 = secondIndices[n].Value1[0];
							}
							else
							{
								int index = FindClosestIndex(secondChains[n].Value1, interval.LowerBound, direction);
								secondPair.Value1 = secondIndices[n].Value1[index];
							}
							secondFlags.Value1 = false;
						}
						if (interval.UpperBound >= secondMin2 && interval.UpperBound <= secondMax2)
						{
							if (secondIndices[n].Value2.Count == 1)
							{
								points.Value2 = secondChains[n].Value2[0];
								secondPair.Value2 = secondIndices[n].Value2[0];
							}
							else
							{
								int index = FindLastClosestIndex(secondChains[n].Value2, interval.UpperBound, direction);
								secondPair.Value2 = secondIndices[n].Value2[index];
								if (interval.UpperBound == secondChains[n].Value2[index].Dot(direction))
								{
									points.Value2 = secondChains[n].Value2[index];
								}
							}
							secondFlags.Value2 = true;
						}
						else
						{
							if (secondIndices[n].Value2.Count == 1)
							{
								secondPair.Value2 = secondIndices[n].Value2[0];
							}
							else
							{
								int index = FindClosestIndex(secondChains[n].Value2, interval.UpperBound, direction);
								secondPair.Value2 = secondIndices[n].Value2[index];
							}
							secondFlags.Value2 = false;
						}
					}
					// All six lists gain exactly one entry per overlapping pair, which keeps them
					// index-aligned for callers.
					firstIndexPairs.Add(firstPair);
					secondIndexPairs.Add(secondPair);
					firstInRange.Add(firstFlags);
					secondInRange.Add(secondFlags);
					overlapPoints.Add(points);
					// Orientation is kept so callers know which chain side each index in the index
					// pairs came from.
					Pair<bool, bool> item = new Pair<bool, bool>();
					item.Value1 = firstReversed;
					item.Value2 = secondReversed;
					reversals.Add(item);
				}
			}
		}
	}

	/// <summary>
	/// Linear scan by absolute projected distance. The strict &lt; keeps the earliest of tied
	/// vertices.
	/// </summary>
	private static int FindClosestIndex(List<Vector3D> points, double target, Vector3D direction)
	{
		double bestDistance = double.PositiveInfinity;
		// An empty list returns -1. Callers here only reach this with more than one index.
		int result = -1;
		int index = 0;
		foreach (Vector3D item in points)
		{
			double distance = Math.Abs(target - item.Dot(direction));
			// A NaN distance never compares smaller, so such vertices are never chosen.
			if (distance < bestDistance)
			{
				bestDistance = distance;
				result = index;
			}
			index++;
		}
		return result;
	}

	/// <summary>
	/// Runs the first-crossing search on a reversed copy and maps the position back. For
	/// projections [0, 2, 4] and target 3, the reversed search returns 0, which maps to index 2.
	/// The forward search would return 1.
	/// </summary>
	private static int FindLastClosestIndex(List<Vector3D> points, double target, Vector3D direction)
	{
		List<Vector3D> list = new List<Vector3D>(points);
		list.Reverse();
		// The caller's list is left unchanged because only the copy is reversed.
		return points.Count - 1 - FindFirstCrossingIndex(list, target, direction);
	}

	/// <summary>
	/// Requires at least one point: an empty list throws IndexOutOfRangeException at the fallback.
	/// </summary>
	private static int FindFirstCrossingIndex(List<Vector3D> points, double target, Vector3D direction)
	{
		Vector3D item;
		double[] values = new double[points.Count];
		for (int i = 0; i < values.Length; i++)
		{
			item = points[i];
			values[i] = item.Dot(direction);
			// Exact matches are checked in a full first pass, so they win over an earlier
			// bracketing segment.
			if (values[i] == target)
			{
				return i;
			}
		}
		// Returns j, the start of the first segment whose endpoint projections enclose the target
		// in either direction, inclusive.
		for (int j = 0; j < values.Length - 1; j++)
		{
			if ((values[j] >= target && values[j + 1] <= target) || (values[j] <= target && values[j + 1] >= target))
			{
				return j;
			}
		}
		// When no segment brackets the target, it lies outside all projections. The end nearer to
		// it is returned, and ties go to index 0.
		if (Math.Abs(target - values[values.Length - 1]) < Math.Abs(target - values[0]))
		{
			return points.Count - 1;
		}
		return 0;
	}

	/// <summary>
	/// The offsets are passed through unchanged to TrySplitPolygon.
	/// </summary>
	private static bool SplitAll(Polygon polygon, Vector3D origin, Vector3D direction, out List<Pair<List<Vector3D>, List<Vector3D>>> chains, out List<Pair<List<int>, List<int>>> indices, double startOffset = 0.0, double endOffset = 0.0)
	{
		bool result = false;
		chains = new List<Pair<List<Vector3D>, List<Vector3D>>>();
		indices = new List<Pair<List<int>, List<int>>>();
		List<Pair<List<Vector3D>, List<Vector3D>>> splitChains;
		List<Pair<List<int>, List<int>>> splitIndices;
		// Since result starts false, the return value is exactly TrySplitPolygon's. Its outputs
		// are copied into the newly created out lists.
		result |= TrySplitPolygon(polygon, origin, direction, out splitChains, out splitIndices, startOffset, endOffset);
		chains.AddRange(splitChains);
		indices.AddRange(splitIndices);
		return result;
	}
}
