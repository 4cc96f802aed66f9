using System;
using System.Collections.Generic;
using ArtDataSet;
using ArtGeometry;
using SettingsData.Toolpathing;

namespace DataTools
{
    public static partial class Methods
    {
        /// <summary>
        /// Finds where the lead-in of the closed toolpath goes for the location (x, y): the
        /// nearest point of the path, and the path's lead-in and lead-out parameters and moves
        /// there. With autoMoveLeadins, when a lead move there would cross one of shapesToAvoid,
        /// the start moves along the path, nearest first both ways, to the first place where
        /// neither move crosses any of them; when there is none the nearest point is kept.
        /// </summary>
        /// <param name="preserveLength">Whether the lead-in keeps its length; otherwise its length
        /// becomes the distance from (x, y) to the path.</param>
        public static void FindNearestLeadin(ClosedToolPath tp, double x, double y, bool preserveLength,
            bool autoMoveLeadins, IList<Entity> shapesToAvoid,
            out LeadinParameters leadin, out LeadoutParameters leadout,
            out int segmentIndex, out double positionOnSegment,
            out IList<DSegment2D> leadinSegments, out IList<DSegment2D> leadoutSegments, double tolerance)
        {
            DPoint2D location = new DPoint2D(x, y);
            DPoint2D nearest = ArtGeometry.Methods.FindNearestPoint2D(tp, location, out segmentIndex, out positionOnSegment);
            double distance = nearest == null ? double.MaxValue : DPoint2D.Distance(nearest, location);
            leadin = tp.Leadin == null ? null : new LeadinParameters(tp.Leadin);
            if (leadin != null && !preserveLength)
                leadin.Length = distance;
            leadout = tp.Leadout == null ? null : new LeadoutParameters(tp.Leadout);
            object reverseValue = ToolParameter.GetPropertyValue(tp.Strategy.MainTool, ToolParameter.ReverseDirection.Name, typeof(bool));
            bool reverse = reverseValue != null && (bool)reverseValue;

            LeadMoves(tp, leadin, leadout, segmentIndex, positionOnSegment, reverse, out leadinSegments, out leadoutSegments);
            if (!autoMoveLeadins || shapesToAvoid == null || shapesToAvoid.Count == 0 ||
                !Crosses(leadinSegments, leadoutSegments, shapesToAvoid))
                return;

            double length = ArtGeometry.Methods.Length2D(tp);
            double step = Math.Max(tolerance * 10, length / 72);
            for (double moved = step; moved <= length / 2; moved += step)
            {
                foreach (double along in new double[] { moved, -moved })
                {
                    int index;
                    double position;
                    ToolPath.GetNextPoint(tp, segmentIndex, positionOnSegment, along, out index, out position);
                    IList<DSegment2D> inMoves;
                    IList<DSegment2D> outMoves;
                    LeadMoves(tp, leadin, leadout, index, position, reverse, out inMoves, out outMoves);
                    if (!Crosses(inMoves, outMoves, shapesToAvoid))
                    {
                        segmentIndex = index;
                        positionOnSegment = position;
                        leadinSegments = inMoves;
                        leadoutSegments = outMoves;
                        return;
                    }
                }
            }
        }

        private static void LeadMoves(ClosedToolPath tp, LeadinParameters leadin, LeadoutParameters leadout, int index, double position,
            bool reverse, out IList<DSegment2D> leadinSegments, out IList<DSegment2D> leadoutSegments)
        {
            leadinSegments = new List<DSegment2D>();
            leadoutSegments = new List<DSegment2D>();
            DSegment2D move = leadin == null ? null : tp.CalculateLeadin(leadin, index, position, reverse);
            if (move != null)
                leadinSegments.Add(move);
            move = leadout == null ? null : tp.CalculateLeadout(leadout, index, position, reverse);
            if (move != null)
                leadoutSegments.Add(move);
        }

        /// <summary>
        /// Whether a lead move crosses the outline of one of the shapes, or starts inside a closed one.
        /// </summary>
        private static bool Crosses(IList<DSegment2D> leadinSegments, IList<DSegment2D> leadoutSegments, IList<Entity> shapes)
        {
            List<DSegment2D> moves = new List<DSegment2D>(leadinSegments);
            moves.AddRange(leadoutSegments);
            foreach (DSegment2D move in moves)
            {
                foreach (Entity shape in shapes)
                {
                    if (Intersections.Intersect(new DSegment2D[] { move }, shape.Segments).Count > 0)
                        return true;
                    if (shape is ClosedShape && ArtGeometry.Methods.IsWithin2D(shape.Segments, move.P1))
                        return true;
                }
            }
            return false;
        }
    }
}
