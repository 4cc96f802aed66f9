/*
 * Extends a linear toolpath with what a closed cut needs: where on the contour cutting begins,
 * optional leadin and leadout moves, and links to neighbouring toolpaths. The start is held as a
 * segment index plus a distance along that segment. LeadinSegment and LeadoutSegment read the
 * cutting direction from the strategy's main tool and pass it to CalculateLeadin or
 * CalculateLeadout. The leadout is placed after walking the overburn distance from the start with
 * GetNextPoint. StartPoint, EndPoint and ConnectionPoint build on those segments, and fall back to
 * points on the contour itself when no lead move applies.
 */
using System;
using System.Collections.Generic;
using SettingsData.Toolpathing;
using ArtGeometry;

namespace ArtDataSet
{
    public partial class ClosedToolPath : LinearToolPath
    {
        /// <summary>
        /// Kept as a private copy when set through Leadin; the constructors that take parameters
        /// store the caller's object as given.
        /// </summary>
        LeadinParameters _leadin;
        LeadoutParameters _leadout;
        /// <summary>
        /// Index into this path's segment list of the segment where cutting starts; together with
        /// _startPositionOnSegment it fixes the start on the contour.
        /// </summary>
        int _startSegmentNumber;
        /// <summary>
        /// Distance along the start segment, in the same units as Methods.Length2D, since
        /// GetNextPoint and EndPoint compare it with segment lengths.
        /// </summary>
        double _startPositionOnSegment;
        LinkData _previousLink = null;
        LinkData _nextLink = null;

        #region Constructors
        public ClosedToolPath()
        {
        }
        /// <summary>
        /// Gives the copy its own lead parameter objects, so edits to the copy's leads don't reach
        /// the original; segments and strategy are copied by the base constructor.
        /// </summary>
        public ClosedToolPath(ClosedToolPath other)
            : base(other)
        {
            _startPositionOnSegment = other._startPositionOnSegment;
            _startSegmentNumber = other._startSegmentNumber;
            if (other._leadin != null)
                _leadin = new LeadinParameters(other._leadin);
            if (other._leadout != null)
                _leadout = new LeadoutParameters(other._leadout);
        }
        public ClosedToolPath(ICollection<DSegment2D> segments, LeadinParameters leadinParams, int startSegmentNumber, double startPositionOnSegment)
            : base(segments)
        {
            _leadin = leadinParams;
            _startSegmentNumber = startSegmentNumber;
            _startPositionOnSegment = startPositionOnSegment;
        }
        public ClosedToolPath(ICollection<DSegment2D> segments, LeadinParameters leadinParams, LeadoutParameters leadoutParams, int startSegmentNumber, double startPositionOnSegment)
            : base(segments)
        {
            _leadin = leadinParams;
            _leadout = leadoutParams;
            _startSegmentNumber = startSegmentNumber;
            _startPositionOnSegment = startPositionOnSegment;
        }
        #endregion

