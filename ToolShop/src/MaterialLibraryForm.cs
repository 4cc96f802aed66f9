/*
 * Edits the material library in a grid bound to MaterialLibrary's shared binding source, which
 * Load fills, converts from millimetres to display units and binds. OK converts every row back to
 * millimetres, writes the rows to the database and accepts the changes; Cancel rejects them
 * instead. Row validation rejects empty names, zero dimensions and duplicates, and flags a default
 * sheet size where none exists. Checkbox clicks and the Delete key forward option changes to
 * MaterialLibrary. The three row handlers are detached while code changes rows and reattached
 * afterwards, and _isNewRow carries the new-row state from the binding source events to
 * validation.
 */
#pragma warning disable RS0030 // Do not use banned APIs
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Security.Permissions;
using CaldaRen;
using ArtControlLibrary;
using ArtGeometry;
using SettingsData;
using ArtSelect;

/// <summary>
/// Form for editing material library
/// </summary>
public sealed partial class MaterialLibraryForm : Form
{
    #region Fields
    private SortableSearchableList<TemplateMapItemWithStyle> _sourcePosList = new SortableSearchableList<TemplateMapItemWithStyle>();
    private TemplateMapItemWithStyle _sourceSelectedItem = new TemplateMapItemWithStyle();
    private bool _haveATP = Globals.IsATPLoaded;
    /// <summary>
    /// Maps logical sheet sizes onto the 94 by 58 pixel preview; resolveMaterialPreview replaces it
    /// with a rescaled view and then puts the default back.
    /// </summary>
    private UnitView _view;
    /// <summary>
    /// Number of rows selected when Delete was pressed; _matLibDataGrid_RowsRemoved compares its
    /// counter _findCount with it.
    /// </summary>
    private int _rowCount;
    private int _findCount;
    /// <summary>
    /// Both styles are built in the constructor from the grid's default font and colour, one of
    /// them bold.
    /// </summary>
    private ItemCustomStyle _normalStyle;
    private ItemCustomStyle _boldStyle;
    /// <summary>
    /// Set by the binding source's AddingNew handler and cleared in RowValidated. While it is set,
    /// CurrentChanged fills the new row's first values and RowValidating checks the row even when
    /// it is not dirty.
    /// </summary>
    private bool _isNewRow;
    /// <summary>
    /// Set by a Delete key press so that only removals caused by that key are counted.
    /// </summary>
    private bool _updateRequired;
    /// <summary>
    /// Set by the process-selected button together with _changeWndTitle; WndProc applies the title
    /// on the next activation and then clears the flag.
    /// </summary>
    private string _wndTitle = string.Empty;
    private bool _changeWndTitle;
    /// <summary>
    /// Preview bitmaps keyed by MaterialID, so each material's sheet outline is drawn once and
    /// reused every time the cell is formatted.
    /// </summary>
    private Dictionary<int, Bitmap> _materialPreviews = new Dictionary<int, Bitmap>();
    #endregion
    #region Constructor
    public MaterialLibraryForm()
    {
        InitializeComponent();
        // The header border depends only on the system message box font, so it is chosen once
        // here.
        this._matLibDataGrid.ColumnHeadersBorderStyle = setHeaderBorderStyle();
        // To prevent crash on right to left layout
        this._matLibDataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
        this._matLibDataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;

        // The styles copy the grid's default cell font as InitializeComponent left it, so they
        // must be built after that call.
        this._normalStyle = new ItemCustomStyle(this._matLibDataGrid.DefaultCellStyle.Font, this._matLibDataGrid.DefaultCellStyle.ForeColor);
        this._boldStyle = new ItemCustomStyle(new Font(this._matLibDataGrid.DefaultCellStyle.Font, FontStyle.Bold), this._matLibDataGrid.DefaultCellStyle.ForeColor);

        // Default preview span is 5000 mm converted to display units, drawn over 94 by 58 pixels;
        // 58 also matches the grid's row template height.
        this._view = new UnitView(Units.fromMM(5000), 94, 58);
    }
    #endregion
    #region Public methods
    /// <summary>
    /// Sorting is judged by the sort mode of the hidden id column only, looked up by the Name that
    /// InitializeComponent gives colMatId.
    /// </summary>
    public bool IsSortingAllowed()
    {
        return this._matLibDataGrid.Columns[StringResources.GetString(1984293572)].SortMode != DataGridViewColumnSortMode.NotSortable;
    }

