namespace ArtControlLibrary
{
    public class DataGridViewComboBoxItemColumn : System.Windows.Forms.DataGridViewComboBoxColumn
    {
        /// <summary>
        /// Every cell in this column is created from a DataGridViewComboBoxItemCell template.
        /// </summary>
        public DataGridViewComboBoxItemColumn()
        {
            this.CellTemplate = new DataGridViewComboBoxItemCell();
        }
    }
}
