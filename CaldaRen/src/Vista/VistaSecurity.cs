using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

namespace CaldaRen.Vista
{
    /// <summary>
    /// User Account Control helpers: whether the system has UAC, whether the user is an
    /// administrator, and the elevation shield on a button.
    /// </summary>
    public static class VistaSecurity
    {
        private const int BCM_SETSHIELD = 0x160C;

        [DllImport("user32")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Windows NT 6 (Vista) or later.
        /// </summary>
        public static bool IsVistaOrHigher()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6;
        }

        public static bool IsAdmin()
        {
            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Shows the elevation shield on the button (the button is drawn by the system for it).
        /// </summary>
        public static void AddShieldToButton(Button button)
        {
            button.FlatStyle = FlatStyle.System;
            SendMessage(button.Handle, BCM_SETSHIELD, IntPtr.Zero, new IntPtr(1));
        }
    }
}
