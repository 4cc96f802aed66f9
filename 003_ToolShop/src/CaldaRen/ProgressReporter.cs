using System.Drawing;
using System.Windows.Forms;

namespace CaldaRen
{
    /// <summary>A progress window shown while a long job runs.</summary>
    public interface IProgressReporter
    {
        void Close();
    }

    /// <summary>Shows a small window telling the user to wait.</summary>
    public static class ProgressReporter
    {
        public static IProgressReporter Show(string title, string text)
        {
            return Show(title, title, text);
        }

        public static IProgressReporter Show(string title, string caption, string text)
        {
            ProgressWindow window = new ProgressWindow(title, caption, text);
            window.Show();
            Application.DoEvents();
            return window;
        }

        private sealed class ProgressWindow : Form, IProgressReporter
        {
            public ProgressWindow(string title, string caption, string text)
            {
                Text = title;
                FormBorderStyle = FormBorderStyle.FixedDialog;
                ControlBox = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                ClientSize = new Size(360, 90);
                Label captionLabel = new Label();
                captionLabel.SetBounds(12, 8, 336, 20);
                captionLabel.Font = new Font(captionLabel.Font, FontStyle.Bold);
                captionLabel.Text = caption;
                Label textLabel = new Label();
                textLabel.SetBounds(12, 30, 336, 20);
                textLabel.Text = text;
                ProgressBar bar = new ProgressBar();
                bar.SetBounds(12, 56, 336, 20);
                bar.Style = ProgressBarStyle.Marquee;
                Controls.AddRange(new Control[] { captionLabel, textLabel, bar });
            }
        }
    }
}
