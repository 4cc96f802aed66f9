using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ArtDataSet;
using DalveRen;
using SettingsData;
using SettingsData.Toolpathing;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

namespace ToolShop.Tests
{
    public class DalveRenTests : IClassFixture<ProgramFolder>
    {
        private readonly ProgramFolder folder;

        public DalveRenTests(ProgramFolder folder)
        {
            this.folder = folder;
            Assert.True(folder.Start());
        }

        /// <summary> A DXF file with one closed rectangle on the layer. </summary>
        private string Rectangle(string name, string layer, double width, double height)
        {
            string file = folder.File(name);
            File.WriteAllLines(file, DalveRenHostTests.Rectangle(layer, width, height));
            return file;
        }

        /// <summary> The module as AssemblyLoader makes it: the one public direct Form subclass not named Dyn*, keyed by its title. </summary>
        private static FormDalveRen Module(AtpHost host)
        {
            Assembly assembly = typeof(FormDalveRen).Assembly;
            string title = ((AssemblyTitleAttribute)assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title.ToUpper();
            Type type = Assert.Single(assembly.GetTypes(), t => t.IsPublic && t.BaseType == typeof(Form) && !t.Name.StartsWith("Dyn"));
            object module = Activator.CreateInstance(type);
            host.Modules.Add(title, module);
            return (FormDalveRen)module;
        }

        /// <summary> The user settings as a new start of the program reads them from disk. </summary>
        private static void ReloadSettings()
        {
            Type settings = typeof(FormDalveRen).Assembly.GetType("DalveRen.Properties.Settings");
            ((System.Configuration.ApplicationSettingsBase)settings.GetProperty("Default").GetValue(null)).Reload();
        }

        private static void WaitFor(AtpHost host, string command)
        {
            for (int i = 0; i < 600 && !host.Sent().Contains(command); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            Assert.Contains(command, host.Sent());
        }

        [Fact]
        public void BatchDxfImportStacksTheFilesInYWithTheirCopies()
        {
            Rectangle("a.dxf", "Cut", 100, 40);
            Rectangle("b.dxf", "Cut", 50, 20);
            Globals.RepositionOnImport = true;
            Globals.CleanUpOnImport = true;
            Globals_ATP.EnableATP = true;
            Globals_ATP.Toolpath = false;
            Globals_ATP.Group = true;
            Globals_ATP.Nest = false;
            using (AtpHost host = new AtpHost())
            using (FormDalveRen atp = Module(host))
            using (DialogAnswers answers = DalveRenHostTests.ImportAAndB())
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Jobs|*.ats|DXF|*.dxf", FilterIndex = 2, InitialDirectory = folder.Path })
            {
                ArtTSDataBase db = new ArtTSDataBase();
                atp.SetDataBase(db);
                Assert.Equal(DialogResult.OK, atp.ATPStart(dialog, true));
                WaitFor(host, "Select:UpdateSheetCombobox");

                Assert.Empty(answers.Messages);
                Assert.Equal(new[] {
                    "OpenNewJob True", "View:SuspendUpdateOn", "View:FreezeCameraOn",
                    "Select:RefreshSelection", "Select:RefreshSelection", "Transform:SimpleCleanup", "Transform:ArrangeHierarchy", "Transform:Group",
                    "Transform:MoveTo 0,0,0,7", "Transform:CopyArrayWithGap 5,5,0,3,1,0",
                    "Select:RefreshSelection", "Select:RefreshSelection", "Transform:SimpleCleanup", "Transform:ArrangeHierarchy", "Transform:Group",
                    "Transform:MoveTo 0,45,0,7", "Transform:CopyArrayWithGap 5,5,0,2,1,0",
                    "View:NewDrawingLoaded", "View:SuspendUpdateOff", "View:FreezeCameraOff", "View:ZoomExtents", "Select:UpdateSheetCombobox" },
                    host.Sent());
                // Both drawings are read into the job, on the current sheet, and the job is handed back.
                Assert.Same(db, host.Database);
                Assert.Equal(new[] { 40.0, 20.0 }, db.Entities.Select(e => Math.Round(DataTools.Methods.GetBounds(new[] { e }).YMax, 6)));
                Assert.All(db.Entities, e => Assert.Equal(1, e.SheetNumber));
            }
        }
            [Fact]
        public void QuantityFormKeepsTheImportBackUntilEveryLayerTemplateAndItsToolsExist()
        {
            string file = Rectangle("checked.dxf", "Cut", 10, 10);
            Globals_ATP.EnableATP = true;
            Globals_ATP.Toolpath = true;
            // A saved offset template whose tool number 7 is not in the (empty) tool changer.
            ToolpathingStrategy saved = new ToolpathingStrategy();
            saved.MainToolChangerNumber = 7;
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, saved);
            stream.Position = 0;
            IDictionary<string, ToolpathingStrategy> templates = AllTemplates.LoadMasterTemplates().ToolpathingTemplates.Templates;
            templates["Plasma"] = (ToolpathingStrategy)formatter.Deserialize(stream);
            try
            {
                using (AtpHost host = new AtpHost())
                {
                    ArtTSDataBase db = new ArtTSDataBase();
                    OrderedDictionary quantities = new OrderedDictionary { { file, 1 } };
                    string[] answersGiven = { "", "Missing", "Plasma" };
                    int step = 0;
                    using (DynQuantityForm form = new DynQuantityForm(quantities, db))
                    using (DialogAnswers answers = new DialogAnswers(f =>
                    {
                        if (f != form)
                            return null;
                        if (step == answersGiven.Length)
                            return () => DialogAnswers.Find<Button>(form, "cancelButton").PerformClick();
                        return () =>
                        {
                            db.LayersImported["Cut"].ToolpathingTemplate = answersGiven[step++];
                            DialogAnswers.Find<Button>(form, "okButton").PerformClick();
                        };
                    }))
                    {
                        Assert.Equal(DialogResult.Cancel, form.ShowDialog());
                        Assert.Equal(3, answers.Messages.Count);
                        Assert.Contains("no toolpathing templates have been defined", answers.Messages[0]);
                        Assert.Contains("template(s) cannot be found :" + Environment.NewLine + Environment.NewLine + "Missing" + Environment.NewLine, answers.Messages[1]);
                        Assert.Contains("cannot be created from the template(s) :" + Environment.NewLine + Environment.NewLine + "7:   ", answers.Messages[2]);
                    }
                }
            }
            finally
            {
                templates.Remove("Plasma");
            }
        }
            [Fact]
        public void SettingsTabTakesTheAtpDefaultsAndSavesEachChange()
        {
            Globals_ATP.EnableATP = true;
            Globals_ATP.Toolpath = true;
            Globals_ATP.CutOrder = true;
            Globals_ATP.CutOrderMode = "Columns";
            using (AtpHost host = new AtpHost())
            using (FormDalveRen atp = Module(host))
            using (TabPage page = new TabPage())
            {
                atp.ATPOtherSettingsStart(page);
                CheckBox enable = DialogAnswers.Find<CheckBox>(page, "enableATPcheckBox");
                GroupBox defaults = DialogAnswers.Find<GroupBox>(page, "atpGroupBox");
                Assert.Equal(new Control[] { enable, defaults }, page.Controls.Cast<Control>());
                CheckBox cutOrder = DialogAnswers.Find<CheckBox>(defaults, "cutOrderCheckBox");
                Assert.True(enable.Checked && cutOrder.Checked && cutOrder.Enabled);
                Assert.Equal("Columns", DialogAnswers.Find<ComboBox>(defaults, "cutOrderModeComboBox").SelectedItem);

                // Toolpath off takes cut order with it on screen; the stored cut order is kept for later.
                DialogAnswers.Find<CheckBox>(defaults, "toolpathCheckBox").Checked = false;
                Assert.False(cutOrder.Checked || cutOrder.Enabled);
                enable.Checked = false;
            }
            ReloadSettings();
            Assert.False(Globals_ATP.EnableATP);
            Assert.False(Globals_ATP.Toolpath);
            Assert.True(Globals_ATP.CutOrder);
            Assert.Equal("Columns", Globals_ATP.CutOrderMode);
        }

        // The settings tab opened while Toolpath is off keeps the stored cut order, start-point
        // move and NC output; ticking Toolpath brings them back, and ticking Cut order or Move
        // startpoints opens its mode choice.
        [Fact]
        public void SettingsTabWithToolpathOffKeepsTheStoredChoices()
        {
            Globals_ATP.EnableATP = true;
            Globals_ATP.Toolpath = false;
            Globals_ATP.CutOrder = true;
            Globals_ATP.CutOrderMode = "Columns";
            Globals_ATP.MoveStartPoints = true;
            Globals_ATP.MoveStartPointsMode = "NW";
            Globals_ATP.OutputNC = true;
            using (AtpHost host = new AtpHost())
            using (FormDalveRen atp = Module(host))
            using (TabPage page = new TabPage())
            {
                atp.ATPOtherSettingsStart(page);
                ReloadSettings();
                Assert.True(Globals_ATP.CutOrder && Globals_ATP.MoveStartPoints && Globals_ATP.OutputNC);

                GroupBox defaults = DialogAnswers.Find<GroupBox>(page, "atpGroupBox");
                DialogAnswers.Find<CheckBox>(defaults, "toolpathCheckBox").Checked = true;
                CheckBox cutOrder = DialogAnswers.Find<CheckBox>(defaults, "cutOrderCheckBox");
                CheckBox moveStartpoints = DialogAnswers.Find<CheckBox>(defaults, "moveStartpointsCheckBox");
                Assert.True(cutOrder.Checked && moveStartpoints.Checked && DialogAnswers.Find<CheckBox>(defaults, "outputNCCheckBox").Checked);
                ComboBox cutOrderMode = DialogAnswers.Find<ComboBox>(defaults, "cutOrderModeComboBox");
                ComboBox direction = DialogAnswers.Find<ComboBox>(defaults, "moveStartPointsDirectionComboBox");
                cutOrder.Checked = false;
                moveStartpoints.Checked = false;
                Assert.False(cutOrderMode.Enabled || direction.Enabled);
                cutOrder.Checked = true;
                moveStartpoints.Checked = true;
                Assert.True(cutOrderMode.Enabled && direction.Enabled);
            }
        }

        // A copy count above 100 given to the quantity form is shown and given back as it was.
        [Fact]
        public void QuantityFormTakesCopyCountsAbove100()
        {
            string file = Rectangle("many.dxf", "Cut", 10, 10);
            Globals_ATP.EnableATP = false;
            using (AtpHost host = new AtpHost())
            {
                OrderedDictionary quantities = new OrderedDictionary { { file, 150 } };
                using (DynQuantityForm form = new DynQuantityForm(quantities, new ArtTSDataBase()))
                using (new DialogAnswers(f => f == form ? () => DialogAnswers.Find<Button>(form, "okButton").PerformClick() : (Action)null))
                {
                    Assert.Equal(DialogResult.OK, form.ShowDialog());
                }
                Assert.Equal(150, Convert.ToInt32(quantities[0]));
            }
        }

        public class NestingModule : Form
        {
            public List<string> GetNestingTemplates() { return new List<string> { "Sheet", "Strip" }; }
        }

        [Fact]
        public void NestingTemplatesComeFromTheNestingModuleWithABlankChoice()
        {
            using (AtpHost host = new AtpHost())
            {
                Assert.Empty(Globals_ATP.ReadNestingSettings());
                host.Modules.Add("NESTING", new NestingModule());
                try
                {
                    Assert.Equal(new[] { "Sheet", "Strip", "" }, Globals_ATP.ReadNestingSettings());
                }
                finally
                {
                    // The module found is kept for the rest of the run; a new start forgets it.
                    foreach (string field in new[] { "nestingModule", "_GetNestingTemplates" })
                        typeof(Globals_ATP).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                }
            }
        }
    }
}