        /// <summary>
        /// Builds the leadin move that ends where the cut starts on the contour, or returns null
        /// when none applies. The arc type bends tangentially into the contour; the straight type
        /// comes in at leadin.Angle degrees off the tangent; counterClockwise sets the sense of
        /// rotation.
        /// </summary>
        public DSegment2D CalculateLeadin(LeadinParameters leadin, int startSegmentNumber, double startPositionOnSegment, bool counterClockwise)
        {
            // A single segment whose two ends coincide is treated as a drilled hole and gets no
            // leadin.
            if ((this.Count == 1) && (this[0].P1 == this[0].P2))
                return null;            // Drilled hole.

            // A tool whose type has no HasLeadin property, found by reflection, never gets a
            // leadin, whatever the parameters say.
            if ((leadin.Type == LeadinType.None) || (leadin.Length == 0) || (Strategy.MainTool.GetType().GetProperty(ToolParameter.HasLeadin.Name) == null))
                return null;

            DPoint2D startPoint = Methods.GetPoint2D(this[startSegmentNumber], startPositionOnSegment);
            Vector2D startTangent = Methods.TangentAt2D(this[startSegmentNumber], startPositionOnSegment);

            switch (leadin.Type)
            {
                case LeadinType.Arc:        // Arc, tangential
                    // Radius from arc length and swept angle in degrees: r = L / (A·π/180). Length
                    // 10 and Angle 90 give 20/π ≈ 6.37, so the quarter arc is 10 long. An Angle of
                    // 0 gives infinity and drops to the straight case.
                    double radius = leadin.Length / leadin.Angle * 180 / Math.PI;
                    if (double.IsInfinity(radius) || double.IsNaN(radius))
                        goto case LeadinType.Straight;
                    // The centre lies one radius along the tangent turned 90 degrees, so the arc
                    // meets the contour tangentially at startPoint.
                    Vector2D radial = startTangent.Rotate90();
                    DPoint2D centre = new DPoint2D(startPoint.ToVector2D().Plus(radial.Times(radius)));
                    DArc2D arc;
                    // The start angle points from the centre back to startPoint, so the arc begins
                    // there; the sign of the sweep follows the cutting direction.
                    if (counterClockwise)
                        arc = new DArc2D(centre, radius, Math.Atan2(-radial.Y, -radial.X), (leadin.Angle / 180 * Math.PI));
                    else
                        arc = new DArc2D(centre, radius, Math.Atan2(-radial.Y, -radial.X), -(leadin.Angle / 180 * Math.PI));
                    // After Swap the arc is used like the straight leadin, whose P2 is startPoint:
                    // ConnectionPoint reads P2 and StartPoint reads P1.
                    arc.Swap();
                    return arc;
                case LeadinType.Straight:       // Straight line, angled.  A 0 degree leadin is tangential.
                    double theta;
                    // Direction of the outer end: the tangent plus Angle when counterclockwise,
                    // otherwise the reversed tangent minus Angle, both in radians.
                    if (counterClockwise)
                        theta = Math.Atan2(startTangent.Y, startTangent.X) + (leadin.Angle / 180 * Math.PI);
                    else
                        theta = Math.Atan2(-startTangent.Y, -startTangent.X) - (leadin.Angle / 180 * Math.PI);
                    // The line runs from the point Length away along theta to startPoint.
                    return new DLine2D(new DPoint2D(startPoint.ToVector2D().Plus(new Vector2D(theta).Times(leadin.Length))), startPoint);
                default:
                    throw new InvalidOperationException("No such type of leadin");
            }
        }

        /// <summary>
        /// Counterpart of CalculateLeadin for the end of the cut: the move starts at the given
        /// contour position and leads away from it. The sweep signs and the choice of straight-line
        /// direction are the opposite of the leadin's, and the arc is not swapped, so its first
        /// point lies on the contour.
        /// </summary>
        public DSegment2D CalculateLeadout(LeadoutParameters leadout, int endSegmentNumber, double endPositionOnSegment, bool counterClockwise)
        {
            if ((this.Count == 1) && (this[0].P1 == this[0].P2))
                return null;            // Drilled hole.

            if ((leadout.Type == LeadinType.None) || (leadout.Length == 0) || (Strategy.MainTool.GetType().GetProperty(ToolParameter.HasLeadout.Name) == null))
                return null;

            DPoint2D endPoint = Methods.GetPoint2D(this[endSegmentNumber],  endPositionOnSegment);
            Vector2D endTangent = Methods.TangentAt2D(this[endSegmentNumber], endPositionOnSegment);

            switch (leadout.Type)
            {
                case LeadinType.Arc:        // Arc, tangential
                    // Same length-to-radius rule as the leadin; an Angle of 0 falls through to a
                    // straight leadout.
                    double radius = leadout.Length / leadout.Angle * 180 / Math.PI;
                    if (double.IsInfinity(radius) || double.IsNaN(radius))
                        goto case LeadinType.Straight;
                    Vector2D radial = endTangent.Rotate90();
                    DPoint2D centre = new DPoint2D(endPoint.ToVector2D().Plus(radial.Times(radius)));
                    DArc2D arc;
                    if (counterClockwise)
                        arc = new DArc2D(centre, radius, Math.Atan2(-radial.Y, -radial.X), -(leadout.Angle / 180 * Math.PI));
                    else
                        arc = new DArc2D(centre, radius, Math.Atan2(-radial.Y, -radial.X), (leadout.Angle / 180 * Math.PI));
                    return arc;
                case LeadinType.Straight:       // Straight line, angled.  A 0 degree leadout is tangential.
                    double theta;
                    if (!counterClockwise)
                        theta = Math.Atan2(endTangent.Y, endTangent.X) + (leadout.Angle / 180 * Math.PI);
                    else
                        theta = Math.Atan2(-endTangent.Y, -endTangent.X) - (leadout.Angle / 180 * Math.PI);
                    // Line from endPoint out to the point Length away along theta.
                    return new DLine2D(endPoint, new DPoint2D(endPoint.ToVector2D().Plus(new Vector2D(theta).Times(leadout.Length))));
                default:
                    throw new InvalidOperationException("No such type of leadout");
            }
        }

