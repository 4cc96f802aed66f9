/*
 * A dialog that collects a rotation angle and a pivot point for the current selection of a
 * FormTransform owner and hands them back through the public fields XOffset, YOffset and Angle.
 * The constructor with extents centres the reference point r1 on the bounding box. Load snapshots
 * and shows the preset offsets. Each Validating handler parses its box straight into a public
 * field and blocks leaving the box on bad input. The mode buttons decide whether X and Y are
 * offsets from r1 or absolute coordinates. OK turns offsets into absolute values, and Apply
 * duplicate rotates a copy at once without closing.
 */
namespace ArtTransform
{
    using System.Windows.Forms;
    using System.ComponentModel;
    using System;
    using System.Drawing;
    using DataTools;

    public class DynRotate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Results read by the caller after the dialog closes; before OK, X and Y hold whatever the
        /// current mode means.
        /// </summary>
        public double XOffset;
        public double YOffset;
        public double ZOffset;
        public double Angle;
        /// <summary>
        /// Offsets captured at load and after each offset-mode apply, restored when the user
        /// switches back to offset mode.
        /// </summary>
        private double XOffsetOriginal;
        private double YOffsetOriginal;
        private double ZOffsetOriginal;

        private System.Windows.Forms.GroupBox AngleGroupBox;
        private System.Windows.Forms.TextBox AngleTextBox;
        private System.Windows.Forms.RadioButton AbsoluteRadioButton;
        private System.Windows.Forms.GroupBox RotationPointGroupBox;
        private System.Windows.Forms.MaskedTextBox ZPositionMaskedTextBox;
        private System.Windows.Forms.MaskedTextBox YPositionMaskedTextBox;
        private System.Windows.Forms.MaskedTextBox XPositionMaskedTextBox;
        private System.Windows.Forms.Label YPositionLabel;
        private System.Windows.Forms.Label XPositionLabel;
        private System.Windows.Forms.Label ZPositionLabel;
        private System.Windows.Forms.Button ApplyDuplicateButton;
        private System.Windows.Forms.ErrorProvider DynRotateErrorProvider;
        private System.Windows.Forms.GroupBox AbsoluteOffsetGroupBox;
        private System.Windows.Forms.RadioButton OffsetRadioButton;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button OkButton;

        //transformation point
        private object parent;
        /// <summary>
        /// Reference point: the centre of the selection's X and Y extents, which offsets are
        /// measured from.
        /// </summary>
        private RefPoint r1;

        /// <summary>
        /// Leaves parent and r1 unset, so only the constructor taking extents supports the mode
        /// switch, OK and apply handlers.
        /// </summary>
        public DynRotate()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public DynRotate(Object p, double Xmin, double Ymin, double Zmin, double Xmax, double Ymax, double Zmax)
        {
            InitializeComponent();
            // X and Y are midpoints, for example Xmin 10 and Xmax 30 give r1.X = 10 + 20 / 2 = 20.
            r1 = new RefPoint(Xmin + (Xmax - Xmin) / 2, Ymin + (Ymax - Ymin) / 2, Zmin + Zmax);
            Angle = 45;
            parent = p;
        }       

        private void DynRotate_Load(object sender, EventArgs e)
        {
            // Offsets assigned before the form loads become the starting values and the restore
            // point for offset mode.
            XOffsetOriginal = XOffset;
            YOffsetOriginal = YOffset;
            ZOffsetOriginal = ZOffset;

            //show preset values
            XPositionMaskedTextBox.Text = String.Format("{0:F3}", XOffset);
            YPositionMaskedTextBox.Text = String.Format("{0:F3}", YOffset);
            // Z is shown empty and the box is disabled, since only X, Y and the angle reach
            // RotateSelected.
            ZPositionMaskedTextBox.Text = "";
            XPositionMaskedTextBox.SelectAll();
            AngleTextBox.Text = String.Format("{0:F2}", Angle);
        }

        private void XPositionMaskedTextBox_Validated(object sender, System.EventArgs e)
        {
            // ErrorProvider.Clear removes every control's error, not only this box's.
            DynRotateErrorProvider.Clear();
        }

