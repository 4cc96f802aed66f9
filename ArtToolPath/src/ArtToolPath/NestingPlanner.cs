using System;
using System.Collections.Generic;
using System.ComponentModel;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;

namespace ArtToolPath
{
    /// <summary>
    /// Line fills: parallel lines at the engraving angle, a step apart, inside a shape's outline
    /// and outside its holes, joined end to end where the join stays inside the shape.
    /// </summary>
    internal sealed class NestingPlanner
    {
        private ArtTSDataBase database;
        private BackgroundWorker worker;
        private int total;
        private int done;

        public NestingPlanner(ArtTSDataBase database, BackgroundWorker worker)
        {
            this.database = database;
            this.worker = worker;
        }

        /// <summary>
        /// Fills every closed shape of the selection (complex shapes through their components)
        /// and returns the fills added, as (shape, fill index).
        /// </summary>
        public IList<KeyValuePair<Entity, int>> EngraveSelection(EngravingStrategy strategy)
        {
            List<Entity> pending = new List<Entity>(database.Selection);
            total = EngravingPlanner.CountPaths(pending);
            done = 1;
            List<KeyValuePair<Entity, int>> result = new List<KeyValuePair<Entity, int>>();
            while (pending.Count > 0)
            {
                Entity entity = pending[0];
                pending.RemoveAt(0);
                ClosedShape shape = entity as ClosedShape;
                if (shape != null)
                {
                    result.AddRange(EngraveShape(shape, strategy));
                    if (worker != null)
                    {
                        worker.ReportProgress(done * 100 / Math.Max(1, total), done + "/" + total);
                        if (worker.CancellationPending)
                            return result;
                    }
                    done++;
                }
                else if (entity is IComplexShape)
                {
                    pending.InsertRange(0, ((IComplexShape)entity).ComponentShapes);
                }
            }
            return result;
        }

        private IList<KeyValuePair<Entity, int>> EngraveShape(ClosedShape shape, EngravingStrategy strategy)
        {
            if (strategy.Tool == null)
                throw new InvalidOperationException(StringLookup.wa(-147099906));
            List<KeyValuePair<Entity, int>> result = new List<KeyValuePair<Entity, int>>();
            strategy.ResetMaterialDepth(Globals.GetWorkSheetMaterial(shape.SheetNumber).Thickness);
            double width = (double)ToolParameter.GetPropertyValue(strategy.Tool, ToolParameter.CutWidth.Name, typeof(double));
            double angle = strategy.EngravingAngle / 180d * Math.PI - shape.DTheta;
            List<IList<DSegment2D>> islands = new List<IList<DSegment2D>>();
            foreach (ClosedShape hole in shape.Holes)
                islands.Add(hole.Segments);
            // Overlap is a percentage of the cut width.
            int stepPercent = (int)Math.Round(100 - strategy.Overlap);
            IList<DSegment2D> path = GetFillPath(shape.Segments, islands, angle, width, stepPercent, ToolPathingTool.ToolpathingTolerance);
            if (path.Count == 0)
                return result;
            lock (shape.ToolPathLockObject)
            {
                Engraving fill = new Engraving(path);
                fill.Strategy = new EngravingStrategy(strategy);
                result.Add(database.AddFill(shape, fill));
            }
            return result;
        }

