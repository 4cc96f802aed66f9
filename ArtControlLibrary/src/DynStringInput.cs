using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>
    /// Asks for one line of text; the form's Text is the prompt. OK raises Validating on the form
    /// first: a handler that cancels keeps the dialog open and shows ErrorMessage with the value.
    /// </summary>
    public class DynStringInput : Form
    {
        #region Form
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Label labelError;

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
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.labelError = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxValue
            // 
            this.textBoxValue.Location = new System.Drawing.Point(12, 12);
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.Size = new System.Drawing.Size(260, 20);
            this.textBoxValue.TabIndex = 0;
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(12, 40);
            this.labelError.Name = "labelError";
            this.labelError.TabIndex = 3;
            this.labelError.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(114, 64);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(77, 22);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(195, 64);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(77, 22);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DynStringInput
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 98);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynStringInput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public DynStringInput()
        {
            InitializeComponent();
        }

        #region Private Event Handlers
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Validating is raised on the form itself, not on the text box; a handler refuses the
            // value by setting Cancel.
            CancelEventArgs args = new CancelEventArgs();
            OnValidating(args);
            if (args.Cancel)
            {
                // A null ErrorMessage leaves only a space before the value.
                labelError.Text = ErrorMessage + " " + Value;
                labelError.Visible = true;
                return;
            }
            // OK has no DialogResult of its own, so the dialog closes only here, once validation
            // passes.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// The text entered.
        /// </summary>
        public string Value
        {
            get { return textBoxValue.Text; }
            set { textBoxValue.Text = value; }
        }

        /// <summary>
        /// Shown, followed by the value, when validation refuses the value.
        /// </summary>
        public string ErrorMessage { get; set; }
        #endregion
    }
}
