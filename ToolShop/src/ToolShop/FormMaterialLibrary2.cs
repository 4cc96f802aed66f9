/*
 * Edits the material library table in a grid bound through a binding source to the MaterialLibrary
 * table of a typed dataset. Load fills that table from its table adapter. The Close button commits
 * pending grid edits and writes all changes back through the same adapter. Constraint violations
 * raised while editing are reported in a message box instead of being thrown.
 */
namespace ToolShop
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormMaterialLibrary2 : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource materialLibraryBindingSource;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox groupBox1;
        private SettingsData.ToolShopDataSet ToolShopDataSet;
        private SettingsData.ToolShopDataSetTableAdapters.MaterialLibraryTableAdapter MaterialLibraryTableAdapter;
        private System.Windows.Forms.DataGridViewTextBoxColumn materialIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn materialNameDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn materialWidthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn materialHeightDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn materialThicknessDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn textureIDDataGridViewTextBoxColumn;

        public FormMaterialLibrary2()
        {
            this.InitializeComponent();
        }

        private void FormMaterialLibrary2_Load(object sender, System.EventArgs e)
        {
            // The current directory is reset before Fill, so the adapter reads from the location
            // that SettingsData.Globals selects.
            SettingsData.Globals.ResetCurrentDirectory();
            this.MaterialLibraryTableAdapter.Fill(this.ToolShopDataSet.MaterialLibrary);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Validate commits the cell being edited, and EndEdit then commits the current row to
            // the table. Without these steps, Update would miss the last edit. Close is both the
            // Accept and the Cancel button, so Enter and Escape also save.
            this.Validate();
            this.materialLibraryBindingSource.EndEdit();
            this.MaterialLibraryTableAdapter.Update(this.ToolShopDataSet.MaterialLibrary);
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Only constraint errors, such as a duplicate key, are shown and suppressed here.
            // Other grid data errors are left as the event reports them.
            if (anError.Exception is System.Data.ConstraintException)
            {
                MessageBox.Show("Error inputing data - please re-enter data");
                anError.ThrowException = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle widthCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle heightCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle thicknessCellStyle = new DataGridViewCellStyle();
            this.materialLibraryBindingSource = new BindingSource(this.components);
            this.ToolShopDataSet = new SettingsData.ToolShopDataSet();
            this.closeButton = new Button();
            this.dataGridView1 = new DataGridView();
            this.materialIDDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.materialNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.materialWidthDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.materialHeightDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.materialThicknessDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.textureIDDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            this.groupBox1 = new GroupBox();
            this.MaterialLibraryTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.MaterialLibraryTableAdapter();
            ((ISupportInitialize)(this.materialLibraryBindingSource)).BeginInit();
            ((ISupportInitialize)(this.ToolShopDataSet)).BeginInit();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // materialLibraryBindingSource
            // 
            this.materialLibraryBindingSource.DataMember = "MaterialLibrary";
            this.materialLibraryBindingSource.DataSource = this.ToolShopDataSet;
            // 
            // ToolShopDataSet
            // 
            this.ToolShopDataSet.DataSetName = "ToolShopDataSet";
            this.ToolShopDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = AnchorStyles.Bottom;
            this.closeButton.DialogResult = DialogResult.Cancel;
            this.closeButton.Location = new Point(272, 210);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(96, 22);
            this.closeButton.TabIndex = 20;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                this.materialIDDataGridViewTextBoxColumn,
                this.materialNameDataGridViewTextBoxColumn,
                this.materialWidthDataGridViewTextBoxColumn,
                this.materialHeightDataGridViewTextBoxColumn,
                this.materialThicknessDataGridViewTextBoxColumn,
                this.textureIDDataGridViewTextBoxColumn});
            this.dataGridView1.DataSource = this.materialLibraryBindingSource;
            this.dataGridView1.Location = new Point(6, 18);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 24;
            this.dataGridView1.Size = new Size(614, 168);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DataError += new DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // materialIDDataGridViewTextBoxColumn
            // 
            this.materialIDDataGridViewTextBoxColumn.DataPropertyName = "MaterialID";
            this.materialIDDataGridViewTextBoxColumn.HeaderText = "MaterialID";
            this.materialIDDataGridViewTextBoxColumn.Name = "materialIDDataGridViewTextBoxColumn";
            this.materialIDDataGridViewTextBoxColumn.Visible = false;
            // 
            // materialNameDataGridViewTextBoxColumn
            // 
            this.materialNameDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.materialNameDataGridViewTextBoxColumn.DataPropertyName = "MaterialName";
            this.materialNameDataGridViewTextBoxColumn.HeaderText = "Name";
            this.materialNameDataGridViewTextBoxColumn.Name = "materialNameDataGridViewTextBoxColumn";
            this.materialNameDataGridViewTextBoxColumn.Width = 60;
            // 
            // materialWidthDataGridViewTextBoxColumn
            // 
            this.materialWidthDataGridViewTextBoxColumn.DataPropertyName = "MaterialWidth";
            widthCellStyle.Format = "N2";
            this.materialWidthDataGridViewTextBoxColumn.DefaultCellStyle = widthCellStyle;
            this.materialWidthDataGridViewTextBoxColumn.HeaderText = "Width";
            this.materialWidthDataGridViewTextBoxColumn.Name = "materialWidthDataGridViewTextBoxColumn";
            // 
            // materialHeightDataGridViewTextBoxColumn
            // 
            this.materialHeightDataGridViewTextBoxColumn.DataPropertyName = "MaterialHeight";
            heightCellStyle.Format = "N2";
            this.materialHeightDataGridViewTextBoxColumn.DefaultCellStyle = heightCellStyle;
            this.materialHeightDataGridViewTextBoxColumn.HeaderText = "Height";
            this.materialHeightDataGridViewTextBoxColumn.Name = "materialHeightDataGridViewTextBoxColumn";
            // 
            // materialThicknessDataGridViewTextBoxColumn
            // 
            this.materialThicknessDataGridViewTextBoxColumn.DataPropertyName = "MaterialThickness";
            thicknessCellStyle.Format = "N2";
            this.materialThicknessDataGridViewTextBoxColumn.DefaultCellStyle = thicknessCellStyle;
            this.materialThicknessDataGridViewTextBoxColumn.HeaderText = "Thickness";
            this.materialThicknessDataGridViewTextBoxColumn.Name = "materialThicknessDataGridViewTextBoxColumn";
            // 
            // textureIDDataGridViewTextBoxColumn
            // 
            this.textureIDDataGridViewTextBoxColumn.DataPropertyName = "TextureID";
            this.textureIDDataGridViewTextBoxColumn.HeaderText = "TextureID";
            this.textureIDDataGridViewTextBoxColumn.Name = "textureIDDataGridViewTextBoxColumn";
            this.textureIDDataGridViewTextBoxColumn.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Location = new Point(12, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(626, 193);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Materials";
            // 
            // MaterialLibraryTableAdapter
            // 
            this.MaterialLibraryTableAdapter.ClearBeforeFill = true;
            // 
            // FormMaterialLibrary2
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.closeButton;
            this.ClientSize = new Size(650, 243);
            this.ControlBox = false;
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.groupBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMaterialLibrary2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Material Library";
            this.Load += new System.EventHandler(this.FormMaterialLibrary2_Load);
            ((ISupportInitialize)(this.materialLibraryBindingSource)).EndInit();
            ((ISupportInitialize)(this.ToolShopDataSet)).EndInit();
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