    /// <summary>
    /// updateMatLibrary turns sorting off before rows are converted; RowValidated turns it back on
    /// after each validated row.
    /// </summary>
    public void EnableSorting(bool enable)
    {
        if (enable)
        {
            this._matLibDataGrid.Columns[StringResources.GetString(1984293572)].SortMode = DataGridViewColumnSortMode.Automatic;
        }
        else
        {
            // disable sorting
            this._matLibDataGrid.Columns[StringResources.GetString(1984293572)].SortMode = DataGridViewColumnSortMode.NotSortable;
        }
    }
    #endregion
    #region Private methods
    /// <summary>
    /// Returns None for the matching font name and Raised for any other font.
    /// </summary>
    private static DataGridViewHeaderBorderStyle setHeaderBorderStyle()
    {
        // If the message box font is the traditional Windows XP font,
        // set to see header border as in Windows XP
        if (SystemFonts.MessageBoxFont.Name == StringResources.GetString(1984246519))
            return DataGridViewHeaderBorderStyle.None;
        else
            return DataGridViewHeaderBorderStyle.Raised;
    }
    /// <summary>
    /// Called from Load while the row handlers are detached. Each column is looked up by the Name
    /// set in InitializeComponent, so those keys must stay the same here.
    /// </summary>
    private void enabledObjectsForRTLLayout()
    {
        //disable column dragging
        this._matLibDataGrid.AllowUserToOrderColumns = false;
        //make sure empty cells are stored as empty strings, zeros or false (not nulls)
        this._matLibDataGrid.Columns[StringResources.GetString(1984293555)].DefaultCellStyle.DataSourceNullValue = string.Empty;
        // Extra, thickness, width and height get 0, so clearing such a cell never stores DBNull in
        // the numeric fields that RowValidating casts to double.
        this._matLibDataGrid.Columns[StringResources.GetString(1984293536)].DefaultCellStyle.DataSourceNullValue = 0;
        this._matLibDataGrid.Columns[StringResources.GetString(1984293528)].DefaultCellStyle.DataSourceNullValue = 0;
        this._matLibDataGrid.Columns[StringResources.GetString(1984293744)].DefaultCellStyle.DataSourceNullValue = 0;
        this._matLibDataGrid.Columns[StringResources.GetString(1984293740)].DefaultCellStyle.DataSourceNullValue = 0;
        // The four checkbox columns get false, matching the DBNull-as-false parsing in
        // RowPostPaint and CellContentClick.
        this._matLibDataGrid.Columns[StringResources.GetString(1984293703)].DefaultCellStyle.DataSourceNullValue = false;
        this._matLibDataGrid.Columns[StringResources.GetString(1984293693)].DefaultCellStyle.DataSourceNullValue = false;
        this._matLibDataGrid.Columns[StringResources.GetString(1984293655)].DefaultCellStyle.DataSourceNullValue = false;
        this._matLibDataGrid.Columns[StringResources.GetString(1984293640)].DefaultCellStyle.DataSourceNullValue = false;
        this._matLibDataGrid.Columns[StringResources.GetString(1984293865)].DefaultCellStyle.DataSourceNullValue = string.Empty;
    }
    /// <summary>
    /// Check Default Sheet Size options and other options for all rows in Material Library.
    /// </summary>
    private void checkDefaultSheetSizeOptions()
    {
        // Runs after DatasetFill and before Load converts units, so the option checks see the
        // dimensions as loaded.
        MaterialLibrary.DatasetCheckDefaultSheetSizeOptions();
        MaterialLibrary.DatasetCheckOtherOptions();
    }
    /// <summary>
    /// Subscribe handlers to events
    /// </summary>
    private void subscribeToEvents()
    {
        // Adds the same three handlers InitializeComponent attaches. Load and CurrentChanged
        // always detach them first, so one subscription stays in place.
        this._matLibDataGrid.RowValidating += this.materialsDataGridView_RowValidating;
        this._matLibDataGrid.RowValidated += this.materialDataGridView_RowValidated;
        this._matLibDataGrid.RowsRemoved += this._matLibDataGrid_RowsRemoved;
    }
    /// <summary>
    /// Unsubscribe handlers to events
    /// </summary>
    private void unsubscribeFromEvents()
    {
        // Called before code itself edits, fills or unbinds rows, so those changes do not run row
        // validation or the Delete bookkeeping.
        this._matLibDataGrid.RowValidating -= this.materialsDataGridView_RowValidating;
        this._matLibDataGrid.RowValidated -= this.materialDataGridView_RowValidated;
        this._matLibDataGrid.RowsRemoved -= this._matLibDataGrid_RowsRemoved;
    }

