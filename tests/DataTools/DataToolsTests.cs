using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using ArtDataSet;
using ArtGeometry;
using DataTools;
using Xunit;
using static ToolShop.Tests.Shapes;

namespace ToolShop.Tests
{
    public class DataToolsTests
    {
        /// <summary>
        /// Values come as x,y pairs, and each pair after the first adds a line from the previous
        /// point. An odd count reads past the end of the array.
        /// </summary>
        private static OpenContour Contour(string layer, params double[] xy)
        {
            List<DSegment2D> segments = new List<DSegment2D>();
            for (int i = 2; i < xy.Length; i += 2)
                segments.Add(new DLine3D(xy[i - 2], xy[i - 1], 0, xy[i], xy[i + 1], 0));
            OpenContour contour = new OpenContour(segments);
            contour.Layer = layer;
            return contour;
        }

        [Fact]
        public void ProcessCommandSplitsModuleCommandAndParameters()
        {
            string module, command;
            string[] parameters;
            // Spaces are trimmed from each value, and the trailing comma yields a third, empty
            // parameter.
            DataTools.Methods.ProcessCommand("  Transform:MoveTo 10, 2.5 ,", out module, out command, out parameters);
            Assert.Equal("Transform", module);
            Assert.Equal("MoveTo", command);
            Assert.Equal(new[] { "10", "2.5", "" }, parameters);

            // Text without a colon has no module: module is null and the whole word becomes the
            // command.
            DataTools.Methods.ProcessCommand("redraw", out module, out command, out parameters);
            Assert.Null(module);
            Assert.Equal("redraw", command);
            Assert.Empty(parameters);
        }

        [Fact]
        public void CleanupJoinsOpenContoursOfOneLayerIntoClosedShapes()
        {
            ArtTSDataBase db = new ArtTSDataBase();
            // Two halves of a square, the second drawn the other way round, and a line on
            // another layer that touches them.
            OpenContour left = Contour("Cut", 10, 0, 0, 0, 0, 10, 10, 10);
            // This half starts where the left one starts and ends where it ends, so one of the two
            // must be reversed before they can join.
            OpenContour right = Contour("Cut", 10, 0, 10, 10);
            OpenContour mark = Contour("Mark", 10, 10, 20, 10);
            foreach (Entity e in new Entity[] { left, right, mark })
                db.Add(e);

            IList<Entity> result = CleanupTool.OpenContourJoining(db, new List<OpenContour> { left, right, mark });

            // The result is the joined square plus the mark. The mark touches the square at 10,10
            // but stays separate because it is on another layer.
            Assert.Equal(2, result.Count);
            ClosedShape square = Assert.Single(result.OfType<ClosedShape>());
            Assert.Equal("Cut", square.Layer);
            Assert.Equal(100, Math.Abs(DSegment2D.Area(square.Segments)), 6);
            Assert.Same(mark, result.OfType<OpenContour>().Single());
            // The database now holds only the square and the mark, because the two halves were
            // replaced rather than kept.
            Assert.Equal(2, db.Entities.Count);
        }

        [Fact]
        public void ArcCleanupMergesChordsIntoArcsAndKeepsTheShapeClosed()
        {
            ArtTSDataBase db = new ArtTSDataBase();
            // A half disc: 90 chords of a radius 50 arc, each within the 0.01 cleanup
            // tolerance of it, and the diameter closing it.
            List<DSegment2D> segments = new List<DSegment2D>();
            for (int i = 0; i < 90; i++)
            {
                // Each chord spans pi/90, which is 2 degrees. Its greatest distance from the arc
                // is 50 × (1 − cos 1°), about 0.0076, which is inside 0.01.
                double a1 = i * Math.PI / 90, a2 = (i + 1) * Math.PI / 90;
                segments.Add(new DLine3D(50 * Math.Cos(a1), 50 * Math.Sin(a1), 0, 50 * Math.Cos(a2), 50 * Math.Sin(a2), 0));
            }
            segments.Add(new DLine3D(-50, 0, 0, 50, 0, 0));
            ClosedShape halfDisc = new ClosedShape(segments);
            db.Add(halfDisc);

            CleanupTool.ArcCleanup(db, new List<Entity> { halfDisc });

            IList<DSegment2D> cleaned = halfDisc.Segments;
            // 91 segments go in, so fewer than 10 coming out shows the chords were merged.
            Assert.True(cleaned.Count < 10, cleaned.Count + " segments");
            Assert.Contains(cleaned, s => s is DArc2D && Math.Abs(((DArc2D)s).Radius - 50) < 0.01);
            for (int i = 0; i < cleaned.Count; i++)
                Assert.True(cleaned[i].P2.IsWithinDistance(cleaned[(i + 1) % cleaned.Count].P1, 0.01));
            // Area is pi × 50² / 2, about 3927. Precision 0 compares whole units only, and Abs
            // ignores the direction of travel.
            Assert.Equal(Math.PI * 50 * 50 / 2, Math.Abs(DSegment2D.Area(cleaned)), 0);
        }

