using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;
using ToolShop;
using Xunit;

namespace ToolShop.Tests
{
    public class EngravingJobTests
    {
        /// <summary>
        /// The module with the host methods its jobs call bound as its Load would bind them if
        /// their names (hidden) resolved: besides ActivateModule and Execute, the busy state,
        /// progress and status text of the host's status bar.
        /// </summary>
        private static ToolPathBench Bench()
        {
            ToolPathBench bench = new ToolPathBench();
            bench.BindHostMethods();
            bench.SetField("BusyStateMethod", typeof(FormMain).GetMethod("ShowProgressBar"));
            bench.SetField("HostGetMethodEleven", typeof(FormMain).GetMethod("UpdateProgressBar"));
            bench.SetField("HostGetMethodTwelve", typeof(FormMain).GetMethod("ShowStatusText"));
            return bench;
        }

        /// <summary>
        /// Runs the job behind the button and answers the engraving dialog: once its Load (which
        /// pumps messages while it reads the templates) has given it a strategy, the strategy is
        /// set and OK clicked; other windows are closed, so the test fails instead of waiting.
        /// Then waits for the background work, which gives the view its input back when it ends;
        /// windows the work opens are closed as well.
        /// </summary>
        private static List<Form> OkInTheEngravingDialog(ToolPathBench bench, string handler, Action<EngravingStrategy> settings)
        {
            ArtDisplay.FormDisplay view = (ArtDisplay.FormDisplay)bench.Host.Form.GetModuleWindow("VIEW");
            List<Form> shown = Dialogs.Answer(() =>
            {
                bench.Click(handler);
                Assert.True(Host.WaitFor(() => view.Art3D.Enabled));
            }, f =>
            {
                ArtToolPath.DynEngravingForm dialog = f as ArtToolPath.DynEngravingForm;
                if (dialog == null)
                {
                    f.Close();
                    return false;
                }
                Timer loaded = new Timer();
                loaded.Interval = 100;
                loaded.Tick += (o, e) =>
                {
                    if (dialog.CurrentStrategy == null)
                        return;
                    loaded.Dispose();
                    settings(dialog.CurrentStrategy);
                    ((Button)ToolPathTests.Field(dialog, "okButton")).PerformClick();
                };
                loaded.Start();
                return true;
            });
            Assert.Empty(bench.Host.Errors);
            return shown;
        }

        // A V-bit in the tool defaults and in slot 1 of the tool changer, for diamond cuts.
        private static void SaveVBit()
        {
            ToolDefaults vbit = new ToolDefaults("V-bit", new[] { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate, ToolParameter.Depth });
            IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
            all["V-bit"] = vbit;
            ToolDefaults.SaveDefaults(all);
            ToolPathTests.SaveChanger(1, "V-bit", vbit);
        }

        private static void Set(object tool, ToolParameter parameter, double value)
        {
            tool.GetType().GetProperty(parameter.Name).SetValue(tool, value);
        }

        // The closed outline through the corners given as x, y pairs.
        private static List<DSegment2D> Outline(params double[] corners)
        {
            List<DSegment2D> segments = new List<DSegment2D>();
            for (int i = 0; i < corners.Length; i += 2)
            {
                int j = (i + 2) % corners.Length;
                segments.Add(new DLine2D(corners[i], corners[i + 1], corners[j], corners[j + 1]));
            }
            return segments;
        }

        // A V-bit diamond cut of the selected shape, cutWidth wide and depth deep, in one pass.
        private static void DiamondCut(ToolPathBench bench, double cutWidth, double depth)
        {
            SaveVBit();
            OkInTheEngravingDialog(bench, "StartDiamondCut", strategy =>
            {
                strategy.DepthReference = ToolpathingStrategy.DepthRelativeLocation.FromSurface;
                Set(strategy.Tool, ToolParameter.CutWidth, cutWidth);
                Set(strategy.Tool, ToolParameter.Depth, depth);
            });
        }

