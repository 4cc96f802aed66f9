using System.Drawing;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>
    /// A combo box cell whose drop-down draws each item in the style the item gives through
    /// IItemCustomStyle; other items, and items without a style, take the cell's style.
    /// </summary>
    public class DataGridViewComboBoxItemCell : DataGridViewComboBoxCell
    {
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid can reuse one editing control for several cells, so its draw mode and
            // handler are set again each time this cell starts editing.
            ComboBox comboBox = DataGridView.EditingControl as ComboBox;
            if (comboBox != null)
            {
                comboBox.DrawMode = DrawMode.OwnerDrawFixed;
                // Removing before adding keeps a single handler when the same control is set up
                // again; removing a handler that is not attached does nothing.
                comboBox.DrawItem -= OnDrawItem;
                comboBox.DrawItem += OnDrawItem;
            }
        }

        public override void DetachEditingControl()
        {
            // The null check covers a cell that is no longer in a grid.
            ComboBox comboBox = DataGridView != null ? DataGridView.EditingControl as ComboBox : null;
            if (comboBox != null)
            {
                comboBox.DrawItem -= OnDrawItem;
                // The shared control goes back to normal drawing, so other combo box cells that
                // reuse it do not keep this cell's drawing.
                comboBox.DrawMode = DrawMode.Normal;
            }
            base.DetachEditingControl();
        }

        private static void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            e.DrawBackground();
            // Index is -1 when there is no item to draw, and then only the background and the
            // focus rectangle are drawn.
            if (e.Index >= 0 && e.Index < comboBox.Items.Count)
            {
                object item = comboBox.Items[e.Index];
                Font font = e.Font;
                Color color = e.ForeColor;
                IItemCustomStyle styled = item as IItemCustomStyle;
                ItemCustomStyle style = styled != null ? styled.GetItemStyle() : null;
                if (style != null)
                {
                    if (style.Font != null)
                        font = style.Font;
                    // A selected item keeps the system highlight text colour so it stays readable
                    // on the highlight; its custom font is still used.
                    if ((e.State & DrawItemState.Selected) == 0)
                        color = style.ForeColor;
                }
                TextRenderer.DrawText(e.Graphics, comboBox.GetItemText(item), font, e.Bounds, color, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
        }
    }
}
