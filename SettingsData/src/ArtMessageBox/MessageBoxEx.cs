using System.Windows.Forms;

namespace ArtMessageBox
{
    /// <summary>
    /// The program's message box: the standard one, owned by the given window or, without one,
    /// by the main form. useTouch marks the touch-screen layout, in which the host shows its own
    /// progress window as well.
    /// </summary>
    public static class MessageBoxEx
    {
        public static bool useTouch;

        /// <summary>
        /// Overloads without an owner pass null, so they fall back to the main form below.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return Show(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return Show(null, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text)
        {
            return Show(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // MdiParent is read on each call, so a main form that is set or replaced later is
            // picked up.
            Form mainForm = SettingsData.Globals.MdiParent;
            // A disposed main form is skipped because it can no longer own a window. With no
            // usable form, the box is shown unowned.
            if (owner == null && mainForm != null && !mainForm.IsDisposed)
                owner = mainForm;
            // From a worker thread, the box is shown on the owner's UI thread. Invoke blocks until
            // the user closes the box, then returns its result.
            if (owner is Control && ((Control)owner).InvokeRequired)
            {
                IWin32Window window = owner;
                return (DialogResult)((Control)owner).Invoke(new System.Func<DialogResult>(() => MessageBox.Show(window, text, caption, buttons, icon, defaultButton)));
            }
            // A null owner here means no main form was set or it was disposed.
            return owner == null
                ? MessageBox.Show(text, caption, buttons, icon, defaultButton)
                : MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