        private void XPositionMaskedTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool valid = false;
            // TryParse writes 0 into XOffset when parsing fails, so the field changes even on
            // rejected text.
            valid = double.TryParse(XPositionMaskedTextBox.Text, out XOffset);
            if (!valid)
            {
                // Cancelling keeps focus in the box until it holds a number.
                e.Cancel = true;
                XPositionMaskedTextBox.SelectAll();
                DynRotateErrorProvider.SetError(XPositionMaskedTextBox, "Invalid X offset.");
            }
        }

        private void YPositionMaskedTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
             bool valid = false;
             valid = double.TryParse(YPositionMaskedTextBox.Text, out YOffset);
            if (!valid)
            {
                e.Cancel = true;
                YPositionMaskedTextBox.SelectAll();
                DynRotateErrorProvider.SetError(YPositionMaskedTextBox, "Invalid Y offset.");
            }
        }

        private void YPositionMaskedTextBox_Validated(object sender, System.EventArgs e)
        {
            DynRotateErrorProvider.Clear();
        }

        private void AngleTextBox_Validated(object sender, System.EventArgs e)
        {
            DynRotateErrorProvider.Clear();
        }

        private void AngleTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool valid = false;
            // On failure Angle becomes 0 before the else branch reports the error.
            valid = double.TryParse(AngleTextBox.Text, out Angle);
            if (valid)
            {
                // Accepted range is -360 to 360 inclusive, so 400 is rejected and -360 passes.
                if (Angle < -360d || Angle > 360d)
                {
                    e.Cancel = true;
                    AngleTextBox.SelectAll();
                    DynRotateErrorProvider.SetError(AngleTextBox, "Invalid rotation angle. Valid values are from -360 to 360 degrees.");
                }
                else
                {
                    // Zero is refused as well, since it would leave the selection unchanged.
                    if (Angle == 0)
                    {
                        e.Cancel = true;
                        AngleTextBox.SelectAll();
                        DynRotateErrorProvider.SetError(AngleTextBox, "Rotation angle cannot be zero.");
                    }
                }
            }
            else
            {
                e.Cancel = true;
                AngleTextBox.SelectAll();
                DynRotateErrorProvider.SetError(AngleTextBox, "Invalid rotation angle.");
            }
        }

        private void OkButton_Click(object sender, System.EventArgs e)
        {
            // OkButton is also wired to the form's own Click event, so a click on the form
            // background closes the dialog in the same way.
            // Closed first: Mono validates every box again on closing, which would undo the
            // conversion below.
            Close();
            // In offset mode the typed values are added to r1, for example r1.X 20 and offset 5
            // give XOffset 25; absolute mode keeps the values as typed.
            if (!AbsoluteRadioButton.Checked)
            {
                XOffset = r1.X + XOffset;
                YOffset = r1.Y + YOffset;
            }
        }

        /// <summary>
        /// Also fires when Offset is checked, because that unchecks Absolute in the shared group
        /// box.
        /// </summary>
        private void AbsoluteRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            if (AbsoluteRadioButton.Checked)
            {
                FormTransform p = (FormTransform)parent;
                // Recomputed from the owner's current selection, with Z fixed at 0, so the
                // absolute boxes start at the selection centre.
                r1 = new RefPoint(p.XSelMin + (p.XSelMax - p.XSelMin) / 2, p.YSelMin + (p.YSelMax - p.YSelMin) / 2, 0);
                
                RotationPointGroupBox.Text = "Absolute position";
                XPositionMaskedTextBox.Text = String.Format("{0:F3}", r1.X);
                YPositionMaskedTextBox.Text = String.Format("{0:F3}", r1.Y);
                ZPositionMaskedTextBox.Text = "";
            }
            else
            {
                // Returning to offset mode discards the absolute values and restores the saved
                // offsets.
                XOffset = XOffsetOriginal;
                YOffset = YOffsetOriginal;

                RotationPointGroupBox.Text = "Offset from centre";
                XPositionMaskedTextBox.Text = String.Format("{0:F3}", XOffset);
                YPositionMaskedTextBox.Text = String.Format("{0:F3}", YOffset);
                ZPositionMaskedTextBox.Text = "";
            }
            // Validating the children parses the newly written text back into XOffset and YOffset
            // so the fields match the boxes.
            this.ValidateChildren();
        }

        /// <summary>
        /// Duplicates the selection and rotates the copy while the dialog stays open, so repeated
        /// clicks keep adding rotated copies.
        /// </summary>
        private void ApplyDuplicateButton_Click(object sender, EventArgs e)
        {
            // In offset mode the pivot is computed here as r1 plus the offsets, because the fields
            // only become absolute on OK.
            if (!AbsoluteRadioButton.Checked)
            {
                (((FormTransform)(parent))).CopySelected(0, 0, 0);
                (((FormTransform)(parent))).RotateSelected(r1.X + XOffset, r1.Y + YOffset, Angle);
                // Saving the applied offsets makes a later switch back to offset mode show them
                // instead of the load-time values.
                XOffsetOriginal = XOffset;
                YOffsetOriginal = YOffset;
                (((FormTransform)(parent))).RefreshExtents();
                ((FormTransform)(parent)).displayWindow.Art3D.UpdateDisplay = true;
            }
            else
            {
                (((FormTransform)(parent))).CopySelected(0, 0, 0);
                (((FormTransform)(parent))).RotateSelected(XOffset, YOffset, Angle);
                (((FormTransform)(parent))).RefreshExtents();
                ((FormTransform)(parent)).displayWindow.Art3D.UpdateDisplay = true;
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // The Cancel button does not cause validation, so the dialog closes even while a box
            // holds invalid text.
            Close();
        }

        private void XPositionMaskedTextBox_Enter(object sender, EventArgs e)
        {
            // Selecting all on entry lets a typed value replace the old one.
            XPositionMaskedTextBox.SelectAll();
        }

        private void YPositionMaskedTextBox_Enter(object sender, EventArgs e)
        {
            YPositionMaskedTextBox.SelectAll();
        }

        private void ZPositionMaskedTextBox_Enter(object sender, EventArgs e)
        {
            ZPositionMaskedTextBox.SelectAll();
        }

        private void AngleTextBox_Enter(object sender, EventArgs e)
        {
            AngleTextBox.SelectAll();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The components container holds the ErrorProvider, so disposing it releases that
                // too.
                if (components != null) 
                {
                    components.Dispose();
                }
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
            this.AngleGroupBox = new System.Windows.Forms.GroupBox();
            this.AngleTextBox = new System.Windows.Forms.TextBox();
            this.AbsoluteRadioButton = new System.Windows.Forms.RadioButton();
            this.RotationPointGroupBox = new System.Windows.Forms.GroupBox();
            this.ZPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.YPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.XPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.YPositionLabel = new System.Windows.Forms.Label();
            this.XPositionLabel = new System.Windows.Forms.Label();
            this.ZPositionLabel = new System.Windows.Forms.Label();
            this.ApplyDuplicateButton = new System.Windows.Forms.Button();
            this.DynRotateErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.OffsetRadioButton = new System.Windows.Forms.RadioButton();
            this.AbsoluteOffsetGroupBox = new System.Windows.Forms.GroupBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.OkButton = new System.Windows.Forms.Button();
            this.AngleGroupBox.SuspendLayout();
            this.RotationPointGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DynRotateErrorProvider)).BeginInit();
            this.AbsoluteOffsetGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // AngleGroupBox
            // 
            this.AngleGroupBox.Controls.Add(this.AngleTextBox);
            this.AngleGroupBox.Location = new System.Drawing.Point(9, 162);
            this.AngleGroupBox.Name = "AngleGroupBox";
            this.AngleGroupBox.Size = new System.Drawing.Size(147, 50);
            this.AngleGroupBox.TabIndex = 2;
            this.AngleGroupBox.TabStop = false;
            this.AngleGroupBox.Text = "Angle";
            // 
            // AngleTextBox
            // 
            this.AngleTextBox.Location = new System.Drawing.Point(22, 20);
            this.AngleTextBox.Name = "AngleTextBox";
            this.AngleTextBox.Size = new System.Drawing.Size(106, 20);
            this.AngleTextBox.TabIndex = 0;
            this.AngleTextBox.Validated += new System.EventHandler(this.AngleTextBox_Validated);
            this.AngleTextBox.Enter += new System.EventHandler(this.AngleTextBox_Enter);
            this.AngleTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.AngleTextBox_Validating);
            // 
            // AbsoluteRadioButton
            // 
            this.AbsoluteRadioButton.AutoSize = true;
            this.AbsoluteRadioButton.Location = new System.Drawing.Point(65, 17);
            this.AbsoluteRadioButton.Name = "AbsoluteRadioButton";
            this.AbsoluteRadioButton.Size = new System.Drawing.Size(66, 17);
            this.AbsoluteRadioButton.TabIndex = 1;
            this.AbsoluteRadioButton.Text = "Absolute";
            this.AbsoluteRadioButton.UseVisualStyleBackColor = true;
            this.AbsoluteRadioButton.CheckedChanged += new System.EventHandler(this.AbsoluteRadioButton_CheckedChanged);
            // 
            // RotationPointGroupBox
            // 
            this.RotationPointGroupBox.Controls.Add(this.ZPositionMaskedTextBox);
            this.RotationPointGroupBox.Controls.Add(this.YPositionMaskedTextBox);
            this.RotationPointGroupBox.Controls.Add(this.XPositionMaskedTextBox);
            this.RotationPointGroupBox.Controls.Add(this.YPositionLabel);
            this.RotationPointGroupBox.Controls.Add(this.XPositionLabel);
            this.RotationPointGroupBox.Controls.Add(this.ZPositionLabel);
            this.RotationPointGroupBox.Location = new System.Drawing.Point(9, 4);
            this.RotationPointGroupBox.Name = "RotationPointGroupBox";
            this.RotationPointGroupBox.Size = new System.Drawing.Size(147, 103);
            this.RotationPointGroupBox.TabIndex = 0;
            this.RotationPointGroupBox.TabStop = false;
            this.RotationPointGroupBox.Text = "Offset from centre";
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
            // XPositionLabel
            // 
            this.XPositionLabel.AutoSize = true;
            this.XPositionLabel.Location = new System.Drawing.Point(3, 17);
            this.XPositionLabel.Name = "XPositionLabel";
            this.XPositionLabel.Size = new System.Drawing.Size(17, 13);
            this.XPositionLabel.TabIndex = 0;
            this.XPositionLabel.Text = "X:";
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
            // ApplyDuplicateButton
            // 
            this.ApplyDuplicateButton.Location = new System.Drawing.Point(9, 218);
            this.ApplyDuplicateButton.Name = "ApplyDuplicateButton";
            this.ApplyDuplicateButton.Size = new System.Drawing.Size(147, 22);
            this.ApplyDuplicateButton.TabIndex = 3;
            this.ApplyDuplicateButton.Text = "&Apply duplicate";
            this.ApplyDuplicateButton.UseVisualStyleBackColor = true;
            this.ApplyDuplicateButton.Click += new System.EventHandler(this.ApplyDuplicateButton_Click);
            // 
            // DynRotateErrorProvider
            // 
            this.DynRotateErrorProvider.ContainerControl = this;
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
            // AbsoluteOffsetGroupBox
            // 
            this.AbsoluteOffsetGroupBox.Controls.Add(this.OffsetRadioButton);
            this.AbsoluteOffsetGroupBox.Controls.Add(this.AbsoluteRadioButton);
            this.AbsoluteOffsetGroupBox.Location = new System.Drawing.Point(9, 114);
            this.AbsoluteOffsetGroupBox.Name = "AbsoluteOffsetGroupBox";
            this.AbsoluteOffsetGroupBox.Size = new System.Drawing.Size(147, 43);
            this.AbsoluteOffsetGroupBox.TabIndex = 1;
            this.AbsoluteOffsetGroupBox.TabStop = false;
            this.AbsoluteOffsetGroupBox.Text = "Mode";
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(86, 257);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(70, 22);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(9, 257);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(70, 22);
            this.OkButton.TabIndex = 4;
            this.OkButton.Text = "&Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // DynRotate
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(166, 285);
            this.ControlBox = false;
            this.Controls.Add(this.AngleGroupBox);
            this.Controls.Add(this.RotationPointGroupBox);
            this.Controls.Add(this.ApplyDuplicateButton);
            this.Controls.Add(this.AbsoluteOffsetGroupBox);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynRotate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rotate";
            this.Load += new System.EventHandler(this.DynRotate_Load);
            this.Click += new System.EventHandler(this.OkButton_Click);
            this.AngleGroupBox.ResumeLayout(false);
            this.AngleGroupBox.PerformLayout();
            this.RotationPointGroupBox.ResumeLayout(false);
            this.RotationPointGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DynRotateErrorProvider)).EndInit();
            this.AbsoluteOffsetGroupBox.ResumeLayout(false);
            this.AbsoluteOffsetGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
