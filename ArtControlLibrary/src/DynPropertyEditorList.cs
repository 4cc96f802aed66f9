/*
 * Modal dialog for editing a string-keyed table of objects of one element type. Keys are listed in
 * a ListBox or a TreeView, and the object behind the chosen key is shown in a PropertyGrid. Load
 * snapshots the table, Add builds a new element through ElementType's parameterless constructor
 * under a unique name the user types, Delete removes keys, and Cancel restores the snapshot while
 * closing. SortList rebuilds both list controls from the table keys; in the tree it groups keys
 * under categories when a CategoryName handler is attached and the alphabetical button is
 * unchecked. Selection changes made by the list, the tree and the Add button first go through
 * OnSelectedValueChanging, whose subscribers can veto them, and previousObject tracks the last
 * element shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;

namespace ArtControlLibrary
{
	public class DynPropertyEditorList : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Working table that the dialog edits and exposes through Table; on cancel, FormClosing
		/// replaces this reference with the snapshot.
		/// </summary>
		private Dictionary<string, object> _table = new Dictionary<string, object>();
		private System.Type _elementType;
		private System.Windows.Forms.ListBox listBox;
		private System.Windows.Forms.PropertyGrid propertyGrid;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		/// <summary>
		/// Public parameterless constructor of ElementType, used by Add to build new elements;
		/// while it is null, Add does nothing after raising AddButtonPressed.
		/// </summary>
		private System.Reflection.ConstructorInfo newElementConstructor;
		private System.Windows.Forms.GroupBox groupBox;
		/// <summary>
		/// Copy of _table taken on Load. It copies keys and element references, so restoring it
		/// undoes added and deleted entries but not edits made to the elements themselves.
		/// </summary>
		private Dictionary<string, object> _tableOriginal;
		/// <summary>
		/// Set by the Ok and Cancel buttons before closing; it is true only after Cancel.
		/// </summary>
		private bool cancelPressed;
        private System.Windows.Forms.ToolStrip listboxToolStrip;
        private System.Windows.Forms.ToolStripButton categoryToolStripButton;
        private System.Windows.Forms.ToolStripButton alphabeticalToolStripButton;
        private TreeView treeViewList;
        private bool categoriesButtonVisible;
        private bool categoryNamesVisible;
        private string unknownCategoryName = "Other/Unknown";
        /// <summary>
        /// Raw table element last shown, before any ObjectDisplayTranformation. It is handed to
        /// SelectedObjectChanging as the value being left, and it is null when nothing is selected.
        /// </summary>
        object previousObject;

		public DynPropertyEditorList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynPropertyEditorList));
            this.listBox = new System.Windows.Forms.ListBox();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.listboxToolStrip = new System.Windows.Forms.ToolStrip();
            this.categoryToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.alphabeticalToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.cancelButton = new System.Windows.Forms.Button();
            this.treeViewList = new System.Windows.Forms.TreeView();
            this.groupBox.SuspendLayout();
            this.listboxToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox
            // 
            this.listBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.listBox.FormattingEnabled = true;
            this.listBox.Location = new System.Drawing.Point(17, 38);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(192, 251);
            this.listBox.TabIndex = 1;
            this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            this.listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox_KeyDown);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid.Location = new System.Drawing.Point(236, 12);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(377, 324);
            this.propertyGrid.TabIndex = 3;
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.addButton.Location = new System.Drawing.Point(19, 294);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(80, 22);
            this.addButton.TabIndex = 0;
            this.addButton.Text = "&Add...";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.deleteButton.Location = new System.Drawing.Point(106, 294);
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(80, 22);
            this.deleteButton.TabIndex = 1;
            this.deleteButton.Text = "Delete";
            this.deleteButton.UseVisualStyleBackColor = true;
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(446, 350);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 22);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "&Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox.Controls.Add(this.listboxToolStrip);
            this.groupBox.Controls.Add(this.addButton);
            this.groupBox.Controls.Add(this.deleteButton);
            this.groupBox.Location = new System.Drawing.Point(13, 7);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(205, 326);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            // 
            // listboxToolStrip
            // 
            this.listboxToolStrip.AllowMerge = false;
            this.listboxToolStrip.AutoSize = false;
            this.listboxToolStrip.CanOverflow = false;
            this.listboxToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.listboxToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.categoryToolStripButton,
            this.alphabeticalToolStripButton});
            this.listboxToolStrip.Location = new System.Drawing.Point(3, 16);
            this.listboxToolStrip.Name = "listboxToolStrip";
            this.listboxToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.listboxToolStrip.Size = new System.Drawing.Size(198, 25);
            this.listboxToolStrip.TabIndex = 2;
            this.listboxToolStrip.Text = "toolStrip1";
            this.listboxToolStrip.Visible = false;
            // 
            // categoryToolStripButton
            // 
            this.categoryToolStripButton.Checked = true;
            this.categoryToolStripButton.CheckOnClick = true;
            this.categoryToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
            this.categoryToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.categoryToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("categoryToolStripButton.Image")));
            this.categoryToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.categoryToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.categoryToolStripButton.Name = "categoryToolStripButton";
            this.categoryToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.categoryToolStripButton.ToolTipText = "Categorized";
            this.categoryToolStripButton.Click += new System.EventHandler(this.categoryToolStripButton_Click);
            // 
            // alphabeticalToolStripButton
            // 
            this.alphabeticalToolStripButton.CheckOnClick = true;
            this.alphabeticalToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.alphabeticalToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("alphabeticalToolStripButton.Image")));
            this.alphabeticalToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.alphabeticalToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.alphabeticalToolStripButton.Name = "alphabeticalToolStripButton";
            this.alphabeticalToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.alphabeticalToolStripButton.ToolTipText = "Alphabetical";
            this.alphabeticalToolStripButton.Click += new System.EventHandler(this.alphabeticalToolStripButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(532, 350);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 22);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // treeViewList
            // 
            this.treeViewList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewList.HideSelection = false;
            this.treeViewList.Location = new System.Drawing.Point(17, 38);
            this.treeViewList.Name = "treeViewList";
            this.treeViewList.Size = new System.Drawing.Size(192, 260);
            this.treeViewList.TabIndex = 1;
            this.treeViewList.Visible = false;
            this.treeViewList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewList_AfterSelect);
            // 
            // DynPropertyEditorList
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(625, 384);
            this.ControlBox = false;
            this.Controls.Add(this.treeViewList);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.listBox);
            this.Controls.Add(this.groupBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynPropertyEditorList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DynPropertyEditorList";
            this.Load += new System.EventHandler(this.DynPropertyEditorList_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DynPropertyEditorList_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynPropertyEditorList_FormClosing);
            this.groupBox.ResumeLayout(false);
            this.listboxToolStrip.ResumeLayout(false);
            this.listboxToolStrip.PerformLayout();
            this.ResumeLayout(false);

		}

        [Browsable(true)]
        public string GroupBoxText
        {
            get { return groupBox.Text; }
            set { groupBox.Text = value; }
        }

        [Description("This causes the items to be displayed in a TreeView instead of a ListBox"), Browsable(true)]
        public bool CategoryNamesVisible 
        {
            get { return this.categoryNamesVisible; }
            set 
            { 
                // Exactly one of the tree and the list box is visible at a time; only the tree can
                // show categories.
                this.categoryNamesVisible = value;
                this.treeViewList.Visible = value;
                this.listBox.Visible = !value;
            }
        }

        [Browsable(true)]
        public bool CategoriesButtonVisible 
        {
            get { return this.categoriesButtonVisible; }
            set 
            {
                // Only a real change of state moves the layout. Turning the toolstrip on pushes
                // both lists down 17 pixels and grows the group box by 17 (list Y 38 becomes 55);
                // turning it off reverses this, and setting the current value again leaves
                // positions alone.
                if(!this.categoriesButtonVisible && value != false)
                {
                    this.listBox.Location = new Point(this.listBox.Location.X, this.listBox.Location.Y + 17);
                    this.treeViewList.Location = new Point(this.treeViewList.Location.X, this.treeViewList.Location.Y + 17);
                    this.groupBox.Size = new System.Drawing.Size(this.groupBox.Size.Width, this.groupBox.Size.Height + 17);
                }
                else if(this.categoriesButtonVisible && !value)
                {
                    this.listBox.Location = new Point(this.listBox.Location.X, this.listBox.Location.Y - 17);
                    this.treeViewList.Location = new Point(this.treeViewList.Location.X, this.treeViewList.Location.Y - 17);
                    this.groupBox.Size = new System.Drawing.Size(this.groupBox.Size.Width, this.groupBox.Size.Height - 17);
                }
                this.categoriesButtonVisible = value;
                this.listboxToolStrip.Visible = value;
            }
        }

        [Browsable(true), Description("The designation of any objects not belonging to any known category")]
        public string UnknownCategoryName
        {
            get { return this.unknownCategoryName; }
            set { this.unknownCategoryName = value; }
        }

		public Type ElementType
		{
			get { return _elementType; }
			set
			{
				_elementType = value;
				// GetConstructor with Type.EmptyTypes finds only a public parameterless instance
				// constructor, so types without one are rejected.
				newElementConstructor = _elementType.GetConstructor(Type.EmptyTypes);
				if (newElementConstructor == null)
				{
					throw new ArgumentException("Must have a parameterless constructor","value");
				}
			}
		}

		public IDictionary<string, object> Table
		{
			// Returns the current dictionary; after a cancelled close this is the snapshot
			// instance, not the dictionary handed out earlier.
			get { return _table; }
		}

		[Browsable(false)]
		public bool CancelPressed
		{
			get { return cancelPressed; }
		}

		private Dictionary<string, object> TableOriginal
		{
			get { return _tableOriginal; }
		}

        /// <summary>
        /// Raised by Add with the new name and element before the element is inserted into Table.
        /// </summary>
        public event EventHandler<ElementCreatedEventArgs> ElementCreated;

        public event EventHandler<CancelEventArgs> AddButtonPressed;

        /// <summary>
        /// Maps a stored element to the object the PropertyGrid shows; previousObject and the table
        /// keep the untransformed element.
        /// </summary>
        public event CaldaRen.DelegateTypes.OneToOne ObjectDisplayTranformation;

        /// <summary>
        /// Key ordering used by RefreshList and by the category button; a null value falls back to
        /// default string sorting.
        /// </summary>
        public event Comparison<string> ValueSortOrder;

        public event Comparison<string> CategorySortOrder;

        /// <summary>
        /// Maps each key to its category; while it is attached and the alphabetical button is
        /// unchecked, the tree is built grouped by category.
        /// </summary>
        public event CaldaRen.DelegateTypes.OneToOne<string, string> CategoryName;

        /// <summary>
        /// Raised before each selection change with the element being left; setting Cancel keeps
        /// the current grid object.
        /// </summary>
        protected event EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs> SelectedObjectChanging;

        protected event Action<TreeNode> LeafNodeContextMenuPopup;

        protected event Action<TreeNode> CategoryNodeContextMenuPopup;

		private void closeButton_Click(object sender, EventArgs e)
		{
			// Clearing the flag keeps FormClosing from restoring the snapshot.
			cancelPressed = false;
			Close();
		}

		private void addButton_Click(object sender, EventArgs e)
		{
            // Subscribers to AddButtonPressed may set Cancel to block the default add or to take
            // it over.
            CancelEventArgs evArgs = new CancelEventArgs(false);

            if (AddButtonPressed != null)
                AddButtonPressed(this, evArgs);

            if (!evArgs.Cancel)
            {
                if (newElementConstructor == null)
                    return;

                DynStringInput inputDialog = new DynStringInput();
                inputDialog.Text = "Enter Name...";

                if (inputDialog.ShowDialog() == DialogResult.OK)
                {
                    // Names must be non-empty and not already a key, because they become
                    // dictionary keys and list entries.
                    if (inputDialog.Value == null || inputDialog.Value == "" || Table.ContainsKey(inputDialog.Value))
                    {
                        MessageBox.Show("Invalid Name", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        inputDialog.Dispose();
                        return;
                    }

                    object newElement = newElementConstructor.Invoke(null);

                    // Handlers see the new element before it is stored, so they can initialise it
                    // under its chosen name.
                    if (ElementCreated != null)
                        ElementCreated(this, new ElementCreatedEventArgs(inputDialog.Value, newElement));

                    Table.Add(inputDialog.Value, newElement);

                    // The new element is shown only if the selection change is not vetoed; it is
                    // in the table either way.
                    if (OnSelectedValueChanging())
                    {
                        previousObject = newElement;
                        propertyGrid.SelectedObject = newElement;
                    }
                    RefreshList();
                }
                inputDialog.Dispose();
            }
		}

        public void SortList(Comparison<string> comparisonFunction)
        {
            #region list view
            this.listBox.BeginUpdate();
            this.listBox.Items.Clear();
            
            // Both controls are built from one sorted copy of the keys; a null comparison uses the
            // default string comparer.
            List<string> sortedList = new List<string>(this.Table.Keys);
            
            if(comparisonFunction == null)
                sortedList.Sort();
            else
                sortedList.Sort(comparisonFunction);

            this.listBox.Items.AddRange(sortedList.ToArray());
            
            this.listBox.EndUpdate();
            #endregion

            #region tree view
            this.treeViewList.BeginUpdate();
            this.treeViewList.Nodes.Clear();

            // Flat mode applies when there is no category handler or when the user chose
            // alphabetical order.
            if (this.CategoryName == null || this.alphabeticalToolStripButton.Checked)
            {
                foreach (string key in sortedList)
                {
                    TreeNode node = new TreeNode(key);
                    node.Name = key;

                    // Each node gets its own context menu whose Tag points back to that node, so
                    // the Popup handler can report which node was clicked.
                    node.ContextMenu = new ContextMenu();
                    node.ContextMenu.Tag = node;
                    node.ContextMenu.Popup += LeafNodeContextMenu_Popup;
                    
                    this.treeViewList.Nodes.Add(node); 
                }

                this.treeViewList.ShowLines = false;
            }
            else
            {
                Dictionary< string, IEnumerable<string>> unsortedCtgorized = new Dictionary<string, IEnumerable<string>>();
                // Groups the sorted keys by the CategoryName result, then orders the categories
                // with CategorySortOrder and the keys within each category with the same
                // comparison as the list box.
                foreach (KeyValuePair<string, IList<string>> obj in CaldaRen.DelegateTypes.DelegateFunctions.Categorize<string, string>(sortedList, CategoryName))
                {
                    unsortedCtgorized.Add(obj.Key, obj.Value);
                }
                IEnumerable<KeyValuePair<string, IList<string>>> categorizedData = CaldaRen.DelegateTypes.DelegateFunctions.SortDictionary(unsortedCtgorized, CategorySortOrder, comparisonFunction);


                foreach (KeyValuePair<string, IList<string>> cagtegoryPair in categorizedData)
                {
                    TreeNode categoryNode = new TreeNode();

                    // Keys whose category is null or empty are grouped under UnknownCategoryName.
                    if (cagtegoryPair.Key == "" || cagtegoryPair.Key == null)
                    {
                        categoryNode.Text = this.unknownCategoryName;
                        categoryNode.Name = categoryNode.Text;
                    }
                    else
                    {
                        categoryNode.Text = cagtegoryPair.Key;
                        categoryNode.Name = cagtegoryPair.Key;
                    }
                    categoryNode.ContextMenu = new ContextMenu();
                    categoryNode.ContextMenu.Tag = categoryNode;
                    categoryNode.ContextMenu.Popup +=CategoryNodeContextMenu_Popup;

                    this.treeViewList.Nodes.Add(categoryNode);

                    foreach (string key in cagtegoryPair.Value)
                    {
                        TreeNode node = new TreeNode(key);
                        node.Name = key;

                        node.ContextMenu = new ContextMenu();
                        node.ContextMenu.Tag = node;
                        node.ContextMenu.Popup +=LeafNodeContextMenu_Popup;
                      
                        categoryNode.Nodes.Add(node); 
                    }

                }

                this.treeViewList.ShowLines = true;
                this.treeViewList.ShowPlusMinus = true;
            }
            
            this.treeViewList.EndUpdate();
            #endregion
        }

        public void RefreshList()
        {
            SortList(ValueSortOrder);
        }

        public void RefreshPropertyGrid()
        {
            // Reassigning the same object makes the PropertyGrid re-read its values; nothing
            // happens when the grid is empty.
            if(this.propertyGrid.SelectedObject != null)
                this.propertyGrid.SelectedObject = this.propertyGrid.SelectedObject;
        }

        protected void SetPropertyGridObject(object newElement)
        {
            // Bypasses the veto and previousObject, so the changing event later reports the last
            // object chosen through the list, tree or Add button.
            this.propertyGrid.SelectedObject = newElement;
        }

        private void CategoryNodeContextMenu_Popup(object sender, EventArgs e)
        {
            if (this.CategoryNodeContextMenuPopup != null)
            {
                ContextMenu contextMenu = sender as ContextMenu;
                // The node comes from the menu's Tag, or from the sender itself when the sender is
                // a TreeNode.
                TreeNode treeNode = contextMenu != null ? contextMenu.Tag as TreeNode : sender as TreeNode;
                this.CategoryNodeContextMenuPopup(treeNode);
            }
        }

        private void LeafNodeContextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu contextMenu = sender as ContextMenu;

            if (this.LeafNodeContextMenuPopup != null)
                this.LeafNodeContextMenuPopup.Invoke(contextMenu.Tag as TreeNode);
        }

		private void listBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listBox.SelectedItem != null)
			{
                // If a subscriber vetoes the change, the grid and previousObject are left as they
                // were.
                if (OnSelectedValueChanging())
                {
                    // Each list item is the key string itself.
                    object newValue = Table[(string)listBox.SelectedItem];
                    previousObject = newValue;
                    if (this.ObjectDisplayTranformation == null)
                        propertyGrid.SelectedObject = newValue;
                    else
                        propertyGrid.SelectedObject = this.ObjectDisplayTranformation(newValue);
                }
			}
            else if (OnSelectedValueChanging())
            {
                previousObject = null;
                propertyGrid.SelectedObject = null;
            }
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
            // Deletion acts on whichever control has a selection; both controls are checked.
            if (this.listBox.SelectedItem != null)
            {
                Table.Remove((string)listBox.SelectedItem);
                listBox.Items.RemoveAt(listBox.SelectedIndex);
            }
            if (this.treeViewList.SelectedNode != null)
            {
                // Removing a category node deletes every key under it from the table before the
                // node leaves the tree.
                RemoveRecursively(this.treeViewList.SelectedNode);
                this.treeViewList.SelectedNode.Remove();
                // When no node is selected after the removal, the grid is cleared through the same
                // path used when a category is selected.
                if (this.treeViewList.SelectedNode == null)
                    treeViewList_AfterSelect(sender, new TreeViewEventArgs(null));
            }
            // Rebuilds both controls so they match the table again.
            RefreshList();
		}
        private void RemoveRecursively(TreeNode treeNode)
        {
            // A node with children is a category and only recurses. A node without children is a
            // leaf whose text is looked up as a key, and a missing key is ignored.
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode node in treeNode.Nodes)
                {
                    this.RemoveRecursively(node);
                }
            }
            else
            {
                if (this.Table.ContainsKey(treeNode.Text))
                {
                    this.Table.Remove(treeNode.Text);
                }
            }
        }

        private void listBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Delete or Backspace in the list deletes the selected entry.
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                deleteButton_Click(this, EventArgs.Empty);
            }
        }

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// A second Cancel on the same form instance throws instead of closing again.
			if (cancelPressed) 
			{
				throw new InvalidOperationException("Form has already been cancelled previously");
			}
			cancelPressed = true;
			Close();
		}

		private void DynPropertyEditorList_FormClosing(object sender, FormClosingEventArgs e)
		{
            // Gives SelectedObjectChanging subscribers the last shown element before closing; its
            // veto result is ignored, so it cannot stop the close.
            OnSelectedValueChanging();
			if (cancelPressed) 
			{
				// Puts back the snapshot taken on Load, dropping names added or deleted in this
				// session.
				_table = _tableOriginal;
			}
		}

		private void DynPropertyEditorList_FormClosed(object sender, FormClosedEventArgs e)
		{

		}

		private void DynPropertyEditorList_Load(object sender, EventArgs e)
		{
			// A snapshot is taken on each Load, so a reused form restores the table as it was when
			// the form was last shown.
			_tableOriginal = new Dictionary<string, object>(_table);
		}

        private void alphabeticalToolStripButton_Click(object sender, EventArgs e)
        {
            // The two buttons act as a pair, with one checked at a time.
            this.alphabeticalToolStripButton.Checked = true;
            this.categoryToolStripButton.Checked = false;
            // With alphabetical checked, SortList builds a flat tree ordered by string.Compare.
            this.SortList(string.Compare);
        }

        private void categoryToolStripButton_Click(object sender, EventArgs e)
        {
            this.categoryToolStripButton.Checked = true;
            this.alphabeticalToolStripButton.Checked = false;
            // Returns to the caller's key order and, when a CategoryName handler is attached, to
            // the grouped tree.
            this.SortList(this.ValueSortOrder);
        }

        private void treeViewList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Category nodes and a cleared selection have no table entry, so they empty the grid.
            if (e.Node == null || !this.Table.ContainsKey(e.Node.Text))
            {
                if (this.OnSelectedValueChanging())
                {
                    previousObject = null;
                    propertyGrid.SelectedObject = null;
                }
            }
            else
            {
                if (OnSelectedValueChanging())
                {
                    object newValue = Table[e.Node.Text];
                    previousObject = newValue;
                    if (this.ObjectDisplayTranformation == null)
                        propertyGrid.SelectedObject = newValue;
                    else
                        propertyGrid.SelectedObject = this.ObjectDisplayTranformation(newValue);
                }
            }
        }

        /// <summary>
        /// Raises SelectedObjectChanging with previousObject and returns true when no subscriber
        /// set Cancel; callers change the grid and previousObject only on true.
        /// </summary>
        private bool OnSelectedValueChanging()
        {
            CaldaRen.DelegateTypes.ValueChangingEventArgs args = new CaldaRen.DelegateTypes.ValueChangingEventArgs();

            args.Value = previousObject;

            if (SelectedObjectChanging != null)
                SelectedObjectChanging(this, args);

            return !args.Cancel;
        }

    }
}
