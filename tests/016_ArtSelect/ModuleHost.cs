using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ArtDataSet;
using ArtDisplay;
using ArtSelect;
using ArtTransform;
using SettingsData;

namespace ToolShop.Tests
{
    /// <summary>
    /// The main window as the modules reach it by name: an MDI container named FormMain that loads
    /// the VIEW, SELECT and TRANSFORM modules as AssemblyLoader does (public direct Form
    /// subclasses not named Dyn*, keyed by the upper-cased title), shows them as its children,
    /// gives them the drawing and routes typed commands ("Module:CMD a,b") to them as its command
    /// prompt does. The public methods are those the modules look up on the host.
    /// </summary>
    public class ModuleHost : Form, ModuleHost.IToolShop
    {
        /// <summary>The part of the host interface that Globals reaches (found by its name).</summary>
        public interface IToolShop
        {
            bool MainObjects_Contains(string name);
            object MainObjects_Value(string key);
            void ShowSelectionInfo(double x, double y, double z);
            void ShowStatusText(string statusText);
            void ShowProgressBar(bool visible);
            void UpdateProgressBar(int progressCompleted);
        }

        readonly OrderedDictionary mainObjects = new OrderedDictionary();
        readonly ToolStrip modulesToolbar = new ToolStrip();
        readonly ToolStripPanel toolbars = new ToolStripPanel { Dock = DockStyle.Top };
        object mainActiveModule;
        public readonly StringBuilder CommandInfo = new StringBuilder();
        public readonly List<string> Routed = new List<string>();
        public readonly List<bool> MaterialRequests = new List<bool>();
        /// <summary>What the material picker answers (the host's own picker is a dialog).</summary>
        public DialogResult MaterialAnswer = DialogResult.OK;
        public readonly ArtTSDataBase Database;
        // What Globals knew of the program before this host (restored when it goes).
        readonly Dictionary<FieldInfo, object> before = typeof(Globals).GetFields(BindingFlags.NonPublic | BindingFlags.Static)
            .Where(f => f.FieldType == typeof(MethodInfo) || f.Name == "mp" || f.Name == "mt_MdiParentType" || f.Name == "mi_MainInterface" || f.Name == "mt_ToolShopDir")
            .ToDictionary(f => f, f => f.GetValue(null));
        readonly ProgramFolder folder = new ProgramFolder();

        public FormDisplay View { get { return (FormDisplay)mainObjects["VIEW"]; } }
        public FormSelect Select { get { return (FormSelect)mainObjects["SELECT"]; } }
        public FormTransform Transform { get { return (FormTransform)mainObjects["TRANSFORM"]; } }

