/*
 * Modal dialog that collects export options for a nesting output run and persists them between
 * sessions. The Load handler fills the controls from Settings.Default and Ordering. The layer list
 * comes from the database's LayerSet keys. Closing via OK checks that a Selected export has a
 * selection, then writes the choices back to Settings, the cut-order control and Ordering. Cancel
 * leaves them untouched. Callers read GetExportMode and the public checkboxes afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtControlLibrary;
using ArtDataSet;
using ArtManagedLibrary;
using ArtMessageBox;
using SettingsData;
using ToolShop.Properties;

public sealed class ExportOptionsForm : Form
{
	private string fileName;

	private ArtTSDataBase dataBase;

	private bool accepted;

	private bool batchMode;

	private IContainer components = null;

	private GroupBox outputMethodGroup;

	private Button okButton;

	private Button cancelButton;

	private RadioButton selectedRadio;

	private RadioButton workSheetRadio;

	private RadioButton allRadio;

	private CheckBox specificLayersCheck;

	private Panel layersPanel;

	private CheckedListBox layersList;

	private OverrideCutOrder overrideCutOrder;

	private GroupBox outputGroup;

	public CheckBox remnantLabelsCheck;

	public CheckBox nestLabelsCheck;

	public CheckBox nestReportCheck;

	public CheckBox partLabelsCheck;

	public CheckBox printPreviewCheck;

	public CheckBox previewOutputCheck;

	private GroupBox remnantLibraryGroup;

	public CheckBox addRemnantsCheck;

	/// <summary>
	/// Sheet numbers captured once at construction; the Selected caption shows its first and last
	/// entries as the output file range.
	/// </summary>
	private List<int> workSheets = new List<int>(Globals.GetWorkSheets());

	public ExportOptionsForm(string strFileName, ArtTSDataBase tsDB, bool batch)
	{
		this.InitializeComponent();
		this.fileName = strFileName;
		this.dataBase = tsDB;
		this.batchMode = batch;
		// Without ATP loaded the remnant option is hidden and forced off, so closing with OK
		// stores false for AddRemnantsToLibrary.
		if (!Globals.IsATPLoaded)
		{
			this.remnantLibraryGroup.Visible = false;
			this.addRemnantsCheck.Checked = false;
			return;
		}
		this.addRemnantsCheck.Checked = Settings.Default.AddRemnantsToLibrary;
	}

	/// <summary>
	/// The Load handler detaches the Selected handler while restoring the saved mode, then calls it
	/// once by hand so the caption is set a single time. Batch mode overrides the saved mode with
	/// Selected.
	/// </summary>
	private void InitializeComponent()
	{
		this.outputMethodGroup = new GroupBox();
		this.overrideCutOrder = new OverrideCutOrder();
		this.layersPanel = new Panel();
		this.layersList = new CheckedListBox();
		this.specificLayersCheck = new CheckBox();
		this.allRadio = new RadioButton();
		this.selectedRadio = new RadioButton();
		this.workSheetRadio = new RadioButton();
		this.okButton = new Button();
		this.cancelButton = new Button();
		this.outputGroup = new GroupBox();
		this.remnantLabelsCheck = new CheckBox();
		this.nestLabelsCheck = new CheckBox();
		this.nestReportCheck = new CheckBox();
		this.printPreviewCheck = new CheckBox();
		this.partLabelsCheck = new CheckBox();
		this.previewOutputCheck = new CheckBox();
		this.addRemnantsCheck = new CheckBox();
		this.remnantLibraryGroup = new GroupBox();
		this.outputMethodGroup.SuspendLayout();
		this.layersPanel.SuspendLayout();
		this.outputGroup.SuspendLayout();
		this.remnantLibraryGroup.SuspendLayout();
		base.SuspendLayout();
		this.outputMethodGroup.Controls.Add(this.overrideCutOrder);
		this.outputMethodGroup.Controls.Add(this.layersPanel);
		this.outputMethodGroup.Controls.Add(this.specificLayersCheck);
		this.outputMethodGroup.Controls.Add(this.allRadio);
		this.outputMethodGroup.Controls.Add(this.selectedRadio);
		this.outputMethodGroup.Controls.Add(this.workSheetRadio);
		this.outputMethodGroup.Location = new global::System.Drawing.Point(13, 12);
		this.outputMethodGroup.Name = "_stackedgrpOutputMethod";
		this.outputMethodGroup.Size = new global::System.Drawing.Size(1017, 250);
		this.outputMethodGroup.TabIndex = 0;
		this.outputMethodGroup.TabStop = false;
		this.outputMethodGroup.Text = "Output Method";
		this.overrideCutOrder.Location = new global::System.Drawing.Point(7, 93);
		this.overrideCutOrder.Name = "overrideCutOrder1";
		this.overrideCutOrder.Size = new global::System.Drawing.Size(783, 144);
		this.overrideCutOrder.TabIndex = 12;
		this.layersPanel.BorderStyle = BorderStyle.FixedSingle;
		this.layersPanel.Controls.Add(this.layersList);
		this.layersPanel.Location = new global::System.Drawing.Point(790, 119);
		this.layersPanel.Name = "_pnlSpecificOutputLayers";
		this.layersPanel.Size = new global::System.Drawing.Size(215, 113);
		this.layersPanel.TabIndex = 11;
		this.layersList.FormattingEnabled = true;
		this.layersList.Location = new global::System.Drawing.Point(8, 8);
		this.layersList.Margin = new Padding(8);
		this.layersList.Name = "_chkLstOutputLayers";
		this.layersList.Size = new global::System.Drawing.Size(197, 94);
		this.layersList.TabIndex = 0;
		this.specificLayersCheck.AutoSize = true;
		this.specificLayersCheck.Location = new global::System.Drawing.Point(790, 97);
		this.specificLayersCheck.Name = "_chkSpecificLayers";
		this.specificLayersCheck.Size = new global::System.Drawing.Size(129, 17);
		this.specificLayersCheck.TabIndex = 9;
		this.specificLayersCheck.Text = "Output specific layers";
		this.specificLayersCheck.UseVisualStyleBackColor = true;
		this.specificLayersCheck.CheckedChanged += new EventHandler(this.SpecificLayersCheck_CheckedChanged);
		this.allRadio.AutoSize = true;
		this.allRadio.Location = new global::System.Drawing.Point(6, 19);
		this.allRadio.Name = "_rdoBinomialAll";
		this.allRadio.Size = new global::System.Drawing.Size(69, 17);
		this.allRadio.TabIndex = 0;
		this.allRadio.TabStop = true;
		this.allRadio.Text = "All Nesting";
		this.allRadio.UseVisualStyleBackColor = true;
		this.selectedRadio.AutoSize = true;
		this.selectedRadio.Location = new global::System.Drawing.Point(6, 65);
		this.selectedRadio.Name = "_rdoBinomialSelected";
		this.selectedRadio.Size = new global::System.Drawing.Size(70, 17);
		this.selectedRadio.TabIndex = 2;
		this.selectedRadio.Text = "Selected";
		this.selectedRadio.UseVisualStyleBackColor = true;
		this.selectedRadio.CheckedChanged += new EventHandler(this.SelectedRadio_CheckedChanged);
		this.workSheetRadio.AutoSize = true;
		this.workSheetRadio.Checked = true;
		this.workSheetRadio.Location = new global::System.Drawing.Point(6, 42);
		this.workSheetRadio.Name = "_rdoBinomialWorkSheet";
		this.workSheetRadio.Size = new global::System.Drawing.Size(126, 17);
		this.workSheetRadio.TabIndex = 1;
		this.workSheetRadio.TabStop = true;
		this.workSheetRadio.Text = "Deck [?]";
		this.workSheetRadio.UseVisualStyleBackColor = true;
		this.okButton.Anchor = AnchorStyles.Top;
		this.okButton.DialogResult = DialogResult.OK;
		this.okButton.Location = new global::System.Drawing.Point(438, 375);
		this.okButton.Name = "_btnOk";
		this.okButton.Size = new global::System.Drawing.Size(80, 22);
		this.okButton.TabIndex = 1;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new EventHandler(this.OkButton_Click);
		this.cancelButton.Anchor = AnchorStyles.Top;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Location = new global::System.Drawing.Point(524, 375);
		this.cancelButton.Name = "_btnCancel";
		this.cancelButton.Size = new global::System.Drawing.Size(80, 22);
		this.cancelButton.TabIndex = 2;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += delegate(object sender, EventArgs e)
		{
			this.accepted = false;
			base.Close();
		};
		this.outputGroup.Controls.Add(this.remnantLabelsCheck);
		this.outputGroup.Controls.Add(this.nestLabelsCheck);
		this.outputGroup.Controls.Add(this.nestReportCheck);
		this.outputGroup.Controls.Add(this.printPreviewCheck);
		this.outputGroup.Controls.Add(this.partLabelsCheck);
		this.outputGroup.Location = new global::System.Drawing.Point(13, 268);
		this.outputGroup.Name = "_grpBinomialSuppression";
		this.outputGroup.Size = new global::System.Drawing.Size(389, 94);
		this.outputGroup.TabIndex = 3;
		this.outputGroup.TabStop = false;
		this.outputGroup.Text = "Output";
		this.remnantLabelsCheck.AutoSize = true;
		this.remnantLabelsCheck.Location = new global::System.Drawing.Point(182, 42);
		this.remnantLabelsCheck.Name = "_chkOutputRemnantLabels";
		this.remnantLabelsCheck.Size = new global::System.Drawing.Size(194, 17);
		this.remnantLabelsCheck.TabIndex = 0;
		this.remnantLabelsCheck.Text = "Print remnant labels and drop scrap";
		this.remnantLabelsCheck.UseVisualStyleBackColor = true;
		this.nestLabelsCheck.AutoSize = true;
		this.nestLabelsCheck.Location = new global::System.Drawing.Point(182, 19);
		this.nestLabelsCheck.Name = "_chkOutputNestLabels";
		this.nestLabelsCheck.Size = new global::System.Drawing.Size(147, 17);
		this.nestLabelsCheck.TabIndex = 0;
		this.nestLabelsCheck.Text = "Print binomial cut verification";
		this.nestLabelsCheck.UseVisualStyleBackColor = true;
		this.nestReportCheck.AutoSize = true;
		this.nestReportCheck.Location = new global::System.Drawing.Point(7, 42);
		this.nestReportCheck.Name = "_chkOutputNestReports";
		this.nestReportCheck.Size = new global::System.Drawing.Size(147, 17);
		this.nestReportCheck.TabIndex = 0;
		this.nestReportCheck.Text = "Print laser nest labels";
		this.nestReportCheck.UseVisualStyleBackColor = true;
		this.printPreviewCheck.AutoSize = true;
		this.printPreviewCheck.Location = new global::System.Drawing.Point(7, 71);
		this.printPreviewCheck.Name = "_chkOutputPrintPreview";
		this.printPreviewCheck.Size = new global::System.Drawing.Size(186, 17);
		this.printPreviewCheck.TabIndex = 0;
		this.printPreviewCheck.Text = "Make labels active in Print Preview";
		this.printPreviewCheck.UseVisualStyleBackColor = true;
		this.partLabelsCheck.AutoSize = true;
		this.partLabelsCheck.Location = new global::System.Drawing.Point(7, 19);
		this.partLabelsCheck.Name = "_chkOutputPartLabels";
		this.partLabelsCheck.Size = new global::System.Drawing.Size(145, 17);
		this.partLabelsCheck.TabIndex = 0;
		this.partLabelsCheck.Text = "Print binomial part labels";
		this.partLabelsCheck.UseVisualStyleBackColor = true;
		this.partLabelsCheck.CheckedChanged += new EventHandler(this.PartLabelsCheck_CheckedChanged);
		this.previewOutputCheck.AutoSize = true;
		this.previewOutputCheck.Location = new global::System.Drawing.Point(20, 379);
		this.previewOutputCheck.Name = "_chkPreviewOutput";
		this.previewOutputCheck.Size = new global::System.Drawing.Size(127, 17);
		this.previewOutputCheck.TabIndex = 0;
		this.previewOutputCheck.Text = "Preview all output files";
		this.previewOutputCheck.UseVisualStyleBackColor = true;
		this.addRemnantsCheck.AutoSize = true;
		this.addRemnantsCheck.Location = new global::System.Drawing.Point(8, 19);
		this.addRemnantsCheck.Name = "_chkAddRemnantsToLibrary";
		this.addRemnantsCheck.Size = new global::System.Drawing.Size(133, 17);
		this.addRemnantsCheck.TabIndex = 13;
		this.addRemnantsCheck.Text = "Add remnants to library";
		this.addRemnantsCheck.UseVisualStyleBackColor = true;
		this.remnantLibraryGroup.Controls.Add(this.addRemnantsCheck);
		this.remnantLibraryGroup.Location = new global::System.Drawing.Point(408, 268);
		this.remnantLibraryGroup.Name = "_grpRemnantLibrary";
		this.remnantLibraryGroup.Size = new global::System.Drawing.Size(158, 94);
		this.remnantLibraryGroup.TabIndex = 4;
		this.remnantLibraryGroup.TabStop = false;
		this.remnantLibraryGroup.Text = "Remnant Library";
		this.AcceptButton = this.okButton;
		base.AutoScaleDimensions = new global::System.Drawing.SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		this.AutoSize = true;
		this.CancelButton = this.cancelButton;
		base.ClientSize = new global::System.Drawing.Size(1042, 409);
		base.ControlBox = false;
		base.Controls.Add(this.remnantLibraryGroup);
		base.Controls.Add(this.outputGroup);
		base.Controls.Add(this.previewOutputCheck);
		base.Controls.Add(this.cancelButton);
		base.Controls.Add(this.okButton);
		base.Controls.Add(this.outputMethodGroup);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "OutputBinomialForm";
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Lion Nesting: Output Binomial Nesting";
		base.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
		base.Load += delegate(object sender, EventArgs e)
		{
			this.allRadio.Checked = (Settings.Default.ExportMode == 0);
			this.workSheetRadio.Checked = (Settings.Default.ExportMode == 1);
			this.selectedRadio.CheckedChanged -= new EventHandler(this.SelectedRadio_CheckedChanged);
			this.selectedRadio.Checked = (Settings.Default.ExportMode == 2);
			if (this.batchMode)
			{
				this.allRadio.Checked = false;
				this.workSheetRadio.Checked = false;
				this.selectedRadio.Checked = true;
			}
			this.SelectedRadio_CheckedChanged(this.selectedRadio, null);
			this.selectedRadio.CheckedChanged += new EventHandler(this.SelectedRadio_CheckedChanged);
			this.workSheetRadio.Text = "Deck [" + Globals.WorkSheet + "]";
			this.previewOutputCheck.Checked = Settings.Default.ExportPreviewOutput;
			this.nestLabelsCheck.Checked = Settings.Default.ExportPrintNestLabels;
			this.nestReportCheck.Checked = Settings.Default.ExportPrintNestReport;
			this.partLabelsCheck.Checked = Settings.Default.ExportPrintPartLabels;
			this.remnantLabelsCheck.Checked = Settings.Default.ExportPrintRemnantLabels;
			this.printPreviewCheck.Checked = Settings.Default.ExportPrintPreview;
			foreach (string current in this.dataBase.LayerSet.Keys)
			{
				this.layersList.Items.Add(current);
			}
			this.specificLayersCheck.CheckedChanged -= new EventHandler(this.SpecificLayersCheck_CheckedChanged);
			this.specificLayersCheck.Checked = Ordering.OutputSpecificLayers;
			this.specificLayersCheck.CheckedChanged += new EventHandler(this.SpecificLayersCheck_CheckedChanged);
			this.UpdateLayersPanel();
		};
		this.HelpRequested += delegate(object sender, HelpEventArgs e)
		{
			Help.ShowHelp(this, "NI-LionNestingHelp.chm", HelpNavigator.KeywordIndex, "Output Binomial Nesting");
			e.Handled = true;
		};
		this.outputMethodGroup.ResumeLayout(false);
		this.outputMethodGroup.PerformLayout();
		this.layersPanel.ResumeLayout(false);
		this.outputGroup.ResumeLayout(false);
		this.outputGroup.PerformLayout();
		this.remnantLibraryGroup.ResumeLayout(false);
		this.remnantLibraryGroup.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void SelectedRadio_CheckedChanged(object sender, EventArgs e)
	{
		RadioButton radioButton = (RadioButton)sender;
		if (radioButton.Checked)
		{
			// Example: fileName C:\Jobs\nest.dxf with sheets 3..7 gives "Output Location:
			// C:\Jobs\nest3.dxf to nest7.dxf"; the directory gets a trailing backslash added
			// because GetDirectoryName returns none.
			string text = System.IO.Path.GetDirectoryName(this.fileName);
			if (text[text.Length - 1] != '\\')
			{
				text += "\\";
			}
			string text2 = System.IO.Path.GetFileNameWithoutExtension(this.fileName);
			string extension = System.IO.Path.GetExtension(this.fileName);
			this.outputMethodGroup.Text = string.Concat(new object[]
			{
				"Output Location: ",
				text,
				text2,
				this.workSheets[0],
				extension,
				" to ",
				text2,
				this.workSheets[this.workSheets.Count - 1],
				extension
			});
			return;
		}
		this.outputMethodGroup.Text = "Output Location: " + this.fileName;
	}

	private void PartLabelsCheck_CheckedChanged(object sender, EventArgs e)
	{
	}

	public ExportModeEnum GetExportMode()
	{
		// Falls back to UseWorkSheet when no radio button is checked.
		ExportModeEnum result = ExportModeEnum.UseWorkSheet;
		if (this.allRadio.Checked)
		{
			result = ExportModeEnum.ExportAll;
		}
		else if (this.workSheetRadio.Checked)
		{
			result = ExportModeEnum.UseWorkSheet;
		}
		else if (this.selectedRadio.Checked)
		{
			result = ExportModeEnum.ExportSelection;
		}
		return result;
	}

	private void UpdateLayersPanel()
	{
		this.layersPanel.Enabled = this.specificLayersCheck.Checked;
	}

	private void SpecificLayersCheck_CheckedChanged(object sender, EventArgs e)
	{
		this.UpdateLayersPanel();
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		this.accepted = true;
		base.Close();
	}

	private void Form_FormClosing(object sender, FormClosingEventArgs e)
	{
		// Either the OK click flag or an OK DialogResult counts as acceptance; any other close
		// skips validation and saving.
		if (this.accepted || DialogResult == DialogResult.OK)
		{
			if (this.selectedRadio.Checked && this.dataBase.Selection.Count == 0)
			{
				MessageBoxEx.Show("No parts are selected for export.", "Lion Nesting: Output Binomial Nesting");
				// Cancelling the close keeps the dialog open so the user can change mode.
				e.Cancel = true;
				return;
			}
			if (!this.batchMode)
			{
				// In batch mode the forced Selected choice is not saved, so the user's own mode
				// survives; 1 is the fallback when nothing is checked.
				Settings.Default.ExportMode = (this.allRadio.Checked ? 0 : (this.workSheetRadio.Checked ? 1 : (this.selectedRadio.Checked ? 2 : 1)));
			}
			Settings.Default.ExportPreviewOutput = this.previewOutputCheck.Checked;
			Settings.Default.ExportPrintNestLabels = this.nestLabelsCheck.Checked;
			Settings.Default.ExportPrintNestReport = this.nestReportCheck.Checked;
			Settings.Default.ExportPrintPartLabels = this.partLabelsCheck.Checked;
			Settings.Default.ExportPrintRemnantLabels = this.remnantLabelsCheck.Checked;
			Settings.Default.ExportPrintPreview = this.printPreviewCheck.Checked;
			Settings.Default.AddRemnantsToLibrary = this.addRemnantsCheck.Checked;
			Settings.Default.Save();
			// The cut-order control persists its own settings separately from Settings.Default.
			this.overrideCutOrder.SaveSettings();
			Ordering.OutputSpecificLayers = this.specificLayersCheck.Checked;
			// The layer list is replaced on every accepted close and stays empty unless specific
			// layers are enabled.
			global::System.Collections.Generic.List<string> list = new global::System.Collections.Generic.List<string>();
			if (this.specificLayersCheck.Checked)
			{
				foreach (object current in this.layersList.CheckedItems)
				{
					if (this.layersList.GetItemChecked(this.layersList.Items.IndexOf(current)))
					{
						list.Add(this.layersList.GetItemText(current));
					}
				}
			}
			Ordering.OutputLayerList = list;
		}
	}
}