    /// <summary>
    /// Handles OK. Order: detach handlers, commit pending edits, unbind the grid, convert to
    /// millimetres, write to the database, accept the changes, close.
    /// </summary>
    private void updateMatLibrary(object sender, EventArgs e)
    {
        this.unsubscribeFromEvents();
        // No more rows are added: under Mono the grid drops the row being added (and adds another)
        // when it is reset or unbound. The grid's binding source commits its current row, the row
        // being added, which the library's binding source and Validate leave pending under Mono.
        this._matLibDataGrid.AllowUserToAddRows = false;
        // The form passes itself to MaterialLibrary when committing and when writing.
        MaterialLibrary.CommitChangesToDataset(this);
        this._matLibBindingSource.EndEdit();
        // From here on the grid is unbound, so the conversion loop below edits the rows through
        // MaterialLibrary.BindingSource alone.
        this._matLibDataGrid.DataSource = null;
        this.EnableSorting(false);
        // Reverses the Units.fromMM conversion done in Load, so each row is stored in millimetres
        // again before DatasetUpdateToMDB.
        foreach (DataRowView dataRow in MaterialLibrary.BindingSource)
        {
            ToolShopDataSet.MaterialLibraryRow materialLibraryRow = (ToolShopDataSet.MaterialLibraryRow)dataRow.Row;
            //always store in mm
            materialLibraryRow.MaterialWidth = Units.toMM(materialLibraryRow.MaterialWidth);
            materialLibraryRow.MaterialHeight = Units.toMM(materialLibraryRow.MaterialHeight);
            materialLibraryRow.MaterialThickness = Units.toMM(materialLibraryRow.MaterialThickness);
        }

        MaterialLibrary.DatasetUpdateToMDB(this);
        // Accepting only after the write marks the written rows unchanged, so a later update or
        // reject does not see them as pending.
        MaterialLibrary.DatasetAcceptChanges();
        Close();
    }

