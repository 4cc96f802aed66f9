/*
 * A fixed dialog that collects X and Y offsets (or gaps), a column count and a row count for an
 * array copy, and hands them back through public fields. The constructor that takes an object
 * seeds the fields, and Load writes them into the text boxes. Each Validating handler parses its
 * box back into the same field, and cancels the focus change with an error icon when parsing or a
 * range check fails. OK and Cancel close with their DialogResult, but only Cancel skips
 * validation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ArtTransform {
    public class DynArrayCopy : Form
    {
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.RadioButton OffsetRadioButton;
		private MaskedTextBox XPositionMaskedTextBox;
		private Label YPositionLabel;
		public System.Windows.Forms.RadioButton GapRadioButton;
		private Label XPositionLabel;
		private GroupBox RowsGroupBox;
		private TextBox RowsTextBox;
		private MaskedTextBox ZPositionMaskedTextBox;
		private GroupBox ColumnsGroupBox;
		private TextBox ColumnsTextBox;
		private MaskedTextBox YPositionMaskedTextBox;
		private GroupBox OffsetGapGroupBox;
		private Button cancelButton;
		private Button OkButton;
		private GroupBox PositionGroupBox;
		private Label ZPositionLabel;
		private ErrorProvider ArrayCopyErrorProvider;

		/// <summary>
		/// These fields are both the defaults shown on Load and the results read after the dialog
		/// closes. TryParse writes them even on failure, setting them to 0, so a rejected entry
		/// leaves 0 until valid text is entered.
		/// </summary>
		public double XOffset;
		public double YOffset;
		public double ZOffset;
		public double Columns;
		public double Rows;
		private object parent;

		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.OffsetRadioButton = new System.Windows.Forms.RadioButton();
			this.XPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
			this.YPositionLabel = new System.Windows.Forms.Label();
			this.GapRadioButton = new System.Windows.Forms.RadioButton();
			this.XPositionLabel = new System.Windows.Forms.Label();
			this.RowsGroupBox = new System.Windows.Forms.GroupBox();
			this.RowsTextBox = new System.Windows.Forms.TextBox();
			this.ZPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
			this.ColumnsGroupBox = new System.Windows.Forms.GroupBox();
			this.ColumnsTextBox = new System.Windows.Forms.TextBox();
			this.YPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
			this.OffsetGapGroupBox = new System.Windows.Forms.GroupBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.OkButton = new System.Windows.Forms.Button();
			this.PositionGroupBox = new System.Windows.Forms.GroupBox();
			this.ZPositionLabel = new System.Windows.Forms.Label();
			this.ArrayCopyErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.RowsGroupBox.SuspendLayout();
			this.ColumnsGroupBox.SuspendLayout();
			this.OffsetGapGroupBox.SuspendLayout();
			this.PositionGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ArrayCopyErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// OffsetRadioButton
			// 
			this.OffsetRadioButton.AutoSize = true;
			this.OffsetRadioButton.Checked = true;
			this.OffsetRadioButton.Location = new System.Drawing.Point(9, 17);
			this.OffsetRadioButton.Name = "OffsetRadioButton";
			this.OffsetRadioButton.Size = new System.Drawing.Size(53, 17);
			this.OffsetRadioButton.TabIndex = 0;
			this.OffsetRadioButton.TabStop = true;
			this.OffsetRadioButton.Text = "Offset";
			this.OffsetRadioButton.UseVisualStyleBackColor = true;
			// 
			// XPositionMaskedTextBox
			// 
			this.XPositionMaskedTextBox.Location = new System.Drawing.Point(22, 17);
			this.XPositionMaskedTextBox.Name = "XPositionMaskedTextBox";
			this.XPositionMaskedTextBox.Size = new System.Drawing.Size(106, 20);
			this.XPositionMaskedTextBox.TabIndex = 1;
			this.XPositionMaskedTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.XPositionMaskedTextBox_Validating);
			this.XPositionMaskedTextBox.Validated += new System.EventHandler(this.XPositionMaskedTextBox_Validated);
			this.XPositionMaskedTextBox.Enter += new System.EventHandler(this.XPositionMaskedTextBox_Enter);
			// 
			// YPositionLabel
			// 
			this.YPositionLabel.AutoSize = true;
			this.YPositionLabel.Location = new System.Drawing.Point(3, 47);
			this.YPositionLabel.Name = "YPositionLabel";
			this.YPositionLabel.Size = new System.Drawing.Size(17, 13);
			this.YPositionLabel.TabIndex = 2;
			this.YPositionLabel.Text = "Y:";
			// 
			// GapRadioButton
			// 
			this.GapRadioButton.AutoSize = true;
			this.GapRadioButton.Location = new System.Drawing.Point(67, 17);
			this.GapRadioButton.Name = "GapRadioButton";
			this.GapRadioButton.Size = new System.Drawing.Size(45, 17);
			this.GapRadioButton.TabIndex = 1;
			this.GapRadioButton.Text = "Gap";
			this.GapRadioButton.UseVisualStyleBackColor = true;
			this.GapRadioButton.CheckedChanged += new System.EventHandler(this.GapRadioButton_CheckedChanged);
			// 
			// XPositionLabel
			// 
			this.XPositionLabel.AutoSize = true;
			this.XPositionLabel.Location = new System.Drawing.Point(3, 17);
			this.XPositionLabel.Name = "XPositionLabel";
			this.XPositionLabel.Size = new System.Drawing.Size(17, 13);
			this.XPositionLabel.TabIndex = 0;
			this.XPositionLabel.Text = "X:";
			// 
			// RowsGroupBox
			// 
			this.RowsGroupBox.Controls.Add(this.RowsTextBox);
			this.RowsGroupBox.Location = new System.Drawing.Point(6, 217);
			this.RowsGroupBox.Name = "RowsGroupBox";
			this.RowsGroupBox.Size = new System.Drawing.Size(147, 50);
			this.RowsGroupBox.TabIndex = 3;
			this.RowsGroupBox.TabStop = false;
			this.RowsGroupBox.Text = "Rows";
			// 
			// RowsTextBox
			// 
			this.RowsTextBox.Location = new System.Drawing.Point(22, 18);
			this.RowsTextBox.Name = "RowsTextBox";
			this.RowsTextBox.Size = new System.Drawing.Size(106, 20);
			this.RowsTextBox.TabIndex = 0;
			this.RowsTextBox.Validated += new System.EventHandler(this.RowsTextBox_Validated);
			this.RowsTextBox.Enter += new System.EventHandler(this.RowsTextBox_Enter);
			this.RowsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.RowsTextBox_Validating);
			// 
			// ZPositionMaskedTextBox
			// 
			this.ZPositionMaskedTextBox.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ZPositionMaskedTextBox.CausesValidation = false;
			this.ZPositionMaskedTextBox.Enabled = false;
			this.ZPositionMaskedTextBox.Location = new System.Drawing.Point(22, 76);
			this.ZPositionMaskedTextBox.Name = "ZPositionMaskedTextBox";
			this.ZPositionMaskedTextBox.Size = new System.Drawing.Size(106, 20);
			this.ZPositionMaskedTextBox.TabIndex = 5;
			this.ZPositionMaskedTextBox.Enter += new System.EventHandler(this.ZPositionMaskedTextBox_Enter);
			// 
			// ColumnsGroupBox
			// 
			this.ColumnsGroupBox.Controls.Add(this.ColumnsTextBox);
			this.ColumnsGroupBox.Location = new System.Drawing.Point(6, 161);
			this.ColumnsGroupBox.Name = "ColumnsGroupBox";
			this.ColumnsGroupBox.Size = new System.Drawing.Size(147, 50);
			this.ColumnsGroupBox.TabIndex = 2;
			this.ColumnsGroupBox.TabStop = false;
			this.ColumnsGroupBox.Text = "Columns";
			// 
			// ColumnsTextBox
			// 
			this.ColumnsTextBox.Location = new System.Drawing.Point(22, 18);
			this.ColumnsTextBox.Name = "ColumnsTextBox";
			this.ColumnsTextBox.Size = new System.Drawing.Size(106, 20);
			this.ColumnsTextBox.TabIndex = 0;
			this.ColumnsTextBox.Validated += new System.EventHandler(this.ColumnsTextBox_Validated);
			this.ColumnsTextBox.Enter += new System.EventHandler(this.ColumnsTextBox_Enter);
			this.ColumnsTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.ColumnsTextBox_Validating);
			// 
			// YPositionMaskedTextBox
			// 
			this.YPositionMaskedTextBox.Location = new System.Drawing.Point(22, 47);
			this.YPositionMaskedTextBox.Name = "YPositionMaskedTextBox";
			this.YPositionMaskedTextBox.Size = new System.Drawing.Size(106, 20);
			this.YPositionMaskedTextBox.TabIndex = 3;
			this.YPositionMaskedTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.YPositionMaskedTextBox_Validating);
			this.YPositionMaskedTextBox.Validated += new System.EventHandler(this.YPositionMaskedTextBox_Validated);
			this.YPositionMaskedTextBox.Enter += new System.EventHandler(this.YPositionMaskedTextBox_Enter);
			// 
			// OffsetGapGroupBox
			// 
			this.OffsetGapGroupBox.Controls.Add(this.OffsetRadioButton);
			this.OffsetGapGroupBox.Controls.Add(this.GapRadioButton);
			this.OffsetGapGroupBox.Location = new System.Drawing.Point(6, 111);
			this.OffsetGapGroupBox.Name = "OffsetGapGroupBox";
			this.OffsetGapGroupBox.Size = new System.Drawing.Size(147, 43);
			this.OffsetGapGroupBox.TabIndex = 1;
			this.OffsetGapGroupBox.TabStop = false;
			this.OffsetGapGroupBox.Text = "Mode";
			// 
			// cancelButton
			// 
			this.cancelButton.CausesValidation = false;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(83, 278);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(70, 22);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(6, 278);
			this.OkButton.Name = "OkButton";
			this.OkButton.Size = new System.Drawing.Size(70, 22);
			this.OkButton.TabIndex = 4;
			this.OkButton.Text = "&Ok";
			this.OkButton.UseVisualStyleBackColor = true;
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			// 
			// PositionGroupBox
			// 
			this.PositionGroupBox.Controls.Add(this.ZPositionMaskedTextBox);
			this.PositionGroupBox.Controls.Add(this.YPositionMaskedTextBox);
			this.PositionGroupBox.Controls.Add(this.XPositionMaskedTextBox);
			this.PositionGroupBox.Controls.Add(this.YPositionLabel);
			this.PositionGroupBox.Controls.Add(this.XPositionLabel);
			this.PositionGroupBox.Controls.Add(this.ZPositionLabel);
			this.PositionGroupBox.Location = new System.Drawing.Point(6, 2);
			this.PositionGroupBox.Name = "PositionGroupBox";
			this.PositionGroupBox.Size = new System.Drawing.Size(147, 103);
			this.PositionGroupBox.TabIndex = 0;
			this.PositionGroupBox.TabStop = false;
			this.PositionGroupBox.Text = "Offset";
			// 
			// ZPositionLabel
			// 
			this.ZPositionLabel.AutoSize = true;
			this.ZPositionLabel.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.ZPositionLabel.Location = new System.Drawing.Point(3, 76);
			this.ZPositionLabel.Name = "ZPositionLabel";
			this.ZPositionLabel.Size = new System.Drawing.Size(17, 13);
			this.ZPositionLabel.TabIndex = 4;
			this.ZPositionLabel.Text = "Z:";
			// 
			// ArrayCopyErrorProvider
			// 
			this.ArrayCopyErrorProvider.ContainerControl = this;
			// 
			// DynArrayCopy
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(161, 304);
			this.ControlBox = false;
			this.Controls.Add(this.RowsGroupBox);
			this.Controls.Add(this.ColumnsGroupBox);
			this.Controls.Add(this.OffsetGapGroupBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.OkButton);
			this.Controls.Add(this.PositionGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DynArrayCopy";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Array Copy";
			this.Load += new System.EventHandler(this.DynArrayCopy_Load);
			this.RowsGroupBox.ResumeLayout(false);
			this.RowsGroupBox.PerformLayout();
			this.ColumnsGroupBox.ResumeLayout(false);
			this.ColumnsGroupBox.PerformLayout();
			this.OffsetGapGroupBox.ResumeLayout(false);
			this.OffsetGapGroupBox.PerformLayout();
			this.PositionGroupBox.ResumeLayout(false);
			this.PositionGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ArrayCopyErrorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Leaves every field at 0, so Load shows "0" for columns and rows. That value fails the
		/// column and row checks once those boxes are validated.
		/// </summary>
		public DynArrayCopy() {
            InitializeComponent();
        }

		/// <summary>
		/// Seeds a 2 by 2 grid with no offset, which satisfies the rule that rows and columns are
		/// not both 1.
		/// </summary>
		public DynArrayCopy( object p ) {
			InitializeComponent();
			this.parent = p;
			XOffset = 0;
			YOffset = 0;
			ZOffset = 0;
			Columns = 2;
			Rows = 2;
		}

		private void XPositionMaskedTextBox_Validated(object sender, EventArgs e) {
			this.ArrayCopyErrorProvider.Clear();
		}

		/// <summary>
		/// Cancelling keeps focus in the box, so the user cannot tab on until the text parses.
		/// Validated then calls Clear, which removes every error icon the provider holds.
		/// </summary>
		private void XPositionMaskedTextBox_Validating(object sender, CancelEventArgs e) {
			bool r = false;
			r = double.TryParse( this.XPositionMaskedTextBox.Text, out XOffset );
			if( ! r ) {
				e.Cancel = true;
				this.XPositionMaskedTextBox.SelectAll();
				this.ArrayCopyErrorProvider.SetError( this.XPositionMaskedTextBox, "Invalid X offset." );
			}
		}

		private void YPositionMaskedTextBox_Validated( object sender, EventArgs e ) {
			this.ArrayCopyErrorProvider.Clear();
		}

		private void YPositionMaskedTextBox_Validating( object sender, CancelEventArgs e ) {
			bool r = false;
			r = double.TryParse( this.YPositionMaskedTextBox.Text, out YOffset );
			if( ! r ) {
				e.Cancel = true;
				this.YPositionMaskedTextBox.SelectAll();
				this.ArrayCopyErrorProvider.SetError( this.YPositionMaskedTextBox, "Invalid Y offset." );
			}
		}

		private void ColumnsTextBox_Validated( object sender, EventArgs e ) {
			this.ArrayCopyErrorProvider.Clear();
		}

		/// <summary>
		/// Values below 1 are rejected. A value of 1 passes only if the last parsed Rows is not 1;
		/// for example, with Rows = 1, typing "1" cancels. Fractional text such as "2.5" parses and
		/// passes.
		/// </summary>
		private void ColumnsTextBox_Validating( object sender, CancelEventArgs e ) {
			bool columns = false;
			columns = double.TryParse( this.ColumnsTextBox.Text, out Columns );

			if( columns ) {
				if( Columns < 1 ) {
					e.Cancel = true;
					this.ColumnsTextBox.SelectAll();
					this.ArrayCopyErrorProvider.SetError( this.ColumnsTextBox, "Invalid columns value. Valid values are > 1." );
				}
				else if( Rows == 1 && Columns == 1 ) {
					e.Cancel = true;
					this.ColumnsTextBox.SelectAll();
					this.ArrayCopyErrorProvider.SetError( this.ColumnsTextBox, "Both column and row values cannot be 1." );
				}
			}
			else {
				e.Cancel = true;
				this.ColumnsTextBox.SelectAll();
				this.ArrayCopyErrorProvider.SetError( this.ColumnsTextBox, "Invalid columns value." );
			}
		}

		private void RowsTextBox_Validated( object sender, EventArgs e ) {
			this.ArrayCopyErrorProvider.Clear();
		}

		/// <summary>
		/// Mirrors the column check, comparing against the last parsed Columns value.
		/// </summary>
		private void RowsTextBox_Validating( object sender, CancelEventArgs e ) {
			bool rows = false;
			rows = double.TryParse( this.RowsTextBox.Text, out Rows );

			if( rows ) {
				if( Rows < 1 ) {
					e.Cancel = true;
					this.RowsTextBox.SelectAll();
					this.ArrayCopyErrorProvider.SetError( this.RowsTextBox, "Invalid rows value. Valid values are > 1." );
				}
				else if( Rows == 1 && Columns == 1 ) {
					e.Cancel = true;
					this.RowsTextBox.SelectAll();
					this.ArrayCopyErrorProvider.SetError( this.RowsTextBox, "Both column and row values cannot be 1." );
				}
			}
			else {
				e.Cancel = true;
				this.RowsTextBox.SelectAll();
				this.ArrayCopyErrorProvider.SetError( this.RowsTextBox, "Invalid rows value." );
			}
		}

		/// <summary>
		/// Changes only the group caption; the fields hold the typed numbers in either mode.
		/// </summary>
		private void GapRadioButton_CheckedChanged( object sender, EventArgs e ) {
			if( this.GapRadioButton.Checked ) {
				this.PositionGroupBox.Text = "Gap";
			}
			else {
				this.PositionGroupBox.Text = "Offset";
			}
		}

		/// <summary>
		/// Offsets are shown with three decimals (1.5 becomes "1.500") and counts with none. The Z
		/// box is blanked and never parsed, so ZOffset keeps its seeded value.
		/// </summary>
		private void DynArrayCopy_Load( object sender, EventArgs e ) {
			this.XPositionMaskedTextBox.Text = string.Format( "{0:F3}", XOffset);
			this.YPositionMaskedTextBox.Text = string.Format( "{0:F3}", YOffset);
			this.ZPositionMaskedTextBox.Text = "";
			this.ColumnsTextBox.Text = string.Format( "{0:F0}", Columns);
			this.RowsTextBox.Text = string.Format( "{0:F0}", Rows);

			this.XPositionMaskedTextBox.SelectAll();
		}

		/// <summary>
		/// The OK button causes validation by default, so a focused box with bad text cancels the
		/// move to the button before this runs.
		/// </summary>
		private void OkButton_Click( object sender, EventArgs e ) {
			Close();
		}

		private void XPositionMaskedTextBox_Enter( object sender, EventArgs e ) {
			XPositionMaskedTextBox.SelectAll();
		}

		private void YPositionMaskedTextBox_Enter( object sender, EventArgs e ) {
			YPositionMaskedTextBox.SelectAll();
		}

		private void ZPositionMaskedTextBox_Enter( object sender, EventArgs e ) {
			ZPositionMaskedTextBox.SelectAll();
		}

		private void ColumnsTextBox_Enter( object sender, EventArgs e ) {
			ColumnsTextBox.SelectAll();
		}

		private void RowsTextBox_Enter( object sender, EventArgs e ) {
			RowsTextBox.SelectAll();
		}
	}
}
