namespace ArtControlLibrary
{
    partial class SortedListControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SortedListControl));
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.treeViewList = new System.Windows.Forms.TreeView();
            this.listboxToolStrip = new System.Windows.Forms.ToolStrip();
            this.categoryToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.alphabeticalToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.groupBox.SuspendLayout();
            this.listboxToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox.Controls.Add(this.treeViewList);
            this.groupBox.Controls.Add(this.listboxToolStrip);
            this.groupBox.Controls.Add(this.addButton);
            this.groupBox.Controls.Add(this.deleteButton);
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(205, 326);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            // 
            // treeViewList
            // 
            this.treeViewList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewList.Location = new System.Drawing.Point(6, 43);
            this.treeViewList.Name = "treeViewList";
            this.treeViewList.Size = new System.Drawing.Size(192, 244);
            this.treeViewList.TabIndex = 1;
            this.treeViewList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewList_AfterSelect);
            // 
            // listboxToolStrip
            // 
            this.listboxToolStrip.AllowMerge = false;
            this.listboxToolStrip.AutoSize = false;
            this.listboxToolStrip.CanOverflow = false;
            this.listboxToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.listboxToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.categoryToolStripButton,
            this.alphabeticalToolStripButton});
            this.listboxToolStrip.Location = new System.Drawing.Point(3, 16);
            this.listboxToolStrip.Name = "listboxToolStrip";
            this.listboxToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.listboxToolStrip.Size = new System.Drawing.Size(199, 25);
            this.listboxToolStrip.TabIndex = 0;
            this.listboxToolStrip.Text = "toolStrip1";
            // 
            // categoryToolStripButton
            // 
            this.categoryToolStripButton.Checked = true;
            this.categoryToolStripButton.CheckOnClick = true;
            this.categoryToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.categoryToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.categoryToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("categoryToolStripButton.Image")));
            this.categoryToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.categoryToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.categoryToolStripButton.Name = "categoryToolStripButton";
            this.categoryToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.categoryToolStripButton.ToolTipText = "Categorized";
            // 
            // alphabeticalToolStripButton
            // 
            this.alphabeticalToolStripButton.CheckOnClick = true;
            this.alphabeticalToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.alphabeticalToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("alphabeticalToolStripButton.Image")));
            this.alphabeticalToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.alphabeticalToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.alphabeticalToolStripButton.Name = "alphabeticalToolStripButton";
            this.alphabeticalToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.alphabeticalToolStripButton.ToolTipText = "Alphabetical";
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addButton.Location = new System.Drawing.Point(19, 294);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(80, 22);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "&Add...";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteButton.Location = new System.Drawing.Point(106, 294);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(80, 22);
            this.deleteButton.TabIndex = 3;
            this.deleteButton.Text = "Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // SortedListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox);
            this.Name = "SortedListControl";
            this.Size = new System.Drawing.Size(205, 326);
            this.groupBox.ResumeLayout(false);
            this.listboxToolStrip.ResumeLayout(false);
            this.listboxToolStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.ToolStrip listboxToolStrip;
        private System.Windows.Forms.ToolStripButton categoryToolStripButton;
        private System.Windows.Forms.ToolStripButton alphabeticalToolStripButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.TreeView treeViewList;
    }
}
