using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SettingsData;
using ToolShop;
using Xunit;

namespace ToolShop.Tests
{
    public class DalveRenHostTests
    {
        // The host loads the ATP module by its file, keys it "SYSARTATP", keeps it hidden, and its
        // options dialog hands the import tab to the module, which adds its own settings there.
        [Fact]
        public void HostLoadsTheAtpModuleAndItsOptionsGetTheAtpSettings()
        {
            using (Host host = new Host("ArtDisplay.dll", "DalveRen.dll"))
            {
                OrderedDictionary modules = (OrderedDictionary)host.Get("mainObjects");
                Form atp = (Form)modules["SYSARTATP"];
                Assert.Equal("DalveRen.FormDalveRen", atp.GetType().FullName);
                Assert.Same(host.Form, atp.MdiParent);
                Assert.False(atp.Visible);
                Assert.True(Globals.IsATPLoaded);

                using (FormOtherSettings options = new FormOtherSettings { ShowInTaskbar = false })
                {
                    options.Show();
                    Application.DoEvents();
                    TabPage import = (TabPage)options.Controls.Find("importSettingsTabPage", true).Single();
                    Assert.Single(import.Controls.Find("enableATPcheckBox", false));
                    Assert.Single(import.Controls.Find("atpGroupBox", false));
                }
            }
        }

        // File > Import with the ATP module loaded: the module shows the open dialog, takes the
        // copies of each picked DXF file and imports them into the host's drawing, stacked in Y
        // with the copies side by side; the host leaves the files to it and reads none again.
        [Fact]
        public void ImportThroughTheAtpModuleReadsEachDxfOncePerCopyStacked()
        {
            using (Host host = new Host("ArtDisplay.dll", "ArtSelect.dll", "ArtTransform.dll", "DalveRen.dll"))
            {
                File.WriteAllLines(host.Folder.File("a.dxf"), Rectangle("Cut", 100, 40));
                File.WriteAllLines(host.Folder.File("b.dxf"), Rectangle("Cut", 50, 20));
                Host.Settings(typeof(FormMain).Assembly)["ImportDocumentDirectory"] = host.Folder.Path;
                Globals.RepositionOnImport = true;
                Globals_ATP.EnableATP = true;
                Globals_ATP.Toolpath = false;
                Globals_ATP.Group = true;
                Globals_ATP.Nest = false;
                using (DialogAnswers answers = ImportAAndB())
                {
                    ((ToolStripMenuItem)host.Get("importToolStripMenuItem")).PerformClick();
                    Assert.True(Host.WaitFor(() => !((ToolStripProgressBar)host.Get("progressBar")).Visible));
                    Application.DoEvents();
                    Assert.Empty(answers.Messages);
                }
                Assert.Empty(host.Errors);
                // Three copies of the first drawing in a row, two of the second 45 above them.
                var bounds = host.Database.Entities.Select(e => DataTools.Methods.GetBounds(new[] { e }))
                    .Select(b => Math.Round(b.XMin, 6) + "," + Math.Round(b.YMin, 6)).OrderBy(p => p).ToArray();
                Assert.Equal(new[] { "0,0", "0,45", "105,0", "210,0", "55,45" }.OrderBy(p => p), bounds);
            }
        }

        // Layers... in the quantity form opens the SELECT module's layer manager on the layers of
        // the DXF file being imported.
        [Fact]
        public void QuantityFormLayersButtonShowsTheFilesLayers()
        {
            using (Host host = new Host("ArtDisplay.dll", "ArtSelect.dll", "ArtTransform.dll", "DalveRen.dll"))
            {
                string[] cut = Rectangle("Cut", 100, 40), mark = Rectangle("Mark", 50, 20);
                File.WriteAllLines(host.Folder.File("a.dxf"), cut.Take(cut.Length - 4).Concat(mark.Skip(4)));
                Host.Settings(typeof(FormMain).Assembly)["ImportDocumentDirectory"] = host.Folder.Path;
                Globals_ATP.EnableATP = true;
                Globals_ATP.Toolpath = false;
                string[] shown = null;
                using (new DialogAnswers(form =>
                {
                    if (form is DalveRen.DynQuantityForm)
                        return () =>
                        {
                            DialogAnswers.Find<Button>(form, "layersButton").PerformClick();
                            DialogAnswers.Find<Button>(form, "okButton").PerformClick();
                        };
                    if (form is ArtSelect.DynLayerManager)
                    {
                        // Its Load pumps messages while it reads the templates; the rows come at its end.
                        string[] layers = DialogAnswers.Find<DataGridView>(form, "layersDataGridView").Rows.Cast<DataGridViewRow>()
                            .Where(r => !r.IsNewRow).Select(r => (string)r.Cells["layerName"].Value).ToArray();
                        if (layers.Length == 0)
                            return null;
                        return () =>
                        {
                            shown = new[] { DialogAnswers.Find<TabControl>(form, "layersTabControl").SelectedTab.Text }.Concat(layers).ToArray();
                            form.Close();
                        };
                    }
                    return DialogAnswers.PickFiles(form, "a.dxf");
                }))
                {
                    ((ToolStripMenuItem)host.Get("importToolStripMenuItem")).PerformClick();
                    Assert.True(Host.WaitFor(() => !((ToolStripProgressBar)host.Get("progressBar")).Visible));
                }
                Assert.Empty(host.Errors);
                Assert.Equal(new[] { "Layers to be imported", "Cut", "Mark" }, shown);
            }
        }

        /// <summary>
        /// Answers an import: a.dxf and b.dxf picked in the open dialog, 3 copies of the first and 2
        /// of the second in the quantity form.
        /// </summary>
        internal static DialogAnswers ImportAAndB()
        {
            return new DialogAnswers(form =>
            {
                if (form is DalveRen.DynQuantityForm)
                    return () =>
                    {
                        NumericUpDown[] copies = DialogAnswers.Find<TableLayoutPanel>(form, "quantityTableLayoutPanel").Controls.OfType<NumericUpDown>().ToArray();
                        copies[0].Value = 3;
                        copies[1].Value = 2;
                        DialogAnswers.Find<Button>(form, "okButton").PerformClick();
                    };
                return DialogAnswers.PickFiles(form, "a.dxf", "b.dxf");
            });
        }

        /// <summary> A DXF drawing of one closed rectangle on the layer. </summary>
        internal static string[] Rectangle(string layer, double width, double height)
        {
            return ("0 SECTION 2 ENTITIES 0 LWPOLYLINE 8 " + layer + " 90 4 70 1 10 0 20 0 10 " + width + " 20 0 10 " + width +
                " 20 " + height + " 10 0 20 " + height + " 0 ENDSEC 0 EOF").Split(' ');
        }
    }
}
