using System;
using System.Linq;

namespace ArtToolPath
{
    /// <summary>
    /// Stores a range of angles.
    /// </summary>
    class ExclusionRange
    {
        /// <summary>
        /// Angles are taken modulo PI, so a direction and its opposite count as the same angle.
        /// </summary>
        private double startAngle, includedAngle;
        private bool isEmpty = false, isComplete = false;

        /// <summary>
        /// The start angle in this range.
        /// Must be between 0 and PI.
        /// </summary>
        public double StartAngle
        {
            get { return startAngle; }
            set
            {
                // Start must lie in [0, PI). The copy constructor and Combine assign the field
                // directly and skip this check.
                if (value < 0 || value >= Math.PI)
                    throw new ArgumentOutOfRangeException("value");
                startAngle = value;
            }
        }

        /// <summary>
        /// The range of angles to include in the start angle.
        /// Must be between 0 and PI
        /// </summary>
        public double IncludedAngle
        {
            get { return includedAngle; }
            set
            {
                // The setter keeps the width below PI. A width of PI or more is only reached
                // through Combine, which then marks the range complete.
                if (value < 0 || value >= Math.PI)
                    throw new ArgumentOutOfRangeException("value");
                includedAngle = value;
            }
        }

        /// <summary>
        /// Indicates whether this range is empty.
        /// If true the start and included angles are ignored
        /// </summary>
        public bool IsEmpty
        {
            get { return isEmpty; }
            set { isEmpty = value; }
        }

        /// <summary>
        /// Indicates whether this range is complete.
        /// If true the start and included angles are ignored
        /// </summary>
        public bool IsComplete
        {
            get { return isComplete; }
            set { isComplete = value; }
        }

        /// <summary>
        /// A new range stays empty until IsEmpty is cleared; setting the angles does not clear it.
        /// </summary>
        public ExclusionRange()
        {
            isEmpty = true;
        }

        /// <summary>
        /// Initializes a new exclusion range that is a copy of the given range.
        /// </summary>
        /// <param name="other">The range to duplicate.</param>
        public ExclusionRange(ExclusionRange other)
        {
            includedAngle = other.includedAngle;
            isComplete = other.isComplete;
            isEmpty = other.isEmpty;
            startAngle = other.startAngle;
        }

        /// <summary>
        /// Combines this range and another range to create a new range that
        /// spans both of them.
        /// If the ranges do not overlap, returns null.
        /// Does not change the range this is called on, only returns a range.
        /// </summary>
        /// <param name="other"></param>
        /// <returns>A range that is a combination of both ranges.</returns>
        internal ExclusionRange Combine(ExclusionRange other)
        {
            // start by checking if one or both ranges are empty.
            if (this.isEmpty || other.IsComplete)
            {
                // An empty range adds nothing and a complete range absorbs everything, so the
                // result is a copy of the other side and neither input changes.
                return new ExclusionRange(other);
            }
            else if (other.isEmpty || this.isComplete)
            {
                return new ExclusionRange(this);
            }

            // now check for no-overlap or overlap
            if (!this.Overlaps(other))
            {
                return null;
            }
            else
            {
                ExclusionRange range = new ExclusionRange();
                // exclusion ranges can be defined either way
                // the following covers both cases
                if (this.startAngle == other.startAngle)
                {
                    range.startAngle = this.startAngle;
                    range.includedAngle = Math.Max(this.includedAngle, other.includedAngle);
                }
                else if (this.IsWithinRange(other.startAngle))
                {
                    // The other start lies inside this range, so the result starts here. If the
                    // other start is the smaller number, it only fell inside after the +PI shift
                    // in IsWithinRange, so its end shifts by PI too. Example: this starts at 2.5
                    // with width 1.0 and the other starts at 0.2 with width 0.5. The other ends at
                    // 0.7 + PI ≈ 3.84, so the width is 3.84 - 2.5 = 1.34.
                    range.startAngle = this.startAngle;
                    double endAngle;
                    if (this.startAngle < other.startAngle)
                        endAngle = Math.Max(this.startAngle + this.includedAngle,
                            other.startAngle + other.includedAngle);
                    else
                        endAngle = Math.Max(this.startAngle + this.includedAngle,
                            other.startAngle + other.includedAngle + Math.PI);

                    range.includedAngle = endAngle - range.startAngle;

                }
                else
                {
                    // This is the mirror case: this start lies in the other range, and when this
                    // start is the smaller number its end is the one shifted by PI.
                    range.startAngle = other.startAngle;
                    double endAngle;
                    if (this.startAngle < other.startAngle)
                        endAngle = Math.Max(this.startAngle + this.includedAngle + Math.PI,
                            other.startAngle + other.includedAngle);
                    else
                        endAngle = Math.Max(this.startAngle + this.includedAngle,
                            other.startAngle + other.includedAngle);

                    range.includedAngle = endAngle - range.startAngle;
                }
               // Fields are set directly, so a merged width can reach PI or more, which marks the
               // range complete. Both inputs are non-empty, so the result is never empty.
               range.isEmpty = false;
               range.isComplete = ExclusionRange.IsRangeComplete(range);
                return range;
            }

        }

        /// <summary>
        /// Detremines whether the given angle is in this ExclusionRange.
        /// </summary>
        /// <param name="angle"></param>
        /// <returns>True if the angle is within this range (included or excluded), false otherwise.</returns>
        public bool IsWithinRange(double angle)
        {
            // Shift the angle by whole multiples of PI toward the window [start, start + width].
            // An angle that lands in the gap between windows fails the test below.
            while (angle > startAngle + includedAngle)
                angle -= Math.PI;
            while (angle < startAngle)
                angle += Math.PI;

            return angle >= startAngle && angle <= startAngle + includedAngle;
        }

        private static bool IsRangeComplete(ExclusionRange range)
        {
            // A width of PI covers every direction, since angles repeat every PI.
            return range.includedAngle >= Math.PI;
        }

        /// <summary>
        /// Determines whether two ranges overlap.
        /// </summary>
        /// <param name="other">The ExclusionRange object to compare against.</param>
        /// <returns>True if either range has a part in the other one.</returns>
        public bool Overlaps(ExclusionRange other)
        {
            // Two arcs overlap exactly when one starts inside the other. Touching ends count,
            // because IsWithinRange is inclusive.
            return this.IsWithinRange(other.startAngle) || other.IsWithinRange(this.startAngle);
        }
    }
}
