using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtDataSet;
using SettingsData;

namespace ToolShop.Tests
{
    /// <summary>
    /// Stands in for the main window the ATP module reaches by name: the open form named FormMain,
    /// an MDI container with an active child, the host methods it looks up, and the IToolShop
    /// interface Globals reaches modules through. It keeps the commands it is sent.
    /// </summary>
    public class AtpHost : Form, AtpHost.IToolShop
    {
        public interface IToolShop
        {
            void OpenNewJob(bool importJob);
            bool MainObjects_Contains(string name);
            object MainObjects_Value(string name);
        }

        public readonly Dictionary<string, object> Modules = new Dictionary<string, object>();
        public readonly List<string> Commands = new List<string>();
        public ArtTSDataBase Database;

        public AtpHost()
        {
            Name = "FormMain";
            IsMdiContainer = true;
            ShowInTaskbar = false;
            ForgetHost();
            // Found by its name as the main window; set outright, as other open test hosts bear the same name.
            typeof(Globals).GetField("mp", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, this);
            Show();
            new Form { MdiParent = this, Text = "View" }.Show();
            Application.DoEvents();
        }

        /// <summary> Globals keeps the main window and the methods found on it; a new host starts afresh. </summary>
        private static void ForgetHost()
        {
            foreach (FieldInfo field in typeof(Globals).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                if (field.Name == "mp" || field.Name.StartsWith("mi_") || field.Name.StartsWith("mt_MdiParent"))
                    field.SetValue(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ForgetHost();
        }

        public string[] Sent()
        {
            lock (Commands)
                return Commands.Select(c => c.TrimEnd('\r', '\n')).ToArray();
        }

        public void OpenNewJob(bool importJob) { Execute("OpenNewJob " + importJob); }
        public bool MainObjects_Contains(string name) { return Modules.ContainsKey(name); }
        public object MainObjects_Value(string name) { object m; Modules.TryGetValue(name, out m); return m; }

        public object Execute(string msg)
        {
            lock (Commands)
                Commands.Add(msg);
            return null;
        }

        public void ShowStatusText(string statusText) { }
        public void ShowProgressBar(bool visible) { }
        public void UpdateProgressBar(int progressPercentage) { }
        public void EnableSave() { }
        public void EnableSaveAsInvoke() { }
        public void AddEnableSaveDatabaseDelegate() { }
        public void RemoveEnableSaveDatabaseDelegate() { }
        public void SetDBReferences(ArtTSDataBase database) { Database = database; }
    }

    /// <summary>
    /// Answers the dialogs a job opens as a user would, from a timer on the UI thread: message
    /// boxes are noted and closed, other forms get the action the test gives for them.
    /// </summary>
    public sealed class DialogAnswers : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        private readonly Timer timer = new Timer { Interval = 100 };
        private readonly HashSet<Form> busy = new HashSet<Form>();

        public DialogAnswers(Func<Form, Action> answer)
        {
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        Messages.Add((string)text.GetValue(form));
                        form.Close();
                    }
                    else if (form.Visible && !busy.Contains(form))
                    {
                        Action action = answer(form);
                        if (action != null)
                        {
                            // Run from the message loop, so dialogs it opens are answered by later ticks.
                            busy.Add(form);
                            form.BeginInvoke(new MethodInvoker(() => { try { action(); } finally { busy.Remove(form); } }));
                        }
                    }
                }
            };
            timer.Start();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary> Picks the files in the open dialog by name, as typed into its file name box. </summary>
        public static Action PickFiles(Form dialog, params string[] names)
        {
            Button open = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
            if (open == null)
                return null;
            return () =>
            {
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text =
                    string.Join(" ", names.Select(n => "\"" + n + "\""));
                open.PerformClick();
            };
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
