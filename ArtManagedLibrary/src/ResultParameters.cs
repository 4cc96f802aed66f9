using System.Windows.Forms;

namespace ArtManagedLibrary
{
    /// <summary>
    /// What an NC output run hands to its completion handlers: whether it went well, and the
    /// export options dialog it was started from (null when none).
    /// </summary>
    public class ResultParameters
    {
        public ResultParameters(bool result, Form exportDialog)
        {
            this.result = result;
            this.exportDialog = exportDialog;
        }

        private bool result;
        public bool Result
        {
            get { return result; }
        }

        private Form exportDialog;
        public Form ExportDialog
        {
            get { return exportDialog; }
        }
    }
}
