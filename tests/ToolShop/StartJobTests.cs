using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Xunit;

namespace ToolShop.Tests
{
    public class StartJobTests
    {
        // Without a dongle or licence file the start-up check finds no licence: the trial
        // licence dialog is shown, and leaving it loads no module.
        [Fact]
        public void WithoutDongleTheLicenceCheckLoadsNothing()
        {
            using (Host host = new Host())
            {
                object loaded = null;
                var seen = Dialogs.Cancel(() => loaded = host.Call("LoadLicencedModules"));
                Assert.Equal(new[] { typeof(LicenceForm) }, seen.Select(f => f.GetType()).ToArray());
                Assert.Equal(false, loaded);
            }
        }

        // New asks whether to start a new job, clears the drawing and asks for the material.
        [Fact]
        public void NewJobClearsTheDrawingAndAsksForTheMaterial()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                string file = host.Folder.File("line.dxf");
                File.WriteAllLines(file, new[] { "0", "SECTION", "2", "ENTITIES", "0", "LINE", "8", "0", "10", "0", "20", "0", "11", "10", "21", "0", "0", "ENDSEC", "0", "EOF" });
                host.Call("OpenNewJob", ExportFormat.DXF, file, false);
                Assert.True(Host.WaitFor(() => host.Database.Count == 1 && !((ToolStripProgressBar)host.Get("progressBar")).Visible));

                // Yes to a new job, No to saving the imported drawing, then leave the material choice.
                int boxes = 0;
                var seen = Dialogs.Answer(() => host.Call("newToolStripMenuItem_Click", null, EventArgs.Empty), f =>
                {
                    if (f is ToolShop.FormSelectMaterial)
                        f.DialogResult = DialogResult.Cancel;
                    else
                        Dialogs.Press(f, boxes++ == 0 ? "Yes" : "No");
                    return true;
                });
                Assert.Equal(typeof(ToolShop.FormSelectMaterial), seen.Last().GetType());
                Assert.Equal(0, host.Database.Count);
            }
        }

        // Print preview opens the nest report, laid out by the chosen layout file, in a preview
        // window, and lets it go when the window closes.
        [Fact]
        public void PrintPreviewShowsTheNestReport()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                string layout = host.Folder.File("report.pat");
                File.WriteAllText(layout, "<NewDataSet><Pages><KindTag>Text</KindTag><LeftPosition>0</LeftPosition><TopPosition>0</TopPosition><Width>100</Width><Height>20</Height></Pages></NewDataSet>");
                host.Form.NstRptSaveFile = layout;
                object document = null;
                var seen = Dialogs.Answer(() => host.Call("printPreviewToolStripMenuItem_Click", null, EventArgs.Empty), f =>
                {
                    // Mono reports that it has no printer to lay the pages out for.
                    if (!(f is PrintPreviewDialog)) { Dialogs.Press(f, "OK"); return true; }
                    document = ((PrintPreviewDialog)f).Document;
                    f.DialogResult = DialogResult.Cancel;
                    return true;
                });
                Assert.Single(seen.OfType<PrintPreviewDialog>());
                Assert.IsType<SheetPrintDocument>(document);
                Assert.Null(host.Get("activePrintDocument"));
            }
        }

        // A report page that cannot be drawn (its layout asks for a barcode kind the program
        // does not know) is not printed in silence: the failure is shown. With no printer here,
        // the page is drawn onto a bitmap.
        [Fact]
        public void AReportPageThatCannotBeDrawnIsReported()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics graphics = Graphics.FromImage(page))
            {
                string layout = host.Folder.File("report.pat");
                File.WriteAllText(layout, "<NewDataSet><Pages><KindTag>barcode-Code128-FILENAME</KindTag><Categories>Image</Categories><Source>Image</Source><LeftPosition>0</LeftPosition><TopPosition>0</TopPosition><Width>100</Width><Height>20</Height></Pages></NewDataSet>");
                host.Form.NstRptSaveFile = layout;
                SheetPrintDocument document = new SheetPrintDocument(host.Form, (PrintingSettings)host.Call("NestReportPrintingSettings"), null, SettingsData.PrintMode.nest);
                document.SetDatabase(host.Database);
                PrintPageEventArgs args = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), document.DefaultPageSettings);
                var seen = Dialogs.Answer(() => typeof(SheetPrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(document, new object[] { args }),
                    f => { Dialogs.Press(f, "OK"); return true; });
                Assert.Equal("MessageBoxForm", seen.Single().GetType().Name);
                Assert.Equal("Nest Report", seen.Single().Text);
            }
        }
    }
}
