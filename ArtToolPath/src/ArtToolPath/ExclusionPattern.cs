/*
 * Keeps a set of non-overlapping angle ranges, each an ExclusionRange, and merges new ranges into
 * it. CombineWith never changes the pattern it is called on. It copies the pattern with the copy
 * constructor and then feeds each incoming range to CombineWithHelper, which folds overlapping
 * ranges together until none of the stored ranges overlaps the added one.
 */
using System.Collections.Generic;

namespace ArtToolPath
{
    class ExclusionPattern
    {
        #region Private Instance Variables
        private List<ExclusionRange> exclusionRanges = new List<ExclusionRange>();
        #endregion

        #region Properties

        public IEnumerable<ExclusionRange> ExclusionRanges
        {
            // Returns a new list, so callers can't add or remove ranges in the pattern, though the
            // ExclusionRange objects in it are the same instances.
            get { return new List<ExclusionRange>(this.exclusionRanges); }
        }

        public bool IsEmpty
        {
            get
            {
                return this.exclusionRanges.Count == 0;
            }
        }

        public bool IsComplete
        {
            get
            {
                // True only when the pattern has collapsed into one range covering every angle;
                // CombineWithHelper keeps a complete range alone in the list.
                return this.exclusionRanges.Count == 1 && this.exclusionRanges[0].IsComplete;
            }
        }
        #endregion

        /// <summary>
        /// Creates a pattern to excluded data.
        /// </summary>
        public ExclusionPattern()
        {
        }

        /// <summary>
        /// Creates a copy of an exclusion pattern.
        /// </summary>
        /// <param name="other"></param>
        public ExclusionPattern(ExclusionPattern other)
        {
            foreach (ExclusionRange range in other.exclusionRanges)
            {
                this.exclusionRanges.Add(new ExclusionRange(range));
            }
        }

        public ExclusionPattern CombineWith(ExclusionRange range)
        {
            return ExclusionPattern.CombineWithHelper(new ExclusionPattern(this), range);
        }

        public ExclusionPattern CombineWith(ExclusionPattern pattern)
        {
            ExclusionPattern newPattern = new ExclusionPattern(this);
            foreach (ExclusionRange range in pattern.exclusionRanges)
            {
                newPattern = ExclusionPattern.CombineWithHelper(newPattern, range);
            }
            return newPattern;
        }

        private static ExclusionPattern CombineWithHelper(ExclusionPattern pattern, ExclusionRange range)
        {
            // An empty range adds nothing and a complete pattern can't grow, while a complete
            // range replaces every stored range.
            if (range.IsEmpty || pattern.IsComplete)
                return pattern;
            else if (range.IsComplete)
            {
                pattern.exclusionRanges.Clear();
                pattern.exclusionRanges.Add(new ExclusionRange(range));
                return pattern;
            }

            bool combination;
            // The scan restarts after each merge because the list has just changed and the widened
            // range may now reach ranges it did not overlap before. Example: with ranges at 0.1
            // (width 0.2) and 0.6 (width 0.2) stored, adding 0.25 (width 0.4) first merges into
            // 0.1 (width 0.55), which then overlaps the second to give 0.1 (width 0.7).
            do
            {
                ExclusionRange combinedRange;
                combination = false;
                foreach (ExclusionRange existingRange in pattern.exclusionRanges)
                {
                    combinedRange = range.Combine(existingRange);
                    if (combination = (combinedRange != null))
                    {
                        pattern.exclusionRanges.Remove(existingRange);
                        range = combinedRange;
                        break;
                    }
                }
            } while (combination);
            pattern.exclusionRanges.Add(range);

            return pattern;
        }
    }
}
