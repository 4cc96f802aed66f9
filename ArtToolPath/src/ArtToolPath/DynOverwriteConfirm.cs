/*
 * Yes/no dialog asking whether an existing command should be overwritten; shown with ShowDialog,
 * YES or Enter returns DialogResult.Yes, and NO or Escape returns DialogResult.No.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ArtToolPath
{
	public class DynOverwriteConfirm : Form
	{
		private IContainer components;

		private Button button_btnNO;
		private Button button_btnOKAY;
		private Label label_lblMessage;

		public DynOverwriteConfirm(string template)
		{
			this.InitializeComponent();
            // Must run after InitializeComponent, which creates the label and gives it placeholder
            // text that this line replaces.
            this.label_lblMessage.Text = "Command already exists, Overwrite?" + Environment.NewLine + "Command: " + template + " exists.";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.button_btnNO = new Button();
			this.button_btnOKAY = new Button();
			this.label_lblMessage = new Label();

			base.SuspendLayout();
			this.button_btnNO.DialogResult = DialogResult.No;
			this.button_btnNO.Location = new System.Drawing.Point(159, 54);
			this.button_btnNO.Name = "button_btnNO";
			this.button_btnNO.Size = new System.Drawing.Size(80, 22);
			this.button_btnNO.TabIndex = 7;
			this.button_btnNO.Text = "&NO";
			this.button_btnNO.UseVisualStyleBackColor = true;
			this.button_btnOKAY.DialogResult = DialogResult.Yes;
			this.button_btnOKAY.Location = new System.Drawing.Point(73, 54);
			this.button_btnOKAY.Name = "button_btnOKAY";
			this.button_btnOKAY.Size = new System.Drawing.Size(80, 22);
			this.button_btnOKAY.TabIndex = 6;
			this.button_btnOKAY.Text = "&YES";
			this.button_btnOKAY.UseVisualStyleBackColor = true;

			this.label_lblMessage.AutoSize = true;
			this.label_lblMessage.Location = new System.Drawing.Point(52, 21);
			this.label_lblMessage.Name = "label_lblMessage";
			this.label_lblMessage.Size = new System.Drawing.Size(193, 13);
			this.label_lblMessage.TabIndex = 8;
			this.label_lblMessage.Text = "Paste the Commands into the selected event?";

			base.AcceptButton = this.button_btnOKAY;
			base.AutoScaleDimensions = new System.Drawing.SizeF(96.0f, 96.0f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.AutoSize = true;
			base.CancelButton = this.button_btnNO;
			base.ClientSize = new System.Drawing.Size(311, 89);
			base.ControlBox = false;
			base.Controls.Add(this.label_lblMessage);
			base.Controls.Add(this.button_btnNO);
			base.Controls.Add(this.button_btnOKAY);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
            base.Name = "DynOverwriteConfirm";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Dyn Command exists, overwrite?";
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
