using System.Drawing;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>
    /// Tab control whose tab headers can be hidden, so another control (a TabControlListBox) picks the page.
    /// </summary>
    public class HiddenTabControl : TabControl
    {
        private bool showTabHeaders = true;

        public bool ShowTabHeaders
        {
            get { return showTabHeaders; }
            set
            {
                showTabHeaders = value;
                if (value)
                {
                    Appearance = TabAppearance.Normal;
                    SizeMode = TabSizeMode.Normal;
                }
                else
                {
                    // FlatButtons with a fixed 0×1 item size shrinks the headers to nothing.
                    // SizeMode must be Fixed for ItemSize to apply.
                    Appearance = TabAppearance.FlatButtons;
                    ItemSize = new Size(0, 1);
                    SizeMode = TabSizeMode.Fixed;
                }
            }
        }
    }

    /// <summary>
    /// A list of the pages of the attached tab control; choosing an entry shows that page.
    /// </summary>
    public class TabControlListBox : ListBox
    {
        private TabControl attachedControl;

        public TabControl AttachedControl
        {
            get { return attachedControl; }
            set
            {
                attachedControl = value;
                // The list is built only when assigned: pages added or renamed later appear only
                // after AttachedControl is set again.
                Items.Clear();
                if (value != null)
                {
                    foreach (TabPage page in value.TabPages)
                    {
                        Items.Add(page.Text);
                    }
                    if (Items.Count > 0)
                    {
                        // When the tab control has no selection, the first entry is chosen.
                        SelectedIndex = value.SelectedIndex < 0 ? 0 : value.SelectedIndex;
                    }
                }
            }
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // This range check covers entries left over from pages removed after attaching.
            if (attachedControl != null && SelectedIndex >= 0 && SelectedIndex < attachedControl.TabPages.Count)
            {
                attachedControl.SelectedIndex = SelectedIndex;
            }
        }
    }
}
