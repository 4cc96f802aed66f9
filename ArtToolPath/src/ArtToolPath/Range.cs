/*
 * Describes a stretch of a closed path of segments that runs forward from StartPosition on
 * StartSegment to EndPosition on EndSegment, wrapping from the last segment back to the first. A
 * position is compared with the segment's Length2D, so it is a distance along that segment. The
 * two IsWithinRange methods test whether a point on the path lies in the stretch, and
 * GetInsidePath and GetOutsidePath build the segment lists for the part within it and for the rest
 * of the path. Complete marks the whole path and overrides all four bounds.
 */
using System.Collections.Generic;
using ArtGeometry;

namespace ArtToolPath
{
    /// <summary>
    /// Tracks a portion of a path that is not needed. Can handle complete cut-outs
    /// </summary>
    class Range
    {
        #region Class Variables

        /// <summary>
        /// Segment indexes into path; when endSegment is smaller than startSegment the range wraps
        /// past the end of the path.
        /// </summary>
        int startSegment, endSegment;
        double startPosition, endPosition;
        /// <summary>
        /// Set only through Complete; the constructor leaves it false.
        /// </summary>
        bool complete = false;
        IList<DSegment2D> path;
        #endregion

        #region Properties

        public int StartSegment
        {
            get { return this.startSegment; }
            set { this.startSegment = value; }
        }

        public double StartPosition
        {
            get { return this.startPosition; }
            set { this.startPosition = value; }
        }

        public int EndSegment
        {
            get { return this.endSegment; }
            set { this.endSegment = value; }
        }

        public double EndPosition
        {
            get { return this.endPosition; }
            set { this.endPosition = value; }
        }

        public bool Complete
        {
            get { return this.complete; }
            set { this.complete = value; }
        }

        public IList<DSegment2D> Path
        {
            get { return this.path; }
            set { this.path = value; }
        }

        #endregion

        #region IsWithinRange Methods

