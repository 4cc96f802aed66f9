using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtManagedLibrary;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using Xunit;

namespace ToolShop.Tests
{
    public class DialogJobTests
    {
        static Type Shown(Host host, Action job)
        {
            return Assert.Single(Dialogs.Cancel(job)).GetType();
        }

        // The typed commands and menu items of FormMain open their dialogs.
        [Fact]
        public void MenuCommandsOpenTheirDialogs()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                Assert.Equal(typeof(MaterialLibraryForm), Shown(host, () => host.Form.Execute("ToolShop:ARTANCHORMATERIALSHOW")));
                Assert.Equal(typeof(MaterialTemplatesForm), Shown(host, () => host.Form.Execute("ToolShop:ARTANCHORTOOLSELECT")));
                Assert.Equal(typeof(PostProcessorPickerForm), Shown(host, () => host.Form.Execute("ToolShop:ARTTOOLSHOPLOGIN")));
                Assert.Empty(host.Errors);
                Assert.Equal("InfoDialog", Shown(host, () => host.Call("aboutToolStripMenuItem_Click", null, EventArgs.Empty)).Name);
            }
        }

        // In the material library a user deletes a material, changes another, adds one in the
        // grid's new row and saves with OK: the database holds the result. The grid's columns are
        // bound through hidden names, so the values go where the grid puts them, into its current row.
        [Fact]
        public void MaterialLibraryKeepsAddedChangedAndDeletedMaterials()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                bool forceExit;
                Assert.True(ProgramFolder.WithoutDialog(() => SettingsData.MaterialLibrary.IsDatabaseOK(out forceExit)));
                var oak = SettingsData.MaterialLibrary.Add("oak", 2440, 1220, 18, true, false, false, false, 5, string.Empty);
                var pine = SettingsData.MaterialLibrary.Add("pine", 2500, 1250, 12, true, false, false, false, 3, string.Empty);
                // Walnut keeps oak off the last row: entering the new row from the last one upsets Mono's grid.
                SettingsData.MaterialLibrary.Add("walnut", 2500, 1250, 20, true, false, false, false, 1, string.Empty);
                var kept = SettingsData.MaterialLibrary.GetRows().Where(r => r.MaterialID != pine.MaterialID).Select(r => r.MaterialID).ToList();
                var seen = Dialogs.Answer(() => host.Form.Execute("ToolShop:ARTANCHORMATERIALSHOW"), f =>
                {
                    try
                    {
                        Func<string, object> field = name => typeof(MaterialLibraryForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        var grid = (DataGridView)field("_matLibDataGrid");
                        var rows = (BindingSource)field("_matLibBindingSource");
                        int column = grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index;
                        Func<int, int> rowOf = id => grid.Rows.Cast<DataGridViewRow>().First(r => r.DataBoundItem != null && (int)((DataRowView)r.DataBoundItem)["MaterialID"] == id).Index;
                        grid.CurrentCell = grid[column, rowOf(pine.MaterialID)];
                        grid.Rows[grid.CurrentCell.RowIndex].Selected = true;
                        typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(grid, new object[] { new KeyEventArgs(Keys.Delete) });
                        grid.CurrentCell = grid[column, rowOf(oak.MaterialID)];
                        ((DataRowView)rows.Current)["Quantity"] = 7;
                        grid.CurrentCell = grid[column, grid.NewRowIndex];
                        var added = (DataRowView)rows.Current;
                        added["MaterialName"] = "ALU";
                        added["MaterialWidth"] = SettingsData.Units.fromMM(2000.0);
                        added["MaterialHeight"] = SettingsData.Units.fromMM(1000.0);
                        added["MaterialThickness"] = SettingsData.Units.fromMM(3.0);
                        added["InfiniteQuantity"] = false;
                        added["Quantity"] = 4;
                        ((Button)field("btnOk")).PerformClick();
                    }
                    finally
                    {
                        // A step that fails leaves the dialog open; it is closed so that the test ends.
                        if (f.Visible)
                            f.DialogResult = DialogResult.Cancel;
                    }
                    return true;
                });
                Assert.IsType<MaterialLibraryForm>(Assert.Single(seen));
                Assert.Empty(host.Errors);
                Assert.Equal(7, SettingsData.MaterialLibrary.FindByMaterialID(oak.MaterialID).Quantity);
                var alu = Assert.Single(SettingsData.MaterialLibrary.GetRows("alu"));
                Assert.Equal(kept.Concat(new[] { alu.MaterialID }).OrderBy(id => id), SettingsData.MaterialLibrary.GetRows().Select(r => r.MaterialID).OrderBy(id => id));
                Assert.Equal(new[] { 2000.0, 1000.0, 3.0 }, new[] { alu.MaterialWidth, alu.MaterialHeight, alu.MaterialThickness });
                Assert.Equal(4, alu.Quantity);
                Assert.False(alu.InfiniteQuantity);
                Assert.False(alu.Remnant);
            }
        }

        // With inch units a user opens the material templates, which shows the thicknesses in
        // inches, and leaves with Cancel: the job's templates keep their thicknesses in millimetres.
        [Fact]
        public void MaterialTemplatesCancelKeepsTheThicknessesInMillimetres()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                SettingsData.Globals.UIUnits = SettingsData.UnitType.Inches;
                var templates = host.Database.MaterialTemplates;
                templates.Add(new SettingsData.MaterialTemplate("MDF", 6.35, "", "", "", "", "", "", ""));
                templates.DataSetAcceptChanges();
                var seen = Dialogs.Answer(() => host.Form.Execute("ToolShop:ARTANCHORTOOLSELECT"), f =>
                {
                    ((Button)typeof(MaterialTemplatesForm).GetField("cancelButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).PerformClick();
                    // A cancel that did not close the dialog leaves it open; it is closed so that the test ends.
                    if (f.Visible)
                        f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                Assert.IsType<MaterialTemplatesForm>(Assert.Single(seen));
                Assert.Empty(host.Errors);
                Assert.Equal(6.35, Assert.Single(templates.DataSetGetRows("MDF")).MaterialThickness, 9);
            }
        }

        // Without a dongle the licences dialog shows no dongle, and the machine id to ask a
        // licence with.
        [Fact]
        public void LicencesDialogShowsTheMachineIdAndNoDongle()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                string id = null, dongle = null;
                var seen = Dialogs.Answer(() => host.Call("LicencesToolStripMenuItem_Click", null, EventArgs.Empty), f =>
                {
                    id = ((TextBox)f.GetType().GetField("DescriptionBox").GetValue(f)).Text;
                    dongle = ((TextBox)f.Controls.Find("textBoxCurrentDongle", true).FirstOrDefault() ?? new TextBox()).Text;
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                Assert.IsType<DongleLicenceForm>(Assert.Single(seen));
                Assert.Equal(CaldaRen.LicenceSecurity.GetMachineIdHex(CaldaRen.LicenceSecurity.CurrentDongleSerial), id);
                Assert.Equal(string.Empty, dongle);
            }
        }

        // The post-processor editor opens the file named in the command, and Save writes the
        // edited settings back to it.
        [Fact]
        public void PostProcessorEditorSavesTheEditedFile()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                // The editor lists the tool types of the program folder, from the ToolTypes.soap it ships.
                Host.Forget(typeof(SettingsData.Toolpathing.ToolTypeBuilder), "currentToolTypes");
                string file = host.Folder.File("machine.ngc");
                new PostProcessorSettings().SaveToFile(ref file);
                object opened = null;
                var seen = Dialogs.Answer(() => opened = host.Form.Execute("ToolShop:ARTPOSTPROCESSORSETTINGSEDIT " + file), f =>
                {
                    if (!(f is PostProcessorForm))
                    {
                        f.DialogResult = DialogResult.Cancel;
                        return true;
                    }
                    Control box = f.Controls.Find("outputNameBox", true).Single();
                    box.Text = "tap";
                    ((Button)f.Controls.Find("saveButton", true).Single()).PerformClick();
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                Assert.Equal(new[] { typeof(PostProcessorForm) }, seen.Select(f => f.GetType()).ToArray());
                Assert.Empty(host.Errors);
                Assert.Equal(file, opened);
                Assert.Equal("tap", PostProcessorSettings.FromFile(file).OutputFileExt);
                Assert.Equal("tap", SettingsData.Globals.PostProcessorExportExt);
                Assert.Empty(host.Errors);
            }
        }

        // Export in the post-processor editor writes the current sheet's NC code to a temporary
        // file and hands it to the text editor; the file goes once the editor is closed.
        [Fact]
        public void PostProcessorEditorExportsTheSheetToTheTextEditor()
        {
            using (Host host = Modules.Open(Shapes.Rectangle(0, 0, 100, 40, "0")))
            {
                host.Database.SelectItem(host.Database.Entities.Single());
                new ArtToolPath.ToolPathingTool(host.Database).ToolPathSelection(ToolPathBench.Strategy(ToolPathBench.Tool(SettingsData.Toolpathing.ToolParameter.CutWidth, 2.0)));
                string file = host.Folder.File("machine.ngc");
                new PostProcessorSettings().SaveToFile(ref file);
                // The program works in its folder, where the build puts the editor's stand-in; Mono starts notepad.exe from there.
                File.Copy(Path.Combine(Host.BinFolder, "notepad.exe"), host.Folder.File("notepad.exe"));
                string[] code = null;
                bool deleted = false;
                Dialogs.Answer(() => host.Form.Execute("ToolShop:ARTPOSTPROCESSORSETTINGSEDIT " + file), f =>
                {
                    ((Button)f.Controls.Find("exportButton", true).Single()).PerformClick();
                    Func<Dictionary<Process, string>> editors = () => (Dictionary<Process, string>)ToolPathTests.Field(f, "exportedProcesses");
                    if (Host.WaitFor(() => editors() != null && editors().Count == 1))
                    {
                        KeyValuePair<Process, string> editor = editors().Single();
                        code = editor.Key.HasExited ? null : File.ReadAllLines(editor.Value);
                        editor.Key.Kill();
                        deleted = Host.WaitFor(() => !File.Exists(editor.Value));
                    }
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                Assert.Empty(host.Errors);
                Assert.Equal("(MATERIAL = MDF)", code[0]);
                Assert.Contains("G1 X101.00 Y0.00 Z0.00 F0", code);
                Assert.True(deleted);
            }
        }

        // Undo through its typed command takes back the last change to the job: here the import.
        [Fact]
        public void UndoTakesBackTheImport()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                string file = host.Folder.File("line.dxf");
                File.WriteAllLines(file, new[] { "0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "0", "10", "0", "20", "0", "11", "10", "21", "0", "0", "ENDSEC", "0", "EOF" });
                host.Call("OpenNewJob", ExportFormat.DXF, file, false);
                Assert.True(Host.WaitFor(() => host.Database.Count == 1 && !((ToolStripProgressBar)host.Get("progressBar")).Visible));
                host.Form.Execute("ToolShop:ARTTOOLSHOPLIST");
                Assert.Equal(0, host.Database.Count);
            }
        }

        // A .macro file in the Macros folder becomes a ribbon button; pressing it runs the script.
        [Fact]
        public void MacroFileBecomesAButtonThatRunsIt()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                string macros = host.Folder.File("Macros");
                Directory.CreateDirectory(macros);
                string ran = host.Folder.File("ran.txt");
                File.WriteAllText(Path.Combine(macros, "Hello.macro"), "f = open(r'" + ran + "', 'w')\nf.write('ran')\nf.close()\n");
                host.Call("SetupMacrosToolbar");
                var buttons = (System.Collections.Generic.Dictionary<string, QRibbonItem>)host.Get("macroButtons");
                QRibbonItem button = buttons["Hello"];
                Assert.Same(host.Get("ribbonPanelMacros"), button.RibbonPanel);
                button.Activate(QCompositeActivationType.Code);
                Assert.Equal("ran", File.ReadAllText(ran));
            }
        }
    }
}
