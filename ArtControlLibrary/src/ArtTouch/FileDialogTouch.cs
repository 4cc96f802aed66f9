using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ArtTouch
{
    /// <summary>
    /// Whether file dialogs are shown in their touch-screen form (set when the controller module runs).
    /// </summary>
    public static class DynFileDialog
    {
        public static bool useTouch;
    }

    /// <summary>
    /// A file dialog the host drives the same way with or without a touch screen. It raises FileOk
    /// with itself as sender, and HelpRequested with the form it was shown over.
    /// </summary>
    public abstract class FileDialogTouch : IDisposable
    {
        /// <summary>
        /// The wrapped dialog belongs to this object and is disposed by Dispose.
        /// </summary>
        private readonly FileDialog dialog;
        private IWin32Window owner;

        protected FileDialogTouch(FileDialog dialog)
        {
            this.dialog = dialog;
            // FileOk is raised again with this wrapper as sender, so handlers read FileName and
            // Tag from the wrapper. The same event args are passed on, so setting e.Cancel still
            // reaches the inner dialog.
            dialog.FileOk += (sender, e) => { if (FileOk != null) FileOk(this, e); };
            dialog.HelpRequest += (sender, e) =>
            {
                if (HelpRequested != null)
                {
                    // owner is the window given to the last ShowDialog. When it is not a Control,
                    // the active form is used instead, and the help position is the mouse position
                    // at that moment.
                    HelpRequested(owner as Control ?? Form.ActiveForm, new HelpEventArgs(Control.MousePosition));
                }
            };
        }

        public event CancelEventHandler FileOk;
        public event HelpEventHandler HelpRequested;

        /// <summary>
        /// Tag is kept on the wrapper, not on the inner dialog.
        /// </summary>
        public object Tag { get; set; }
        public string InitialDirectory { get { return dialog.InitialDirectory; } set { dialog.InitialDirectory = value; } }
        public string Filter { get { return dialog.Filter; } set { dialog.Filter = value; } }
        public int FilterIndex { get { return dialog.FilterIndex; } set { dialog.FilterIndex = value; } }
        public bool RestoreDirectory { get { return dialog.RestoreDirectory; } set { dialog.RestoreDirectory = value; } }
        public bool ShowHelp { get { return dialog.ShowHelp; } set { dialog.ShowHelp = value; } }
        public string Title { get { return dialog.Title; } set { dialog.Title = value; } }
        public string FileName { get { return dialog.FileName; } set { dialog.FileName = value; } }
        public string[] FileNames { get { return dialog.FileNames; } }
        public string DefaultExt { get { return dialog.DefaultExt; } set { dialog.DefaultExt = value; } }
        public bool CheckPathExists { get { return dialog.CheckPathExists; } set { dialog.CheckPathExists = value; } }

        public DialogResult ShowDialog()
        {
            // With no active form the owner is null, and the dialog is then shown without one.
            return ShowDialog(Form.ActiveForm);
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            // The owner is stored before the dialog opens, so a help request raised while it is
            // open already sees it.
            this.owner = owner;
            return owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
        }

        public void Dispose()
        {
            dialog.Dispose();
        }
    }

    public sealed class OpenFileDialogTouch : FileDialogTouch
    {
        private readonly OpenFileDialog openDialog;

        public OpenFileDialogTouch() : this(new OpenFileDialog())
        {
        }

        /// <summary>
        /// A typed reference to the same dialog the base class wraps is kept, so open-only members
        /// need no cast.
        /// </summary>
        private OpenFileDialogTouch(OpenFileDialog dialog) : base(dialog)
        {
            openDialog = dialog;
        }

        /// <summary>The dialog itself, for the ATP module's open, which shows it (FormDalveRen.ATPStart).</summary>
        public OpenFileDialog Dialog { get { return openDialog; } }
    }

    public sealed class SaveFileDialogTouch : FileDialogTouch
    {
        private readonly SaveFileDialog saveDialog;

        public SaveFileDialogTouch() : this(new SaveFileDialog())
        {
        }

        /// <summary>
        /// A typed reference to the same dialog the base class wraps is kept for OverwritePrompt.
        /// </summary>
        private SaveFileDialogTouch(SaveFileDialog dialog) : base(dialog)
        {
            saveDialog = dialog;
        }

        public bool OverwritePrompt { get { return saveDialog.OverwritePrompt; } set { saveDialog.OverwritePrompt = value; } }
    }
}