        // Engraving (the module's engrave button) shows the engraving dialog with the tool
        // changer's tool; OK fills the selected shape in the background: a line fill of lines
        // half a cut width apart (50% overlap), inside the outline.
        [Fact]
        public void EngravingFillsTheSelectedShape()
        {
            using (ToolPathBench bench = Bench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                ToolPathTests.SaveChanger(1, "Router 6", ToolPathTests.SaveRouterDefaults("Router 6"));

                List<Form> shown = OkInTheEngravingDialog(bench, "StartEngraving", strategy =>
                {
                    strategy.EngravingPattern = EngravingPattern.Linear;
                    strategy.Overlap = 50;
                    Set(strategy.Tool, ToolParameter.CutWidth, 4.0);
                });

                Assert.IsType<ArtToolPath.DynEngravingForm>(Assert.Single(shown));
                Assert.Equal(1, shape.FillCount());
                IList<DSegment2D> lines = shape.GetFill(0).Where(s => s.P1.Y == s.P2.Y).ToList();
                Assert.Equal(20, lines.Select(s => Math.Round(s.P1.Y, 6)).Distinct().Count());
                Bounds cut = Bounds.GetBounds(shape.GetFill(0));
                Assert.InRange(cut.XMin, 0, 20);
                Assert.InRange(cut.XMax, 20, 40);
            }
        }

        // A diamond cut (the module's diamond cut button) shows the engraving dialog for diamond
        // cuts; OK ramps the cut from the outline down into the selected shape in the background.
        [Fact]
        public void DiamondCutRampsIntoTheSelectedShape()
        {
            using (ToolPathBench bench = Bench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                SaveVBit();

                List<Form> shown = OkInTheEngravingDialog(bench, "StartDiamondCut", strategy =>
                {
                    Assert.Equal(EngravingType.DiamondCut, strategy.EngravingType);
                    strategy.DepthReference = ToolpathingStrategy.DepthRelativeLocation.FromSurface;
                    Set(strategy.Tool, ToolParameter.CutWidth, 4.0);
                    Set(strategy.Tool, ToolParameter.Depth, 2.0);
                });

                Assert.IsType<ArtToolPath.DynEngravingForm>(Assert.Single(shown));
                Assert.Equal(1, shape.FillCount());
                Bounds cut = Bounds.GetBounds(shape.GetFill(0));
                Assert.InRange(cut.XMin, -0.001, 20);
                Assert.InRange(cut.XMax, 20, 40.001);
                Assert.True(cut.ZMin < 0);
            }
        }

        // A diamond cut with a cleanup pass adds the cut and, after it, the cleanup pass, which
        // runs down the whole diamond in one pass.
        [Fact]
        public void DiamondCutWithACleanupPassAddsTheCleanupPass()
        {
            using (ToolPathBench bench = Bench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                SaveVBit();

                OkInTheEngravingDialog(bench, "StartDiamondCut", strategy =>
                {
                    strategy.DepthReference = ToolpathingStrategy.DepthRelativeLocation.FromSurface;
                    Set(strategy.Tool, ToolParameter.CutWidth, 4.0);
                    Set(strategy.Tool, ToolParameter.Depth, 2.0);
                    strategy.CleanupPassParameters.HasCleanupPass = true;
                    strategy.CleanupPassParameters.CleanupPassThickness = 0.2;
                });

                Assert.Equal(2, shape.FillCount());
                Assert.False(shape.GetFill(0).IsCleanupPass);
                Assert.True(shape.GetFill(1).IsCleanupPass);
                Assert.NotEmpty(shape.GetFill(1));
            }
        }

