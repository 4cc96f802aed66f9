/*
 * Shows the ToolLibrary table in an editable grid: loading fills it through the table adapter, and
 * the close button commits grid edits and writes them back with Update.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ToolShop {
    public partial class FormToolLibrary2 : Form {
        public FormToolLibrary2() {
            InitializeComponent();
        }
        private void FormToolLibrary2_Load(object sender, System.EventArgs e) {
            SettingsData.Globals.ResetCurrentDirectory();
            this.ToolLibraryTableAdapter.Fill(this.ToolShopDataSet.ToolLibrary);

        }

        private void closeButton_Click(object sender, EventArgs e) {
            this.Validate();
            // Ends the grid's pending row edit so Update sees the latest values.
            this.BindingContext[this.dataGridView1.DataSource, this.dataGridView1.DataMember].EndCurrentEdit();
            this.ToolLibraryTableAdapter.Update(this.ToolShopDataSet.ToolLibrary);

        }

        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError) {
            if (typeof(ConstraintException).IsInstanceOfType(anError.Exception)) {
                MessageBox.Show("Error inputting data - please re-enter data");
                // Only constraint violations are suppressed after the message; other data errors
                // keep the grid's default handling.
                anError.ThrowException = false;
            }
        }
    }
}
