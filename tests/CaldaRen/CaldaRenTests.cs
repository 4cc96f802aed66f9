using System;
using System.Collections.Generic;
using ArtGeometry;
using CaldaRen;
using Xunit;

namespace ToolShop.Tests
{
    public class CaldaRenTests
    {
        static IList<DSegment2D> Square(double x, double y, double size)
        {
            return new List<DSegment2D>
            {
                new DLine2D(x, y, x + size, y),
                new DLine2D(x + size, y, x + size, y + size),
                new DLine2D(x + size, y + size, x, y + size),
                new DLine2D(x, y + size, x, y),
            };
        }

        // Outer shape, its hole, an island in the hole and a separate shape: the island becomes an
        // outer shape of its own, placed before the shape it lies in (RootLast).
        [Fact]
        public void HierarchySortRoutesPairsOuterShapesWithTheirHoles()
        {
            var outer = Square(0, 0, 10);
            var hole = Square(2, 2, 6);
            var island = Square(4, 4, 2);
            var apart = Square(20, 0, 5);
            var result = TreeCalculations.HierarchySortRoutes(new List<IList<DSegment2D>> { island, apart, hole, outer });

            Assert.Equal(3, result.Count);
            Assert.Same(apart, result[0].Value1);
            Assert.Empty(result[0].Value2);
            Assert.Same(island, result[1].Value1);
            Assert.Empty(result[1].Value2);
            Assert.Same(outer, result[2].Value1);
            Assert.Same(hole, Assert.Single(result[2].Value2));
        }

        // The licence code's error messages come from the embedded resources.
        [Fact]
        public void LicenceDecryptOfBadTextNamesItInTheMessage()
        {
            var ex = Assert.Throws<ArgumentException>(() => LicenceSecurity.DesDecryptString("not base64!", "CHANGEME"));
            Assert.Contains("not base64!", ex.Message);
        }
    }
}
