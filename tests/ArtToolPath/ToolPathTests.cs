using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;
using ToolShop;
using Xunit;

namespace ToolShop.Tests
{
    public class ToolPathTests
    {
        // The host's loader creates the module's one public form and keys it by the assembly's
        // title.
        [Fact]
        public void LoaderKeysTheModuleAsToolPath()
        {
            using (Form main = new Form())
            {
                AssemblyLoader loader = new AssemblyLoader(main);
                Assert.True(loader.LoadAssembly(Path.Combine(Host.BinFolder, "ArtToolPath.dll")));
                OrderedDictionary modules = loader.LOADLIBRARY(null);
                Assert.IsType<ArtToolPath.FormToolPath>(modules["TOOLPATH"]);
                ((Form)modules["TOOLPATH"]).Dispose();
            }
        }

        // Toolpathing the selection offsets an outside shape outwards by half the cut width, with
        // round corners, and a hole inwards.
        [Fact]
        public void ToolpathingTheSelectionOffsetsOutlineAndHole()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape outer = bench.Shape(Shapes.Square(0, 0, 100), Shapes.Square(40, 40, 20));
                ClosedShape hole = outer.Holes[0];
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 2.0)));

                Assert.Equal(1, outer.ClosedToolPathCount());
                Bounds around = Bounds.GetBounds(outer.GetClosedToolPath(0));
                Assert.Equal(-1, around.XMin, 6);
                Assert.Equal(101, around.YMax, 6);
                Assert.Contains(outer.GetClosedToolPath(0), s => s is DArc2D);
                Assert.Equal(1, hole.ClosedToolPathCount());
                Bounds inside = Bounds.GetBounds(hole.GetClosedToolPath(0));
                Assert.Equal(41, inside.XMin, 6);
                Assert.Equal(59, inside.YMax, 6);
            }
        }

        private static ToolpathingStrategy Router()
        {
            return ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 2.0));
        }

        // Drilling a round hole puts one drill point at its centre.
        [Fact]
        public void DrillingPutsAPointAtTheCentre()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape circle = bench.Shape(ToolPathBench.Circle(30, 20, 3));
                ToolpathingStrategy drill = ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 3.0, ToolParameter.IsDrillingTool, null));
                new ArtToolPath.ToolPathingTool(bench.Db).DrillToolPathSelection(drill);

                Assert.Equal(1, circle.ClosedToolPathCount());
                ClosedToolPath path = circle.GetClosedToolPath(0);
                Assert.Single(path);
                Assert.Equal(30, path[0].P1.X, 6);
                Assert.Equal(20, path[0].P1.Y, 6);
                Assert.Equal(path[0].P1, path[0].P2);
            }
        }

        // Thread milling a round hole adds a thread mill running one tool radius inside it.
        [Fact]
        public void ThreadMillingARoundHole()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape circle = bench.Shape(ToolPathBench.Circle(50, 50, 10));
                ToolpathingStrategy mill = ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 4.0, ToolParameter.IsThreadMillingTool, null, ToolParameter.ThreadPitch, 1.5));
                List<string> notes;
                DCircle2D hole = DCircle2D.CircleApproximation(circle.RawSegments, Globals.ToolpathingTolerance);
                Assert.NotNull(hole);
                new ArtToolPath.ToolPathingTool(bench.Db).ThreadMillSelection(new[] { circle }, new[] { hole }, mill, out notes);

                Assert.Equal(1, circle.ThreadMillCount());
                DArc2D arc = (DArc2D)circle.GetThreadMills()[0][0];
                Assert.Equal(8, arc.Radius, 6);
                Assert.Equal(50, arc.Centre.X, 6);
            }
        }

        // A bridge added to a toolpath is kept on it, and a cut order command sorts the sheet's
        // paths by columns: left column first.
        [Fact]
        public void BridgesAndCutOrderByColumns()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape right = bench.Shape(Shapes.Square(200, 0, 20));
                ClosedShape left = bench.Shape(Shapes.Square(0, 0, 20));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                Assert.Equal(right, bench.Db.CutOrderOfSheet(Globals.WorkSheet)[0].Key);

                Bridge bridge = new Bridge();
                bridge.Length = 3;
                bridge.Segment = 1;
                bridge.StartPosition = 5;
                int index = ArtToolPath.ToolPathingTool.AddBridge(bench.Db, left, 0, bridge);
                Assert.Equal(3, left.GetClosedToolPath(0).Bridges[index].Length);

                bench.Execute("ToolPath:CutOrderColumns 2\n");
                IList<KeyValuePair<Entity, int>> order = bench.Db.CutOrderOfSheet(Globals.WorkSheet);
                Assert.Equal(left, order[0].Key);
                Assert.Equal(right, order[1].Key);
            }
        }

        // Resetting the lead-ins to the north moves each path's start to its top.
        [Fact]
        public void ResettingLeadinsMovesStartsToTheTop()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                bench.Execute("ToolPath:ResetLeadinDirections N\n");

                DPoint3D start = shape.GetClosedToolPath(0).StartPoint;
                Assert.Equal(41, start.Y, 3);
            }
        }

        private static SettingsData.Engraving.EngravingStrategy Fill(SettingsData.Engraving.EngravingPattern pattern)
        {
            SettingsData.Engraving.EngravingStrategy strategy = new SettingsData.Engraving.EngravingStrategy();
            strategy.Tool = ToolPathBench.Tool(ToolParameter.CutWidth, 4.0, ToolParameter.SharpCorners, false);
            strategy.EngravingPattern = pattern;
            strategy.Overlap = 50;
            return strategy;
        }

        // A line fill runs parallel lines, half a cut width apart (50% overlap), across the shape
        // and not through its hole.
        [Fact]
        public void LineFillCoversTheShapeAroundItsHole()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40), Shapes.Square(15, 15, 10));
                new ArtToolPath.EngravingTool(bench.Db, null).EngraveSelection(Fill(SettingsData.Engraving.EngravingPattern.Linear));

                Assert.Equal(1, shape.FillCount());
                IList<DSegment2D> lines = shape.GetFill(0).Where(s => s.P1.Y == s.P2.Y).ToList();
                Assert.Equal(20, lines.Select(s => Math.Round(s.P1.Y, 6)).Distinct().Count());
                foreach (DSegment2D line in lines)
                {
                    Assert.InRange(Math.Min(line.P1.X, line.P2.X), 0, 40);
                    Assert.False(line.P1.Y > 15 && line.P1.Y < 25 && Math.Min(line.P1.X, line.P2.X) < 20 && Math.Max(line.P1.X, line.P2.X) > 20);
                }
            }
        }

        // An island fill cuts rings inward from the outline.
        [Fact]
        public void IslandFillCutsRingsInward()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                new ArtToolPath.EngravingTool(bench.Db, null).EngraveSelection(Fill(SettingsData.Engraving.EngravingPattern.IslandFill));

                Assert.Equal(1, shape.FillCount());
                Bounds cut = Bounds.GetBounds(shape.GetFill(0));
                Assert.Equal(2, cut.XMin, 3);
                Assert.Equal(38, cut.YMax, 3);
            }
        }

        // The minimum distance cut order starts nearest the sheet origin and goes on to the
        // nearest next shape.
        [Fact]
        public void MinimumDistanceCutOrder()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape far = bench.Shape(Shapes.Square(300, 0, 20));
                ClosedShape near = bench.Shape(Shapes.Square(0, 0, 20));
                ClosedShape middle = bench.Shape(Shapes.Square(100, 0, 20));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                new ArtToolPath.SortingTool(bench.Db).SortMinDist(Globals.WorkSheet);

                Assert.Equal(new Entity[] { near, middle, far }, bench.Db.CutOrderOfSheet(Globals.WorkSheet).Select(p => p.Key).ToArray());
            }
        }

        // A saved toolpathing template is applied to the selection by name, as the batch module
        // asks for it.
        [Fact]
        public void ToolpathingTheSelectionWithANamedTemplate()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ToolpathingStrategyMap templates = AllTemplates.LoadToolpathingTemplates();
                templates.AddTemplate("Router 6mm", ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 6.0)));
                AllTemplates.SaveToolpathingTemplates(templates);
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 50));

                bench.Execute("Toolpath:ToolpathSelectionByUsingTemplate Router 6mm,True\n");

                Assert.Equal(1, shape.ClosedToolPathCount());
                Assert.Equal(-3, Bounds.GetBounds(shape.GetClosedToolPath(0)).XMin, 6);
            }
        }

        // Re-toolpathing an entity after its outline changed makes its toolpath follow the new
        // outline with the same strategy.
        [Fact]
        public void RetoolpathFollowsAChangedOutline()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 50));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                bench.Db.ModifySegments(shape, Shapes.Square(0, 0, 80));

                bench.Execute("ToolPath:RETOOLPATH " + shape.EntityID);

                Assert.Equal(1, shape.ClosedToolPathCount());
                Assert.Equal(81, Bounds.GetBounds(shape.GetClosedToolPath(0)).XMax, 6);
            }
        }

        // Re-toolpathing an open contour with a cleanup pass gives it its path and cleanup pass
        // once again, not once more for the cleanup pass.
        [Fact]
        public void RetoolpathKeepsOneCleanupPassOnAnOpenContour()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                OpenContour contour = new OpenContour(new List<DSegment2D> { new DLine2D(0, 0, 50, 0), new DLine2D(50, 0, 50, 30) });
                contour.Layer = "0";
                bench.Db.Add(contour);
                bench.Db.SetSheetNumber(contour, Globals.WorkSheet);
                bench.Db.SelectItem(contour);
                ToolpathingStrategy strategy = Router();
                strategy.ToolpathOpenContours = true;
                strategy.CleanupPassParameters.HasCleanupPass = true;
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(strategy);
                Assert.Equal(2, contour.LinearToolPathCount());

                bench.Execute("ToolPath:RETOOLPATH " + contour.EntityID);

                Assert.Equal(2, contour.LinearToolPathCount());
                Assert.False(contour.GetLinearToolPath(0).IsCleanupPass);
                Assert.True(contour.GetLinearToolPath(1).IsCleanupPass);
            }
        }

        internal static ToolDefaults SaveRouterDefaults(string name)
        {
            ToolDefaults defaults = new ToolDefaults(name, new[] { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate });
            IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
            all[name] = defaults;
            ToolDefaults.SaveDefaults(all);
            return defaults;
        }

        internal static void SaveChanger(int position, string toolName, ToolDefaults defaults)
        {
            IDictionary<int, ToolChangerType> changer = new Dictionary<int, ToolChangerType>();
            ToolChangerType.AddToolToChanger(changer, position, toolName, defaults);
            ToolChangerType.SaveToolChanger(changer);
        }

        /// <summary>
        /// Shows the dialog; once it has loaded, deletes the file, then clicks its OK button
        /// (the okButton field).
        /// </summary>
        private static void OkAfterDeleting(Form dialog, string file)
        {
            dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
            {
                File.Delete(file);
                ((Button)Field(dialog, "okButton")).PerformClick();
            }));
            Dialogs.Answer(() => dialog.ShowDialog(), f => false);
            dialog.Dispose();
        }

        // OK in the tool changer dialog and in the tool defaults dialog saves the changer and the
        // defaults they hold.
        [Fact]
        public void ToolChangerAndToolDefaultsAreSavedOnOk()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                SaveChanger(3, "Router 6", SaveRouterDefaults("Router 6"));

                OkAfterDeleting(new ArtToolPath.DynToolChanger2(bench.Db), Globals.GetFullPath("ToolChanger.soap"));
                Assert.True(File.Exists(Globals.GetFullPath("ToolChanger.soap")));
                Assert.Equal("Router 6", ToolChangerType.GetToolChanger()[3].ToolName);

                OkAfterDeleting(new ArtToolPath.DynToolDefaultsForm2(bench.Db, (ArtDisplay.FormDisplay)bench.Host.Form.GetModuleWindow("VIEW")), Globals.GetFullPath("ToolDefaults.soap"));
                Assert.True(File.Exists(Globals.GetFullPath("ToolDefaults.soap")));
                Assert.True(ToolDefaults.GetDefaults().ContainsKey("Router 6"));
            }
        }

        // When the saved tool defaults cannot be read as the tool defaults dialog opens (another
        // program holds the file), the dialog says so, and OK (then Cancel) leaves them as saved
        // instead of saving the empty dialog over them.
        [Fact]
        public void ToolDefaultsThatCannotBeReadAreNotOverwrittenOnOk()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                SaveRouterDefaults("Router 6");
                Host.Forget(typeof(ToolDefaults), "currentDefaults");
                FileStream held = new FileStream(Globals.GetFullPath("ToolDefaults.soap"), FileMode.Open, FileAccess.Read, FileShare.None);
                List<Form> shown;
                // The other program lets go of the file once the dialog is open.
                using (ArtToolPath.DynToolDefaultsForm2 dialog = new ArtToolPath.DynToolDefaultsForm2(bench.Db, (ArtDisplay.FormDisplay)bench.Host.Form.GetModuleWindow("VIEW")))
                {
                    dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
                    {
                        held.Dispose();
                        ((Button)Field(dialog, "okButton")).PerformClick();
                        ((Button)Field(dialog, "cancelButton")).PerformClick();
                    }));
                    shown = Dialogs.Answer(() => dialog.ShowDialog(), f => f != dialog && Dialogs.Press(f, "OK"));
                }
                held.Dispose();

                Host.Forget(typeof(ToolDefaults), "currentDefaults");
                Assert.True(ToolDefaults.GetDefaults().ContainsKey("Router 6"));
                Assert.Contains(shown, f => f.GetType().Name == "MessageBoxForm");
            }
        }

        // In the tool defaults dialog, the menu of a category converts the defaults of that
        // category to the tool type picked; the defaults of the other categories stay as they are.
        [Fact]
        public void ConvertingACategoryOfToolDefaultsLeavesTheOtherCategories()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                List<ToolParameter> router = new List<ToolParameter> { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate };
                ToolTypes types = new ToolTypes();
                types.CurrentToolTypes.Add("Router", router);
                types.CurrentToolTypes.Add("Drill", router.Concat(new[] { ToolParameter.IsDrillingTool }).ToList());
                types.CurrentToolTypes.Add("Thread drill", router.Concat(new[] { ToolParameter.IsDrillingTool, ToolParameter.ThreadPitch }).ToList());
                ToolTypeBuilder.SaveToolTypes(types);
                SaveRouterDefaults("Router 6");
                IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
                all["Drill 3"] = new ToolDefaults("Drill 3", types.CurrentToolTypes["Drill"]);
                ToolDefaults.SaveDefaults(all);

                using (ArtToolPath.DynToolDefaultsForm2 dialog = new ArtToolPath.DynToolDefaultsForm2(bench.Db, (ArtDisplay.FormDisplay)bench.Host.Form.GetModuleWindow("VIEW")))
                {
                    // The Router category's menu: Thread drill, then OK.
                    dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
                    {
                        TreeView list = (TreeView)Field(Field(dialog, "sortedListControl1"), "treeViewList");
                        ContextMenu menu = list.Nodes["Router"].ContextMenu;
                        typeof(ContextMenu).GetMethod("OnPopup", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(menu, new object[] { EventArgs.Empty });
                        menu.MenuItems[0].MenuItems.Cast<MenuItem>().Single(item => item.Text == "Thread drill").PerformClick();
                        ((Button)Field(dialog, "okButton")).PerformClick();
                    }));
                    Dialogs.Answer(() => dialog.ShowDialog(), f => false);
                }

                Host.Forget(typeof(ToolDefaults), "currentDefaults");
                Assert.True(ToolDefaults.GetDefaults()["Router 6"].IndexOf(ToolParameter.ThreadPitch.Name) >= 0);
                Assert.Equal(-1, ToolDefaults.GetDefaults()["Drill 3"].IndexOf(ToolParameter.ThreadPitch.Name));
            }
        }

        // Editing in the tool defaults dialog the defaults of the current toolpathing strategy's
        // prepiercing tool rebuilds that tool from their prepiercing values: a shared setting
        // (the maximum Z feed rate) takes its prepiercing value, not the normal one.
        [Fact]
        public void EditingToolDefaultsRebuildsTheCurrentPrepiercingToolFromItsPrepiercingValues()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ToolDefaults plasma = new ToolDefaults("Plasma", new[] { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate, ToolParameter.MaxZFeedRate });
                int maxZFeedRate = plasma.IndexOf(ToolParameter.MaxZFeedRate.Name);
                plasma.NormalDefaults[maxZFeedRate] = 100.0;
                plasma.PrepiercingDefaults[maxZFeedRate] = 50.0;
                IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
                all["Plasma"] = plasma;
                ToolDefaults.SaveDefaults(all);
                SaveChanger(2, "Plasma", plasma);
                ToolpathingStrategy current = AllTemplates.LoadToolpathingTemplates().CurrentStrategy;
                current.HasPrePiercing = true;
                current.PrepiercingToolChangerNumber = 2;
                current.PrepiercingTool = ToolTypeBuilder.GenerateTool(plasma, true);

                using (ArtToolPath.DynToolDefaultsForm2 dialog = new ArtToolPath.DynToolDefaultsForm2(bench.Db, (ArtDisplay.FormDisplay)bench.Host.Form.GetModuleWindow("VIEW")))
                {
                    // Plasma's cut width is changed in the grid, then OK.
                    dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
                    {
                        TreeView list = (TreeView)Field(Field(dialog, "sortedListControl1"), "treeViewList");
                        list.SelectedNode = list.Nodes.Find("Plasma", true).Single();
                        object grid = ((ArtControlLibrary.TabbedPropertyGrid)Field(dialog, "tabbedPropertyGrid1")).SelectedObject;
                        grid.GetType().GetProperty(ToolParameter.CutWidth.Name).SetValue(grid, 3.0);
                        ((Button)Field(dialog, "okButton")).PerformClick();
                    }));
                    Dialogs.Answer(() => dialog.ShowDialog(), f => false);
                }

                object prepiercing = AllTemplates.LoadToolpathingTemplates().CurrentStrategy.PrepiercingTool;
                Assert.Equal(50.0, ToolParameter.GetPropertyValue(prepiercing, ToolParameter.MaxZFeedRate.Name, typeof(double)));
            }
        }

        // In the tool changer dialog, deleting a tool that a toolpath uses and adding the same
        // number again before OK leaves the toolpath in place.
        [Fact]
        public void ToolChangerKeepsToolpathsOfAToolDeletedAndAddedAgain()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                SaveChanger(1, "Router 6", SaveRouterDefaults("Router 6"));
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                ToolpathingStrategy strategy = Router();
                strategy.MainTool.GetType().GetProperty(ToolParameter.ToolNumber.Name).SetValue(strategy.MainTool, 1);
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(strategy);
                Assert.Equal(1, shape.ClosedToolPathCount());

                using (ArtToolPath.DynToolChanger2 dialog = new ArtToolPath.DynToolChanger2(bench.Db))
                {
                    dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
                    {
                        object list = Field(dialog, "toolList");
                        ((Button)Field(list, "deleteButton")).PerformClick();
                        ((Button)Field(list, "addButton")).PerformClick();
                        ((Button)Field(dialog, "okButton")).PerformClick();
                    }));
                    Dialogs.Answer(() => dialog.ShowDialog(), f =>
                    {
                        // Yes to deleting the tool; the new tool's number is 1.
                        if (f is ArtControlLibrary.DynStringInput)
                        {
                            ((TextBox)Field(f, "textBoxValue")).Text = "1";
                            ((Button)Field(f, "buttonOK")).PerformClick();
                        }
                        else if (f != dialog && !Dialogs.Press(f, "Yes"))
                        {
                            f.Close();
                        }
                        return false;
                    });
                }
                Assert.Equal(1, shape.ClosedToolPathCount());
            }
        }

        // Linking two toolpaths routes a link from the end of the first to the start of the
        // second, and records the second as the first one's next path.
        [Fact]
        public void LinkingTwoToolpaths()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                // Inside the sheet: the route is searched only there.
                ClosedShape first = bench.Shape(Shapes.Square(50, 50, 20));
                ClosedShape second = bench.Shape(Shapes.Square(150, 50, 20));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                var from = new ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData { Shape = first, ToolpathingIndex = 0 };
                var to = new ArtControlLibrary.DisplayComponent.DXDisplay.StartPointData { Shape = second, ToolpathingIndex = 0 };

                ArtToolPath.ToolPathingTool.ReplaceLink(bench.Db, from, to);

                LinkData link = first.GetClosedToolPath(0).NextLink;
                Assert.NotNull(link);
                Assert.Same(second, link.Destination);
                DPoint3D end = first.GetClosedToolPath(0).EndPoint;
                Assert.Equal(end.X, link.LinkPath[0].P1.X, 3);
                DPoint3D start = second.GetClosedToolPath(0).StartPoint;
                Assert.Equal(start.X, link.LinkPath[link.LinkPath.Count - 1].P2.X, 3);
            }
        }

        // The machine settings dialog lists the machine drivers; choosing one and OK installs it,
        // its tool changer among its settings.
        [Fact]
        public void MachineSettingsInstallsTheChosenDriver()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ToolDefaults router = SaveRouterDefaults("Router 6");
                Directory.CreateDirectory(Globals.DriversDir);
                string postProcessor = Globals.GetFullPath("post.pp");
                File.WriteAllText(postProcessor, "");
                Globals.PostProcessorFile = postProcessor;
                SaveChanger(1, "Router 6", router);
                Assert.True(MachineConfiguration.LoadFromCurrent("Router A").SaveAs("Router A", Globals.DriversDir));
                SaveChanger(1, "Plasma", router);
                Assert.True(MachineConfiguration.LoadFromCurrent("Plasma B").SaveAs("Plasma B", Globals.DriversDir));

                List<string> listed = null;
                using (ArtToolPath.DynMachineSettings dialog = new ArtToolPath.DynMachineSettings())
                {
                    dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
                    {
                        ListBox drivers = (ListBox)Field(dialog, "driversListBox");
                        listed = drivers.Items.Cast<string>().ToList();
                        drivers.SelectedItem = "Router A";
                        ((Button)Field(dialog, "okButton")).PerformClick();
                    }));
                    Dialogs.Answer(() => dialog.ShowDialog(), f =>
                    {
                        // Not saving the unnamed current settings; yes to the change of driver.
                        if (f != dialog)
                        {
                            f.DialogResult = f.Text == "Machine Settings" ? DialogResult.Yes : DialogResult.No;
                            f.Close();
                        }
                        return false;
                    });
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                Assert.Equal(new[] { "Plasma B", "Router A" }, listed.OrderBy(n => n).ToArray());
                Assert.Equal("Router 6", ToolChangerType.GetToolChanger()[1].ToolName);
            }
        }

        // "Save current as..." in the machine settings dialog offers to save the current settings
        // as a driver; the driver selected in the list is kept, even when every question is
        // answered Yes.
        [Fact]
        public void MachineSettingsSaveAsKeepsTheSelectedDriver()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ToolDefaults router = SaveRouterDefaults("Router 6");
                Directory.CreateDirectory(Globals.DriversDir);
                SaveChanger(1, "Router 6", router);
                Assert.True(MachineConfiguration.LoadFromCurrent("Router A").SaveAs("Router A", Globals.DriversDir));
                Assert.True(MachineConfiguration.LoadFromCurrent("Plasma B").SaveAs("Plasma B", Globals.DriversDir));

                using (ArtToolPath.DynMachineSettings dialog = new ArtToolPath.DynMachineSettings())
                {
                    dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
                    {
                        ((ListBox)Field(dialog, "driversListBox")).SelectedItem = "Plasma B";
                        ((Button)Field(dialog, "saveDriverButton")).PerformClick();
                        dialog.Close();
                    }));
                    Dialogs.Answer(() => dialog.ShowDialog(), f =>
                    {
                        // Yes in a message box; any other window (the file dialog) is cancelled.
                        if (f != dialog && !Dialogs.Press(f, "Yes"))
                        {
                            f.DialogResult = DialogResult.Cancel;
                            f.Close();
                        }
                        return false;
                    });
                }
                Assert.Contains("Plasma B", MachineConfiguration.GetCurrentMachines());
            }
        }

        // In the output options dialog (the machine settings' view button), a new option added
        // while another is selected is the one the list highlights, as it is the one edited.
        [Fact]
        public void OutputOptionsHighlightsTheNewOption()
        {
            using (ToolPathBench bench = new ToolPathBench())
            using (ArtToolPath.DynEditOutputOptions dialog = new ArtToolPath.DynEditOutputOptions())
            {
                Queue<string> names = new Queue<string>(new[] { "Coolant", "Mist" });
                ListBox options = (ListBox)Field(dialog, "lbOptions");
                object highlighted = null;
                dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() =>
                {
                    ((Button)Field(dialog, "btnAdd")).PerformClick();
                    options.SelectedIndex = 0;
                    ((Button)Field(dialog, "btnAdd")).PerformClick();
                    highlighted = options.SelectedItem;
                    ((Button)Field(dialog, "btnClose")).PerformClick();
                }));
                Dialogs.Answer(() => dialog.ShowDialog(), f =>
                {
                    if (f is ArtControlLibrary.DynStringInput)
                    {
                        ((TextBox)Field(f, "textBoxValue")).Text = names.Dequeue();
                        ((Button)Field(f, "buttonOK")).PerformClick();
                    }
                    return false;
                });
                Assert.Equal("Mist", dialog.selectedOption.Name);
                Assert.Same(dialog.selectedOption, highlighted);
            }
        }

        internal static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(owner);
        }

        // In the toolpathing dialog, Save... stores the current settings under the name typed,
        // and OK writes the templates.
        [Fact]
        public void ToolpathDialogSavesANewTemplate()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                bench.Shape(Shapes.Square(50, 50, 20));
                // The dialog offers the tools of the tool changer.
                SaveChanger(1, "Router 6", SaveRouterDefaults("Router 6"));

                DialogResult dialog_result;
                using (ArtToolPath.DynTemplateForm2 dialog = new ArtToolPath.DynTemplateForm2(bench.Form))
                {
                    // Save... once the dialog has finished loading.
                    dialog.Shown += (o, e) => dialog.BeginInvoke((MethodInvoker)(() => ((Button)Field(dialog, "chooseLayerButton")).PerformClick()));
                    Dialogs.Answer(() => dialog.ShowDialog(), f =>
                    {
                        if (f is ArtToolPath.DynTemplateNameInput)
                        {
                            ((TextBox)Field(f, "nameTextBox")).Text = "Profile 2mm";
                            f.BeginInvoke((MethodInvoker)(() => ((Button)f.AcceptButton).PerformClick()));
                            // Once the template is listed, OK in the toolpathing dialog.
                            Timer listed = new Timer();
                            listed.Interval = 100;
                            listed.Tick += (o, e) =>
                            {
                                if (!dialog.templateComboBox.Items.Contains("Profile 2mm"))
                                    return;
                                listed.Stop();
                                ((Button)Field(dialog, "okButton")).PerformClick();
                            };
                            listed.Start();
                        }
                        return false;
                    });
                    dialog_result = dialog.DialogResult;
                }
                Assert.Equal(DialogResult.OK, dialog_result);
                Assert.True(AllTemplates.LoadToolpathingTemplates().Templates.ContainsKey("Profile 2mm"));
            }
        }

        // A new toolpathing template (LAUNCHTOOLPATHTEMPLATECATEGORY, the dialog without OK):
        // Save... stores it under the name typed, and it is still there after Cancel, the
        // dialog's only way out, on the next start.
        [Fact]
        public void NewTemplateToolpathDialogKeepsTheTemplateSaved()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                SaveChanger(1, "Router 6", SaveRouterDefaults("Router 6"));

                List<Form> shown = Dialogs.Answer(() => bench.Execute("ToolPath:LaunchToolpathTemplateCategory " + (int)TemplateCategory.PlasmaOrRouting + ", 0, Router 6, 6"), f =>
                {
                    if (f is ArtToolPath.DynTemplateNameInput)
                    {
                        ((TextBox)Field(f, "nameTextBox")).Text = "Profile 2mm";
                        f.BeginInvoke((MethodInvoker)(() => ((Button)f.AcceptButton).PerformClick()));
                    }
                    else if (f is ArtToolPath.DynTemplateForm2)
                    {
                        Timer loaded = new Timer();
                        loaded.Interval = 100;
                        loaded.Tick += (o, e) =>
                        {
                            loaded.Dispose();
                            ((Button)Field(f, "chooseLayerButton")).PerformClick();
                            ((Button)Field(f, "cancelButton")).PerformClick();
                        };
                        loaded.Start();
                    }
                    else
                    {
                        f.Close();
                    }
                    return false;
                });

                Assert.IsType<ArtToolPath.DynTemplateNameInput>(shown[1]);
                Host.Forget(typeof(AllTemplates), "masterTemplates");
                Assert.True(AllTemplates.LoadToolpathingTemplates().Templates.ContainsKey("Profile 2mm"));
            }
        }

        // Editing the toolpaths of the selection (the module's edit button) opens the toolpathing
        // dialog on the strategy they were made with; OK re-toolpaths them with what it holds.
        [Fact]
        public void EditingToolpathsRetoolpathsWithTheEditedStrategy()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(10, 10, 50));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                Assert.Equal(9, Bounds.GetBounds(shape.GetClosedToolPath(0)).XMin, 6);
                bench.Db.SelectItem(shape);
                // The dialog works with the tools of the tool changer.
                SaveChanger(1, "Router 6", SaveRouterDefaults("Router 6"));

                List<Form> shown = OkInTheToolpathingDialog(() => bench.Click("OnToolpathingRequested"), dialog =>
                {
                    object tool = dialog.CurrentStrategy.MainTool;
                    tool.GetType().GetProperty(ToolParameter.CutWidth.Name).SetValue(tool, 6.0);
                });

                Assert.Contains(shown, f => f is ArtToolPath.DynTemplateForm2);
                Assert.Equal(1, shape.ClosedToolPathCount());
                Assert.Equal(7, Bounds.GetBounds(shape.GetClosedToolPath(0)).XMin, 6);
            }
        }

        // With drilled and routed shapes selected, editing asks which kind to edit; the drill
        // points picked are re-drilled with the tool set in the dialog and the routed outline
        // stays as it was.
        [Fact]
        public void EditingAMixedSelectionAsksWhichKindToEdit()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape circle = bench.Shape(ToolPathBench.Circle(30, 30, 3));
                // The drilling dialog marks its strategies as drill point toolpathing.
                ToolpathingStrategy drilling = ToolPathBench.Strategy(ToolPathBench.Tool(ToolParameter.CutWidth, 3.0, ToolParameter.IsDrillingTool, null));
                drilling.DrillPointToolPathing = true;
                new ArtToolPath.ToolPathingTool(bench.Db).DrillToolPathSelection(drilling);
                bench.Db.UnSelectAll();
                ClosedShape square = bench.Shape(Shapes.Square(60, 10, 40));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                bench.Db.SelectItem(circle);
                ToolDefaults drill = new ToolDefaults("Drill 3", new[] { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate, ToolParameter.IsDrillingTool });
                IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
                all["Drill 3"] = drill;
                ToolDefaults.SaveDefaults(all);
                SaveChanger(1, "Drill 3", drill);

                List<Form> shown = OkInTheToolpathingDialog(() => bench.Click("OnToolpathingRequested"), dialog =>
                {
                    object tool = dialog.CurrentStrategy.MainTool;
                    tool.GetType().GetProperty(ToolParameter.CutWidth.Name).SetValue(tool, 5.0);
                }, f =>
                {
                    ListBox kinds = f.Controls.OfType<ListBox>().Single();
                    Assert.Equal(new object[] { ArtToolPath.ToolpathSelectionType.Normal, ArtToolPath.ToolpathSelectionType.Drill }, kinds.Items.Cast<object>().ToArray());
                    kinds.SelectedItem = ArtToolPath.ToolpathSelectionType.Drill;
                    ((Button)f.AcceptButton).PerformClick();
                    return false;
                });

                Assert.Contains(shown, f => f is ArtToolPath.DynTemplateForm2);
                Assert.Equal(5.0, ToolParameter.GetPropertyValue(circle.GetClosedToolPath(0).Strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double)));
                Assert.Equal(30, circle.GetClosedToolPath(0)[0].P1.X, 6);
                Assert.Equal(59, Bounds.GetBounds(square.GetClosedToolPath(0)).XMin, 6);
                Assert.Equal(2.0, ToolParameter.GetPropertyValue(square.GetClosedToolPath(0).Strategy.MainTool, ToolParameter.CutWidth.Name, typeof(double)));
            }
        }

        /// <summary>
        /// Gives the toolpathing dialog the settings and clicks its OK once it has loaded (its Load
        /// pumps messages while it reads the templates, so the dialog is visible before then);
        /// other windows go to the answer given, or are closed, so the test fails instead of
        /// waiting.
        /// </summary>
        internal static List<Form> OkInTheToolpathingDialog(Action job, Action<ArtToolPath.DynTemplateForm2> settings, Func<Form, bool> other = null)
        {
            return Dialogs.Answer(job, f =>
            {
                ArtToolPath.DynTemplateForm2 dialog = f as ArtToolPath.DynTemplateForm2;
                if (dialog == null)
                {
                    if (other != null)
                        return other(f);
                    f.Close();
                    return false;
                }
                Timer loaded = new Timer();
                loaded.Interval = 100;
                loaded.Tick += (o, e) =>
                {
                    if (new System.Diagnostics.StackTrace().GetFrames().Any(frame => frame.GetMethod().Name == "OnLoad"))
                        return;
                    loaded.Stop();
                    loaded.Dispose();
                    settings(dialog);
                    ((Button)Field(dialog, "okButton")).PerformClick();
                };
                loaded.Start();
                return true;
            });
        }

        // The toolpath command (TOOLPATHSELECTEDENTITIES, as the host's ribbon sends it) shows the
        // toolpathing dialog with the tool changer's tool; OK toolpaths the selection with it and
        // puts the starts at the south-west.
        [Fact]
        public void ToolpathCommandToolpathsTheSelectionWithTheDialogsTool()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                bench.BindHostMethods();
                ClosedShape shape = bench.Shape(Shapes.Square(10, 10, 50));
                SaveChanger(1, "Router 6", SaveRouterDefaults("Router 6"));

                List<Form> shown = OkInTheToolpathingDialog(() => bench.Execute("ToolPath:ToolpathSelectedEntities"), dialog =>
                {
                    object tool = dialog.CurrentStrategy.MainTool;
                    tool.GetType().GetProperty(ToolParameter.CutWidth.Name).SetValue(tool, 4.0);
                });

                Assert.Single(shown);
                Assert.Equal(1, shape.ClosedToolPathCount());
                Bounds around = Bounds.GetBounds(shape.GetClosedToolPath(0));
                Assert.Equal(8, around.XMin, 6);
                Assert.Equal(62, around.YMax, 6);
            }
        }

        // The thread command (TOOLPATHTHREAD) shows the dialog for thread milling; OK mills the
        // round holes of the selection with the thread milling tool of the changer.
        [Fact]
        public void ThreadCommandMillsTheRoundHoles()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                bench.BindHostMethods();
                ClosedShape circle = bench.Shape(ToolPathBench.Circle(50, 50, 10));
                ToolDefaults mill = new ToolDefaults("Thread mill", new[] { ToolParameter.ToolName, ToolParameter.ToolNumber, ToolParameter.CutWidth, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate, ToolParameter.IsThreadMillingTool, ToolParameter.ThreadPitch });
                IDictionary<string, ToolDefaults> all = ToolDefaults.GetDefaults();
                all["Thread mill"] = mill;
                ToolDefaults.SaveDefaults(all);
                SaveChanger(1, "Thread mill", mill);

                List<Form> shown = OkInTheToolpathingDialog(() => bench.Execute("ToolPath:ToolpathThread"), dialog =>
                {
                    Assert.True(dialog.ThreadMilling);
                    object tool = dialog.CurrentStrategy.MainTool;
                    tool.GetType().GetProperty(ToolParameter.CutWidth.Name).SetValue(tool, 4.0);
                    tool.GetType().GetProperty(ToolParameter.ThreadPitch.Name).SetValue(tool, 1.5);
                });

                Assert.Contains(shown, f => f is ArtToolPath.DynTemplateForm2);
                Assert.Equal(1, circle.ThreadMillCount());
                Assert.Equal(8, ((DArc2D)circle.GetThreadMills()[0][0]).Radius, 6);
            }
        }

        // Removing toolpaths (the module's remove button) takes them off the selected shapes only.
        [Fact]
        public void RemovingToolpathsTakesThemOffTheSelection()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                bench.BindHostMethods();
                ClosedShape kept = bench.Shape(Shapes.Square(0, 0, 20));
                ClosedShape removed = bench.Shape(Shapes.Square(50, 0, 20));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(Router());
                bench.Db.UnSelectAll();
                bench.Db.SelectItem(removed);

                bench.Click("OnSheetOperationClick");

                Assert.Equal(0, removed.ClosedToolPathCount());
                Assert.Equal(1, kept.ClosedToolPathCount());
            }
        }

        // A reversed cut runs backwards along the path, so its overburn, and with it the end point
        // of a path without a lead-out, lies that far behind the start.
        [Fact]
        public void ReversedOverburnEndsBehindTheStart()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(ToolPathBench.Strategy(ToolPathBench.Tool(
                    ToolParameter.CutWidth, 2.0, ToolParameter.Overburn, 5.0, ToolParameter.ReverseDirection, true)));

                ClosedToolPath path = shape.GetClosedToolPath(0);
                int segment;
                double position;
                DPoint2D behind = ToolPath.GetNextPoint(path, path.StartSegmentNumber, path.StartPositionOnSegment, -5.0, out segment, out position);
                DPoint3D end = path.EndPoint;
                Assert.Equal(behind.X, end.X, 6);
                Assert.Equal(behind.Y, end.Y, 6);
            }
        }

        // Machine output of a path cut in several passes with a negative overburn shortens the
        // last pass only, and does not fail on the earlier passes.
        [Fact]
        public void NegativeOverburnOverSeveralPassesGivesOutput()
        {
            using (ToolPathBench bench = new ToolPathBench())
            {
                ClosedShape shape = bench.Shape(Shapes.Square(0, 0, 40));
                new ArtToolPath.ToolPathingTool(bench.Db).ToolPathSelection(ToolPathBench.Strategy(ToolPathBench.Tool(
                    ToolParameter.CutWidth, 2.0, ToolParameter.Depth, 6.0, ToolParameter.NumberOfPasses, 2, ToolParameter.Overburn, -3.0)));

                IList<IList<DSegment2D>> output = DataTools.Methods.GetToolpathOutputData(shape.GetClosedToolPath(0));
                double cut = 0;
                foreach (IList<DSegment2D> moves in output)
                    foreach (DSegment2D move in moves)
                        cut += ArtGeometry.Methods.Length2D(move);
                double lap = 0;
                foreach (DSegment2D segment in shape.GetClosedToolPath(0))
                    lap += ArtGeometry.Methods.Length2D(segment);
                Assert.Equal(2 * lap - 3.0, cut, 3);
            }
        }
    }
}
