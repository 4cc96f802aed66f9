/*
 * A modal dialog for viewing and editing the layers of an ArtDataSet database: name, visibility,
 * lock, import, hierarchy, shape inversion and toolpathing template. The constructor picks the
 * tabs from the ATP flag and the import mode, and keeps copies of the job's layers. On Load the
 * grid is filled from the dataset through LayerInfo lists, and the template drop-down is filled
 * from the master templates. Switching tabs only reapplies the filter and the add/remove rights.
 * Visible and Locked clicks write straight into LayerSet. OK writes every row back through
 * SaveLayerValues, and Cancel restores LayerSet flags from the saved copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ArtSelect {
    /// <summary>
    /// Dynamic Layer Manager Dialog Box
    /// Allows adding, editing, renaming and deleting Layers.
    /// </summary>
    public partial class DynLayerManager : Form {
        #region Private Members

        /// <summary>
        /// Owning form, used only to reach the 3D view so a visibility change is redrawn at once.
        /// </summary>
        private FormSelect m_parent;
        /// <summary>
        /// Database read when the grid is filled and written on OK. Visible/Locked clicks also
        /// change its LayerSet immediately.
        /// </summary>
        private ArtDataSet.ArtTSDataBase m_dataset;
        /// <summary>
        /// Layers of the job keyed by name, each a new Layer built from the live one when the
        /// dialog is constructed. cancelButton_Click copies these values back into LayerSet.
        /// </summary>
        private Dictionary<string, ArtDataSet.Layer> original = new Dictionary<string, ArtDataSet.Layer>();
        /// <summary>
        /// True when the dialog edits the layers to be imported rather than the library and job
        /// layers. It decides both the tabs shown and the branch SaveLayerValues takes.
        /// </summary>
        private bool showImportLayers = true;

        /// <summary>
        /// Rows behind the "Layers to be imported" tab, one per entry of LayersImported.
        /// </summary>
        CaldaRen.SortableSearchableList<LayerInfo> importTable = new CaldaRen.SortableSearchableList<LayerInfo>();
        /// <summary>
        /// Rows behind the job and all-layers tabs. With ATP they come from LayersLibrary and the
        /// job tab is a filtered view of them. Without ATP they come from LayerSet.
        /// </summary>
        CaldaRen.SortableSearchableList<LayerInfo> systemTable = new CaldaRen.SortableSearchableList<LayerInfo>();
        /// <summary>
        /// Items of the template drop-down: category headers, spacer rows, master templates and any
        /// unknown template names found on layers.
        /// </summary>
        CaldaRen.SortableSearchableList<TemplateMapItemWithStyle> templateTable = new CaldaRen.SortableSearchableList<TemplateMapItemWithStyle>();

        SettingsData.AllTemplates allTemplates = new SettingsData.AllTemplates();

        /// <summary>
        /// One-shot handoff to templateMapItemWithStyleBindingSource_AddingNew. It is set just
        /// before AddNew, and the handler copies it and clears it, so a later AddNew with nothing
        /// staged yields a blank item.
        /// </summary>
        private TemplateMapItemWithStyle addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle();
        /// <summary>
        /// Same one-shot handoff as above, for layerInfoBindingSource_AddingNew.
        /// </summary>
        private LayerInfo addNewLayerInfo = new LayerInfo();

        /// <summary>
        /// Master machining templates, loaded on Load when ATP is present. CellErrorTextNeeded
        /// checks template names against this list.
        /// </summary>
        private List<SettingsData.TemplateMapItem> templates = new List<SettingsData.TemplateMapItem>();
        /// <summary>
        /// Read once when the form is created, so the layout chosen here does not follow later
        /// changes of the global flag.
        /// </summary>
        private bool isATP = SettingsData.Globals.IsATPLoaded;

        /// <summary>
        /// Set after a deletion is refused, so the per-row UserDeletingRow events that follow for
        /// the same delete are cancelled without showing the message again. A Delete key press
        /// clears it.
        /// </summary>
        private bool layerDeletingError = false;

        /// <summary>
        /// Style for normal drop-down entries, built from the grid's default font and colour.
        /// </summary>
        private ArtControlLibrary.ItemCustomStyle templateItemStyle;
        /// <summary>
        /// Bold style for category header entries in the drop-down.
        /// </summary>
        private ArtControlLibrary.ItemCustomStyle templateItemCategoryStyle;
        #endregion Private Members

        #region Public Interface

        /// <summary>
        /// Returns or sets whether layers can be sorted or not.
        /// </summary>
        public bool LayerSortingEnabled {
            // Column 0 is the name column, the first one added to the grid.
            get {
                return layersDataGridView.Columns[0].SortMode == DataGridViewColumnSortMode.NotSortable ? false : true;
            }
            set {
                // Sorting is turned off while a name is being typed and turned back on in
                // RowValidated.
                layersDataGridView.Columns[0].SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>
        /// Returns or sets whether 'Names' column of layers data gid view is readonly.
        /// </summary>
        public bool LayerReadOnly {
            // The name column is kept read-only except while a rename or a new name is being
            // entered.
            get {
                return layersDataGridView.Columns[0].ReadOnly;
            }
            set {
                if (value != layersDataGridView.Columns[0].ReadOnly) {
                    layersDataGridView.Columns[0].ReadOnly = value;
                }
            }
        }
        #endregion Public Interface

        #region Public Methods

        /// <summary>
        /// Public Constructor
        /// </summary>
        /// <param name="parent">Parent form</param>
        /// <param name="dataset">Dataset for reading/storing Layer Data</param>
        /// <param name="showImportOnly">To show only those layers whiche are imported</param>
        public DynLayerManager(FormSelect parent, ArtDataSet.ArtTSDataBase dataset, bool showImportOnly) {
            m_parent = parent;
            m_dataset = dataset;

            // Must come before any access to the grid or the tab pages, which it creates.
            InitializeComponent();

            layersDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            layersDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

            showImportLayers = showImportOnly;            
            
            // Both styles take the grid's default font, so drop-down entries match the cell text.
            // Only the header style is bold.
            templateItemStyle = new ArtControlLibrary.ItemCustomStyle(layersDataGridView.DefaultCellStyle.Font, layersDataGridView.DefaultCellStyle.ForeColor);
            templateItemCategoryStyle = new ArtControlLibrary.ItemCustomStyle(new Font(layersDataGridView.DefaultCellStyle.Font, FontStyle.Bold), layersDataGridView.DefaultCellStyle.ForeColor);

            // With ATP loaded, the import mode shows only the imported tab, and the normal mode
            // shows the job and all-layers tabs. Without ATP only the job tab remains. The
            // snapshot is taken from the job's layers, which Cancel restores.
            if (isATP) {
                if (showImportLayers) {
                    if (layersTabControl.TabPages.Contains(systemLayers)) {
                        layersTabControl.TabPages.Remove(systemLayers);
                    }
                    if (layersTabControl.TabPages.Contains(jobLayers))  {
                        layersTabControl.TabPages.Remove(jobLayers);
                    }
                } else {
                    if( layersTabControl.TabPages.Contains(importedLayers) )  {
                        layersTabControl.TabPages.Remove(importedLayers);
                    }
                    if( !layersTabControl.TabPages.Contains(jobLayers) ) {
                        layersTabControl.TabPages.Add(jobLayers);
                    }
                    if( !layersTabControl.TabPages.Contains(systemLayers) ) {
                        layersTabControl.TabPages.Add(systemLayers);
                    }
                }
                StoreOriginalValues(m_dataset.LayerSetDictionary);
            } else {
                if( layersTabControl.TabPages.Contains(systemLayers) ) {
                    layersTabControl.TabPages.Remove(systemLayers);
                }
                if( layersTabControl.TabPages.Contains(importedLayers) ) {
                    layersTabControl.TabPages.Remove(importedLayers);
                }
                if( !layersTabControl.TabPages.Contains(jobLayers) ) {
                    layersTabControl.TabPages.Add(jobLayers);
                }
                StoreOriginalValues(m_dataset.LayerSetDictionary);
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Handles Load. The order of calls matters: SetupLayout picks the tab, and
        /// PopulateDataGridView branches on the selected tab.
        /// </summary>
        private void DynTestForm_Load(object sender, EventArgs e) {
            SetupLayout();
            SetupDataGridView();

            if (isATP) {
                // The explicit cast requires GetMachiningTemplates to hand back a List of
                // TemplateMapItem.
                templates = (List<SettingsData.TemplateMapItem>)SettingsData.AllTemplates.LoadMasterTemplates().GetMachiningTemplates();
            } else {
                templates = new List<SettingsData.TemplateMapItem>();
            }

            // The grid is bound again once filled: Mono's grid would move its current cell onto
            // the new-row placeholder at the first added row and add rows of its own.
            layersDataGridView.DataSource = null;
            PopulateDataGridView(true);
            layersDataGridView.DataSource = layerInfoBindingSource;
        }

        /// <summary>
        /// Selects the starting tab: the imported tab in import mode, otherwise the job tab. The
        /// grid's context menu is detached in both branches.
        /// </summary>
        private void SetupLayout() {
            if (isATP) {
                layersDataGridView.ContextMenuStrip = null;

                if (showImportLayers)
                {
                    layersTabControl.SelectedTab = importedLayers;
                } else {
                    layersTabControl.SelectedTab = jobLayers;
                }
            } else {
                layersDataGridView.ContextMenuStrip = null;

                layersTabControl.SelectedTab = jobLayers;
            }
        }

        /// <summary>
        /// Fixes the column order and disables user reordering. DataSourceNullValue is the value
        /// written back to a LayerInfo when a cell is cleared: an empty string for the name and
        /// template, false for the check boxes.
        /// </summary>
        private void SetupDataGridView() {
            layersDataGridView.AllowUserToOrderColumns = false;

            this.layersDataGridView.Columns["layerName"].DisplayIndex = 0;
            this.layersDataGridView.Columns["layerName"].DefaultCellStyle.DataSourceNullValue = "";

            this.layersDataGridView.Columns["layerVisible"].DisplayIndex = 1;
            this.layersDataGridView.Columns["layerVisible"].DefaultCellStyle.DataSourceNullValue = false;

            this.layersDataGridView.Columns["layerLocked"].DisplayIndex = 2;
            this.layersDataGridView.Columns["layerLocked"].DefaultCellStyle.DataSourceNullValue = false;

            this.layersDataGridView.Columns["layerImport"].DisplayIndex = 3;
            this.layersDataGridView.Columns["layerImport"].DefaultCellStyle.DataSourceNullValue = false;

            this.layersDataGridView.Columns["layerHierarchy"].DisplayIndex = 4;
            this.layersDataGridView.Columns["layerHierarchy"].DefaultCellStyle.DataSourceNullValue = false;

            this.layersDataGridView.Columns["layerInvert"].DisplayIndex = 5;
            this.layersDataGridView.Columns["layerInvert"].DefaultCellStyle.DataSourceNullValue = false;
             
            this.layersDataGridView.Columns["layerTemplate"].DisplayIndex = 6;
            this.layersDataGridView.Columns["layerTemplate"].DefaultCellStyle.DataSourceNullValue = "";
        }

        /// <summary>
        /// Rebuilds the snapshot from scratch. Keys come from a dictionary, so Add never meets a
        /// duplicate here.
        /// </summary>
        private void StoreOriginalValues(IDictionary<string, ArtDataSet.Layer> org) {
            original = new Dictionary<string, ArtDataSet.Layer>();

            IEnumerator<KeyValuePair<string, ArtDataSet.Layer>> e = org.GetEnumerator();

            while (e.MoveNext()) {
                original.Add(e.Current.Key, new ArtDataSet.Layer(e.Current.Value));
            }
        }

        /// <summary>
        /// Supplies the object that AddNew inserts into the template list: a copy of the staged
        /// item, or a blank item when nothing is staged. Clearing the staged item afterwards keeps
        /// it from being inserted twice.
        /// </summary>
        private void templateMapItemWithStyleBindingSource_AddingNew(object sender, AddingNewEventArgs e) {
            if (addNewTemplateMapItemWithStyle != null) {
                e.NewObject = new TemplateMapItemWithStyle(addNewTemplateMapItemWithStyle);
            } else {
                e.NewObject = new TemplateMapItemWithStyle();
            }

            addNewTemplateMapItemWithStyle = null;
        }

        /// <summary>
        /// Supplies the object that AddNew inserts into the layer list, in the same one-shot way as
        /// the template handler above.
        /// </summary>
        private void layerInfoBindingSource_AddingNew(object sender, AddingNewEventArgs e) {
            if (addNewLayerInfo != null) {
                e.NewObject = new LayerInfo(addNewLayerInfo);
            } else {
                e.NewObject = new LayerInfo();
            }

            addNewLayerInfo = null;
        }

        /// <summary>
        /// Fills or refilters the grid for the selected tab. With readValues true (on Load) it
        /// rebuilds the lists from the dataset. With false (on a tab change) it only reapplies the
        /// filter, the add/remove rights and the sort. Each row is added by staging an object,
        /// calling AddNew (which raises AddingNew and returns the inserted object), finding its
        /// index and calling EndNew, which commits the row so it is no longer a pending new item.
        /// </summary>
        private void PopulateDataGridView(bool readValues) {
            // Names start locked. Editing a name is unlocked only by clicking an empty name cell
            // or by Rename.
            LayerReadOnly = true;

            if (isATP) {
                if (readValues) {
                    templateMapItemWithStyleBindingSource.AllowNew = true;
                    templateMapItemWithStyleBindingSource.DataSource = templateTable;
                    BindingList<TemplateMapItemWithStyle> bindingListTemplateMapItemWithStyle = (BindingList<TemplateMapItemWithStyle>)templateMapItemWithStyleBindingSource.List;

                    addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle();
                    // With nothing staged but a default item, the first entry of the drop-down is
                    // a default-constructed TemplateMapItemWithStyle.
                    bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));

                    // Adding Tempalates for drop down list
                    addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle(null, CaldaRen.Enum<SettingsData.TemplateCategory>.Description(SettingsData.TemplateCategory.Unknown).ToUpper(), "",
                                                                                   SettingsData.TemplateCategory.Unknown, new ArtControlLibrary.ItemCustomStyle(this.templateItemCategoryStyle));
                    bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));
                    // This blank Unknown row keeps that category present even when no
                    // layer names an unknown template. It is removed again once a real entry of
                    // that category is added below.
                    addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle(null, "", "", 
                                                                                   SettingsData.TemplateCategory.Unknown, new ArtControlLibrary.ItemCustomStyle(this.templateItemStyle));
                    bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));
                    
                    // The master list uses entries with a null Name as category separators. state
                    // is 1 right after a header, and last is that header's category. Trace for
                    // [sep Drills, sep Fills, F1]: Drills adds a DRILLS header. Fills finds state
                    // 1, so it first adds a blank row under Drills, then a FILLS header. F1 is
                    // added as a normal item and state returns to 0. A category with no templates
                    // thus still gets one row under its header.
                    int state = 0;
                    SettingsData.TemplateCategory last = default(SettingsData.TemplateCategory);
                    SettingsData.TemplateCategory currentCategory = default(SettingsData.TemplateCategory);

                    foreach (SettingsData.TemplateMapItem t in templates)
                    {
                        if( t.Name != null ) {
                            addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle(t, t.Name, t.CategorizedName, t.Category, new ArtControlLibrary.ItemCustomStyle(this.templateItemStyle));
                            bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));
                            state = 0;
                        } else {
                            if( state == 1 ) {
                                addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle(null, "", "", last, new ArtControlLibrary.ItemCustomStyle(this.templateItemStyle));
                                bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));                                
                                state = 0;
                            }

                            // Only these five categories change currentCategory. A separator of
                            // any other category reuses the previous header category, or the enum
                            // default before any match, while last still takes t.Category.
                            if (t.Category == SettingsData.TemplateCategory.Drills) {
                                currentCategory = SettingsData.TemplateCategory.Drills;
                            } else if (t.Category == SettingsData.TemplateCategory.PlasmaOrRouting) {
                                currentCategory = SettingsData.TemplateCategory.PlasmaOrRouting;
                            } else if (t.Category == SettingsData.TemplateCategory.Centreline) {
                                currentCategory = SettingsData.TemplateCategory.Centreline;
                            } else if (t.Category == SettingsData.TemplateCategory.Fills) {
                                currentCategory = SettingsData.TemplateCategory.Fills;
                            } else if (t.Category == SettingsData.TemplateCategory.Text) {
                                currentCategory = SettingsData.TemplateCategory.Text;
                            }

                            addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle(null, CaldaRen.Enum<SettingsData.TemplateCategory>.Description(currentCategory).ToUpper(), "", currentCategory, new ArtControlLibrary.ItemCustomStyle(this.templateItemCategoryStyle));
                            bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));

                            last = t.Category;
                            state = 1;
                        }
                    }
                }

                // Import tab: rows come only from LayersImported, and the final argument marks
                // each row as outside the job set.
                if (layersTabControl.SelectedTab == importedLayers) {
                    if (readValues) {
                        layerInfoBindingSource.AllowNew = true;
                        layerInfoBindingSource.DataSource = importTable;

                        BindingList<LayerInfo> bindingListLayerInfo = (BindingList<LayerInfo>)layerInfoBindingSource.List;
                        BindingList<TemplateMapItemWithStyle> bindingListTemplateMapItemWithStyle = (BindingList<TemplateMapItemWithStyle>)templateMapItemWithStyleBindingSource.List;

                        bindingListLayerInfo.AllowEdit = true;
                        // Rows cannot be deleted here. AllowNew is switched off after loading, so
                        // rows cannot be added either.
                        bindingListLayerInfo.AllowRemove = false;

                        // The list is emptied first, so a reload does not duplicate rows.
                        layerInfoBindingSource.Clear();

                        foreach (KeyValuePair<string, ArtDataSet.Layer> title in m_dataset.LayersImported) {
                            addNewLayerInfo = new LayerInfo(title.Key, title.Value.Visible, title.Value.Locked, title.Value.Import,
                                                             title.Value.Hierarchy, title.Value.InvertShapes, title.Value.ToolpathingTemplate, false);
                            bindingListLayerInfo.EndNew(bindingListLayerInfo.IndexOf((LayerInfo)layerInfoBindingSource.AddNew()));

                            if (title.Value.ToolpathingTemplate != null) {
                                // A template name that is not in the master list is still added to
                                // the drop-down, under Unknown. Without it the combo
                                // column would raise a DataError for the layer's value. Each name
                                // is added at most once, because Find checks for it first.
                                if (templateMapItemWithStyleBindingSource.Find("Name", title.Value.ToolpathingTemplate) == -1) {
                                    title.Value.ToolpathingTemplate.ToLower();
                                    SettingsData.TemplateCategory category = SettingsData.TemplateCategory.Unknown;
                                    string categorizedName = SettingsData.AllTemplates.CategoryName(category) + ": " + title.Value.ToolpathingTemplate;

                                    int i = templateMapItemWithStyleBindingSource.Find("Category", category);
                                    if (i != -1 && ((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource[i]).Name == "") {
                                        templateMapItemWithStyleBindingSource.RemoveAt(i);
                                    }
                                    // Unknown names are drawn with the form's font in black, not
                                    // with templateItemStyle.
                                    addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle(null, title.Value.ToolpathingTemplate, categorizedName, category, new ArtControlLibrary.ItemCustomStyle(this.Font, Color.Black));
                                    bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));
                                }
                            }
                        }

                        layerInfoBindingSource.AllowNew = false;
                    }
                } else if (layersTabControl.SelectedTab == systemLayers || layersTabControl.SelectedTab == jobLayers) {
                    // The job tab leaves a filter on the shared binding source. It is cleared so
                    // the all-layers view and the reload see every row.
                    layerInfoBindingSource.RemoveFilter();
                    if (readValues) {
                        layerInfoBindingSource.AllowNew = true;
                        layerInfoBindingSource.DataSource = systemTable;

                        BindingList<LayerInfo> bindingListLayerInfo = (BindingList<LayerInfo>)layerInfoBindingSource.List;
                        BindingList<TemplateMapItemWithStyle> bindingListTemplateMapItemWithStyle = (BindingList<TemplateMapItemWithStyle>)templateMapItemWithStyleBindingSource.List;

                        bindingListLayerInfo.AllowEdit = true;
                        bindingListLayerInfo.AllowRemove = true;

                        layerInfoBindingSource.Clear();

                        
                        IEnumerator<KeyValuePair<string, ArtDataSet.Layer>> e = m_dataset.LayersLibrary.GetEnumerator();

                        bool inSet = false;

                        while (e.MoveNext()) {
                            // inSet records whether this library layer also belongs to the current
                            // job's LayerSet.
                            inSet = m_dataset.LayerSet.ContainsKey(e.Current.Key);

                            addNewLayerInfo = new LayerInfo(e.Current.Key, e.Current.Value.Visible, e.Current.Value.Locked, e.Current.Value.Import,
                                                             e.Current.Value.Hierarchy, e.Current.Value.InvertShapes, e.Current.Value.ToolpathingTemplate, 
                                                             inSet);
                            bindingListLayerInfo.EndNew(bindingListLayerInfo.IndexOf((LayerInfo)layerInfoBindingSource.AddNew()));

                            if (e.Current.Value.ToolpathingTemplate != null) {
                                if (templateMapItemWithStyleBindingSource.Find("Name", e.Current.Value.ToolpathingTemplate) == -1) {
                                    e.Current.Value.ToolpathingTemplate.ToLower();
                                    SettingsData.TemplateCategory category = SettingsData.TemplateCategory.Unknown;
                                    string categorizedName = SettingsData.AllTemplates.CategoryName(category) + ": " + e.Current.Value.ToolpathingTemplate;

                                    int i = templateMapItemWithStyleBindingSource.Find("Category", category);
                                    if (i != -1 && ((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource[i]).Name == "") {
                                        templateMapItemWithStyleBindingSource.RemoveAt(i);
                                    }
                                    addNewTemplateMapItemWithStyle = new TemplateMapItemWithStyle(null, e.Current.Value.ToolpathingTemplate, categorizedName, category, new ArtControlLibrary.ItemCustomStyle(this.Font, Color.Black));
                                    bindingListTemplateMapItemWithStyle.EndNew(bindingListTemplateMapItemWithStyle.IndexOf((TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.AddNew()));
                                }
                            }
                        }

                    }

                    // Reapplied on every call, including tab switches: the all-layers tab allows
                    // adding and deleting. The job tab allows neither and shows only rows whose
                    // CurrentJob is true.
                    if (layersTabControl.SelectedTab == systemLayers) {
                        ((BindingList<LayerInfo>)layerInfoBindingSource.List).AllowRemove = true;
                        layerInfoBindingSource.AllowNew = true;
                    } 
                    if (layersTabControl.SelectedTab == jobLayers) {
                        ((BindingList<LayerInfo>)layerInfoBindingSource.List).AllowRemove = false;
                        layerInfoBindingSource.AllowNew = false;
                        layerInfoBindingSource.Filter = "CurrentJob = 'true'";
                    }
                }
            } else {
                // Without ATP only the job tab exists. Rows come from LayerSet, and the ATP-only
                // fields are forced to false or empty.
                if( layersTabControl.SelectedTab == jobLayers ) {
                    if( readValues ) {
                        layerInfoBindingSource.AllowNew = true;
                        // AllowNew stays true in this branch, so new layers can be typed in.
                        // SaveLayerValues adds them to LayerSetDictionary.
                        layerInfoBindingSource.DataSource = systemTable;

                        BindingList<LayerInfo> bindingListLayerInfo = (BindingList<LayerInfo>)layerInfoBindingSource.List;

                        bindingListLayerInfo.AllowEdit = true;
                        bindingListLayerInfo.AllowRemove = false;

                        layerInfoBindingSource.Clear();

                        IEnumerator<KeyValuePair<string, ArtDataSet.Layer>> e = m_dataset.LayerSet.GetEnumerator();
                        while( e.MoveNext() ) {
                            addNewLayerInfo = new LayerInfo(e.Current.Key, e.Current.Value.Visible, e.Current.Value.Locked, false, false, false, String.Empty, true);
                            bindingListLayerInfo.EndNew(bindingListLayerInfo.IndexOf((LayerInfo)layerInfoBindingSource.AddNew()));
                        }
                    }
                } 
                // The ATP-only columns are hidden on every call without ATP, whatever the tab.
                layersDataGridView.Columns["layerImport"].Visible = false;
                layersDataGridView.Columns["layerHierarchy"].Visible = false;
                layersDataGridView.Columns["layerInvert"].Visible = false;
                layersDataGridView.Columns["layerTemplate"].Visible = false;
            }

            // Sorting by name and moving to the first row is skipped when there are zero or one
            // rows.
            if (layerInfoBindingSource.Count > 1) {
                layerInfoBindingSource.Sort = "Name ASC";
                layerInfoBindingSource.MoveFirst();
            }
        }

        /// <summary>
        /// Writes the grid rows back to the dataset. The branch follows the same ATP and
        /// import-mode split as the constructor. Called only from okButton_Click.
        /// </summary>
        private void SaveLayerValues() {
            if (isATP) {
                if (showImportLayers) {
                    foreach (LayerInfo l in importTable) {
                        // Import mode: a row that is ticked for import and not yet in the library
                        // gets a new JobSetup layer there. Rows not ticked are never added.
                        if (!m_dataset.LayersLibrary.ContainsKey(l.Name) && l.Import) {
                            ((ICollection<KeyValuePair<string, ArtDataSet.Layer>>)m_dataset.LayersLibrary).Add(new KeyValuePair<string, ArtDataSet.Layer>(
                                                               l.Name, new ArtDataSet.Layer(l.Name, ArtDataSet.LayerType.JobSetup)));
                        }

                        // Only ticked rows overwrite library values. A row already in the library
                        // but unticked leaves its library entry untouched.
                        if (m_dataset.LayersLibrary.ContainsKey(l.Name) && l.Import) {
                            m_dataset.LayersLibrary[l.Name].Visible = l.Visible;
                            m_dataset.LayersLibrary[l.Name].Locked = l.Locked;
                            m_dataset.LayersLibrary[l.Name].Import = l.Import;
                            m_dataset.LayersLibrary[l.Name].Hierarchy = l.Hierarchy;
                            m_dataset.LayersLibrary[l.Name].InvertShapes = l.InvertShapes;
                            m_dataset.LayersLibrary[l.Name].ToolpathingTemplate = l.ToolpathingTemplate;
                        }

                        // Entries of LayersImported are updated whether or not the row is ticked,
                        // so the import flags themselves are kept.
                        if (m_dataset.LayersImported.ContainsKey(l.Name)) {
                            m_dataset.LayersImported[l.Name].Visible = l.Visible;
                            m_dataset.LayersImported[l.Name].Locked = l.Locked;
                            m_dataset.LayersImported[l.Name].Import = l.Import;
                            m_dataset.LayersImported[l.Name].Hierarchy = l.Hierarchy;
                            m_dataset.LayersImported[l.Name].InvertShapes = l.InvertShapes;
                            m_dataset.LayersImported[l.Name].ToolpathingTemplate = l.ToolpathingTemplate;
                        }
                    }
                } else {
                    layerInfoBindingSource.RemoveFilter();
                    ((BindingList<LayerInfo>)layerInfoBindingSource.List).AllowEdit = true;
                    ((BindingList<LayerInfo>)layerInfoBindingSource.List).AllowRemove = true;

                    // The library is rebuilt from the rows, so a row deleted in the grid removes
                    // that layer from LayersLibrary. Names are unique because CellValidating
                    // rejects a duplicate typed into the grid.
                    m_dataset.LayersLibrary.Clear();

                    foreach (LayerInfo l in systemTable) {
                        ((ICollection<KeyValuePair<string, ArtDataSet.Layer>>)m_dataset.LayersLibrary).Add(new KeyValuePair<string, ArtDataSet.Layer>(l.Name, new ArtDataSet.Layer(l.Name, ArtDataSet.LayerType.JobSetup)));
                        m_dataset.LayersLibrary[l.Name].Visible = l.Visible;
                        m_dataset.LayersLibrary[l.Name].Locked = l.Locked;
                        m_dataset.LayersLibrary[l.Name].Import = l.Import;
                        m_dataset.LayersLibrary[l.Name].Hierarchy = l.Hierarchy;
                        m_dataset.LayersLibrary[l.Name].InvertShapes = l.InvertShapes;
                        m_dataset.LayersLibrary[l.Name].ToolpathingTemplate = l.ToolpathingTemplate;

                        // Name equal to OriginalName means the row was not renamed. New rows also
                        // match, because CellValidating sets OriginalName to the first name
                        // entered.
                        if (l.Name == l.OriginalName) {
                            if (m_dataset.LayerSet.ContainsKey(l.Name)) {
                                m_dataset.LayerSet[l.Name].Visible = l.Visible;
                                m_dataset.LayerSet[l.Name].Locked = l.Locked;
                                m_dataset.LayerSet[l.Name].Import = l.Import;
                                m_dataset.LayerSet[l.Name].Hierarchy = l.Hierarchy;
                                m_dataset.LayerSet[l.Name].InvertShapes = l.InvertShapes;
                                m_dataset.LayerSet[l.Name].ToolpathingTemplate = l.ToolpathingTemplate;
                            }
                        } else {
                            // Renamed layer: every entity on the old name is moved to the new one
                            // inside a single multi-undo group, then the layer data is refreshed.
                            if (m_dataset.EntitiesByLayer.ContainsKey(l.OriginalName)) {
                                m_dataset.EnableMutipleUndo();

                                // The loop runs over a copy, so reassigning entities cannot
                                // disturb the enumeration if SetLayer updates EntitiesByLayer.
                                List<ArtDataSet.Entity> copyEntitySet = new List<ArtDataSet.Entity>(m_dataset.EntitiesByLayer[l.OriginalName]);

                                foreach (ArtDataSet.Entity e in copyEntitySet) {
                                    m_dataset.SetLayer(e, l.Name);
                                }
                                m_dataset.DisableMutipleUndo();
                                m_dataset.RefreshAllLayerData();
                            }
                        }
                    }
                }
            } else {
                // Update Current Layers
                foreach (LayerInfo l in systemTable) {
                    // Rows with a null or empty name, such as an abandoned new row, are skipped.
                    if ((l.Name != null) && (l.Name.Length > 0)) {
                        // Layers typed in as new rows are added to the job here. Existing ones are
                        // only updated.
                        if (!m_dataset.LayerSetDictionary.ContainsKey(l.Name)) {
                            ((ICollection<KeyValuePair<string, ArtDataSet.Layer>>)m_dataset.LayerSetDictionary).Add(new KeyValuePair<string, ArtDataSet.Layer>(l.Name, new ArtDataSet.Layer(l.Name, ArtDataSet.LayerType.JobSetup)));
                        }
                        m_dataset.LayerSetDictionary[l.Name].Visible = l.Visible;
                        m_dataset.LayerSetDictionary[l.Name].Locked = l.Locked;
                        m_dataset.LayerSetDictionary[l.Name].Import = false;
                        m_dataset.LayerSetDictionary[l.Name].Hierarchy = false;
                        m_dataset.LayerSetDictionary[l.Name].InvertShapes = false;
                        m_dataset.LayerSetDictionary[l.Name].ToolpathingTemplate = String.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// SaveLayerValues must run before Close so the grid's lists are still in place. The
        /// designer also sets DialogResult to OK on this button.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
            SaveLayerValues();
            this.Close();
        }

        /// <summary>
        /// Called with readValues false: the rows are not reloaded, only filter, rights and sort
        /// are reapplied for the new tab.
        /// </summary>
        private void layersTabControl_SelectedIndexChanged(object sender, EventArgs e) {
            PopulateDataGridView(false);
        }

        /// <summary>
        /// The pending cell edit is discarded first. Then Visible, Locked and the other fields of
        /// every snapshot layer still in LayerSet are restored, undoing the live writes from
        /// CellContentClick. The library and imported lists are not touched here.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e) {
            this.layersDataGridView.CancelEdit();
            foreach (KeyValuePair<string, ArtDataSet.Layer> l in original) {
                if( m_dataset.LayerSet.ContainsKey(l.Key) ) { 
                    m_dataset.LayerSet[l.Key].Visible = l.Value.Visible;
                    m_dataset.LayerSet[l.Key].Locked = l.Value.Locked;
                    m_dataset.LayerSet[l.Key].Import = l.Value.Import;
                    m_dataset.LayerSet[l.Key].Hierarchy = l.Value.Hierarchy;
                    m_dataset.LayerSet[l.Key].InvertShapes = l.Value.InvertShapes;
                    m_dataset.LayerSet[l.Key].ToolpathingTemplate = l.Value.ToolpathingTemplate;
                }
            }
        }

        /// <summary>
        /// Raised once per selected row of a delete. The first call checks all selected rows
        /// together: a layer that still has entities blocks the deletion, and its name is listed in
        /// the message. Rows with an empty name are ignored. When no row is blocked, the delete
        /// goes ahead.
        /// </summary>
        private void layersDataGridView_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e) {
            if (!layerDeletingError) {
                List<string> errorLayers = new List<string>();
                List<string> foundLayers = new List<string>();

                string layerName;
                foreach (DataGridViewRow selected in layersDataGridView.SelectedRows) {
                    layerName = selected.Cells["layerName"].Value.ToString();
                    if (layerName.Length > 0) {
                        if (m_dataset.EntitiesByLayer.ContainsKey(layerName)) {
                            errorLayers.Add(layerName);
                        } else {
                            foundLayers.Add(layerName);
                        }
                    }
                }
                if (errorLayers.Count > 0) {
                    string toDisplay = "";
                    foreach (string i in errorLayers) {
                        toDisplay += "'" + i + "'" + Environment.NewLine;
                    }
                    MessageBox.Show("Following layers are currently used by entities:" + Environment.NewLine + toDisplay + Environment.NewLine +
                                    "Cannot delete layer(s).", "Layer Manager");
                    layerDeletingError = true;
                    e.Cancel = true;
                    return;
                }
            } else {
                // A refusal was already shown for this delete, so the remaining rows are cancelled
                // silently.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A new Delete key press clears the refusal flag, so the next delete is checked again.
        /// </summary>
        private void layersDataGridView_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete) {
                layerDeletingError = false;
            }
        }

        /// <summary>
        /// Clicking an empty name cell, as in the new-row placeholder, unlocks the name column and
        /// starts editing. Sorting is off meanwhile, and RowValidated turns both back.
        /// </summary>
        private void layersDataGridView2_CellClick(object sender, DataGridViewCellEventArgs e) {
            if (e != null) {
                if (e.RowIndex != -1 && e.ColumnIndex != -1) {
                    if (layersDataGridView.Columns[e.ColumnIndex].Name == "layerName") {
                        if (layersDataGridView[e.ColumnIndex, e.RowIndex].Value == null || layersDataGridView[e.ColumnIndex, e.RowIndex].Value.ToString().Length < 1) {
                            LayerSortingEnabled = false;
                            LayerReadOnly = false;
                            layersDataGridView.BeginEdit(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Visible and Locked clicks are applied to LayerSet at once rather than on OK. The layer
        /// is looked up by the current row's OriginalName, so a row renamed in the grid still
        /// reaches its LayerSet entry.
        /// </summary>
        private void layersDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            if (e != null) {
                if (e.RowIndex != -1 && e.ColumnIndex != -1) {
                    if (layersDataGridView.Rows[e.RowIndex].Cells["layerName"].Value != null) {
                        string layerName = ((LayerInfo)layerInfoBindingSource.Current).OriginalName;
                        if (layersDataGridView.Columns[e.ColumnIndex].Name == "layerVisible") {
                            DataGridViewCheckBoxCell c = layersDataGridView.Rows[e.RowIndex].Cells["layerVisible"] as DataGridViewCheckBoxCell;
                            // The cell value is flipped by hand, and a null cell counts as false.
                            // Example: a value of True gives b = false, and null gives b = true.
                            bool b = !Boolean.Parse((c.Value != null) ? c.Value.ToString() : false.ToString());
                            c.Value = b;
                            // The camera is frozen for the change. The view is marked for redraw
                            // only when the new value differs from LayerSet.
                            m_parent.displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                            if(m_dataset.LayerSet.ContainsKey(layerName) && b != m_dataset.LayerSet[layerName].Visible) {
                                m_dataset.LayerSet[layerName].Visible = b;
                                m_parent.displayWindow.Art3D.DataSetDataChanged = true;
                                m_parent.displayWindow.Art3D.UpdateDisplay = true;
                            }
                            
                            m_parent.displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
                        }
                        if (layersDataGridView.Columns[e.ColumnIndex].Name == "layerLocked") {
                            DataGridViewCheckBoxCell c = layersDataGridView.Rows[e.RowIndex].Cells["layerLocked"] as DataGridViewCheckBoxCell;
                            // Same toggle as Visible, but a lock change asks for no redraw.
                            bool b = !bool.Parse((c.Value != null) ? c.Value.ToString() : false.ToString());
                            c.Value = b;
                            if (m_dataset.LayerSet.ContainsKey(layerName) && b != m_dataset.LayerSet[layerName].Locked) {
                                m_dataset.LayerSet[layerName].Locked = b;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Names in column 0 are shown in upper case. Only the display changes, not the stored
        /// value.
        /// </summary>
        private void layersDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            if (e.ColumnIndex == 0) { 
                if (e.Value != null) {
                    e.Value = (e.Value.ToString()).ToUpper();
                    e.FormattingApplied = true;
                }
            }
        }

        /// <summary>
        /// Each cell editor that is a TextBox types in upper case, matching the upper-case display
        /// of names.
        /// </summary>
        private void layersDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            TextBox tb = e.Control as TextBox;
            if (tb != null) {
                tb.CharacterCasing = CharacterCasing.Upper;
            }
        }

        private void DynLayerManager_FormClosing(object sender, FormClosingEventArgs e) {
        }

        /// <summary>
        /// For the name column: a blank entry cancels the edit. Find looks for the typed name in
        /// the layer list, and a match on another row than Position rejects it with a five-second
        /// tooltip. Example: rows A and B, editing row 1 to A gives dupIndex 0, not Position 1, so
        /// the edit is refused.
        /// </summary>
        private void layersDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
            if (layersDataGridView.IsCurrentCellInEditMode) {
                if (this.layersDataGridView.Columns[e.ColumnIndex].Name == "layerName") {
                    if (this.layersDataGridView.EditingControl.Text.Trim().Length > 0) {
                        int dupIndex = layerInfoBindingSource.Find("Name", this.layersDataGridView.EditingControl.Text);
                        if (dupIndex != -1 && dupIndex != layerInfoBindingSource.Position) {
                            e.Cancel = true;
                            layerManagerToolTip.Show(String.Format("Layer '{0}' is already defined.", this.layersDataGridView.EditingControl.Text), this.layersDataGridView.EditingControl,
                                                     this.layersDataGridView.EditingControl.Width / 2, this.layersDataGridView.EditingControl.Height / 2, 5000);
                        } else if( ((LayerInfo)layerInfoBindingSource.Current).Name == string.Empty ) {
                            ((LayerInfo)layerInfoBindingSource.Current).OriginalName = this.layersDataGridView.EditingControl.Text.Trim();
                        }
                    } else {
                        this.layersDataGridView.CancelEdit();
                    }
                }
                else if(this.layersDataGridView.Columns[e.ColumnIndex].Name == "layerTemplate") {
                    string templateName = this.layersDataGridView.EditingControl.Text.Trim();
                    if (templateName.Length > 0) {
                        TemplateMapItemWithStyle t = (TemplateMapItemWithStyle)templateMapItemWithStyleBindingSource.Current;
                        if (t != null && t.Template == null) {
                            if (t.Category == SettingsData.TemplateCategory.Drills || t.Category == SettingsData.TemplateCategory.Centreline ||
                                t.Category == SettingsData.TemplateCategory.PlasmaOrRouting || t.Category == SettingsData.TemplateCategory.Text ||
                                t.Category == SettingsData.TemplateCategory.Fills) {
                                    e.Cancel = true;
                                    templateName = this.layersDataGridView[e.ColumnIndex, e.RowIndex].Value.ToString();
                                    this.layersDataGridView.EditingControl.Text = templateName;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first entry whose Name matches exactly, with case counting. It returns null
        /// for a null list or when nothing matches.
        /// </summary>
        private SettingsData.TemplateMapItem FindTemplateDefinition(List<SettingsData.TemplateMapItem> sourceList, string templateName) 
        {
            SettingsData.TemplateMapItem foundTemplate = null;

            if (sourceList != null) 
            {
                foundTemplate = sourceList.Find(candidate => candidate.Name == templateName);
            }

            return foundTemplate;
        }

        /// <summary>
        /// Hides the duplicate-name tooltip and clears any row error that DataError left on the
        /// row.
        /// </summary>
        private void layersDataGridView_CellValidated(object sender, DataGridViewCellEventArgs e) {
            if (layersDataGridView.IsCurrentCellInEditMode) {
                if (this.layersDataGridView.Columns[e.ColumnIndex].Name == "layerName") {
                    layerManagerToolTip.Hide(this.layersDataGridView.EditingControl);
                }
            }
            this.layersDataGridView.Rows[e.RowIndex].ErrorText = string.Empty;
        }

        /// <summary>
        /// Unlocks the name column with sorting off and edits the current cell. RowValidated locks
        /// it again.
        /// </summary>
        private void renameToolStripMenuItem_Click(object sender, EventArgs e) {
            LayerSortingEnabled = false;
            LayerReadOnly = false;
            layersDataGridView.BeginEdit(true);
        }

        /// <summary>
        /// Rename is enabled only when the right-click lands on a name cell that is already
        /// selected. The cursor position is first turned into grid coordinates for the hit test.
        /// </summary>
        private void layerManagerContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            this.renameToolStripMenuItem.Enabled = false;
            Point ptScreenPosition = this.layersDataGridView.PointToClient(Cursor.Position);
            DataGridView.HitTestInfo hit = this.layersDataGridView.HitTest(ptScreenPosition.X, ptScreenPosition.Y);
            if (hit != null) {
                if (hit.RowIndex != -1 && hit.ColumnIndex != -1) {
                    if (layersDataGridView.Columns[hit.ColumnIndex].Name == "layerName") {
                        this.renameToolStripMenuItem.Enabled = layersDataGridView[hit.ColumnIndex, hit.RowIndex].Selected;
                    }
                }
            }
        }

        /// <summary>
        /// Grid data errors never throw. They become row error text instead. An error with no
        /// exception keeps an existing message. A FormatException wrapped in a
        /// TargetInvocationException gets a plainer message, and other exceptions show their own
        /// message.
        /// </summary>
        private void layersDataGridView2_DataError(object sender, DataGridViewDataErrorEventArgs e) {
            e.Cancel = true;
            e.ThrowException = false;

            if (this.layersDataGridView.Rows[e.RowIndex].ErrorText != string.Empty && e.Exception == null) {
                return;
            }

            string message;

            if (e.Exception == null) {
                message = "Bad value.";
            } else {
                message = e.Exception.Message;

                if (e.Exception is System.Reflection.TargetInvocationException && e.Exception.InnerException is System.FormatException) {
                    message = "Bad value format. Check the type of value entered.";
                }
            }

            this.layersDataGridView.Rows[e.RowIndex].ErrorText = message;
        }

        /// <summary>
        /// After each row is validated, names are locked again and sorting is restored, ending any
        /// rename or new-name edit.
        /// </summary>
        private void layersDataGridView2_RowValidated(object sender, DataGridViewCellEventArgs e) {  
            LayerReadOnly = true;
            LayerSortingEnabled = true;
        }

        /// <summary>
        /// With ATP only, a template cell gets error text when its trimmed value is not in the
        /// master list. Example: " Foo " is checked as "Foo". An empty value shows no error.
        /// </summary>
        private void layersDataGridView_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e) {
            if( isATP ) {
                if (e.RowIndex != -1 && e.ColumnIndex != -1) {
                    if (this.layersDataGridView.Columns[e.ColumnIndex].Name == "layerTemplate") {
                        // A non-empty template that is not in the master list is flagged on the
                        // cell. The dialog still allows it, and such names are kept in the
                        // drop-down under Unknown.
                        string templateName = layersDataGridView[e.ColumnIndex, e.RowIndex].Value != null ? layersDataGridView[e.ColumnIndex, e.RowIndex].Value.ToString().Trim() : "";
                        if (templateName.Length > 0) {
                            SettingsData.TemplateMapItem foundTemplate = FindTemplateDefinition(templates, templateName);
                            if (foundTemplate == null) {
                                e.ErrorText = String.Format("Template definition '{0}' does not exist.", templateName);
                                return;
                            }
                        } 
                        e.ErrorText = string.Empty;
                    }
                }
            }
        }
        #endregion Private Methods

    }
}