        // A new fills template (LAUNCHTOOLPATHTEMPLATECATEGORY, the dialog without OK): Save As
        // stores it under the name typed, and it is still there after Cancel, the dialog's only
        // way out, on the next start.
        [Fact]
        public void NewTemplateDialogKeepsTheTemplateSavedAs()
        {
            using (ToolPathBench bench = Bench())
            {
                ToolPathTests.SaveChanger(1, "Router 6", ToolPathTests.SaveRouterDefaults("Router 6"));

                List<Form> shown = Dialogs.Answer(() => bench.Execute("ToolPath:LaunchToolpathTemplateCategory " + (int)TemplateCategory.Fills + ", 0, Router 6, 6"), f =>
                {
                    ArtToolPath.DynEngravingForm dialog = f as ArtToolPath.DynEngravingForm;
                    if (f is ArtToolPath.DynTemplateNameInput)
                    {
                        ((TextBox)ToolPathTests.Field(f, "nameTextBox")).Text = "Fill 4mm";
                        f.BeginInvoke((MethodInvoker)(() => ((Button)f.AcceptButton).PerformClick()));
                    }
                    else if (dialog == null)
                    {
                        f.Close();
                    }
                    else
                    {
                        Timer loaded = new Timer();
                        loaded.Interval = 100;
                        loaded.Tick += (o, e) =>
                        {
                            if (dialog.CurrentStrategy == null)
                                return;
                            loaded.Dispose();
                            ((Button)ToolPathTests.Field(dialog, "saveAsButton")).PerformClick();
                            ((Button)ToolPathTests.Field(dialog, "cancelButton")).PerformClick();
                        };
                        loaded.Start();
                    }
                    return false;
                });

                Assert.IsType<ArtToolPath.DynEngravingForm>(shown[0]);
                Assert.IsType<ArtToolPath.DynTemplateNameInput>(shown[1]);
                Host.Forget(typeof(AllTemplates), "masterTemplates");
                Assert.True(AllTemplates.LoadFillsTemplates().Templates.ContainsKey("Fill 4mm"));
            }
        }

        // A half disc's straight side ramps down to a straight run along the bottom, between the
        // two corners' ramps, besides the run around the arc's side.
        [Fact]
        public void DiamondCutOfAHalfDiscRunsAlongTheBottomOfItsStraightSide()
        {
            using (ToolPathBench bench = Bench())
            {
                ClosedShape shape = bench.Shape(new List<DSegment2D> {
                    new DLine2D(-20, 0, 20, 0),
                    new DArc2D(new DPoint2D(0, 0), 20, 0, Math.PI) });

                DiamondCut(bench, 4.0, 2.0);

                Assert.Equal(1, shape.FillCount());
                Assert.Contains(shape.GetFill(0), s => Math.Abs(s.P1.Y - 2) < 1e-6 && Math.Abs(s.P2.Y - 2) < 1e-6
                    && Math.Abs(s.Z1 + 2) < 1e-6 && Math.Abs(s.Z2 + 2) < 1e-6 && Math.Abs(s.P1.X - s.P2.X) > 35);
            }
        }

        // Two lobes joined by a neck narrower than the cut: two of the ramps around the neck start
        // from the same corner of the outline, and the cut is still added, down to the bottom of
        // both lobes.
        [Fact]
        public void DiamondCutOfLobesJoinedByANarrowNeckIsAdded()
        {
            using (ToolPathBench bench = Bench())
            {
                ClosedShape shape = bench.Shape(Outline(0, 0, 20, 0, 20, 4, 40, 4, 40, 0, 60, 0, 60, 11, 40, 11, 40, 7, 20, 7, 20, 11, 0, 11));

                DiamondCut(bench, 4.0, 1.5);

                Assert.Equal(1, shape.FillCount());
                Assert.Contains(shape.GetFill(0), s => Math.Abs(s.Z1 + 1.5) < 1e-6 && s.P1.X < 20);
                Assert.Contains(shape.GetFill(0), s => Math.Abs(s.Z1 + 1.5) < 1e-6 && s.P1.X > 40);
            }
        }

