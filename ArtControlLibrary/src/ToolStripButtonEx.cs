using System;
using System.Drawing;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>
    /// Tool strip button with a small and a large image, and optional auto-repeat: held down, it
    /// clicks again after AutoRepeatDelay and then every AutoRepeatInterval milliseconds (0: no repeat).
    /// </summary>
    public class ToolStripButtonEx : ToolStripButton
    {
        private readonly Timer repeatTimer = new Timer();
        private Image imageSmall;
        private Image imageLarge;
        private bool useLargeImage;

        public ToolStripButtonEx()
        {
            repeatTimer.Tick += (sender, e) =>
            {
                // The first tick comes after the delay; from then on ticks come at the repeat
                // rate. Timer.Interval throws for values below 1, hence Math.Max.
                repeatTimer.Interval = Math.Max(1, AutoRepeatInterval);
                PerformClick();
            };
        }

        public int AutoRepeatDelay { get; set; }
        public int AutoRepeatInterval { get; set; }
        public Size IconSize { get; set; }

        public Image ImageSmall
        {
            get { return imageSmall; }
            set { imageSmall = value; ShowImage(); }
        }

        public Image ImageLarge
        {
            get { return imageLarge; }
            set { imageLarge = value; ShowImage(); }
        }

        public bool UseLargeImage
        {
            get { return useLargeImage; }
            set { useLargeImage = value; ShowImage(); }
        }

        private void ShowImage()
        {
            // The large image is used only when set; otherwise the small one, even if null.
            Image = useLargeImage && imageLarge != null ? imageLarge : imageSmall;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (AutoRepeatInterval > 0 && e.Button == MouseButtons.Left)
            {
                // With no positive delay, the first repeat waits one interval. For example, with
                // delay 500 and interval 100, a held button clicks again at 500, 600 and 700 ms.
                repeatTimer.Interval = Math.Max(1, AutoRepeatDelay > 0 ? AutoRepeatDelay : AutoRepeatInterval);
                repeatTimer.Start();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any button release stops repeating, not only the left one.
            repeatTimer.Stop();
            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                repeatTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
