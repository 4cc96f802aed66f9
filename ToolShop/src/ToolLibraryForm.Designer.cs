using System;

    public sealed class ToolLibraryForm : global::System.Windows.Forms.Form {

        public ToolLibraryForm() {
            this.InitializeComponent();
        }
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.Button okButton;
        private global::System.Windows.Forms.DataGridView toolLibraryDataGridView;
        private global::System.Windows.Forms.BindingSource toolLibraryBindingSource;
        private global::System.Windows.Forms.GroupBox toolListGroupBox;
        private global::SettingsData.ToolShopDataSet toolShopDataSet;
        private global::SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter toolLibraryTableAdapter;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn toolColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn descriptionColumn;
        private global::System.Windows.Forms.DataGridViewCheckBoxColumn enabledColumn;
        private global::System.Windows.Forms.DataGridViewCheckBoxColumn activeColumn;
        private global::System.Windows.Forms.DataGridViewCheckBoxColumn showInformationBitmapColumn;
        private global::System.Windows.Forms.DataGridViewCheckBoxColumn showErrorBitmapColumn;
        private global::System.Windows.Forms.DataGridViewCheckBoxColumn loadedColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn loadedExpireTimeColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn activeInstancesColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn widthColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn heightColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn minWidthColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn maxWidthColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn minHeightColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn maxHeightColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn bitmapIndexColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn errorLibColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn errorBitmapIndexColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn errorUpdateTimeColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn loadedTimeColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn licenseTypeColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn licFileColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn minTimeColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn triggerColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn triggerDrawingColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn betaColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn tagColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn imageCountColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn imageIndexColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn imageLibColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn instanceUpdateTimeColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn activeMinuteColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn quitMinuteColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn limitedLifeColumn;
        private global::System.Windows.Forms.DataGridViewTextBoxColumn lifeLeftColumn;
        private global::System.Windows.Forms.DataGridViewCheckBoxColumn showIfToolColumn;
        private global::System.Windows.Forms.DataGridViewCheckBoxColumn invalidateOnActiveColumn;

        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new global::System.Windows.Forms.DataGridViewCellStyle();
            global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new global::System.Windows.Forms.DataGridViewCellStyle();
            global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new global::System.Windows.Forms.DataGridViewCellStyle();
            global::System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new global::System.Windows.Forms.DataGridViewCellStyle();
            this.toolLibraryBindingSource = new global::System.Windows.Forms.BindingSource(this.components);
            this.toolShopDataSet = new global::SettingsData.ToolShopDataSet();
            this.okButton = new global::System.Windows.Forms.Button();
            this.toolLibraryDataGridView = new global::System.Windows.Forms.DataGridView();
            this.toolColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descriptionColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.enabledColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.activeColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.showInformationBitmapColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.showErrorBitmapColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.loadedColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.loadedExpireTimeColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.activeInstancesColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.widthColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.heightColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minWidthColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxWidthColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minHeightColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxHeightColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bitmapIndexColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorLibColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorBitmapIndexColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.errorUpdateTimeColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.loadedTimeColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.licenseTypeColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.licFileColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minTimeColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.triggerColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.triggerDrawingColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.betaColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tagColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageCountColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageIndexColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.imageLibColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.instanceUpdateTimeColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.activeMinuteColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quitMinuteColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.limitedLifeColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lifeLeftColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
            this.showIfToolColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.invalidateOnActiveColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.toolListGroupBox = new global::System.Windows.Forms.GroupBox();
            this.toolLibraryTableAdapter = new global::SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter();
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolShopDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryDataGridView)).BeginInit();
            this.toolListGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolLibraryBindingSource
            // 
            this.toolLibraryBindingSource.DataMember = "ToolLibrary";
            this.toolLibraryBindingSource.DataSource = this.toolShopDataSet;
            // 
            // toolShopDataSet
            // 
            this.toolShopDataSet.DataSetName = "ToolShopDataSet";
            this.toolShopDataSet.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // okButton
            // 
            this.okButton.Anchor = global::System.Windows.Forms.AnchorStyles.Bottom;
            this.okButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Location = new global::System.Drawing.Point(349, 232);
            this.okButton.Name = "bdt";
            this.okButton.Size = new global::System.Drawing.Size(90, 23);
            this.okButton.TabIndex = 19;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new global::System.EventHandler(((object sender, global::System.EventArgs e) => {
                this.Validate();
                this.toolLibraryBindingSource.EndEdit();
                int updated = this.toolLibraryTableAdapter.Update(this.toolShopDataSet.ToolLibrary);
            }));
            // 
            // toolLibraryDataGridView
            // 
            this.toolLibraryDataGridView.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.toolLibraryDataGridView.AutoGenerateColumns = false;
            this.toolLibraryDataGridView.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.toolLibraryDataGridView.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
                    this.toolColumn,
                    this.descriptionColumn,
                    this.enabledColumn,
                    this.activeColumn,
                    this.showInformationBitmapColumn,
                    this.showErrorBitmapColumn,
                    this.loadedColumn,
                    this.loadedExpireTimeColumn,
                    this.activeInstancesColumn,
                    this.widthColumn,
                    this.heightColumn,
                    this.minWidthColumn,
                    this.maxWidthColumn,
                    this.minHeightColumn,
                    this.maxHeightColumn,
                    this.bitmapIndexColumn,
                    this.errorLibColumn,
                    this.errorBitmapIndexColumn,
                    this.errorUpdateTimeColumn,
                    this.loadedTimeColumn,
                    this.licenseTypeColumn,
                    this.licFileColumn,
                    this.minTimeColumn,
                    this.triggerColumn,
                    this.triggerDrawingColumn,
                    this.betaColumn,
                    this.tagColumn,
                    this.imageCountColumn,
                    this.imageIndexColumn,
                    this.imageLibColumn,
                    this.instanceUpdateTimeColumn,
                    this.activeMinuteColumn,
                    this.quitMinuteColumn,
                    this.limitedLifeColumn,
                    this.lifeLeftColumn,
                    this.showIfToolColumn,
                    this.invalidateOnActiveColumn});
            this.toolLibraryDataGridView.DataSource = this.toolLibraryBindingSource;
            this.toolLibraryDataGridView.Location = new global::System.Drawing.Point(6, 19);
            this.toolLibraryDataGridView.Name = "bdu";
            this.toolLibraryDataGridView.Size = new global::System.Drawing.Size(744, 181);
            this.toolLibraryDataGridView.TabIndex = 0;
            this.toolLibraryDataGridView.DataError += new global::System.Windows.Forms.DataGridViewDataErrorEventHandler(((object sender, global::System.Windows.Forms.DataGridViewDataErrorEventArgs e) => {
                if (typeof(global::System.Data.ConstraintException).IsInstanceOfType(e.Exception)) {
                    global::ArtMessageBox.MessageBoxEx.Show("Cannot Delete or Duplicate Data");
                    e.ThrowException = false;
                }
            }));
            // 
            // toolColumn
            // 
            this.toolColumn.DataPropertyName = "Tool";
            this.toolColumn.HeaderText = "Tool";
            this.toolColumn.Name = "bdy";
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.DataPropertyName = "Description";
            this.descriptionColumn.HeaderText = "Description";
            this.descriptionColumn.Name = "bdz";
            // 
            // enabledColumn
            // 
            this.enabledColumn.DataPropertyName = "Enabled";
            this.enabledColumn.HeaderText = "Enabled";
            this.enabledColumn.Name = "bea";
            this.enabledColumn.Visible = false;
            // 
            // activeColumn
            // 
            this.activeColumn.DataPropertyName = "Active";
            this.activeColumn.HeaderText = "Active";
            this.activeColumn.Name = "beb";
            this.activeColumn.Visible = false;
            // 
            // showInformationBitmapColumn
            // 
            this.showInformationBitmapColumn.DataPropertyName = "ShowInformationBitmap";
            this.showInformationBitmapColumn.HeaderText = "ShowInformationBitmap";
            this.showInformationBitmapColumn.Name = "bec";
            this.showInformationBitmapColumn.Visible = false;
            // 
            // showErrorBitmapColumn
            // 
            this.showErrorBitmapColumn.DataPropertyName = "ShowErrorBitmap";
            this.showErrorBitmapColumn.HeaderText = "ShowErrorBitmap";
            this.showErrorBitmapColumn.Name = "bed";
            this.showErrorBitmapColumn.Visible = false;
            // 
            // loadedColumn
            // 
            this.loadedColumn.DataPropertyName = "Loaded";
            this.loadedColumn.HeaderText = "Loaded";
            this.loadedColumn.Name = "bee";
            this.loadedColumn.Visible = false;
            // 
            // loadedExpireTimeColumn
            // 
            this.loadedExpireTimeColumn.DataPropertyName = "LoadedExpireTime";
            dataGridViewCellStyle1.Format = "yyyy/MM/dd  HH:mm";
            dataGridViewCellStyle1.NullValue = null;
            this.loadedExpireTimeColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.loadedExpireTimeColumn.HeaderText = "LoadedExpireTime";
            this.loadedExpireTimeColumn.Name = "bef";
            // 
            // activeInstancesColumn
            // 
            this.activeInstancesColumn.DataPropertyName = "ActiveInstances";
            this.activeInstancesColumn.HeaderText = "ActiveInstances";
            this.activeInstancesColumn.Name = "beg";
            this.activeInstancesColumn.Visible = false;
            // 
            // widthColumn
            // 
            this.widthColumn.DataPropertyName = "Width";
            this.widthColumn.HeaderText = "Width";
            this.widthColumn.Name = "beh";
            this.widthColumn.Visible = false;
            // 
            // heightColumn
            // 
            this.heightColumn.DataPropertyName = "Height";
            this.heightColumn.HeaderText = "Height";
            this.heightColumn.Name = "bei";
            this.heightColumn.Visible = false;
            // 
            // minWidthColumn
            // 
            this.minWidthColumn.DataPropertyName = "MinWidth";
            this.minWidthColumn.HeaderText = "MinWidth";
            this.minWidthColumn.Name = "bej";
            this.minWidthColumn.Visible = false;
            // 
            // maxWidthColumn
            // 
            this.maxWidthColumn.DataPropertyName = "MaxWidth";
            this.maxWidthColumn.HeaderText = "MaxWidth";
            this.maxWidthColumn.Name = "bek";
            this.maxWidthColumn.Visible = false;
            // 
            // minHeightColumn
            // 
            this.minHeightColumn.DataPropertyName = "MinHeight";
            this.minHeightColumn.HeaderText = "MinHeight";
            this.minHeightColumn.Name = "bel";
            this.minHeightColumn.Visible = false;
            // 
            // maxHeightColumn
            // 
            this.maxHeightColumn.DataPropertyName = "MaxHeight";
            this.maxHeightColumn.HeaderText = "MaxHeight";
            this.maxHeightColumn.Name = "bem";
            this.maxHeightColumn.Visible = false;
            // 
            // bitmapIndexColumn
            // 
            this.bitmapIndexColumn.DataPropertyName = "BitmapIndex";
            this.bitmapIndexColumn.HeaderText = "BitmapIndex";
            this.bitmapIndexColumn.Name = "ben";
            this.bitmapIndexColumn.Visible = false;
            // 
            // errorLibColumn
            // 
            this.errorLibColumn.DataPropertyName = "ErrorLib";
            this.errorLibColumn.HeaderText = "ErrorLib";
            this.errorLibColumn.Name = "beo";
            // 
            // errorBitmapIndexColumn
            // 
            this.errorBitmapIndexColumn.DataPropertyName = "ErrorBitmapIndex";
            this.errorBitmapIndexColumn.HeaderText = "ErrorBitmapIndex";
            this.errorBitmapIndexColumn.Name = "bep";
            this.errorBitmapIndexColumn.Visible = false;
            // 
            // errorUpdateTimeColumn
            // 
            this.errorUpdateTimeColumn.DataPropertyName = "ErrorUpdateTime";
            this.errorUpdateTimeColumn.HeaderText = "ErrorUpdateTime";
            this.errorUpdateTimeColumn.Name = "beq";
            this.errorUpdateTimeColumn.Visible = false;
            // 
            // loadedTimeColumn
            // 
            this.loadedTimeColumn.DataPropertyName = "LoadedTime";
            dataGridViewCellStyle2.Format = "yyyy/MM/dd  HH:mm";
            dataGridViewCellStyle2.NullValue = null;
            this.loadedTimeColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.loadedTimeColumn.HeaderText = "LoadedTime";
            this.loadedTimeColumn.Name = "ber";
            // 
            // licenseTypeColumn
            // 
            this.licenseTypeColumn.DataPropertyName = "LicenseType";
            this.licenseTypeColumn.HeaderText = "LicenseType";
            this.licenseTypeColumn.Name = "bes";
            this.licenseTypeColumn.Visible = false;
            // 
            // licFileColumn
            // 
            this.licFileColumn.DataPropertyName = "LicFile";
            this.licFileColumn.HeaderText = "LicFile";
            this.licFileColumn.Name = "bet";
            this.licFileColumn.Visible = false;
            // 
            // minTimeColumn
            // 
            this.minTimeColumn.DataPropertyName = "MinTime";
            this.minTimeColumn.HeaderText = "MinTime";
            this.minTimeColumn.Name = "beu";
            this.minTimeColumn.Visible = false;
            // 
            // triggerColumn
            // 
            this.triggerColumn.DataPropertyName = "Trigger";
            this.triggerColumn.HeaderText = "Trigger";
            this.triggerColumn.Name = "bev";
            this.triggerColumn.Visible = false;
            // 
            // triggerDrawingColumn
            // 
            this.triggerDrawingColumn.DataPropertyName = "TriggerDrawing";
            this.triggerDrawingColumn.HeaderText = "TriggerDrawing";
            this.triggerDrawingColumn.Name = "bew";
            this.triggerDrawingColumn.Visible = false;
            // 
            // betaColumn
            // 
            this.betaColumn.DataPropertyName = "Beta";
            dataGridViewCellStyle3.Format = "yyyy/MM/dd  HH:mm";
            dataGridViewCellStyle3.NullValue = null;
            this.betaColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.betaColumn.HeaderText = "Beta";
            this.betaColumn.Name = "bex";
            // 
            // tagColumn
            // 
            this.tagColumn.DataPropertyName = "Tag";
            this.tagColumn.HeaderText = "Tag";
            this.tagColumn.Name = "bey";
            this.tagColumn.Visible = false;
            // 
            // imageCountColumn
            // 
            this.imageCountColumn.DataPropertyName = "ImageCount";
            this.imageCountColumn.HeaderText = "ImageCount";
            this.imageCountColumn.Name = "bez";
            this.imageCountColumn.Visible = false;
            // 
            // imageIndexColumn
            // 
            this.imageIndexColumn.DataPropertyName = "ImageIndex";
            this.imageIndexColumn.HeaderText = "ImageIndex";
            this.imageIndexColumn.Name = "bfa";
            this.imageIndexColumn.Visible = false;
            // 
            // imageLibColumn
            // 
            this.imageLibColumn.DataPropertyName = "ImageLib";
            this.imageLibColumn.HeaderText = "ImageLib";
            this.imageLibColumn.Name = "bfb";
            this.imageLibColumn.Visible = false;
            // 
            // instanceUpdateTimeColumn
            // 
            this.instanceUpdateTimeColumn.DataPropertyName = "InstanceUpdateTime";
            dataGridViewCellStyle4.Format = "yyyy/MM/dd  HH:mm";
            dataGridViewCellStyle4.NullValue = null;
            this.instanceUpdateTimeColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.instanceUpdateTimeColumn.HeaderText = "InstanceUpdateTime";
            this.instanceUpdateTimeColumn.Name = "bfc";
            // 
            // activeMinuteColumn
            // 
            this.activeMinuteColumn.DataPropertyName = "ActiveMinute";
            this.activeMinuteColumn.HeaderText = "ActiveMinute";
            this.activeMinuteColumn.Name = "bfd";
            this.activeMinuteColumn.Visible = false;
            // 
            // quitMinuteColumn
            // 
            this.quitMinuteColumn.DataPropertyName = "QuitMinute";
            this.quitMinuteColumn.HeaderText = "QuitMinute";
            this.quitMinuteColumn.Name = "bfe";
            this.quitMinuteColumn.Visible = false;
            // 
            // limitedLifeColumn
            // 
            this.limitedLifeColumn.DataPropertyName = "LimitedLife";
            this.limitedLifeColumn.HeaderText = "LimitedLife";
            this.limitedLifeColumn.Name = "bff";
            this.limitedLifeColumn.Visible = false;
            // 
            // lifeLeftColumn
            // 
            this.lifeLeftColumn.DataPropertyName = "LifeLeft";
            this.lifeLeftColumn.HeaderText = "LifeLeft";
            this.lifeLeftColumn.Name = "bfg";
            this.lifeLeftColumn.Visible = false;
            // 
            // showIfToolColumn
            // 
            this.showIfToolColumn.DataPropertyName = "ShowIfTool";
            this.showIfToolColumn.HeaderText = "ShowIfTool";
            this.showIfToolColumn.Name = "bfh";
            this.showIfToolColumn.Visible = false;
            // 
            // invalidateOnActiveColumn
            // 
            this.invalidateOnActiveColumn.DataPropertyName = "InvalidateOnActive";
            this.invalidateOnActiveColumn.HeaderText = "InvalidateOnActive";
            this.invalidateOnActiveColumn.Name = "bfi";
            this.invalidateOnActiveColumn.Visible = false;
            // 
            // toolListGroupBox
            // 
            this.toolListGroupBox.Anchor = ((global::System.Windows.Forms.AnchorStyles)((((global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom) 
            | global::System.Windows.Forms.AnchorStyles.Left) 
            | global::System.Windows.Forms.AnchorStyles.Right)));
            this.toolListGroupBox.Controls.Add(this.toolLibraryDataGridView);
            this.toolListGroupBox.Location = new global::System.Drawing.Point(14, 12);
            this.toolListGroupBox.Name = "bdv";
            this.toolListGroupBox.Size = new global::System.Drawing.Size(756, 206);
            this.toolListGroupBox.TabIndex = 18;
            this.toolListGroupBox.TabStop = false;
            this.toolListGroupBox.Text = "Tool List";
            // 
            // toolLibraryTableAdapter
            // 
            this.toolLibraryTableAdapter.ClearBeforeFill = true;
            // 
            // ToolShopForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.okButton;
            this.ClientSize = new global::System.Drawing.Size(785, 267);
            this.ControlBox = false;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.toolListGroupBox);
            this.Name = "ToolShopForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Loading /Editing Tool List";
            this.Load += new global::System.EventHandler(((object sender, global::System.EventArgs e) => {
                global::SettingsData.Globals.ResetCurrentDirectory();
                int loaded = this.toolLibraryTableAdapter.Fill(this.toolShopDataSet.ToolLibrary);
            }));
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolShopDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryDataGridView)).EndInit();
            this.toolListGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
