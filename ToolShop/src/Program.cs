/*
 * Main sets the thread cultures and calls Run inside a catch. Run hooks the process-wide and
 * UI-thread exception events, then starts the message loop on a new main form. Each failure path
 * shows an ErrorDialog and rethrows, and the static errorShown flag stops later handlers from
 * showing a second dialog. The main form owns the dialog only while it can be used from the
 * current thread; otherwise the dialog is ownerless and topmost.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using ToolShop;

internal static class Program
{
    public static FormMain mainForm = null;
    public static string appDataDirectory = Application.CommonAppDataPath + StringResources.GetString(1984287392);
    private static bool errorShown;

    [STAThread]
    internal static void Main()
    {
        // With the invariant culture, number and date text formats and parses the same on every
        // machine locale.
        Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        try
        {
            Run();
        }
        catch (Exception ex)
        {
            var dialog = new ErrorDialog(ex);
            // A missing or disposed form can't own the dialog, so mainForm is cleared to make
            // ShowDialog ownerless, and TopMost keeps the dialog visible.
            if (mainForm == null || mainForm.IsDisposed)
            {
                dialog.TopMost = true;
                mainForm = null;
            }
            dialog.ShowDialog(mainForm);
            errorShown = true;
            throw;
        }
    }

    private static void Run()
    {
        // CatchException sends UI-thread exceptions to ThreadException instead of letting them end
        // the program directly.
        Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
        AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;
        Application.ThreadException += HandleThreadException;
        // In a remote desktop session the program warns and returns before any main form is built.
        if (SystemInformation.TerminalServerSession)
        {
            ArtMessageBox.MessageBoxEx.Show(StringResources.GetString(1984287387), StringResources.GetString(1984261349), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
            Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        mainForm = new FormMain();
        try
        {
            Application.Run(mainForm);
        }
        catch (ObjectDisposedException) when (mainForm.IsDisposed)
        {
            // Mono shows the main form after its Load, even when Load ended the program
            // (Application.Exit) and the form is already gone: the program has ended as it should.
        }
    }

    private static void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        if (errorShown)
            return;
        if (e.ExceptionObject is Exception ex)
        {
            var dialog = new ErrorDialog(ex);
            // InvokeRequired means this handler runs off the UI thread, where the form can't
            // safely own a dialog.
            if (mainForm == null || mainForm.IsDisposed || mainForm.InvokeRequired)
            {
                dialog.TopMost = true;
                mainForm = null;
            }
            dialog.ShowDialog(mainForm);
            errorShown = true;
            throw ex;
        }
    }

    private static void HandleThreadException(object sender, ThreadExceptionEventArgs e)
    {
        if (errorShown)
            return;
        var dialog = new ErrorDialog(e.Exception);
        if (mainForm == null || (mainForm != null && (mainForm.IsDisposed || mainForm.InvokeRequired)))
        {
            dialog.TopMost = true;
            mainForm = null;
        }
        dialog.ShowDialog(mainForm);
        errorShown = true;
        throw e.Exception;
    }
}
