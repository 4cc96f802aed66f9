using System;
using System.Collections.Generic;
using ArtGeometry;
using ArtGeometry.Optimizations;
using Xunit;

namespace ToolShop.Tests
{
    public class IntersectionsTests
    {
        static void AssertPoint(double x, double y, DPoint2D p)
        {
            Assert.NotNull(p);
            // The third argument compares to 9 decimal places.
            Assert.Equal(x, p.X, 9);
            Assert.Equal(y, p.Y, 9);
        }

        // Upper half of the unit circle, anticlockwise from (1,0) to (-1,0).
        static readonly DArc2D Upper = new DArc2D(new DPoint2D(1, 0), new DPoint2D(-1, 0), 1);

        [Fact]
        public void LineCrossesArcOnlyWithinItsSweep()
        {
            var crossings = Intersections.Intersect(Upper, new DLine2D(-2, 0.5, 2, 0.5));
            Assert.Equal(2, crossings.Count);
            // On y = 0.5 the unit circle has x = ±sqrt(1 - 0.25) = ±sqrt(0.75). The smaller x
            // comes first here.
            AssertPoint(-Math.Sqrt(0.75), 0.5, crossings[0]);
            AssertPoint(Math.Sqrt(0.75), 0.5, crossings[1]);
            // Below the chord the line meets the circle but not this arc.
            Assert.Empty(Intersections.Intersect(Upper, new DLine2D(-2, -0.5, 2, -0.5)));
            // A line ending short of the arc does not reach it.
            Assert.Empty(Intersections.Intersect(Upper, new DLine2D(-0.5, 0.5, 0.5, 0.5)));
        }

        [Fact]
        public void ArcsCrossWhereTheirCirclesMeetWithinBothSweeps()
        {
            var other = new DArc2D(new DPoint2D(2, 0), new DPoint2D(0, 0), 1); // upper half round (1,0)
            // The circles x²+y²=1 and (x-1)²+y²=1 meet at x = 0.5, y = ±sqrt(0.75). Only the upper
            // point lies on both sweeps, so the arcs touch and their distance is 0.
            AssertPoint(0.5, Math.Sqrt(0.75), Assert.Single(Intersections.Intersect(Upper, other)));
            Assert.Equal(0.0, Methods.MinDistance2D(Upper, other));
            // Concentric arcs and circles too far apart give no crossing.
            Assert.Empty(Intersections.Intersect(Upper, new DArc2D(new DPoint2D(2, 0), new DPoint2D(-2, 0), 1)));
            // This arc's circle has centre (4,0). Its centre is 4 from the origin, more than the
            // radii's sum of 2.
            Assert.Empty(Intersections.Intersect(Upper, new DArc2D(new DPoint2D(5, 0), new DPoint2D(3, 0), 1)));
        }

        [Fact]
        public void LinesCrossOnlyWithinBothLengthsAndNeverWhenParallel()
        {
            AssertPoint(1, 1, Intersections.Intersect(new DLine2D(0, 0, 2, 2), new DLine2D(0, 2, 2, 0)));
            // Extended, these lines would meet at (2.5,2.5), which is past the ends of both.
            Assert.Null(Intersections.Intersect(new DLine2D(0, 0, 2, 2), new DLine2D(0, 5, 1, 4)));
            Assert.Null(Intersections.Intersect(new DLine2D(0, 0, 2, 0), new DLine2D(0, 1, 2, 1)));
            // Collinear overlapping lines also give null, as parallel ones do.
            Assert.Null(Intersections.Intersect(new DLine2D(0, 0, 2, 0), new DLine2D(1, 0, 3, 0)));
            // Methods falls back to end distances for lines that do not cross.
            Assert.Equal(1.0, Methods.MinDistance2D(new DLine2D(0, 0, 2, 0), new DLine2D(0, 1, 2, 1)));
            Assert.Equal(0.0, Methods.MinDistance2D(new DLine2D(0, 0, 2, 2), new DLine2D(0, 2, 2, 0)));
        }

        [Fact]
        public void SegmentListsGiveEveryCrossing()
        {
            var square = new List<DSegment2D> { new DLine2D(0, 0, 4, 0), new DLine2D(4, 0, 4, 4), new DLine2D(4, 4, 0, 4), new DLine2D(0, 4, 0, 0) };
            // A line into the square, then the upper half of the circle of radius 3 round (4,2).
            var path = new List<DSegment2D> { new DLine2D(-1, 2, 1, 2), new DArc2D(new DPoint2D(1, 2), new DPoint2D(7, 2), -1) };
            // The circle (x-4)²+(y-2)²=9 meets the top side y=4 at x = 4 ± sqrt(5), and only 4 -
            // sqrt(5) is on the side. The entry line meets the left side at (0,2). Crossings come
            // in the order of the first list's segments (top side, then left side), not the
            // path's.
            var crossings = Intersections.Intersect(square, path);
            Assert.Equal(2, crossings.Count);
            AssertPoint(4 - Math.Sqrt(5), 4, crossings[0]);
            AssertPoint(0, 2, crossings[1]);
            // The returned list can be added to.
            crossings.Add(new DPoint2D(9, 9)); // callers add to the list
        }