        [Fact]
        public void PathFinderFindsAToolMoveAroundAShape()
        {
            ArtTSDataBase db = new ArtTSDataBase();
            db.Add(new ClosedShape(Square(40, 20, 20)));
            PathFinder2D finder = new PathFinder2D(new DPoint2D(10, 30), 2, db, 100, 100);
            finder.GridInterval = 20;
            finder.SetNewEnd(new DPoint2D(91.3, 31.7));
            List<IList<DPoint2D>> found = new List<IList<DPoint2D>>();
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            // Reports with a null UserState carry progress only. Every other report is a path, and
            // the last one is the final result.
            worker.ProgressChanged += (s, e) => { if (e.UserState != null) found.Add((IList<DPoint2D>)e.UserState); };

            finder.FindPath2(worker);

            Assert.NotEmpty(found);
            IList<DPoint2D> path = found[found.Count - 1];
            Assert.True(path[0].IsWithinDistance(new DPoint2D(10, 30), 1e-9));
            Assert.True(path[path.Count - 1].IsWithinDistance(new DPoint2D(91.3, 31.7), 1e-9));
            List<DSegment2D> block = Square(40, 20, 20);
            for (int i = 1; i < path.Count; i++)
            {
                DLine2D move = new DLine2D(path[i - 1], path[i]);
                Assert.True(block.All(side => ArtGeometry.Methods.MinDistance2D(side, move) >= 0.995), "move " + i + " touches the shape");
            }
        }

        [Fact]
        public void DirectedNetKeepsOnlyTheCounterclockwiseLoop()
        {
            DirectedNet2D net = new DirectedNet2D();
            net.Tolerance = 0.001;
            // A counterclockwise square with a spur out and back and a dead end leaving it, and
            // a separate clockwise square.
            foreach (DSegment2D s in Square(0, 0, 10).Concat(new DSegment2D[] {
                new DLine2D(10, 0, 15, 0), new DLine2D(15, 0, 10, 0), new DLine2D(0, 0, -5, -5),
                new DLine2D(30, 0, 30, 10), new DLine2D(30, 10, 40, 10), new DLine2D(40, 10, 40, 0), new DLine2D(40, 0, 30, 0) }))
                net.AddPath(s);

            // The spur that goes out and back is removed first, then the dead end, then the
            // clockwise square.
            net.RemoveMiniLoops();
            net.RemoveDiscontinuities();
            net.RemoveNegativeCycles();

            Assert.Equal(4, net.Segments.Count);
            // These bounds leave out the spur reaching X 15, the dead end at −5,−5 and the second
            // square at X 30 to 40.
            Assert.True(net.Segments.All(p => p.Segment.Bounds.XMin >= 0 && p.Segment.Bounds.XMax <= 10 && p.Segment.Bounds.YMin >= 0));
            // DSegment2D.Area gives the kept 10 by 10 loop a signed area of −100.
            Assert.Equal(-100, DSegment2D.Area(net.Segments.Select(p => p.Segment).ToList()), 6);
        }

        [Fact]
        public void TrueTypeFontOutlinesTextAtItsBaselineAndAngle()
        {
            string fromFile = "";
            double width = 0;
            List<DSegment2D> outline = TrueTypeFont.GetTextOutLine("H", "Sans", FontStyle.Regular, 10, 20, 0, 0, 5, ref fromFile, ref width);

            Assert.NotEmpty(outline);
            double minY = outline.Min(s => Math.Min(s.P1.Y, s.P2.Y)), maxY = outline.Max(s => Math.Max(s.P1.Y, s.P2.Y));
            // Placed at 10,20 with height 5, the H runs from its baseline at Y 20 up to Y 25,
            // checked to one decimal.
            Assert.Equal(20, minY, 1);
            Assert.Equal(25, maxY, 1);
            Assert.True(width > 0 && outline.All(s => s.P1.X >= 10 && s.P2.X <= 10 + width));
            Assert.Equal("", fromFile);

            List<DSegment2D> turned = TrueTypeFont.GetTextOutLine("H", "Sans", FontStyle.Regular, 0, 0, 0, 90, 5, ref fromFile, ref width);
            // Turned by 90 degrees, the letter's height of 5 lies along negative X.
            Assert.Equal(-5, turned.Min(s => s.P1.X), 1);
            Assert.True(turned.All(s => s.P1.X <= 0.1 && s.P1.Y >= 0));

            // A .shx name gives no outline.
            Assert.Empty(TrueTypeFont.GetTextOutLine("H", "txt.shx", FontStyle.Regular, 0, 0, 0, 0, 5, ref fromFile, ref width));
        }
    }
}