        /// <summary>
        /// Determines whether a particular position is contained within this range.
        /// Inclusive version.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="positionOnSegment"></param>
        /// <returns></returns>
        public bool IsWithinRangeInclusive(int segment, double positionOnSegment)
        {
            if (this.complete)
                return true;

            // A later segment is inside when it lies before the end segment, or when the range
            // wraps so everything after the start runs to the path's end. It is also inside when
            // start and end share a segment with startPosition after endPosition, which covers all
            // the path except a gap on that one segment. Example on a 5-segment path with start
            // (3, 2.0) and end (1, 0.5): segment 4 is inside, segment 1 at 0.4 is inside, segment
            // 2 is not.
            if (segment > this.startSegment)
            {
                if (segment < this.endSegment || this.endSegment < this.startSegment)
                    return true;
                else if (this.endSegment == this.startSegment && this.startPosition > this.endPosition)
                    return true;
                else if (this.endSegment == segment && positionOnSegment <= this.endPosition)
                    return true;
                else
                    return false;
            }
            else if (segment == this.startSegment)
            {
                // When start and end segments differ, everything from startPosition to the
                // segment's end is inside; on a shared segment the range is either the span
                // between the two positions or, when wrapped, both outer pieces.
                if(this.endSegment != this.startSegment)
                {
                    return positionOnSegment >= this.startPosition;
                }
                else if(this.endPosition >= this.startPosition)
                {
                    return this.startPosition <= positionOnSegment && positionOnSegment <= this.endPosition;
                }
                else
                {
                    return this.startPosition <= positionOnSegment || positionOnSegment <= this.endPosition;
                }
            }
            else
            {
                // A segment before the start is inside only when the range wraps past the last
                // segment and reaches it.
                if (segment < this.endSegment && this.endSegment < this.startSegment)
                    return true;
                else if (this.endSegment == this.startSegment && this.startPosition > this.endPosition)
                    return true;
                else if (this.endSegment == segment && positionOnSegment <= this.endPosition)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Determines whether a particular position is contained within this range.
        /// Exclusive version.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="positionOnSegment"></param>
        /// <returns></returns>
        public bool IsWithinRangeExclusive(int segment, double positionOnSegment)
        {
            // Same tests as IsWithinRangeInclusive but with strict comparisons, so a point exactly
            // at startPosition or endPosition counts as outside.
            if (this.complete)
                return true;

            if (segment > this.startSegment)
            {
                if (segment < this.endSegment || this.endSegment < this.startSegment)
                    return true;
                else if (this.endSegment == this.startSegment && this.startPosition > this.endPosition)
                    return true;
                else if (this.endSegment == segment && positionOnSegment < this.endPosition)
                    return true;
                else
                    return false;
            }
            else if (segment == this.startSegment)
            {
                if (this.endSegment != this.startSegment)
                {
                    return positionOnSegment > this.startPosition;
                }
                else if (this.endPosition >= this.startPosition)
                {
                    return this.startPosition < positionOnSegment && positionOnSegment < this.endPosition;
                }
                else
                {
                    return this.startPosition < positionOnSegment || positionOnSegment < this.endPosition;
                }
            }
            else
            {
                if (segment < this.endSegment && this.endSegment < this.startSegment)
                    return true;
                else if (this.endSegment == this.startSegment && this.startPosition > this.endPosition)
                    return true;
                else if (this.endSegment == segment && positionOnSegment < this.endPosition)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region GetPath Methods

        /// <summary>
        /// Gets the set of segments for the part of the path outside of this range.
        /// </summary>
        /// <returns>The outer segments of the range.</returns>
        internal IList<DSegment2D> GetOutsidePath()
        {
            if (this.complete)
                return new List<DSegment2D>();

            List<DSegment2D> outerPath = new List<DSegment2D>();
            // With start and end on one segment and startPosition past endPosition, the outside is
            // only the middle of that segment, between endPosition and startPosition; a trim is
            // skipped when startPosition reaches the segment length or endPosition is 0.
            if(this.startSegment == this.endSegment && this.startPosition > this.endPosition)
            {
                // special case of whole segment, add in changes.
                DSegment2D newSeg = this.path[this.startSegment];
                if(this.startPosition < newSeg.Length2D())
                    newSeg = newSeg.GetUntil(this.startPosition);
                if(this.endPosition > 0)
                    newSeg = newSeg.GetRemainderAfter(this.endPosition);
                outerPath.Add(newSeg);
                return outerPath;
            }

            // add in any remainder after the end of the range
            if(this.endPosition < this.path[this.endSegment].Length2D())
            {
                // The end segment's tail is dropped when endPosition reaches its length and is
                // taken whole when endPosition is 0.
                if (this.endPosition > 0)
                    outerPath.Add(this.path[this.endSegment].GetRemainderAfter(this.endPosition));
                else
                    outerPath.Add(DSegment2D.Duplicate(this.path[this.endSegment]));
            }
            // now add in whole segments
            int i = this.endSegment + 1;
            if (i == this.path.Count) i = 0;
            // Walks forward from the segment after the end, wrapping to index 0, and stops at
            // startSegment, so i is the start segment when the loop ends. With start (3, 2.0) and
            // end (1, 0.5) on 5 segments, the result is segment 1 after 0.5, segment 2 whole, then
            // segment 3 up to 2.0.
            while (i != this.startSegment)
            {
                outerPath.Add(DSegment2D.Duplicate(this.path[i]));
                if (++i == this.path.Count) i = 0;
            }
            // finally, add in any partial segment to the start of the range
            if(this.startPosition > 0)
            {
                // A startPosition at or past the segment length keeps the whole start segment.
                if (this.startPosition < this.path[i].Length2D())
                    outerPath.Add(this.path[i].GetUntil(this.startPosition));
                else
                    outerPath.Add(DSegment2D.Duplicate(this.path[i]));
            }
            return outerPath;
        }

        /// <summary>
        /// Creates a set of segments containing the path inside a range.
        /// </summary>
        /// <returns>A set of segments that are inside the range.</returns>
        internal IList<DSegment2D> GetInsidePath()
        {
            if (this.complete)
                return DSegment2D.Duplicate(this.path);

            List<DSegment2D> innerPath = new List<DSegment2D>();
            // On one segment with startPosition not past endPosition, the inside is the single
            // piece between the two positions. A wrapped single-segment range falls through to the
            // general walk, which then circles the whole path and returns the tail of that
            // segment, every other segment, and its head.
            if (this.startSegment == this.endSegment && this.startPosition <= this.endPosition)
            {
                // special case of whole segment, add in changes.
                DSegment2D newSeg = this.path[this.startSegment];
                if (this.endPosition < newSeg.Length2D())
                    newSeg = newSeg.GetUntil(this.endPosition);
                if (this.startPosition > 0)
                    newSeg = newSeg.GetRemainderAfter(this.startPosition);
                innerPath.Add(newSeg);
                return innerPath;
            }
            // add in any remainder of the starting segment
            if(this.startPosition < this.path[this.startSegment].Length2D())
            {
                if (this.startPosition > 0)
                    innerPath.Add(this.path[this.startSegment].GetRemainderAfter(this.startPosition));
                else
                    innerPath.Add(DSegment2D.Duplicate(this.path[this.startSegment]));
            }
            // add in the whole segments in the middle
            int i = this.startSegment + 1;
            if (i == this.path.Count) i = 0;
            // Mirrors the outside walk: from the segment after the start, wrapping at path.Count,
            // until endSegment, leaving i on the end segment for the final partial piece.
            while (i != this.endSegment)
            {
                innerPath.Add(DSegment2D.Duplicate(this.path[i]));
                if (++i == this.path.Count) i = 0;
            }
            // finally, add in the start of the ending segment (if any)
            if(this.endPosition > 0)
            {
                // An endPosition at or past the segment length takes the end segment whole; an
                // endPosition of 0 adds nothing from it.
                if (this.endPosition < this.path[i].Length2D())
                    innerPath.Add(this.path[i].GetUntil(this.endPosition));
                else
                    innerPath.Add(DSegment2D.Duplicate(this.path[i]));
            }
            return innerPath;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the bounds as given and keeps a reference to path rather than a copy; Complete
        /// starts false.
        /// </summary>
        public Range(int startSegment, double startPosition, int endSegment, double endPosition, IList<DSegment2D> path)
        {
            this.startSegment = startSegment;
            this.startPosition = startPosition;
            this.endSegment = endSegment;
            this.endPosition = endPosition;
            this.path = path;
        }
        #endregion
    }
}
