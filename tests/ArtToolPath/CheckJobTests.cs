using System;
using System.Collections.Generic;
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
    public class CheckJobTests
    {
        // Checking the drawing with a 6 cutter finds the slot 2 wide in the outline, whose bottom
        // the cutter cannot reach, and shows it in the problems preview. Nothing in the code base
        // registers the check's handler, so it is called as its ribbon item would call it.
        [Fact]
        public void CheckDrawingFindsASlotNarrowerThanTheCutter()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                bench.BindHostMethods();
                // The outline runs clockwise; the slot goes down from the top edge at x 49..51.
                ClosedShape shape = bench.Shape(new List<DSegment2D> {
                    new DLine2D(0, 100, 49, 100), new DLine2D(49, 100, 49, 80),
                    new DLine2D(49, 80, 51, 80), new DLine2D(51, 80, 51, 100), new DLine2D(51, 100, 100, 100),
                    new DLine2D(100, 100, 100, 0), new DLine2D(100, 0, 0, 0), new DLine2D(0, 0, 0, 100) });
                List<ArtToolPath.FocusRange> problems = null;

                List<Form> shown = Dialogs.Answer(() => typeof(ArtToolPath.FormToolPath)
                    .GetMethod("CheckDrawingErrors", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bench.Form, new object[] { null, null }), f =>
                {
                    if (f is ArtToolPath.DynCutterDiameter)
                    {
                        ((ArtToolPath.DynCutterDiameter)f).CutterDiameter = 6;
                        ((Button)f.AcceptButton).PerformClick();
                    }
                    else
                    {
                        if (f is ArtToolPath.DynPotentialDrawingProblemsPreview)
                            problems = (List<ArtToolPath.FocusRange>)ToolPathTests.Field(f, "focusRanges");
                        f.Close();
                    }
                    return false;
                });

                Assert.Contains(shown, f => f is ArtToolPath.DynPotentialDrawingProblemsPreview);
                ArtToolPath.FocusRange problem = Assert.Single(problems);
                Assert.Same(shape, problem.FocusEntity);
                Assert.InRange(2, problem.SegmentRangeIndexStart, problem.SegmentRangeIndexEnd);
            }
        }

        // Moving a toolpathed shape to a sheet of thicker material (as the select module's Move
        // to Sheet does) re-toolpaths it: a depth kept above the bottom grows with the sheet.
        [Fact]
        public void MovingToAThickerSheetRetoolpathsForTheDepth()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                Assert.True(bench.Host.Folder.Start());
                bench.Host.Folder.SelectMaterial("MDF", 1000, 500, 18, 10);
                Globals.AddWorkSheet(new Material(MaterialLibrary.Add("MDF", 1000, 500, 20, true, false, false, false, 10, string.Empty)));
                int thicker = Globals.GetWorkSheets().Single(n => Globals.GetWorkSheetMaterial(n).Thickness == 20);
                Globals.WorkSheet = Globals.GetWorkSheets().Single(n => n != thicker);
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 50));
                ToolpathingStrategy strategy = ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 2.0, ToolParameter.Depth, 0.0));
                strategy.MainTool.GetType().GetProperty(ToolParameter.Depth.Name).SetValue(strategy.MainTool, 15.0);
                strategy.DepthReference = ToolpathingStrategy.DepthRelativeLocation.AboveBottom;
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(strategy);

                bench.Db.EnableMutipleUndo();
                bench.Db.SetSheetNumber(shape, thicker);
                bench.Db.DisableMutipleUndo();

                Assert.Equal(1, shape.ClosedToolPathCount());
                Assert.Equal(17.0, ToolParameter.GetPropertyValue(shape.GetClosedToolPath(0).Strategy.MainTool, ToolParameter.Depth.Name, typeof(double)));
            }
        }

        // The drill tool (the TOOLPATH command) opens the drilling dialog; its Drill Points
        // button leaves it for the view, where a click places a drill: a round shape of the tool's
        // width, drilled at its centre. The command again ends the tool.
        [Fact]
        public void DrillPointModePlacesADrillWhereTheViewIsClicked()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                bench.BindHostMethods();
                ClosedShape sheet = bench.Shape(Shapes.Square(0, 0, 100));
                bench.Db.UnSelectAll();
                bench.Host.View().WindowState = FormWindowState.Maximized;
                Application.DoEvents();
                bench.Host.Form.Execute("VIEW:ZoomExtents\r\n");
                ToolDefaults drill = new ToolDefaults("Drill 3", new[] { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate, ToolParameter.IsDrillingTool });
                IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
                all["Drill 3"] = drill;
                ToolDefaults.SaveDefaults(all);
                ToolPathTests.SaveChanger(1, "Drill 3", drill);

                ToolPathTests.OkInTheToolpathingDialog(() => bench.Execute("ToolPath:Toolpath"), dialog =>
                {
                    Assert.True(dialog.DrillToolPathing);
                    object tool = dialog.CurrentStrategy.MainTool;
                    tool.GetType().GetProperty(ToolParameter.CutWidth.Name).SetValue(tool, 3.0);
                    ((Button)ToolPathTests.Field(dialog, "drillPointsButton")).PerformClick();
                });
                System.Drawing.Point at = bench.Host.Screen(30, 20);
                SelectTests.Mouse(bench.Host, "OnMouseDown", at);
                SelectTests.Mouse(bench.Host, "OnMouseUp", at);
                bench.Execute("ToolPath:Toolpath");
                Assert.False(bench.Form.drillsToolStripButton.Checked);

                ClosedShape placed = (ClosedShape)Assert.Single(bench.Db.Entities, e => e != sheet);
                double pixel = 100.0 / (bench.Host.Screen(100, 0).X - bench.Host.Screen(0, 0).X);
                Assert.Equal(3, placed.Bounds.XMax - placed.Bounds.XMin, 6);
                ClosedToolPath path = placed.GetClosedToolPath(0);
                Assert.Single(path);
                Assert.Equal(30, path[0].P1.X, pixel);
                Assert.Equal(20, path[0].P1.Y, pixel);
                Assert.Equal(path[0].P1, path[0].P2);
            }
        }
    }
}
