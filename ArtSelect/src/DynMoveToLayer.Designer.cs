namespace ArtSelect
{
    partial class DynMoveToLayer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.layerComboBox = new System.Windows.Forms.ComboBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.usedLayersGroupBox = new System.Windows.Forms.GroupBox();
            this.usedLayersTextBox = new System.Windows.Forms.TextBox();
            this.moveToErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.usedLayersGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moveToErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.layerComboBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 106);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(279, 64);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Move entities to layer";
            // 
            // layerComboBox
            // 
            this.layerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.layerComboBox.FormattingEnabled = true;
            this.layerComboBox.Location = new System.Drawing.Point(27, 19);
            this.layerComboBox.Name = "layerComboBox";
            this.layerComboBox.Size = new System.Drawing.Size(225, 21);
            this.layerComboBox.Sorted = true;
            this.layerComboBox.TabIndex = 0;
            this.layerComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.layerComboBox_Validating);
            this.layerComboBox.SelectedValueChanged += new System.EventHandler(this.layerComboBox_SelectedValueChanged);
            this.layerComboBox.Validated += new System.EventHandler(this.layerComboBox_Validated);
            this.layerComboBox.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.layerComboBox_Format);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(73, 176);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(154, 176);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // usedLayersGroupBox
            // 
            this.usedLayersGroupBox.Controls.Add(this.usedLayersTextBox);
            this.usedLayersGroupBox.Location = new System.Drawing.Point(13, 13);
            this.usedLayersGroupBox.Name = "usedLayersGroupBox";
            this.usedLayersGroupBox.Size = new System.Drawing.Size(278, 87);
            this.usedLayersGroupBox.TabIndex = 0;
            this.usedLayersGroupBox.TabStop = false;
            this.usedLayersGroupBox.Text = "Selected entities use these layers";
            // 
            // usedLayersTextBox
            // 
            this.usedLayersTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.usedLayersTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.usedLayersTextBox.Location = new System.Drawing.Point(26, 20);
            this.usedLayersTextBox.Multiline = true;
            this.usedLayersTextBox.Name = "usedLayersTextBox";
            this.usedLayersTextBox.ReadOnly = true;
            this.usedLayersTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.usedLayersTextBox.Size = new System.Drawing.Size(226, 61);
            this.usedLayersTextBox.TabIndex = 0;
            this.usedLayersTextBox.TabStop = false;
            // 
            // moveToErrorProvider
            // 
            this.moveToErrorProvider.ContainerControl = this;
            // 
            // DynMoveToLayer
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(303, 208);
            this.ControlBox = false;
            this.Controls.Add(this.usedLayersGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynMoveToLayer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move to Layer";
            this.Load += new System.EventHandler(this.DynMoveToLayer_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynMoveToLayer_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.usedLayersGroupBox.ResumeLayout(false);
            this.usedLayersGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.moveToErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox layerComboBox;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.GroupBox usedLayersGroupBox;
        private System.Windows.Forms.TextBox usedLayersTextBox;
        private System.Windows.Forms.ErrorProvider moveToErrorProvider;
    }
}
