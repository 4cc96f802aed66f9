/*
 * Shows a modal dialog that asks which part of a drawing to export as NC output to a given file.
 * The choices are the current selection, the current sheet or all sheets, optionally limited to
 * checked layers. On load, the form sets its controls from the database selection, the worksheet
 * list and the saved ordering settings. The caller reads ExportMode afterwards. Pressing Ok writes
 * the cut-order and layer choices back to SettingsData.Ordering, while Cancel leaves them
 * unchanged.
 */
namespace ToolShop
{
    using CaldaRen;
    using ArtControlLibrary;
    using ArtDataSet;
    using ArtManagedLibrary;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Forms;
    using System.ComponentModel;
    using ArtGeometry;
    using System.Drawing;
	
	public class DynExportDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// The radio buttons are tested in the order selection, current sheet, all sheets, so the
        /// first checked one wins. If none is checked, the result falls back to Current. The
        /// designer checks the current-sheet button by default.
        /// </summary>
        public ExportModeEnum ExportMode
        {
            get
            {
                var r = ExportModeEnum.Current;

                if (selectionRadioButton.Checked)
                {
                    r = ExportModeEnum.Selected;
                }
                else if (currentSheetRadioButton.Checked)
                {
                    r = ExportModeEnum.Current;
                }
                else if (allSheetsRadioButton.Checked)
                {
                    r = ExportModeEnum.All;
                }

                return r;
            }
        }

        /// <summary>
        /// The field initializer runs before the constructor body, so the worksheet list is
        /// captured once when the dialog is built. It is not refreshed later. Load and the
        /// all-sheets handler take the first and last entries as the range shown in labels.
        /// </summary>
        List<int> sheetList = new List<int>(SettingsData.Globals.GetWorkSheets());

        string fileName;
        ArtTSDataBase m_database;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox exportSheetGroupBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.RadioButton allSheetsRadioButton;
        private System.Windows.Forms.RadioButton currentSheetRadioButton;
        private System.Windows.Forms.RadioButton selectionRadioButton;
        private System.Windows.Forms.CheckBox specificLayersCheckBox;
        private System.Windows.Forms.Panel specificLayersPanel;
        private System.Windows.Forms.CheckedListBox layersCheckedListBox;
        private ArtControlLibrary.OverrideCutOrder overrideCutOrder;

        public DynExportDialog(string exportfile, ArtTSDataBase database)
        {
            this.InitializeComponent();
            this.fileName = exportfile;
            this.m_database = database;
        }

        private void DynExportDialog_Load(object sender, EventArgs e)
        {
            this.exportSheetGroupBox.Text = "NC output to  " + this.fileName;

            // A non-empty selection both enables the Selection option and checks it. This
            // overrides the designer's default of Current. With nothing selected the option stays
            // disabled, so ExportMode cannot return Selected.
            if (this.m_database.Selection.Count > 0)
            {
                this.selectionRadioButton.Checked = true;
                this.selectionRadioButton.Enabled = true;
            }
            else
            {
                this.selectionRadioButton.Enabled = false;
            }

            this.currentSheetRadioButton.Text = "Current sheet ( no. " + SettingsData.Globals.WorkSheet.ToString() + " )";

            // All sheets is offered only when there is more than one sheet. This also guarantees
            // that the label below can index the first and last entries.
            this.allSheetsRadioButton.Enabled = sheetList.Count > 1;

            if (this.allSheetsRadioButton.Enabled)
            {
                this.allSheetsRadioButton.Text = "All sheets ( no. " + sheetList[0].ToString() + " - " + sheetList[sheetList.Count - 1].ToString() + " )";
            }

            // Each layer name from the database is listed and pre-checked when it appears in the
            // saved output list. A null saved list leaves every layer unchecked. Dictionary keys
            // are unique, so no name is listed twice.
            foreach (KeyValuePair<string, Layer> kvp in this.m_database.LayerSetDictionary)
            {
                this.layersCheckedListBox.Items.Add(kvp.Key, SettingsData.Ordering.OutputLayerList != null && SettingsData.Ordering.OutputLayerList.Contains(kvp.Key));
            }

            // The handler is detached while the saved flag is applied, so setup does not run it.
            // The explicit ShowSpecificLayers call below then syncs the panel exactly once.
            this.specificLayersCheckBox.CheckedChanged -= new System.EventHandler(this.specificLayersCheckBox_CheckedChanged);
            this.specificLayersCheckBox.Checked = SettingsData.Ordering.OutputSpecificLayers;
            this.specificLayersCheckBox.CheckedChanged += new System.EventHandler(this.specificLayersCheckBox_CheckedChanged);

            this.ShowSpecificLayers();
        }