    /// <summary>
    /// Wired to MouseDown on btnCancel, which has CausesValidation false, so a row failing
    /// RowValidating cannot block leaving. Nothing is written to the database; MaterialLibrary
    /// discards pending changes after the edit is abandoned and the grid unbound.
    /// </summary>
    private void cancel(object sender, MouseEventArgs e)
    {
        _ = this._matLibDataGrid.CancelEdit();
        this._matLibDataGrid.DataSource = null;
        MaterialLibrary.DatasetRejectChanges();
        Close();
    }
    #endregion
    #region Event Handlers
    private void _matLibDataGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        // Applies to every column edited through a TextBox, numeric and template columns included,
        // not only the name.
        if (e.Control is TextBox destinationControl)
            destinationControl.CharacterCasing = CharacterCasing.Upper;
    }
    private void _matLibDataGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        // Header cells (index -1) are left to the grid's own formatting.
        if (e.ColumnIndex == -1 || e.RowIndex == -1)
            return;

        string columnName = this._matLibDataGrid.Columns[e.ColumnIndex].Name;

        if (columnName == StringResources.GetString(1984293555))
        {
            if (e.Value != null && !(e.Value is DBNull))
            {
                // The name is shown in upper case only; FormattingApplied stops further
                // formatting, and the bound value keeps its original case.
                e.Value = e.Value.ToString().ToUpper();
                e.FormattingApplied = true;
            }
        }
        else if (columnName == StringResources.GetString(1984293744) ||
                 columnName == StringResources.GetString(1984293740) ||
                 columnName == StringResources.GetString(1984293528))
        {
            // show dimensions with the number of decimals of the user interface units
            if (e.Value != null && !(e.Value is DBNull))
            {
                // The format string is two resource strings placed around Globals.UIUnitsDecimals,
                // so the number of decimals follows the UI units setting; Globals.NumNoThousands
                // is the format provider.
                string format = string.Concat(StringResources.GetString(1984291964), Globals.UIUnitsDecimals, StringResources.GetString(1984264474));
                e.Value = string.Format(Globals.NumNoThousands, format, e.Value);
                e.FormattingApplied = true;
            }
        }
        else if (columnName == StringResources.GetString(1984293865))
        {
            // Rows without a DataRowView, such as the grid's empty new-row line, keep their value
            // and get no preview.
            DataRowView dataRow = this._matLibDataGrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (dataRow != null)
            {
                e.Value = resolveMaterialPreview((ToolShopDataSet.MaterialLibraryRow)dataRow.Row);
                e.FormattingApplied = true;
            }
        }
    }
    

    /// <summary>
    /// Returns the cached bitmap when there is one. Otherwise it rescales _view until the sheet
    /// fits, draws the closed outline from Material.GetSheetShape centred in 94 by 58 pixels, and
    /// caches the result.
    /// </summary>
    private Bitmap resolveMaterialPreview(ToolShopDataSet.MaterialLibraryRow materiallibraryRow)
    {
        if (this._materialPreviews.ContainsKey(materiallibraryRow.MaterialID))
            return this._materialPreviews[materiallibraryRow.MaterialID];

        // The span grows by doubling while the sheet is too big and shrinks by halving while both
        // sides are under 10 pixels; for example, two doublings give 20000 mm. A width or height
        // of zero or less skips both loops.
        double MaxSheetOpening = 5000;
        if (materiallibraryRow.MaterialWidth > 0 && materiallibraryRow.MaterialHeight > 0)
        {
            while (this._view.GetPhysicalX(materiallibraryRow.MaterialWidth) > 94 || this._view.GetPhysicalX(materiallibraryRow.MaterialHeight) > 58)
            {
                MaxSheetOpening *= 2;
                this._view = new UnitView(Units.fromMM(MaxSheetOpening), 94, 58);
            }
            while (this._view.GetPhysicalX(materiallibraryRow.MaterialWidth) < 10 && this._view.GetPhysicalX(materiallibraryRow.MaterialHeight) < 10)
            {
                MaxSheetOpening /= 2;
                this._view = new UnitView(Units.fromMM(MaxSheetOpening), 94, 58);
            }
        }

        List<DLine2D> sheet = new List<DLine2D>();
        // The offsets centre the sheet inside the view's logical area; a sheet larger than the
        // area gets negative offsets.
        double x_offset = (this._view.GetLogicalWidth() - materiallibraryRow.MaterialWidth) / 2;
        double y_offset = (this._view.GetLogicalHeight() - materiallibraryRow.MaterialHeight) / 2;

        Material material = new Material(materiallibraryRow);

        System.Collections.Generic.IList<double[]> sheetShape = material.GetSheetShape();

        int i;
        // Joins each point to the next one; the line added after the loop closes the outline from
        // the last point back to the first. The shape must have at least one point.
        for (i = 0; i < sheetShape.Count - 1; i++)
        {
            sheet.Add(new DLine2D(x_offset + sheetShape[i][0], y_offset + sheetShape[i][1], x_offset + sheetShape[i + 1][0], y_offset + sheetShape[i + 1][1]));
        }
        sheet.Add(new DLine2D(x_offset + sheetShape[sheetShape.Count - 1][0], y_offset + sheetShape[sheetShape.Count - 1][1], x_offset + sheetShape[0][0], y_offset + sheetShape[0][1]));

        // Same pixel size as the UnitView, so the physical coordinates below land inside the
        // bitmap.
        Bitmap preview = new Bitmap(94, 58);
        Graphics bmGraphics = Graphics.FromImage(preview);
        Pen pen = new Pen(System.Drawing.Color.Black, (float)0.8);

        foreach (DLine2D line in sheet)
        {
            int x = this._view.GetPhysicalX(line.P1.X);
            int y = this._view.GetPhysicalY(line.P1.Y);
            int x1 = this._view.GetPhysicalX(line.P2.X);
            int y1 = this._view.GetPhysicalY(line.P2.Y);

            bmGraphics.DrawLine(pen, new Point(x, y), new Point(x1, y1));
        }
        bmGraphics.Dispose();

        // Add cannot hit an existing key, because a cached MaterialID returned at the top of the
        // method.
        this._materialPreviews.Add(materiallibraryRow.MaterialID, preview);

        // Restores the 5000 mm view so the next preview starts from the default span; if the span
        // ended at 5000, the current view already spans it.
        if (MaxSheetOpening != 5000)
        {
            this._view = new UnitView(Units.fromMM(5000), 94, 58);
        }

        return preview;
    }

    /// <summary>
    /// Hide the error tooltip and clear the row error after a cell is validated
    /// </summary>
    private void materialDataGridView_CellValidated(object sender, DataGridViewCellEventArgs e)
    {
        // The tooltip is hidden only for the name and dimension columns while in edit mode;
        // RowValidating shows the duplicate tooltip over the name editor.
        if (this._matLibDataGrid.IsCurrentCellInEditMode &&
            (this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293555) ||
             this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293744) ||
             this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293740) ||
             this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293528)))
        {
            this.toolTip1.Hide(this._matLibDataGrid.EditingControl);
        }
        // Clears the row error on every validated cell, including errors set by the DataError
        // handler and by RowValidating.
        this._matLibDataGrid.Rows[e.RowIndex].ErrorText = string.Empty;
    }
    /// <summary>
    /// Results focus should not be moved away if a value is not entered
    /// </summary>
    private void materialsDataGridView_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
    {
        // Checks run in this order: name, thickness, width, height, then duplicates. The first
        // failure sets the row ErrorText and cancels, so focus stays on the row.
        if (this._matLibDataGrid.IsCurrentRowDirty || this._isNewRow)
        {
            // A null name passes; a blank one fails, for example "  " trims to length 0.
            if (this._matLibDataGrid[StringResources.GetString(1984293555), e.RowIndex].Value != null &&
                this._matLibDataGrid[StringResources.GetString(1984293555), e.RowIndex].Value.ToString().Trim().Length < 1)
            {
                this._matLibDataGrid.Rows[e.RowIndex].ErrorText = StringResources.GetString(1984291937);
                e.Cancel = true;
                return;
            }
            // A zero or empty thickness, width or height is rejected. Each cast expects the cell to hold a
            // boxed double.
            if (this._matLibDataGrid[StringResources.GetString(1984293528), e.RowIndex].Value != null && (this._matLibDataGrid[StringResources.GetString(1984293528), e.RowIndex].Value is DBNull || (double)this._matLibDataGrid[StringResources.GetString(1984293528), e.RowIndex].Value == 0))
            {
                this._matLibDataGrid.Rows[e.RowIndex].ErrorText = StringResources.GetString(1984291918);
                e.Cancel = true;
                return;
            }
            // Width follows the same rule as thickness: DBNull or 0 fails.
            if (this._matLibDataGrid[StringResources.GetString(1984293744), e.RowIndex].Value != null && (this._matLibDataGrid[StringResources.GetString(1984293744), e.RowIndex].Value is DBNull || (double)this._matLibDataGrid[StringResources.GetString(1984293744), e.RowIndex].Value == 0))
            {
                this._matLibDataGrid.Rows[e.RowIndex].ErrorText = StringResources.GetString(1984291862);
                e.Cancel = true;
                return;
            }
            if (this._matLibDataGrid[StringResources.GetString(1984293740), e.RowIndex].Value != null && (this._matLibDataGrid[StringResources.GetString(1984293740), e.RowIndex].Value is DBNull || (double)this._matLibDataGrid[StringResources.GetString(1984293740), e.RowIndex].Value == 0))
            {
                this._matLibDataGrid.Rows[e.RowIndex].ErrorText = StringResources.GetString(1984292082);
                e.Cancel = true;
                return;
            }

            // The duplicate search runs only when the id, name and all three dimensions hold
            // values.
            if (this._matLibDataGrid[StringResources.GetString(1984293572), e.RowIndex].Value != null && this._matLibDataGrid[StringResources.GetString(1984293572), e.RowIndex].Value.GetType() != typeof(DBNull) &&
                this._matLibDataGrid[StringResources.GetString(1984293555), e.RowIndex].Value != null && this._matLibDataGrid[StringResources.GetString(1984293555), e.RowIndex].Value.GetType() != typeof(DBNull) &&
                this._matLibDataGrid[StringResources.GetString(1984293744), e.RowIndex].Value != null && this._matLibDataGrid[StringResources.GetString(1984293744), e.RowIndex].Value.GetType() != typeof(DBNull) &&
                this._matLibDataGrid[StringResources.GetString(1984293740), e.RowIndex].Value != null && this._matLibDataGrid[StringResources.GetString(1984293740), e.RowIndex].Value.GetType() != typeof(DBNull) &&
                this._matLibDataGrid[StringResources.GetString(1984293528), e.RowIndex].Value != null && this._matLibDataGrid[StringResources.GetString(1984293528), e.RowIndex].Value.GetType() != typeof(DBNull))
            {
                int materialId = (int)this._matLibDataGrid[StringResources.GetString(1984293572), e.RowIndex].Value;
                string materialName = this._matLibDataGrid[StringResources.GetString(1984293555), e.RowIndex].Value.ToString();
                // The dimensions are passed to DatasetFind and DatasetIsDefaultSheetSizeDefined in
                // millimetres, not in the display units held by the cells.
                double width = Units.toMM((double)this._matLibDataGrid[StringResources.GetString(1984293744), e.RowIndex].Value);
                double height = Units.toMM((double)this._matLibDataGrid[StringResources.GetString(1984293740), e.RowIndex].Value);
                double thickness = Units.toMM((double)this._matLibDataGrid[StringResources.GetString(1984293528), e.RowIndex].Value);
                int lengthFound = MaterialLibrary.DatasetFind(materialId, materialName, width, height, thickness).Length;
                //detect duplicates
                if (lengthFound > 0)   // there is a duplicate
                {
                    // On a duplicate, the row is kept and the name cell is opened with its text
                    // selected; the tooltip appears at the editor's centre for 5000 ms.
                    e.Cancel = true;
                    string displaySize = string.Format(StringResources.GetString(1984292061), Units.GetString(width), Units.GetString(height));
                    this._matLibDataGrid.CurrentCell = this._matLibDataGrid[StringResources.GetString(1984293555), e.RowIndex];
                    this._matLibDataGrid.BeginEdit(true);
                    toolTip1.Show(string.Format(StringResources.GetString(1984292045), materialName, displaySize, thickness, Units.UnitPostfix), _matLibDataGrid.EditingControl, this._matLibDataGrid.EditingControl.Width / 2, this._matLibDataGrid.EditingControl.Height / 2, 5000);
                }
                else
                {
                    // When no default sheet size exists for this name and thickness, this row is
                    // checked as the default.
                    if (!MaterialLibrary.DatasetIsDefaultSheetSizeDefined(materialName, thickness))
                        this._matLibDataGrid[StringResources.GetString(1984293703), e.RowIndex].Value = true;
                }
            }
        }
    }
    /// <summary>
    /// Reset the new row flag and enable sorting after a row is validated
    /// </summary>
    private void materialDataGridView_RowValidated(object sender, DataGridViewCellEventArgs e)
    {
        // Ends the new-row state begun by AddingNew, so the next row that is not dirty skips
        // validation again.
        this._isNewRow = false;

        this.EnableSorting(true);
    }
    /// <summary>
    /// On single click start editing the text cells
    /// </summary>
    private void materialDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        //Edit dimension cells on single click
        if (e != null && e.RowIndex != -1 && e.ColumnIndex != -1 &&
            (this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293555) ||
             this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293528) ||
             this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293744) ||
             this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293740) ||
             this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293763)))
        {
            // BeginEdit(true) selects the whole text, so typing replaces it. The double-click
            // handler also sends clicks in non-checkbox columns here.
            this._matLibDataGrid.BeginEdit(true);
        }
    }
    /// <summary>
    /// Update Default Sheet Size, Remnant and Infinite Quantity options handling mouseclick event
    /// </summary>
    private void materialDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        // Also called from the double-click handler for the four checkbox columns, so a quick
        // second click still toggles them.
        if (e != null && e.RowIndex != -1 && e.ColumnIndex != -1)
        {
            // prevent from committing if the name is undefined (empty string)
            if (this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293703) &&
                this._matLibDataGrid[StringResources.GetString(1984293555), e.RowIndex].Value.ToString().Length < 1)
            {
                // The name cell must hold a value, which the empty-string DataSourceNullValue
                // ensures; an empty name cancels the edit and shows the error.
                this._matLibDataGrid.CancelEdit();
                this._matLibDataGrid.Rows[e.RowIndex].ErrorText = StringResources.GetString(1984291937);
                return;
            }

            if (this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293703))
            {
                // Hands the trimmed name, the thickness as held in the cell and the id to
                // MaterialLibrary, then returns without changing the checkbox here.
                MaterialLibrary.DatasetSetDefaultSheetSizeOption(
                    this._matLibDataGrid.Rows[e.RowIndex].Cells[StringResources.GetString(1984293555)].Value.ToString().Trim(),
                    (double)this._matLibDataGrid.Rows[e.RowIndex].Cells[StringResources.GetString(1984293528)].Value,
                    (int)this._matLibDataGrid.Rows[e.RowIndex].Cells[StringResources.GetString(1984293572)].Value
                );
                return;
            }

            if (this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293693))
            {
                DataGridViewCheckBoxCell checkBoxCell = this._matLibDataGrid.Rows[e.RowIndex].Cells[StringResources.GetString(1984293693)] as DataGridViewCheckBoxCell;
                // Toggles the value by hand, reading DBNull or null as false; for example, DBNull
                // becomes true. RowPostPaint then makes the template, infinite-quantity and option
                // cells read-only while remnant is checked.
                bool currentCellValue = !bool.Parse(checkBoxCell.Value != null && !(checkBoxCell.Value is DBNull) ? checkBoxCell.Value.ToString() : false.ToString());
                checkBoxCell.Value = currentCellValue;
                this.checkRemnantOption(e.RowIndex, currentCellValue);
                return;
            }

            // Skipped while RowPostPaint has made this cell read-only because remnant is checked.
            if (this._matLibDataGrid.Columns[e.ColumnIndex].Name == StringResources.GetString(1984293655) &&
                !this._matLibDataGrid[StringResources.GetString(1984293655), e.RowIndex].ReadOnly)
            {
                DataGridViewCheckBoxCell checkBoxCell = this._matLibDataGrid.Rows[e.RowIndex].Cells[StringResources.GetString(1984293655)] as DataGridViewCheckBoxCell;
                bool currentCellValue = !bool.Parse(checkBoxCell.Value != null && !(checkBoxCell.Value is DBNull) ? checkBoxCell.Value.ToString() : false.ToString());
                checkBoxCell.Value = currentCellValue;
                this.checkInfiniteQuantity(e.RowIndex, currentCellValue);
            }
        }
    }
    /// <summary>
    /// Uses the grid row index as the row's position in MaterialLibrary, so the grid order and the
    /// dataset order must agree.
    /// </summary>
    private void checkRemnantOption(int rowIndex, bool state)
    {
        int tmpRowIndex = rowIndex;

        MaterialLibrary.DatasetCheckRemnantOption(MaterialLibrary.DatasetGetRowAt(tmpRowIndex));
    }

    /// <summary>
    /// Set Infinite quantity option (to allow infinite number of sheets for this material)
    /// </summary>
    /// <param name="rowIndex"></param>
    private void checkInfiniteQuantity(int rowIndex, bool state)
    {
        // Same rule as checkRemnantOption: the row index must address the same row in
        // MaterialLibrary.
        int tmpRowIndex = rowIndex;

        MaterialLibrary.DatasetCheckInfiniteQuantityOption(MaterialLibrary.DatasetGetRowAt(tmpRowIndex));
    }

    /// <summary>
    /// Counts each RowsRemoved event after a Delete key press. When the count reaches the number of
    /// selected rows, default sheet sizes are checked once and the counter is reset; for example,
    /// with 3 rows selected the check runs on the third event.
    /// </summary>
    private void _matLibDataGrid_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
    {
        //remove selected rows
        if (this._updateRequired)
        {
            this._findCount++;
            if (this._rowCount == this._findCount)
            {
                this._updateRequired = false;
                this._findCount = 0;
                MaterialLibrary.DatasetCheckDefaultSheetSizeOptions();
            }
        }
    }
    private void _matLibDataGrid_KeyDown(object sender, KeyEventArgs e)
    {
        //remove selected rows
        if (e.KeyCode == Keys.Delete)
        {
            // Abandons any cell being edited before the deletion, so no half-typed value is
            // committed.
            this._matLibDataGrid.CancelEdit();
            this._matLibDataGrid.EndEdit();

            this._rowCount = this._matLibDataGrid.SelectedRows.Count;
            this._updateRequired = true;
        }
    }
    #endregion
    #region buttons
    /// <summary>
    /// Turns each id into its decimal text; the process-selected button joins these with a
    /// separator into the command it runs.
    /// </summary>
    private IEnumerable<string> getIdsByName(IEnumerable<int> ids)
    {
        return ids.Select(id => id.ToString());
    }

    /// <summary>
    /// Disposes the components container, which owns the tooltip and the binding source.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion
    /// <summary>
    /// Applies a pending title on the first activation message after the process-selected button
    /// sets _changeWndTitle.
    /// </summary>
    [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
    protected override void WndProc(ref Message message)
    {
        if (this._changeWndTitle && message.Msg == 0x0006) //WM_ACTIVATE
        {
            this._changeWndTitle = false;
            // The window handle comes from the message's LParam; the flag is cleared first, so the
            // title is set only once per request.
            Win32.SetWindowText((int)message.LParam, this._wndTitle);
        }
        base.WndProc(ref message);
    }
}
#pragma warning restore RS0030 // Do not use banned APIs
