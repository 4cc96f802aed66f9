using System;
using System.Drawing;
using System.Windows.Forms;

namespace ArtToolPath
{
    /// <summary>
    /// Lets the user pick which of the kinds of toolpath in the selection to edit.
    /// </summary>
    public class DynSelectEditToolpathType : Form
    {
        /// <summary>
        /// The list holds the ToolpathSelectionType values themselves, so the selected item can be
        /// unboxed straight back into the enum.
        /// </summary>
        private readonly ListBox typeList = new ListBox();

        public DynSelectEditToolpathType(ToolpathSelectionType[] types)
        {
            Text = "Edit Toolpaths";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(260, 190);
            Label label = new Label();
            label.Text = "Edit which toolpaths?";
            label.SetBounds(12, 8, 236, 18);
            typeList.SetBounds(12, 28, 236, 120);
            foreach (ToolpathSelectionType type in types)
                typeList.Items.Add(type);
            // The first kind is preselected so OK without a click returns it. An empty array
            // leaves nothing selected, and SelectedToolpathType then gives None.
            if (typeList.Items.Count > 0)
                typeList.SelectedIndex = 0;
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(92, 158, 75, 24);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(173, 158, 75, 24);
            // When the form is shown with ShowDialog, setting DialogResult closes it, so a double
            // click acts like OK.
            typeList.DoubleClick += delegate { DialogResult = DialogResult.OK; };
            Controls.AddRange(new Control[] { label, typeList, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The kind picked; None when nothing is picked.
        /// </summary>
        public ToolpathSelectionType SelectedToolpathType
        {
            get { return typeList.SelectedItem == null ? ToolpathSelectionType.None : (ToolpathSelectionType)typeList.SelectedItem; }
        }
    }
}
