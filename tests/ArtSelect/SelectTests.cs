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
using static ToolShop.Tests.Shapes;

namespace ToolShop.Tests
{
    /// <summary>The SELECT module in the host with VIEW and TRANSFORM, driven by its commands.</summary>
    public class SelectTests
    {
        // A 100 x 50 rectangle on layer Cut at the origin and one on layer Engrave at x 200.
        static Host Open(out ClosedShape cut, out ClosedShape engrave)
        {
            // Both rectangles span y 0..50. The 100-unit gap between x 100 and x 200 lets a point
            // or window hit only one of them.
            cut = Rectangle(0, 0, 100, 50, "Cut");
            engrave = Rectangle(200, 0, 300, 50, "Engrave");
            return Modules.Open(cut, engrave);
        }

        [Fact]
        public void SelectAllNoneAndByLayer()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                host.Execute("SELECT:ALL\r\n");
                Assert.Equal(2, host.Database.SelectedCount);
                // Mixed case, as a user might type it. The command must be accepted all the same.
                host.Execute("Select:None\r\n");
                Assert.Equal(0, host.Database.SelectedCount);
                // Only Engrave is on layer Engrave, so the selection is exactly that shape.
                host.Execute("SELECT:BYLAYER Engrave\r\n");
                Assert.Equal(new Entity[] { engrave }, host.Database.Selection.ToArray());
            }
        }

        [Fact]
        public void PointAndWindowSelection()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                // A point is given in view (mouse) coordinates: the right edge of the Cut rectangle.
                Point edge = host.Screen(100, 25);
                host.Execute(string.Format("SELECT:FROMPOINT {0},{1}\r\n", edge.X, edge.Y));
                Assert.Equal(new Entity[] { cut }, host.Database.Selection.ToArray());
                // A typed window is given in drawing coordinates and replaces the selection.
                host.Execute("SELECT:WINDOW 150,-10,350,60\r\n");
                Assert.Equal(new Entity[] { engrave }, host.Database.Selection.ToArray());
                // This window spans x -10..350, taking in both rectangles.
                host.Execute("SELECT:WINDOW -10,-10,350,60\r\n");
                Assert.Equal(2, host.Database.SelectedCount);
            }
        }

        /// <summary>
        /// Raises a left-button mouse event on the view by calling the protected Control handler
        /// (OnMouseDown, OnMouseMove or OnMouseUp) by reflection. The point is in view pixels.
        /// </summary>
        internal static void Mouse(Host host, string what, Point at)
        {
            typeof(Control).GetMethod(what, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(host.View().Art3D, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
        }

        [Fact]
        public void ClickAndDragInTheViewSelectOnceTheHostHasActivatedSelectMode()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                // The right edge of the Engrave rectangle, which spans x 200..300.
                Point edge = host.Screen(300, 25);
                Mouse(host, "OnMouseDown", edge);
                Mouse(host, "OnMouseUp", edge);
                Assert.Equal(new Entity[] { engrave }, host.Database.Selection.ToArray());
                // Dragging a box round the Cut rectangle selects it instead.
                Mouse(host, "OnMouseDown", host.Screen(-20, -20));
                // A move between press and release makes this a drag rather than a click. The box
                // runs from (-20, -20) to (120, 70) in drawing units.
                Mouse(host, "OnMouseMove", host.Screen(50, 30));
                Mouse(host, "OnMouseUp", host.Screen(120, 70));
                Assert.Equal(new Entity[] { cut }, host.Database.Selection.ToArray());
            }
        }

        [Fact]
        public void AClickShowsTheSelectionSizeInTheHostsStatusBar()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                var size = (ToolStripStatusLabel)host.Get("sizeToolStripStatusLabel");
                Mouse(host, "OnMouseDown", host.Screen(100, 25));
                Mouse(host, "OnMouseUp", host.Screen(100, 25));
                // The selected Cut rectangle's width and height, 100 and 50, with 0 as the third
                // figure.
                Assert.Equal("100 x 50 x 0", size.Text);
                // Both rectangles stop at y 50, so a click at y 200 hits nothing. The size then
                // reads 0 x 0 x 0.
                Mouse(host, "OnMouseDown", host.Screen(150, 200));
                Mouse(host, "OnMouseUp", host.Screen(150, 200));
                Assert.Equal("0 x 0 x 0", size.Text);
            }
        }

        [Fact]
        public void TheMouseOverTheViewShowsItsDrawingPointInTheHostsStatusBar()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                // Whole millimetres shown, as the mouse lands on the nearest pixel to (100, 25).
                Host.Settings(typeof(Globals).Assembly)["UIUnitsDecimals"] = 0;
                Mouse(host, "OnMouseMove", host.Screen(100, 25));
                // EndsWith, because the label may carry text before the number.
                Assert.EndsWith("100", ((ToolStripStatusLabel)host.Get("xCoordinate")).Text);
                Assert.EndsWith("25", ((ToolStripStatusLabel)host.Get("yCoordinate")).Text);
            }
        }

        [Fact]
        public void SelectByEntityIds()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                // ENTITYID selects just this shape, ADDENTITYID adds to the selection and
                // SUBTRACTENTITYID removes from it.
                host.Execute("SELECT:ENTITYID " + cut.EntityID + "\r\n");
                Assert.Equal(new Entity[] { cut }, host.Database.Selection.ToArray());
                host.Execute("SELECT:ADDENTITYID " + engrave.EntityID + "\r\n");
                Assert.Equal(2, host.Database.SelectedCount);
                host.Execute("SELECT:SUBTRACTENTITYID " + cut.EntityID + "\r\n");
                Assert.Equal(new Entity[] { engrave }, host.Database.Selection.ToArray());
                // ENTITYID replaces the selection.
                host.Execute("SELECT:ENTITYID " + cut.EntityID + "\r\n");
                Assert.Equal(new Entity[] { cut }, host.Database.Selection.ToArray());
            }
        }

        [Fact]
        public void DragCommandsMoveTheSelectionThroughTheTransformModule()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                host.Execute("SELECT:ENTITYID " + cut.EntityID + "\r\n");
                // From the Cut rectangle's centre (50, 25) to (150, 125): a drag of 100 in x and
                // 100 in y.
                Point from = host.Screen(50, 25), to = host.Screen(150, 125);
                host.Execute(string.Format("SELECT:STARTMOVING {0},{1}\r\n", from.X, from.Y));
                host.Execute(string.Format("SELECT:MOVEMOVING {0},{1}\r\n", to.X, to.Y));
                host.Execute("SELECT:FINISHMOVING\r\n");
                // Moved by the drawing distance between the two view points (100, 100) within a pixel.
                double pixel = 300.0 / (host.Screen(300, 0).X - host.Screen(0, 0).X);
                Assert.Equal(100, cut.Bounds.XMin, pixel);
                Assert.Equal(100, cut.Bounds.YMin, pixel);
                // A move keeps the size, so the width is still exactly 100.
                Assert.Equal(100, cut.Bounds.XMax - cut.Bounds.XMin, 6);
                // Engrave was not selected and stays at x 200.
                Assert.Equal(200, engrave.Bounds.XMin, 6);
            }
        }

        [Fact]
        public void DragCommandsRotateTheSelectionAboutItsCentre()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                host.Execute("SELECT:ENTITYID " + cut.EntityID + "\r\n");
                // From the right of the centre (50, 25) to above it: a quarter turn.
                Point from = host.Screen(100, 25), to = host.Screen(50, 75);
                host.Execute(string.Format("SELECT:STARTROTATION {0},{1}\r\n", from.X, from.Y));
                host.Execute(string.Format("SELECT:ROTATIONMOVING {0},{1}\r\n", to.X, to.Y));
                host.Execute("SELECT:FINISHROTATION\r\n");
                // Within the turn the whole view pixels give (two pixels at these distances).
                double near = 2 * 300.0 / (host.Screen(300, 0).X - host.Screen(0, 0).X);
                Assert.Equal(25, cut.Bounds.XMin, near);
                Assert.Equal(75, cut.Bounds.XMax, near);
                Assert.Equal(-25, cut.Bounds.YMin, near);
                Assert.Equal(75, cut.Bounds.YMax, near);
            }
        }

        /// <summary>
        /// Called before clicking one of the SELECT module's context-menu items. The press is made
        /// at view pixel (10, 10) with the right button.
        /// </summary>
        static void RightClick(Host host)
        {
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(host.View().Art3D, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0) });
        }

        [Fact]
        public void LayerManagerHidesALayer()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                Assert.True(host.Database.LayerSet["Cut"].Visible);
                ModalAnswer.Run(() => host.Execute("SELECT:SHOWLAYERMANAGER 0\r\n"), dialog =>
                {
                    DataGridView grid = ModalAnswer.Control<DataGridView>(dialog, "layersDataGridView");
                    // The row is found by its bound layer's name, so the test does not rely on row
                    // order.
                    DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => r.DataBoundItem is ArtSelect.LayerInfo && ((ArtSelect.LayerInfo)r.DataBoundItem).Name == "Cut");
                    row.Cells["layerVisible"].Value = false;
                    ModalAnswer.Control<Button>(dialog, "okButton").PerformClick();
                });
                Assert.False(host.Database.LayerSet["Cut"].Visible);
                Assert.True(host.Database.LayerSet["Engrave"].Visible);
            }
        }

        [Fact]
        public void SelectByLayerDialogAndMoveToLayer()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                ModalAnswer.Run(() => Modules.Click(host.Select(), "selectByLayerToolStripButton"), dialog =>
                {
                    CheckedListBox layers = ModalAnswer.Control<CheckedListBox>(dialog, "layerCheckedListBox");
                    // With only Cut checked, only the Cut rectangle ends up selected.
                    layers.SetItemChecked(layers.Items.IndexOf("Cut"), true);
                    ModalAnswer.Control<Button>(dialog, "okButton").PerformClick();
                });
                Assert.Equal(new Entity[] { cut }, host.Database.Selection.ToArray());

                RightClick(host);
                ModalAnswer.Run(() => Modules.Click(host.Select(), "moveToLayerToolStripMenuItem"), dialog =>
                {
                    ComboBox layers = ModalAnswer.Control<ComboBox>(dialog, "layerComboBox");
                    layers.SelectedItem = "Engrave";
                    ModalAnswer.Control<Button>(dialog, "okButton").PerformClick();
                });
                Assert.Equal("Engrave", cut.Layer);
            }
        }

        [Fact]
        public void NegateAndMoveToSheetFromTheViewsMenu()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                host.Execute("SELECT:ENTITYID " + cut.EntityID + "\r\n");
                RightClick(host);
                // Only the selected shape is flipped. Engrave keeps its outside flag.
                Modules.Click(host.Select(), "negateShapesToolStripMenuItem");
                Assert.False(cut.IsOutsideShape);
                Assert.True(engrave.IsOutsideShape);
                // Cut is still selected, so this flips it back.
                host.Execute("SELECT:INVERTSHAPES\r\n");
                Assert.True(cut.IsOutsideShape);

                ToolStripMenuItem toSheet = Modules.Field<ToolStripMenuItem>(host.Select(), "moveToSheetToolStripMenuItem");
                // Only sheet 2 is offered. Sheet 1, where the shape already is, is not listed.
                Assert.Equal(new[] { Globals.GetWorkSheetName(2) }, toSheet.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                toSheet.DropDownItems[0].PerformClick();
                Assert.Equal(2, cut.SheetNumber);
                Assert.Equal(1, engrave.SheetNumber);
                // The moved shape leaves the selection.
                Assert.Equal(0, host.Database.SelectedCount);
            }
        }

        // The host's material dialog is answered: OK keeps the new sheet, Cancel takes it back.
        [Fact]
        public void AddSheetAsksForItsMaterialAndIsTakenBackOnCancel()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                string shown = null;
                var seen = ModalAnswer.Run(() => Modules.Click(host.Select(), "addSheetToolStripButton"), dialog =>
                {
                    shown = Modules.Field<TextBox>(dialog, "_textSheetNumber").Text;
                    Modules.Field<Button>(dialog, "_buttonOk").PerformClick();
                });
                // The host's material dialog is the only modal window opened.
                Assert.IsType<FormSelectMaterial>(Assert.Single(seen));
                // The dialog is for the sheet the module added (it adds none of its own).
                Assert.Equal("3", shown);
                // With OK, sheet 3 exists and is current, and the sheet list shows it.
                Assert.Equal(new[] { 1, 2, 3 }, Globals.GetWorkSheets().OrderBy(n => n).ToArray());
                Assert.Equal(3, Globals.WorkSheet);
                ToolStripComboBox sheets = Modules.Field<ToolStripComboBox>(host.Select(), "sheetComboBox");
                Assert.Equal(Globals.GetWorkSheetName(3), sheets.SelectedItem);

                ModalAnswer.Run(() => Modules.Click(host.Select(), "addSheetToolStripButton"),
                    dialog => Modules.Field<Button>(dialog, "_buttonCancel").PerformClick());
                // With Cancel, no sheet remains added and sheet 3 stays current.
                Assert.Equal(new[] { 1, 2, 3 }, Globals.GetWorkSheets().OrderBy(n => n).ToArray());
                Assert.Equal(3, Globals.WorkSheet);
            }
        }

        [Fact]
        public void DeleteSheetMovesItsShapesToTheChosenSheet()
        {
            ClosedShape cut, engrave;
            using (Host host = Open(out cut, out engrave))
            {
                // Sheet 2 holds Engrave and is made current, and the sheet list is refreshed to
                // match. The delete then removes sheet 2.
                host.Database.SetSheetNumber(engrave, 2);
                Globals.WorkSheet = 2;
                host.Execute("SELECT:UPDATESHEETCOMBOBOX\r\n");
                ModalAnswer.Run(() => Modules.Click(host.Select(), "deleteSheetToolStripButton"), dialog =>
                {
                    ModalAnswer.Control<RadioButton>(dialog, "radioButtonMove").Checked = true;
                    ModalAnswer.Control<ComboBox>(dialog, "sheetComboBox").SelectedItem = Globals.GetWorkSheetName(1);
                    ModalAnswer.Control<Button>(dialog, "okButton").PerformClick();
                });
                Assert.Equal(new[] { 1 }, Globals.GetWorkSheets().ToArray());
                Assert.Equal(1, engrave.SheetNumber);
                // Both shapes survive, because the shapes are moved, not deleted.
                Assert.Equal(2, host.Database.Count);
            }
        }
    }
}
