using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using ArtSelect;
using SettingsData;
using Xunit;

namespace ToolShop.Tests
{
    /// <summary>The SELECT module in the host with VIEW and TRANSFORM, driven by its commands.</summary>
    public class SelectTests
    {
        internal static ClosedShape Rectangle(double x0, double y0, double x1, double y1, string layer)
        {
            var shape = new ClosedShape(new List<DSegment2D> {
                new DLine2D(x0, y0, x1, y0), new DLine2D(x1, y0, x1, y1),
                new DLine2D(x1, y1, x0, y1), new DLine2D(x0, y1, x0, y0) });
            shape.Layer = layer;
            return shape;
        }

        internal static ArtTSDataBase Drawing(params Entity[] entities)
        {
            var db = new ArtTSDataBase();
            foreach (Entity e in entities)
            {
                db.Add(e);
                db.SetSheetNumber(e, 1);
            }
            return db;
        }

        // A 100 x 50 rectangle on layer Cut at the origin and one on layer Engrave at x 200.
        static ModuleHost Open(out ClosedShape cut, out ClosedShape engrave)
        {
            cut = Rectangle(0, 0, 100, 50, "Cut");
            engrave = Rectangle(200, 0, 300, 50, "Engrave");
            return new ModuleHost(Drawing(cut, engrave));
        }

        [Fact]
        public void SelectAllNoneInvertAndByLayer()
        {
            ClosedShape cut, engrave;
            using (ModuleHost host = Open(out cut, out engrave))
            {
                host.Execute("SELECT:ALL\r\n");
                Assert.Equal(2, host.Database.SelectedCount);
                host.Execute("Select:None\r\n");
                Assert.Equal(0, host.Database.SelectedCount);
                host.Execute("SELECT:BYLAYER Engrave\r\n");
                Assert.Equal(new Entity[] { engrave }, host.Database.Selection.ToArray());
            }
        }

        [Fact]
        public void PointAndWindowSelection()
        {
            ClosedShape cut, engrave;
            using (ModuleHost host = Open(out cut, out engrave))
            {
                // A point is given in view (mouse) coordinates: the right edge of the Cut rectangle.
                Point edge = host.Screen(100, 25);
                host.Execute(string.Format("SELECT:FROMPOINT {0},{1}\r\n", edge.X, edge.Y));
                Assert.Equal(new Entity[] { cut }, host.Database.Selection.ToArray());
                // A typed window is given in drawing coordinates and replaces the selection.
                host.Execute("SELECT:WINDOW 150,-10,350,60\r\n");
                Assert.Equal(new Entity[] { engrave }, host.Database.Selection.ToArray());
                host.Execute("SELECT:WINDOW -10,-10,350,60\r\n");
                Assert.Equal(2, host.Database.SelectedCount);
            }
        }

        internal static void Mouse(ModuleHost host, string what, Point at)
        {
            typeof(Control).GetMethod(what, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(host.View.Art3D, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        [Fact]
        public void ClickAndDragInTheViewSelectOnceTheHostHasActivatedSelectMode()
        {
            ClosedShape cut, engrave;
            using (ModuleHost host = Open(out cut, out engrave))
            {
                Point edge = host.Screen(300, 25);
                Mouse(host, "OnMouseDown", edge);
                Mouse(host, "OnMouseUp", edge);
                Assert.Equal(new Entity[] { engrave }, host.Database.Selection.ToArray());
                // Dragging a box round the Cut rectangle selects it instead.
                Mouse(host, "OnMouseDown", host.Screen(-20, -20));
                Mouse(host, "OnMouseMove", host.Screen(50, 30));
                Mouse(host, "OnMouseUp", host.Screen(120, 70));
                Assert.Equal(new Entity[] { cut }, host.Database.Selection.ToArray());
            }
        }
    }
}
