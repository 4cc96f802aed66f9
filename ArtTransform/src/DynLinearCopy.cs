/*
 * Modal dialog that collects an X and Y offset and a copy count; Z is shown disabled and blank.
 * The caller sets the public fields or relies on the constructor defaults, the Load handler
 * formats them into the boxes, and each box's Validating handler parses its text straight back
 * into the matching field. A failed parse or a count below 1 cancels the focus change and flags
 * the box through the error provider, and the Validated handler clears the flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataTools;

namespace ArtTransform
{
	public class DynLinearCopy : Form
	{
		public double XOffset;

		public double YOffset;

		public double ZOffset;

		/// <summary>
		/// Copy count; the constructor taking an argument starts it at 1, while the parameterless
		/// one leaves it at 0.
		/// </summary>
		public double Quantity;

		private object parent;

		private IContainer components;

		private Button cancelButton;

		private Button OkButton;

		private GroupBox PositionGroupBox;

		private MaskedTextBox ZPositionMaskedTextBox;

		private MaskedTextBox YPositionMaskedTextBox;

		private MaskedTextBox XPositionMaskedTextBox;

		private Label YPositionLabel;

		private Label XPositionLabel;

		private Label ZPositionLabel;

		private ErrorProvider LinearCopyErrorProvider;

		private GroupBox QuantityGroupBox;

		private TextBox QuantityTextBox;

		public DynLinearCopy()
		{
			this.InitializeComponent();
		}

		public DynLinearCopy(object p)
		{
			this.InitializeComponent();
			this.parent = p;
			this.XOffset = 0.0;
			this.YOffset = 0.0;
			this.ZOffset = 0.0;
			this.Quantity = 1.0;
		}

		private void DynLinearCopy_Load(object sender, EventArgs e)
		{
			// X and Y show three decimals; Quantity uses F0, so a fractional count appears
			// rounded.
			this.XPositionMaskedTextBox.Text = string.Format("{0:F3}", this.XOffset);
			this.YPositionMaskedTextBox.Text = string.Format("{0:F3}", this.YOffset);
			this.ZPositionMaskedTextBox.Text = "";
			this.QuantityTextBox.Text = string.Format("{0:F0}", this.Quantity);
			this.XPositionMaskedTextBox.SelectAll();
		}

		private void XPositionMaskedTextBox_Validating(object sender, CancelEventArgs e)
		{
			// TryParse writes 0 into XOffset when it fails, so the previous value is not kept
			// after bad input.
			if (!double.TryParse(this.XPositionMaskedTextBox.Text, out this.XOffset))
			{
				e.Cancel = true;
				this.XPositionMaskedTextBox.SelectAll();
				this.LinearCopyErrorProvider.SetError(this.XPositionMaskedTextBox, "Invalid X offset.");
			}
		}

		private void XPositionMaskedTextBox_Validated(object sender, EventArgs e)
		{
			// Clear removes every error on the form, not only this box's.
			this.LinearCopyErrorProvider.Clear();
		}

		private void YPositionMaskedTextBox_Validating(object sender, CancelEventArgs e)
		{
			if (!double.TryParse(this.YPositionMaskedTextBox.Text, out this.YOffset))
			{
				e.Cancel = true;
				this.YPositionMaskedTextBox.SelectAll();
				this.LinearCopyErrorProvider.SetError(this.YPositionMaskedTextBox, "Invalid Y offset.");
			}
		}

		private void YPositionMaskedTextBox_Validated(object sender, EventArgs e)
		{
			this.LinearCopyErrorProvider.Clear();
		}

		private void QuantityTextBox_Validating(object sender, CancelEventArgs e)
		{
			if (double.TryParse(this.QuantityTextBox.Text, out this.Quantity))
			{
				// Only values below 1 are rejected, so 1 and fractions such as 1.5 pass.
				if (this.Quantity < 1.0)
				{
					e.Cancel = true;
					this.QuantityTextBox.SelectAll();
					this.LinearCopyErrorProvider.SetError(this.QuantityTextBox, "Invalid quantity. Valid values are > 1.");
					return;
				}
			}
			else
			{
				e.Cancel = true;
				this.QuantityTextBox.SelectAll();
				this.LinearCopyErrorProvider.SetError(this.QuantityTextBox, "Invalid quantity.");
			}
		}

		private void QuantityTextBox_Validated(object sender, EventArgs e)
		{
			this.LinearCopyErrorProvider.Clear();
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// The button's DialogResult is OK, so ShowDialog returns OK; a box with invalid text
			// keeps focus, so the click is not reached.
			base.Close();
		}

		private void XPositionMaskedTextBox_Enter(object sender, EventArgs e)
		{
			this.XPositionMaskedTextBox.SelectAll();
		}

		private void YPositionMaskedTextBox_Enter(object sender, EventArgs e)
		{
			this.YPositionMaskedTextBox.SelectAll();
		}

		private void ZPositionMaskedTextBox_Enter(object sender, EventArgs e)
		{
			this.ZPositionMaskedTextBox.SelectAll();
		}

		private void QuantityTextBox_Enter(object sender, EventArgs e)
		{
			this.QuantityTextBox.SelectAll();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Cancel has CausesValidation off, so it can close the dialog while a box holds invalid
		/// text; the Z box is disabled and has no validation handlers, so ZOffset is never changed
		/// by the dialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.cancelButton = new Button();
			this.OkButton = new Button();
			this.PositionGroupBox = new GroupBox();
			this.ZPositionMaskedTextBox = new MaskedTextBox();
			this.YPositionMaskedTextBox = new MaskedTextBox();
			this.XPositionMaskedTextBox = new MaskedTextBox();
			this.YPositionLabel = new Label();
			this.XPositionLabel = new Label();
			this.ZPositionLabel = new Label();
			this.LinearCopyErrorProvider = new ErrorProvider(this.components);
			this.QuantityTextBox = new TextBox();
			this.QuantityGroupBox = new GroupBox();
			this.PositionGroupBox.SuspendLayout();
			((ISupportInitialize)this.LinearCopyErrorProvider).BeginInit();
			this.QuantityGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.cancelButton.CausesValidation = false;
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(83, 178);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new Size(70, 22);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.OkButton.DialogResult = DialogResult.OK;
			this.OkButton.Location = new Point(6, 178);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new Size(70, 22);
			this.OkButton.TabIndex = 2;
			this.OkButton.Text = "&Ok";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += this.OkButton_Click;
			this.PositionGroupBox.Controls.Add(this.ZPositionMaskedTextBox);
			this.PositionGroupBox.Controls.Add(this.YPositionMaskedTextBox);
			this.PositionGroupBox.Controls.Add(this.XPositionMaskedTextBox);
			this.PositionGroupBox.Controls.Add(this.YPositionLabel);
			this.PositionGroupBox.Controls.Add(this.XPositionLabel);
			this.PositionGroupBox.Controls.Add(this.ZPositionLabel);
			this.PositionGroupBox.Location = new Point(6, 4);
			this.PositionGroupBox.Name = "PositionGroupBox";
			this.PositionGroupBox.Size = new Size(147, 103);
			this.PositionGroupBox.TabIndex = 0;
			this.PositionGroupBox.TabStop = false;
			this.PositionGroupBox.Text = "Offset";
			this.ZPositionMaskedTextBox.BackColor = SystemColors.ControlLight;
			this.ZPositionMaskedTextBox.CausesValidation = false;
			this.ZPositionMaskedTextBox.Enabled = false;
			this.ZPositionMaskedTextBox.Location = new Point(22, 76);
			this.ZPositionMaskedTextBox.Name = "ZPositionMaskedTextBox";
			this.ZPositionMaskedTextBox.Size = new Size(106, 20);
			this.ZPositionMaskedTextBox.TabIndex = 5;
			this.ZPositionMaskedTextBox.Enter += this.ZPositionMaskedTextBox_Enter;
			this.YPositionMaskedTextBox.Location = new Point(22, 47);
			this.YPositionMaskedTextBox.Name = "YPositionMaskedTextBox";
			this.YPositionMaskedTextBox.Size = new Size(106, 20);
			this.YPositionMaskedTextBox.TabIndex = 3;
			this.YPositionMaskedTextBox.Validating += this.YPositionMaskedTextBox_Validating;
			this.YPositionMaskedTextBox.Validated += this.YPositionMaskedTextBox_Validated;
			this.YPositionMaskedTextBox.Enter += this.YPositionMaskedTextBox_Enter;
			this.XPositionMaskedTextBox.Location = new Point(22, 17);
			this.XPositionMaskedTextBox.Name = "XPositionMaskedTextBox";
			this.XPositionMaskedTextBox.Size = new Size(106, 20);
			this.XPositionMaskedTextBox.TabIndex = 1;
			this.XPositionMaskedTextBox.Validating += this.XPositionMaskedTextBox_Validating;
			this.XPositionMaskedTextBox.Validated += this.XPositionMaskedTextBox_Validated;
			this.XPositionMaskedTextBox.Enter += this.XPositionMaskedTextBox_Enter;
			this.YPositionLabel.AutoSize = true;
			this.YPositionLabel.Location = new Point(3, 47);
			this.YPositionLabel.Name = "YPositionLabel";
			this.YPositionLabel.Size = new Size(17, 13);
			this.YPositionLabel.TabIndex = 2;
			this.YPositionLabel.Text = "Y:";
			this.XPositionLabel.AutoSize = true;
			this.XPositionLabel.Location = new Point(3, 17);
			this.XPositionLabel.Name = "XPositionLabel";
			this.XPositionLabel.Size = new Size(17, 13);
			this.XPositionLabel.TabIndex = 0;
			this.XPositionLabel.Text = "X:";
			this.ZPositionLabel.AutoSize = true;
			this.ZPositionLabel.ForeColor = SystemColors.ControlDark;
			this.ZPositionLabel.Location = new Point(3, 76);
			this.ZPositionLabel.Name = "ZPositionLabel";
			this.ZPositionLabel.Size = new Size(17, 13);
			this.ZPositionLabel.TabIndex = 4;
			this.ZPositionLabel.Text = "Z:";
			this.LinearCopyErrorProvider.ContainerControl = this;
			this.QuantityTextBox.Location = new Point(22, 18);
			this.QuantityTextBox.Name = "QuantityTextBox";
			this.QuantityTextBox.Size = new Size(106, 20);
			this.QuantityTextBox.TabIndex = 0;
			this.QuantityTextBox.Validated += this.QuantityTextBox_Validated;
			this.QuantityTextBox.Enter += this.QuantityTextBox_Enter;
			this.QuantityTextBox.Validating += this.QuantityTextBox_Validating;
			this.QuantityGroupBox.Controls.Add(this.QuantityTextBox);
			this.QuantityGroupBox.Location = new Point(6, 114);
			this.QuantityGroupBox.Name = "QuantityGroupBox";
			this.QuantityGroupBox.Size = new Size(147, 52);
			this.QuantityGroupBox.TabIndex = 1;
			this.QuantityGroupBox.TabStop = false;
			this.QuantityGroupBox.Text = "Quantity";
			base.AcceptButton = this.OkButton;
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.ClientSize = new Size(161, 205);
			base.ControlBox = false;
			base.Controls.Add(this.cancelButton);
			base.Controls.Add(this.OkButton);
			base.Controls.Add(this.PositionGroupBox);
			base.Controls.Add(this.QuantityGroupBox);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "DynLinearCopy";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Linear Copy";
			base.Load += this.DynLinearCopy_Load;
			this.PositionGroupBox.ResumeLayout(false);
			this.PositionGroupBox.PerformLayout();
			((ISupportInitialize)this.LinearCopyErrorProvider).EndInit();
			this.QuantityGroupBox.ResumeLayout(false);
			this.QuantityGroupBox.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
