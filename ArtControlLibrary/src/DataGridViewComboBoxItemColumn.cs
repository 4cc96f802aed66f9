/*
 * A combo box grid column whose cell template is a DataGridViewComboBoxItemCell, so new cells in
 * this column are created from that cell type.
 */
namespace ArtControlLibrary
{
    public class DataGridViewComboBoxCustomColumn : System.Windows.Forms.DataGridViewComboBoxColumn
    {
        public DataGridViewComboBoxCustomColumn()
        {
            this.CellTemplate = new DataGridViewComboBoxItemCell();
        }
    }
}
