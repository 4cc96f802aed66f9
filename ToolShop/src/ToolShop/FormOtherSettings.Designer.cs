namespace ToolShop
{
	partial class FormOtherSettings
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Label label3;
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.generalSettingsTabPage = new System.Windows.Forms.TabPage();
            this.detailedDialogsCheckBox = new System.Windows.Forms.CheckBox();
            this.cleanupToleranceTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.travellingSpeedTextBox = new System.Windows.Forms.TextBox();
            this.travellingHeightTextBox = new System.Windows.Forms.TextBox();
            this.importSettingsTabPage = new System.Windows.Forms.TabPage();
            this.unitsGroupBox = new System.Windows.Forms.GroupBox();
            this.unitsComboBox = new System.Windows.Forms.ComboBox();
            this.repositionCheckBox = new System.Windows.Forms.CheckBox();
            this.ignoreLayersCheckBox = new System.Windows.Forms.CheckBox();
            this.force2DcheckBox = new System.Windows.Forms.CheckBox();
            this.arcCleanupToleranceTextBox = new System.Windows.Forms.TextBox();
            this.hierarchyCheckBox = new System.Windows.Forms.CheckBox();
            this.cleanupCheckBox = new System.Windows.Forms.CheckBox();
            this.exportSettingsTabPage = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.overrideCutOrder = new ArtControlLibrary.OverrideCutOrder();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.specificLayersCheckBox = new System.Windows.Forms.CheckBox();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.generalSettingsTabPage.SuspendLayout();
            this.importSettingsTabPage.SuspendLayout();
            this.unitsGroupBox.SuspendLayout();
            this.exportSettingsTabPage.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(19, 73);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(116, 13);
            label1.TabIndex = 2;
            label1.Text = "Arc Cleanup Tolerance";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(19, 45);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(87, 13);
            label2.TabIndex = 2;
            label2.Text = "Travelling Height";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(19, 71);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(87, 13);
            label3.TabIndex = 4;
            label3.Text = "Travelling Speed";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.generalSettingsTabPage);
            this.tabControl1.Controls.Add(this.importSettingsTabPage);
            this.tabControl1.Controls.Add(this.exportSettingsTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(556, 290);
            this.tabControl1.TabIndex = 0;
            // 
            // generalSettingsTabPage
            // 
            this.generalSettingsTabPage.Controls.Add(this.detailedDialogsCheckBox);
            this.generalSettingsTabPage.Controls.Add(this.cleanupToleranceTextBox);
            this.generalSettingsTabPage.Controls.Add(this.label8);
            this.generalSettingsTabPage.Controls.Add(label3);
            this.generalSettingsTabPage.Controls.Add(label2);
            this.generalSettingsTabPage.Controls.Add(this.travellingSpeedTextBox);
            this.generalSettingsTabPage.Controls.Add(this.travellingHeightTextBox);
            this.generalSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.generalSettingsTabPage.Name = "generalSettingsTabPage";
            this.generalSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.generalSettingsTabPage.Size = new System.Drawing.Size(548, 264);
            this.generalSettingsTabPage.TabIndex = 0;
            this.generalSettingsTabPage.Text = "General Settings";
            this.generalSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // detailedDialogsCheckBox
            // 
            this.detailedDialogsCheckBox.AutoSize = true;
            this.detailedDialogsCheckBox.Location = new System.Drawing.Point(22, 95);
            this.detailedDialogsCheckBox.Name = "detailedDialogsCheckBox";
            this.detailedDialogsCheckBox.Size = new System.Drawing.Size(247, 17);
            this.detailedDialogsCheckBox.TabIndex = 6;
            this.detailedDialogsCheckBox.Text = "Show detailed dialogs on tool settings changes";
            this.detailedDialogsCheckBox.UseVisualStyleBackColor = true;
            // 
            // cleanupToleranceTextBox
            // 
            this.cleanupToleranceTextBox.Location = new System.Drawing.Point(167, 19);
            this.cleanupToleranceTextBox.Name = "cleanupToleranceTextBox";
            this.cleanupToleranceTextBox.Size = new System.Drawing.Size(102, 20);
            this.cleanupToleranceTextBox.TabIndex = 1;
            this.cleanupToleranceTextBox.Validated += new System.EventHandler(this.allObjects_Validated);
            this.cleanupToleranceTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nonNegativeTextBox_Validating);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 19);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(141, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Cleanup Function Tolerance";
            // 
            // travellingSpeedTextBox
            // 
            this.travellingSpeedTextBox.Location = new System.Drawing.Point(167, 71);
            this.travellingSpeedTextBox.Name = "travellingSpeedTextBox";
            this.travellingSpeedTextBox.Size = new System.Drawing.Size(102, 20);
            this.travellingSpeedTextBox.TabIndex = 5;
            this.travellingSpeedTextBox.Validated += new System.EventHandler(this.allObjects_Validated);
            this.travellingSpeedTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nonNegativeTextBox_Validating);
            // 
            // travellingHeightTextBox
            // 
            this.travellingHeightTextBox.Location = new System.Drawing.Point(167, 45);
            this.travellingHeightTextBox.Name = "travellingHeightTextBox";
            this.travellingHeightTextBox.Size = new System.Drawing.Size(102, 20);
            this.travellingHeightTextBox.TabIndex = 3;
            this.travellingHeightTextBox.Validated += new System.EventHandler(this.allObjects_Validated);
            this.travellingHeightTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nonNegativeTextBox_Validating);
            // 
            // importSettingsTabPage
            // 
            this.importSettingsTabPage.Controls.Add(this.unitsGroupBox);
            this.importSettingsTabPage.Controls.Add(this.repositionCheckBox);
            this.importSettingsTabPage.Controls.Add(this.ignoreLayersCheckBox);
            this.importSettingsTabPage.Controls.Add(this.force2DcheckBox);
            this.importSettingsTabPage.Controls.Add(this.arcCleanupToleranceTextBox);
            this.importSettingsTabPage.Controls.Add(label1);
            this.importSettingsTabPage.Controls.Add(this.hierarchyCheckBox);
            this.importSettingsTabPage.Controls.Add(this.cleanupCheckBox);
            this.importSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.importSettingsTabPage.Name = "importSettingsTabPage";
            this.importSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.importSettingsTabPage.Size = new System.Drawing.Size(552, 264);
            this.importSettingsTabPage.TabIndex = 1;
            this.importSettingsTabPage.Text = "Import Settings";
            this.importSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // unitsGroupBox
            // 
            this.unitsGroupBox.Controls.Add(this.unitsComboBox);
            this.unitsGroupBox.Location = new System.Drawing.Point(22, 171);
            this.unitsGroupBox.Name = "unitsGroupBox";
            this.unitsGroupBox.Size = new System.Drawing.Size(200, 59);
            this.unitsGroupBox.TabIndex = 7;
            this.unitsGroupBox.TabStop = false;
            this.unitsGroupBox.Text = "DXF file units";
            // 
            // unitsComboBox
            // 
            this.unitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.unitsComboBox.FormattingEnabled = true;
            this.unitsComboBox.Location = new System.Drawing.Point(7, 20);
            this.unitsComboBox.Name = "unitsComboBox";
            this.unitsComboBox.Size = new System.Drawing.Size(178, 21);
            this.unitsComboBox.TabIndex = 0;
            // 
            // repositionCheckBox
            // 
            this.repositionCheckBox.AutoSize = true;
            this.repositionCheckBox.Location = new System.Drawing.Point(22, 124);
            this.repositionCheckBox.Name = "repositionCheckBox";
            this.repositionCheckBox.Size = new System.Drawing.Size(121, 17);
            this.repositionCheckBox.TabIndex = 6;
            this.repositionCheckBox.Text = "Reposition DXF files";
            this.repositionCheckBox.UseVisualStyleBackColor = true;
            // 
            // ignoreLayersCheckBox
            // 
            this.ignoreLayersCheckBox.AutoSize = true;
            this.ignoreLayersCheckBox.Location = new System.Drawing.Point(22, 147);
            this.ignoreLayersCheckBox.Name = "ignoreLayersCheckBox";
            this.ignoreLayersCheckBox.Size = new System.Drawing.Size(86, 17);
            this.ignoreLayersCheckBox.TabIndex = 5;
            this.ignoreLayersCheckBox.Text = "Ignore layers";
            this.ignoreLayersCheckBox.UseVisualStyleBackColor = true;
            // 
            // force2DcheckBox
            // 
            this.force2DcheckBox.AutoSize = true;
            this.force2DcheckBox.Location = new System.Drawing.Point(22, 101);
            this.force2DcheckBox.Name = "force2DcheckBox";
            this.force2DcheckBox.Size = new System.Drawing.Size(153, 17);
            this.force2DcheckBox.TabIndex = 4;
            this.force2DcheckBox.Text = "Import DXF files as 2D only";
            this.force2DcheckBox.UseVisualStyleBackColor = true;
            // 
            // arcCleanupToleranceTextBox
            // 
            this.arcCleanupToleranceTextBox.Location = new System.Drawing.Point(141, 70);
            this.arcCleanupToleranceTextBox.Name = "arcCleanupToleranceTextBox";
            this.arcCleanupToleranceTextBox.Size = new System.Drawing.Size(66, 20);
            this.arcCleanupToleranceTextBox.TabIndex = 3;
            this.arcCleanupToleranceTextBox.Validated += new System.EventHandler(this.allObjects_Validated);
            this.arcCleanupToleranceTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.nonNegativeTextBox_Validating);
            // 
            // hierarchyCheckBox
            // 
            this.hierarchyCheckBox.AutoSize = true;
            this.hierarchyCheckBox.Location = new System.Drawing.Point(22, 42);
            this.hierarchyCheckBox.Name = "hierarchyCheckBox";
            this.hierarchyCheckBox.Size = new System.Drawing.Size(117, 17);
            this.hierarchyCheckBox.TabIndex = 1;
            this.hierarchyCheckBox.Text = "Hierarchy on import";
            this.hierarchyCheckBox.UseVisualStyleBackColor = true;
            // 
            // cleanupCheckBox
            // 
            this.cleanupCheckBox.AutoSize = true;
            this.cleanupCheckBox.Location = new System.Drawing.Point(22, 19);
            this.cleanupCheckBox.Name = "cleanupCheckBox";
            this.cleanupCheckBox.Size = new System.Drawing.Size(111, 17);
            this.cleanupCheckBox.TabIndex = 0;
            this.cleanupCheckBox.Text = "Cleanup on import";
            this.cleanupCheckBox.UseVisualStyleBackColor = true;
            // 
            // exportSettingsTabPage
            // 
            this.exportSettingsTabPage.Controls.Add(this.groupBox1);
            this.exportSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.exportSettingsTabPage.Name = "exportSettingsTabPage";
            this.exportSettingsTabPage.Size = new System.Drawing.Size(548, 264);
            this.exportSettingsTabPage.TabIndex = 2;
            this.exportSettingsTabPage.Text = "Export Settings";
            this.exportSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.specificLayersCheckBox);
            this.groupBox1.Controls.Add(this.overrideCutOrder);
            this.groupBox1.Location = new System.Drawing.Point(9, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(539, 196);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "NC output";
            // 
            // overrideCutOrder
            // 
            this.overrideCutOrder.Location = new System.Drawing.Point(7, 20);
            this.overrideCutOrder.Name = "overrideCutOrder";
            this.overrideCutOrder.Size = new System.Drawing.Size(530, 144);
            this.overrideCutOrder.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(196, 295);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 22);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(282, 295);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 22);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // specificLayersCheckBox
            // 
            this.specificLayersCheckBox.AutoSize = true;
            this.specificLayersCheckBox.Location = new System.Drawing.Point(7, 171);
            this.specificLayersCheckBox.Name = "specificLayersCheckBox";
            this.specificLayersCheckBox.Size = new System.Drawing.Size(94, 17);
            this.specificLayersCheckBox.TabIndex = 1;
            this.specificLayersCheckBox.Text = "Specific layers";
            this.specificLayersCheckBox.UseVisualStyleBackColor = true;
            // 
            // FormOtherSettings
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(556, 325);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOtherSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.FormOtherSettings_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormOtherSettings_FormClosed);
            this.tabControl1.ResumeLayout(false);
            this.generalSettingsTabPage.ResumeLayout(false);
            this.generalSettingsTabPage.PerformLayout();
            this.importSettingsTabPage.ResumeLayout(false);
            this.importSettingsTabPage.PerformLayout();
            this.unitsGroupBox.ResumeLayout(false);
            this.exportSettingsTabPage.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage generalSettingsTabPage;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox arcCleanupToleranceTextBox;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.TextBox travellingSpeedTextBox;
        private System.Windows.Forms.TextBox travellingHeightTextBox;
		private System.Windows.Forms.TabPage importSettingsTabPage;
		private System.Windows.Forms.CheckBox hierarchyCheckBox;
		private System.Windows.Forms.CheckBox cleanupCheckBox;
		private System.Windows.Forms.TextBox cleanupToleranceTextBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox force2DcheckBox;
		private System.Windows.Forms.CheckBox detailedDialogsCheckBox;
		private System.Windows.Forms.CheckBox repositionCheckBox;
		private System.Windows.Forms.CheckBox ignoreLayersCheckBox;
		private System.Windows.Forms.GroupBox unitsGroupBox;
		private System.Windows.Forms.ComboBox unitsComboBox;
		private System.Windows.Forms.TabPage exportSettingsTabPage;
		private System.Windows.Forms.GroupBox groupBox1;
		private ArtControlLibrary.OverrideCutOrder overrideCutOrder;
		private System.Windows.Forms.CheckBox specificLayersCheckBox;
    }
}
