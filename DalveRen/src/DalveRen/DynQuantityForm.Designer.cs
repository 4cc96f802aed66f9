namespace DalveRen
{
    partial class DynQuantityForm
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
            this.quantityGroupBox = new System.Windows.Forms.GroupBox();
            this.ignoreLayersCheckBox = new System.Windows.Forms.CheckBox();
            this.layersButton = new System.Windows.Forms.Button();
            this.enableATPCheckBox = new System.Windows.Forms.CheckBox();
            this.quantityTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.repositionOnImportCheckBox = new System.Windows.Forms.CheckBox();
            this.filenameLabel = new System.Windows.Forms.Label();
            this.quantityLabel = new System.Windows.Forms.Label();
            this.nestingTemplateComboBox = new System.Windows.Forms.ComboBox();
            this.nestCheckBox = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.outputNCFileCheckBox = new System.Windows.Forms.CheckBox();
            this.atpGroupBox = new System.Windows.Forms.GroupBox();
            this.atpTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.toolpathCheckBox = new System.Windows.Forms.CheckBox();
            this.groupCheckBox = new System.Windows.Forms.CheckBox();
            this.moveStartPointsModeComboBox = new System.Windows.Forms.ComboBox();
            this.moveStartpointsCheckBox = new System.Windows.Forms.CheckBox();
            this.cutOrderCheckBox = new System.Windows.Forms.CheckBox();
            this.cutOrderComboBox = new System.Windows.Forms.ComboBox();
            this.quantityGroupBox.SuspendLayout();
            this.atpGroupBox.SuspendLayout();
            this.atpTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // quantityGroupBox
            // 
            this.quantityGroupBox.Controls.Add(this.ignoreLayersCheckBox);
            this.quantityGroupBox.Controls.Add(this.layersButton);
            this.quantityGroupBox.Controls.Add(this.enableATPCheckBox);
            this.quantityGroupBox.Controls.Add(this.quantityTableLayoutPanel);
            this.quantityGroupBox.Controls.Add(this.repositionOnImportCheckBox);
            this.quantityGroupBox.Controls.Add(this.filenameLabel);
            this.quantityGroupBox.Controls.Add(this.quantityLabel);
            this.quantityGroupBox.Location = new System.Drawing.Point(13, 13);
            this.quantityGroupBox.Name = "quantityGroupBox";
            this.quantityGroupBox.Size = new System.Drawing.Size(547, 266);
            this.quantityGroupBox.TabIndex = 0;
            this.quantityGroupBox.TabStop = false;
            this.quantityGroupBox.Text = "Specify Quantities";
            // 
            // ignoreLayersCheckBox
            // 
            this.ignoreLayersCheckBox.AutoSize = true;
            this.ignoreLayersCheckBox.Location = new System.Drawing.Point(348, 237);
            this.ignoreLayersCheckBox.Name = "ignoreLayersCheckBox";
            this.ignoreLayersCheckBox.Size = new System.Drawing.Size(86, 17);
            this.ignoreLayersCheckBox.TabIndex = 5;
            this.ignoreLayersCheckBox.Text = "Ignore layers";
            this.ignoreLayersCheckBox.UseVisualStyleBackColor = true;
            this.ignoreLayersCheckBox.CheckedChanged += new System.EventHandler(this.ignoreLayersCheckBox_CheckedChanged);
            // 
            // layersButton
            // 
            this.layersButton.Location = new System.Drawing.Point(433, 233);
            this.layersButton.Name = "layersButton";
            this.layersButton.Size = new System.Drawing.Size(108, 23);
            this.layersButton.TabIndex = 6;
            this.layersButton.Text = "Layers...";
            this.layersButton.UseVisualStyleBackColor = true;
            this.layersButton.Click += new System.EventHandler(this.layerManagerButton_Click);
            // 
            // enableATPCheckBox
            // 
            this.enableATPCheckBox.AutoSize = true;
            this.enableATPCheckBox.Checked = true;
            this.enableATPCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableATPCheckBox.Location = new System.Drawing.Point(10, 237);
            this.enableATPCheckBox.Name = "enableATPCheckBox";
            this.enableATPCheckBox.Size = new System.Drawing.Size(83, 17);
            this.enableATPCheckBox.TabIndex = 3;
            this.enableATPCheckBox.Text = "Enable ATP";
            this.enableATPCheckBox.UseVisualStyleBackColor = true;
            this.enableATPCheckBox.CheckedChanged += new System.EventHandler(this.enableATPCheckBox_CheckedChanged);
            // 
            // quantityTableLayoutPanel
            // 
            this.quantityTableLayoutPanel.AutoScroll = true;
            this.quantityTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.quantityTableLayoutPanel.ColumnCount = 2;
            this.quantityTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.78947F));
            this.quantityTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 88.21053F));
            this.quantityTableLayoutPanel.Location = new System.Drawing.Point(10, 38);
            this.quantityTableLayoutPanel.Name = "quantityTableLayoutPanel";
            this.quantityTableLayoutPanel.RowCount = 1;
            this.quantityTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.quantityTableLayoutPanel.Size = new System.Drawing.Size(531, 183);
            this.quantityTableLayoutPanel.TabIndex = 2;
            // 
            // repositionOnImportCheckBox
            // 
            this.repositionOnImportCheckBox.AutoSize = true;
            this.repositionOnImportCheckBox.Location = new System.Drawing.Point(125, 237);
            this.repositionOnImportCheckBox.Name = "repositionOnImportCheckBox";
            this.repositionOnImportCheckBox.Size = new System.Drawing.Size(76, 17);
            this.repositionOnImportCheckBox.TabIndex = 4;
            this.repositionOnImportCheckBox.Text = "Reposition";
            this.repositionOnImportCheckBox.UseVisualStyleBackColor = true;
            this.repositionOnImportCheckBox.CheckedChanged += new System.EventHandler(this.repositionOnImportCheckBox_CheckedChanged);
            // 
            // filenameLabel
            // 
            this.filenameLabel.AutoSize = true;
            this.filenameLabel.Location = new System.Drawing.Point(66, 22);
            this.filenameLabel.Name = "filenameLabel";
            this.filenameLabel.Size = new System.Drawing.Size(52, 13);
            this.filenameLabel.TabIndex = 1;
            this.filenameLabel.Text = "File name";
            // 
            // quantityLabel
            // 
            this.quantityLabel.AutoSize = true;
            this.quantityLabel.Location = new System.Drawing.Point(7, 20);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(26, 13);
            this.quantityLabel.TabIndex = 0;
            this.quantityLabel.Text = "Qty.";
            // 
            // nestingTemplateComboBox
            // 
            this.nestingTemplateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nestingTemplateComboBox.FormattingEnabled = true;
            this.nestingTemplateComboBox.Location = new System.Drawing.Point(115, 49);
            this.nestingTemplateComboBox.Name = "nestingTemplateComboBox";
            this.nestingTemplateComboBox.Size = new System.Drawing.Size(258, 21);
            this.nestingTemplateComboBox.TabIndex = 3;
            // 
            // nestCheckBox
            // 
            this.nestCheckBox.AutoSize = true;
            this.nestCheckBox.Location = new System.Drawing.Point(3, 49);
            this.nestCheckBox.Name = "nestCheckBox";
            this.nestCheckBox.Size = new System.Drawing.Size(48, 17);
            this.nestCheckBox.TabIndex = 2;
            this.nestCheckBox.Text = "Nest";
            this.nestCheckBox.UseVisualStyleBackColor = true;
            this.nestCheckBox.CheckedChanged += new System.EventHandler(this.nestCheckBox_CheckedChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(404, 475);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(485, 475);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // outputNCFileCheckBox
            // 
            this.outputNCFileCheckBox.AutoSize = true;
            this.outputNCFileCheckBox.Location = new System.Drawing.Point(3, 130);
            this.outputNCFileCheckBox.Name = "outputNCFileCheckBox";
            this.outputNCFileCheckBox.Size = new System.Drawing.Size(92, 17);
            this.outputNCFileCheckBox.TabIndex = 8;
            this.outputNCFileCheckBox.Text = "Output NC file";
            this.outputNCFileCheckBox.UseVisualStyleBackColor = true;
            this.outputNCFileCheckBox.CheckedChanged += new System.EventHandler(this.outputNCFileCheckBox_CheckedChanged);
            // 
            // atpGroupBox
            // 
            this.atpGroupBox.Controls.Add(this.atpTableLayoutPanel);
            this.atpGroupBox.Location = new System.Drawing.Point(13, 285);
            this.atpGroupBox.Name = "atpGroupBox";
            this.atpGroupBox.Size = new System.Drawing.Size(547, 183);
            this.atpGroupBox.TabIndex = 1;
            this.atpGroupBox.TabStop = false;
            this.atpGroupBox.Text = "Automatic Toolpathing";
            // 
            // atpTableLayoutPanel
            // 
            this.atpTableLayoutPanel.ColumnCount = 2;
            this.atpTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.atpTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.atpTableLayoutPanel.Controls.Add(this.toolpathCheckBox, 0, 3);
            this.atpTableLayoutPanel.Controls.Add(this.groupCheckBox, 0, 4);
            this.atpTableLayoutPanel.Controls.Add(this.nestCheckBox, 0, 5);
            this.atpTableLayoutPanel.Controls.Add(this.outputNCFileCheckBox, 0, 8);
            this.atpTableLayoutPanel.Controls.Add(this.moveStartPointsModeComboBox, 1, 6);
            this.atpTableLayoutPanel.Controls.Add(this.moveStartpointsCheckBox, 0, 6);
            this.atpTableLayoutPanel.Controls.Add(this.nestingTemplateComboBox, 1, 5);
            this.atpTableLayoutPanel.Controls.Add(this.cutOrderCheckBox, 0, 7);
            this.atpTableLayoutPanel.Controls.Add(this.cutOrderComboBox, 1, 7);
            this.atpTableLayoutPanel.Location = new System.Drawing.Point(10, 20);
            this.atpTableLayoutPanel.Name = "atpTableLayoutPanel";
            this.atpTableLayoutPanel.RowCount = 9;
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.atpTableLayoutPanel.Size = new System.Drawing.Size(531, 153);
            this.atpTableLayoutPanel.TabIndex = 0;
            // 
            // toolpathCheckBox
            // 
            this.toolpathCheckBox.AutoSize = true;
            this.toolpathCheckBox.Location = new System.Drawing.Point(3, 3);
            this.toolpathCheckBox.Name = "toolpathCheckBox";
            this.toolpathCheckBox.Size = new System.Drawing.Size(68, 17);
            this.toolpathCheckBox.TabIndex = 0;
            this.toolpathCheckBox.Text = "Toolpath";
            this.toolpathCheckBox.UseVisualStyleBackColor = true;
            this.toolpathCheckBox.CheckedChanged += new System.EventHandler(this.toolpathCheckBox_CheckedChanged);
            // 
            // groupCheckBox
            // 
            this.groupCheckBox.AutoSize = true;
            this.groupCheckBox.Location = new System.Drawing.Point(3, 26);
            this.groupCheckBox.Name = "groupCheckBox";
            this.groupCheckBox.Size = new System.Drawing.Size(55, 17);
            this.groupCheckBox.TabIndex = 1;
            this.groupCheckBox.Text = "Group";
            this.groupCheckBox.UseVisualStyleBackColor = true;
            this.groupCheckBox.CheckedChanged += new System.EventHandler(this.groupCheckBox_CheckedChanged);
            // 
            // moveStartPointsModeComboBox
            // 
            this.moveStartPointsModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.moveStartPointsModeComboBox.FormattingEnabled = true;
            this.moveStartPointsModeComboBox.Items.AddRange(new object[] {
            "N",
            "E",
            "S",
            "W",
            "NE",
            "SE",
            "SW",
            "NW"});
            this.moveStartPointsModeComboBox.Location = new System.Drawing.Point(115, 76);
            this.moveStartPointsModeComboBox.Name = "moveStartPointsModeComboBox";
            this.moveStartPointsModeComboBox.Size = new System.Drawing.Size(258, 21);
            this.moveStartPointsModeComboBox.TabIndex = 5;
            // 
            // moveStartpointsCheckBox
            // 
            this.moveStartpointsCheckBox.AutoSize = true;
            this.moveStartpointsCheckBox.Location = new System.Drawing.Point(3, 76);
            this.moveStartpointsCheckBox.Name = "moveStartpointsCheckBox";
            this.moveStartpointsCheckBox.Size = new System.Drawing.Size(106, 17);
            this.moveStartpointsCheckBox.TabIndex = 4;
            this.moveStartpointsCheckBox.Text = "Move Startpoints";
            this.moveStartpointsCheckBox.UseVisualStyleBackColor = true;
            this.moveStartpointsCheckBox.CheckedChanged += new System.EventHandler(this.moveStartpointsCheckBox_CheckedChanged);
            // 
            // cutOrderCheckBox
            // 
            this.cutOrderCheckBox.AutoSize = true;
            this.cutOrderCheckBox.Location = new System.Drawing.Point(3, 103);
            this.cutOrderCheckBox.Name = "cutOrderCheckBox";
            this.cutOrderCheckBox.Size = new System.Drawing.Size(71, 17);
            this.cutOrderCheckBox.TabIndex = 6;
            this.cutOrderCheckBox.Text = "Cut Order";
            this.cutOrderCheckBox.UseVisualStyleBackColor = true;
            this.cutOrderCheckBox.CheckedChanged += new System.EventHandler(this.cutOrderCheckBox_CheckedChanged);
            // 
            // cutOrderComboBox
            // 
            this.cutOrderComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cutOrderComboBox.FormattingEnabled = true;
            this.cutOrderComboBox.Items.AddRange(new object[] {
            "Rows",
            "Columns"});
            this.cutOrderComboBox.Location = new System.Drawing.Point(115, 103);
            this.cutOrderComboBox.Name = "cutOrderComboBox";
            this.cutOrderComboBox.Size = new System.Drawing.Size(258, 21);
            this.cutOrderComboBox.TabIndex = 7;
            // 
            // DynQuantityForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(572, 508);
            this.ControlBox = false;
            this.Controls.Add(this.atpGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.quantityGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DynQuantityForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import";
            this.Load += new System.EventHandler(this.DynQuantityForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynQuantityForm_FormClosing);
            this.quantityGroupBox.ResumeLayout(false);
            this.quantityGroupBox.PerformLayout();
            this.atpGroupBox.ResumeLayout(false);
            this.atpTableLayoutPanel.ResumeLayout(false);
            this.atpTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox quantityGroupBox;
        private System.Windows.Forms.Label filenameLabel;
        private System.Windows.Forms.Label quantityLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        public System.Windows.Forms.CheckBox repositionOnImportCheckBox;
        private System.Windows.Forms.TableLayoutPanel quantityTableLayoutPanel;
        private System.Windows.Forms.Button layersButton;
        public System.Windows.Forms.CheckBox nestCheckBox;
        private System.Windows.Forms.GroupBox atpGroupBox;
        private System.Windows.Forms.TableLayoutPanel atpTableLayoutPanel;
        public System.Windows.Forms.CheckBox enableATPCheckBox;
        public System.Windows.Forms.CheckBox ignoreLayersCheckBox;
        public System.Windows.Forms.CheckBox groupCheckBox;
        public System.Windows.Forms.CheckBox toolpathCheckBox;
        public System.Windows.Forms.ComboBox nestingTemplateComboBox;
        public System.Windows.Forms.CheckBox cutOrderCheckBox;
        public System.Windows.Forms.ComboBox cutOrderComboBox;
        public System.Windows.Forms.CheckBox moveStartpointsCheckBox;
        public System.Windows.Forms.ComboBox moveStartPointsModeComboBox;
        public System.Windows.Forms.CheckBox outputNCFileCheckBox;
    }
}
