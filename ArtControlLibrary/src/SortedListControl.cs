/*
 * Displays a set of string values in a tree, either as one flat sorted list or grouped under
 * category nodes, and lets the user add or delete values through buttons. The dictionary from
 * value to category is the only data model; RefreshList discards every tree node and rebuilds the
 * tree from it, reading the current view mode each time. The button handlers raise cancelable
 * events before and after each change, while the public AddValue, RemoveValue and RemoveAll
 * methods edit the dictionary directly without raising them. Sorting, category lookup and
 * context-menu contents are supplied by subscribers to the Comparison, OneToOne and Action events.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using CaldaRen.DelegateTypes;

using System.Collections;
using System.Collections.Generic;

namespace ArtControlLibrary
{
    public partial class SortedListControl : UserControl
    {
        /// <summary>
        /// Mirrors the tool strip's visibility; the CategoriesButtonVisible setter compares against
        /// it to decide whether to move the tree.
        /// </summary>
        bool categoriesButtonVisible = true;
        string unknownCategoryName = "Other/Unknown";
        string stringInputDialogText = "Enter Name...";
        /// <summary>
        /// Keys are the displayed values and values are their categories, which may be null; keys
        /// are unique because Dictionary.Add rejects duplicates.
        /// </summary>
        Dictionary<string, string> itemAndCategoryTable = new Dictionary<string, string>();

        public SortedListControl()
        {
            // Builds the child controls and wires the tree's AfterSelect and the two buttons'
            // Click events to the handlers below.
            InitializeComponent();
        }

        /// <summary>
        /// Caption of the surrounding group box.
        /// </summary>
        [Browsable(true)]
        public string GroupBoxText
        {
            get
            {
                return groupBox.Text;
            }
            set
            {
                groupBox.Text = value;
            }
        }

        /// <summary>
        /// Hiding the tool strip gives its space to the tree; it also forces the flat view, because
        /// RefreshList and IsCategoryNode test this flag.
        /// </summary>
        [Browsable(true)]
        public bool CategoriesButtonVisible
        {
            get
            {
                return categoriesButtonVisible;
            }
            set
            {
                // Moves the tree only when the value really changes, so setting the same value
                // twice does not shift it again. Example: with the tree at Y=43 and height 244,
                // hiding gives Y=26 and height 261, and showing restores 43 and 244.
                if (categoriesButtonVisible == false && value != false)
                {
                    treeViewList.Location = new Point(treeViewList.Location.X, treeViewList.Location.Y + 17);
                    treeViewList.Size = new Size(treeViewList.Size.Width, treeViewList.Size.Height - 17);
                }
                else if (categoriesButtonVisible && value == false)
                {
                    treeViewList.Location = new Point(treeViewList.Location.X, treeViewList.Location.Y - 17);
                    treeViewList.Size = new Size(treeViewList.Size.Width, treeViewList.Size.Height + 17);
                }

                categoriesButtonVisible = value;
                listboxToolStrip.Visible = value;
            }
        }

        /// <summary>
        /// Text shown on the category node that collects values whose category is null or empty; a
        /// change shows only after the next rebuild.
        /// </summary>
        [Browsable(true), Description("The designation of any objects not belonging to any known category")]
        public string UnknownCategoryName
        {
            get
            {
                return unknownCategoryName;
            }
            set
            {
                unknownCategoryName = value;
            }
        }

        /// <summary>
        /// Used as the title of the input dialog opened by the Add button.
        /// </summary>
        [Browsable(true)]
        public string StringInputDialogText
        {
            get
            {
                return stringInputDialogText;
            }
            set
            {
                stringInputDialogText = value;
            }
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the control's data through it and later changes
        /// are not reflected in it.
        /// </summary>
        [Browsable(false)]
        public IDictionary<string, string> ItemAndCategoryTable
        {
            get
            {
                return new Dictionary<string, string>(itemAndCategoryTable);
            }
        }

        #region Public Methods

        /// <summary>
        /// Searches only top-level node names, so in the category view it matches category names
        /// and not the values beneath them.
        /// </summary>
        public bool ContainsNode(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            return treeViewList.Nodes.ContainsKey(value);
        }

        /// <summary>
        /// Does nothing when no top-level node has that name; like ContainsNode, it cannot reach
        /// values nested under categories.
        /// </summary>
        public void SelectNode(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (treeViewList.Nodes.ContainsKey(value))
            {
                treeViewList.SelectedNode = treeViewList.Nodes[treeViewList.Nodes.IndexOfKey(value)];
            }
        }

        /// <summary>
        /// Only the upper bound is checked here; the index counts top-level nodes, which are
        /// categories in the category view.
        /// </summary>
        public void SelectNode(int index)
        {
            if (index > treeViewList.Nodes.Count - 1)
            {
                throw new ArgumentOutOfRangeException("index");
            }
            treeViewList.SelectedNode = treeViewList.Nodes[index];
        }

        /// <summary>
        /// Scrolls and expands as needed so the selected node is on screen; does nothing when
        /// nothing is selected.
        /// </summary>
        public void EnsureSelectedNodeVisible()
        {
            if (treeViewList.SelectedNode != null)
            {
                treeViewList.SelectedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Number of top-level nodes, meaning the number of values in the flat view but the number
        /// of categories in the category view.
        /// </summary>
        public int Count
        {
            get
            {
                return treeViewList.Nodes.Count;
            }
        }

        #endregion

        #region Public Methods (action should be added via button OR programmatically)

        /// <summary>
        /// Takes the category from the CategoryName handler, or null when there is none, which
        /// later places the value under the unknown category.
        /// </summary>
        public void AddValue(string value)
        {
            if (value == null) { throw new ArgumentNullException("value"); }
            AddValue(value, GetCategoryFromDelegate(value));
        }

        /// <summary>
        /// Raises neither AddingValue nor ValueAdded; a duplicate value throws before the tree is
        /// touched, leaving it unchanged.
        /// </summary>
        public void AddValue(string value, string category)
        {
            if (value == null) { throw new ArgumentNullException("value"); }

            itemAndCategoryTable.Add(value, category); // may throw ArgumentException
            // Rebuilds the whole tree and selects the new value.
            RefreshList(value);
        }

        /// <summary>
        /// A value that is not present is ignored; the rebuild clears the selection and no deletion
        /// events are raised.
        /// </summary>
        public void RemoveValue(string value)
        {
            if (value == null) { throw new ArgumentNullException("value"); }

            itemAndCategoryTable.Remove(value);
            RefreshList(null);
        }

        public void RemoveAll()
        {
            itemAndCategoryTable.Clear();
            RefreshList(null);
        }

        #endregion

        #region Events

        /// <summary>
        /// Cancelable events raised by the buttons; a handler that sets Cancel stops that step, and
        /// AddingValue and DeletingValue carry the value being changed.
        /// </summary>
        public event EventHandler<CancelEventArgs> AddButtonPressed;
        public event EventHandler<ValueChangingEventArgs<string>> AddingValue;
        public event EventHandler ValueAdded;
        public event EventHandler<CancelEventArgs> DeleteButtonPressed;
        public event EventHandler<ValueChangingEventArgs<string>> DeletingValue;
        public event EventHandler ValueDeleted;
        public event EventHandler DeletionSequenceFinished;
        /// <summary>
        /// Used as Comparison delegates for sorting; when none is subscribed, values fall back to
        /// the default string sort, and with several subscribers the last one's result is used.
        /// </summary>
        public event Comparison<string> ValueSortOrder;
        public event Comparison<string> CategorySortOrder;
        /// <summary>
        /// Maps a value to its category name; only consulted when a value is added without an
        /// explicit category.
        /// </summary>
        public event OneToOne<string, string> CategoryName; // value -> category (equivalence relation)
        /// <summary>
        /// Raised when a node's context menu opens, passing the node text and the menu so a
        /// subscriber can fill in items.
        /// </summary>
        public event Action<KeyValuePair<string, ContextMenu>> ValueContextMenuPopup;
        public event Action<KeyValuePair<string, ContextMenu>> CategoryContextMenuPopup;
        /// <summary>
        /// Receives the selected node's text and whether it is a category node, or null and false
        /// when nothing is selected.
        /// </summary>
        public event Action<KeyValuePair<string, bool>> AfterSelect;

        #endregion

        #region Event Handling

        /// <summary>
        /// Sequence: AddButtonPressed may cancel, the dialog asks for a name, empty and duplicate
        /// names are rejected with a message, AddingValue may still veto, then the value is stored,
        /// the tree rebuilt with the new value selected, and ValueAdded raised.
        /// </summary>
        private void addButton_Click(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();

            if (AddButtonPressed != null)
            {
                AddButtonPressed(this, args);
            }

            if (!args.Cancel)
            {
                DynStringInput dynStringInput = new DynStringInput();
                dynStringInput.Text = stringInputDialogText;

                // Cancelling the dialog leaves the data unchanged; the dialog is disposed on
                // either path.
                if (dynStringInput.ShowDialog() == DialogResult.OK)
                {
                    if (dynStringInput.Value == null || dynStringInput.Value == "")
                    {
                        MessageBox.Show("Invalid Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (itemAndCategoryTable.ContainsKey(dynStringInput.Value))
                    {
                        MessageBox.Show("Duplicate Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (OnAddingValue(dynStringInput.Value))
                    {
                        itemAndCategoryTable.Add(dynStringInput.Value, GetCategoryFromDelegate(dynStringInput.Value));
                        RefreshList(dynStringInput.Value);
                        OnValueAdded();
                    }
                }
                // else - cancelled - nothing

                dynStringInput.Dispose();
            }
        }

        /// <summary>
        /// Deletes the selected value or every value under a selected category, asking
        /// DeletingValue about each one. DeletionSequenceFinished is raised once at the end, even
        /// when nothing was selected, but not when DeleteButtonPressed cancels.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            CancelEventArgs args = new CancelEventArgs();

            if (DeleteButtonPressed != null)
            {
                DeleteButtonPressed(this, args);
            }

            if (args.Cancel)
            {
                return;
            }

            if (treeViewList.SelectedNode != null)
            {
                if (IsCategoryNode(treeViewList.SelectedNode))
                {
                    bool allDeleted = false;
                    // Iterates over a copy because removing a child changes the Nodes collection
                    // being enumerated.
                    foreach (TreeNode childNode in new ArrayList(treeViewList.SelectedNode.Nodes))
                    {
                        // The tree is edited in place here instead of rebuilt, so only nodes whose
                        // deletion went through are removed.
                        if (RemoveValueInternal(childNode.Text))
                        {
                            childNode.Remove();
                        }
                        else
                        {
                            allDeleted = true;
                        }
                    }
                    // The category node itself is removed only when no child deletion was
                    // cancelled; if one was, it stays with its remaining children. A category with
                    // no children is removed directly.
                    if (!allDeleted)
                    {
                        treeViewList.SelectedNode.Remove();
                    }
                }
                else
                {
                    if (RemoveValueInternal(treeViewList.SelectedNode.Text))
                    {
                        treeViewList.SelectedNode.Remove();
                    }
                }

                // When the removal leaves no selection, subscribers are told through AfterSelect
                // with a null node, since the tree itself may not report it.
                if (treeViewList.SelectedNode == null)
                {
                    treeViewList_AfterSelect(sender, new TreeViewEventArgs(null));
                }
            }

            OnDeletionSequenceFinished();
        }

        /// <summary>
        /// Returns true after removing the value and raising ValueDeleted, or false without any
        /// change when a DeletingValue handler cancels.
        /// </summary>
        private bool RemoveValueInternal(string value)
        {
            if (OnDeletingValue(value))
            {
                itemAndCategoryTable.Remove(value);
                OnValueDeleted();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Also called directly by deleteButton_Click with a null node to report a cleared
        /// selection.
        /// </summary>
        private void treeViewList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (AfterSelect != null)
            {
                if (e.Node == null)
                {
                    AfterSelect(new KeyValuePair<string, bool>(null, false));
                    return;
                }
                
                AfterSelect(new KeyValuePair<string, bool>(e.Node.Text, IsCategoryNode(e.Node)));
            }
        }

        /// <summary>
        /// Only top-level nodes in the category view are categories; in the flat view every node is
        /// a value.
        /// </summary>
        private bool IsCategoryNode(TreeNode treeNode)
        {
            return CategoriesButtonVisible && alphabeticalToolStripButton.Checked == false && treeNode.Level == 0;
        }

        #endregion

        #region Event Invoker Methods

        /// <summary>
        /// Returns true unless a subscriber set Cancel; with no subscribers the value is always
        /// allowed.
        /// </summary>
        private bool OnAddingValue(string value)
        {
            ValueChangingEventArgs<string> e = new ValueChangingEventArgs<string>();
            e.Value = value;

            if (AddingValue != null)
            {
                AddingValue(this, e);
            }

            return !e.Cancel;
        }

        private void OnValueAdded()
        {
            if (ValueAdded != null)
            {
                ValueAdded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same pattern as OnAddingValue, for deletion of a single value.
        /// </summary>
        private bool OnDeletingValue(string value)
        {
            ValueChangingEventArgs<string> e = new ValueChangingEventArgs<string>();
            e.Value = value;

            if (DeletingValue != null)
            {
                DeletingValue(this, e);
            }

            return !e.Cancel;
        }

        private void OnValueDeleted()
        {
            if (ValueDeleted != null)
            {
                ValueDeleted(this, EventArgs.Empty);
            }
        }

        private void OnDeletionSequenceFinished()
        {
            if (DeletionSequenceFinished != null)
            {
                DeletionSequenceFinished(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// CategoryName returns a value, so when several handlers are subscribed, only the last
        /// one's result is used.
        /// </summary>
        private string GetCategoryFromDelegate(string item)
        {
            if (CategoryName == null)
            {
                return null;
            }
            
            return CategoryName(item);
        }

        /// <summary>
        /// The key always exists because it comes from the table's own keys; null is turned into ""
        /// so uncategorized values share one non-null key, which the categorized Dictionary below
        /// needs, since a Dictionary rejects null keys.
        /// </summary>
        private string GetCategoryFromTable(string item)
        {
            string value = itemAndCategoryTable[item];
            if (value == null)
            {
                return "";
            }
            return value;
        }

        /// <summary>
        /// Rebuilds every node from the table and selects the leaf whose text equals selection; a
        /// null or missing selection leaves nothing selected.
        /// </summary>
        private void RefreshList(string selection)
        {
            TreeNode selectedNode = null;
            // When called from a thread other than the one owning the tree, runs the same rebuild
            // on the owning thread through Invoke, which waits for it; the int argument is a
            // placeholder that is ignored.
            if (treeViewList.InvokeRequired)
            {
                treeViewList.Invoke((Action<int>)delegate(int _)
                {
                    // BeginUpdate and EndUpdate keep the tree from repainting while all nodes are
                    // cleared and re-added.
                    treeViewList.BeginUpdate();
                    treeViewList.Nodes.Clear();

                    // The flat view is used when the tool strip is hidden or the alphabetical
                    // button is checked.
                    if (CategoriesButtonVisible == false || alphabeticalToolStripButton.Checked)
                    {
                        List<string> values = new List<string>(itemAndCategoryTable.Keys);
                        if (ValueSortOrder == null)
                        {
                            values.Sort();
                        }
                        else
                        {
                            values.Sort(ValueSortOrder);
                        }

                        foreach (string item in values)
                        {
                            TreeNode childNode = new TreeNode(item);
                            childNode.Name = item;
                            childNode.ContextMenu = new ContextMenu();
                            // The menu's Tag holds its node so the popup handler can recover the
                            // node's text from the sender alone.
                            childNode.ContextMenu.Tag = childNode;
                            childNode.ContextMenu.Popup += LeafNodeContextMenu_Popup;
                            treeViewList.Nodes.Add(childNode);
                            if (item == selection)
                            {
                                selectedNode = childNode;
                            }
                        }

                        treeViewList.ShowLines = false;
                    }
                    else // Sort by category
                    {
                        Dictionary<string, IEnumerable<string>> categorized = new Dictionary<string, IEnumerable<string>>();
                        // Groups the table's keys by the category returned from
                        // GetCategoryFromTable.
                        foreach (KeyValuePair<string, IList<string>> pair in DelegateFunctions.Categorize<string, string>(itemAndCategoryTable.Keys, GetCategoryFromTable))
                        {
                            categorized.Add(pair.Key, pair.Value);
                        }

                        // Categories and the values inside each are ordered by the two Comparison
                        // events.
                        foreach (KeyValuePair<string, IList<string>> pair in DelegateFunctions.SortDictionary<string, string>(categorized, CategorySortOrder, ValueSortOrder))
                        {
                            TreeNode categoryNode = new TreeNode();
                            // Both null and "" are shown under UnknownCategoryName, so
                            // uncategorized values appear in one group.
                            if (pair.Key == null || pair.Key == "")
                            {
                                categoryNode.Text = unknownCategoryName;
                                categoryNode.Name = categoryNode.Text;
                            }
                            else
                            {
                                categoryNode.Text = pair.Key;
                                categoryNode.Name = pair.Key;
                            }
                            categoryNode.ContextMenu = new ContextMenu();
                            // NOTE: tag of context menu = category TreeNode
                            categoryNode.ContextMenu.Tag = categoryNode;
                            categoryNode.ContextMenu.Popup += CategoryNodeContextMenu_Popup;
                            treeViewList.Nodes.Add(categoryNode);

                            foreach (string item in pair.Value)
                            {
                                TreeNode childNode = new TreeNode(item);
                                childNode.Name = item;
                                childNode.ContextMenu = new ContextMenu();
                                // NOTE: tag of context menu = leaf(value) TreeNode
                                childNode.ContextMenu.Tag = childNode;
                                childNode.ContextMenu.Popup += LeafNodeContextMenu_Popup;
                                categoryNode.Nodes.Add(childNode);
                                if (item == selection)
                                {
                                    selectedNode = childNode;
                                }
                            }
                        }
                        treeViewList.ShowLines = true;
                        treeViewList.ShowPlusMinus = true;
                    }

                    // Set selection
                    treeViewList.SelectedNode = selectedNode;

                    treeViewList.EndUpdate();
                }, 0);
                return;
            }
            // Same rebuild as the marshalled branch above, run directly when already on the owning
            // thread.
            treeViewList.BeginUpdate();
            treeViewList.Nodes.Clear();

            // The flat view is used when the tool strip is hidden or the alphabetical button is
            // checked.
            if (CategoriesButtonVisible == false || alphabeticalToolStripButton.Checked)
            {
                // Copies the keys so they can be sorted without touching the dictionary.
                List<string> values = new List<string>(itemAndCategoryTable.Keys);
                if (ValueSortOrder == null)
                {
                    values.Sort();
                }
                else
                {
                    values.Sort(ValueSortOrder);
                }

                foreach (string item in values)
                {
                    TreeNode childNode = new TreeNode(item);
                    childNode.Name = item;
                    childNode.ContextMenu = new ContextMenu();
                    childNode.ContextMenu.Tag = childNode;
                    childNode.ContextMenu.Popup += LeafNodeContextMenu_Popup;
                    treeViewList.Nodes.Add(childNode);
                    if (item == selection)
                    {
                        selectedNode = childNode;
                    }
                }

                // The flat view has no hierarchy, so connecting lines are turned off.
                treeViewList.ShowLines = false;
            }
            else // Sort by category
            {
                Dictionary<string, IEnumerable<string>> categorized = new Dictionary<string, IEnumerable<string>>();
                // Groups the table's keys by the category returned from GetCategoryFromTable.
                foreach (KeyValuePair<string, IList<string>> pair in DelegateFunctions.Categorize<string, string>(itemAndCategoryTable.Keys, GetCategoryFromTable))
                {
                    categorized.Add(pair.Key, pair.Value);
                }

                foreach (KeyValuePair<string, IList<string>> pair in DelegateFunctions.SortDictionary<string, string>(categorized, CategorySortOrder, ValueSortOrder))
                {
                    TreeNode categoryNode = new TreeNode();
                    // Both null and "" are shown under UnknownCategoryName, so uncategorized
                    // values appear in one group.
                    if (pair.Key == null || pair.Key == "")
                    {
                        categoryNode.Text = unknownCategoryName;
                        categoryNode.Name = categoryNode.Text;
                    }
                    else
                    {
                        categoryNode.Text = pair.Key;
                        categoryNode.Name = pair.Key;
                    }
                    categoryNode.ContextMenu = new ContextMenu();
                    // NOTE: tag of context menu = category TreeNode
                    categoryNode.ContextMenu.Tag = categoryNode;
                    categoryNode.ContextMenu.Popup += CategoryNodeContextMenu_Popup;
                    // Category node is added before its children, so the children are nested under
                    // it.
                    treeViewList.Nodes.Add(categoryNode);

                    foreach (string item in pair.Value)
                    {
                        TreeNode childNode = new TreeNode(item);
                        childNode.Name = item;
                        childNode.ContextMenu = new ContextMenu();
                        // NOTE: tag of context menu = leaf(value) TreeNode
                        childNode.ContextMenu.Tag = childNode;
                        childNode.ContextMenu.Popup += LeafNodeContextMenu_Popup;
                        categoryNode.Nodes.Add(childNode);
                        // Only leaf values are matched, so a category can never become the
                        // selection after a rebuild.
                        if (item == selection)
                        {
                            selectedNode = childNode;
                        }
                    }
                }
                treeViewList.ShowLines = true;
                treeViewList.ShowPlusMinus = true;
            }

            // Set selection
            treeViewList.SelectedNode = selectedNode;

            treeViewList.EndUpdate();
        }

        /// <summary>
        /// Depends on RefreshList having stored the owning TreeNode in the menu's Tag; the
        /// subscriber receives that node's text and the menu itself.
        /// </summary>
        private void LeafNodeContextMenu_Popup(object sender, EventArgs e)
        {
            if (ValueContextMenuPopup != null)
            {
                ContextMenu context = (ContextMenu)sender;
                ValueContextMenuPopup(new KeyValuePair<string, ContextMenu>(((TreeNode)context.Tag).Text, context));
            }
        }

        /// <summary>
        /// Same as the leaf handler, but reports category nodes, whose text may be
        /// UnknownCategoryName.
        /// </summary>
        private void CategoryNodeContextMenu_Popup(object sender, EventArgs e)
        {
            if (CategoryContextMenuPopup != null)
            {
                ContextMenu context = (ContextMenu)sender;
                CategoryContextMenuPopup(new KeyValuePair<string, ContextMenu>(((TreeNode)context.Tag).Text, context));
            }
        }

        #endregion

        #region Junky Stuff

        /// <summary>
        /// Lets callers enable or disable the Add button; disabling it also keeps addButton_Click
        /// and its events from running through a user click.
        /// </summary>
        public bool AddButtonEnabled
        {
            get
            {
                return addButton.Enabled;
            }
            set
            {
                addButton.Enabled = value;
            }
        }

        public bool DeleteButtonEnabled
        {
            get
            {
                return deleteButton.Enabled;
            }
            set
            {
                deleteButton.Enabled = value;
            }
        }

        #endregion
    }
}
