using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>
    /// A property grid the Tab key walks through: Tab selects the next property, Shift+Tab the
    /// previous one; past either end the focus leaves the grid as usual. With ExpandOnTab the
    /// categories and expandable properties passed on the way are opened, and with
    /// SelectFirstGridItem a newly shown object starts on its first property.
    /// </summary>
    public class TabbedPropertyGrid : PropertyGrid
    {
        private bool expandOnTab;
        private bool selectFirstGridItem;

        [Category("Behavior"), DefaultValue(false), Description("Opens categories and expandable properties as Tab passes them.")]
        public bool ExpandOnTab
        {
            get { return expandOnTab; }
            set { expandOnTab = value; }
        }

        [Category("Behavior"), DefaultValue(false), Description("Selects the first property when an object is shown.")]
        public bool SelectFirstGridItem
        {
            get { return selectFirstGridItem; }
            set { selectFirstGridItem = value; }
        }

        protected override void OnSelectedObjectsChanged(EventArgs e)
        {
            base.OnSelectedObjectsChanged(e);
            if (selectFirstGridItem)
            {
                List<GridItem> items = Properties();
                if (items.Count > 0)
                    items[0].Select();
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            if (key == Keys.Tab && (keyData & (Keys.Control | Keys.Alt)) == Keys.None)
            {
                bool forward = (keyData & Keys.Shift) == Keys.None;
                List<GridItem> items = Properties();
                int index = SelectedGridItem == null ? -1 : items.IndexOf(SelectedGridItem);
                int next = forward ? index + 1 : (index < 0 ? items.Count - 1 : index - 1);
                if (next >= 0 && next < items.Count)
                {
                    items[next].Select();
                    return true;
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The properties in display order, expanding on the way when ExpandOnTab is set.
        /// </summary>
        private List<GridItem> Properties()
        {
            List<GridItem> items = new List<GridItem>();
            GridItem root = SelectedGridItem;
            while (root != null && root.Parent != null)
                root = root.Parent;
            if (root != null)
                Collect(root, items);
            return items;
        }

        private void Collect(GridItem item, List<GridItem> items)
        {
            if (item.GridItemType == GridItemType.Property)
                items.Add(item);
            if (item.Expandable && !item.Expanded && expandOnTab)
                item.Expanded = true;
            if (item.GridItemType != GridItemType.Property || item.Expanded)
            {
                foreach (GridItem child in item.GridItems)
                    Collect(child, items);
            }
        }
    }
}
