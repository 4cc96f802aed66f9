using System;
using System.Windows.Forms;

namespace CaldaRen
{
    public sealed partial class Win32
    {
        /// <summary>Sets the caption of the window with that handle; false when no window of this program has it.</summary>
        public static bool SetWindowText(int hwnd, string text)
        {
            Control control = Control.FromHandle(new IntPtr(hwnd));
            if (control == null)
            {
                return false;
            }
            control.Text = text;
            return true;
        }
    }
}
