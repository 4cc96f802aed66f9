using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ArtGeometry;

namespace ArtToolPath
{
    /// <summary>
    /// Maps a drawing area onto a panel's pixels: the area fills the panel less the margin on
    /// every side, keeps its proportions, is centred, and has Y pointing up.
    /// </summary>
    internal class ViewTransform
    {
        /// <summary>Radius in pixels of the arcs DrawArrowArc draws.</summary>
        private const float ArrowArcRadius = 12f;

        private readonly double scale;
        private readonly double offsetX;
        private readonly double offsetY;
        private readonly int height;

        public ViewTransform(double minX, double minY, double maxX, double maxY, int width, int height, int margin)
        {
            double spanX = Math.Max(maxX - minX, 1e-9);
            double spanY = Math.Max(maxY - minY, 1e-9);
            double usableX = Math.Max(width - 2 * margin, 1);
            double usableY = Math.Max(height - 2 * margin, 1);
            scale = Math.Min(usableX / spanX, usableY / spanY);
            offsetX = (width - spanX * scale) / 2 - minX * scale;
            offsetY = (height - spanY * scale) / 2 - minY * scale;
            this.height = height;
        }

        public Point GetGraphPoint(double x, double y)
        {
            PointF p = ToPanel(x, y);
            return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
        }

        private PointF ToPanel(double x, double y)
        {
            return new PointF((float)(x * scale + offsetX), (float)(height - (y * scale + offsetY)));
        }

        /// <summary>
        /// Draws the closed polygon through the points ({x, y} each).
        /// </summary>
        public void DrawShape(Graphics g, Pen pen, IList<double[]> points)
        {
            if (points == null || points.Count < 2)
                return;
            PointF[] panel = new PointF[points.Count];
            for (int i = 0; i < points.Count; i++)
                panel[i] = ToPanel(points[i][0], points[i][1]);
            g.DrawPolygon(pen, panel);
        }

        /// <summary>
        /// Draws each segment: lines straight, arcs as arcs.
        /// </summary>
        public void DrawLine(Graphics g, Pen pen, IList<DSegment2D> segments)
        {
            if (segments == null)
                return;
            foreach (DSegment2D segment in segments)
            {
                DArc2D arc = segment as DArc2D;
                if (arc != null && !double.IsInfinity(arc.Radius) && arc.IncludedAngleInRadians != 0)
                {
                    PointF c = ToPanel(arc.Centre.X, arc.Centre.Y);
                    float r = (float)(arc.Radius * scale);
                    if (r >= 0.5f)
                    {
                        // Y points down on the panel, so the angles turn the other way.
                        g.DrawArc(pen, c.X - r, c.Y - r, 2 * r, 2 * r,
                            (float)(-arc.StartAngleInDegrees), (float)(-arc.IncludedAngleInDegrees));
                        continue;
                    }
                }
                g.DrawLine(pen, ToPanel(segment.P1.X, segment.P1.Y), ToPanel(segment.P2.X, segment.P2.Y));
            }
        }

        /// <summary>
        /// Draws a small arc round the marker's centre, from its start angle through its included
        /// angle (radians), with an arrow head at the end.
        /// </summary>
        public void DrawArrowArc(Graphics g, Pen pen, ArrowArcAngle arrow)
        {
            PointF c = ToPanel(arrow.Centre.X, arrow.Centre.Y);
            using (Pen arrowPen = (Pen)pen.Clone())
            {
                arrowPen.CustomEndCap = new AdjustableArrowCap(3, 3);
                float start = (float)(-arrow.StartAngle * 180.0 / Math.PI);
                float sweep = (float)(-arrow.IncludedAngle * 180.0 / Math.PI);
                if (Math.Abs(sweep) < 0.01f)
                    return;
                g.DrawArc(arrowPen, c.X - ArrowArcRadius, c.Y - ArrowArcRadius, 2 * ArrowArcRadius, 2 * ArrowArcRadius, start, sweep);
            }
        }
    }
}
