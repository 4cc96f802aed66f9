using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtDataSet;
using ArtDisplay;
using ArtSelect;
using ArtTransform;
using SettingsData;
using Xunit;

namespace ToolShop.Tests
{
    /// <summary>
    /// The host (FormMain behind the licence check, see Host) with the VIEW, SELECT and TRANSFORM
    /// modules, the program started with one stock material, two sheets of it and a drawing on
    /// sheet 1, shown whole.
    /// </summary>
    public static class Modules
    {
        public static Host Open(params Entity[] entities)
        {
            var host = new Host("ArtDisplay.dll", "ArtSelect.dll", "ArtTransform.dll");
            try
            {
                if (!host.Folder.Start())
                    throw new InvalidOperationException("the program did not start");
                Material stock = host.Folder.SelectMaterial("MDF", 1000, 500, 18, 10);
                Globals.WorksheetManager.AddWorkSheet(stock);
                Globals.DisplayWorkSheetCount = 1;
                Globals.DisplayWorkSheetGap = 100;
                Globals.WorkSheet = 1;
                host.Form.Execute("SELECT:UPDATESHEETCOMBOBOX\r\n");
                // As Load lays out the modules' toolbars when no layout is saved: joined into the
                // first tool strip panel in TabIndex order.
                var panel = (ToolStripPanel)host.Get("toolStripPanel1");
                foreach (ToolStrip toolbar in ((List<ToolStrip>)host.Get("toolbars")).OrderBy(t => t.TabIndex))
                    panel.Join(toolbar, Point.Empty);
                foreach (Entity e in entities)
                {
                    host.Database.Add(e);
                    host.Database.SetSheetNumber(e, 1);
                }
                View(host).WindowState = FormWindowState.Maximized;
                Application.DoEvents();
                host.Form.Execute("VIEW:ZoomExtents\r\n");
                return host;
            }
            catch
            {
                host.Dispose();
                throw;
            }
        }

        public static FormDisplay View(this Host host) { return (FormDisplay)host.Form.GetModuleWindow("VIEW"); }
        public static FormSelect Select(this Host host) { return (FormSelect)host.Form.GetModuleWindow("SELECT"); }
        public static FormTransform Transform(this Host host) { return (FormTransform)host.Form.GetModuleWindow("TRANSFORM"); }

        /// <summary>A typed command, as the host's command prompt hands it to the module.</summary>
        public static void Execute(this Host host, string command)
        {
            host.Form.Execute(command);
            Assert.Empty(host.Errors);
        }

        /// <summary>Where a drawing point shows in the view.</summary>
        public static Point Screen(this Host host, double x, double y)
        {
            Microsoft.DirectX.Vector3 s = View(host).Art3D.Project(new Microsoft.DirectX.Vector3((float)x, (float)y, 0));
            return new Point((int)Math.Round(s.X), (int)Math.Round(s.Y));
        }

        /// <summary>A private member of a module (its menu items and buttons).</summary>
        public static T Field<T>(object module, string name)
        {
            return (T)module.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(module);
        }

        /// <summary>Clicks a module's button or menu item, which must be enabled.</summary>
        public static void Click(object module, string item)
        {
            ToolStripItem button = Field<ToolStripItem>(module, item);
            Assert.True(button.Enabled, item + " is enabled");
            button.PerformClick();
        }
    }

    /// <summary>
    /// Answers each modal window a job opens (through Dialogs.Answer); when the answer fails, the
    /// window is closed so the job ends, and the run fails after it.
    /// </summary>
    public static class ModalAnswer
    {
        public static List<Form> Run(Action job, Action<Form> answer)
        {
            Exception failed = null;
            List<Form> seen = Dialogs.Answer(job, f =>
            {
                try
                {
                    answer(f);
                }
                catch (Exception x)
                {
                    failed = x;
                    f.DialogResult = DialogResult.Cancel;
                    f.Dispose();
                }
                return true;
            });
            if (failed != null)
                throw new InvalidOperationException("answering the dialog failed", failed);
            return seen;
        }

        /// <summary>A dialog's control by name.</summary>
        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }
    }
}
