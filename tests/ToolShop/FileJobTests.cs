using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolShop.Tests
{
    public class FileJobTests
    {
        static string Dxf(string folder)
        {
            string file = Path.Combine(folder, "square.dxf");
            string[] square = { "0", "SECTION", "2", "ENTITIES",
                "0", "LWPOLYLINE", "8", "0", "90", "4", "70", "1",
                "10", "0", "20", "0", "10", "100", "20", "0", "10", "100", "20", "50", "10", "0", "20", "50",
                "0", "ENDSEC", "0", "EOF" };
            File.WriteAllLines(file, square);
            return file;
        }

        static void Open(Host host, ExportFormat format, string file)
        {
            host.Call("OpenNewJob", format, file, false);
            Assert.True(Host.WaitFor(() => host.Database.Count > 0 && !((System.Windows.Forms.ToolStripProgressBar)host.Get("progressBar")).Visible));
        }

        // Open reads a DXF drawing into the job through the DXF parser.
        [Fact]
        public void OpenDxfReadsTheDrawing()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                Open(host, ExportFormat.DXF, Dxf(host.Folder.Path));
                Assert.Equal(1, host.Database.Count);
            }
        }

        // Open reads a CNC program's moves into the job.
        [Fact]
        public void OpenCncReadsTheProgram()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                string file = host.Folder.File("square.shpt");
                File.WriteAllLines(file, new[] { "G00 X0 Y0", "G01 X100 Y0", "G01 X100 Y50", "G01 X0 Y50", "G01 X0 Y0" });
                Open(host, ExportFormat.CNC, file);
                Assert.True(host.Database.Count > 0);
            }
        }

        // Save writes the job under its file name; a new job empties it; opening the ATS file
        // brings the drawing back and makes it the job's file.
        [Fact]
        public void SavedJobOpensAgainAsAts()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                Open(host, ExportFormat.DXF, Dxf(host.Folder.Path));
                string job = host.Folder.File("job.ats");
                host.Form.SaveFileName = job;
                host.Call("SaveToolShopFile");
                Assert.True(File.Exists(job));

                host.Form.OpenNewJob(false);
                Assert.Equal(0, host.Database.Count);
                Assert.Null(host.Form.SaveFileName);

                Open(host, ExportFormat.ATS, job);
                Assert.Equal(1, host.Database.Count);
                Assert.Equal(job, host.Form.SaveFileName);
            }
        }

        // File > New, the new job confirmed, ALUMINUM picked in the material dialog and OK: sheet 1
        // of the new job is the stock aluminium sheet, no longer the stainless steel it was.
        [Fact]
        public void NewJobTakesTheMaterialPickedInItsDialog()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                Assert.StartsWith("1: STAINLESS STEEL-", SettingsData.Globals.GetWorkSheetNameWithMaterialInfo(1));
                var seen = Dialogs.Answer(() => ((ToolStripMenuItem)host.Get("newToolStripMenuItem")).PerformClick(), f =>
                {
                    if (!(f is FormSelectMaterial))
                        return !Dialogs.Press(f, "Yes");
                    Modules.Field<ComboBox>(f, "_comboMaterial").SelectedItem = "ALUMINUM";
                    Modules.Field<Button>(f, "_buttonOk").PerformClick();
                    return true;
                });
                Assert.IsType<FormSelectMaterial>(seen.Last());
                Assert.Empty(host.Errors);
                Assert.Equal("1: ALUMINUM-1mm-2440 x 1220", SettingsData.Globals.GetWorkSheetNameWithMaterialInfo(1));
            }
        }
    }
}
