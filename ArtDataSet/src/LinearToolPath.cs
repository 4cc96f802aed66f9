/*
 * Toolpath of lines and arcs that also holds a toolpathing strategy and a list of bridges. Each
 * bridge is placed by a segment index, a start distance along that segment and a length.
 * GetBridgeInfo turns a bridge into its start and end points on the path, walking on past segment
 * ends and wrapping from the last segment to the first.
 */
using System.Collections.Generic;
using ArtGeometry;
using SettingsData.Toolpathing;
using System.Diagnostics;

namespace ArtDataSet
{
    /// <summary>
    /// A LinearToolpath should be all that's needed for a pocketed toolpath.
    /// For an outside-cut product, it is necessary to create a special
    /// class to hold the leadin/leadout parameters and the points that
    /// tie to the part
    /// </summary>
    public partial class LinearToolPath : ToolPath
    {
        /// <summary>
        /// Starts as an empty list rather than null, so Bridges can be read and added to on a new
        /// path; the setter can still replace it.
        /// </summary>
        private List<Bridge> _bridges = new List<Bridge>();
        private ToolpathingStrategy strategy;

        [DebuggerStepThrough()]
        public LinearToolPath()
        {

        }
        /// <summary>
        /// Copies the strategy and adds duplicated segments. The source's bridges go into this
        /// path's own list, and both the cleanup and V-cut reverse flags are taken over.
        /// </summary>
        public LinearToolPath(LinearToolPath other)
        {
            strategy = new ToolpathingStrategy(other.strategy);
            foreach (DSegment2D segment in other)
                this.Add(DSegment2D.Duplicate(segment));
            foreach (Bridge bridge in other.Bridges)
                this.Bridges.Add(bridge);
            IsCleanupPass = other.IsCleanupPass;
            IsVCutReversePath = other.IsVCutReversePath;
        }

        public LinearToolPath(IEnumerable<DSegment2D> segments)
            :
            base(segments)
        {
        }

        
        /// <summary>
        /// Each point is found by distance along a segment. Lines step from Position along the unit
        /// displacement; arcs turn distance/Radius radians from their start angle, in the sense
        /// given by the sign of the included angle. Any segment that is not a DLine2D is cast to
        /// DArc2D. The start point assumes StartPosition lies on the bridge's own segment.
        /// </summary>
        public void GetBridgeInfo(Bridge bridge, out DPoint2D startPoint, out double startTangentRadians, out DPoint2D endPoint, out double endTangentRadians)
        {
            startTangentRadians = 0;
            endTangentRadians = 0;
            DSegment2D segment = this[bridge.Segment];
            if (segment is DLine2D)
            {
                DLine2D line = (DLine2D)segment;
                startPoint = new DPoint2D(line.Displacement.Normalized().Times(bridge.StartPosition).Plus(line.Position));
            }
            else
            {
                DArc2D arc = (DArc2D)segment;
                double arcLength = bridge.StartPosition / arc.Radius;
                if (arc.IncludedAngleInRadians < 0)
                    arcLength = -arcLength;
                Vector2D startPoint_ = arc.Centre.ToVector2D().Plus(new Vector2D(arc.StartAngleInRadians + arcLength).Times(arc.Radius));
                startPoint = new DPoint2D(startPoint_);
            }

            // The end distance is measured from the start of the bridge's segment. Example: start
            // 8 and length 5 on a segment 10 long give 13, so the end is 3 along the next segment.
            double length = bridge.StartPosition + bridge.Length;
            int endSegment = bridge.Segment;
            while (length > Methods.Length2D(segment))
            {
                length -= Methods.Length2D(segment);
                if (++endSegment == Count)
                    endSegment = 0;
                segment = this[endSegment];
            }
            if (segment is DLine2D)
            {
                DLine2D line = (DLine2D)segment;
                endPoint = new DPoint2D(line.Displacement.Normalized().Times(length).Plus(line.Position));
            }
            else
            {
                DArc2D arc = (DArc2D)segment;
                double arcLength = length / arc.Radius;
                if (arc.IncludedAngleInRadians < 0)
                    arcLength = -arcLength;
                Vector2D endPoint_ = arc.Centre.ToVector2D().Plus(new Vector2D(arc.StartAngleInRadians + arcLength).Times(arc.Radius));
                endPoint = new DPoint2D(endPoint_);
            }
        }

        public List<Bridge> Bridges
        {
            [DebuggerStepThrough()]
            get { return _bridges; }
            [DebuggerStepThrough()]
            set { _bridges = value; }
        }

        public ToolpathingStrategy Strategy
        {
            [DebuggerStepThrough()]
            get { return strategy; }
            [DebuggerStepThrough()]
            set { strategy = value; }
        }

        
    }
}
