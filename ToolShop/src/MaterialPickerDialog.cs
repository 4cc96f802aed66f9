/*
 * Lets the user keep the current material or pick another from a list, and previews the chosen
 * sheet's outline. The Load handler fills the combo box in list order and draws the current
 * material. Combo and radio changes redraw through DrawShape, which rebuilds the line list and
 * refreshes the panel so its Paint handler draws it. Callers read GetSelectedMaterial after the
 * dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SettingsData;
using CaldaRen;
using ArtGeometry;

public sealed partial class MaterialPickerDialog : Form {

    private List<ToolShopDataSet.MaterialLibraryRow> listMats;
    private ToolShopDataSet.MaterialLibraryRow curMatLibrary;
    private UnitView unitView;
    private List<DLine2D> shape;
    private Graphics graphics;
    /// <summary>
    /// Set while the combo handler checks the specific radio, so the radio's CheckedChanged handler
    /// skips drawing and the combo handler draws once.
    /// </summary>
    private bool initialzing = false;

    public MaterialPickerDialog(List<ToolShopDataSet.MaterialLibraryRow> listMats, ToolShopDataSet.MaterialLibraryRow curMatLibrary) {
        this.listMats = listMats;
        this.curMatLibrary = curMatLibrary;
        InitializeComponent();
        // Must follow InitializeComponent, which creates the panel whose size is read here.
        unitView = new UnitView(5000, shapeViewPanel.Width, shapeViewPanel.Height);
        shape = new List<DLine2D>();
        graphics = shapeViewPanel.CreateGraphics();
    }

    /// <summary>
    /// Falls back to the current row when the combo index is out of range, e.g. -1 with nothing
    /// selected.
    /// </summary>
    public ToolShopDataSet.MaterialLibraryRow GetSelectedMaterial() {
        if (useCurrentMaterialRadio.Checked) {
            return curMatLibrary;
        }
        else {
            if (matListComboBox.SelectedIndex < 0 || matListComboBox.SelectedIndex >= listMats.Count) {
                return curMatLibrary;
            }
            return listMats[matListComboBox.SelectedIndex];
        }
    }

    private void MatListComboBoxSelectedIndexChanged(object sender, EventArgs e) {
        initialzing = true;
        useSpecificMaterialRadio.Checked = true;
        initialzing = false;
        if (matListComboBox.SelectedIndex >= 0 && matListComboBox.SelectedIndex < listMats.Count) {
            DrawShape(listMats[matListComboBox.SelectedIndex]);
        }
        else {
            DrawShape(null);
        }
    }

    /// <summary>
    /// Closing is enough: the button's DialogResult (OK here, Cancel for the other button) becomes
    /// the dialog's result.
    /// </summary>
    private void OkButtonClick(object sender, EventArgs e) {
        Close();
    }

    private void CancelButtonClick(object sender, EventArgs e) {
        Close();
    }

    private void UseCurrentMaterialRadioCheckedChanged(object sender, EventArgs e) {
        if (useCurrentMaterialRadio.Checked) {
            DrawShape(curMatLibrary);
        }
        else {
            if (matListComboBox.SelectedIndex >= 0 && matListComboBox.SelectedIndex < listMats.Count) {
                DrawShape(listMats[matListComboBox.SelectedIndex]);
            }
            else {
                DrawShape(null);
            }
        }
    }

    private void DrawShape(ToolShopDataSet.MaterialLibraryRow newMatLibrary) {
        if (!initialzing) {
            shape.Clear();
            if (newMatLibrary == null) {
                return;
            }
            // Centers the sheet: with a logical width of 6000 and a material width of 2000,
            // xOffset is 2000.
            double xOffset = (unitView.GetLogicalWidth() - newMatLibrary.MaterialWidth) / 2;
            double yOffset = (unitView.GetLogicalHeight() - newMatLibrary.MaterialHeight) / 2;
            Material mat = new Material(newMatLibrary);
            IList<double[]> rawmat = mat.GetSheetShape();
            // Joins each point to the next one; the line after the loop closes the outline from
            // the last point back to the first, so n points give n edges.
            for (int i = 0; i < rawmat.Count - 1; i++) {
                shape.Add(new DLine2D(xOffset + rawmat[i][0], yOffset + rawmat[i][1], xOffset + rawmat[i + 1][0], yOffset + rawmat[i + 1][1]));
            }
            shape.Add(new DLine2D(xOffset + rawmat[rawmat.Count - 1][0], yOffset + rawmat[rawmat.Count - 1][1], xOffset + rawmat[0][0], yOffset + rawmat[0][1]));
            shapeViewPanel.Refresh();
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        if (graphics != null) {
            graphics.Dispose();
            graphics = null;
        }
        base.Dispose(disposing);
    }
}
