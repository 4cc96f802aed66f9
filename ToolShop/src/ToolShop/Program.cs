/*
 * Starts the application on an STA thread and runs the main window, guarding the whole run with a
 * handler that shows an error dialog. The handler builds a report from the exception and its inner
 * exceptions, then rethrows. _Main makes UI-thread exceptions escape Application.Run, so that the
 * handler in Main receives them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;

namespace ToolShop
{
    static class Program
    {
        private static FormMain mainWnd;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                _Main();
            }
            catch (Exception e)
            {
                string errMsg = string.Format("Unexpected exception in ToolShop Application:{0}Exception: '{1}'{0}Source: '{2}'", Environment.NewLine, e.GetType().Name, e.Source);
                errMsg = string.Format("{0}{1}Message: '{2}'", errMsg, Environment.NewLine, e.Message);
                errMsg = string.Format("{0}{1}Stack trace: '{2}'", errMsg, Environment.NewLine, e.StackTrace);
                // The chain of inner exceptions is walked to its end, and each one is appended
                // with its type, source, message and stack trace.
                for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                {
                    errMsg = errMsg + Environment.NewLine + Environment.NewLine + "Inner exception: '" + inner.GetType().Name + "'" + Environment.NewLine + "Source: '" + inner.Source + "'" + Environment.NewLine + "Message: '" + inner.Message + "'" + Environment.NewLine + "Stack trace: '" + inner.StackTrace + "'";
                }

                FormError ef = new FormError(errMsg, "Error");
                // If the main window was never created or is already disposed, the dialog is shown
                // with no owner and kept on top, so it stays visible.
                if ((mainWnd == null) || (mainWnd != null && mainWnd.IsDisposed))
                {
                    ef.TopMost = true; mainWnd = null;
                }

                ef.ShowDialog(mainWnd);
                // A bare throw rethrows with the original stack trace, so the process still ends
                // with the unhandled exception after the dialog closes.
                throw;
            }
        }

        /// <summary>
        /// The main real entry point for the application.
        /// </summary>
        static void _Main()
        {
            // Set exception mode to unhandled so that the application can capture the exception and log it.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            // Check if in a terminal server session
            if (System.Windows.Forms.SystemInformation.TerminalServerSession)
            {
                MessageBox.Show("Terminal Server execution is not allowed.",
                                 "ToolShop", MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning);
                return;
            }

            if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
            {
                Application.EnableVisualStyles();
            }

            // This must be called before the first window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);

            // The window is kept in a static field so the catch in Main can use it as the error
            // dialog's owner.
            mainWnd = new FormMain();
            Application.Run(mainWnd);
        }
    }
}
