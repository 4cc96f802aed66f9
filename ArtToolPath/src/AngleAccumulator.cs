using ArtGeometry;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds angle ranges that have not combined with each other. Combining works on copies, so
/// WithLink and Merge leave this accumulator unchanged.
/// </summary>
internal sealed class AngleAccumulator
{
    private List<AngleRange> ranges = new List<AngleRange>();

    /// <summary>
    /// Constructs a new, empty accumulator.
    /// </summary>
    public AngleAccumulator()
    {
    }

    /// <summary>
    /// Constructs a copy of the provided accumulator.
    /// </summary>
    /// <param name="source">The object to build a copy of.</param>
    public AngleAccumulator(AngleAccumulator source)
    {
        // Builds a deep copy.
        foreach (AngleRange range in source.ranges)
            ranges.Add(new AngleRange(range));
    }

    /// <summary>
    /// Returns a copy of the list of ranges held by this accumulator.
    /// </summary>
    public IEnumerable<AngleRange> GetLinks()
    {
        // Returns a new list on each call, so adding to or removing from it does not change the
        // accumulator.
        return new List<AngleRange>(ranges);
    }

    /// <summary>
    /// Gets whether or not the accumulator is empty.
    /// </summary>
    /// <returns>true if no range is held; otherwise false.</returns>
    public bool IsEmpty()
    {
        return ranges.Count == 0;
    }

    /// <summary>
    /// Returns whether or not this accumulator holds a single full range.
    /// </summary>
    public bool HasSingleClosedLink()
    {
        // Only one range that reports IsFull counts as full. Several ranges that together cover
        // every angle do not.
        if (ranges.Count == 1)
            return ranges[0].IsFull();
        return false;
    }

    /// <summary>
    /// Returns a new accumulator with the provided range combined into a copy of this accumulator.
    /// </summary>
    /// <param name="range">The range to combine, without affecting it.</param>
    public AngleAccumulator WithLink(AngleRange range)
    {
        return MergeRange(new AngleAccumulator(this), range);
    }

    /// <summary>
    /// Returns a new accumulator with every range of the provided accumulator combined into a copy of this accumulator.
    /// </summary>
    /// <param name="other">The accumulator to combine, without affecting it.</param>
    public AngleAccumulator Merge(AngleAccumulator other)
    {
        AngleAccumulator result = new AngleAccumulator(this);
        foreach (AngleRange range in other.ranges)
            result = MergeRange(result, range);
        return result;
    }

    /// <summary>
    /// Combines the provided range into the provided accumulator.
    /// </summary>
    private static AngleAccumulator MergeRange(AngleAccumulator target, AngleRange range)
    {
        // An empty range adds nothing, and a full accumulator cannot grow.
        if (range.IsEmpty() || target.HasSingleClosedLink())
            return target;
        // A full range replaces everything held so far.
        if (range.IsFull()) {
            target.ranges.Clear();
            target.ranges.Add(new AngleRange(range));
            return target;
        }
        bool combined;
        // Each held range that combines with the provided one is removed and replaced by the combination, and the search starts again.
        // Once no held range combines with it, the range is added to the list.
        do {
            combined = false;
            AngleRange joined = default;
            // A non-null result of Intersect is taken as the combination of the two ranges.
            foreach (AngleRange held in target.ranges) {
                joined = range.Intersect(held);
                if (combined = (joined != null)) {
                    // The break right after Remove is required, because continuing a foreach over
                    // a List after removing from it throws InvalidOperationException.
                    target.ranges.Remove(held);
                    range = joined;
                    break;
                }
            }
        } while (combined);
        target.ranges.Add(range);
        return target;
    }
}
