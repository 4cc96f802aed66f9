using System;
using System.ComponentModel;
using System.Windows.Forms;
using ArtControlLibrary;

namespace ArtToolPath
{
    public partial class DynTemplateForm2
    {
        private System.ComponentModel.IContainer components = null;
        private Button templateNameButton;
        private Button deleteNameButton;
        private TabbedPropertyGrid propertyGrid2;
        private Button okNameInputButton;
        private Button cancelNameInputButton;
        private Button adjustArrowButton;
        private ContextMenuStrip contextMenu;
        private ToolStripSeparator contextMenuSeparator;
        private ToolStripMenuItem contextMenuKeyboardEntry;
        public ComboBox templateComboBox;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Designer Methods

        /// <summary>
        /// Initialises the component
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.templateNameButton = new Button();
            this.templateComboBox = new ComboBox();
            this.deleteNameButton = new Button();
            this.propertyGrid2 = new TabbedPropertyGrid();
            this.okNameInputButton = new Button();
            this.cancelNameInputButton = new Button();
            this.adjustArrowButton = new Button();
            this.contextMenu = new ContextMenuStrip(components);
            this.contextMenuSeparator = new ToolStripSeparator();
            this.contextMenuKeyboardEntry = new ToolStripMenuItem();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // templateNameButton
            // 
            this.templateNameButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.templateNameButton.Enabled = false;
            this.templateNameButton.Location = new System.Drawing.Point(426, 42);
            this.templateNameButton.Name = "templateNameButton";
            this.templateNameButton.Size = new System.Drawing.Size(100, 22);
            this.templateNameButton.TabIndex = 3;
            this.templateNameButton.Text = "Delete Template";
            this.templateNameButton.UseVisualStyleBackColor = true;
            this.templateNameButton.Click += (sender, e) => deleteTemplate();
            // 
            // templateComboBox
            // 
            this.templateComboBox.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.templateComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.templateComboBox.FormattingEnabled = true;
            this.templateComboBox.Location = new System.Drawing.Point(13, 12);
            this.templateComboBox.Name = "templateSelector";
            this.templateComboBox.Size = new System.Drawing.Size(350, 21);
            this.templateComboBox.Sorted = true;
            this.templateComboBox.TabIndex = 0;
            this.templateComboBox.SelectedIndexChanged += new EventHandler(this.templateComboBox_SelectedIndexChanged);
            this.templateComboBox.KeyDown += (sender, e) =>
                {
                    if (e.KeyCode == Keys.Delete && templateNameButton.Enabled)
                        deleteTemplate();
                };
            // 
            // deleteNameButton
            // 
            this.deleteNameButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.deleteNameButton.Location = new System.Drawing.Point(426, 12);
            this.deleteNameButton.Name = "deleteNameButton";
            this.deleteNameButton.Size = new System.Drawing.Size(100, 22);
            this.deleteNameButton.TabIndex = 2;
            this.deleteNameButton.Text = "Edit Template...";
            this.deleteNameButton.UseVisualStyleBackColor = true;
            this.deleteNameButton.Click += new EventHandler(this.templateButton_Click);
            // 
            // propertyGrid2
            // 
            this.propertyGrid2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.propertyGrid2.ExpandOnTab = true;
            this.propertyGrid2.Location = new System.Drawing.Point(13, 42);
            this.propertyGrid2.Name = "templatePropertyGrid";
            this.propertyGrid2.Size = new System.Drawing.Size(350, 209);
            this.propertyGrid2.TabIndex = 1;
            this.propertyGrid2.ToolbarVisible = false;
            // 
            // okNameInputButton
            // 
            this.okNameInputButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okNameInputButton.DialogResult = DialogResult.Cancel;
            this.okNameInputButton.Location = new System.Drawing.Point(426, 229);
            this.okNameInputButton.Name = "okNameInputButton";
            this.okNameInputButton.Size = new System.Drawing.Size(100, 22);
            this.okNameInputButton.TabIndex = 6;
            this.okNameInputButton.Text = "Cancel";
            this.okNameInputButton.UseVisualStyleBackColor = true;
            this.okNameInputButton.Click += new EventHandler((s, ev) =>
            {
                _ok = false;
                Close();
            });
            // 
            // cancelNameInputButton
            // 
            this.cancelNameInputButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.cancelNameInputButton.DialogResult = DialogResult.OK;
            this.cancelNameInputButton.Location = new System.Drawing.Point(426, 199);
            this.cancelNameInputButton.Name = "cancelNameInputButton";
            this.cancelNameInputButton.Size = new System.Drawing.Size(100, 22);
            this.cancelNameInputButton.TabIndex = 5;
            this.cancelNameInputButton.Text = "OK";
            this.cancelNameInputButton.UseVisualStyleBackColor = true;
            this.cancelNameInputButton.Click += new EventHandler((s, ev) =>
            {
                _ok = true;
                Close();
            });
            // 
            // adjustArrowButton
            // 
            this.adjustArrowButton.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.adjustArrowButton.Location = new System.Drawing.Point(426, 71);
            this.adjustArrowButton.Name = "adjustArrowButton";
            this.adjustArrowButton.Size = new System.Drawing.Size(100, 23);
            this.adjustArrowButton.TabIndex = 4;
            this.adjustArrowButton.Text = "Place Drills...";
            this.adjustArrowButton.UseVisualStyleBackColor = true;
            this.adjustArrowButton.Click += new EventHandler(this.growDrillCirclesButton_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.contextMenuSeparator,
            this.contextMenuKeyboardEntry});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(164, 32);
            // 
            // contextMenuSeparator
            // 
            this.contextMenuSeparator.Name = "contextMenuSeparator";
            this.contextMenuSeparator.Size = new System.Drawing.Size(160, 6);
            // 
            // contextMenuKeyboardEntry
            // 
            this.contextMenuKeyboardEntry.Name = "contextMenuKeyboardEntry";
            this.contextMenuKeyboardEntry.Size = new System.Drawing.Size(163, 22);
            this.contextMenuKeyboardEntry.Text = "Keyboard Entry...";
            this.contextMenuKeyboardEntry.Click += (sender, e) =>
                {
                    if (_drillSelection != null && (_movingArrow || _movingFullScale))
                    {
                        OpenToolControls(@"/DS,MI,KB");
                    }
                    ShowDialog();
                };
            // 
            // DynTemplateForm2
            // 
            this.AcceptButton = this.cancelNameInputButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.okNameInputButton;
            this.ClientSize = new System.Drawing.Size(538, 262);
            this.ControlBox = false;
            this.Controls.Add(this.adjustArrowButton);
            this.Controls.Add(this.templateNameButton);
            this.Controls.Add(this.templateComboBox);
            this.Controls.Add(this.deleteNameButton);
            this.Controls.Add(this.propertyGrid2);
            this.Controls.Add(this.okNameInputButton);
            this.Controls.Add(this.cancelNameInputButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynTemplateForm2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create ToolPath...";
            this.Load += new System.EventHandler(this.DynTemplateForm2_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DynTemplateForm2_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynTemplateForm2_FormClosing);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
