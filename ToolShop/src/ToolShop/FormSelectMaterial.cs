/*
 * A modal dialog lets the user pick the sheet material for the current work sheet. It does this
 * through three cascading combo boxes (material name, thickness and size) filled from the material
 * library, and it also previews the sheet outline and shows the quantity left. Every handler works
 * on the shared _selectedRow: it rebuilds the lists, then DoSizeChanged copies the chosen size
 * into the width and height fields, then UpdateQuantityText and UpdateDrawing refresh the rest. An
 * accepted close may turn an edited size into a new remnant row, or offer existing remnants,
 * before it assigns the material and runs the refresh and save commands. A cancelled close removes
 * any temporary work sheet the dialog inserted.
 */
using CaldaRen;
using ArtGeometry;
using SettingsData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ToolShop
{
  public sealed class FormSelectMaterial : Form
  {
    /// <summary>
    /// Built from 5000.0 and the panel's pixel size, and used to convert the sheet outline's
    /// coordinates into panel pixel positions.
    /// </summary>
    UnitView _unitView;
    /// <summary>
    /// Outline segments rebuilt by UpdateDrawing and drawn by OnPanelPaint.
    /// </summary>
    List<DLine2D> _shapeLines;
    /// <summary>
    /// Created once from the panel and released in Dispose; OnPanelPaint draws through this object
    /// rather than through the event's own Graphics.
    /// </summary>
    Graphics _gfx;

    /// <summary>
    /// The library row currently shown as the selection; can be null after OnSizeSelected sees no
    /// index or OnGetSize finds no matching id.
    /// </summary>
    SettingsData.ToolShopDataSet.MaterialLibraryRow _selectedRow;

    /// <summary>
    /// Kept parallel to _comboSize.Items: size item i describes row i here, which is how
    /// OnSizeSelected maps a combo index back to a row.
    /// </summary>
    List<SettingsData.ToolShopDataSet.MaterialLibraryRow> _tempThicknessList = new List<SettingsData.ToolShopDataSet.MaterialLibraryRow>();
    bool _updateOk;
    /// <summary>
    /// Set by any width or height ValueChanged event; DoSizeChanged clears it after writing both
    /// fields, so it stays true only when the user edits a size afterwards.
    /// </summary>
    bool _resetCutParts;
    bool _insertTempWorkSheet;
    /// <summary>
    /// Work sheet to restore if the dialog inserted a temporary one and is then cancelled.
    /// </summary>
    int _oldWorkSheetId;

    IContainer components;
    NumericUpDown _numHeight;
    NumericUpDown _numWidth;
    Button _buttonCancel;
    Button _buttonOk;
    ComboBox _comboMaterial;
    ComboBox _comboThickness;
    ComboBox _comboSize;
    Label _labelMaterial;
    Label _labelThickness;
    Label _labelSize;
    Label _labelSheetNumber;
    TextBox _textSheetNumber;
    TextBox _textQtyLeft;
    Panel _panel;
    GroupBox _groupPreview;
    GroupBox _groupSize;
    GroupBox _groupMaterial;
    Button _buttonGetSize;

    /// <summary>
    /// InitializeComponent has to run first, because the unit view and the graphics object both
    /// need the panel it creates.
    /// </summary>
    public FormSelectMaterial(bool insertTempWorkSheet)
    {
      InitializeComponent();

      _unitView = new UnitView(5000.0d, _panel.Width, _panel.Height);
      _shapeLines = new List<DLine2D>();
      _gfx = _panel.CreateGraphics();
      _insertTempWorkSheet = insertTempWorkSheet;
    }

    #region Surface

    /// <summary>
    /// The designer maximums are passed through Units.fromMM so the limits match the display units.
    /// The temporary sheet is added before the sheet number is shown, so the text shows the new
    /// sheet. If no library row matches the work sheet's material id, _selectedRow stays null and
    /// LoadLibrary falls back to the first row.
    /// </summary>
    void OnLoad(object sender, EventArgs e)
    {
      _numWidth.Maximum = Units.fromMM(_numWidth.Maximum);
      _numWidth.DecimalPlaces = Globals.UIUnitsDecimals;
      _numHeight.Maximum = Units.fromMM(_numHeight.Maximum);
      _numHeight.DecimalPlaces = Globals.UIUnitsDecimals;

      //Insert a temp work sheet
      if (_insertTempWorkSheet)
      {
        _oldWorkSheetId = Globals.WorkSheet;
        Globals.AddWorkSheet();
      }

      _updateOk = false;

      _textSheetNumber.Text = Globals.WorkSheet.ToString();

      // check all the know material
      foreach (ToolShopDataSet.MaterialLibraryRow materialLibraryRow in MaterialLibrary.GetRows())
      {
        if (materialLibraryRow.MaterialID == Globals.GetWorkSheetMaterial().Id)
        {
          _selectedRow = materialLibraryRow;
          break;
        }
      }

      LoadLibrary();
      DoSizeChanged();
      UpdateQuantityText();
      UpdateDrawing(_selectedRow);
    }

    /// <summary>
    /// Maps each stored segment's logical endpoints to panel pixels and draws it with a thin black
    /// pen.
    /// </summary>
    void OnPanelPaint(object sender, PaintEventArgs e)
    {
      Pen p = new Pen(Color.Black, 0.8f);

      foreach (DLine2D line in _shapeLines)
      {
        int xStart = _unitView.GetPhysicalX(line.P1.X);
        int yStart = _unitView.GetPhysicalY(line.P1.Y);
        int xEnd = _unitView.GetPhysicalX(line.P2.X);
        int yEnd = _unitView.GetPhysicalY(line.P2.Y);
        _gfx.DrawLine(p, new Point(xStart, yStart), new Point(xEnd, yEnd));
      }
    }

    /// <summary>
    /// Same order as the other handlers: rebuild the lists, push the size text into the numeric
    /// fields, then refresh the quantity and the preview.
    /// </summary>
    void OnThicknessChanged(object sender, EventArgs e)
    {
      DoThicknessChanged(_comboThickness.Text);
      DoSizeChanged();
      UpdateQuantityText();
      UpdateDrawing(_selectedRow);
    }
    void OnClose(object sender, EventArgs e)
    {
      _updateOk = true;
      Close();
    }
    void OnCancel(object sender, EventArgs e)
    {
      _updateOk = false;
      Close();
    }
    void OnMaterialChanged(object sender, EventArgs e)
    {
      DoMaterialChanged(_comboMaterial.Text);
      DoSizeChanged();
      UpdateQuantityText();
      UpdateDrawing(_selectedRow);
    }
    /// <summary>
    /// The combo index is used directly as an index into _tempThicknessList; a cleared selection
    /// sets _selectedRow to null without touching the numeric fields.
    /// </summary>
    void OnSizeSelected(object sender, EventArgs e)
    {
      if (_comboSize.Items.Count > 0)
      {
        if (_comboSize.SelectedIndex >= 0)
        {
          _selectedRow = _tempThicknessList[_comboSize.SelectedIndex];
          DoSizeChanged();
        }
        else
        {
          _selectedRow = null;
        }
        UpdateQuantityText();
        UpdateDrawing(_selectedRow);
      }
    }
    void OnClosing(object sender, FormClosingEventArgs e)
    {
      // Accepts either path: the OK click handler setting _updateOk, or the OK button's
      // DialogResult.
      if (_updateOk || DialogResult == DialogResult.OK)
      {
        // See if we have a valid material
        if (_selectedRow != null)
        {
          // A remnant row is applied exactly as it is; only a full sheet can be resized or swapped
          // for a remnant.
          if (!_selectedRow.Remnant)
          {
            // Edited sizes are converted back to millimetres and compared with the row. If either
            // differs, a new remnant row is created with the same name and thickness and becomes
            // the selection; for example, changing 2440 x 1220 to 1200 x 1220 adds a 1200 x 1220
            // remnant.
            if (_resetCutParts)
            {
              // create remnant
              double height = Units.toMM((double)_numHeight.Value);
              double width = Units.toMM((double)_numWidth.Value);

              if ((_selectedRow.MaterialHeight != height) || (_selectedRow.MaterialWidth != width))
              {
                Material mat = new Material(_selectedRow);
                mat.Height = height;
                mat.Width = width;

                _selectedRow = MaterialLibrary.AddRemnant(mat.Name, mat.Width, mat.Height, mat.Thickness);
              }
            }
            else
            {
              // Cancelling the remnant picker sets e.Cancel, which keeps the dialog open and skips
              // applying any material.
              Askandreset(e);
              if (e.Cancel)
                return;
            }
          }

          Material material = new Material(_selectedRow);
          Globals.SetWorkSheetMaterial(material);
          Globals.Execute.Invoke(Globals.MdiParent, new object[] { "Update All Displays" });
          Globals.Execute.Invoke(Globals.MdiParent, new object[] { "FileSave" });
        }

        // This command runs on every accepted close, including one where no row was selected.
        Globals.Execute.Invoke(Globals.MdiParent, new object[] { string.Format(StringResources.GetString(1984284538), new object[0]) });
      }
      else
      {
        // Cancel
        if (_insertTempWorkSheet)
        {
          Globals.DeleteWorkSheet();
          Globals.WorkSheet = _oldWorkSheetId;
        }
      }
    }

    /// <summary>
    /// Collects remnants with the same name and thickness and a positive quantity. The picker
    /// appears only if at least one exists; otherwise _selectedRow is left unchanged. The
    /// assignment inside the if sets e.Cancel to whether the picker was cancelled.
    /// </summary>
    private void Askandreset(FormClosingEventArgs e)
    {
      List<ToolShopDataSet.MaterialLibraryRow> Windows = new List<ToolShopDataSet.MaterialLibraryRow>();
      foreach (ToolShopDataSet.MaterialLibraryRow mat in MaterialLibrary.GetRows())
        if (mat.Remnant && mat.MaterialName == _selectedRow.MaterialName && mat.MaterialThickness == _selectedRow.MaterialThickness
            && mat.Quantity > 0)
          Windows.Add(mat);

      if (Windows.Count > 0)
      {
        using (MaterialPickerDialog selectWindow = new MaterialPickerDialog(Windows, _selectedRow))
        {
          if (e.Cancel = (selectWindow.ShowDialog() == DialogResult.Cancel))
            return;
          _selectedRow = selectWindow.GetSelectedMaterial();
        }
      }
    }

    void OnSizeChange(object sender, EventArgs e)
    {
      _resetCutParts = true;
    }
    /// <summary>
    /// After the command runs, the row matching the work sheet's material id is looked up again, so
    /// whatever the command assigned becomes the selection before the lists are rebuilt.
    /// </summary>
    void OnGetSize(object sender, EventArgs e)
    {
      Globals.Execute.Invoke(Globals.MdiParent, new object[] { "FileGetStockSize" });
      _selectedRow = null;
      int materialID = Globals.GetWorkSheetMaterial().Id;
      foreach (ToolShopDataSet.MaterialLibraryRow row in MaterialLibrary.GetRows())
      {
        if (row.MaterialID == materialID)
        {
          _selectedRow = row;
          break;
        }
      }
      LoadLibrary();
      DoSizeChanged();
      UpdateQuantityText();
      UpdateDrawing(_selectedRow);
    }
    /// <summary>
    /// Selects the whole text on entry so typing replaces the value.
    /// </summary>
    void NumericWidthEnter(object sender, EventArgs e)
    {
      _numWidth.Select(0, _numWidth.Text.Length);
    }
    void NumericHeightEnter(object sender, EventArgs e)
    {
      _numHeight.Select(0, _numHeight.Text.Length);
    }
    void OnHelpRequested(object sender, HelpEventArgs e)
    {
      Help.ShowHelp(this, StringResources.GetString(1984260363), HelpNavigator.KeywordIndex, "FormMaterial.htm");
      e.Handled = true;
    }
    #endregion

    #region Functions
    /// <summary>
    /// Does nothing when the library is empty. It keeps _selectedRow if its id is still in the
    /// library, otherwise it takes the first row. Names are listed once each, thicknesses only for
    /// the selected material, and sizes only for the selected thickness, with rows added to
    /// _tempThicknessList in step.
    /// </summary>
    void LoadLibrary()
    {
      if (MaterialLibrary.Count >= 1)
      {
        _comboMaterial.Items.Clear();
        _comboThickness.Items.Clear();
        _comboSize.Items.Clear();
        _tempThicknessList.Clear();
        bool found = false;

        if (_selectedRow != null)
        {
          foreach (ToolShopDataSet.MaterialLibraryRow materialLibraryRow in MaterialLibrary.GetRows())
          {
            if (materialLibraryRow.MaterialID == _selectedRow.MaterialID)
            {
              found = true;
              break;
            }
          }
        }

        if (found == false)
        {
          foreach (ToolShopDataSet.MaterialLibraryRow materialLibraryRow in MaterialLibrary.GetRows())
          {
            _selectedRow = materialLibraryRow;
            break;
          }
        }

        foreach (ToolShopDataSet.MaterialLibraryRow materialLibraryRow in MaterialLibrary.GetRows())
        {
          // Remnants with a finite quantity of zero are hidden unless they are the current
          // selection, so a used-up remnant that is already assigned still appears.
          if (materialLibraryRow.Remnant == false || materialLibraryRow.InfiniteQuantity == true || materialLibraryRow.Quantity > 0 || materialLibraryRow.MaterialID == _selectedRow.MaterialID)
          {
            String material = materialLibraryRow.MaterialName;

            if (!_comboMaterial.Items.Contains(material))
              _comboMaterial.Items.Add(material);

            // if this is the default material
            if (_selectedRow.MaterialName == materialLibraryRow.MaterialName)
            {
              // Thicknesses are compared as formatted strings, so two values that format the same
              // share one combo entry and one size list.
              String thickness = Units.GetNumberString(materialLibraryRow.MaterialThickness);

              String width = Units.GetNumberString(materialLibraryRow.MaterialWidth, Globals.NumNoThousands);
              String height = Units.GetNumberString(materialLibraryRow.MaterialHeight, Globals.NumNoThousands);
              String qty = materialLibraryRow.Remnant ? " (remnant)" : null;

              if (!_comboThickness.Items.Contains(thickness))
                _comboThickness.Items.Add(thickness);

              if (Units.GetNumberString(_selectedRow.MaterialThickness) == thickness)
              {
                String size = width + " x " + height;
                if (qty != null)
                {
                  size += qty;
                }
                _comboSize.Items.Add(size);
                _tempThicknessList.Add(materialLibraryRow);
              }

            }

          }

        }
        // The handlers are detached while SelectedIndex is set in code; otherwise each assignment
        // would re-enter the change handlers and rebuild the lists again.
        _comboMaterial.SelectedIndexChanged -= OnMaterialChanged;
        _comboThickness.SelectedIndexChanged -= OnThicknessChanged;
        _comboSize.SelectedIndexChanged -= OnSizeSelected;

        _comboMaterial.SelectedIndex = _comboMaterial.Items.IndexOf(_selectedRow.MaterialName);
        _comboThickness.SelectedIndex = _comboThickness.Items.IndexOf(Units.GetNumberString(_selectedRow.MaterialThickness));

        // The selection is replaced by the row from FindMatch, which is the default sheet size for
        // that thickness when one exists and the first listed size otherwise. A previously chosen
        // non-default size is therefore not kept here.
        int found2 = FindMatch(_tempThicknessList, _selectedRow.MaterialThickness);
        _selectedRow = _tempThicknessList[found2];
        _comboSize.SelectedIndex = found2;

        _comboMaterial.SelectedIndexChanged += OnMaterialChanged;
        _comboThickness.SelectedIndexChanged += OnThicknessChanged;
        _comboSize.SelectedIndexChanged += OnSizeSelected;
      }
    }
    /// <summary>
    /// Returns early when the name has not changed. Unlike LoadLibrary, it applies no quantity
    /// filter, so every row of the new material is considered. The first such row in library order
    /// fixes the thickness whose sizes are listed.
    /// </summary>
    void DoMaterialChanged(string material)
    {
      if (MaterialLibrary.Count >= 1)
      {
        // if nothing is changing 
        if (_selectedRow != null && _selectedRow.MaterialName == material)
          return;

        _comboMaterial.Items.Clear();
        _comboThickness.Items.Clear();
        _comboSize.Items.Clear();
        _tempThicknessList.Clear();

        _selectedRow = null;
   
        foreach (ToolShopDataSet.MaterialLibraryRow materialLibraryRow in MaterialLibrary.GetRows())
        {
          String materialname = materialLibraryRow.MaterialName;

          if (!_comboMaterial.Items.Contains(materialname))
            _comboMaterial.Items.Add(materialname);

          // if this is the new material
          if (material == materialLibraryRow.MaterialName)
          {
            // default to first one
            if (_selectedRow == null)
              _selectedRow = materialLibraryRow;

            String thickness = Units.GetNumberString(materialLibraryRow.MaterialThickness);

            String width = Units.GetNumberString(materialLibraryRow.MaterialWidth, Globals.NumNoThousands);
            String height = Units.GetNumberString(materialLibraryRow.MaterialHeight, Globals.NumNoThousands);
            String qty = materialLibraryRow.Remnant ? " (remnant)" : null;

            if (!_comboThickness.Items.Contains(thickness))
              _comboThickness.Items.Add(thickness);

            // Only rows whose formatted thickness equals that of the first matching row go into
            // the size list.
            if (Units.GetNumberString(_selectedRow.MaterialThickness) == thickness)
            {
              String size = width + " x " + height;
              if (qty != null)
              {
                size += qty;
              }
              _comboSize.Items.Add(size);
              _tempThicknessList.Add(materialLibraryRow);
            }

          }
        }

        _comboMaterial.SelectedIndexChanged -= OnMaterialChanged;
        _comboThickness.SelectedIndexChanged -= OnThicknessChanged;
        _comboSize.SelectedIndexChanged -= OnSizeSelected;

        _comboMaterial.SelectedIndex = _comboMaterial.Items.IndexOf(_selectedRow.MaterialName);
        _comboThickness.SelectedIndex = _comboThickness.Items.IndexOf(Units.GetNumberString(_selectedRow.MaterialThickness));

        int found = FindMatch(_tempThicknessList, _selectedRow.MaterialThickness);
        _selectedRow = _tempThicknessList[found];
        _comboSize.SelectedIndex = found;

        _comboMaterial.SelectedIndexChanged += OnMaterialChanged;
        _comboThickness.SelectedIndexChanged += OnThicknessChanged;
        _comboSize.SelectedIndexChanged += OnSizeSelected;
      }
    }
    /// <summary>
    /// Expects _selectedRow to be set, because it reads the current name and thickness. The
    /// material name is kept, and sizes are listed for the thickness text the user picked.
    /// </summary>
    void DoThicknessChanged(string temp)
    {
      if (MaterialLibrary.Count >= 1)
      {
        // if nothing is changing 
        if (Units.GetNumberString(_selectedRow.MaterialThickness) == temp)
          return;


        _comboMaterial.Items.Clear();
        _comboThickness.Items.Clear();
        _comboSize.Items.Clear();
        _tempThicknessList.Clear();

        String _temp = _selectedRow.MaterialName;
        _selectedRow = null;

        foreach (ToolShopDataSet.MaterialLibraryRow materialLibraryRow in MaterialLibrary.GetRows())
        {
          String material = materialLibraryRow.MaterialName;

          if (!_comboMaterial.Items.Contains(material))
            _comboMaterial.Items.Add(material);

          // if this is the right material
          if (_temp == materialLibraryRow.MaterialName)
          {
            String thickness = Units.GetNumberString(materialLibraryRow.MaterialThickness);

            String width = Units.GetNumberString(materialLibraryRow.MaterialWidth, Globals.NumNoThousands);
            String height = Units.GetNumberString(materialLibraryRow.MaterialHeight, Globals.NumNoThousands);
            String qty = materialLibraryRow.Remnant ? " (remnant)" : null;

            if (!_comboThickness.Items.Contains(thickness))
              _comboThickness.Items.Add(thickness);

            if (temp == thickness)
            {
              String size = width + " x " + height;
              if (qty != null)
              {
                size += qty;
              }
              _comboSize.Items.Add(size);
              _tempThicknessList.Add(materialLibraryRow);
            }

          }

        }

        _comboMaterial.SelectedIndexChanged -= OnMaterialChanged;
        _comboThickness.SelectedIndexChanged -= OnThicknessChanged;
        _comboSize.SelectedIndexChanged -= OnSizeSelected;

        _comboMaterial.SelectedIndex = _comboMaterial.Items.IndexOf(_temp);
        _comboThickness.SelectedIndex = _comboThickness.Items.IndexOf(temp);

        // The displayed text is parsed back and compared exactly with the stored thickness. If
        // formatting rounded the value, for example 1.234 shown as 1.23, no default match is found
        // and the first size is used.
        int found = FindMatch(_tempThicknessList, double.Parse(temp));
        _selectedRow = _tempThicknessList[found];
        _comboSize.SelectedIndex = found;

        _comboMaterial.SelectedIndexChanged += OnMaterialChanged;
        _comboThickness.SelectedIndexChanged += OnThicknessChanged;
        _comboSize.SelectedIndexChanged += OnSizeSelected;

      }
    }
    /// <summary>
    /// Splits the size text on 'x'. For example, "2440 x 1220 (remnant)" gives "2440 " and " 1220
    /// (remnant)", the suffix is removed, and the height is 1220. A part that fails to parse leaves
    /// that value at 0. Writing the fields fires OnSizeChange, which is why _resetCutParts is
    /// cleared only afterwards.
    /// </summary>
    void DoSizeChanged()
    {
      try
      {
        string[] parts = _comboSize.Text.Split(new char[] { 'x' });
        if (parts.Length == 2)
        {
          decimal width;
          decimal.TryParse(parts[0], out width);
          int pos = parts[1].IndexOf(" (remnant)");
          decimal height;
          if (pos == -1)
            decimal.TryParse(parts[1], out height);
          else
            decimal.TryParse(parts[1].Substring(0, pos), out height);

          _numWidth.Value = width;
          _numHeight.Value = height;

          // Remnant sizes are fixed, so editing is disabled for them. When _selectedRow is null,
          // the exception is caught here, after the values have been written, leaving Enabled and
          // _resetCutParts as they were.
          _numWidth.Enabled = !_selectedRow.Remnant;
          _numHeight.Enabled = !_selectedRow.Remnant;

          _resetCutParts = false;
        }
      }
      catch (NullReferenceException) { }
    }
    /// <summary>
    /// For the row already assigned to the work sheet, one is added to the stored quantity: a
    /// stored 3 displays as 4.
    /// </summary>
    void UpdateQuantityText()
    {
      if (_selectedRow == null)
        _textQtyLeft.Text = string.Empty;
      else if (_selectedRow.InfiniteQuantity)
        _textQtyLeft.Text = "UNLIMITED";
      else if (_selectedRow.MaterialID == Globals.GetWorkSheetMaterial().Id)
        _textQtyLeft.Text = (_selectedRow.Quantity + 1).ToString();
      else
        _textQtyLeft.Text = _selectedRow.Quantity.ToString();
    }
    /// <summary>
    /// Centres the sheet in the view's logical area. For example, a logical width of 5000 and a
    /// sheet width of 2440 give an offsetX of 1280. Consecutive shape points are joined, and a last
    /// segment closes the outline. Refresh then triggers OnPanelPaint.
    /// </summary>
    void UpdateDrawing(SettingsData.ToolShopDataSet.MaterialLibraryRow row)
    {
      double offsetX = (_unitView.GetLogicalWidth() - row.MaterialWidth) / 2.0;
      double offsetY = (_unitView.GetLogicalHeight() - row.MaterialHeight) / 2.0;

      _shapeLines.Clear();
      Material mat = new Material(row);
      IList<double[]> points = mat.GetSheetShape();

      for (int i = 0; i < points.Count - 1; i++)
      {
        _shapeLines.Add(new DLine2D(offsetX + points[i][0], offsetY + points[i][1], offsetX + points[i + 1][0], offsetY + points[i + 1][1]));
      }

      _shapeLines.Add(new DLine2D(offsetX + points[points.Count - 1][0], offsetY + points[points.Count - 1][1], offsetX + points[0][0], offsetY + points[0][1]));
      _panel.Refresh();
    }
    /// <summary>
    /// Returns the first row with exactly this thickness that is marked as the default sheet size.
    /// With no such row, or an empty list, it returns 0, which the callers then use as an index
    /// into the list.
    /// </summary>
    int FindMatch(List<ToolShopDataSet.MaterialLibraryRow> list, double value)
    {
      int found = list.FindIndex(delegate (SettingsData.ToolShopDataSet.MaterialLibraryRow item) { return item.MaterialThickness == value && item.DefaultSheetSize; });
      // If not found then If the index is -1 then no match was found
      if (found == -1)
      {
        found = 0;
      }
      return found;
    }
    #endregion

    /// <summary>
    /// Also releases the panel graphics object created in the constructor.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      if (_gfx != null)
      {
        _gfx.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. Control names and captions come from StringResources by numeric id. The
    /// numeric maximum of 2000000 is later converted by Units.fromMM in OnLoad.
    /// </summary>
    void InitializeComponent()
    {
      _numHeight = new NumericUpDown();
      _numWidth = new NumericUpDown();
      _buttonCancel = new Button();
      _buttonOk = new Button();
      _comboMaterial = new ComboBox();
      _comboThickness = new ComboBox();
      _comboSize = new ComboBox();
      _labelMaterial = new Label();
      _labelThickness = new Label();
      _labelSize = new Label();
      _labelSheetNumber = new Label();
      _textSheetNumber = new TextBox();
      _textQtyLeft = new TextBox();
      _panel = new Panel();
      _groupPreview = new GroupBox();
      _groupSize = new GroupBox();
      _buttonGetSize = new Button();
      _groupMaterial = new GroupBox();
      Label labelHeight = new Label();
      Label labelWidth = new Label();
      Label labelQuantity = new Label();
      ((ISupportInitialize)_numHeight).BeginInit();
      ((ISupportInitialize)_numWidth).BeginInit();
      _groupPreview.SuspendLayout();
      _groupSize.SuspendLayout();
      _groupMaterial.SuspendLayout();
      SuspendLayout();
      // 
      // labelHeight
      // 
      labelHeight.Location = new Point(6, 45);
      labelHeight.Name = StringResources.GetString(1984262518);
      labelHeight.Size = new Size(54, 13);
      labelHeight.TabIndex = 2;
      labelHeight.Text = StringResources.GetString(1984284433);
      labelHeight.TextAlign = ContentAlignment.TopRight;
      // 
      // labelWidth
      // 
      labelWidth.Location = new Point(6, 19);
      labelWidth.Name = StringResources.GetString(1984262109);
      labelWidth.Size = new Size(54, 13);
      labelWidth.TabIndex = 0;
      labelWidth.Text = StringResources.GetString(1984284419);
      labelWidth.TextAlign = ContentAlignment.TopRight;
      // 
      // labelQuantity
      // 
      labelQuantity.Location = new Point(3, 160);
      labelQuantity.Name = StringResources.GetString(1984263677);
      labelQuantity.Size = new Size(97, 13);
      labelQuantity.TabIndex = 6;
      labelQuantity.Text = StringResources.GetString(1984284662);
      labelQuantity.TextAlign = ContentAlignment.TopRight;
      // 
      // _numHeight
      // 
      _numHeight.DecimalPlaces = 2;
      _numHeight.Location = new Point(66, 45);
      _numHeight.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
      _numHeight.Name = StringResources.GetString(1984284652);
      _numHeight.Size = new Size(128, 20);
      _numHeight.TabIndex = 3;
      _numHeight.ValueChanged += OnSizeChange;
      _numHeight.Enter += NumericHeightEnter;
      // 
      // _numWidth
      // 
      _numWidth.DecimalPlaces = 2;
      _numWidth.Location = new Point(66, 19);
      _numWidth.Maximum = new decimal(new int[] { 2000000, 0, 0, 0 });
      _numWidth.Name = StringResources.GetString(1984284610);
      _numWidth.Size = new Size(128, 20);
      _numWidth.TabIndex = 1;
      _numWidth.ValueChanged += OnSizeChange;
      _numWidth.Enter += NumericWidthEnter;
      // 
      // _buttonCancel
      // 
      _buttonCancel.Anchor = AnchorStyles.Top;
      _buttonCancel.DialogResult = DialogResult.Cancel;
      _buttonCancel.Location = new Point(290, 238);
      _buttonCancel.Name = StringResources.GetString(1984297451);
      _buttonCancel.Size = new Size(80, 22);
      _buttonCancel.TabIndex = 6;
      _buttonCancel.Text = StringResources.GetString(1984261534);
      _buttonCancel.UseVisualStyleBackColor = true;
      _buttonCancel.Click += OnCancel;
      // 
      // _buttonOk
      // 
      _buttonOk.Anchor = AnchorStyles.Top;
      _buttonOk.DialogResult = DialogResult.OK;
      _buttonOk.Location = new Point(205, 238);
      _buttonOk.Name = StringResources.GetString(1984297466);
      _buttonOk.Size = new Size(80, 22);
      _buttonOk.TabIndex = 5;
      _buttonOk.Text = StringResources.GetString(1984261563);
      _buttonOk.UseVisualStyleBackColor = true;
      _buttonOk.Click += OnClose;
      // 
      // _comboMaterial
      // 
      _comboMaterial.DropDownStyle = ComboBoxStyle.DropDownList;
      _comboMaterial.Location = new Point(76, 29);
      _comboMaterial.Name = StringResources.GetString(1984284601);
      _comboMaterial.Size = new Size(191, 21);
      _comboMaterial.TabIndex = 1;
      _comboMaterial.SelectedIndexChanged += OnMaterialChanged;
      // 
      // _comboThickness
      // 
      _comboThickness.DropDownStyle = ComboBoxStyle.DropDownList;
      _comboThickness.FormattingEnabled = true;
      _comboThickness.Location = new Point(76, 69);
      _comboThickness.Name = StringResources.GetString(1984284562);
      _comboThickness.Size = new Size(191, 21);
      _comboThickness.TabIndex = 3;
      _comboThickness.SelectedIndexChanged += OnThicknessChanged;
      // 
      // _comboSize
      // 
      _comboSize.DropDownStyle = ComboBoxStyle.DropDownList;
      _comboSize.FormattingEnabled = true;
      _comboSize.Location = new Point(76, 115);
      _comboSize.Name = StringResources.GetString(1984284554);
      _comboSize.Size = new Size(191, 21);
      _comboSize.TabIndex = 5;
      _comboSize.SelectedIndexChanged += OnSizeSelected;
      // 
      // _labelMaterial
      // 
      _labelMaterial.Location = new Point(3, 29);
      _labelMaterial.Name = StringResources.GetString(1984260217);
      _labelMaterial.Size = new Size(67, 13);
      _labelMaterial.TabIndex = 0;
      _labelMaterial.Text = StringResources.GetString(1984282727);
      _labelMaterial.TextAlign = ContentAlignment.TopRight;
      // 
      // _labelThickness
      // 
      _labelThickness.Location = new Point(3, 69);
      _labelThickness.Name = StringResources.GetString(1984263782);
      _labelThickness.Size = new Size(67, 13);
      _labelThickness.TabIndex = 2;
      _labelThickness.Text = StringResources.GetString(1984282711);
      _labelThickness.TextAlign = ContentAlignment.TopRight;
      // 
      // _labelSize
      // 
      _labelSize.Location = new Point(3, 115);
      _labelSize.Name = StringResources.GetString(1984263769);
      _labelSize.Size = new Size(67, 13);
      _labelSize.TabIndex = 4;
      _labelSize.Text = StringResources.GetString(1984282694);
      _labelSize.TextAlign = ContentAlignment.TopRight;
      // 
      // _labelSheetNumber
      // 
      _labelSheetNumber.Location = new Point(9, 19);
      _labelSheetNumber.Name = StringResources.GetString(1984263595);
      _labelSheetNumber.Size = new Size(73, 13);
      _labelSheetNumber.TabIndex = 0;
      _labelSheetNumber.Text = StringResources.GetString(1984282674);
      _labelSheetNumber.TextAlign = ContentAlignment.TopRight;
      // 
      // _textSheetNumber
      // 
      _textSheetNumber.BackColor = SystemColors.Control;
      _textSheetNumber.Enabled = false;
      _textSheetNumber.Location = new Point(88, 16);
      _textSheetNumber.Name = StringResources.GetString(1984282658);
      _textSheetNumber.Size = new Size(191, 20);
      _textSheetNumber.TabIndex = 1;
      // 
      // _textQtyLeft
      // 
      _textQtyLeft.BackColor = SystemColors.Control;
      _textQtyLeft.Enabled = false;
      _textQtyLeft.Location = new Point(106, 157);
      _textQtyLeft.Name = StringResources.GetString(1984282655);
      _textQtyLeft.Size = new Size(161, 20);
      _textQtyLeft.TabIndex = 7;
      // 
      // _panel
      // 
      _panel.BackColor = Color.White;
      _panel.BorderStyle = BorderStyle.Fixed3D;
      _panel.Location = new Point(6, 19);
      _panel.Name = StringResources.GetString(1984243270);
      _panel.Size = new Size(261, 120);
      _panel.TabIndex = 0;
      _panel.Paint += OnPanelPaint;
      // 
      // _groupPreview
      // 
      _groupPreview.Controls.Add(_panel);
      _groupPreview.Location = new Point(290, 6);
      _groupPreview.Name = StringResources.GetString(1984243317);
      _groupPreview.Size = new Size(273, 145);
      _groupPreview.TabIndex = 3;
      _groupPreview.TabStop = false;
      _groupPreview.Text = StringResources.GetString(1984243306);
      // 
      // _groupSize
      // 
      _groupSize.Controls.Add(_buttonGetSize);
      _groupSize.Controls.Add(_numWidth);
      _groupSize.Controls.Add(labelWidth);
      _groupSize.Controls.Add(_numHeight);
      _groupSize.Controls.Add(labelHeight);
      _groupSize.Location = new Point(290, 157);
      _groupSize.Name = StringResources.GetString(1984282864);
      _groupSize.Size = new Size(273, 76);
      _groupSize.TabIndex = 4;
      _groupSize.TabStop = false;
      _groupSize.Text = StringResources.GetString(1984282834);
      // 
      // _buttonGetSize
      // 
      _buttonGetSize.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
      _buttonGetSize.Location = new Point(200, 19);
      _buttonGetSize.Name = StringResources.GetString(1984282827);
      _buttonGetSize.Size = new Size(67, 46);
      _buttonGetSize.TabIndex = 4;
      _buttonGetSize.Text = StringResources.GetString(1984282799);
      _buttonGetSize.UseVisualStyleBackColor = true;
      _buttonGetSize.Click += OnGetSize;
      // 
      // _groupMaterial
      // 
      _groupMaterial.Controls.Add(_comboSize);
      _groupMaterial.Controls.Add(_comboMaterial);
      _groupMaterial.Controls.Add(_comboThickness);
      _groupMaterial.Controls.Add(_textQtyLeft);
      _groupMaterial.Controls.Add(_labelMaterial);
      _groupMaterial.Controls.Add(_labelThickness);
      _groupMaterial.Controls.Add(labelQuantity);
      _groupMaterial.Controls.Add(_labelSize);
      _groupMaterial.Location = new Point(12, 42);
      _groupMaterial.Name = StringResources.GetString(1984282759);
      _groupMaterial.Size = new Size(273, 190);
      _groupMaterial.TabIndex = 2;
      _groupMaterial.TabStop = false;
      _groupMaterial.Text = StringResources.GetString(1984282982);
      // 
      // FormSelectMaterial
      // 
      AcceptButton = _buttonOk;
      AutoScaleDimensions = new SizeF(96f, 96f);
      AutoScaleMode = AutoScaleMode.Dpi;
      AutoSize = true;
      CancelButton = _buttonCancel;
      ClientSize = new Size(575, 272);
      ControlBox = false;
      Controls.Add(_groupMaterial);
      Controls.Add(_groupSize);
      Controls.Add(_groupPreview);
      Controls.Add(_textSheetNumber);
      Controls.Add(_labelSheetNumber);
      Controls.Add(_buttonCancel);
      Controls.Add(_buttonOk);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = StringResources.GetString(1984282972);
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = StringResources.GetString(1984282931);
      FormClosing += OnClosing;
      Load += OnLoad;
      HelpRequested += OnHelpRequested;
      ((ISupportInitialize)_numHeight).EndInit();
      ((ISupportInitialize)_numWidth).EndInit();
      _groupPreview.ResumeLayout(false);
      _groupSize.ResumeLayout(false);
      _groupMaterial.ResumeLayout(false);
      _groupMaterial.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
