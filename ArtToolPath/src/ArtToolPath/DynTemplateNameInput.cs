using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ArtDataSet;
using ArtMessageBox;
using SettingsData;

namespace ArtToolPath
{
    /// <summary>
    /// Asks for the name a template is saved under. A name already used is an overwrite, after
    /// the user agrees to it. With a job loaded (Globals.IsATPLoaded) it also offers the layer,
    /// material and thickness the template is for, and whether to make it their default.
    /// </summary>
    public class DynTemplateNameInput : Form
    {
        private readonly List<string> existingNames;
        private readonly TextBox nameTextBox = new TextBox();
        public ComboBox layerComboBox = new ComboBox();
        public ComboBox materialComboBox = new ComboBox();
        public ComboBox thicknessComboBox = new ComboBox();
        public CheckBox makeDefaultForMaterialCheckBox = new CheckBox();
        public CheckBox writeToLayerLibraryCheckBox = new CheckBox();
        private bool overWrite;

        public DynTemplateNameInput(ArtTSDataBase dataBase, TemplateCategory category, string proposedName,
            IEnumerable<string> existingNames, List<string> layers, string material, double? thickness)
        {
            // A null list is treated as empty, so no name counts as an overwrite. ToList takes a
            // copy, so later changes to the caller's sequence do not change which names count as
            // taken.
            this.existingNames = existingNames == null ? new List<string>() : existingNames.ToList();
            Text = "Save Template";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            bool job = Globals.IsATPLoaded;
            // The height must be set before the buttons are placed, because their top is worked
            // out from it. With a job loaded the layer, material and thickness rows and the two
            // check boxes need the extra 130 pixels.
            ClientSize = new Size(320, job ? 210 : 80);

            Label nameLabel = new Label();
            nameLabel.Text = "Template name:";
            nameLabel.SetBounds(12, 12, 100, 20);
            nameTextBox.SetBounds(116, 10, 192, 22);
            nameTextBox.Text = proposedName ?? string.Empty;
            Controls.Add(nameLabel);
            Controls.Add(nameTextBox);

            layerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            layerComboBox.Items.Add(ArtSEPLocalization.Properties.Resources.LayerComboBoxNone);
            layerComboBox.Items.Add(ArtSEPLocalization.Properties.Resources.LayerComboBoxAll);
            if (layers != null)
            {
                foreach (string layer in layers)
                {
                    // A layer equal to a layer already listed is not added again, so each layer
                    // appears once.
                    if (!layerComboBox.Items.Contains(layer))
                        layerComboBox.Items.Add(layer);
                }
            }
            // One layer selects that layer, which sits at index 2 after None and All. More than
            // one selects All. None or a null list selects None. For example, ["Cut"] selects
            // "Cut" and ["Cut", "Mark"] selects All.
            layerComboBox.SelectedIndex = layers != null && layers.Count == 1 ? 2 : (layers != null && layers.Count > 1 ? 1 : 0);

            materialComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            materialComboBox.Items.Add(ArtSEPLocalization.Properties.Resources.MaterialComboBoxNone);
            if (job)
            {
                foreach (string name in MaterialLibrary.DistinctMaterials)
                    materialComboBox.Items.Add(name);
            }
            // A material that is not in the library is still added, so the passed material can
            // always be selected. Without a job, the list holds only None and this material.
            if (material != null && !materialComboBox.Items.Contains(material))
                materialComboBox.Items.Add(material);
            materialComboBox.SelectedItem = material ?? ArtSEPLocalization.Properties.Resources.MaterialComboBoxNone;

            thicknessComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The handler is hooked only after the first selection is made, so the initial fill
            // below can keep the passed thickness. Later material changes pass null, and the new
            // list keeps its default selection.
            materialComboBox.SelectedIndexChanged += delegate { FillThicknesses(null); };
            FillThicknesses(thickness);

            if (job)
            {
                // Rows are 30 pixels apart, below the name row.
                AddRow("Layer:", layerComboBox, 42);
                AddRow("Material:", materialComboBox, 72);
                AddRow("Thickness:", thicknessComboBox, 102);
                makeDefaultForMaterialCheckBox.Text = "Default for this material and thickness";
                makeDefaultForMaterialCheckBox.SetBounds(12, 132, 296, 20);
                writeToLayerLibraryCheckBox.Text = "Write to the layer library";
                writeToLayerLibraryCheckBox.SetBounds(12, 154, 296, 20);
                Controls.Add(makeDefaultForMaterialCheckBox);
                Controls.Add(writeToLayerLibraryCheckBox);
            }

            Button ok = new Button();
            ok.Text = "OK";
            // The buttons sit 32 pixels above the bottom edge. With a job loaded their top is at
            // 178, just under the second check box, which ends at 174.
            ok.SetBounds(152, ClientSize.Height - 32, 75, 24);
            ok.Click += OnOk;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(233, ClientSize.Height - 32, 75, 24);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void AddRow(string caption, Control control, int top)
        {
            Label label = new Label();
            label.Text = caption;
            label.SetBounds(12, top + 2, 100, 20);
            control.SetBounds(116, top, 192, 22);
            Controls.Add(label);
            Controls.Add(control);
        }

        /// <summary>
        /// The thicknesses the chosen material comes in, after 0 (any thickness).
        /// </summary>
        private void FillThicknesses(double? selected)
        {
            List<double> thicknesses = new List<double>();
            // 0 always comes first, so the list is never empty, even without a job or a material.
            thicknesses.Add(0.0);
            string material = materialComboBox.SelectedItem as string;
            if (Globals.IsATPLoaded && material != null && material != ArtSEPLocalization.Properties.Resources.MaterialComboBoxNone)
            {
                foreach (double t in MaterialLibrary.DatasetGetMaterialThicknesses(material))
                {
                    if (!thicknesses.Contains(t))
                        thicknesses.Add(t);
                }
            }
            // A passed thickness that the material does not list is appended, so it can still be
            // shown. Matching uses exact double equality.
            if (selected.HasValue && !thicknesses.Contains(selected.Value))
                thicknesses.Add(selected.Value);
            thicknessComboBox.DataSource = thicknesses;
            if (selected.HasValue)
                thicknessComboBox.SelectedItem = selected.Value;
        }

        private void OnOk(object sender, EventArgs e)
        {
            string name = TemplateName;
            // An empty or all-whitespace name leaves the dialog open with no message.
            if (name.Length == 0)
                return;
            // List.Contains compares strings ordinally, so names that differ only in case are not
            // treated as an overwrite.
            overWrite = existingNames.Contains(name);
            if (overWrite && MessageBoxEx.Show("A template called \"" + name + "\" exists already. Overwrite it?", Text,
                MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                // Declining clears the flag and keeps the dialog open, so the user can type
                // another name.
                overWrite = false;
                return;
            }
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The name typed, trimmed.
        /// </summary>
        public string TemplateName
        {
            get { return nameTextBox.Text.Trim(); }
        }

        /// <summary>
        /// The dialog was closed with OK and a new name.
        /// </summary>
        public bool OperationAccepted
        {
            // This and IsOverWrite never hold at the same time. After OK, exactly one of them is
            // true.
            get { return DialogResult == DialogResult.OK && !overWrite; }
        }

        /// <summary>
        /// The dialog was closed with OK on a name already used, and the user agreed to overwrite it.
        /// </summary>
        public bool IsOverWrite()
        {
            return DialogResult == DialogResult.OK && overWrite;
        }

        /// <summary>
        /// Where the overwritten name stands among the existing names.
        /// </summary>
        public int OverWriteIndex()
        {
            // This reads the current text, so it gives -1 when the trimmed name is not among the
            // existing names.
            return existingNames.IndexOf(TemplateName);
        }
    }
}
