/*
 * Asks for a cleanup tolerance, starting at "0.05". The public text box holds the value, and OK is
 * enabled only while that text parses as a double of zero or more.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ArtTransform
{
    public class DynCleanupDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private Button buttonCancel;
        private Button buttonOK;
        public TextBox cleanupTolBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.cleanupTolBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label
            // 
            label.AutoSize = true;
            label.Location = new System.Drawing.Point(244, 107);
            label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            label.Name = "label";
            label.Size = new System.Drawing.Size(128, 17);
            label.TabIndex = 22;
            label.Text = "Cleanup Tolerance";
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(323, 192);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 28);
            this.buttonCancel.TabIndex = 24;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(176, 193);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 28);
            this.buttonOK.TabIndex = 23;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // cleanupTolBox
            // 
            this.cleanupTolBox.Location = new System.Drawing.Point(248, 144);
            this.cleanupTolBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cleanupTolBox.Name = "cleanupTolBox";
            this.cleanupTolBox.Size = new System.Drawing.Size(124, 22);
            this.cleanupTolBox.TabIndex = 21;
            this.cleanupTolBox.Text = "0.05";
            this.cleanupTolBox.TextChanged += new System.EventHandler(this.cleanupTolBox_TextChanged);
            // 
            // DynCleanupDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(597, 327);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.cleanupTolBox);
            this.Controls.Add(label);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "DynCleanupDialog";
            this.Text = "DynCleanupDialog";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public DynCleanupDialog()
        {
            InitializeComponent();
        }

        private void cleanupTolBox_TextChanged(object sender, EventArgs e)
        {
            double cleanupTol;
            // The default text is set before this handler is attached, so OK starts enabled. Blank
            // or negative text disables it.
            this.buttonOK.Enabled = double.TryParse(this.cleanupTolBox.Text, out cleanupTol) && cleanupTol >= 0;
        }
    }
}
