using System.Collections.Specialized;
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
    }
}
