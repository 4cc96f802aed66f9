using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ToolShop;

namespace ToolShop.Tests
{
    /// <summary>
    /// FormMain as it stands once LoadLicencedModules has returned true: the tests begin behind
    /// the licence check, so its Load (which checks the licence) is taken off, and the steps Load
    /// takes after the check are run on the form: module DLLs loaded with AssemblyLoader, the
    /// modules opened, menus and ribbons merged, the drawing handed to the modules.
    /// </summary>
    public sealed class Host : IDisposable
    {
        static readonly FieldInfo ProgramDir = typeof(SettingsData.Globals).GetField("mt_ToolShopDir", BindingFlags.NonPublic | BindingFlags.Static);
        readonly object programDirBefore = ProgramDir.GetValue(null);
        public readonly ProgramFolder Folder = new ProgramFolder();
        readonly Dictionary<System.Configuration.ApplicationSettingsBase, Dictionary<string, object>> settingsBefore =
            new Dictionary<System.Configuration.ApplicationSettingsBase, Dictionary<string, object>>();
        public readonly FormMain Form;

        public Host(params string[] modules)
        {
            // The user settings of SettingsData, the host and the modules as the test found them; Dispose puts them back.
            foreach (Assembly assembly in new[] { typeof(SettingsData.Globals).Assembly, typeof(FormMain).Assembly }
                .Concat(modules.Select(m => Assembly.LoadFile(Path.Combine(BinFolder, m)))))
            {
                System.Configuration.ApplicationSettingsBase settings = Settings(assembly);
                if (settings != null && !settingsBefore.ContainsKey(settings))
                    settingsBefore[settings] = settings.Properties.Cast<System.Configuration.SettingsProperty>().ToDictionary(p => p.Name, p => settings[p.Name]);
            }
            // An exception in a window's event would otherwise make Mono end the application.
            Application.ThreadException += OnThreadException;
            // Globals keeps the main form it found; each test has a new one.
            ForgetMainWindow();
            Form = new FormMain();
            typeof(Form).GetEvent("Load").RemoveEventHandler(Form, Delegate.CreateDelegate(typeof(EventHandler), Form, "FormMain_Load"));
            // Before the check, Load hides the ribbon and the tool strip panels.
            foreach (string hidden in new[] { "Ribbon", "toolStripPanel1", "toolStripPanel2", "toolStripPanel3", "toolStripPanel4" })
                ((Control)Get(hidden)).Visible = false;
            Form.Show();
            Application.DoEvents();
            Call("ReadGlobalSettings");
            Set("toolbars", new List<ToolStrip>());
            object loader = Get("assemblyLoader");
            foreach (string module in modules)
            {
                Assert(((AssemblyLoader)loader).LoadAssembly(Path.Combine(BinFolder, module)), module);
            }
            Set("mainObjects", ((AssemblyLoader)loader).LOADLIBRARY(null));
            foreach (string panel in new[] { "toolStripPanel1", "toolStripPanel2", "toolStripPanel3", "toolStripPanel4" })
                ((Control)Get(panel)).Controls.Clear();
            Form.AddNewToolbar((ToolStrip)Get("customToolbar"));
            Form.AddNewToolbar((ToolStrip)Get("standardToolbar"));
            Form.AddNewToolbar((ToolStrip)Get("snapsToolbar"));
            Set("RibbonMainMenuWindow", new AppRibbonWindow());
            Call("OpenAllObjects");
            Call("OpenAllMenus");
            Call("PerformRibbonMerging");
            ((Control)Get("Ribbon")).Visible = true;
            ((Control)Get("toolStripPanel1")).Visible = true;
            Form.SetDBReferences(Database);
            Form.ActivateSelect();
            Application.DoEvents();
        }

        /// <summary>Exceptions raised in window events during the test.</summary>
        public readonly List<Exception> Errors = new List<Exception>();

        void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Errors.Add(e.Exception);
        }

        /// <summary>The build's output folder, where the module DLLs are.</summary>
        public static string BinFolder
        {
            get { return Path.GetDirectoryName(typeof(FormMain).Assembly.Location); }
        }

        public ArtDataSet.ArtTSDataBase Database
        {
            get { return (ArtDataSet.ArtTSDataBase)Get("datasetMain"); }
        }

