using System;
using System.Drawing;
using System.Windows.Forms;

namespace ArtToolPath
{
    /// <summary>
    /// Lists change requests with a check box each, so the user picks those to carry out.
    /// </summary>
    public class DynChangeRequestSelection : Form
    {
        private readonly CheckedListBox list = new CheckedListBox();

        /// <summary>
        /// Raised, with this dialog as sender, when an item's check is about to change.
        /// </summary>
        public event ItemCheckEventHandler ItemCheck;

        public DynChangeRequestSelection()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 260);
            list.SetBounds(8, 8, 404, 214);
            list.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            list.CheckOnClick = true;
            // The list's ItemCheck is raised again with this dialog as sender. The handler is read
            // into a local first, so one removed between the null check and the call is not
            // invoked as null.
            list.ItemCheck += delegate (object sender, ItemCheckEventArgs e)
            {
                ItemCheckEventHandler handler = ItemCheck;
                if (handler != null)
                    handler(this, e);
            };
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(256, 228, 75, 24);
            ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(337, 228, 75, 24);
            cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.AddRange(new Control[] { list, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// This is the list's own collection, so items added here appear as rows in the dialog.
        /// </summary>
        public CheckedListBox.ObjectCollection Items
        {
            get { return list.Items; }
        }

        /// <summary>
        /// During ItemCheck this still returns the old state. The new state is only in the event's
        /// NewValue.
        /// </summary>
        public bool GetItemChecked(int index)
        {
            return list.GetItemChecked(index);
        }
    }
}
