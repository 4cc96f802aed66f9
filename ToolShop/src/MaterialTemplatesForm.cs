/*
 * Shows a dialog whose grid pairs each material name and thickness with one named template per
 * machining kind, editing the MaterialTemplates rows of the ArtTSDataBase passed in. On Load it
 * builds the choice list of each combo column from the master template store and the material
 * library. It adds values already used by stored rows, and converts stored thicknesses from
 * millimetres into display units. While the user edits, grid events format thicknesses, narrow the
 * thickness drop-down to the row's material, flag template names missing from the master template
 * map, and reject blank or duplicate name and thickness pairs. OK converts thicknesses back to
 * millimetres, accepts and saves the table; Cancel rejects the edits and restores the baseline
 * accepted at load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ArtControlLibrary;
using ArtDataSet;
using SettingsData;

/// <summary>
/// The form has no control box, so OK and Cancel (or Escape) are the two exits coded here, and each
/// converts thicknesses back to millimetres before the table is accepted again.
/// </summary>
public sealed class MaterialTemplatesForm : Form
{
    /// <summary>
    /// The form edits the rows reached through this database's MaterialTemplates binding source
    /// directly, so unit conversions and accept or reject calls act on the caller's data.
    /// </summary>
    ArtTSDataBase myTSData;

    IContainer components;
    GroupBox groupBox1;
    Button OKButon;
    Button cancelButton;
    DataGridView materialLibraryDataGridView;
    BindingSource materialLibraryBindingSource;
    ToolTip toolTip1;

    DataGridViewComboBoxColumn MaterialName;
    DataGridViewComboBoxCustomColumn MaterialThickness;

    DataGridViewComboBoxCustomColumn DrillsTemplateColumn;
    DataGridViewComboBoxCustomColumn OffsetTemplateColumn;
    DataGridViewComboBoxCustomColumn FillsTemplateColumn;
    DataGridViewComboBoxCustomColumn TextTemplateColumn;
    DataGridViewComboBoxCustomColumn ThreadMillingTemplateColumn;
    DataGridViewComboBoxCustomColumn CentrelineColumn;
    DataGridViewComboBoxCustomColumn DiamondCutTemplateColumn;

    /// <summary>
    /// Choice list for the material name column: an empty entry for no material, the library names,
    /// and any names already used by stored rows.
    /// </summary>
    List<string> materialNames = new List<string>();
    /// <summary>
    /// Material library rows, with width, height and thickness rewritten into display units by
    /// LoadMaterialLibrary; queried again per material whenever a thickness editor opens.
    /// </summary>
    ToolShopDataSet.MaterialLibraryDataTable libraryDataTable = new ToolShopDataSet.MaterialLibraryDataTable();
    /// <summary>
    /// Library thicknesses plus those of stored rows, in display units, with 0 standing for no
    /// thickness, so any stored value has a matching entry in the thickness column.
    /// </summary>
    List<double> thicknesses = new List<double>();
    /// <summary>
    /// Thicknesses of one material, rebuilt each time a thickness editor opens; kept as a field
    /// because the editing combo box keeps it as its DataSource after the handler returns.
    /// </summary>
    List<double> exceptionthicknesses = new List<double>();
    /// <summary>
    /// Each template list is filled by TemplatesSetUp from the master template keys, sorted, and
    /// given an empty first entry; names used by stored rows but absent from the master set are
    /// appended later and left unsorted at the end.
    /// </summary>
    List<string> drillTemplates = new List<string>();
    List<string> offsetTemplates = new List<string>();
    List<string> fillTemplates = new List<string> { };
    List<string> textTemplates = new List<string> { };
    List<string> threadTemplates = new List<string> { };
    List<string> centreLineTemplates = new List<string> { };
    List<string> diamondTemplates = new List<string> { };

    /// <summary>
    /// Snapshot of the master machining templates, taken under the templates lock;
    /// CellErrorTextNeeded checks template names against it.
    /// </summary>
    List<TemplateMapItem> TemplateMap = new List<TemplateMapItem> { };

    /// <summary>
    /// Only stores the database; all loading waits for the Load event (initializeEditDialog), by
    /// which time the columns and binding source exist.
    /// </summary>
    public MaterialTemplatesForm(ArtTSDataBase artDB)
    {
        myTSData = artDB;

        InitializeComponent();

        // Flat column headers when the system message font is Segoe UI Light, raised headers
        // otherwise.
        materialLibraryDataGridView.ColumnHeadersBorderStyle = (SystemFonts.MessageBoxFont.Name == "Segoe UI Light") ? DataGridViewHeaderBorderStyle.None : DataGridViewHeaderBorderStyle.Raised;

        materialLibraryDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        // Rows keep a fixed height; only columns size to their content.
        materialLibraryDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
    }

    // retrieve materialnames, thicknesses
    private void LoadMaterialLibrary()
    {
        // The library thicknesses are converted in memory here, so the combo lists and later
        // lookups compare display-unit values with the display-unit thicknesses of the template
        // rows.
        MaterialLibrary.DatasetFill(libraryDataTable);
        foreach (DataRow row in libraryDataTable.Rows)
        {
            ToolShopDataSet.MaterialLibraryRow col = (ToolShopDataSet.MaterialLibraryRow)row;
            col.MaterialWidth = Units.fromMM(col.MaterialWidth);
            col.MaterialHeight = Units.fromMM(col.MaterialHeight);
            col.MaterialThickness = Units.fromMM(col.MaterialThickness);
        }
        // The lists are replaced rather than cleared and seeded with an empty name and a 0
        // thickness; with an empty library these placeholders are the only entries.
        materialNames = new List<string>();
        materialNames.Add(String.Empty);
        thicknesses = new List<double>();
        thicknesses.Add(0);
        if (libraryDataTable.Count > 0)
        {
            List<string> MaterialNamesList = MaterialLibrary.DatasetDistinctMaterials(libraryDataTable);
            MaterialNamesList.Sort();
            materialNames.AddRange(MaterialNamesList);
            // The same call with a material name in EditingControlShowing narrows the list to one
            // material.
            foreach (double thickness in MaterialLibrary.DatasetGetMaterialThicknesses(libraryDataTable, null))
            {
                double mythick = thickness;
                thicknesses.Add(mythick);
            }
            // For positive thicknesses, sorting leaves the 0 placeholder first.
            thicknesses.Sort();
        }
    }

    /// <summary>
    /// Wired to the Cancel button's Click, which the button raises for the mouse, Space and the
    /// form's Escape key. Rejecting returns the rows to the baseline accepted at the end of
    /// loading, whose thicknesses are then converted back to millimetres.
    /// </summary>
    private void cancelInput(object a, EventArgs e)
    {
        materialLibraryBindingSource.CancelEdit();
        myTSData.MaterialTemplates.DataSetRejectChanges(); 
        foreach (DataRowView thisView in myTSData.MaterialTemplates.BindingSource)
        {
            TemplateDataSet.MaterialTemplatesRow thisTemplate = (TemplateDataSet.MaterialTemplatesRow)thisView.Row;
            thisTemplate.MaterialThickness = Units.toMM(thisTemplate.MaterialThickness);
        }
        myTSData.MaterialTemplates.DataSetAcceptChanges();
        Close();
    }

    /// <summary>
    /// Load handler, where order matters: null values are set first, master templates are loaded
    /// before TemplatesSetUp reads them, and the lists are built before
    /// LoadMaterialTemplatesForDialog binds them and merges in stored values. AcceptChanges runs
    /// last, so the display-unit thicknesses become the baseline that Cancel rejects back to.
    /// </summary>
    private void initializeEditDialog(object o, EventArgs e)
    {
        SetColumnNullValues();
        AllTemplates.LoadMasterTemplates();
        TemplatesSetUp();
        LoadMaterialLibrary();
        LoadMaterialTemplatesForDialog();
        myTSData.MaterialTemplates.DataSetAcceptChanges();
    }

    /// <summary>
    /// When a cell is cleared, the grid writes these values back to the row: an empty string for
    /// the name and the template columns named here, 0 for thickness, matching the placeholder
    /// entries in the choice lists.
    /// </summary>
    private void SetColumnNullValues()
    {
        materialLibraryDataGridView.AllowUserToOrderColumns = false;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984293555)].DefaultCellStyle.DataSourceNullValue = string.Empty;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984293528)].DefaultCellStyle.DataSourceNullValue = 0;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984291159)].DefaultCellStyle.DataSourceNullValue = string.Empty;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984291138)].DefaultCellStyle.DataSourceNullValue = string.Empty;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984291133)].DefaultCellStyle.DataSourceNullValue = string.Empty;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984291113)].DefaultCellStyle.DataSourceNullValue = string.Empty;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984291078)].DefaultCellStyle.DataSourceNullValue = string.Empty;
        materialLibraryDataGridView.Columns[StringResources.GetString(1984291325)].DefaultCellStyle.DataSourceNullValue = string.Empty;
    }

    /// <summary>
    /// Holds AllTemplates.TemplatesLockObject for the whole read, so no other code taking the same
    /// lock changes the master set between the map and the lists. Each list gets the names of its
    /// kind, sorted, and the empty entry is inserted at index 0 after sorting so it stays first.
    /// </summary>
    private void TemplatesSetUp()
    {
        lock (AllTemplates.TemplatesLockObject)
        {
            TemplateMap = new List<TemplateMapItem>(AllTemplates.LoadMasterTemplates().GetMachiningTemplates());
            //  Drill templates
            drillTemplates.AddRange(AllTemplates.LoadMasterTemplates().DrillTemplates.Templates.Keys);
            drillTemplates.Sort();
            drillTemplates.Insert(0, String.Empty);
            // offset templates
            offsetTemplates.AddRange(AllTemplates.LoadMasterTemplates().ToolpathingTemplates.Templates.Keys);
            offsetTemplates.Sort();
            offsetTemplates.Insert(0, string.Empty);
            // fills template 
            fillTemplates.AddRange(AllTemplates.LoadMasterTemplates().FillsTemplates.Templates.Keys);
            fillTemplates.Sort();
            fillTemplates.Insert(0, string.Empty);
            textTemplates.AddRange(AllTemplates.LoadMasterTemplates().TextTemplates.Templates.Keys);
            textTemplates.Sort();
            textTemplates.Insert(0, string.Empty);
            // threadmilling
            threadTemplates.AddRange(AllTemplates.LoadMasterTemplates().ThreadMillingTemplates.Templates.Keys);
            threadTemplates.Sort();
            threadTemplates.Insert(0, string.Empty);
            centreLineTemplates.AddRange(AllTemplates.LoadMasterTemplates().CentrelineTemplates.Templates.Keys);
            centreLineTemplates.Sort();
            centreLineTemplates.Insert(0, String.Empty);
            diamondTemplates.AddRange(AllTemplates.LoadMasterTemplates().DiamondCutTemplates.Templates.Keys);
            diamondTemplates.Sort();
            diamondTemplates.Insert(0, String.Empty);
        }
    }

    /// <summary>
    /// Binds each combo column to its list and points the form's binding source at the database's
    /// binding source. It then converts each bound row's thickness from millimetres into display
    /// units, once per load.
    /// </summary>
    private void LoadMaterialTemplatesForDialog()
    {
        MaterialName.DataSource = materialNames;
        MaterialThickness.DataSource = thicknesses;
        DrillsTemplateColumn.DataSource = drillTemplates; 
        OffsetTemplateColumn.DataSource = offsetTemplates;
        FillsTemplateColumn.DataSource = fillTemplates;
        TextTemplateColumn.DataSource = textTemplates;
        ThreadMillingTemplateColumn.DataSource = threadTemplates;
        CentrelineColumn.DataSource = centreLineTemplates;
        DiamondCutTemplateColumn.DataSource = diamondTemplates;          
        //  Binding
        materialLibraryBindingSource.DataSource = myTSData.MaterialTemplates.BindingSource;
        foreach (DataRowView thisView in myTSData.MaterialTemplates.BindingSource)
        {
            TemplateDataSet.MaterialTemplatesRow thisTemplate = (TemplateDataSet.MaterialTemplatesRow)thisView.Row;
            thisTemplate.MaterialThickness = Units.fromMM(thisTemplate.MaterialThickness);
        }

        //  Prepare the lists
        foreach (TemplateDataSet.MaterialTemplatesRow thisTemplate in myTSData.MaterialTemplates.DataSetGetRows(null))
        {
            if (!materialNames.Contains(thisTemplate.MaterialName))
                materialNames.Add(thisTemplate.MaterialName);
            if (!thicknesses.Contains(thisTemplate.MaterialThickness))
                thicknesses.Add(thisTemplate.MaterialThickness);
            if (thisTemplate.DrillsTemplate == null)
                thisTemplate.DrillsTemplate = String.Empty;
            else if (!drillTemplates.Contains(thisTemplate.DrillsTemplate))
                drillTemplates.Add(thisTemplate.DrillsTemplate);
            if (thisTemplate.OffsetTemplate == null)
                thisTemplate.OffsetTemplate = String.Empty;
            else if (!offsetTemplates.Contains(thisTemplate.OffsetTemplate))
                offsetTemplates.Add(thisTemplate.OffsetTemplate);
            if (thisTemplate.FillsTemplate == null)
                thisTemplate.FillsTemplate = String.Empty;
            else if (!fillTemplates.Contains(thisTemplate.FillsTemplate))
                fillTemplates.Add(thisTemplate.FillsTemplate);
            if (thisTemplate.TextTemplate == null)
                thisTemplate.TextTemplate = String.Empty;
            else if (!textTemplates.Contains(thisTemplate.TextTemplate))
                textTemplates.Add(thisTemplate.TextTemplate);
            if (thisTemplate.ThreadMillTemplate == null)
                thisTemplate.ThreadMillTemplate = String.Empty;
            else if (!threadTemplates.Contains(thisTemplate.ThreadMillTemplate))
                threadTemplates.Add(thisTemplate.ThreadMillTemplate);
            if (thisTemplate.CentrelineTemplate == null)
                thisTemplate.CentrelineTemplate = String.Empty;
            else if (!centreLineTemplates.Contains(thisTemplate.CentrelineTemplate))
                centreLineTemplates.Add(thisTemplate.CentrelineTemplate);
            if (thisTemplate.DiamondcutTemplate == null)
                thisTemplate.DiamondcutTemplate = String.Empty;
            else if (!diamondTemplates.Contains(thisTemplate.DiamondcutTemplate))
                diamondTemplates.Add(thisTemplate.DiamondcutTemplate);
        }

        //  sorting
        materialNames.Sort();
        // Only material names and thicknesses are re-sorted here.
        thicknesses.Sort();

        //  needed to cause a datachanged event so reformats combobox and text contents
        if (materialLibraryBindingSource.Count > 1)
            materialLibraryBindingSource.MoveFirst();

    }

    /// <summary>
    /// OK also carries DialogResult.OK, so the caller sees OK after the save and Close.
    /// </summary>
    private void handleOKButtonClick(object sender, EventArgs e)
    {
        SaveMaterialTemplatesFromDialog();
        Close();
    }

    /// <summary>
    /// Converts every bound row back to millimetres before accepting, so the saved table and the
    /// caller's rows hold millimetres again, matching what LoadMaterialTemplatesForDialog expects
    /// on the next load.
    /// </summary>
    private void SaveMaterialTemplatesFromDialog()
        {
            // Convert back to mm.
            foreach (DataRowView thisView in myTSData.MaterialTemplates.BindingSource)
            {
                TemplateDataSet.MaterialTemplatesRow myTemplate = (TemplateDataSet.MaterialTemplatesRow)thisView.Row;
                myTemplate.MaterialThickness = Units.toMM(myTemplate.MaterialThickness);
            }
            myTSData.MaterialTemplates.DataSetAcceptChanges();//# accept changes made in the templates
            MaterialTemplate.SaveSettings(myTSData.MaterialTemplates); //  Save the data.
        }
    
    /// <summary>
    /// Attached to SelectionChangeCommitted of the thickness editor; it writes the chosen thickness
    /// into the current cell as soon as it is committed in the list. Senders that are not combo
    /// boxes are ignored.
    /// </summary>
    private void comboBoxMouseClick(object sender, EventArgs e)
    {
        ComboBox materialComboBox = sender as ComboBox;
        if (materialComboBox != null)
        {
            materialLibraryDataGridView.CurrentCell.Value = materialComboBox.SelectedValue;
        }
    }

    /// <summary>
    /// Suppresses every grid data error and reports it as row error text. A row that already shows
    /// an error keeps it when the event carries no exception. A FormatException wrapped in a
    /// TargetInvocationException becomes a request to enter a number; any other exception's message
    /// is used as it is, followed by the column header.
    /// </summary>
    void m_EditingForm_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
        e.Cancel = true;
        e.ThrowException = false;

        if (materialLibraryDataGridView.Rows[e.RowIndex].ErrorText != string.Empty && e.Exception == null)
            return;

        string errorText;
        if (e.Exception == null)
            errorText = "Internal error : Null error";
        else
        {
            errorText = e.Exception.Message;
            if (e.Exception is System.Reflection.TargetInvocationException)
            {
                if (e.Exception.InnerException is System.FormatException)
                    errorText = "Please enter a number";
            }
        }
        errorText += " : " + materialLibraryDataGridView.Columns[e.ColumnIndex].HeaderText + StringResources.GetString(1984261416);
        materialLibraryDataGridView.Rows[e.RowIndex].ErrorText = errorText;
    }

    /// <summary>
    /// Returns the first map item whose Name equals templateName by case-sensitive ordinal
    /// comparison, or null when nothing matches or the map is null.
    /// </summary>
    private TemplateMapItem SearchForTemplate(List<TemplateMapItem> templateMap, string templateName)
    {
        TemplateMapItem result = null;
        NameFilter filter = new NameFilter();
        filter.targetName = templateName;
        if (templateMap != null)
            result = templateMap.Find(filter.MatchesName);
        return result;
    }

    /// <summary>
    /// Starts editing on a click in any data cell, so a combo editor opens with one click; header
    /// clicks, with index -1, are ignored.
    /// </summary>
    private void materialLibraryDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e != null && e.RowIndex != -1 && e.ColumnIndex != -1)
            materialLibraryDataGridView.BeginEdit(true);
    }

    /// <summary>
    /// For the template columns listed, a non-blank name not found in TemplateMap gets error text;
    /// a blank name means no template and passes. Names are trimmed first, so " Rough " is looked
    /// up as "Rough".
    /// </summary>
    private void materialLibraryDataGridView_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e)
    {
        if (e.RowIndex == -1 || e.ColumnIndex == -1)
            return;
        string columnName = materialLibraryDataGridView.Columns[e.ColumnIndex].Name;
        if (columnName == StringResources.GetString(1984291159) || columnName == StringResources.GetString(1984291138) || columnName == StringResources.GetString(1984291133) || columnName == StringResources.GetString(1984291113) || columnName == StringResources.GetString(1984291078) || columnName == StringResources.GetString(1984291325))
        {
            object cellValue = materialLibraryDataGridView[e.ColumnIndex, e.RowIndex].Value;
            string templateName = cellValue != null ? cellValue.ToString().Trim() : string.Empty;
            if (templateName.Length > 0)
            {
                TemplateMapItem item = SearchForTemplate(TemplateMap, templateName);
                if (item == null)
                    e.ErrorText = string.Format(StringResources.GetString(1984291242), templateName);
            }
        }
    }

    /// <summary>
    /// Only the thickness column is formatted. Zero, null and DBNull show as blank, so the
    /// placeholder reads as no thickness; other values use a format string built around
    /// Globals.UIUnitsDecimals.
    /// </summary>
    private void materialLibraryDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        if (e.ColumnIndex == -1 || e.RowIndex == -1)
            return;
        if (materialLibraryDataGridView.Columns[e.ColumnIndex].Name != StringResources.GetString(1984293528))
            return;
        DataGridViewComboBoxCell thicknessCell = materialLibraryDataGridView[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxCell;
        if (thicknessCell.Value != null && !(thicknessCell.Value is DBNull) && (double)thicknessCell.Value != 0)
            e.Value = string.Format(StringResources.GetString(1984291964) + Globals.UIUnitsDecimals + StringResources.GetString(1984264474), thicknessCell.Value);
        else
            e.Value = string.Empty;
        e.FormattingApplied = true;
    }

    /// <summary>
    /// Once a cell passes validation, the row's error text is cleared. While the name or thickness
    /// editor is open, toolTip1 is also hidden for the editing control.
    /// </summary>
    private void materialLibraryDataGridView_CellValidated(object sender, DataGridViewCellEventArgs e)
    {
        if (materialLibraryDataGridView.IsCurrentCellInEditMode)
        {
            string columnName = materialLibraryDataGridView.Columns[e.ColumnIndex].Name;
            if (columnName == StringResources.GetString(1984293555) || columnName == StringResources.GetString(1984293528))
                toolTip1.Hide(materialLibraryDataGridView.EditingControl);
        }
        materialLibraryDataGridView.Rows[e.RowIndex].ErrorText = string.Empty;
    }

    /// <summary>
    /// Text editors force upper case. For the thickness column, the combo editor is rebound to the
    /// library thicknesses of the material in the same row, with 0 first. For example, a material
    /// held at 3 and 1.5 offers 0, 1.5, 3. With no material chosen, the editor gets no list.
    /// </summary>
    private void materialLibraryDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        TextBox textBox = e.Control as TextBox;
        if (textBox != null)
            textBox.CharacterCasing = CharacterCasing.Upper;

        ComboBox comboBox = e.Control as ComboBox;
        if (comboBox == null || materialLibraryDataGridView.Columns[materialLibraryDataGridView.CurrentCell.ColumnIndex].Name != StringResources.GetString(1984293528))
            return;

        DataGridViewComboBoxCell thicknessCell = (DataGridViewComboBoxCell)materialLibraryDataGridView.CurrentCell;
        object materialValue = materialLibraryDataGridView[StringResources.GetString(1984292296), materialLibraryDataGridView.CurrentCell.RowIndex].Value;
        string material = materialValue != null ? materialValue.ToString().Trim() : string.Empty;
        if (material.Length > 0)
        {
            exceptionthicknesses.Clear();
            exceptionthicknesses.Add(0);
            foreach (double thickness in MaterialLibrary.DatasetGetMaterialThicknesses(libraryDataTable, material))
            {
                double mythick = thickness;
                exceptionthicknesses.Add(mythick);
            }
            exceptionthicknesses.Sort();
            comboBox.DataSource = exceptionthicknesses;
            comboBox.FormatString = StringResources.GetString(1984259979) + Globals.UIUnitsDecimals;
            comboBox.FormattingEnabled = true;
        }
        else
            comboBox.DataSource = null;

        // Removing before adding keeps exactly one handler attached, because the grid reuses the
        // same editing control across edits.
        if (comboBox.DataSource != null)
        {
            comboBox.SelectionChangeCommitted -= new EventHandler(comboBoxMouseClick);
            comboBox.SelectionChangeCommitted += new EventHandler(comboBoxMouseClick);
            // Preselects the cell's current thickness when this material lists it; otherwise the
            // selection is left as the combo box sets it.
            int index = thicknessCell.Value is double ? exceptionthicknesses.IndexOf((double)thicknessCell.Value) : -1;
            if (index != -1)
                comboBox.SelectedIndex = index;
        }
    }

    /// <summary>
    /// Runs only for rows changed since the last commit, and each rejection cancels so focus stays
    /// on the row. A blank name with a nonzero thickness gets one row error. A name and nonzero
    /// thickness already held by a row with another ID show a tooltip over the grid for 5000 ms (5
    /// seconds). Any other pair lacking a name or thickness, such as a name with thickness 0, gets
    /// a second row error.
    /// </summary>
    private void materialLibraryDataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
    {
        if (!materialLibraryDataGridView.IsCurrentRowDirty)
            return;

        DataGridViewCell nameCell = materialLibraryDataGridView[StringResources.GetString(1984293555), e.RowIndex];
        DataGridViewCell thicknessCell = materialLibraryDataGridView[StringResources.GetString(1984293528), e.RowIndex];

        if (nameCell.Value != null && nameCell.Value.ToString().Trim().Length < 1 && thicknessCell.Value != null && (double)thicknessCell.Value != 0)
        {
            materialLibraryDataGridView.Rows[e.RowIndex].ErrorText = StringResources.GetString(1984291937);
            e.Cancel = true;
            return;
        }

        if (nameCell.Value != null && nameCell.Value.ToString().Trim().Length > 0 && thicknessCell.Value != null && (double)thicknessCell.Value != 0)
        {
            string materialName = nameCell.Value.ToString();
            double materialThickness = (double)thicknessCell.Value;
            // The current row's ID is read from the binding source's current item, so a row
            // matching itself is not treated as a duplicate.
            int currentId = (int)((DataRowView)materialLibraryBindingSource.Current)[StringResources.GetString(1984291284)];
            TemplateDataSet.MaterialTemplatesRow existing = myTSData.MaterialTemplates.DataSetFind(materialName, materialThickness);
            if (existing != null && currentId != existing.ID)
            {
                string thicknessText = string.Format(StringResources.GetString(1984291964) + Globals.UIUnitsDecimals + StringResources.GetString(1984264474), materialThickness);
                toolTip1.Active = true;
                toolTip1.Show(string.Format(StringResources.GetString(1984291291), materialName, thicknessText, Units.UnitPostfix), this, materialLibraryDataGridView.Width / 2, materialLibraryDataGridView.Height / 2, 5000);
                e.Cancel = true;
                return;
            }
        }
        else
        {
            materialLibraryDataGridView.Rows[e.RowIndex].ErrorText = StringResources.GetString(1984291918);
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Creates grid rows through the database's NewRow with a fresh MaterialTemplate, but only once
    /// the bound list is a BindingSource, as LoadMaterialTemplatesForDialog sets it; before that,
    /// the default new object is used.
    /// </summary>
    private void materialLibraryBindingSource_AddingNew(object sender, AddingNewEventArgs e)
    {
        BindingSource source = (BindingSource)sender;
        if (source.List.GetType() == typeof(BindingSource))
            e.NewObject = myTSData.MaterialTemplates.NewRow(new MaterialTemplate());
    }

    /// <summary>
    /// F1 opens the help file at a keyword index entry; both the file and the keyword come from
    /// string resources.
    /// </summary>
    private void MaterialTemplatesForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        Help.ShowHelp(this, StringResources.GetString(1984260363), HelpNavigator.KeywordIndex, StringResources.GetString(1984292098));
    }

    /// <summary>
    /// Disposes the container that holds the binding source and tooltip; the base Form disposes the
    /// child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and wires every grid, button and form event used above. The binding
    /// source starts typed to MaterialTemplate and is pointed at the database's binding source on
    /// Load. Cancel has CausesValidation turned off, so it can still be clicked while a row is
    /// failing RowValidating.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        groupBox1 = new GroupBox();
        materialLibraryDataGridView = new DataGridView();
        MaterialName = new DataGridViewComboBoxColumn();
        MaterialThickness = new DataGridViewComboBoxCustomColumn();
        DrillsTemplateColumn = new DataGridViewComboBoxCustomColumn();
        OffsetTemplateColumn = new DataGridViewComboBoxCustomColumn();
        FillsTemplateColumn = new DataGridViewComboBoxCustomColumn();
        TextTemplateColumn = new DataGridViewComboBoxCustomColumn();
        ThreadMillingTemplateColumn = new DataGridViewComboBoxCustomColumn();
        CentrelineColumn = new DataGridViewComboBoxCustomColumn();
        DiamondCutTemplateColumn = new DataGridViewComboBoxCustomColumn();
        materialLibraryBindingSource = new BindingSource(components);
        OKButon = new Button();
        cancelButton = new Button();
        toolTip1 = new ToolTip(components);
        groupBox1.SuspendLayout();
        ((ISupportInitialize)materialLibraryDataGridView).BeginInit();
        ((ISupportInitialize)materialLibraryBindingSource).BeginInit();
        SuspendLayout();
        // 
        // groupBox1
        // 
        groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        groupBox1.Controls.Add(materialLibraryDataGridView);
        groupBox1.Location = new Point(13, 13);
        groupBox1.Name = StringResources.GetString(1984291450);
        groupBox1.Size = new Size(849, 273);
        groupBox1.TabIndex = 0;
        groupBox1.TabStop = false;
        groupBox1.Text = StringResources.GetString(1984291410);
        // 
        // materialLibraryDataGridView
        // 
        materialLibraryDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        materialLibraryDataGridView.AutoGenerateColumns = false;
        materialLibraryDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        materialLibraryDataGridView.Columns.AddRange(new DataGridViewColumn[] {
            MaterialName,
            MaterialThickness,
            DrillsTemplateColumn,
            OffsetTemplateColumn,
            FillsTemplateColumn,
            TextTemplateColumn,
            ThreadMillingTemplateColumn,
            CentrelineColumn,
            DiamondCutTemplateColumn});
        // Set once the columns are in: Mono sizes every column as each is added, and fails on
        // the new-row line that has fewer cells.
        materialLibraryDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        materialLibraryDataGridView.DataSource = materialLibraryBindingSource;
        materialLibraryDataGridView.Location = new Point(6, 19);
        materialLibraryDataGridView.Name = StringResources.GetString(1984291394);
        materialLibraryDataGridView.Size = new Size(837, 248);
        materialLibraryDataGridView.TabIndex = 0;
        materialLibraryDataGridView.CellClick += new DataGridViewCellEventHandler(materialLibraryDataGridView_CellClick);
        materialLibraryDataGridView.CellErrorTextNeeded += new DataGridViewCellErrorTextNeededEventHandler(materialLibraryDataGridView_CellErrorTextNeeded);
        materialLibraryDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(materialLibraryDataGridView_CellFormatting);
        materialLibraryDataGridView.CellValidated += new DataGridViewCellEventHandler(materialLibraryDataGridView_CellValidated);
        materialLibraryDataGridView.DataError += new DataGridViewDataErrorEventHandler(m_EditingForm_DataError);
        materialLibraryDataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(materialLibraryDataGridView_EditingControlShowing);
        materialLibraryDataGridView.RowValidating += new DataGridViewCellCancelEventHandler(materialLibraryDataGridView_RowValidating);
        // 
        // MaterialName
        // 
        MaterialName.DataPropertyName = StringResources.GetString(1984292296);
        MaterialName.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        MaterialName.HeaderText = StringResources.GetString(1984291374);
        MaterialName.Name = StringResources.GetString(1984293555);
        MaterialName.Resizable = DataGridViewTriState.True;
        MaterialName.SortMode = DataGridViewColumnSortMode.Automatic;
        MaterialName.ToolTipText = StringResources.GetString(1984292261);
        MaterialName.Width = 69;
        // 
        // MaterialThickness
        // 
        MaterialThickness.DataPropertyName = StringResources.GetString(1984292240);
        MaterialThickness.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        MaterialThickness.HeaderText = StringResources.GetString(1984292479);
        MaterialThickness.Name = StringResources.GetString(1984293528);
        MaterialThickness.Resizable = DataGridViewTriState.True;
        MaterialThickness.SortMode = DataGridViewColumnSortMode.Automatic;
        MaterialThickness.ToolTipText = StringResources.GetString(1984292463);
        MaterialThickness.Width = 81;
        // 
        // DrillsTemplateColumn
        // 
        DrillsTemplateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        DrillsTemplateColumn.DataPropertyName = StringResources.GetString(1984291359);
        DrillsTemplateColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        DrillsTemplateColumn.HeaderText = StringResources.GetString(1984291338);
        DrillsTemplateColumn.Name = StringResources.GetString(1984291159);
        DrillsTemplateColumn.Resizable = DataGridViewTriState.True;
        DrillsTemplateColumn.ToolTipText = StringResources.GetString(1984291556);
        DrillsTemplateColumn.Width = 74;
        // 
        // OffsetTemplateColumn
        // 
        OffsetTemplateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        OffsetTemplateColumn.DataPropertyName = StringResources.GetString(1984291525);
        OffsetTemplateColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        OffsetTemplateColumn.HeaderText = StringResources.GetString(1984291504);
        OffsetTemplateColumn.Name = StringResources.GetString(1984291138);
        OffsetTemplateColumn.Resizable = DataGridViewTriState.True;
        OffsetTemplateColumn.ToolTipText = StringResources.GetString(1984291498);
        OffsetTemplateColumn.Width = 79;
        // 
        // FillsTemplateColumn
        // 
        FillsTemplateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        FillsTemplateColumn.DataPropertyName = StringResources.GetString(1984291467);
        FillsTemplateColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        FillsTemplateColumn.HeaderText = StringResources.GetString(1984291687);
        FillsTemplateColumn.Name = StringResources.GetString(1984291133);
        FillsTemplateColumn.Resizable = DataGridViewTriState.True;
        FillsTemplateColumn.ToolTipText = StringResources.GetString(1984291666);
        FillsTemplateColumn.Width = 69;
        // 
        // TextTemplateColumn
        // 
        TextTemplateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        TextTemplateColumn.DataPropertyName = StringResources.GetString(1984291636);
        TextTemplateColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        TextTemplateColumn.HeaderText = StringResources.GetString(1984291617);
        TextTemplateColumn.Name = StringResources.GetString(1984291113);
        TextTemplateColumn.Resizable = DataGridViewTriState.True;
        TextTemplateColumn.ToolTipText = StringResources.GetString(1984291613);
        TextTemplateColumn.Width = 73;
        // 
        // ThreadMillingTemplateColumn
        // 
        ThreadMillingTemplateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        ThreadMillingTemplateColumn.DataPropertyName = StringResources.GetString(1984291824);
        ThreadMillingTemplateColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        ThreadMillingTemplateColumn.HeaderText = StringResources.GetString(1984291799);
        ThreadMillingTemplateColumn.Name = StringResources.GetString(1984291785);
        ThreadMillingTemplateColumn.Resizable = DataGridViewTriState.True;
        ThreadMillingTemplateColumn.ToolTipText = StringResources.GetString(1984291744);
        ThreadMillingTemplateColumn.Width = 113;
        // 
        // CentrelineColumn
        // 
        CentrelineColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        CentrelineColumn.DataPropertyName = StringResources.GetString(1984291721);
        CentrelineColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        CentrelineColumn.HeaderText = StringResources.GetString(1984298080);
        CentrelineColumn.Name = StringResources.GetString(1984291078);
        CentrelineColumn.Resizable = DataGridViewTriState.True;
        CentrelineColumn.ToolTipText = StringResources.GetString(1984298054);
        CentrelineColumn.Width = 96;
        // 
        // DiamondCutTemplateColumn
        // 
        DiamondCutTemplateColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        DiamondCutTemplateColumn.DataPropertyName = StringResources.GetString(1984298019);
        DiamondCutTemplateColumn.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
        DiamondCutTemplateColumn.HeaderText = StringResources.GetString(1984298010);
        DiamondCutTemplateColumn.Name = StringResources.GetString(1984291325);
        DiamondCutTemplateColumn.Resizable = DataGridViewTriState.True;
        DiamondCutTemplateColumn.ToolTipText = StringResources.GetString(1984298224);
        DiamondCutTemplateColumn.Width = 105;
        // 
        // materialLibraryBindingSource
        // 
        materialLibraryBindingSource.AllowNew = true;
        materialLibraryBindingSource.DataSource = typeof(MaterialTemplate);
        materialLibraryBindingSource.AddingNew += new AddingNewEventHandler(materialLibraryBindingSource_AddingNew);
        // 
        // OKButon
        // 
        OKButon.Anchor = AnchorStyles.Bottom;
        OKButon.DialogResult = DialogResult.OK;
        OKButon.Location = new Point(359, 293);
        OKButon.Name = StringResources.GetString(1984261578);
        OKButon.Size = new Size(75, 23);
        OKButon.TabIndex = 1;
        OKButon.Text = StringResources.GetString(1984261563);
        OKButon.UseVisualStyleBackColor = true;
        OKButon.Click += new EventHandler(handleOKButtonClick);
        // 
        // cancelButton
        // 
        cancelButton.Anchor = AnchorStyles.Bottom;
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(440, 293);
        cancelButton.Name = StringResources.GetString(1984261537);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 2;
        cancelButton.Text = StringResources.GetString(1984261534);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.CausesValidation = false;
        cancelButton.Click += new EventHandler(cancelInput);
        // 
        // toolTip1
        // 
        toolTip1.ToolTipIcon = ToolTipIcon.Error;
        // 
        // MaterialTemplatesForm
        // 
        AcceptButton = OKButon;
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        CancelButton = cancelButton;
        ClientSize = new Size(875, 326);
        ControlBox = false;
        Controls.Add(cancelButton);
        Controls.Add(OKButon);
        Controls.Add(groupBox1);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringResources.GetString(1984298205);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResources.GetString(1984298170);
        Load += new EventHandler(initializeEditDialog);
        HelpRequested += new HelpEventHandler(MaterialTemplatesForm_HelpRequested);
        groupBox1.ResumeLayout(false);
        ((ISupportInitialize)materialLibraryDataGridView).EndInit();
        ((ISupportInitialize)materialLibraryBindingSource).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// Carries the target name into a predicate that List.Find can call.
    /// </summary>
    private sealed class NameFilter
    {
        public string targetName;

        public bool MatchesName(TemplateMapItem item)
        {
            // An exact, case-sensitive ordinal comparison; a null targetName matches only items
            // whose Name is null.
            return item.Name == targetName;
        }
    }
}