        private void ShowSpecificLayers()
        {
            this.specificLayersPanel.Enabled = this.specificLayersCheckBox.Checked;
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            // The Ok button carries DialogResult.OK, so the form closes after this handler. These
            // writes happen only on Ok, never on Cancel.
            overrideCutOrder.SaveSettings();

            SettingsData.Ordering.OutputSpecificLayers = specificLayersCheckBox.Checked;

            List<string> layerList = new List<string>();
            // When the checkbox is cleared, the saved list is replaced with an empty list rather
            // than keeping earlier layer choices.
            if (specificLayersCheckBox.Checked)
            {
                foreach (object o in layersCheckedListBox.CheckedItems)
                {
                    int i = layersCheckedListBox.Items.IndexOf(o);
                    if (layersCheckedListBox.GetItemChecked(i))
                    {
                        // this item is selected
                        layerList.Add(layersCheckedListBox.GetItemText(o));
                    }
                }
            }

            SettingsData.Ordering.OutputLayerList = layerList;
        }

        /// <summary>
        /// This handler runs both when the option becomes checked and when it becomes unchecked.
        /// Unchecking restores the single file name in the group title.
        /// </summary>
        private void allSheetsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton myrb = (RadioButton)sender;
            if (myrb.Checked)
            {
                // Get the path for the file at the drop of the NC dir
                string filepath = Path.GetDirectoryName(this.fileName);
                // A trailing backslash is added only if missing, so the directory and base name
                // join correctly.
                if (filepath[filepath.Length - 1] != '\\') { filepath += "\\"; }

                // Get the filename, stripping out the extension
                string filename = Path.GetFileNameWithoutExtension(this.fileName);

                // Get the file extension so that the sheetno can be entered before the extension
                string extension = Path.GetExtension(this.fileName);

                // The sheet number is placed between the base name and the extension. For example,
                // with C:\NC\part.nc and sheets 1 to 4, the title reads C:\NC\part1.nc ...
                // part4.nc.
                this.exportSheetGroupBox.Text = "NC output to  " + filepath + filename + sheetList[0] + extension + " ... " + filename + sheetList[sheetList.Count - 1] + extension;
            }
            else
            {
                this.exportSheetGroupBox.Text = "NC output to  " + this.fileName;
            }
        }

        private void specificLayersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.ShowSpecificLayers();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls and wires the Load, Click and CheckedChanged handlers.
        /// Current sheet starts checked, and Ok and Cancel map to the Enter and Escape keys.
        /// </summary>
        private void InitializeComponent()
        {
            this.exportSheetGroupBox = new System.Windows.Forms.GroupBox();
            this.specificLayersPanel = new System.Windows.Forms.Panel();
            this.layersCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.specificLayersCheckBox = new System.Windows.Forms.CheckBox();
            this.selectionRadioButton = new System.Windows.Forms.RadioButton();
            this.allSheetsRadioButton = new System.Windows.Forms.RadioButton();
            this.currentSheetRadioButton = new System.Windows.Forms.RadioButton();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.overrideCutOrder = new ArtControlLibrary.OverrideCutOrder();
            this.exportSheetGroupBox.SuspendLayout();
            this.specificLayersPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // exportSheetGroupBox
            // 
            this.exportSheetGroupBox.Controls.Add(this.overrideCutOrder);
            this.exportSheetGroupBox.Controls.Add(this.specificLayersPanel);
            this.exportSheetGroupBox.Controls.Add(this.specificLayersCheckBox);
            this.exportSheetGroupBox.Controls.Add(this.selectionRadioButton);
            this.exportSheetGroupBox.Controls.Add(this.allSheetsRadioButton);
            this.exportSheetGroupBox.Controls.Add(this.currentSheetRadioButton);
            this.exportSheetGroupBox.Location = new System.Drawing.Point(13, 12);
            this.exportSheetGroupBox.Name = "exportSheetGroupBox";
            this.exportSheetGroupBox.Size = new System.Drawing.Size(542, 412);
            this.exportSheetGroupBox.TabIndex = 0;
            this.exportSheetGroupBox.TabStop = false;
            this.exportSheetGroupBox.Text = "NC output";
            // 
            // specificLayersPanel
            // 
            this.specificLayersPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.specificLayersPanel.Controls.Add(this.layersCheckedListBox);
            this.specificLayersPanel.Location = new System.Drawing.Point(29, 285);
            this.specificLayersPanel.Name = "specificLayersPanel";
            this.specificLayersPanel.Size = new System.Drawing.Size(200, 121);
            this.specificLayersPanel.TabIndex = 11;
            // 
            // layersCheckedListBox
            // 
            this.layersCheckedListBox.FormattingEnabled = true;
            this.layersCheckedListBox.Location = new System.Drawing.Point(11, 12);
            this.layersCheckedListBox.Name = "layersCheckedListBox";
            this.layersCheckedListBox.Size = new System.Drawing.Size(178, 94);
            this.layersCheckedListBox.TabIndex = 0;
            // 
            // specificLayersCheckBox
            // 
            this.specificLayersCheckBox.AutoSize = true;
            this.specificLayersCheckBox.Location = new System.Drawing.Point(7, 261);
            this.specificLayersCheckBox.Name = "specificLayersCheckBox";
            this.specificLayersCheckBox.Size = new System.Drawing.Size(94, 17);
            this.specificLayersCheckBox.TabIndex = 9;
            this.specificLayersCheckBox.Text = "Specific layers";
            this.specificLayersCheckBox.UseVisualStyleBackColor = true;
            this.specificLayersCheckBox.CheckedChanged += new System.EventHandler(this.specificLayersCheckBox_CheckedChanged);
            // 
            // selectionRadioButton
            // 
            this.selectionRadioButton.AutoSize = true;
            this.selectionRadioButton.Location = new System.Drawing.Point(6, 19);
            this.selectionRadioButton.Name = "selectionRadioButton";
            this.selectionRadioButton.Size = new System.Drawing.Size(69, 17);
            this.selectionRadioButton.TabIndex = 0;
            this.selectionRadioButton.TabStop = true;
            this.selectionRadioButton.Text = "Selection";
            this.selectionRadioButton.UseVisualStyleBackColor = true;
            // 
            // allSheetsRadioButton
            // 
            this.allSheetsRadioButton.AutoSize = true;
            this.allSheetsRadioButton.Location = new System.Drawing.Point(6, 65);
            this.allSheetsRadioButton.Name = "allSheetsRadioButton";
            this.allSheetsRadioButton.Size = new System.Drawing.Size(70, 17);
            this.allSheetsRadioButton.TabIndex = 2;
            this.allSheetsRadioButton.Text = "All sheets";
            this.allSheetsRadioButton.UseVisualStyleBackColor = true;
            this.allSheetsRadioButton.CheckedChanged += new System.EventHandler(this.allSheetsRadioButton_CheckedChanged);
            // 
            // currentSheetRadioButton
            // 
            this.currentSheetRadioButton.AutoSize = true;
            this.currentSheetRadioButton.Checked = true;
            this.currentSheetRadioButton.Location = new System.Drawing.Point(6, 42);
            this.currentSheetRadioButton.Name = "currentSheetRadioButton";
            this.currentSheetRadioButton.Size = new System.Drawing.Size(126, 17);
            this.currentSheetRadioButton.TabIndex = 1;
            this.currentSheetRadioButton.TabStop = true;
            this.currentSheetRadioButton.Text = "Current sheet ( no. x )";
            this.currentSheetRadioButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(200, 430);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 22);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "&Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(286, 430);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 22);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // overrideCutOrder
            // 
            this.overrideCutOrder.Location = new System.Drawing.Point(7, 111);
            this.overrideCutOrder.Name = "overrideCutOrder";
            this.overrideCutOrder.Size = new System.Drawing.Size(530, 144);
            this.overrideCutOrder.TabIndex = 12;
            // 
            // DynExportDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(566, 464);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.exportSheetGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynExportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            this.Load += new System.EventHandler(this.DynExportDialog_Load);
            this.exportSheetGroupBox.ResumeLayout(false);
            this.exportSheetGroupBox.PerformLayout();
            this.specificLayersPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	}
}
