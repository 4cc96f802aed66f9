using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Resources;
using System.Reflection;
using CaldaRen;
using ArtControlLibrary;
using ArtGeometry;
using SettingsData;

partial class MaterialLibraryForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        var dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        var dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        this.btnOk = new System.Windows.Forms.Button();
        this._matLibDataGrid = new System.Windows.Forms.DataGridView();
        this.colMatId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colMatName = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colMatThickness = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colMatWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colMatHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colMatExtra = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colMatDefSheetSize = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.colMatRemnant = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.colMatInfQty = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.colMatOption = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.colMatTemplateId = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colMatMaterialPreview = new System.Windows.Forms.DataGridViewImageColumn();
        this._matLibBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this._ToolShopDataSet = new SettingsData.ToolShopDataSet();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnImport = new System.Windows.Forms.Button();
        this.colTemplate = new ArtControlLibrary.DataGridViewComboBoxCustomColumn();
        this.materialLibraryTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.MaterialLibraryTableAdapter();
        this.btnProcessSelected = new System.Windows.Forms.Button();

        ((System.ComponentModel.ISupportInitialize)(this._matLibDataGrid)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._matLibBindingSource)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this._ToolShopDataSet)).BeginInit();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnOk
        // 
        this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnOk.Location = new System.Drawing.Point(351, 345);
        this.btnOk.Name = StringResources.GetString(1984261578);
        this.btnOk.Size = new System.Drawing.Size(75, 23);
        this.btnOk.TabIndex = 20;
        this.btnOk.Text = StringResources.GetString(1984261563);
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.updateMatLibrary);
        // 
        // _matLibDataGrid
        // 
        this._matLibDataGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this._matLibDataGrid.AutoGenerateColumns = false;
        this._matLibDataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.None;
        dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle4.Font = new System.Drawing.Font(StringResources.GetString(1984262136), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this._matLibDataGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
        this._matLibDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this._matLibDataGrid.Columns.AddRange(new DataGridViewColumn[] {
        this.colMatId,
        this.colMatName,
        this.colMatThickness,
        this.colMatWidth,
        this.colMatHeight,
        this.colMatExtra,
        this.colMatDefSheetSize,
        this.colMatRemnant,
        this.colMatInfQty,
        this.colMatOption,
        this.colMatTemplateId,
        this.colMatMaterialPreview});
        this._matLibDataGrid.DataSource = this._matLibBindingSource;
        dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle6.Font = new System.Drawing.Font(StringResources.GetString(1984262136), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this._matLibDataGrid.DefaultCellStyle = dataGridViewCellStyle6;
        this._matLibDataGrid.Location = new System.Drawing.Point(6, 18);
        this._matLibDataGrid.Name = StringResources.GetString(1984244378);
        dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle7.Font = new System.Drawing.Font(StringResources.GetString(1984262136), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this._matLibDataGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
        this._matLibDataGrid.RowTemplate.Height = 58;
        this._matLibDataGrid.Size = new System.Drawing.Size(942, 301);
        this._matLibDataGrid.TabIndex = 0;
        this._matLibDataGrid.CellClick += new DataGridViewCellEventHandler(this.materialDataGridView_CellClick);
        this._matLibDataGrid.CellContentClick += new DataGridViewCellEventHandler(this.materialDataGridView_CellContentClick);
        this._matLibDataGrid.CellContentDoubleClick += new DataGridViewCellEventHandler((sender, e) =>
        {
            if (e != null && e.RowIndex != -1 && e.ColumnIndex != -1)
            {
                if (this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293703) ||
                    this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293693) ||
                    this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293655) ||
                    this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293640))
                    materialDataGridView_CellContentClick(sender, e);
                else
                    materialDataGridView_CellClick(sender, e);
            }
        });
        this._matLibDataGrid.CellFormatting += new DataGridViewCellFormattingEventHandler(this._matLibDataGrid_CellFormatting);
        this._matLibDataGrid.CellValidated += new DataGridViewCellEventHandler(this.materialDataGridView_CellValidated);
        this._matLibDataGrid.DataError += new DataGridViewDataErrorEventHandler((sender, e) =>
        {
            e.Cancel = true;
            e.ThrowException = false;

            // Prevent from setting ErrorText if already set
            if (this._matLibDataGrid.Rows[e.RowIndex].ErrorText != string.Empty && e.Exception == null)
                return;

            string error;
            if (e.Exception == null)
                error = StringResources.GetString(1984293853);
            else
            {
                error = e.Exception.Message;
                if (e.Exception is TargetInvocationException)
                    if (e.Exception.InnerException is FormatException)
                        error = StringResources.GetString(1984293836);
            }
            _matLibDataGrid.Rows[e.RowIndex].ErrorText = error;
        });
        this._matLibDataGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this._matLibDataGrid_EditingControlShowing);
        this._matLibDataGrid.RowHeaderMouseClick += new DataGridViewCellMouseEventHandler((sender, e) =>
        {
            this._matLibDataGrid.CancelEdit();
            this._matLibDataGrid.EndEdit();
        });
        this._matLibDataGrid.RowPostPaint += new DataGridViewRowPostPaintEventHandler((sender, e) =>
        {   // disable these columns edit (but not the whole row) depending on the row options
            DataGridViewCheckBoxCell optionCell = this._matLibDataGrid[colMatRemnant.Index, e.RowIndex] as DataGridViewCheckBoxCell;
            bool isReadOnly = bool.Parse((optionCell.Value != null && !(optionCell.Value is DBNull)) ? optionCell.Value.ToString() : false.ToString());
            this._matLibDataGrid[colMatTemplateId.Index, e.RowIndex].ReadOnly = isReadOnly;
            this._matLibDataGrid[colMatInfQty.Index, e.RowIndex].ReadOnly = isReadOnly;
            this._matLibDataGrid[colMatOption.Index, e.RowIndex].ReadOnly = isReadOnly;

            if (isReadOnly == false)
            {
                optionCell = this._matLibDataGrid[colMatInfQty.Index, e.RowIndex] as DataGridViewCheckBoxCell;
                isReadOnly = bool.Parse((optionCell.Value != null && !(optionCell.Value is DBNull)) ? optionCell.Value.ToString() : false.ToString());
                this._matLibDataGrid[colMatTemplateId.Index, e.RowIndex].ReadOnly = isReadOnly;
                this._matLibDataGrid[colMatOption.Index, e.RowIndex].ReadOnly = isReadOnly;
            }
        });
        this._matLibDataGrid.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this._matLibDataGrid_RowsRemoved);
        this._matLibDataGrid.RowValidated += new DataGridViewCellEventHandler(this.materialDataGridView_RowValidated);
        this._matLibDataGrid.RowValidating += new DataGridViewCellCancelEventHandler(this.materialsDataGridView_RowValidating);
        this._matLibDataGrid.KeyDown += new KeyEventHandler(this._matLibDataGrid_KeyDown);
        // 
        // colMatId
        // 
        this.colMatId.DataPropertyName = StringResources.GetString(1984292313);
        this.colMatId.HeaderText = StringResources.GetString(1984292313);
        this.colMatId.Name = StringResources.GetString(1984293572);
        this.colMatId.Visible = false;
        // 
        // colMatName
        // 
        this.colMatName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatName.DataPropertyName = StringResources.GetString(1984292296);
        this.colMatName.HeaderText = StringResources.GetString(1984244532);
        this.colMatName.Name = StringResources.GetString(1984293555);
        this.colMatName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.colMatName.ToolTipText = StringResources.GetString(1984292261);
        this.colMatName.Width = 60;
        // 
        // colMatThickness
        // 
        this.colMatThickness.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatThickness.DataPropertyName = StringResources.GetString(1984292240);

        dataGridViewCellStyle5.Format = StringResources.GetString(1984292232);
        this.colMatThickness.DefaultCellStyle = dataGridViewCellStyle5;

        this.colMatThickness.HeaderText = StringResources.GetString(1984292479);
        this.colMatThickness.Name = StringResources.GetString(1984293528);
        this.colMatThickness.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.colMatThickness.ToolTipText = StringResources.GetString(1984292463);
        this.colMatThickness.Width = 81;
        // 
        // colMatWidth
        // 
        this.colMatWidth.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatWidth.DataPropertyName = StringResources.GetString(1984292421);

        dataGridViewCellStyle1.Format = StringResources.GetString(1984292232);
        this.colMatWidth.DefaultCellStyle = dataGridViewCellStyle1;

        this.colMatWidth.HeaderText = StringResources.GetString(1984292401);
        this.colMatWidth.Name = StringResources.GetString(1984293744);
        this.colMatWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.colMatWidth.ToolTipText = StringResources.GetString(1984292389);
        this.colMatWidth.Width = 60;
        // 
        // colMatHeight
        // 
        this.colMatHeight.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatHeight.DataPropertyName = StringResources.GetString(1984292383);
        
        dataGridViewCellStyle2.Format = StringResources.GetString(1984292232);
        this.colMatHeight.DefaultCellStyle = dataGridViewCellStyle2;
      
        this.colMatHeight.HeaderText = StringResources.GetString(1984292362);
        this.colMatHeight.Name = StringResources.GetString(1984293740);
        this.colMatHeight.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.colMatHeight.ToolTipText = StringResources.GetString(1984292605);
        this.colMatHeight.Width = 63;
        // 
        // colMatExtra
        // 
        this.colMatExtra.DataPropertyName = StringResources.GetString(1984292566);
        this.colMatExtra.HeaderText = StringResources.GetString(1984292566);
        this.colMatExtra.Name = StringResources.GetString(1984293536);
        this.colMatExtra.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.colMatExtra.Visible = false;
        // 
        // colMatDefSheetSize
        // 
        this.colMatDefSheetSize.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.colMatDefSheetSize.DataPropertyName = StringResources.GetString(1984292550);
        this.colMatDefSheetSize.HeaderText = StringResources.GetString(1984292543);
        this.colMatDefSheetSize.Name = StringResources.GetString(1984293703);
        this.colMatDefSheetSize.ToolTipText = StringResources.GetString(1984292524);
        this.colMatDefSheetSize.Width = 63;
        // 
        // colMatRemnant
        // 
        this.colMatRemnant.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatRemnant.DataPropertyName = StringResources.GetString(1984292705);
        this.colMatRemnant.HeaderText = StringResources.GetString(1984292705);
        this.colMatRemnant.Name = StringResources.GetString(1984293693);
        this.colMatRemnant.ToolTipText = StringResources.GetString(1984292691);
        this.colMatRemnant.Width = 56;
        // 
        // colMatInfQty
        // 
        this.colMatInfQty.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatInfQty.DataPropertyName = StringResources.GetString(1984292669);
        this.colMatInfQty.HeaderText = StringResources.GetString(1984292630);
        this.colMatInfQty.Name = StringResources.GetString(1984293655);
        this.colMatInfQty.ToolTipText = StringResources.GetString(1984292622);
        this.colMatInfQty.Width = 77;
        // 
        // colMatOption
        // 
        this.colMatOption.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatOption.DataPropertyName = StringResources.GetString(1984292822);
        this.colMatOption.HeaderText = StringResources.GetString(1984292815);
        this.colMatOption.Name = StringResources.GetString(1984293640);
        this.colMatOption.ToolTipText = StringResources.GetString(1984292775);
        this.colMatOption.Width = 88;
        // 
        // colMatTemplateId
        // 
        this.colMatTemplateId.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.colMatTemplateId.DataPropertyName = StringResources.GetString(1984292744);
        dataGridViewCellStyle3.Format = StringResources.GetString(1984290937);
        dataGridViewCellStyle3.NullValue = null;

        this.colMatTemplateId.DefaultCellStyle = dataGridViewCellStyle3;
        this.colMatTemplateId.HeaderText = StringResources.GetString(1984292744);
        this.colMatTemplateId.Name = StringResources.GetString(1984293763);
        this.colMatTemplateId.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.colMatTemplateId.ToolTipText = StringResources.GetString(1984290912);
        this.colMatTemplateId.Width = 52;
        // 
        // colMatMaterialPreview
        // 
        this.colMatMaterialPreview.HeaderText = string.Empty;
        this.colMatMaterialPreview.Name = StringResources.GetString(1984293865);
        this.colMatMaterialPreview.ReadOnly = true;
        this.colMatMaterialPreview.Width = 85;
        // 
        // _matLibBindingSource
        // 
        this._matLibBindingSource.AllowNew = true;
        this._matLibBindingSource.DataMember = StringResources.GetString(1984290887);
        this._matLibBindingSource.DataSource = this._ToolShopDataSet;
        this._matLibBindingSource.AddingNew += new System.ComponentModel.AddingNewEventHandler((s, e) =>
        {
            BindingSource bs = (BindingSource)s;
            if (bs.List.GetType() == typeof(BindingSource))
                this._isNewRow = true;
        });
        // The binding source adds the row itself (under Mono a row handed back from AddingNew is added
        // to the list a second time, which the data view refuses); it gets its first values as it
        // becomes current.
        this._matLibBindingSource.CurrentChanged += new EventHandler((s, e) =>
        {
            DataRowView row = ((BindingSource)s).Current as DataRowView;
            if (this._isNewRow && row != null && row.IsNew && row["MaterialName"] is DBNull)
            {
                this.unsubscribeFromEvents();
                MaterialLibrary.NewRow(row);
                this.subscribeToEvents();
            }
        });
        // 
        // _ToolShopDataSet
        // 
        this._ToolShopDataSet.DataSetName = StringResources.GetString(1984234106);
        this._ToolShopDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
        // 
        // groupBox1
        // 
        this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.groupBox1.Controls.Add(this._matLibDataGrid);
        this.groupBox1.Location = new System.Drawing.Point(12, 11);
        this.groupBox1.Name = StringResources.GetString(1984261699);
        this.groupBox1.Size = new System.Drawing.Size(954, 326);
        this.groupBox1.TabIndex = 19;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = StringResources.GetString(1984290865);
        // 
        // toolTip1
        // 
        this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
        // 
        // btnCancel
        // 
        this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnCancel.CausesValidation = false;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(432, 345);
        this.btnCancel.Name = StringResources.GetString(1984261537);
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 21;
        this.btnCancel.Text = StringResources.GetString(1984261534);
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cancel);
        // 
        // btnImport
        // 
        this.btnImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
        this.btnImport.Location = new System.Drawing.Point(513, 345);
        this.btnImport.Name = StringResources.GetString(1984290849);
        this.btnImport.Size = new System.Drawing.Size(115, 23);
        this.btnImport.TabIndex = 22;
        this.btnImport.Text = StringResources.GetString(1984290819);
        this.btnImport.UseVisualStyleBackColor = true;
        this.btnImport.Click += new System.EventHandler((sender, args) =>
        {
            Globals.Execute.Invoke(Globals.MdiParent, new object[] { StringResources.GetString(1984291975) });
        });            
        // 
        // colTemplate
        // 
        this.colTemplate.Name = StringResources.GetString(1984291065);
        // 
        // materialLibraryTableAdapter
        // 
        this.materialLibraryTableAdapter.ClearBeforeFill = true;
        // 
        // btnProcessSelected
        // 
        this.btnProcessSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.btnProcessSelected.Image = ImageResources.GetBitmap19();
        this.btnProcessSelected.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.btnProcessSelected.Location = new System.Drawing.Point(12, 345);
        this.btnProcessSelected.Name = StringResources.GetString(1984291009);
        this.btnProcessSelected.Size = new System.Drawing.Size(180, 23);
        this.btnProcessSelected.TabIndex = 23;
        this.btnProcessSelected.Text = StringResources.GetString(1984291007);
        this.btnProcessSelected.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
        this.btnProcessSelected.UseVisualStyleBackColor = true;
        this.btnProcessSelected.Click += new System.EventHandler((sender, args) =>
        {
            List<int> materialIds = new List<int>();

            // select the rows of the selected cells if no row is selected
            if (this._matLibDataGrid.SelectedRows.Count == 0)
            {
                foreach (DataGridViewCell cell in this._matLibDataGrid.SelectedCells)
                    this._matLibDataGrid.Rows[cell.RowIndex].Selected = true;
            }

            foreach (DataGridViewRow row in this._matLibDataGrid.SelectedRows)
            {
                DataRowView dataRow = row.DataBoundItem as DataRowView;
                if (dataRow != null)
                {
                    ToolShopDataSet.MaterialLibraryRow materialLibraryRow = dataRow.Row as ToolShopDataSet.MaterialLibraryRow;
                    if (materialLibraryRow != null)
                        materialIds.Add(materialLibraryRow.MaterialID);
                }
            }

            this.TopMost = false;
            if (materialIds.Count > 0)
            {
                this._wndTitle = string.Format(StringResources.GetString(1984292205), materialIds.Count.ToString());
                this._changeWndTitle = true;
                Globals.Execute.Invoke(Globals.MdiParent, new object[] { StringResources.GetString(1984292135) + string.Join(StringResources.GetString(1984246287), this.getIdsByName(materialIds).ToArray()) });
            }
            this.TopMost = true;
        });
        // 
        // materialForm
        // 
        this.AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(978, 376);
        this.ControlBox = false;
        this.Controls.Add(this.btnProcessSelected);
        this.Controls.Add(this.btnImport);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.groupBox1);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.GetString(1984290969);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = StringResources.GetString(1984291198);
        this.Load += new System.EventHandler((sender, e) =>
        {
            // Remove color of icon pixel to be able to see background of button
            System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)this.btnProcessSelected.Image;
            bmp.MakeTransparent(bmp.GetPixel(0, 0));
            this.btnProcessSelected.Image = bmp;

            // hide buttons that you do not want, move buttons towards the middle
            if (Globals.IsATPLoaded)
            {
                this.btnImport.Visible = true;
                this.btnProcessSelected.Visible = true;
            }
            else
            {
                this.btnImport.Visible = false;
                this.btnProcessSelected.Visible = false;
                int site = this.Width / 2;
                this.btnOk.Left = site - 78;
                this.btnCancel.Left = site + 3;
            }
            this.unsubscribeFromEvents();
            this.enabledObjectsForRTLLayout();
            MaterialLibrary.DatasetFill();
            this.checkDefaultSheetSizeOptions();
            foreach (DataRowView dataRow in MaterialLibrary.BindingSource)
            {
                ToolShopDataSet.MaterialLibraryRow materialLibraryRow = (ToolShopDataSet.MaterialLibraryRow)dataRow.Row;
                //convert from mm to the display units
                materialLibraryRow.MaterialWidth = Units.fromMM(materialLibraryRow.MaterialWidth);
                materialLibraryRow.MaterialHeight = Units.fromMM(materialLibraryRow.MaterialHeight);
                materialLibraryRow.MaterialThickness = Units.fromMM(materialLibraryRow.MaterialThickness);
            }
            this._matLibBindingSource.DataSource = MaterialLibrary.BindingSource;
            this.subscribeToEvents();
        });
        this.HelpRequested += new System.Windows.Forms.HelpEventHandler((sender, e) =>
        {
            // Due to different build variant of TS we have to depict help in another way
            if (Globals.IsATPLoaded)
                Help.ShowHelp(this, StringResources.GetString(1984260363), HelpNavigator.KeywordIndex, StringResources.GetString(1984292098));
            else
                Help.ShowHelp(this, StringResources.GetString(1984260363), HelpNavigator.KeywordIndex, StringResources.GetString(1984292320));
            e.Handled = true;
        });
        ((System.ComponentModel.ISupportInitialize)(this._matLibDataGrid)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._matLibBindingSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this._ToolShopDataSet)).EndInit();
        this.groupBox1.ResumeLayout(false);
        this.ResumeLayout(false);            
    }

    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.DataGridView _matLibDataGrid;
    private System.Windows.Forms.GroupBox groupBox1;
    private SettingsData.ToolShopDataSet _ToolShopDataSet;
    private SettingsData.ToolShopDataSetTableAdapters.MaterialLibraryTableAdapter materialLibraryTableAdapter;
    private System.Windows.Forms.BindingSource _matLibBindingSource;
    private System.Windows.Forms.ToolTip toolTip1;
    private System.Windows.Forms.Button btnCancel;
    private ArtControlLibrary.DataGridViewComboBoxCustomColumn colTemplate;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMatId;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMatName;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMatThickness;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMatWidth;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMatHeight;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMatExtra;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colMatDefSheetSize;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colMatRemnant;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colMatInfQty;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colMatOption;
    private System.Windows.Forms.DataGridViewTextBoxColumn colMatTemplateId;
    private System.Windows.Forms.DataGridViewImageColumn colMatMaterialPreview;
    private System.Windows.Forms.Button btnImport;
    private System.Windows.Forms.Button btnProcessSelected;
}
