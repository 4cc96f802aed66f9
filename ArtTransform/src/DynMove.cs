/*
 * Presents a move dialog that yields an X/Y offset, either typed directly or derived from an
 * absolute target position. The constructor turns a bounding box into a three-by-three grid of
 * reference points and pairs each grid button with an entry in refPoints. Choosing Absolute mode
 * enables the grid and fills the boxes with the selected point's coordinates; Offset mode disables
 * it and shows the stored offsets. Box validation parses text into XOffset and YOffset, and the OK
 * handler turns an absolute position into an offset by subtracting the selected point's
 * coordinates.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ArtTransform
{
    public class DynMove : Form
    {
        private System.ComponentModel.IContainer components;
        private MaskedTextBox ZPositionMaskedTextBox;
        private MaskedTextBox YPositionMaskedTextBox;
        private MaskedTextBox XPositionMaskedTextBox;
        private Button r8Button;
        private Button r7Button;
        private Button r6Button;
        private Button r5Button;
        private Label YPositionLabel;
        private ErrorProvider DynMoveErrorProvider;
        private Button OkButton;
        private Button cancelButton;
        private GroupBox ReferencePointGroupBox;
        private Button r9Button;
        private Button r4Button;
        private Button r3Button;
        private Button r2Button;
        private Button r1Button;
        private GroupBox groupBox1;
        private GroupBox AbsoluteOffsetGroupBox;
        private RadioButton OffsetRadioButton;
        private RadioButton AbsoluteRadioButton;
        private GroupBox PositionGroupBox;
        private Label XPositionLabel;
        private Label ZPositionLabel;
        /// <summary>
        /// These hold the dialog's result, which callers can read after OK. In Absolute mode, OK
        /// converts the typed position into these offsets; this code only ever sets ZOffset to
        /// zero.
        /// </summary>
        public double XOffset;
        public double YOffset;
        public double ZOffset;
        private object parent;
        #region Reference Points
        /// <summary>
        /// These are grid positions on the bounding box, numbered row by row from the top (Ymax)
        /// row and left to right within each row, matching the button layout. r7 is the (Xmin,
        /// Ymin) corner.
        /// </summary>
        private RefPoint r1;
        private RefPoint r2;
        private RefPoint r3;
        private RefPoint r4;
        private RefPoint r5;
        private RefPoint r6;
        private RefPoint r7;
        private RefPoint r8;
        private RefPoint r9;
        /// <summary>
        /// Holds one entry per grid button in r1..r9 order, used to enable, colour and flag the
        /// buttons; the coordinates themselves come from r1..r9.
        /// </summary>
        private RefPoint[] refPoints;
        #endregion
        /// <summary>
        /// These remember the button and point of the last grid click, so switching back to
        /// Absolute mode restores that choice rather than resetting it.
        /// </summary>
        private Button previousRefPoint;
        private RefPoint selectedRefPoint;
        private RefPoint previousSelectedRefPoint;
        /// <summary>
        /// Captured from r1Button so that deselected buttons return to the designer colour instead
        /// of staying red.
        /// </summary>
        private Color defaultColor;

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
            this.components = new System.ComponentModel.Container();
            this.ZPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.YPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.XPositionMaskedTextBox = new System.Windows.Forms.MaskedTextBox();
            this.r8Button = new System.Windows.Forms.Button();
            this.r7Button = new System.Windows.Forms.Button();
            this.r6Button = new System.Windows.Forms.Button();
            this.r5Button = new System.Windows.Forms.Button();
            this.YPositionLabel = new System.Windows.Forms.Label();
            this.DynMoveErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.r4Button = new System.Windows.Forms.Button();
            this.r3Button = new System.Windows.Forms.Button();
            this.r2Button = new System.Windows.Forms.Button();
            this.r1Button = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.AbsoluteRadioButton = new System.Windows.Forms.RadioButton();
            this.OkButton = new System.Windows.Forms.Button();
            this.XPositionLabel = new System.Windows.Forms.Label();
            this.ZPositionLabel = new System.Windows.Forms.Label();
            this.ReferencePointGroupBox = new System.Windows.Forms.GroupBox();
            this.r9Button = new System.Windows.Forms.Button();
            this.AbsoluteOffsetGroupBox = new System.Windows.Forms.GroupBox();
            this.OffsetRadioButton = new System.Windows.Forms.RadioButton();
            this.PositionGroupBox = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.DynMoveErrorProvider)).BeginInit();
            this.ReferencePointGroupBox.SuspendLayout();
            this.AbsoluteOffsetGroupBox.SuspendLayout();
            this.PositionGroupBox.SuspendLayout();
            this.SuspendLayout();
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
            // r8Button
            // 
            this.r8Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r8Button.Enabled = false;
            this.r8Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r8Button.FlatAppearance.BorderSize = 0;
            this.r8Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r8Button.Location = new System.Drawing.Point(67, 66);
            this.r8Button.Name = "r8Button";
            this.r8Button.Size = new System.Drawing.Size(10, 9);
            this.r8Button.TabIndex = 8;
            this.r8Button.UseVisualStyleBackColor = false;
            this.r8Button.Click += new System.EventHandler(this.r8Button_Click);
            // 
            // r7Button
            // 
            this.r7Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r7Button.Enabled = false;
            this.r7Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r7Button.FlatAppearance.BorderSize = 0;
            this.r7Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r7Button.Location = new System.Drawing.Point(12, 66);
            this.r7Button.Name = "r7Button";
            this.r7Button.Size = new System.Drawing.Size(10, 9);
            this.r7Button.TabIndex = 7;
            this.r7Button.UseVisualStyleBackColor = false;
            this.r7Button.Click += new System.EventHandler(this.r7Button_Click);
            // 
            // r6Button
            // 
            this.r6Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r6Button.Enabled = false;
            this.r6Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r6Button.FlatAppearance.BorderSize = 0;
            this.r6Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r6Button.Location = new System.Drawing.Point(124, 43);
            this.r6Button.Name = "r6Button";
            this.r6Button.Size = new System.Drawing.Size(10, 9);
            this.r6Button.TabIndex = 6;
            this.r6Button.UseVisualStyleBackColor = false;
            this.r6Button.Click += new System.EventHandler(this.r6Button_Click);
            // 
            // r5Button
            // 
            this.r5Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r5Button.Enabled = false;
            this.r5Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r5Button.FlatAppearance.BorderSize = 0;
            this.r5Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r5Button.Location = new System.Drawing.Point(67, 43);
            this.r5Button.Name = "r5Button";
            this.r5Button.Size = new System.Drawing.Size(10, 9);
            this.r5Button.TabIndex = 5;
            this.r5Button.UseVisualStyleBackColor = false;
            this.r5Button.Click += new System.EventHandler(this.r5Button_Click);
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
            // DynMoveErrorProvider
            // 
            this.DynMoveErrorProvider.ContainerControl = this;
            // 
            // r4Button
            // 
            this.r4Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r4Button.Enabled = false;
            this.r4Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r4Button.FlatAppearance.BorderSize = 0;
            this.r4Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r4Button.Location = new System.Drawing.Point(12, 43);
            this.r4Button.Name = "r4Button";
            this.r4Button.Size = new System.Drawing.Size(10, 9);
            this.r4Button.TabIndex = 4;
            this.r4Button.UseVisualStyleBackColor = false;
            this.r4Button.Click += new System.EventHandler(this.r4Button_Click);
            // 
            // r3Button
            // 
            this.r3Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r3Button.Enabled = false;
            this.r3Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r3Button.FlatAppearance.BorderSize = 0;
            this.r3Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r3Button.Location = new System.Drawing.Point(124, 21);
            this.r3Button.Name = "r3Button";
            this.r3Button.Size = new System.Drawing.Size(10, 9);
            this.r3Button.TabIndex = 3;
            this.r3Button.UseVisualStyleBackColor = false;
            this.r3Button.Click += new System.EventHandler(this.r3Button_Click);
            // 
            // r2Button
            // 
            this.r2Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r2Button.Enabled = false;
            this.r2Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r2Button.FlatAppearance.BorderSize = 0;
            this.r2Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r2Button.Location = new System.Drawing.Point(67, 21);
            this.r2Button.Name = "r2Button";
            this.r2Button.Size = new System.Drawing.Size(10, 9);
            this.r2Button.TabIndex = 2;
            this.r2Button.UseVisualStyleBackColor = false;
            this.r2Button.Click += new System.EventHandler(this.r2Button_Click);
            // 
            // r1Button
            // 
            this.r1Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r1Button.Enabled = false;
            this.r1Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r1Button.FlatAppearance.BorderSize = 0;
            this.r1Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r1Button.ForeColor = System.Drawing.SystemColors.Control;
            this.r1Button.Location = new System.Drawing.Point(12, 21);
            this.r1Button.Name = "r1Button";
            this.r1Button.Size = new System.Drawing.Size(10, 9);
            this.r1Button.TabIndex = 1;
            this.r1Button.UseVisualStyleBackColor = false;
            this.r1Button.Click += new System.EventHandler(this.r1Button_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(16, 18);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(113, 52);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(84, 255);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(70, 22);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // AbsoluteRadioButton
            // 
            this.AbsoluteRadioButton.AutoSize = true;
            this.AbsoluteRadioButton.Location = new System.Drawing.Point(67, 17);
            this.AbsoluteRadioButton.Name = "AbsoluteRadioButton";
            this.AbsoluteRadioButton.Size = new System.Drawing.Size(66, 17);
            this.AbsoluteRadioButton.TabIndex = 1;
            this.AbsoluteRadioButton.Text = "Absolute";
            this.AbsoluteRadioButton.UseVisualStyleBackColor = true;
            this.AbsoluteRadioButton.CheckedChanged += new System.EventHandler(this.AbsoluteRadioButton_CheckedChanged);
            // 
            // OkButton
            // 
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkButton.Location = new System.Drawing.Point(7, 255);
            this.OkButton.Name = "OkButton";
            this.OkButton.Size = new System.Drawing.Size(70, 22);
            this.OkButton.TabIndex = 3;
            this.OkButton.Text = "&Ok";
            this.OkButton.UseVisualStyleBackColor = true;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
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
            // ReferencePointGroupBox
            // 
            this.ReferencePointGroupBox.Controls.Add(this.r9Button);
            this.ReferencePointGroupBox.Controls.Add(this.r8Button);
            this.ReferencePointGroupBox.Controls.Add(this.r7Button);
            this.ReferencePointGroupBox.Controls.Add(this.r6Button);
            this.ReferencePointGroupBox.Controls.Add(this.r5Button);
            this.ReferencePointGroupBox.Controls.Add(this.r4Button);
            this.ReferencePointGroupBox.Controls.Add(this.r3Button);
            this.ReferencePointGroupBox.Controls.Add(this.r2Button);
            this.ReferencePointGroupBox.Controls.Add(this.r1Button);
            this.ReferencePointGroupBox.Controls.Add(this.groupBox1);
            this.ReferencePointGroupBox.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.ReferencePointGroupBox.Location = new System.Drawing.Point(7, 162);
            this.ReferencePointGroupBox.Name = "ReferencePointGroupBox";
            this.ReferencePointGroupBox.Size = new System.Drawing.Size(147, 84);
            this.ReferencePointGroupBox.TabIndex = 2;
            this.ReferencePointGroupBox.TabStop = false;
            this.ReferencePointGroupBox.Text = "Reference point";
            // 
            // r9Button
            // 
            this.r9Button.BackColor = System.Drawing.SystemColors.ControlDark;
            this.r9Button.Enabled = false;
            this.r9Button.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.r9Button.FlatAppearance.BorderSize = 0;
            this.r9Button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.r9Button.Location = new System.Drawing.Point(124, 66);
            this.r9Button.Name = "r9Button";
            this.r9Button.Size = new System.Drawing.Size(10, 9);
            this.r9Button.TabIndex = 9;
            this.r9Button.UseVisualStyleBackColor = false;
            this.r9Button.Click += new System.EventHandler(this.r9Button_Click);
            // 
            // AbsoluteOffsetGroupBox
            // 
            this.AbsoluteOffsetGroupBox.Controls.Add(this.OffsetRadioButton);
            this.AbsoluteOffsetGroupBox.Controls.Add(this.AbsoluteRadioButton);
            this.AbsoluteOffsetGroupBox.Location = new System.Drawing.Point(7, 114);
            this.AbsoluteOffsetGroupBox.Name = "AbsoluteOffsetGroupBox";
            this.AbsoluteOffsetGroupBox.Size = new System.Drawing.Size(147, 43);
            this.AbsoluteOffsetGroupBox.TabIndex = 1;
            this.AbsoluteOffsetGroupBox.TabStop = false;
            this.AbsoluteOffsetGroupBox.Text = "Mode";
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
            // PositionGroupBox
            // 
            this.PositionGroupBox.Controls.Add(this.ZPositionMaskedTextBox);
            this.PositionGroupBox.Controls.Add(this.YPositionMaskedTextBox);
            this.PositionGroupBox.Controls.Add(this.XPositionMaskedTextBox);
            this.PositionGroupBox.Controls.Add(this.YPositionLabel);
            this.PositionGroupBox.Controls.Add(this.XPositionLabel);
            this.PositionGroupBox.Controls.Add(this.ZPositionLabel);
            this.PositionGroupBox.Location = new System.Drawing.Point(7, 4);
            this.PositionGroupBox.Name = "PositionGroupBox";
            this.PositionGroupBox.Size = new System.Drawing.Size(147, 103);
            this.PositionGroupBox.TabIndex = 0;
            this.PositionGroupBox.TabStop = false;
            this.PositionGroupBox.Text = "Offset";
            // 
            // DynMove
            // 
            this.AcceptButton = this.OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(163, 282);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.OkButton);
            this.Controls.Add(this.ReferencePointGroupBox);
            this.Controls.Add(this.AbsoluteOffsetGroupBox);
            this.Controls.Add(this.PositionGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynMove";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move";
            this.Load += new System.EventHandler(this.DynMove_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DynMoveErrorProvider)).EndInit();
            this.ReferencePointGroupBox.ResumeLayout(false);
            this.AbsoluteOffsetGroupBox.ResumeLayout(false);
            this.AbsoluteOffsetGroupBox.PerformLayout();
            this.PositionGroupBox.ResumeLayout(false);
            this.PositionGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        public DynMove()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each midpoint is the minimum plus half the span. For example, a box from (0,0) to (10,4)
        /// gives r1 (0,4), r2 (5,4), r5 (5,2) and r9 (10,0). The selection starts at r7, but the
        /// grid stays disabled until Absolute mode is chosen.
        /// </summary>
        public DynMove(object p, double Xmin, double Ymin, double Zmin,
            double Xmax, double Ymax, double Zmax)
        {
            InitializeComponent();
            parent = p;
            r1 = new RefPoint(Xmin, Ymax, Zmin);
            r2 = new RefPoint(Xmin + (Xmax - Xmin) / 2, Ymax, Zmax);
            r3 = new RefPoint(Xmax, Ymax, 0.0);
            r4 = new RefPoint(Xmin, Ymin + (Ymax - Ymin) / 2, 0.0);
            r5 = new RefPoint(Xmin + (Xmax - Xmin) / 2, Ymin + (Ymax - Ymin) / 2, 0.0);
            r6 = new RefPoint(Xmax, Ymin + (Ymax - Ymin) / 2, 0.0);
            r7 = new RefPoint(Xmin, Ymin, 0.0);
            r8 = new RefPoint(Xmin + (Xmax - Xmin) / 2, Ymin, 0.0);
            r9 = new RefPoint(Xmax, Ymin, 0.0);
            XOffset = 0;
            YOffset = 0;
            ZOffset = 0;
            defaultColor = this.r1Button.BackColor;
            refPoints = new RefPoint[9];
            refPoints[0] = new RefPoint(this.r1Button, false);
            refPoints[1] = new RefPoint(this.r2Button, false);
            refPoints[2] = new RefPoint(this.r3Button, false);
            refPoints[3] = new RefPoint(this.r4Button, false);
            refPoints[4] = new RefPoint(this.r5Button, false);
            refPoints[5] = new RefPoint(this.r6Button, false);
            refPoints[6] = new RefPoint(this.r7Button, false);
            refPoints[7] = new RefPoint(this.r8Button, false);
            refPoints[8] = new RefPoint(this.r9Button, false);
            previousRefPoint = this.r7Button;
            selectedRefPoint = this.r7;
            previousSelectedRefPoint = this.r7;
        }
        /// <summary>
        /// Returns the point chosen in the grid, which stays r7 until another is clicked. The
        /// parameterless constructor leaves it null.
        /// </summary>
        public RefPoint SelectedRefPoint
        {
            get
            {
                return selectedRefPoint; 
            }
        }

        /// <summary>
        /// Shows the current offsets with three decimals (0 becomes "0.000") and selects the X text
        /// so that typing replaces it.
        /// </summary>
        private void DynMove_Load(object sender, EventArgs e)
        {
            XPositionMaskedTextBox.Text = string.Format("{0:F3}", XOffset);
            YPositionMaskedTextBox.Text = string.Format("{0:F3}", YOffset);
            ZPositionMaskedTextBox.Text = "";
            XPositionMaskedTextBox.SelectAll();
        }

        /// <summary>
        /// Enables or disables the grid and highlights one button. A non-null sender is the clicked
        /// button, whose point the click handler has already stored in selectedRefPoint. A null
        /// sender comes from the mode switch and means the remembered button and point are
        /// restored.
        /// </summary>
        private void ActivateRefPoint(bool activate, Object sender)
        {
            // Casting null to Button yields null, so the mode-switch calls get through this line.
            Button b = (Button)sender;
            if (activate)
            {
                if (sender != null)
                {
                    previousRefPoint = b;
                    previousSelectedRefPoint = selectedRefPoint;
                }
                else
                {
                    b = previousRefPoint;
                    selectedRefPoint = previousSelectedRefPoint;
                }
                this.ReferencePointGroupBox.ForeColor = this.PositionGroupBox.ForeColor;
            }
            else
            {
                // When deactivating, b is null, so the loop below matches no button and every
                // button reverts to the default colour.
                this.ReferencePointGroupBox.ForeColor = Color.Gray;
                XPositionMaskedTextBox.Text = string.Format("{0:F3}", XOffset);
                YPositionMaskedTextBox.Text = string.Format("{0:F3}", YOffset);
                ZPositionMaskedTextBox.Text = "";
            }
            foreach (RefPoint rp in refPoints)
            {
                if (activate)
                {
                    rp.refbutton.Enabled = true;
                }
                else
                {
                    rp.refbutton.Enabled = false;
                }
                // The matching button turns red and the boxes show its point's X and Y,
                // overwriting whatever the user had typed.
                if (rp.refbutton == b)
                {
                    rp.refbutton.BackColor = Color.Red;
                    rp.selected = true;
                    XPositionMaskedTextBox.Text = string.Format("{0:F3}", selectedRefPoint.X);
                    YPositionMaskedTextBox.Text = string.Format("{0:F3}", selectedRefPoint.Y);
                    ZPositionMaskedTextBox.Text = "";                   
                }
                else
                {
                    rp.refbutton.BackColor = this.defaultColor;
                    rp.selected = false;
                }
            }
        }

        /// <summary>
        /// Each grid handler stores its point before calling ActivateRefPoint, because that method
        /// copies selectedRefPoint into previousSelectedRefPoint.
        /// </summary>
        private void r1Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r1;
            this.ActivateRefPoint(true, sender);
        }

        private void r2Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r2;
            this.ActivateRefPoint(true, sender);
        }

        private void r3Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r3;
            this.ActivateRefPoint(true, sender);
        }

        private void r4Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r4;
            this.ActivateRefPoint(true, sender);
        }

        private void r5Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r5;
            this.ActivateRefPoint(true, sender);
        }

        private void r6Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r6;
            this.ActivateRefPoint(true, sender);
        }

        private void r7Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r7;
            this.ActivateRefPoint(true, sender);
        }

        private void r8Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r8;
            this.ActivateRefPoint(true, sender);
        }

        private void r9Button_Click(object sender, EventArgs e)
        {
            selectedRefPoint = r9;
            this.ActivateRefPoint(true, sender);
        }

        /// <summary>
        /// Only the Absolute button is wired to this handler. Choosing Offset unchecks Absolute,
        /// which also raises this event and takes the else branch.
        /// </summary>
        private void AbsoluteRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (AbsoluteRadioButton.Checked)
            {
                PositionGroupBox.Text = "Absolute position";
                ActivateRefPoint(true, null);
            }
            else
            {
                PositionGroupBox.Text = "Offset";
                ActivateRefPoint(false, null);
            }
        }

        /// <summary>
        /// Clear removes every error shown by the provider, not only the one on this box.
        /// </summary>
        private void XPositionMaskedTextBox_Validated(object sender, EventArgs e)
        {
            DynMoveErrorProvider.Clear();
        }

        /// <summary>
        /// If parsing fails, TryParse has already set XOffset to 0, and cancelling keeps focus in
        /// the box until its text parses. The Cancel button skips this check because its
        /// CausesValidation is false.
        /// </summary>
        private void XPositionMaskedTextBox_Validating(object sender, CancelEventArgs e)
        {
            bool success = false;
            success = double.TryParse(XPositionMaskedTextBox.Text, out XOffset);
            if (!success)
            {
                e.Cancel = true;
                XPositionMaskedTextBox.SelectAll();
                this.DynMoveErrorProvider.SetError(this.XPositionMaskedTextBox, "Invalid X offset.");
            }
        }

        private void YPositionMaskedTextBox_Validated(object sender, EventArgs e)
        {
            DynMoveErrorProvider.Clear();
        }

        private void YPositionMaskedTextBox_Validating(object sender, CancelEventArgs e)
        {
            bool success = false;
            success = double.TryParse(YPositionMaskedTextBox.Text, out YOffset);
            if (!success)
            {
                e.Cancel = true;
                YPositionMaskedTextBox.SelectAll();
                this.DynMoveErrorProvider.SetError(this.YPositionMaskedTextBox, "Invalid Y offset.");
            }
        }

        /// <summary>
        /// ValidateChildren reparses both boxes into XOffset and YOffset, so the subtraction uses
        /// the final text. For example, with the selected point at (10, 20), boxes reading 15 and
        /// 25 give offsets of 5 and 5. In Offset mode the parsed values are used unchanged.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // Closed first: Mono validates every box again on closing, which would undo the
            // conversion below.
            Close();
            this.ValidateChildren();
            if (AbsoluteRadioButton.Checked)
            {
                XOffset = XOffset - selectedRefPoint.X;
                YOffset = YOffset - selectedRefPoint.Y;
                ZOffset = 0;
            }
        }

        private void XPositionMaskedTextBox_Enter(object sender, EventArgs e)
        {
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

    }
}
