/*
 * Base for all toolpaths: a list of 2D segments with an optional link to another toolpath used as
 * its cleanup pass. GetNextPoint measures a signed distance along the path from a position given
 * as a segment index plus a distance along that segment, and treats the path as a closed loop.
 */
using System;
using System.Collections.Generic;
using ArtGeometry;

namespace ArtDataSet
{
    /// <summary>
    /// A ToolPath contains line segment information.  A ToolPath can be closed
    /// or open, it doesn't matter.  It is up to the property calculator to
    /// figure out how it might need to be compensated (for cam) or offset (for
    /// cam-less compensation)
    /// </summary>
    public abstract partial class ToolPath : List<DSegment2D>
    {
        private ToolPath cleanupPass;
        private bool isCleanupPass = false;

        public bool IsCleanupPass
        {
            get { return isCleanupPass; }
            set { isCleanupPass = value; }
        }

        public ToolPath CleanupPass
        {
            get { return cleanupPass; }
            set { cleanupPass = value; }
        }

        /// <summary>
        /// Unless overridden, these read the first and last segments, so an empty path throws.
        /// </summary>
        public virtual DPoint3D StartPoint
        {
            get { return base[0].P13D; }
        }
        public virtual DPoint3D EndPoint
        {
            get { return base[this.Count - 1].P23D; }
        }

        /// <summary>
        /// A positive inputLength walks forward and a negative one walks backward, wrapping at both
        /// ends of the list; the method returns the point reached, plus its segment and distance. A
        /// position exactly at a segment end stays on that segment. Forward example: starting at 5
        /// on a segment 6 long, a length of 3 gives 2 on the next segment.
        /// </summary>
        public static DPoint2D GetNextPoint(ToolPath toolPath, int startIndex, double startDisplacement,
                                            double inputLength, out int endIndex, out double endDisplacement)
        {
            if (inputLength >= 0)
            {
                double newLength = inputLength;
                endIndex = startIndex;
                double segmentLength = Methods.Length2D(toolPath[startIndex]);
                if (newLength + startDisplacement > segmentLength)
                {
                    newLength -= (segmentLength - startDisplacement);
                    endIndex++;
                    if (endIndex == toolPath.Count)
                        endIndex = 0;
                    segmentLength = Methods.Length2D(toolPath[endIndex]);
                    for (; segmentLength < newLength; segmentLength = Methods.Length2D(toolPath[endIndex]))
                    {
                        newLength -= segmentLength;

                        endIndex++;
                        if (endIndex == toolPath.Count)
                            endIndex = 0;
                    }
                    endDisplacement = newLength;
                }
                else
                    endDisplacement = newLength + startDisplacement;
            }
            else
            {
                // Backward example: at 2 on segment 0 with a length of -5 and a last segment 4
                // long, 3 is left after leaving segment 0, so the end is 4 - 3 = 1 along the last
                // segment.
                double newLength = -inputLength;
                endIndex = startIndex;
                if (newLength > startDisplacement)
                {
                    newLength -= startDisplacement;
                    endIndex--;
                    if (endIndex < 0)
                        endIndex = toolPath.Count - 1;
                    double segmentLength = Methods.Length2D(toolPath[endIndex]);
                    for (; segmentLength < newLength; segmentLength = Methods.Length2D(toolPath[endIndex]))
                    {
                        newLength -= segmentLength;
                        endIndex--;
                        if (endIndex < 0)
                            endIndex = toolPath.Count - 1;
                    }
                    endDisplacement = segmentLength - newLength;
                }
                else
                    endDisplacement = startDisplacement - newLength;
            }
            return Methods.GetPoint2D(toolPath[endIndex], endDisplacement);
        }

        public ToolPath()
        {
        }

        public ToolPath(IEnumerable<DSegment2D> segments)
            :
            base(segments)
        {
        }
    }
}