        public object Get(string field)
        {
            return typeof(FormMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(FormMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            MethodInfo m = typeof(FormMain).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try
            {
                return m.Invoke(Form, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Forgets what a class keeps in a static field, as a new start of the program would.</summary>
        public static void Forget(Type type, string field)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>The user settings (Properties.Settings.Default) of the program's assembly, null if it has none.</summary>
        public static System.Configuration.ApplicationSettingsBase Settings(Assembly assembly)
        {
            Type type = assembly.GetTypes().FirstOrDefault(t => t.FullName.EndsWith(".Properties.Settings") && typeof(System.Configuration.ApplicationSettingsBase).IsAssignableFrom(t));
            return type == null ? null : (System.Configuration.ApplicationSettingsBase)type.GetProperty("Default", BindingFlags.Public | BindingFlags.Static).GetValue(null, null);
        }

        /// <summary>
        /// Globals keeps the main form it found, its type and the methods it looked up on it
        /// (mp, mt_MdiParentType, mi_*); they are forgotten, so that the next test's main window,
        /// of whatever type, is found afresh.
        /// </summary>
        public static void ForgetMainWindow()
        {
            foreach (FieldInfo field in typeof(SettingsData.Globals).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (field.Name == "mp" || field.Name == "mt_MdiParentType" || field.Name.StartsWith("mi_"))
                    field.SetValue(null, null);
            }
        }

        static void Assert(bool condition, string what)
        {
            if (!condition)
                throw new InvalidOperationException("Could not load " + what);
        }

        /// <summary>Pumps messages until the condition holds or the time is up.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            Application.ThreadException -= OnThreadException;
            // Closing the program is not under test: the form is closed without its closing
            // questions, so that no window of the test stays among the open forms.
            typeof(Form).GetEvent("FormClosing").RemoveEventHandler(Form, Delegate.CreateDelegate(typeof(FormClosingEventHandler), Form, "FormMain_FormClosing"));
            foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToList())
            {
                f.Close();
                f.Dispose();
            }
            Folder.Dispose();
            // The job's managers, the material library read from this test's folder and the main
            // form go with the test, as before it.
            SettingsData.Globals.WorksheetManager = null;
            SettingsData.Globals.OutputOptionsManager = null;
            // The library read this test's folder: it is left as at the start of a program, its
            // static constructor run again (a new data set, binding source and view on it).
            typeof(SettingsData.MaterialLibrary).TypeInitializer.Invoke(null, null);
            ProgramDir.SetValue(null, programDirBefore);
            foreach (KeyValuePair<System.Configuration.ApplicationSettingsBase, Dictionary<string, object>> settings in settingsBefore)
                foreach (KeyValuePair<string, object> setting in settings.Value)
                    settings.Key[setting.Key] = setting.Value;
            ForgetMainWindow();
        }
    }

    /// <summary>
    /// Answers the modal windows a job opens: a timer running inside the window's own message loop
    /// finds it among the open forms and hands it to the answer, which closes it.
    /// </summary>
    public static class Dialogs
    {
        public static List<Form> Answer(Action job, Func<Form, bool> answer)
        {
            List<Form> seen = new List<Form>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
                {
                    Form f = i < Application.OpenForms.Count ? Application.OpenForms[i] : null;
                    if (f != null && f.Modal && f.Visible && f.IsHandleCreated && !seen.Contains(f))
                    {
                        seen.Add(f);
                        if (answer(f))
                            return;
                    }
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
            return seen;
        }

        /// <summary>Presses the button of that text in a message box (Mono's message box keeps to its buttons).</summary>
        public static bool Press(Form form, string text)
        {
            foreach (Control c in form.Controls)
            {
                Button button = c as Button;
                if (button != null && button.Text.Replace("&", string.Empty) == text)
                {
                    button.PerformClick();
                    return true;
                }
            }
            return false;
        }

        /// <summary>Closes every modal window the job opens with Cancel (setting a modal window's result ends it).</summary>
        public static List<Form> Cancel(Action job)
        {
            return Answer(job, f => { f.DialogResult = DialogResult.Cancel; return true; });
        }
    }
}