        /// <summary>
        /// The fill lines of the area inside outline and outside the islands: lines at angle
        /// (radians), stepPercent of offset apart, each cut where it crosses a boundary. Lines
        /// follow on as a zig-zag; a join is added between two lines where it stays inside.
        /// </summary>
        public static IList<DSegment2D> GetFillPath(IList<DSegment2D> outline, IList<IList<DSegment2D>> islands, double angle, double offset, int stepPercent, double tolerance)
        {
            List<DSegment2D> result = new List<DSegment2D>();
            double step = offset * stepPercent / 100.0;
            if (outline == null || outline.Count == 0 || step <= 0)
                return result;
            // The boundary as straight edges, turned so that the fill lines run along X.
            List<DLine2D> edges = new List<DLine2D>();
            List<IList<DSegment2D>> boundaries = new List<IList<DSegment2D>>();
            boundaries.Add(outline);
            if (islands != null)
                boundaries.AddRange(islands);
            foreach (IList<DSegment2D> boundary in boundaries)
            {
                foreach (DSegment2D segment in boundary)
                {
                    DSegment2D turned = DSegment2D.Duplicate(segment);
                    turned.Rotate(-angle);
                    DArc2D arc = turned as DArc2D;
                    if (arc != null && arc.Bulge != 0)
                        edges.AddRange(Methods.ToLines(arc, Math.Max(tolerance, 1e-6), Math.PI / 18));
                    else
                        edges.Add(new DLine2D(turned.P1, turned.P2));
                }
            }
            double minY = double.MaxValue, maxY = double.MinValue;
            foreach (DLine2D edge in edges)
            {
                minY = Math.Min(minY, Math.Min(edge.P1.Y, edge.P2.Y));
                maxY = Math.Max(maxY, Math.Max(edge.P1.Y, edge.P2.Y));
            }
            // Each span is the part of one line inside the area.
            List<DLine2D> spans = new List<DLine2D>();
            List<int> rows = new List<int>();
            int row = 0;
            for (double y = minY + step / 2; y < maxY; y += step, row++)
            {
                List<double> xs = new List<double>();
                foreach (DLine2D edge in edges)
                {
                    double y1 = edge.P1.Y, y2 = edge.P2.Y;
                    if ((y1 <= y && y2 > y) || (y2 <= y && y1 > y))
                        xs.Add(edge.P1.X + (y - y1) / (y2 - y1) * (edge.P2.X - edge.P1.X));
                }
                xs.Sort();
                for (int i = 0; i + 1 < xs.Count; i += 2)
                {
                    if (xs[i + 1] - xs[i] <= tolerance)
                        continue;
                    spans.Add(new DLine2D(xs[i], y, xs[i + 1], y));
                    rows.Add(row);
                }
            }
            // Zig-zag: from the end of each span, on to the nearest end of a span not yet cut,
            // rows nearest first.
            bool[] used = new bool[spans.Count];
            DPoint2D at = null;
            for (int n = 0; n < spans.Count; n++)
            {
                int best = -1;
                bool bestReversed = false;
                double bestDistance = double.MaxValue;
                for (int i = 0; i < spans.Count; i++)
                {
                    if (used[i])
                        continue;
                    if (at == null)
                    {
                        best = i;
                        break;
                    }
                    double d1 = DPoint2D.Distance(at, spans[i].P1);
                    double d2 = DPoint2D.Distance(at, spans[i].P2);
                    double d = Math.Min(d1, d2);
                    if (d < bestDistance - tolerance)
                    {
                        bestDistance = d;
                        best = i;
                        bestReversed = d2 < d1;
                    }
                }
                used[best] = true;
                DLine2D span = bestReversed ? new DLine2D(spans[best].P2, spans[best].P1) : spans[best];
                if (at != null && IsInside(edges, at, span.P1))
                    result.Add(new DLine2D(at, span.P1));
                result.Add(span);
                at = span.P2;
            }
            foreach (DSegment2D segment in result)
                segment.Rotate(angle);
            return result;
        }

        /// <summary>
        /// Whether the straight join from a to b crosses no edge and its middle is inside.
        /// </summary>
        private static bool IsInside(List<DLine2D> edges, DPoint2D a, DPoint2D b)
        {
            foreach (DLine2D edge in edges)
            {
                if (Crosses(a, b, edge.P1, edge.P2))
                    return false;
            }
            double mx = (a.X + b.X) / 2, my = (a.Y + b.Y) / 2;
            bool inside = false;
            foreach (DLine2D edge in edges)
            {
                double y1 = edge.P1.Y, y2 = edge.P2.Y;
                if ((y1 <= my && y2 > my) || (y2 <= my && y1 > my))
                {
                    double x = edge.P1.X + (my - y1) / (y2 - y1) * (edge.P2.X - edge.P1.X);
                    if (x > mx)
                        inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// Whether segments ab and cd cross at a point inside both (touching ends do not count).
        /// </summary>
        private static bool Crosses(DPoint2D a, DPoint2D b, DPoint2D c, DPoint2D d)
        {
            double d1 = Cross(c, d, a), d2 = Cross(c, d, b), d3 = Cross(a, b, c), d4 = Cross(a, b, d);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }

        private static double Cross(DPoint2D o, DPoint2D p, DPoint2D q)
        {
            return (p.X - o.X) * (q.Y - o.Y) - (p.Y - o.Y) * (q.X - o.X);
        }
    }
}
