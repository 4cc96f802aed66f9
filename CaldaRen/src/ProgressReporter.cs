using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CaldaRen
{
    /// <summary>A progress window shown while a long job runs.</summary>
    public interface IProgressReporter
    {
        /// <summary>
        /// When true, the Cancel button is shown.
        /// </summary>
        bool CancelEnabled { get; set; }
        void SetTitle(string title);
        void SetDescription(string description);
        void SetProgress(int value);
        void SetProgress(int value, int maximum);
        void SetProgressText(string text);
        void Show();
        void Show(int delayMilliseconds);
        void Close();
    }

    /// <summary>
    /// A small window telling the user to wait: a caption, a text, a bar and, when enabled, a
    /// Cancel button. Reporters can be kept under a key, or linked to a BackgroundWorker whose
    /// progress they show and which they close with. Calls from other threads are handed to the
    /// window's thread.
    /// </summary>
    public class ProgressReporter : Form, IProgressReporter
    {
        /// <summary>
        /// Shared by all threads; every read and write locks on this dictionary itself.
        /// </summary>
        private static readonly Dictionary<string, ProgressReporter> reporters = new Dictionary<string, ProgressReporter>();

        private readonly Label captionLabel = new Label();
        private readonly Label textLabel = new Label();
        private readonly ProgressBar bar = new ProgressBar();
        private readonly Button cancelButton = new Button();
        private BackgroundWorker worker;
        private string key;

        public ProgressReporter()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 118);
            captionLabel.SetBounds(12, 8, 336, 20);
            captionLabel.Font = new Font(captionLabel.Font, FontStyle.Bold);
            textLabel.SetBounds(12, 30, 336, 20);
            bar.SetBounds(12, 56, 336, 20);
            bar.Style = ProgressBarStyle.Marquee;
            cancelButton.Text = "Cancel";
            cancelButton.SetBounds(273, 84, 75, 24);
            cancelButton.Visible = false;
            // The button disables itself after the first click, so a cancel request is sent only
            // once. It is also disabled when there is no worker to cancel.
            cancelButton.Click += delegate
            {
                if (worker != null && worker.WorkerSupportsCancellation)
                    worker.CancelAsync();
                cancelButton.Enabled = false;
            };
            Controls.AddRange(new Control[] { captionLabel, textLabel, bar, cancelButton });
            // Creates the handle on the constructing thread. Without a handle, InvokeRequired is
            // false, so calls from a worker thread would touch the controls directly instead of
            // going through BeginInvoke.
            CreateHandle();
        }

        public static IProgressReporter Show(string title, string text)
        {
            return Show(title, title, text);
        }

        public static IProgressReporter Show(string title, string caption, string text)
        {
            ProgressReporter window = new ProgressReporter();
            window.Text = title;
            window.captionLabel.Text = caption;
            window.textLabel.Text = text;
            window.Show();
            // Lets the new window paint before the caller goes on with blocking work on this
            // thread.
            Application.DoEvents();
            return window;
        }

        /// <summary>
        /// The reporter kept under key; with create, a new one is made when there is none.
        /// </summary>
        public static ProgressReporter GetProgressByKey(string key, bool create)
        {
            lock (reporters)
            {
                ProgressReporter reporter;
                // Without create, a missing key gives null.
                if (!reporters.TryGetValue(key, out reporter) && create)
                {
                    reporter = new ProgressReporter();
                    reporter.key = key;
                    reporter.Text = key;
                    // The key is known to be absent here because the check and the add are under
                    // the same lock.
                    reporters.Add(key, reporter);
                }
                return reporter;
            }
        }

        /// <summary>
        /// A reporter showing the worker's progress (the percentage, and the user state as text);
        /// it closes when the worker completes, and its Cancel button asks the worker to cancel.
        /// </summary>
        public static IProgressReporter LinkToBW(string title, BackgroundWorker worker)
        {
            ProgressReporter reporter = new ProgressReporter();
            reporter.Text = title;
            reporter.worker = worker;
            reporter.bar.Style = ProgressBarStyle.Continuous;
            // BackgroundWorker.ReportProgress throws unless this is true.
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += reporter.OnWorkerProgress;
            worker.RunWorkerCompleted += reporter.OnWorkerCompleted;
            reporter.Show();
            return reporter;
        }

        private void OnWorkerProgress(object sender, ProgressChangedEventArgs e)
        {
            // The worker's percentage is shown against a maximum of 100. Values outside 0..100 are
            // clamped.
            SetProgress(e.ProgressPercentage, 100);
            if (e.UserState != null)
                SetProgressText(e.UserState.ToString());
        }

        private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Unhooks from the worker so a later run doesn't reach a disposed window.
            worker.ProgressChanged -= OnWorkerProgress;
            worker.RunWorkerCompleted -= OnWorkerCompleted;
            Close();
        }

        public bool CancelEnabled
        {
            get { return cancelButton.Visible; }
            set { OnWindowThread(delegate { cancelButton.Visible = value; }); }
        }

        public void SetTitle(string title)
        {
            OnWindowThread(delegate { Text = title; captionLabel.Text = title; });
        }

        public void SetDescription(string description)
        {
            OnWindowThread(delegate { textLabel.Text = description; });
        }

        public void SetProgress(int value)
        {
            OnWindowThread(delegate
            {
                // Leaves marquee mode so the value is drawn.
                bar.Style = ProgressBarStyle.Continuous;
                // ProgressBar.Value throws outside Minimum..Maximum, so the value is clamped: with
                // Maximum 100, a value of 150 shows as 100.
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            });
        }

        public void SetProgress(int value, int maximum)
        {
            OnWindowThread(delegate
            {
                bar.Style = ProgressBarStyle.Continuous;
                // Set before Value so the clamp below uses the new maximum. A maximum of 0 or less
                // becomes 1.
                bar.Maximum = Math.Max(1, maximum);
                bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, value));
            });
        }

        public void SetProgressText(string text)
        {
            OnWindowThread(delegate { textLabel.Text = text; });
        }

        /// <summary>
        /// Hides Form.Show so the window can be shown from any thread. It does nothing when the
        /// window is already visible.
        /// </summary>
        public new void Show()
        {
            OnWindowThread(delegate
            {
                if (!Visible)
                    base.Show();
            });
        }

        /// <summary>
        /// Shows the window once the delay has passed, unless it was closed before then, so
        /// short jobs show no window.
        /// </summary>
        public void Show(int delayMilliseconds)
        {
            OnWindowThread(delegate
            {
                // A Windows Forms timer created on the window thread, so Tick runs on that thread.
                Timer timer = new Timer();
                // Timer.Interval must be at least 1; a zero or negative delay becomes 1 ms.
                timer.Interval = Math.Max(1, delayMilliseconds);
                timer.Tick += delegate
                {
                    timer.Stop();
                    timer.Dispose();
                    // Close disposes the window, so a job that ended before the delay never shows
                    // it.
                    if (!IsDisposed && !Visible)
                        base.Show();
                };
                timer.Start();
            });
        }

        public new void Close()
        {
            // The key is freed at once, before the queued close runs, so GetProgressByKey can hand
            // out a new reporter under it straight away.
            if (key != null)
            {
                lock (reporters)
                {
                    reporters.Remove(key);
                }
            }
            OnWindowThread(delegate
            {
                base.Close();
                // Disposing explicitly also releases a window that was never shown. Once disposed,
                // every later call is ignored.
                Dispose();
            });
        }

        private void OnWindowThread(MethodInvoker action)
        {
            // Calls arriving after Close are dropped.
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }
    }
}
