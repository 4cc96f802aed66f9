using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using Xunit;
using static ToolShop.Tests.Shapes;

namespace ToolShop.Tests
{
    /// <summary>The TRANSFORM module in the host with VIEW and SELECT: its commands, buttons and dialogs.</summary>
    public class TransformTests
    {
        static OpenContour Line(double x0, double y0, double x1, double y1)
        {
            var line = new OpenContour(new List<DSegment2D> { new DLine2D(x0, y0, x1, y1) });
            line.Layer = "Cut";
            return line;
        }

        static void AssertBounds(Entity e, double xMin, double yMin, double xMax, double yMax)
        {
            Assert.Equal(xMin, e.Bounds.XMin, 6);
            Assert.Equal(yMin, e.Bounds.YMin, 6);
            Assert.Equal(xMax, e.Bounds.XMax, 6);
            Assert.Equal(yMax, e.Bounds.YMax, 6);
        }

        [Fact]
        public void MoveMoveToRotateAndCopyCommands()
        {
            ClosedShape shape = Rectangle(0, 0, 100, 50, "Cut");
            using (var host = Modules.Open(shape))
            {
                host.Execute("SELECT:ALL\r\n");
                host.Execute("TRANSFORM:MOVE 10,20,0\r\n");
                AssertBounds(shape, 10, 20, 110, 70);
                // Reference point 5 (the centre of the selection) to (500, 250).
                host.Execute("TRANSFORM:MOVETO 500,250,0,5\r\n");
                AssertBounds(shape, 450, 225, 550, 275);
                host.Execute("TRANSFORM:ROTATE 500,250,90\r\n");
                AssertBounds(shape, 475, 200, 525, 300);
                // A copy is added and selected in place of the original.
                host.Execute("TRANSFORM:COPY 100,0,0\r\n");
                Assert.Equal(2, host.Database.Count);
                Entity copy = host.Database.Selection.Single();
                Assert.NotSame(shape, copy);
                AssertBounds(copy, 575, 200, 625, 300);
                AssertBounds(shape, 475, 200, 525, 300);
            }
        }

        // Under a decimal-comma culture MOVETO reads its numbers as the batch import writes them,
        // with a decimal point, and puts the selection there.
        [Fact]
        public void MoveToUnderADecimalCommaCulture()
        {
            ClosedShape shape = Rectangle(0, 0, 100, 50, "Cut");
            using (var host = Modules.Open(shape))
            {
                host.Execute("SELECT:ALL\r\n");
                Cultures.InCulture("de-DE", () => host.Execute("TRANSFORM:MOVETO 500.5,250.25,0,5\r\n"));
                AssertBounds(shape, 450.5, 225.25, 550.5, 275.25);
            }
        }

        [Fact]
        public void ArrayCopyWithGapFillsColumnsAndRows()
        {
            ClosedShape shape = Rectangle(0, 0, 100, 50, "Cut");
            using (var host = Modules.Open(shape))
            {
                host.Execute("SELECT:ALL\r\n");
                // Two columns, three rows, a gap of 10 between the copies.
                host.Execute("TRANSFORM:COPYARRAYWITHGAP 10,10,0,2,3,0\r\n");
                Assert.Equal(6, host.Database.Count);
                var corners = host.Database.Entities.Select(e => Tuple.Create(Math.Round(e.Bounds.XMin, 6), Math.Round(e.Bounds.YMin, 6))).OrderBy(c => c).ToArray();
                Assert.Equal(new[] {
                    Tuple.Create(0.0, 0.0), Tuple.Create(0.0, 60.0), Tuple.Create(0.0, 120.0),
                    Tuple.Create(110.0, 0.0), Tuple.Create(110.0, 60.0), Tuple.Create(110.0, 120.0) }, corners);
            }
        }

        [Fact]
        public void CleanupJoinsOpenContoursIntoAShape()
        {
            using (var host = Modules.Open(Line(0, 0, 100, 0), Line(100, 0, 100, 50), Line(100, 50, 0, 50), Line(0, 50, 0, 0)))
            {
                host.Execute("SELECT:ALL\r\n");
                host.Execute("TRANSFORM:CLEANUP\r\n");
                ClosedShape joined = Assert.IsType<ClosedShape>(Assert.Single(host.Database.Entities));
                AssertBounds(joined, 0, 0, 100, 50);
                Assert.Equal(new Entity[] { joined }, host.Database.Selection.ToArray());
            }
        }

        [Fact]
        public void ArrangeAndRemoveHierarchy()
        {
            ClosedShape outer = Rectangle(0, 0, 100, 100, "Cut"), inner = Rectangle(20, 20, 40, 40, "Cut");
            using (var host = Modules.Open(outer, inner))
            {
                host.Execute("SELECT:ALL\r\n");
                host.Execute("TRANSFORM:ARRANGEHIERARCHY\r\n");
                Assert.Equal(new[] { inner }, outer.Holes.ToArray());
                Assert.Same(outer, inner.OutsideShape);
                host.Execute("SELECT:ENTITYID " + outer.EntityID + "\r\n");
                host.Execute("TRANSFORM:REMOVEHIERARCHY\r\n");
                Assert.Empty(outer.Holes);
                Assert.Null(inner.OutsideShape);
                // The released hole is selected along with its former outside shape.
                Assert.Equal(2, host.Database.SelectedCount);
            }
        }

