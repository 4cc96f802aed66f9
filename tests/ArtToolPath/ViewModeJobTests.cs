using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;
using Xunit;

namespace ToolShop.Tests
{
    /// <summary>
    /// The toolpath module's modes on the 3D view, driven by mouse events on the VIEW module's
    /// Art3D control as the user makes them.
    /// </summary>
    public class ViewModeJobTests
    {
        /// <summary>
        /// The bench with the module's view mouse handlers hooked: its own BindHostMethods hooks
        /// them (the host methods it looks up by hidden names stay unbound, the two its modes call
        /// are then bound by the bench), and the view is shown whole.
        /// </summary>
        static ToolPathBench Open(params List<DSegment2D>[] shapes)
        {
            ToolPathBench bench = new ToolPathBench();
            typeof(ArtToolPath.FormToolPath).GetMethod("BindHostMethods", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bench.Form, null);
            bench.BindHostMethods();
            foreach (List<DSegment2D> shape in shapes)
                bench.Shape(shape);
            new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 2.0)));
            bench.Host.View().WindowState = FormWindowState.Maximized;
            Application.DoEvents();
            bench.Host.Form.Execute("VIEW:ZoomExtents\r\n");
            return bench;
        }

        static ClosedShape Shape(ToolPathBench bench, int index)
        {
            return (ClosedShape)bench.Db.Entities[index];
        }

        static void DragStartPoint(ToolPathBench bench, DPoint3D start, Point to)
        {
            Point from = bench.Host.Screen(start.X, start.Y);
            SelectTests.Mouse(bench.Host, "OnMouseMove", from);
            SelectTests.Mouse(bench.Host, "OnMouseDown", from);
            SelectTests.Mouse(bench.Host, "OnMouseMove", to);
            SelectTests.Mouse(bench.Host, "OnMouseUp", to);
        }

        // In start point mode, dragging a toolpath's start marker to another place on the path
        // moves its start (its lead-in) there.
        [Fact]
        public void DraggingAStartPointMovesTheLeadin()
        {
            using (ToolPathBench bench = Open(Shapes.Square(0, 0, 100)))
            {
                ClosedShape shape = Shape(bench, 0);
                bench.Click("OnStartPointModeClick");
                DragStartPoint(bench, shape.GetClosedToolPath(0).StartPoint, bench.Host.Screen(101, 50));

                DPoint3D start = shape.GetClosedToolPath(0).StartPoint;
                Assert.Equal(101, start.X, 6);
                Assert.Equal(50, start.Y, 0);
                Assert.Empty(bench.Host.Errors);
            }
        }

        // Only one mode is on at a time: the link mode ends the start point mode, so its button
        // turns it on again afterwards (and ends the link mode), and start markers can be dragged.
        [Fact]
        public void StartPointModeComesBackAfterTheLinkMode()
        {
            using (ToolPathBench bench = Open(Shapes.Square(0, 0, 100)))
            {
                ClosedShape shape = Shape(bench, 0);
                bench.Click("OnStartPointModeClick");
                bench.Click("OnCutModeClick");
                bench.Click("OnStartPointModeClick");
                DragStartPoint(bench, shape.GetClosedToolPath(0).StartPoint, bench.Host.Screen(101, 50));

                Assert.Equal(50, shape.GetClosedToolPath(0).StartPoint.Y, 0);
            }
        }

        static void RightClick(ToolPathBench bench, Point at)
        {
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(bench.Host.View().Art3D, new object[] { new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0) });
        }

        static void AnswerBridge(Form dialog, double length)
        {
            ((ArtToolPath.DynAddBridgeForm)dialog).Bridge.Length = length;
            dialog.DialogResult = DialogResult.OK;
        }

        // The bridges mode asks for the bridge settings; a click on a toolpath adds a bridge of
        // that length there, and the view's context menu on it edits and removes it.
        [Fact]
        public void BridgesAreAddedEditedAndRemovedOnTheView()
        {
            using (ToolPathBench bench = Open(Shapes.Square(0, 0, 100)))
            {
                ClosedShape shape = Shape(bench, 0);
                Dialogs.Answer(() => bench.Click("OnBridgeModeClick"), f => { AnswerBridge(f, 4); return true; });
                Point at = bench.Host.Screen(50, -1);
                SelectTests.Mouse(bench.Host, "OnMouseDown", at);
                SelectTests.Mouse(bench.Host, "OnMouseUp", at);
                Assert.True(Host.WaitFor(() => shape.GetClosedToolPath(0).Bridges.Count == 1, 10));
                Bridge bridge = shape.GetClosedToolPath(0).Bridges[0];
                Assert.Equal(4, bridge.Length, 6);
                DPoint2D where = DataTools.Methods.GetPointOnToolPath(shape.GetClosedToolPath(0), bridge.Segment, bridge.StartPosition);
                double pixel = 100.0 / (bench.Host.Screen(100, 0).X - bench.Host.Screen(0, 0).X);
                Assert.Equal(50, where.X, 2 * pixel);
                Assert.Equal(-1, where.Y, 6);

                // Over a bridge, the view's context menu offers to edit or remove it, not to add one.
                ToolStripItem add = Modules.Field<ToolStripItem>(bench.Form, "addBridgeMenuItem");
                ToolStripItem edit = Modules.Field<ToolStripItem>(bench.Form, "contextMenuItemD");
                ToolStripItem remove = Modules.Field<ToolStripItem>(bench.Form, "contextMenuItemC");
                RightClick(bench, bench.Host.Screen(48, -1));
                Assert.True(Host.WaitFor(() => !add.Enabled, 10));
                Dialogs.Answer(() => edit.PerformClick(), f => { AnswerBridge(f, 6); return true; });
                Assert.Equal(6, shape.GetClosedToolPath(0).Bridges.Single().Length, 6);
                remove.PerformClick();
                Assert.Empty(shape.GetClosedToolPath(0).Bridges);
                Assert.Empty(bench.Host.Errors);
            }
        }

        // Drawing the cut order: clicking the shapes in turn while the mode is on, then turning it
        // off, cuts them in the order clicked.
        [Fact]
        public void ClickingShapesInTurnSetsTheCutOrder()
        {
            using (ToolPathBench bench = Open(Shapes.Square(0, 0, 20), Shapes.Square(200, 0, 20), Shapes.Square(100, 200, 20)))
            {
                ClosedShape a = Shape(bench, 0), b = Shape(bench, 1), c = Shape(bench, 2);
                bench.Click("OnCutOrderDisplayClick");
                foreach (Point at in new[] { bench.Host.Screen(210, 10), bench.Host.Screen(110, 210), bench.Host.Screen(10, 10) })
                {
                    SelectTests.Mouse(bench.Host, "OnMouseDown", at);
                    SelectTests.Mouse(bench.Host, "OnMouseUp", at);
                }
                bench.Click("OnCutOrderDisplayClick");

                Assert.Equal(new Entity[] { b, c, a }, bench.Db.CutOrderOfSheet(Globals.WorkSheet).Select(p => p.Key).ToArray());
                Assert.Empty(bench.Host.Errors);
            }
        }

        // The cut order by rows asks for the number of rows; the shapes are then cut row by row,
        // the bottom row left to right and the next right to left.
        [Fact]
        public void CutOrderByRowsAsksForTheRows()
        {
            using (ToolPathBench bench = Open(Shapes.Square(200, 200, 20), Shapes.Square(0, 200, 20), Shapes.Square(200, 0, 20), Shapes.Square(0, 0, 20)))
            {
                Dialogs.Answer(() => bench.Click("OnCutOrderByRowsClick"), f =>
                {
                    ((ArtControlLibrary.DynNumberInput)f).Value = 2;
                    f.DialogResult = DialogResult.OK;
                    return true;
                });

                Assert.Equal(new Entity[] { Shape(bench, 3), Shape(bench, 2), Shape(bench, 0), Shape(bench, 1) },
                    bench.Db.CutOrderOfSheet(Globals.WorkSheet).Select(p => p.Key).ToArray());
                Assert.Empty(bench.Host.Errors);
            }
        }
    }
}
