using System;
using System.Drawing;
using System.Windows.Forms;

namespace ArtToolPath
{
    /// <summary>
    /// Edits one bridge's properties (length, height, angle, type) in a property grid.
    /// </summary>
    public class DynAddBridgeForm : Form
    {
        private SettingsData.Bridge bridge = new SettingsData.Bridge();
        private readonly PropertyGrid propertyGrid = new PropertyGrid();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        public DynAddBridgeForm()
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            // Manual placement uses Location, so callers should set it before showing the form.
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(260, 200);
            propertyGrid.SetBounds(6, 6, 248, 156);
            propertyGrid.ToolbarVisible = false;
            propertyGrid.HelpVisible = false;
            // The grid writes edits straight into this instance, so changes are already applied
            // when Cancel closes the form.
            propertyGrid.SelectedObject = bridge;
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.SetBounds(98, 168, 75, 24);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(179, 168, 75, 24);
            Controls.AddRange(new Control[] { propertyGrid, okButton, cancelButton });
            // Enter and Escape close the form with OK and Cancel results.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The bridge the grid edits.
        /// </summary>
        public SettingsData.Bridge Bridge
        {
            get { return bridge; }
            set
            {
                bridge = value;
                // Repointing the grid keeps it editing the object the caller now holds; otherwise
                // edits would land on the replaced instance.
                propertyGrid.SelectedObject = value;
            }
        }

        public bool CancelVisible
        {
            get { return cancelButton.Visible; }
            set { cancelButton.Visible = value; }
        }
    }
}
