using System.Collections.Generic;
using System.Windows.Forms;

namespace ArtControlLibrary
{
    /// <summary>
    /// A property grid whose Tab key can walk its items: with ExpandOnTab, Tab selects the next
    /// item (Shift+Tab the one before) and expands it when it has items under it.
    /// </summary>
    public class TabbedPropertyGrid : PropertyGrid
    {
        private bool expandOnTab;

        public bool ExpandOnTab
        {
            get { return expandOnTab; }
            set { expandOnTab = value; }
        }

        /// <summary>
        /// Selects the first property shown, under the first category.
        /// </summary>
        public void SelectFirstGridItem()
        {
            List<GridItem> items = VisibleItems();
            foreach (GridItem item in items)
            {
                if (item.GridItemType == GridItemType.Property)
                {
                    item.Select();
                    return;
                }
            }
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            if (expandOnTab && key == Keys.Tab && (keyData & (Keys.Control | Keys.Alt)) == Keys.None)
            {
                List<GridItem> items = VisibleItems();
                if (items.Count > 0)
                {
                    int index = items.IndexOf(SelectedGridItem);
                    index += (keyData & Keys.Shift) == Keys.Shift ? -1 : 1;
                    if (index >= 0 && index < items.Count)
                    {
                        GridItem next = items[index];
                        next.Select();
                        if (next.Expandable && !next.Expanded)
                            next.Expanded = true;
                        return true;
                    }
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// The items as the grid lists them, from the root down, children of expanded items only.
        /// </summary>
        private List<GridItem> VisibleItems()
        {
            List<GridItem> items = new List<GridItem>();
            GridItem root = SelectedGridItem;
            while (root != null && root.Parent != null)
                root = root.Parent;
            if (root != null)
                AddVisible(root.GridItems, items);
            return items;
        }

        private static void AddVisible(GridItemCollection collection, List<GridItem> items)
        {
            foreach (GridItem item in collection)
            {
                items.Add(item);
                if (item.GridItemType == GridItemType.Category || item.Expanded)
                    AddVisible(item.GridItems, items);
            }
        }
    }
}
