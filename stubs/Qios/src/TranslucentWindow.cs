// Stand-in for QTranslucentWindow of Qios DevSuite: a borderless window showing its background image (used as splash screen).
using System.Drawing;
using System.Windows.Forms;

namespace Qios.DevSuite.Components
{
    public class QTranslucentWindow : Form
    {
        public QTranslucentWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackgroundImageLayout = ImageLayout.None;
        }

        /// <summary>Sizes the window to its image and shows it in the middle of the screen.</summary>
        public void ShowCenteredOnScreen()
        {
            if (BackgroundImage != null)
            {
                ClientSize = BackgroundImage.Size;
            }
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(screen.Left + (screen.Width - Width) / 2, screen.Top + (screen.Height - Height) / 2);
            Show();
        }
    }
}
