namespace ToolShop {
    partial class FormToolLibrary2 {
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolLibraryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ToolShopDataSet = new SettingsData.ToolShopDataSet();
            this.closeButton = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ToolLibraryTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter();
            this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.typeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.manualDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.rackDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.rotaryDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.fixedDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.multiDrillDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.widthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.totalLengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kerfDistDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.kerfDirectionDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lengthCompDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxDepthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxPassDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.teethDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxFeedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defaultFeedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxPlungeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defaultPlungeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dwellDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxPowerDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defPowerDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.maxChipDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defaultChipDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aVCSpeedDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aVCVoltsDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aVCOffDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aVCMinRadiusDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.minSenseDistDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sensorCompDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pierceHeightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cutHeightDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aVCBackupDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aVCCreepDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aVCAccelDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.initialHeightSenseDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.autoHeightControlDataGridViewCheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolShopDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolLibraryBindingSource
            // 
            this.toolLibraryBindingSource.DataMember = "ToolLibrary";
            this.toolLibraryBindingSource.DataSource = this.ToolShopDataSet;
            // 
            // ToolShopDataSet
            // 
            this.ToolShopDataSet.DataSetName = "ToolShopDataSet";
            this.ToolShopDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(349, 232);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(90, 23);
            this.closeButton.TabIndex = 19;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameDataGridViewTextBoxColumn,
            this.typeDataGridViewTextBoxColumn,
            this.manualDataGridViewCheckBoxColumn,
            this.rackDataGridViewCheckBoxColumn,
            this.rotaryDataGridViewCheckBoxColumn,
            this.fixedDataGridViewCheckBoxColumn,
            this.multiDrillDataGridViewCheckBoxColumn,
            this.widthDataGridViewTextBoxColumn,
            this.totalLengthDataGridViewTextBoxColumn,
            this.kerfDistDataGridViewTextBoxColumn,
            this.kerfDirectionDataGridViewTextBoxColumn,
            this.lengthCompDataGridViewTextBoxColumn,
            this.maxDepthDataGridViewTextBoxColumn,
            this.maxPassDataGridViewTextBoxColumn,
            this.teethDataGridViewTextBoxColumn,
            this.maxFeedDataGridViewTextBoxColumn,
            this.defaultFeedDataGridViewTextBoxColumn,
            this.maxPlungeDataGridViewTextBoxColumn,
            this.defaultPlungeDataGridViewTextBoxColumn,
            this.dwellDataGridViewTextBoxColumn,
            this.maxPowerDataGridViewTextBoxColumn,
            this.defPowerDataGridViewTextBoxColumn,
            this.maxChipDataGridViewTextBoxColumn,
            this.defaultChipDataGridViewTextBoxColumn,
            this.aVCSpeedDataGridViewTextBoxColumn,
            this.aVCVoltsDataGridViewTextBoxColumn,
            this.aVCOffDataGridViewTextBoxColumn,
            this.aVCMinRadiusDataGridViewTextBoxColumn,
            this.minSenseDistDataGridViewTextBoxColumn,
            this.sensorCompDataGridViewTextBoxColumn,
            this.pierceHeightDataGridViewTextBoxColumn,
            this.cutHeightDataGridViewTextBoxColumn,
            this.aVCBackupDataGridViewTextBoxColumn,
            this.aVCCreepDataGridViewTextBoxColumn,
            this.aVCAccelDataGridViewTextBoxColumn,
            this.initialHeightSenseDataGridViewCheckBoxColumn,
            this.autoHeightControlDataGridViewCheckBoxColumn});
            this.dataGridView1.DataSource = this.toolLibraryBindingSource;
            this.dataGridView1.Location = new System.Drawing.Point(6, 19);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(744, 181);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Location = new System.Drawing.Point(14, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(756, 206);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tool Parameters";
            // 
            // ToolLibraryTableAdapter
            // 
            this.ToolLibraryTableAdapter.ClearBeforeFill = true;
            // 
            // nameDataGridViewTextBoxColumn
            // 
            this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
            // 
            // typeDataGridViewTextBoxColumn
            // 
            this.typeDataGridViewTextBoxColumn.DataPropertyName = "Type";
            this.typeDataGridViewTextBoxColumn.HeaderText = "Type";
            this.typeDataGridViewTextBoxColumn.Name = "typeDataGridViewTextBoxColumn";
            // 
            // manualDataGridViewCheckBoxColumn
            // 
            this.manualDataGridViewCheckBoxColumn.DataPropertyName = "Manual";
            this.manualDataGridViewCheckBoxColumn.HeaderText = "Manual";
            this.manualDataGridViewCheckBoxColumn.Name = "manualDataGridViewCheckBoxColumn";
            this.manualDataGridViewCheckBoxColumn.Visible = false;
            // 
            // rackDataGridViewCheckBoxColumn
            // 
            this.rackDataGridViewCheckBoxColumn.DataPropertyName = "Rack";
            this.rackDataGridViewCheckBoxColumn.HeaderText = "Rack";
            this.rackDataGridViewCheckBoxColumn.Name = "rackDataGridViewCheckBoxColumn";
            this.rackDataGridViewCheckBoxColumn.Visible = false;
            // 
            // rotaryDataGridViewCheckBoxColumn
            // 
            this.rotaryDataGridViewCheckBoxColumn.DataPropertyName = "Rotary";
            this.rotaryDataGridViewCheckBoxColumn.HeaderText = "Rotary";
            this.rotaryDataGridViewCheckBoxColumn.Name = "rotaryDataGridViewCheckBoxColumn";
            this.rotaryDataGridViewCheckBoxColumn.Visible = false;
            // 
            // fixedDataGridViewCheckBoxColumn
            // 
            this.fixedDataGridViewCheckBoxColumn.DataPropertyName = "Fixed";
            this.fixedDataGridViewCheckBoxColumn.HeaderText = "Fixed";
            this.fixedDataGridViewCheckBoxColumn.Name = "fixedDataGridViewCheckBoxColumn";
            this.fixedDataGridViewCheckBoxColumn.Visible = false;
            // 
            // multiDrillDataGridViewCheckBoxColumn
            // 
            this.multiDrillDataGridViewCheckBoxColumn.DataPropertyName = "Multi Drill";
            this.multiDrillDataGridViewCheckBoxColumn.HeaderText = "Multi Drill";
            this.multiDrillDataGridViewCheckBoxColumn.Name = "multiDrillDataGridViewCheckBoxColumn";
            this.multiDrillDataGridViewCheckBoxColumn.Visible = false;
            // 
            // widthDataGridViewTextBoxColumn
            // 
            this.widthDataGridViewTextBoxColumn.DataPropertyName = "Width";
            dataGridViewCellStyle1.Format = "N2";
            dataGridViewCellStyle1.NullValue = null;
            this.widthDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle1;
            this.widthDataGridViewTextBoxColumn.HeaderText = "Width";
            this.widthDataGridViewTextBoxColumn.Name = "widthDataGridViewTextBoxColumn";
            // 
            // totalLengthDataGridViewTextBoxColumn
            // 
            this.totalLengthDataGridViewTextBoxColumn.DataPropertyName = "Total Length";
            this.totalLengthDataGridViewTextBoxColumn.HeaderText = "Total Length";
            this.totalLengthDataGridViewTextBoxColumn.Name = "totalLengthDataGridViewTextBoxColumn";
            this.totalLengthDataGridViewTextBoxColumn.Visible = false;
            // 
            // kerfDistDataGridViewTextBoxColumn
            // 
            this.kerfDistDataGridViewTextBoxColumn.DataPropertyName = "Kerf dist";
            this.kerfDistDataGridViewTextBoxColumn.HeaderText = "Kerf dist";
            this.kerfDistDataGridViewTextBoxColumn.Name = "kerfDistDataGridViewTextBoxColumn";
            this.kerfDistDataGridViewTextBoxColumn.Visible = false;
            // 
            // kerfDirectionDataGridViewTextBoxColumn
            // 
            this.kerfDirectionDataGridViewTextBoxColumn.DataPropertyName = "Kerf Direction";
            this.kerfDirectionDataGridViewTextBoxColumn.HeaderText = "Kerf Direction";
            this.kerfDirectionDataGridViewTextBoxColumn.Name = "kerfDirectionDataGridViewTextBoxColumn";
            this.kerfDirectionDataGridViewTextBoxColumn.Visible = false;
            // 
            // lengthCompDataGridViewTextBoxColumn
            // 
            this.lengthCompDataGridViewTextBoxColumn.DataPropertyName = "Length comp";
            this.lengthCompDataGridViewTextBoxColumn.HeaderText = "Length comp";
            this.lengthCompDataGridViewTextBoxColumn.Name = "lengthCompDataGridViewTextBoxColumn";
            this.lengthCompDataGridViewTextBoxColumn.Visible = false;
            // 
            // maxDepthDataGridViewTextBoxColumn
            // 
            this.maxDepthDataGridViewTextBoxColumn.DataPropertyName = "Max Depth";
            this.maxDepthDataGridViewTextBoxColumn.HeaderText = "Max Depth";
            this.maxDepthDataGridViewTextBoxColumn.Name = "maxDepthDataGridViewTextBoxColumn";
            this.maxDepthDataGridViewTextBoxColumn.Visible = false;
            // 
            // maxPassDataGridViewTextBoxColumn
            // 
            this.maxPassDataGridViewTextBoxColumn.DataPropertyName = "Max Pass";
            this.maxPassDataGridViewTextBoxColumn.HeaderText = "Max Pass";
            this.maxPassDataGridViewTextBoxColumn.Name = "maxPassDataGridViewTextBoxColumn";
            this.maxPassDataGridViewTextBoxColumn.Visible = false;
            // 
            // teethDataGridViewTextBoxColumn
            // 
            this.teethDataGridViewTextBoxColumn.DataPropertyName = "Teeth";
            this.teethDataGridViewTextBoxColumn.HeaderText = "Teeth";
            this.teethDataGridViewTextBoxColumn.Name = "teethDataGridViewTextBoxColumn";
            this.teethDataGridViewTextBoxColumn.Visible = false;
            // 
            // maxFeedDataGridViewTextBoxColumn
            // 
            this.maxFeedDataGridViewTextBoxColumn.DataPropertyName = "Max Feed";
            this.maxFeedDataGridViewTextBoxColumn.HeaderText = "Max Feed";
            this.maxFeedDataGridViewTextBoxColumn.Name = "maxFeedDataGridViewTextBoxColumn";
            this.maxFeedDataGridViewTextBoxColumn.Visible = false;
            // 
            // defaultFeedDataGridViewTextBoxColumn
            // 
            this.defaultFeedDataGridViewTextBoxColumn.DataPropertyName = "Default Feed";
            this.defaultFeedDataGridViewTextBoxColumn.HeaderText = "Default Feed";
            this.defaultFeedDataGridViewTextBoxColumn.Name = "defaultFeedDataGridViewTextBoxColumn";
            // 
            // maxPlungeDataGridViewTextBoxColumn
            // 
            this.maxPlungeDataGridViewTextBoxColumn.DataPropertyName = "Max Plunge";
            this.maxPlungeDataGridViewTextBoxColumn.HeaderText = "Max Plunge";
            this.maxPlungeDataGridViewTextBoxColumn.Name = "maxPlungeDataGridViewTextBoxColumn";
            this.maxPlungeDataGridViewTextBoxColumn.Visible = false;
            // 
            // defaultPlungeDataGridViewTextBoxColumn
            // 
            this.defaultPlungeDataGridViewTextBoxColumn.DataPropertyName = "Default Plunge";
            this.defaultPlungeDataGridViewTextBoxColumn.HeaderText = "Default Plunge";
            this.defaultPlungeDataGridViewTextBoxColumn.Name = "defaultPlungeDataGridViewTextBoxColumn";
            this.defaultPlungeDataGridViewTextBoxColumn.Visible = false;
            // 
            // dwellDataGridViewTextBoxColumn
            // 
            this.dwellDataGridViewTextBoxColumn.DataPropertyName = "Dwell";
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = null;
            this.dwellDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle2;
            this.dwellDataGridViewTextBoxColumn.HeaderText = "Dwell";
            this.dwellDataGridViewTextBoxColumn.Name = "dwellDataGridViewTextBoxColumn";
            // 
            // maxPowerDataGridViewTextBoxColumn
            // 
            this.maxPowerDataGridViewTextBoxColumn.DataPropertyName = "Max Power";
            this.maxPowerDataGridViewTextBoxColumn.HeaderText = "Max Power";
            this.maxPowerDataGridViewTextBoxColumn.Name = "maxPowerDataGridViewTextBoxColumn";
            this.maxPowerDataGridViewTextBoxColumn.Visible = false;
            // 
            // defPowerDataGridViewTextBoxColumn
            // 
            this.defPowerDataGridViewTextBoxColumn.DataPropertyName = "Def Power";
            this.defPowerDataGridViewTextBoxColumn.HeaderText = "Def Power";
            this.defPowerDataGridViewTextBoxColumn.Name = "defPowerDataGridViewTextBoxColumn";
            this.defPowerDataGridViewTextBoxColumn.Visible = false;
            // 
            // maxChipDataGridViewTextBoxColumn
            // 
            this.maxChipDataGridViewTextBoxColumn.DataPropertyName = "Max Chip";
            this.maxChipDataGridViewTextBoxColumn.HeaderText = "Max Chip";
            this.maxChipDataGridViewTextBoxColumn.Name = "maxChipDataGridViewTextBoxColumn";
            this.maxChipDataGridViewTextBoxColumn.Visible = false;
            // 
            // defaultChipDataGridViewTextBoxColumn
            // 
            this.defaultChipDataGridViewTextBoxColumn.DataPropertyName = "Default Chip";
            this.defaultChipDataGridViewTextBoxColumn.HeaderText = "Default Chip";
            this.defaultChipDataGridViewTextBoxColumn.Name = "defaultChipDataGridViewTextBoxColumn";
            this.defaultChipDataGridViewTextBoxColumn.Visible = false;
            // 
            // aVCSpeedDataGridViewTextBoxColumn
            // 
            this.aVCSpeedDataGridViewTextBoxColumn.DataPropertyName = "AVC speed";
            this.aVCSpeedDataGridViewTextBoxColumn.HeaderText = "AVC speed";
            this.aVCSpeedDataGridViewTextBoxColumn.Name = "aVCSpeedDataGridViewTextBoxColumn";
            this.aVCSpeedDataGridViewTextBoxColumn.Visible = false;
            // 
            // aVCVoltsDataGridViewTextBoxColumn
            // 
            this.aVCVoltsDataGridViewTextBoxColumn.DataPropertyName = "AVC Volts";
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = null;
            this.aVCVoltsDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle3;
            this.aVCVoltsDataGridViewTextBoxColumn.HeaderText = "AVC Volts";
            this.aVCVoltsDataGridViewTextBoxColumn.Name = "aVCVoltsDataGridViewTextBoxColumn";
            // 
            // aVCOffDataGridViewTextBoxColumn
            // 
            this.aVCOffDataGridViewTextBoxColumn.DataPropertyName = "AVC Off";
            this.aVCOffDataGridViewTextBoxColumn.HeaderText = "AVC Off";
            this.aVCOffDataGridViewTextBoxColumn.Name = "aVCOffDataGridViewTextBoxColumn";
            this.aVCOffDataGridViewTextBoxColumn.Visible = false;
            // 
            // aVCMinRadiusDataGridViewTextBoxColumn
            // 
            this.aVCMinRadiusDataGridViewTextBoxColumn.DataPropertyName = "AVC Min Radius";
            this.aVCMinRadiusDataGridViewTextBoxColumn.HeaderText = "AVC Min Radius";
            this.aVCMinRadiusDataGridViewTextBoxColumn.Name = "aVCMinRadiusDataGridViewTextBoxColumn";
            this.aVCMinRadiusDataGridViewTextBoxColumn.Visible = false;
            // 
            // minSenseDistDataGridViewTextBoxColumn
            // 
            this.minSenseDistDataGridViewTextBoxColumn.DataPropertyName = "Min Sense Dist";
            this.minSenseDistDataGridViewTextBoxColumn.HeaderText = "Min Sense Dist";
            this.minSenseDistDataGridViewTextBoxColumn.Name = "minSenseDistDataGridViewTextBoxColumn";
            this.minSenseDistDataGridViewTextBoxColumn.Visible = false;
            // 
            // sensorCompDataGridViewTextBoxColumn
            // 
            this.sensorCompDataGridViewTextBoxColumn.DataPropertyName = "Sensor Comp";
            this.sensorCompDataGridViewTextBoxColumn.HeaderText = "Sensor Comp";
            this.sensorCompDataGridViewTextBoxColumn.Name = "sensorCompDataGridViewTextBoxColumn";
            this.sensorCompDataGridViewTextBoxColumn.Visible = false;
            // 
            // pierceHeightDataGridViewTextBoxColumn
            // 
            this.pierceHeightDataGridViewTextBoxColumn.DataPropertyName = "Pierce Height";
            dataGridViewCellStyle4.Format = "N3";
            dataGridViewCellStyle4.NullValue = null;
            this.pierceHeightDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.pierceHeightDataGridViewTextBoxColumn.HeaderText = "Pierce Height";
            this.pierceHeightDataGridViewTextBoxColumn.Name = "pierceHeightDataGridViewTextBoxColumn";
            // 
            // cutHeightDataGridViewTextBoxColumn
            // 
            this.cutHeightDataGridViewTextBoxColumn.DataPropertyName = "Cut Height";
            this.cutHeightDataGridViewTextBoxColumn.HeaderText = "Cut Height";
            this.cutHeightDataGridViewTextBoxColumn.Name = "cutHeightDataGridViewTextBoxColumn";
            this.cutHeightDataGridViewTextBoxColumn.Visible = false;
            // 
            // aVCBackupDataGridViewTextBoxColumn
            // 
            this.aVCBackupDataGridViewTextBoxColumn.DataPropertyName = "AVC backup";
            this.aVCBackupDataGridViewTextBoxColumn.HeaderText = "AVC backup";
            this.aVCBackupDataGridViewTextBoxColumn.Name = "aVCBackupDataGridViewTextBoxColumn";
            this.aVCBackupDataGridViewTextBoxColumn.Visible = false;
            // 
            // aVCCreepDataGridViewTextBoxColumn
            // 
            this.aVCCreepDataGridViewTextBoxColumn.DataPropertyName = "AVC creep";
            this.aVCCreepDataGridViewTextBoxColumn.HeaderText = "AVC creep";
            this.aVCCreepDataGridViewTextBoxColumn.Name = "aVCCreepDataGridViewTextBoxColumn";
            this.aVCCreepDataGridViewTextBoxColumn.Visible = false;
            // 
            // aVCAccelDataGridViewTextBoxColumn
            // 
            this.aVCAccelDataGridViewTextBoxColumn.DataPropertyName = "AVC accel";
            this.aVCAccelDataGridViewTextBoxColumn.HeaderText = "AVC accel";
            this.aVCAccelDataGridViewTextBoxColumn.Name = "aVCAccelDataGridViewTextBoxColumn";
            this.aVCAccelDataGridViewTextBoxColumn.Visible = false;
            // 
            // initialHeightSenseDataGridViewCheckBoxColumn
            // 
            this.initialHeightSenseDataGridViewCheckBoxColumn.DataPropertyName = "Initial Height Sense";
            this.initialHeightSenseDataGridViewCheckBoxColumn.HeaderText = "Initial Height Sense";
            this.initialHeightSenseDataGridViewCheckBoxColumn.Name = "initialHeightSenseDataGridViewCheckBoxColumn";
            this.initialHeightSenseDataGridViewCheckBoxColumn.Visible = false;
            // 
            // autoHeightControlDataGridViewCheckBoxColumn
            // 
            this.autoHeightControlDataGridViewCheckBoxColumn.DataPropertyName = "Auto Height Control";
            this.autoHeightControlDataGridViewCheckBoxColumn.HeaderText = "Auto Height Control";
            this.autoHeightControlDataGridViewCheckBoxColumn.Name = "autoHeightControlDataGridViewCheckBoxColumn";
            this.autoHeightControlDataGridViewCheckBoxColumn.Visible = false;
            // 
            // FormToolLibrary2
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(785, 267);
            this.ControlBox = false;
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormToolLibrary2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Tool Library";
            this.Load += new System.EventHandler(this.FormToolLibrary2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolShopDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.BindingSource toolLibraryBindingSource;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox groupBox1;
        private SettingsData.ToolShopDataSet ToolShopDataSet;
        private SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter ToolLibraryTableAdapter;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn typeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn manualDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn rackDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn rotaryDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn fixedDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn multiDrillDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn widthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn totalLengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kerfDistDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn kerfDirectionDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lengthCompDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxDepthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxPassDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn teethDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxFeedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn defaultFeedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxPlungeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn defaultPlungeDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dwellDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxPowerDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn defPowerDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn maxChipDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn defaultChipDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aVCSpeedDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aVCVoltsDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aVCOffDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aVCMinRadiusDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn minSenseDistDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sensorCompDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pierceHeightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cutHeightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aVCBackupDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aVCCreepDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn aVCAccelDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn initialHeightSenseDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn autoHeightControlDataGridViewCheckBoxColumn;



    }
}
