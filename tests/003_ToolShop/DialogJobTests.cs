using System;
using System.IO;
using System.Linq;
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
