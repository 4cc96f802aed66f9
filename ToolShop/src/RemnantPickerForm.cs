/*
 * A modal dialog for choosing the material piece to use: either a new remnant row added with the
 * required width and height, or an existing remnant from the supplied list. On load, the list is
 * filtered to rows whose thickness matches the passed material and whose size is at least the
 * required size, and the matches go into the drop-down. Submit sets the result from the checked
 * radio button, and cancel clears it. Callers read the outcome through GetSelectedRow once the
 * dialog has closed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using SettingsData;
using MaterialLibraryRow = SettingsData.ToolShopDataSet.MaterialLibraryRow;


#region RemnantPickerForm
public sealed class RemnantPickerForm : Form
{
    #region Data
    /// <summary>
    /// The full list passed in by the caller; only Load reads it.
    /// </summary>
    private List<MaterialLibraryRow> _availableRemnants;
    /// <summary>
    /// Filled on Load, in the same order as the drop-down items, so a drop-down index is also an
    /// index into this list.
    /// </summary>
    private List<MaterialLibraryRow> _compatibleRemnants;

    /// <summary>
    /// The remnant currently picked in the drop-down; it stays null when no remnant is compatible.
    /// </summary>
    private MaterialLibraryRow _clickedRemnant = null;
    /// <summary>
    /// Holds the material passed in until Submit or Cancel replaces it with the dialog's result.
    /// </summary>
    private MaterialLibraryRow _selectedRemnant = null;

    double _requiredWidth = 0.0;
    double _requiredHeight = 0.0;

    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button btnSubmit;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label lbInfo;
    private System.Windows.Forms.GroupBox gbRemnant;
    private System.Windows.Forms.RadioButton rbUseRemnant;
    private System.Windows.Forms.RadioButton rbMessageOriginal;
    private System.Windows.Forms.ComboBox cbThisRemnant;
    private System.Windows.Forms.Label lbRemnant;
    private System.Windows.Forms.Label lbThicknessHeight;
    #endregion Data


    #region Construction
    public RemnantPickerForm(List<MaterialLibraryRow> avRemnants, MaterialLibraryRow mat, double reqWidth, double reqHeight)
    {
        this._availableRemnants = avRemnants;
        this._compatibleRemnants = new List<MaterialLibraryRow>();
        this._selectedRemnant = mat;
        this._clickedRemnant = null;

        this._requiredWidth = reqWidth;
        this._requiredHeight = reqHeight;

        InitializeComponent();
    }
    #endregion Construction

    #region Methods
    public MaterialLibraryRow GetSelectedRow()
    {
        return this._selectedRemnant;
    }

    /// <summary>
    /// Thickness must be exactly equal as a double, while width and height only need to reach the
    /// required values; with 100 by 50 required at thickness 3, a 120x50x3 row passes but a
    /// 120x40x3 row does not.
    /// </summary>
    private List<MaterialLibraryRow> FindRemnants(List<MaterialLibraryRow> avRemnants, double thickness, 
        double requiredWidth, double requiredHeight)
    {
        return avRemnants.FindAll(delegate(MaterialLibraryRow mat) { return (mat.MaterialThickness == thickness)
            && (mat.MaterialWidth >= requiredWidth) && (mat.MaterialHeight >= requiredHeight); });
    }
    #endregion Methods

    #region EventHandlers
    private void RemnantDialog_Load(object sender, EventArgs e)
    {
        // Builds the header label from the input material's name and thickness and the required
        // width and height, each followed by the unit postfix.
        this.lbThicknessHeight.Text = _selectedRemnant.MaterialName + StringResources.GetString(1984261597) +
            Units.GetNumberString(_selectedRemnant.MaterialThickness, Globals.NumNoThousands) + Units.UnitPostfix +
            StringResources.GetString(1984261597) + Units.GetNumberString(_requiredWidth, Globals.NumNoThousands) + Units.UnitPostfix +
            StringResources.GetString(1984261572) + Units.GetNumberString(_requiredHeight, Globals.NumNoThousands) + Units.UnitPostfix;

        this._compatibleRemnants = FindRemnants(this._availableRemnants, this._selectedRemnant.MaterialThickness,
            this._requiredWidth, this._requiredHeight);
        foreach (MaterialLibraryRow mat in this._compatibleRemnants)
        {
            // Only the first pass changes this, setting it to item 0 so the use-remnant choice has
            // a value even if the user never touches the drop-down.
            if (this._clickedRemnant == null)
                this._clickedRemnant = this._compatibleRemnants[0];
            cbThisRemnant.Items.Add(mat.MaterialName + StringResources.GetString(1984261597) + Units.GetNumberString(mat.MaterialThickness, Globals.NumNoThousands) +
                Units.UnitPostfix + StringResources.GetString(1984261597) + Units.GetNumberString(mat.MaterialWidth, Globals.NumNoThousands) + Units.UnitPostfix +
                StringResources.GetString(1984261572) + Units.GetNumberString(mat.MaterialHeight, Globals.NumNoThousands) + Units.UnitPostfix);
        }
        if (this._compatibleRemnants.Count > 0)
        {
            // The handler is detached while index 0 is selected so that the event does not fire;
            // the loop above has already set the matching remnant.
            this.cbThisRemnant.SelectedIndexChanged -= new System.EventHandler(this.cbThisRemnant_SelectedIndexChanged);
            this.cbThisRemnant.SelectedIndex = 0;
            this.cbThisRemnant.SelectedIndexChanged += new System.EventHandler(this.cbThisRemnant_SelectedIndexChanged);
        }
    }

    private void cbThisRemnant_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.cbThisRemnant.Items.Count > 0)
        {
            if (this.cbThisRemnant.SelectedIndex >= 0)
            {
                // Works only because items were added in the same order as _compatibleRemnants.
                this._clickedRemnant = this._compatibleRemnants[this.cbThisRemnant.SelectedIndex];
            }
            else
            {
                this._clickedRemnant = null;
            }
        }
    }

    /// <summary>
    /// If no remnant was compatible and the use-remnant button is checked, the result becomes null,
    /// just as it does on cancel.
    /// </summary>
    private void btnSubmit_Click(object sender, EventArgs e)
    {
        if (rbMessageOriginal.Checked)
        {
            // Copies the input material, replaces its size with the required one, and makes the
            // row returned by AddRemnant the result.
            Material m = new Material(this._selectedRemnant);
            m.Height = this._requiredHeight;
            m.Width = this._requiredWidth;
            this._selectedRemnant = MaterialLibrary.AddRemnant(m.Name, m.Width, m.Height, m.Thickness);
        }
        else
        {
            this._selectedRemnant = this._clickedRemnant;
        }
        this.Close();
    }

    private void tsbCancel_Click(object sender, EventArgs e)
    {
        // A null result tells the caller that nothing was chosen.
        this._selectedRemnant = null;
        this.Close();
    }
    #endregion EventHandlers

    #region Designer
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The constructor calls this after setting the fields; it checks the new-remnant button by
    /// default and wires the Load handler that fills the drop-down.
    /// </summary>
    private void InitializeComponent()
    {
        this.btnSubmit = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.lbInfo = new System.Windows.Forms.Label();
        this.gbRemnant = new System.Windows.Forms.GroupBox();
        this.lbThicknessHeight = new System.Windows.Forms.Label();
        this.lbRemnant = new System.Windows.Forms.Label();
        this.cbThisRemnant = new System.Windows.Forms.ComboBox();
        this.rbUseRemnant = new System.Windows.Forms.RadioButton();
        this.rbMessageOriginal = new System.Windows.Forms.RadioButton();
        this.gbRemnant.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnSubmit
        // 
        this.btnSubmit.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnSubmit.Location = new System.Drawing.Point(228, 160);
        this.btnSubmit.Name = StringResources.GetString(1984261578);
        this.btnSubmit.Size = new System.Drawing.Size(75, 23);
        this.btnSubmit.TabIndex = 0;
        this.btnSubmit.Text = StringResources.GetString(1984261563);
        this.btnSubmit.UseVisualStyleBackColor = true;
        this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(310, 160);
        this.btnCancel.Name = StringResources.GetString(1984261537);
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 1;
        this.btnCancel.Text = StringResources.GetString(1984261534);
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.tsbCancel_Click);
        // 
        // lbInfo
        // 
        this.lbInfo.AutoSize = true;
        this.lbInfo.Location = new System.Drawing.Point(6, 16);
        this.lbInfo.Name = StringResources.GetString(1984261504);
        this.lbInfo.Size = new System.Drawing.Size(190, 13);
        this.lbInfo.TabIndex = 2;
        this.lbInfo.Text = StringResources.GetString(1984261758);
        // 
        // gbRemnant
        // 
        this.gbRemnant.Controls.Add(this.lbThicknessHeight);
        this.gbRemnant.Controls.Add(this.lbRemnant);
        this.gbRemnant.Controls.Add(this.cbThisRemnant);
        this.gbRemnant.Controls.Add(this.rbUseRemnant);
        this.gbRemnant.Controls.Add(this.rbMessageOriginal);
        this.gbRemnant.Controls.Add(this.lbInfo);
        this.gbRemnant.Location = new System.Drawing.Point(12, 12);
        this.gbRemnant.Name = StringResources.GetString(1984261699);
        this.gbRemnant.Size = new System.Drawing.Size(605, 142);
        this.gbRemnant.TabIndex = 3;
        this.gbRemnant.TabStop = false;
        // 
        // lbThicknessHeight
        // 
        this.lbThicknessHeight.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.lbThicknessHeight.Location = new System.Drawing.Point(203, 16);
        this.lbThicknessHeight.Name = StringResources.GetString(1984261683);
        this.lbThicknessHeight.Size = new System.Drawing.Size(396, 23);
        this.lbThicknessHeight.TabIndex = 7;
        // 
        // lbRemnant
        // 
        this.lbRemnant.AutoSize = true;
        this.lbRemnant.Location = new System.Drawing.Point(6, 82);
        this.lbRemnant.Name = StringResources.GetString(1984261664);
        this.lbRemnant.Size = new System.Drawing.Size(35, 13);
        this.lbRemnant.TabIndex = 6;
        this.lbRemnant.Text = StringResources.GetString(1984261650);
        // 
        // cbThisRemnant
        // 
        this.cbThisRemnant.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbThisRemnant.DropDownWidth = 471;
        this.cbThisRemnant.FormattingEnabled = true;
        this.cbThisRemnant.Location = new System.Drawing.Point(203, 107);
        this.cbThisRemnant.Name = StringResources.GetString(1984261637);
        this.cbThisRemnant.Size = new System.Drawing.Size(396, 21);
        this.cbThisRemnant.TabIndex = 5;
        this.cbThisRemnant.SelectedIndexChanged += new System.EventHandler(this.cbThisRemnant_SelectedIndexChanged);
        // 
        // rbUseRemnant
        // 
        this.rbUseRemnant.AutoSize = true;
        this.rbUseRemnant.Location = new System.Drawing.Point(6, 107);
        this.rbUseRemnant.Name = StringResources.GetString(1984261886);
        this.rbUseRemnant.Size = new System.Drawing.Size(158, 17);
        this.rbUseRemnant.TabIndex = 4;
        this.rbUseRemnant.TabStop = true;
        this.rbUseRemnant.Text = StringResources.GetString(1984261844);
        this.rbUseRemnant.UseVisualStyleBackColor = true;
        // 
        // rbMessageOriginal
        // 
        this.rbMessageOriginal.AutoSize = true;
        this.rbMessageOriginal.Checked = true;
        this.rbMessageOriginal.Location = new System.Drawing.Point(6, 53);
        this.rbMessageOriginal.Name = StringResources.GetString(1984261808);
        this.rbMessageOriginal.Size = new System.Drawing.Size(129, 17);
        this.rbMessageOriginal.TabIndex = 3;
        this.rbMessageOriginal.TabStop = true;
        this.rbMessageOriginal.Text = StringResources.GetString(1984261783);
        this.rbMessageOriginal.UseVisualStyleBackColor = true;
        // 
        // RemnantPickerForm
        // 
        this.AcceptButton = this.btnSubmit;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoSize = true;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(629, 190);
        this.ControlBox = false;
        this.Controls.Add(this.gbRemnant);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnSubmit);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = StringResources.GetString(1984261772);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = StringResources.GetString(1984261987);
        this.Load += new System.EventHandler(this.RemnantDialog_Load);
        this.gbRemnant.ResumeLayout(false);
        this.gbRemnant.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion Designer

}
#endregion RemnantPickerForm