        public ModuleHost(ArtTSDataBase database)
        {
            Database = database;
            Name = "FormMain";
            IsMdiContainer = true;
            ShowInTaskbar = false;
            ClientSize = new Size(1000, 700);
            modulesToolbar.Name = "modulesToolbar";
            Controls.Add(modulesToolbar);
            Controls.Add(toolbars);
            // The program started (database check, sheet manager) and the stock picked for sheet
            // 1; a second sheet of it; sheet 1 shown.
            if (!folder.Start())
                throw new InvalidOperationException("the program did not start");
            Material stock = folder.SelectMaterial("MDF", 1000, 500, 18, 10);
            Globals.WorksheetManager.AddWorkSheet(stock);
            Globals.DisplayWorkSheetCount = 1;
            Globals.DisplayWorkSheetGap = 100;
            Globals.WorkSheet = 1;
            // Globals keeps the main window and its methods it found first; this host is the one now.
            foreach (FieldInfo f in before.Keys)
                if (f.Name != "mt_ToolShopDir")
                    f.SetValue(null, null);
            typeof(Globals).GetField("mp", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, this);
            Show();
            foreach (Assembly module in new[] { typeof(FormDisplay).Assembly, typeof(FormSelect).Assembly, typeof(FormTransform).Assembly })
            {
                string title = ((AssemblyTitleAttribute)module.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
                foreach (Type type in module.GetTypes())
                    if (type.IsClass && type.IsPublic && type.BaseType == typeof(Form) && !type.Name.StartsWith("Dyn"))
                        mainObjects.Add(title.ToUpper(), Activator.CreateInstance(type));
            }
            foreach (Form form in mainObjects.Values)
            {
                form.MdiParent = this;
                form.Show();
                if (!form.Enabled)
                    form.Hide();
                form.GetType().GetMethod("SetDataBase").Invoke(form, new object[] { database });
            }
            View.WindowState = FormWindowState.Maximized;
            Application.DoEvents();
            ActivateSelect();
            Execute("VIEW:ZoomExtents\r\n");
            Application.DoEvents();
        }

        /// <summary>A typed command, as the command prompt hands it on.</summary>
        public object Execute(string msg)
        {
            Routed.Add(msg);
            string command, param;
            string[] options;
            DataTools.Methods.ProcessCommand(msg, out command, out param, out options);
            command = command.ToUpper().Trim();
            object destObject = mainObjects.Contains(command) ? mainObjects[command] : mainActiveModule;
            MethodInfo m = destObject.GetType().GetMethod("Execute", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public);
            try
            {
                return m.Invoke(destObject, new object[] { msg });
            }
            catch (TargetInvocationException e)
            {
                throw new InvalidOperationException(msg.Trim() + " failed", e.InnerException);
            }
        }

        public void ShowCommandInfo(string msg) { CommandInfo.Append(msg); }
        /// <summary>The host joins the modules' toolbars into its own tool strip panels.</summary>
        public void AddNewToolbar(ToolStrip toolbar) { toolbars.Join(toolbar); }
        public void AddModulesToolbarButton(ToolStrip buttonToolStrip) { ToolStripManager.Merge(buttonToolStrip, modulesToolbar); }

        public Form GetModuleWindow(string moduleName)
        {
            return mainObjects.Contains(moduleName.ToUpper()) ? (Form)mainObjects[moduleName.ToUpper()] : null;
        }

        public MethodInfo GetModuleFunction(string moduleName, string methodName, BindingFlags flags)
        {
            Form module = GetModuleWindow(moduleName);
            return module == null ? null : module.GetType().GetMethod(methodName, flags);
        }

        public void ActivateModule(ToolStripButton modulebtn)
        {
            if (modulebtn.Tag != null && modulebtn.Tag != mainActiveModule)
                mainActiveModule = modulebtn.Tag;
        }

        /// <summary>As the host: the select module's button is found by its name.</summary>
        public void ActivateSelect()
        {
            foreach (ToolStripItem item in modulesToolbar.Items)
                if (item.Name == "btnSelectMode")
                {
                    ((ToolStripButton)item).Checked = true;
                    ActivateModule((ToolStripButton)item);
                }
        }

        public DialogResult SelectMaterial(bool addingSheet)
        {
            MaterialRequests.Add(addingSheet);
            return MaterialAnswer;
        }

        public bool MainObjects_Contains(string name) { return mainObjects.Contains(name); }
        public object MainObjects_Value(string key) { return mainObjects[key]; }
        public void ShowSelectionInfo(double x, double y, double z) { }
        public void ShowStatusText(string statusText) { }
        public void ShowProgressBar(bool visible) { }
        public void UpdateProgressBar(int progressCompleted) { }

        /// <summary>Where a drawing point shows in the view.</summary>
        public Point Screen(double x, double y)
        {
            Microsoft.DirectX.Vector3 s = View.Art3D.Project(new Microsoft.DirectX.Vector3((float)x, (float)y, 0));
            return new Point((int)Math.Round(s.X), (int)Math.Round(s.Y));
        }

        /// <summary>A private member of a module (its menu items and buttons).</summary>
        public static T Field<T>(object module, string name)
        {
            return (T)module.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(module);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (Form form in mainObjects.Values)
                    form.Dispose();
                folder.Dispose();
                foreach (KeyValuePair<FieldInfo, object> f in before)
                    f.Key.SetValue(null, f.Value);
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Answers the modal window a job opens: a timer running in the window's own message loop
    /// finds it among the open forms and hands it to the answer.
    /// </summary>
    public static class ModalAnswer
    {
        public static List<Form> Run(Action job, Action<Form> answer)
        {
            var seen = new List<Form>();
            Exception failed = null;
            var timer = new Timer { Interval = 150 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal && f.Visible && !seen.Contains(f))
                    {
                        seen.Add(f);
                        try
                        {
                            answer(f);
                        }
                        catch (Exception x)
                        {
                            // The window is closed so the job ends; the test fails after it.
                            failed = x;
                            f.DialogResult = DialogResult.Cancel;
                            f.Dispose();
                        }
                        return;
                    }
            };
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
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
