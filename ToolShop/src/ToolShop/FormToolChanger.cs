/*
 * Dialog with a grid that assigns tool names to tool-changer numbers. On load it fills the
 * ToolLibrary table, which feeds the Name combo list, and then the ToolChanger table, which the
 * grid edits. Closing commits pending edits and writes ToolChanger changes back through its table
 * adapter. The grid's error handler reports constraint errors raised while editing and keeps them
 * from being thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using SettingsData;

namespace ToolShop
{
    public class FormToolChanger : Form
    {
        private ToolShopDataSet ToolShopDataSet;
        private SettingsData.ToolShopDataSetTableAdapters.ToolChangerTableAdapter ToolChangerTableAdapter;
        private SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter ToolLibraryTableAdapter;
        private System.ComponentModel.IContainer components = null;
        private BindingSource toolChangerBindingSource;
        private GroupBox groupBox1;
        private DataGridView dataGridView1;
        private DataGridViewTextBoxColumn numberDataGridViewTextBoxColumn;
        private DataGridViewComboBoxColumn nameDataGridViewComboBoxColumn;
        private BindingSource toolLibraryBindingSource;
        private Button closeButton;

        public FormToolChanger()
        {
            InitializeComponent();
        }

        private void FormToolChanger_Load(object sender, EventArgs e)
        {
            Globals.ResetCurrentDirectory();
            // ToolLibrary is filled first, so the Name combo already has its choices when
            // ToolChanger rows bind to the grid.
            this.ToolLibraryTableAdapter.Fill(this.ToolShopDataSet.ToolLibrary);
            this.ToolChangerTableAdapter.Fill(this.ToolShopDataSet.ToolChanger);
        }

        /// <summary>
        /// Also runs on Enter and Esc, since this button is both the form's AcceptButton and its
        /// CancelButton.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // Writes grid edits back even though the button's DialogResult is Cancel. An edit
            // still in progress in a cell is committed first.
            this.Validate();
            this.toolChangerBindingSource.EndEdit();
            this.ToolChangerTableAdapter.Update(this.ToolShopDataSet.ToolChanger);
        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            // Only constraint violations get this message; other data errors are not reported
            // here.
            if (typeof(System.Data.ConstraintException).IsInstanceOfType(anError.Exception))
            {
                MessageBox.Show("Error inputting data - please re-enter data");
                anError.ThrowException = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolChangerBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.toolLibraryBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.closeButton = new System.Windows.Forms.Button();
            this.ToolShopDataSet = new SettingsData.ToolShopDataSet();
            this.ToolChangerTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.ToolChangerTableAdapter();
            this.ToolLibraryTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter();
            this.numberDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nameDataGridViewComboBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.toolChangerBindingSource)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolShopDataSet)).BeginInit();
            this.SuspendLayout();
            // 
            // toolChangerBindingSource
            // 
            this.toolChangerBindingSource.DataMember = "ToolChanger";
            this.toolChangerBindingSource.DataSource = this.ToolShopDataSet;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(243, 181);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tool Numbers On the Machine";
            // 
            // dataGridView1
            // 
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.numberDataGridViewTextBoxColumn,
            this.nameDataGridViewComboBoxColumn});
            this.dataGridView1.DataSource = this.toolChangerBindingSource;
            this.dataGridView1.Location = new System.Drawing.Point(0, 20);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(243, 161);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            // 
            // toolLibraryBindingSource
            // 
            this.toolLibraryBindingSource.DataMember = "ToolLibrary";
            this.toolLibraryBindingSource.DataSource = this.ToolShopDataSet;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.closeButton.Location = new System.Drawing.Point(101, 207);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(66, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // ToolShopDataSet
            // 
            this.ToolShopDataSet.DataSetName = "ToolShopDataSet";
            this.ToolShopDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // ToolChangerTableAdapter
            // 
            this.ToolChangerTableAdapter.ClearBeforeFill = true;
            // 
            // ToolLibraryTableAdapter
            // 
            this.ToolLibraryTableAdapter.ClearBeforeFill = true;
            // 
            // numberDataGridViewTextBoxColumn
            // 
            this.numberDataGridViewTextBoxColumn.DataPropertyName = "Number";
            this.numberDataGridViewTextBoxColumn.HeaderText = "Number";
            this.numberDataGridViewTextBoxColumn.Name = "numberDataGridViewTextBoxColumn";
            // 
            // nameDataGridViewComboBoxColumn
            // 
            this.nameDataGridViewComboBoxColumn.DataPropertyName = "Name";
            this.nameDataGridViewComboBoxColumn.DataSource = this.toolLibraryBindingSource;
            this.nameDataGridViewComboBoxColumn.DisplayMember = "Name";
            this.nameDataGridViewComboBoxColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            this.nameDataGridViewComboBoxColumn.HeaderText = "Name";
            this.nameDataGridViewComboBoxColumn.Name = "nameDataGridViewComboBoxColumn";
            this.nameDataGridViewComboBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // FormToolChanger
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.closeButton;
            this.ClientSize = new System.Drawing.Size(267, 242);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.closeButton);
            this.Name = "FormToolChanger";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Tool Changer";
            this.Load += new System.EventHandler(this.FormToolChanger_Load);
            ((System.ComponentModel.ISupportInitialize)(this.toolChangerBindingSource)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolLibraryBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ToolShopDataSet)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
