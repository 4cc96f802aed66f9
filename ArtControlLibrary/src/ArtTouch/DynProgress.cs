using System.Drawing;
using System.Windows.Forms;

namespace ArtTouch
{
    /// <summary>
    /// The touch-screen progress window: a large bar with the status text, over the main window.
    /// </summary>
    public static class DynProgress
    {
        /// <summary>
        /// One window is shared by every caller, and it is made again only after it has been
        /// disposed.
        /// </summary>
        private static Form window;
        private static Label label;
        private static ProgressBar bar;

        public static void ShowProgress(string text, int minimum, int maximum, int value)
        {
            // Form.ActiveForm is null when no form of this application has focus, and that null is
            // passed on as the owner.
            ShowProgress(Form.ActiveForm, text, minimum, maximum, value);
        }

        public static void ShowProgress(Form owner, string text, int minimum, int maximum, int value)
        {
            if (window == null || window.IsDisposed)
            {
                window = new Form();
                window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                window.ControlBox = false;
                window.ShowInTaskbar = false;
                window.StartPosition = FormStartPosition.CenterScreen;
                window.ClientSize = new Size(480, 90);
                label = new Label();
                label.SetBounds(12, 8, 456, 30);
                bar = new ProgressBar();
                bar.SetBounds(12, 44, 456, 34);
                window.Controls.Add(label);
                window.Controls.Add(bar);
            }
            // Minimum and Maximum are set before the value, and UpdateProgress clamps the value
            // into the new range.
            bar.Minimum = minimum;
            bar.Maximum = maximum;
            UpdateProgress(value, text);
            if (!window.Visible)
            {
                window.Show(owner);
            }
        }

        public static void UpdateProgress(int value, string text)
        {
            // Before the first ShowProgress, or after the window is disposed, updates are ignored.
            if (window == null || window.IsDisposed)
            {
                return;
            }
            // ProgressBar.Value throws for a value outside Minimum to Maximum, so it is clamped:
            // with 0 to 100, 150 shows as 100 and -5 as 0.
            bar.Value = System.Math.Max(bar.Minimum, System.Math.Min(bar.Maximum, value));
            label.Text = text;
        }

        public static void HideProgress()
        {
            if (window != null && !window.IsDisposed)
            {
                // Hiding keeps the window for the next ShowProgress.
                window.Hide();
            }
        }
    }
}