        // Two lobes joined by a neck whose ridge lies exactly at the cut's depth: the flat
        // bottoms of both lobes, which touch along the ridge, are cleared by the fill.
        [Fact]
        public void DiamondCutClearsBothLobesWhoseBottomsTouchAlongTheNeck()
        {
            using (ToolPathBench bench = Bench())
            {
                ClosedShape shape = bench.Shape(Outline(0, 17, 20, 17, 20, 9, 40, 9, 40, 17, 60, 17, 60, 0, 40, 0, 40, 8, 20, 8, 20, 0, 0, 0));

                DiamondCut(bench, 4.0, 0.5);

                Assert.Equal(1, shape.FillCount());
                // Fill lines lie across the lobes, inside their bottoms' outlines (y 0.5 to 16.5).
                Func<DSegment2D, bool> fillLine = s => Math.Abs(s.Z1 + 0.5) < 1e-6 && Math.Abs(s.Z2 + 0.5) < 1e-6
                    && s.P1.Y == s.P2.Y && s.P1.Y > 1 && s.P1.Y < 16 && s.P1.Y != 8.5;
                Assert.Contains(shape.GetFill(0), s => fillLine(s) && s.P1.X < 20 && s.P2.X < 20);
                Assert.Contains(shape.GetFill(0), s => fillLine(s) && s.P1.X > 40 && s.P2.X > 40);
            }
        }

        // A diamond cut that the tool cannot make (a depth of 0 does not go into the material)
        // is reported in a message box, and the shape is left without a cut.
        [Fact]
        public void DiamondCutThatCannotBeMadeIsReported()
        {
            using (ToolPathBench bench = Bench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                SaveVBit();

                List<Form> shown = OkInTheEngravingDialog(bench, "StartDiamondCut", strategy =>
                {
                    strategy.DepthReference = ToolpathingStrategy.DepthRelativeLocation.FromSurface;
                    Set(strategy.Tool, ToolParameter.CutWidth, 4.0);
                    Set(strategy.Tool, ToolParameter.Depth, 0.0);
                });

                Assert.Equal(2, shown.Count);
                Assert.Equal("MessageBoxForm", shown[1].GetType().Name);
                Assert.Equal(0, shape.FillCount());
            }
        }

        // Text toolpathing (TOOLPATHGEOMETRY, as the host's ribbon sends it) shows the
        // toolpathing dialog with the changer's printing tool; OK lays one line along each
        // selected text, from its base point, as long as the text printed with that tool.
        [Fact]
        public void TextToolpathingLaysALineAlongTheText()
        {
            using (ToolPathBench bench = Bench())
            {
                SimpleText text = new SimpleText("AB", "Arial", System.Drawing.FontStyle.Regular, "Text",
                    Shapes.Square(10, 20, 8).Concat(Shapes.Square(20, 20, 8)).ToList(), 0, 0, 1, 8, 18, new DPoint2D(10, 20));
                bench.Db.Add(text);
                bench.Db.SetSheetNumber(text, Globals.WorkSheet);
                bench.Db.SelectItem(text);
                ToolDefaults printer = new ToolDefaults("Printer", new[] { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate, ToolParameter.PrinterText, ToolParameter.TextWidthRatio });
                IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
                all["Printer"] = printer;
                ToolDefaults.SaveDefaults(all);
                ToolPathTests.SaveChanger(1, "Printer", printer);

                List<Form> shown = ToolPathTests.OkInTheToolpathingDialog(() => bench.Execute("ToolPath:ToolpathGeometry"), dialog =>
                {
                    Assert.True(dialog.TextToolPathing);
                    object tool = dialog.CurrentStrategy.MainTool;
                    Set(tool, ToolParameter.CutWidth, 5.0);
                    Set(tool, ToolParameter.TextWidthRatio, 0.6);
                });

                Assert.IsType<ArtToolPath.DynTemplateForm2>(Assert.Single(shown));
                DSegment2D line = Assert.Single(Assert.Single(text.TextToolPaths));
                Assert.Equal(10, line.P1.X, 6);
                Assert.Equal(20, line.P1.Y, 6);
                Assert.Equal(16, line.P2.X, 6);
                Assert.Equal(20, line.P2.Y, 6);
            }
        }
    }
}
