using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ToolShop;
using Xunit;

namespace ToolShop.Tests
{
    public class HostTests
    {
        // AssemblyLoader loads the module DLL and keys its form by the upper-cased title, after
        // the host itself under SYSTEM; OpenAllObjects shows it as an MDI child and hands it the
        // job's drawing.
        [Fact]
        public void ModulesLoadKeyedByTitleAndGetTheDrawing()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                OrderedDictionary modules = (OrderedDictionary)host.Get("mainObjects");
                Assert.Equal(new[] { "SYSTEM", "VIEW" }, modules.Keys.Cast<string>().ToArray());
                Assert.Same(host.Form, modules["SYSTEM"]);
                Form view = (Form)modules["VIEW"];
                Assert.Same(host.Form, view.MdiParent);
                object art3D = view.GetType().GetField("Art3D").GetValue(view);
                object drawing = art3D.GetType().GetMethod("GetDataBase").Invoke(art3D, null);
                Assert.Same(host.Database, drawing);
            }
        }

        // A typed command "Module:Command" goes through the prompt to the named module's Execute.
        [Fact]
        public void TypedCommandReachesTheNamedModule()
        {
            using (Host host = new Host("ArtDisplay.dll"))
            {
                Form view = (Form)host.Form.GetModuleWindow("VIEW");
                object art3D = view.GetType().GetField("Art3D").GetValue(view);
                var suspend = art3D.GetType().GetProperty("SuspendDisplayUpdate");
                host.Form.Execute("VIEW:SuspendUpdateOn");
                Assert.True((bool)suspend.GetValue(art3D, null));
                host.Form.Execute("View:SuspendUpdateOff");
                Assert.False((bool)suspend.GetValue(art3D, null));
            }
        }

        // ArtCAD is a modal dialog: the host keeps it out of the MDI children, and its Create
        // Shapes item, merged into the host's Edit menu, opens it over the main window.
        [Fact]
        public void ArtCadOpensAsADialogFromTheMergedMenu()
        {
            using (Host host = new Host("ArtDisplay.dll", "ArtCad.dll"))
            {
                Form artCad = (Form)host.Form.GetModuleWindow("SYSARTCAD");
                Assert.False(artCad.IsMdiChild);
                ToolStripItem create = host.Form.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                    .SelectMany(menu => menu.DropDownItems.OfType<ToolStripItem>())
                    .First(item => item.Name == "createShapesToolStripMenuItem");
                bool wasModal = false;
                artCad.Shown += (sender, e) => { wasModal = artCad.Modal; artCad.BeginInvoke((Action)artCad.Hide); };
                create.PerformClick();
                Assert.True(wasModal);
                Assert.Empty(host.Errors);
            }
        }
    }
}