        [Fact]
        public void GroupAndAssociateLabels()
        {
            ClosedShape a = Rectangle(0, 0, 100, 50, "Cut"), b = Rectangle(200, 0, 300, 50, "Cut");
            // A label: one letter outline inside shape a.
            var label = new SimpleText("o", "Arial", FontStyle.Regular, "Text", new List<DSegment2D> {
                new DLine2D(40, 20, 50, 20), new DLine2D(50, 20, 50, 30), new DLine2D(50, 30, 40, 30), new DLine2D(40, 30, 40, 20) },
                0, 0, 1, 10, 10, new DPoint2D(40, 20));
            using (var host = Modules.Open(a, b, label))
            {
                host.Execute("SELECT:ALL\r\n");
                host.Execute("TRANSFORM:ASSOCIATELABELS\r\n");
                Group labelled = host.Database.GetContainingGroup(label);
                Assert.NotNull(labelled);
                Assert.Equal(new Entity[] { label, a }.OrderBy(e => e.EntityID), labelled.Entities.OrderBy(e => e.EntityID));
                Assert.Null(host.Database.GetContainingGroup(b));

                host.Execute("SELECT:ALL\r\n");
                host.Execute("TRANSFORM:GROUP\r\n");
                Group all = Assert.Single(host.Database.SelectedGroups);
                Assert.Same(all, host.Database.GetContainingGroup(b));
            }
        }

        [Fact]
        public void DeleteAndReverseOpenContourButtons()
        {
            ClosedShape shape = Rectangle(0, 0, 100, 50, "Cut");
            OpenContour line = Line(0, 100, 100, 100);
            using (var host = Modules.Open(shape, line))
            {
                host.Execute("SELECT:ENTITYID " + line.EntityID + "\r\n");
                Modules.Click(host.Transform(), "reverseOCDirectionToolStripButton");
                Assert.Equal(100, line.P1.X, 6);
                Assert.Equal(0, line.P2.X, 6);

                host.Execute("SELECT:ENTITYID " + shape.EntityID + "\r\n");
                Modules.Click(host.Transform(), "deleteButton");
                Assert.Equal(new Entity[] { line }, host.Database.Entities.ToArray());
                Assert.Equal(0, host.Database.SelectedCount);
            }
        }

        static Action<Form> Fill(params string[] boxesAndTexts)
        {
            return dialog =>
            {
                for (int i = 0; i < boxesAndTexts.Length; i += 2)
                    ModalAnswer.Control<Control>(dialog, boxesAndTexts[i]).Text = boxesAndTexts[i + 1];
                // As the user leaving each box: the boxes are read when they are validated.
                dialog.ValidateChildren();
                ModalAnswer.Control<Button>(dialog, "OkButton").PerformClick();
            };
        }

        [Fact]
        public void MoveAndRotateDialogs()
        {
            ClosedShape shape = Rectangle(0, 0, 100, 50, "Cut");
            using (var host = Modules.Open(shape))
            {
                host.Execute("SELECT:ALL\r\n");
                ModalAnswer.Run(() => Modules.Click(host.Transform(), "buttonMove"), Fill("XPositionMaskedTextBox", "10", "YPositionMaskedTextBox", "-5"));
                AssertBounds(shape, 10, -5, 110, 45);
                // Absolute: the selection's top right corner (reference point 3) to (300, 300).
                ModalAnswer.Run(() => Modules.Click(host.Transform(), "buttonMove"), dialog =>
                {
                    ModalAnswer.Control<RadioButton>(dialog, "AbsoluteRadioButton").Checked = true;
                    ModalAnswer.Control<Button>(dialog, "r3Button").PerformClick();
                    Fill("XPositionMaskedTextBox", "300", "YPositionMaskedTextBox", "300")(dialog);
                });
                AssertBounds(shape, 200, 250, 300, 300);
                // A quarter turn about the selection's centre (250, 275).
                ModalAnswer.Run(() => Modules.Click(host.Transform(), "rotateSelectedButton"), Fill("AngleTextBox", "90"));
                AssertBounds(shape, 225, 225, 275, 325);
            }
        }

        [Fact]
        public void LinearAndArrayCopyDialogs()
        {
            ClosedShape shape = Rectangle(0, 0, 100, 50, "Cut");
            using (var host = Modules.Open(shape))
            {
                host.Execute("SELECT:ALL\r\n");
                ModalAnswer.Run(() => Modules.Click(host.Transform(), "buttonCopy"), Fill("XPositionMaskedTextBox", "150", "YPositionMaskedTextBox", "0", "QuantityTextBox", "3"));
                Assert.Equal(new[] { 0.0, 150, 300, 450 }, host.Database.Entities.Select(e => Math.Round(e.Bounds.XMin, 6)).OrderBy(x => x).ToArray());

                host.Execute("SELECT:ENTITYID " + shape.EntityID + "\r\n");
                ModalAnswer.Run(() => Modules.Click(host.Transform(), "buttonArray"), dialog =>
                {
                    ModalAnswer.Control<RadioButton>(dialog, "GapRadioButton").Checked = true;
                    Fill("XPositionMaskedTextBox", "0", "YPositionMaskedTextBox", "20", "ColumnsTextBox", "1", "RowsTextBox", "3")(dialog);
                });
                // One column of three: the original and two copies above it, 20 apart.
                Assert.Equal(new[] { 0.0, 70, 140 }, host.Database.Entities.Where(e => Math.Round(e.Bounds.XMin, 6) == 0).Select(e => Math.Round(e.Bounds.YMin, 6)).OrderBy(y => y).ToArray());
            }
        }
    }
}
