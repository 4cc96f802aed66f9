using ArtGeometry;
using SettingsData;

sealed partial class MaterialPickerDialog : global::System.Windows.Forms.Form {
	private global::System.ComponentModel.IContainer components = null;
	private global::System.Windows.Forms.Button okButton;
	private global::System.Windows.Forms.Button cancelButton;
	private global::System.Windows.Forms.Label label1;
	private global::System.Windows.Forms.GroupBox matgroupbox;
	private global::System.Windows.Forms.RadioButton useSpecificMaterialRadio;
	private global::System.Windows.Forms.RadioButton useCurrentMaterialRadio;
	private global::System.Windows.Forms.ComboBox matListComboBox;
	private global::System.Windows.Forms.Label label2;
	private global::System.Windows.Forms.Label label3;
	private global::System.Windows.Forms.GroupBox shapeGroupBox;
	private global::System.Windows.Forms.Panel shapeViewPanel;

	private void InitializeComponent() {
		this.okButton = new global::System.Windows.Forms.Button();
		this.cancelButton = new global::System.Windows.Forms.Button();
		this.label1 = new global::System.Windows.Forms.Label();
		this.matgroupbox = new global::System.Windows.Forms.GroupBox();
		this.shapeGroupBox = new global::System.Windows.Forms.GroupBox();
		this.shapeViewPanel = new global::System.Windows.Forms.Panel();
		this.label3 = new global::System.Windows.Forms.Label();
		this.label2 = new global::System.Windows.Forms.Label();
		this.matListComboBox = new global::System.Windows.Forms.ComboBox();
		this.useSpecificMaterialRadio = new global::System.Windows.Forms.RadioButton();
		this.useCurrentMaterialRadio = new global::System.Windows.Forms.RadioButton();
		this.matgroupbox.SuspendLayout();
		this.shapeGroupBox.SuspendLayout();
		this.SuspendLayout();
		//
		// okButton
		//
		this.okButton.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
		this.okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
		this.okButton.Location = new global::System.Drawing.Point(244, 172);
		this.okButton.Name = "okButton";
		this.okButton.Size = new global::System.Drawing.Size(75, 23);
		this.okButton.TabIndex = 0;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new global::System.EventHandler(this.OkButtonClick);
		//
		// cancelButton
		//
		this.cancelButton.Anchor = global::System.Windows.Forms.AnchorStyles.Top;
		this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new global::System.Drawing.Point(325, 172);
		this.cancelButton.Name = StringResources.GetString(1984261537);
		this.cancelButton.Size = new global::System.Drawing.Size(75, 23);
		this.cancelButton.TabIndex = 1;
		this.cancelButton.Text = StringResources.GetString(1984261534);
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new global::System.EventHandler(this.CancelButtonClick);
		//
		// label1
		//
		this.label1.AutoSize = true;
		this.label1.Location = new global::System.Drawing.Point(6, 16);
		this.label1.Name = StringResources.GetString(1984261504);
		this.label1.Size = new global::System.Drawing.Size(268, 13);
		this.label1.TabIndex = 2;
		this.label1.Text = StringResources.GetString(1984243125);
		//
		// matgroupbox
		//
		this.matgroupbox.Controls.Add(this.shapeGroupBox);
		this.matgroupbox.Controls.Add(this.label3);
		this.matgroupbox.Controls.Add(this.label2);
		this.matgroupbox.Controls.Add(this.matListComboBox);
		this.matgroupbox.Controls.Add(this.useSpecificMaterialRadio);
		this.matgroupbox.Controls.Add(this.useCurrentMaterialRadio);
		this.matgroupbox.Controls.Add(this.label1);
		this.matgroupbox.Location = new global::System.Drawing.Point(12, 12);
		this.matgroupbox.Name = StringResources.GetString(1984261699);
		this.matgroupbox.Size = new global::System.Drawing.Size(620, 154);
		this.matgroupbox.TabIndex = 3;
		this.matgroupbox.TabStop = false;
		//
		// shapeGroupBox
		//
		this.shapeGroupBox.Controls.Add(this.shapeViewPanel);
		this.shapeGroupBox.Location = new global::System.Drawing.Point(450, 42);
		this.shapeGroupBox.Name = StringResources.GetString(1984243317);
		this.shapeGroupBox.Size = new global::System.Drawing.Size(164, 112);
		this.shapeGroupBox.TabIndex = 4;
		this.shapeGroupBox.TabStop = false;
		this.shapeGroupBox.Text = StringResources.GetString(1984243306);
		//
		// shapeViewPanel
		//
		this.shapeViewPanel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
		this.shapeViewPanel.BackColor = global::System.Drawing.Color.White;
		this.shapeViewPanel.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
		this.shapeViewPanel.Location = new global::System.Drawing.Point(6, 19);
		this.shapeViewPanel.Name = StringResources.GetString(1984243270);
		this.shapeViewPanel.Size = new global::System.Drawing.Size(152, 87);
		this.shapeViewPanel.TabIndex = 0;
		this.shapeViewPanel.Paint += new global::System.Windows.Forms.PaintEventHandler((object sender, global::System.Windows.Forms.PaintEventArgs e) => {
			global::System.Drawing.Pen linePen = new global::System.Drawing.Pen(global::System.Drawing.Color.Black, 0.8f);
			foreach (DLine2D line in this.shape) {
				global::System.Drawing.Point p1 = new global::System.Drawing.Point(this.unitView.GetPhysicalX(line.P1.X), this.unitView.GetPhysicalY(line.P1.Y));
				global::System.Drawing.Point p2 = new global::System.Drawing.Point(this.unitView.GetPhysicalX(line.P2.X), this.unitView.GetPhysicalY(line.P2.Y));
				this.graphics.DrawLine(linePen, p1, p2);
			}
		});
		//
		// label3
		//
		this.label3.BorderStyle = global::System.Windows.Forms.BorderStyle.Fixed3D;
		this.label3.Location = new global::System.Drawing.Point(277, 16);
		this.label3.Name = StringResources.GetString(1984261683);
		this.label3.Size = new global::System.Drawing.Size(337, 23);
		this.label3.TabIndex = 7;
		//
		// label2
		//
		this.label2.AutoSize = true;
		this.label2.Location = new global::System.Drawing.Point(6, 82);
		this.label2.Name = StringResources.GetString(1984261664);
		this.label2.Size = new global::System.Drawing.Size(35, 13);
		this.label2.TabIndex = 6;
		this.label2.Text = StringResources.GetString(1984261650);
		//
		// matListComboBox
		//
		this.matListComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.matListComboBox.FormattingEnabled = true;
		this.matListComboBox.Location = new global::System.Drawing.Point(161, 103);
		this.matListComboBox.Name = StringResources.GetString(1984243262);
		this.matListComboBox.Size = new global::System.Drawing.Size(283, 21);
		this.matListComboBox.TabIndex = 5;
		this.matListComboBox.SelectedIndexChanged += new global::System.EventHandler(this.MatListComboBoxSelectedIndexChanged);
		//
		// useSpecificMaterialRadio
		//
		this.useSpecificMaterialRadio.AutoSize = true;
		this.useSpecificMaterialRadio.Location = new global::System.Drawing.Point(6, 107);
		this.useSpecificMaterialRadio.Name = StringResources.GetString(1984243230);
		this.useSpecificMaterialRadio.Size = new global::System.Drawing.Size(152, 17);
		this.useSpecificMaterialRadio.TabIndex = 4;
		this.useSpecificMaterialRadio.TabStop = true;
		this.useSpecificMaterialRadio.Text = StringResources.GetString(1984243452);
		this.useSpecificMaterialRadio.UseVisualStyleBackColor = true;
		//
		// useCurrentMaterialRadio
		//
		this.useCurrentMaterialRadio.AutoSize = true;
		this.useCurrentMaterialRadio.Checked = true;
		this.useCurrentMaterialRadio.Location = new global::System.Drawing.Point(6, 53);
		this.useCurrentMaterialRadio.Name = StringResources.GetString(1984243418);
		this.useCurrentMaterialRadio.Size = new global::System.Drawing.Size(128, 17);
		this.useCurrentMaterialRadio.TabIndex = 3;
		this.useCurrentMaterialRadio.TabStop = true;
		this.useCurrentMaterialRadio.Text = StringResources.GetString(1984243391);
		this.useCurrentMaterialRadio.UseVisualStyleBackColor = true;
		this.useCurrentMaterialRadio.CheckedChanged += new global::System.EventHandler(this.UseCurrentMaterialRadioCheckedChanged);
		//
		// MaterialPickerDialog
		//
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F,96F);
		this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
		this.AutoSize = true;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new global::System.Drawing.Size(644,200);
		this.ControlBox = false;
		this.Controls.Add(this.matgroupbox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Name = "MaterialPickerDialog";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Select Material";
		this.Load += new global::System.EventHandler((object sender, global::System.EventArgs e) => {
			this.label3.Text = string.Concat(new string[] {
				this.curMatLibrary.MaterialName,
				": ",
				SettingsData.Units.GetNumberString(this.curMatLibrary.MaterialThickness, SettingsData.Globals.NumNoThousands),
				SettingsData.Units.UnitPostfix,
				": ",
				SettingsData.Units.GetNumberString(this.curMatLibrary.MaterialWidth, SettingsData.Globals.NumNoThousands),
				SettingsData.Units.UnitPostfix,
				" X ",
				SettingsData.Units.GetNumberString(this.curMatLibrary.MaterialHeight, SettingsData.Globals.NumNoThousands),
				SettingsData.Units.UnitPostfix
			});
			foreach (ToolShopDataSet.MaterialLibraryRow matLibrary in this.listMats) {
				this.matListComboBox.Items.Add(matLibrary.MaterialName + ": " + SettingsData.Units.GetNumberString(matLibrary.MaterialThickness, SettingsData.Globals.NumNoThousands) + SettingsData.Units.UnitPostfix + ": " + SettingsData.Units.GetNumberString(matLibrary.MaterialWidth, SettingsData.Globals.NumNoThousands) + SettingsData.Units.UnitPostfix + " X " + SettingsData.Units.GetNumberString(matLibrary.MaterialHeight, SettingsData.Globals.NumNoThousands) + SettingsData.Units.UnitPostfix + " ");
			}
			this.matListComboBox.SelectedIndexChanged -= this.MatListComboBoxSelectedIndexChanged;
			this.matListComboBox.SelectedIndex = 0;
			this.matListComboBox.SelectedIndexChanged += this.MatListComboBoxSelectedIndexChanged;
			this.DrawShape(this.curMatLibrary);
		});
		this.matgroupbox.ResumeLayout(false);
		this.matgroupbox.PerformLayout();
		this.shapeGroupBox.ResumeLayout(false);
		this.ResumeLayout(false);
	}
}
