using System.Collections.Generic;
using ArtDataSet;
using ArtGeometry;

namespace ToolShop.Tests
{
    /// <summary>The outlines and drawings the tests build.</summary>
    static class Shapes
    {
        /// <summary>A square's outline, anticlockwise from its lower left corner.</summary>
        public static List<DSegment2D> Square(double x, double y, double size)
        {
            // The sides are 3D lines at height 0, each starting where the last one ends, so the
            // list closes on itself.
            return new List<DSegment2D> {
                new DLine3D(x, y, 0, x + size, y, 0),
                new DLine3D(x + size, y, 0, x + size, y + size, 0),
                new DLine3D(x + size, y + size, 0, x, y + size, 0),
                new DLine3D(x, y + size, 0, x, y, 0) };
        }

        /// <summary>
        /// A closed rectangle on the given layer with corners (x0,y0) and (x1,y1). It runs
        /// anticlockwise only when x0 &lt; x1 and y0 &lt; y1.
        /// </summary>
        public static ClosedShape Rectangle(double x0, double y0, double x1, double y1, string layer)
        {
            var shape = new ClosedShape(new List<DSegment2D> {
                new DLine2D(x0, y0, x1, y0), new DLine2D(x1, y0, x1, y1),
                new DLine2D(x1, y1, x0, y1), new DLine2D(x0, y1, x0, y0) });
            shape.Layer = layer;
            return shape;
        }

        /// <summary>A drawing holding the entities, on sheet 1.</summary>
        public static ArtTSDataBase Drawing(params Entity[] entities)
        {
            var db = new ArtTSDataBase();
            foreach (Entity e in entities)
            {
                db.Add(e);
                // Every entity is put on sheet 1, after it has been added.
                db.SetSheetNumber(e, 1);
            }
            return db;
        }
    }
}