        // HowFarCanIMoveLeft intersects a leftward ray with the clearance zone of a segment.
        [Fact]
        public void PointMovesLeftUntilItComesWithinTheGap()
        {
            // The line is at x = 0 and the gap is 1, so the point stops at x = 1 after moving 9.
            // The arc is the right half of the circle of radius 3, so the point stops at x = 3 + 1
            // after moving 6.
            Assert.Equal(9.0, Methods.HowFarCanIMoveLeft(new DPoint2D(10, 0), new DLine2D(0, -5, 0, 5), 1), 9);
            Assert.Equal(6.0, Methods.HowFarCanIMoveLeft(new DPoint2D(10, 0), new DArc2D(new DPoint2D(0, -3), new DPoint2D(0, 3), 1), 1), 9);
        }

        [Fact]
        public void NearestPointGivesDistanceAndLengthAlongTheSegment()
        {
            double distance, position;
            // position is the length along the segment from P1. On an arc of radius 1 a quarter
            // turn gives pi/2.
            AssertPoint(3, 0, Methods.FindNearestPoint2D(new DLine2D(0, 0, 4, 0), new DPoint2D(3, 2), out distance, out position));
            Assert.Equal(2.0, distance, 9);
            Assert.Equal(3.0, position, 9);
            // A point beyond the end gives that end, with the full length 4 as position.
            AssertPoint(4, 0, Methods.FindNearestPoint2D(new DLine2D(0, 0, 4, 0), new DPoint2D(6, 0), out distance, out position));
            Assert.Equal(4.0, position, 9);

            AssertPoint(0, 1, Methods.FindNearestPoint2D(Upper, new DPoint2D(0, 3), out distance, out position));
            Assert.Equal(2.0, distance, 9);
            Assert.Equal(Math.PI / 2, position, 9);
            // Outside the sweep the nearer end wins.
            AssertPoint(-1, 0, Methods.FindNearestPoint2D(Upper, new DPoint2D(-2, -1), out distance, out position));
            Assert.Equal(Math.PI, position, 9);

            int index;
            var path = new List<DSegment2D> { new DLine2D(0, 0, 4, 0), new DLine2D(4, 0, 4, 4) };
            // (5,1) is nearest the second segment, so index is 1 and position is 1 along it.
            AssertPoint(4, 1, Methods.FindNearestPoint2D(path, new DPoint2D(5, 1), out index, out position));
            Assert.Equal(1, index);
            Assert.Equal(1.0, position, 9);
        }

        [Fact]
        public void MinBoundingCircleHoldsEveryPoint()
        {
            var points = new List<Vector2D>();
            // 36 points every 10 degrees on the circle of radius 2 round (3,-1), plus the centre
            // itself. Both flags must give that same circle.
            for (int i = 0; i < 36; i++)
                points.Add(new Vector2D(3 + 2 * Math.Cos(i * Math.PI / 18), -1 + 2 * Math.Sin(i * Math.PI / 18)));
            points.Add(new Vector2D(3, -1));
            foreach (var flags in new[] { Enclosures.MinBoundsOptimization.None, Enclosures.MinBoundsOptimization.NearCircle })
            {
                DCircle2D circle = Enclosures.MinBoundingCircle2D(points, flags);
                Assert.Equal(3.0, circle.Centre.X, 9);
                Assert.Equal(-1.0, circle.Centre.Y, 9);
                Assert.Equal(2.0, circle.Radius, 9);
            }
            // (2,1) is 1 from (2,0), inside the circle whose diameter is the two far points, so
            // the radius is 2.
            DCircle2D two = Enclosures.MinBoundingCircle2D(new List<Vector2D> { new Vector2D(0, 0), new Vector2D(4, 0), new Vector2D(2, 1) }, Enclosures.MinBoundsOptimization.None);
            Assert.Equal(2.0, two.Radius, 9);
            // With 1.5 as the third argument, below the needed radius 2, the result is null.
            Assert.Null(Enclosures.MinBoundingCircle2D(points, Enclosures.MinBoundsOptimization.None, 1.5));
            // An empty list gives null.
            Assert.Null(Enclosures.MinBoundingCircle2D(new List<Vector2D>(), Enclosures.MinBoundsOptimization.None));
        }

        // The area of an outline with arcs counts each arc's segment: two half circles of radius 1
        // enclose pi.
        [Fact]
        public void AreaOfAnOutlineWithArcsIsTheCircle()
        {
            var circle = new List<DSegment2D> { new DArc2D(new DPoint2D(1, 0), new DPoint2D(-1, 0), 1), new DArc2D(new DPoint2D(-1, 0), new DPoint2D(1, 0), 1) };
            Assert.Equal(Math.PI, Methods.Area(circle), 9);
            var halfDisc = new List<DSegment2D> { Upper, new DLine2D(-1, 0, 1, 0) };
            // The half circle plus its closing chord encloses half of pi.
            Assert.Equal(Math.PI / 2, Methods.Area(halfDisc), 9);
        }

        // A straight arc segment (bulge 0) stays straight when an end moves, and its bounds are
        // the box round its ends.
        [Fact]
        public void StraightArcSegmentStaysStraightWithFiniteBounds()
        {
            var straight = new DArc2D(new DPoint2D(0, 0), new DPoint2D(4, 0), 0);
            Bounds box = straight.Bounds;
            Assert.Equal(0, box.XMin, 9);
            Assert.Equal(4, box.XMax, 9);
            Assert.Equal(0, box.YMin, 9);
            Assert.Equal(0, box.YMax, 9);
            // Moving an end keeps bulge 0, and the bounds follow the new end.
            straight.P1 = new DPoint2D(-2, 0);
            Assert.Equal(0.0, straight.Bulge);
            Assert.Equal(-2, straight.Bounds.XMin, 9);
        }
    }
}
