namespace ArtSelect {
    partial class DynLayerManager {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.layerManagerContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.layersDataGridView = new System.Windows.Forms.DataGridView();
            this.layerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.layerVisible = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.layerLocked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.layerImport = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.layerHierarchy = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.layerInvert = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.layerTemplate = new ArtControlLibrary.DataGridViewComboBoxCustomColumn();
            this.templateMapItemWithStyleBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.layerInfoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.layersTabControl = new System.Windows.Forms.TabControl();
            this.jobLayers = new System.Windows.Forms.TabPage();
            this.systemLayers = new System.Windows.Forms.TabPage();
            this.importedLayers = new System.Windows.Forms.TabPage();
            this.layerManagerToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.layerManagerContextMenuStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layersDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateMapItemWithStyleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layerInfoBindingSource)).BeginInit();
            this.layersTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // layerManagerContextMenuStrip
            // 
            this.layerManagerContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameToolStripMenuItem});
            this.layerManagerContextMenuStrip.Name = "layerManagerContextMenuStrip";
            this.layerManagerContextMenuStrip.Size = new System.Drawing.Size(149, 26);
            this.layerManagerContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.layerManagerContextMenuStrip_Opening);
            // 
            // renameToolStripMenuItem
            // 
            this.renameToolStripMenuItem.Name = "renameToolStripMenuItem";
            this.renameToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.renameToolStripMenuItem.Text = "&Rename Layer";
            this.renameToolStripMenuItem.Click += new System.EventHandler(this.renameToolStripMenuItem_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(295, 302);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "&OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(376, 302);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.layersDataGridView);
            this.groupBox1.Controls.Add(this.layersTabControl);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(722, 284);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // layersDataGridView
            // 
            this.layersDataGridView.AllowUserToResizeRows = false;
            this.layersDataGridView.AutoGenerateColumns = false;
            this.layersDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.layersDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.layerName,
            this.layerVisible,
            this.layerLocked,
            this.layerImport,
            this.layerHierarchy,
            this.layerInvert,
            this.layerTemplate});
            this.layersDataGridView.ContextMenuStrip = this.layerManagerContextMenuStrip;
            this.layersDataGridView.DataSource = this.layerInfoBindingSource;
            this.layersDataGridView.Location = new System.Drawing.Point(5, 43);
            this.layersDataGridView.Margin = new System.Windows.Forms.Padding(1);
            this.layersDataGridView.Name = "layersDataGridView";
            this.layersDataGridView.Size = new System.Drawing.Size(714, 237);
            this.layersDataGridView.TabIndex = 4;
            this.layersDataGridView.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.layersDataGridView_UserDeletingRow);
            this.layersDataGridView.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.layersDataGridView_CellValidated);
            this.layersDataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.layersDataGridView_CellFormatting);
            this.layersDataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.layersDataGridView_CellValidating);
            this.layersDataGridView.RowValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.layersDataGridView2_RowValidated);
            this.layersDataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.layersDataGridView2_CellClick);
            this.layersDataGridView.CellErrorTextNeeded += new System.Windows.Forms.DataGridViewCellErrorTextNeededEventHandler(this.layersDataGridView_CellErrorTextNeeded);
            this.layersDataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.layersDataGridView_EditingControlShowing);
            this.layersDataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.layersDataGridView2_DataError);
            this.layersDataGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.layersDataGridView_KeyDown);
            this.layersDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.layersDataGridView_CellContentClick);
            // 
            // layerName
            // 
            this.layerName.DataPropertyName = "Name";
            this.layerName.HeaderText = "Name";
            this.layerName.Name = "layerName";
            this.layerName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.layerName.Width = 170;
            // 
            // layerVisible
            // 
            this.layerVisible.DataPropertyName = "Visible";
            this.layerVisible.HeaderText = "Visible";
            this.layerVisible.Name = "layerVisible";
            this.layerVisible.Width = 60;
            // 
            // layerLocked
            // 
            this.layerLocked.DataPropertyName = "Locked";
            this.layerLocked.HeaderText = "Locked";
            this.layerLocked.Name = "layerLocked";
            this.layerLocked.Width = 60;
            // 
            // layerImport
            // 
            this.layerImport.DataPropertyName = "Import";
            this.layerImport.HeaderText = "Import";
            this.layerImport.Name = "layerImport";
            this.layerImport.Width = 60;
            // 
            // layerHierarchy
            // 
            this.layerHierarchy.DataPropertyName = "Hierarchy";
            this.layerHierarchy.HeaderText = "Hierarchy";
            this.layerHierarchy.Name = "layerHierarchy";
            this.layerHierarchy.Width = 60;
            // 
            // layerInvert
            // 
            this.layerInvert.DataPropertyName = "InvertShapes";
            this.layerInvert.HeaderText = "InvertShapes";
            this.layerInvert.Name = "layerInvert";
            this.layerInvert.Width = 60;
            // 
            // layerTemplate
            // 
            this.layerTemplate.DataPropertyName = "ToolpathingTemplate";
            this.layerTemplate.DataSource = this.templateMapItemWithStyleBindingSource;
            this.layerTemplate.DisplayMember = "Name";
            this.layerTemplate.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.layerTemplate.HeaderText = "ToolpathingTemplate";
            this.layerTemplate.Name = "layerTemplate";
            this.layerTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.layerTemplate.ValueMember = "Name";
            this.layerTemplate.Width = 180;
            // 
            // templateMapItemWithStyleBindingSource
            // 
            this.templateMapItemWithStyleBindingSource.AllowNew = true;
            this.templateMapItemWithStyleBindingSource.DataSource = typeof(ArtSelect.TemplateMapItemWithStyle);
            this.templateMapItemWithStyleBindingSource.Filter = "";
            // The list is not sortable yet (no data source): .NET skips such a sort, Mono throws.
            if (this.templateMapItemWithStyleBindingSource.SupportsSorting)
                this.templateMapItemWithStyleBindingSource.Sort = "Category ASC, Name ASC";
            this.templateMapItemWithStyleBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.templateMapItemWithStyleBindingSource_AddingNew);
            // 
            // layerInfoBindingSource
            // 
            this.layerInfoBindingSource.AllowNew = true;
            this.layerInfoBindingSource.DataSource = typeof(ArtSelect.LayerInfo);
            this.layerInfoBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.layerInfoBindingSource_AddingNew);
            // 
            // layersTabControl
            // 
            this.layersTabControl.Controls.Add(this.jobLayers);
            this.layersTabControl.Controls.Add(this.systemLayers);
            this.layersTabControl.Controls.Add(this.importedLayers);
            this.layersTabControl.Location = new System.Drawing.Point(5, 20);
            this.layersTabControl.Name = "layersTabControl";
            this.layersTabControl.SelectedIndex = 0;
            this.layersTabControl.Size = new System.Drawing.Size(513, 22);
            this.layersTabControl.TabIndex = 3;
            this.layersTabControl.SelectedIndexChanged += new System.EventHandler(this.layersTabControl_SelectedIndexChanged);
            // 
            // jobLayers
            // 
            this.jobLayers.Location = new System.Drawing.Point(4, 22);
            this.jobLayers.Name = "jobLayers";
            this.jobLayers.Size = new System.Drawing.Size(505, 0);
            this.jobLayers.TabIndex = 2;
            this.jobLayers.Text = "Job Layers";
            this.jobLayers.UseVisualStyleBackColor = true;
            // 
            // systemLayers
            // 
            this.systemLayers.Location = new System.Drawing.Point(4, 22);
            this.systemLayers.Name = "systemLayers";
            this.systemLayers.Padding = new System.Windows.Forms.Padding(3);
            this.systemLayers.Size = new System.Drawing.Size(505, 0);
            this.systemLayers.TabIndex = 0;
            this.systemLayers.Text = "All layers";
            this.systemLayers.UseVisualStyleBackColor = true;
            // 
            // importedLayers
            // 
            this.importedLayers.Location = new System.Drawing.Point(4, 22);
            this.importedLayers.Name = "importedLayers";
            this.importedLayers.Padding = new System.Windows.Forms.Padding(3);
            this.importedLayers.Size = new System.Drawing.Size(505, 0);
            this.importedLayers.TabIndex = 1;
            this.importedLayers.Text = "Layers to be imported";
            this.importedLayers.UseVisualStyleBackColor = true;
            // 
            // layerManagerToolTip
            // 
            this.layerManagerToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            // 
            // DynLayerManager
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(746, 337);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DynLayerManager";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Layer Manager";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.DynTestForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynLayerManager_FormClosing);
            this.layerManagerContextMenuStrip.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layersDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateMapItemWithStyleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layerInfoBindingSource)).EndInit();
            this.layersTabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.TabControl layersTabControl;
        private System.Windows.Forms.TabPage systemLayers;
        private System.Windows.Forms.TabPage importedLayers;
        private System.Windows.Forms.TabPage jobLayers;
        private System.Windows.Forms.ToolTip layerManagerToolTip;
        private System.Windows.Forms.ContextMenuStrip layerManagerContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem renameToolStripMenuItem;
        private System.Windows.Forms.DataGridView layersDataGridView;
        private System.Windows.Forms.BindingSource layerInfoBindingSource;
        private System.Windows.Forms.BindingSource templateMapItemWithStyleBindingSource;
        private System.Windows.Forms.DataGridViewTextBoxColumn layerName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn layerVisible;
        private System.Windows.Forms.DataGridViewCheckBoxColumn layerLocked;
        private System.Windows.Forms.DataGridViewCheckBoxColumn layerImport;
        private System.Windows.Forms.DataGridViewCheckBoxColumn layerHierarchy;
        private System.Windows.Forms.DataGridViewCheckBoxColumn layerInvert;
        private ArtControlLibrary.DataGridViewComboBoxCustomColumn layerTemplate;
    }
}
