using System;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>
    /// Invisible control that tells when a device (such as the dongle) is plugged in or pulled out.
    /// </summary>
    public class DeviceListener : Control
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        public DeviceListener()
        {
            Visible = false;
        }

        public event EventHandler OnDeviceArrived;
        public event EventHandler OnDeviceRemoved;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                // WParam holds the event type; types other than arrival and removal complete raise
                // nothing.
                int change = (int)m.WParam;
                if (change == DBT_DEVICEARRIVAL && OnDeviceArrived != null)
                {
                    OnDeviceArrived(this, EventArgs.Empty);
                }
                else if (change == DBT_DEVICEREMOVECOMPLETE && OnDeviceRemoved != null)
                {
                    OnDeviceRemoved(this, EventArgs.Empty);
                }
            }
            // The message always reaches the base handler as well, device messages included.
            base.WndProc(ref m);
        }
    }
}