        public int StartSegmentNumber
        {
            get { return _startSegmentNumber; }
            set { _startSegmentNumber = value; }
        }

        public double StartPositionOnSegment
        {
            get { return _startPositionOnSegment; }
            set { _startPositionOnSegment = value; }
        }

        public LeadinParameters Leadin
        {
            get { return _leadin; }
            // Stores a copy, so later changes to the caller's parameters have no effect; null
            // clears the leadin.
            internal set { _leadin = value != null ? new LeadinParameters(value) : null; }
        }

        public LeadoutParameters Leadout
        {
            get { return _leadout; }
            internal set { _leadout = value != null ? new LeadoutParameters(value) : null; }
        }

        /// <summary>
        /// Recomputed on every read from the current parameters and tool settings; ReverseDirection
        /// counts as false when the tool gives no value.
        /// </summary>
        public DSegment2D LeadinSegment
        {
            get
            {
                if (_leadin == null)
                    return null;
                bool counterClockwise = false;
                object val = ToolParameter.GetPropertyValue(this.Strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
                if (val != null)
                    counterClockwise = (bool)val;
                return CalculateLeadin(this._leadin, _startSegmentNumber, _startPositionOnSegment, counterClockwise);
            }
        }

        public DSegment2D LeadoutSegment
        {
            get
            {
                // Unlike LeadinSegment, this checks the type and HasLeadout up front, so the
                // overburn walk doesn't run when no leadout would come of it.
                if ((_leadout == null) || (_leadout.Type == LeadinType.None) || (Strategy.MainTool.GetType().GetProperty(ToolParameter.HasLeadout.Name) == null))
                    return null;
                bool counterClockwise = false;
                object val = ToolParameter.GetPropertyValue(this.Strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
                if (val != null)
                    counterClockwise = (bool)val;
                // The cut runs past its start by the overburn; in reverse direction the negated
                // value makes the walk go backwards through the segment order.
                double overburn = GetOverburn();
                if (counterClockwise)
                    overburn = -overburn;
                int endSegmentNumber;
                double endPositionOnSegment;
                // Example: start on segment 2 at 5, overburn 3, segment 2 of length 6:
                // GetNextPoint lands on segment 3 at 2, which is where the leadout begins.
                GetNextPoint(this, _startSegmentNumber, _startPositionOnSegment, overburn, out endSegmentNumber, out endPositionOnSegment);
                return CalculateLeadout(this._leadout, endSegmentNumber, endPositionOnSegment, counterClockwise);
            }
        }

        /// <summary>
        /// With a leadin the tool enters at the leadin's outer end, P1; otherwise it enters at the
        /// start position on the contour.
        /// </summary>
        public override DPoint3D StartPoint
        {
            get
            {
                DSegment2D leadinSegment = LeadinSegment;
                if (leadinSegment != null)
                    return leadinSegment.P13D;
                return Methods.GetPoint3D(this[StartSegmentNumber], StartPositionOnSegment);
            }
        }

        /// <summary>
        /// Outer end of the leadout when there is one; otherwise the contour point reached by
        /// walking the signed overburn from the start.
        /// </summary>
        public override DPoint3D EndPoint
        {
            get
            {
                DSegment2D leadoutSegment = LeadoutSegment;
                if (leadoutSegment != null)
                    return leadoutSegment.P23D;
                bool counterClockwise = false;
                object val = ToolParameter.GetPropertyValue(this.Strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
                if (val != null)
                    counterClockwise = (bool)val;
                double overburn = GetOverburn();
                if (counterClockwise)
                    overburn = -overburn;
                int endSegmentNumber = StartSegmentNumber;
                double endPositionOnSegment = StartPositionOnSegment;
                // Same forward and backward walk as GetNextPoint, with the
                // reversed-direction sign flip used in LeadoutSegment.
                if (overburn > 0)
                {
                    endPositionOnSegment += overburn;
                    double segmentLength = Methods.Length2D(this[endSegmentNumber]);
                    // Forward example: at 4 on a segment 6 long, an overburn of 5 gives 9, so the
                    // end is 3 along the next segment; after the last segment the walk wraps to
                    // segment 0.
                    while (endPositionOnSegment > segmentLength)
                    {
                        endPositionOnSegment -= segmentLength;
                        ++endSegmentNumber;
                        if (endSegmentNumber == Count)
                            endSegmentNumber = 0;
                        segmentLength = Methods.Length2D(this[endSegmentNumber]);
                    }
                }
                else if (overburn < 0)
                {
                    endPositionOnSegment += overburn;
                    // Backward example: at 1 on segment 0 with an overburn of -3 the position
                    // becomes -2; the walk wraps to the last segment and adds its length, say 5,
                    // ending at 3.
                    while (endPositionOnSegment < 0)
                    {
                        if (endSegmentNumber == 0)
                            endSegmentNumber = Count;
                        --endSegmentNumber;
                        endPositionOnSegment += Methods.Length2D(this[endSegmentNumber]);
                    }
                }
                return Methods.GetPoint3D(this[endSegmentNumber], endPositionOnSegment);
            }
        }

        /// <summary>
        /// Point where the leadin joins the contour; this is the contour start point itself when
        /// there is no leadin.
        /// </summary>
        public DPoint3D ConnectionPoint
        {
            get
            {
                DSegment2D leadinSegment = LeadinSegment;
                if (leadinSegment == null)
                    return Methods.GetPoint3D(this[StartSegmentNumber], StartPositionOnSegment);
                return leadinSegment.P23D;
            }
        }

        public LinkData PreviousLink
        {
            get { return _previousLink; }
            internal set { _previousLink = value; }
        }

        public LinkData NextLink
        {
            get { return _nextLink; }
            internal set { _nextLink = value; }
        }

        /// <summary>
        /// Distance the cut runs past its start, read from the main tool with defaults of 0
        /// overburn, 1 pass, 0 depth and no spiral. With a continuous spiral over several passes,
        /// one pass's share of the depth is added: overburn 2, depth 6 and 3 passes give 4.
        /// </summary>
        private double GetOverburn()
        {
            double overburn = 0;
            object val = ToolParameter.GetPropertyValue(Strategy.MainTool, ToolParameter.Overburn.Name, typeof(double));
            if (val != null)
                overburn = (double)val;

            int numberOfPasses = 1;
            val = ToolParameter.GetPropertyValue(Strategy.MainTool, ToolParameter.NumberOfPasses.Name, typeof(int));
            if (val != null)
                numberOfPasses = (int)val;
            double depth = 0;
            val = ToolParameter.GetPropertyValue(Strategy.MainTool, ToolParameter.Depth.Name, typeof(double));
            if (val != null)
                depth = (double)val;
            bool continuousSpiral = false;
            val = ToolParameter.GetPropertyValue(Strategy.MainTool, ToolParameter.ContinuousSpiral.Name, typeof(bool));
            if (val != null)
                continuousSpiral = (bool)val;
            if (continuousSpiral && (numberOfPasses > 1))
                overburn += depth / numberOfPasses;
            return overburn;
        }

    }
}
