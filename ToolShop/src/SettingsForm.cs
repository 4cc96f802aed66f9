/*
 * A modal settings dialog that copies application-wide values from Globals into controls on nine
 * tab pages, lets the user edit them, and writes them back. OptionsForm_Load attaches the side
 * list to the tab control, whose headers are hidden, and then calls PopulateControls. On close,
 * OptionsForm_FormClosed runs SaveControls unless the dialog was cancelled, so every validator
 * must accept its text in btnOK_Click before anything is written. Lengths pass through
 * SettingsData.Units for display and parsing. The Toolbar page edits a list of ribbon items that
 * SaveControls turns into buttons on the custom ToolStrip, and btnResetUnits_Click saves, rebuilds
 * and repopulates the whole form in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using ArtMessageBox;
using ArtControlLibrary;
using ArtManagedLibrary;
using SettingsData;
using DataTools;
using ArtDataSet;
using IronPython;

public sealed class SettingsForm : Form
{
    /// <summary>
    /// Set only by btnCancel_Click. OptionsForm_FormClosed skips saving when it is true, alongside
    /// its check of DialogResult.
    /// </summary>
    public bool CancelRequested = false;
    /// <summary>
    /// Ribbon items passed in by the caller. PopulateControls lists the visible ones that have
    /// icons in lbMenu, and each list entry keeps its item in Tag.
    /// </summary>
    private IList<QRibbonItem> _customizeableItems;

    /// <summary>
    /// Container for the error provider, tooltip and both image lists; disposed in Dispose.
    /// </summary>
    private IContainer components;
    private HiddenTabControl hiddenTabControl1;
    private TabPage tabGeneral;
    private Button btnOK;
    private Button btnCancel;
    private TextBox txtArcCleanupTolerance;
    private ErrorProvider errorProvider;
    private TextBox txtTravelRate;
    private TextBox txtTravelHeight;
    private TabPage tabDXFImport;
    private CheckBox cbHierarchyOnImport;
    private CheckBox cbCleanupOnImport;
    private TextBox txtGeometryConnectionTolerance;
    private Label lblGeometryConnectionTolerance;
    private CheckBox cbForce2DImport;
    private CheckBox cbPromptOnManualToolChange;
    private CheckBox cbRepositionOnImport;
    private CheckBox cbIgnoreLayersOnImport;
    private GroupBox grpImportScaling;
    private ComboBox udImportScaling;
    private TabPage tabCutOrder;
    private GroupBox grpCutOrder;
    /// <summary>
    /// Cut-order editor on the Cut Order tab. SaveControls asks it to save its own settings.
    /// </summary>
    private OverrideCutOrder designer1;
    private CheckBox OverrideUnitsDesigner;
    private TabPage tabToolpathing;
    private TextBox txtToolpathingTolerance;
    private Label lblToolpathingTolerance;
    private CheckBox cbAutomaticallyAdjustLeadins;
    private ToolTip toolTip1;
    private TabPage tabContact;
    private Label lblCompanyName;
    private TextBox txtCompanyName;
    private TextBox txtPhoneNumber;
    private TextBox txtEmployee;
    private TextBox txtPostalAddress;
    private TextBox txtWebsiteAddress;
    private TextBox txtEmailAddress;
    private TextBox txtFaxNumber;
    private Label lblContactInfo;
    private TabPage tabCosting;
    private TextBox txtCutTimeCorrectonFactor;
    private Label lblCutTimeCorrectionFactor;
    private TextBox txtDefaultZRapidSpeed;
    private Label lblDefaultZRapidSpeed;
    private TextBox txtToolChangeCost;
    private Label lblToolChangeCost;
    private GroupBox grpCosting;
    private TextBox txtDefaultTravelSpeed;
    private Label lblToolChangeUnits;
    private ColorDialog colorDialog;
    private TabPage tabColours;
    private Button btnBridges;
    private Button btnResetColours;
    private Button btnMaterialBounds;
    private Label lblExternalShape;
    private Label lblBridges;
    private Button btnExternalShape;
    private Label lblMaterialBounds;
    private Label lblInternalShape;
    private Button btnWindowBackground;
    private Button btnInternalShape;
    private Label lblWindowBackground;
    private Label lblSelectedExternalShape;
    private Button btnSelectedInternalShape;
    private Button btnSelectedExternalShape;
    private Label lblSelectedInternalShape;
    private Button btnToolPath;
    private Label lblToolPath;
    private Label lblOpenContour;
    private Button btnOpenContour;
    private Label lblComplexShape;
    private Button btnComplexShape;
    private CheckBox checkUseSmoothCamera;
    /// <summary>
    /// Page selector for hiddenTabControl1. Its tab headers are hidden, so this list is the only
    /// visible way to switch pages.
    /// </summary>
    private TabControlListBox tabControlListBox1;
    private Label lblSnapPoints;
    private Label lblEditingNode;
    private Button btnSnapPoints;
    private Button btnEditingNode;
    private Label lblEditingNodeSelected;
    private Button btnEditingNodeSelected;
    private TabPage tabSnaps;
    private CheckBox cbEndPoint;
    private CheckBox cbMidpoint;
    private CheckBox cbArcCenter;
    private CheckBox cbGrid;
    private GroupBox groupBox14;
    private CheckBox cbTangent;
    private CheckBox cbPerpendicular;
    private CheckBox cbIntersection;
    private CheckBox cbEdge;
    private Panel panelMain;
    private CheckBox cbEnableSnaps;
    private Button btnSnapNone;
    private Button btnSnapAll;
    private GroupBox grpGrid;
    private Label lblSpacingX;
    private TextBox txtSpacingY;
    private Label lblSpacingY;
    private TextBox txtSpacingX;
    private GroupBox grpPolar;
    private Label lblPolarAngleIncrement;
    private ComboBox comboPolarAngleIncrement;
    private CheckBox cbShowGrid;
    private Label lblGrid;
    private Button btnGrid;
    /// <summary>
    /// Display-units picker. Its value member yields a UnitType, unlike udImportScaling, whose
    /// value member yields a string.
    /// </summary>
    private ComboBox udUIUnits2;
    private Label lblUIDecimals;
    private NumericUpDown udUIDecimals;
    private GroupBox grpUnits;
    private Button btnResetUnits;
    private CheckBox chkInverseZooming;
    private TabPage tabToolbar;
    /// <summary>
    /// Available commands. Entry 0 is the separator placeholder; later entries carry their
    /// QRibbonItem in Tag and an icon index into imageList.
    /// </summary>
    private ListView lbMenu;
    /// <summary>
    /// imageList and imageList48 receive the same bitmaps in the same order, so an icon index taken
    /// from lbMenu is also valid in imageList48.
    /// </summary>
    private ImageList imageList;
    private ColumnHeader colMenu;
    private GroupBox grpToolbar;
    private Label lblMenu;
    private Label lblToolbar;
    /// <summary>
    /// The toolbar being edited, in button order. SaveControls rebuilds the real ToolStrip from
    /// these entries.
    /// </summary>
    private ListView lbToolbar;
    private Button btnAddToToolbar;
    private Button btnRemoveFromToolbar;
    private Button btnMoveRight;
    private Button btnMoveLeft;
    private ImageList imageList48;
    private ColumnHeader colToolbar;
    private TextBox txtDefaultPlungeStartHeight;
    private Label lblMinimumSegmentLength;
    private TextBox txtMinimumSegmentLength;
    private GroupBox grpDrilling;
    private CheckBox cbDrillCircularShapesOnly;
    private GroupBox grpDuplicateNudge;
    private TextBox txtDuplicateCNCGap;
    private Label lblDuplicateCNCGap;
    private TextBox txtNudgeRotation;
    private Label lblNudgeRotation;
    private TextBox txtNudgeDistance;
    private Label lblNudgeDistance;
    private Label lblRedrawHeight;
    private TextBox txtRedrawHeight;
    private Label lblRedrawHeightNote;

    /// <summary>
    /// The caller supplies the ribbon items that may go on the custom toolbar. Controls are created
    /// here but are filled only when the form loads.
    /// </summary>
    public SettingsForm(IList<QRibbonItem> customizeableItems)
    {
        // Required for Windows Form Designer support
        InitializeComponent();

        _customizeableItems = customizeableItems;
    }

    /// <summary>
    /// One entry per UnitType value, shared as the data source of both unit combo boxes. Every
    /// PopulateControls call rebuilds it.
    /// </summary>
    private List<UnitItem> _units = new List<UnitItem>();

    /// <summary>
    /// Runs on first show, and again from btnResetUnits_Click after the form is rebuilt. Clearing
    /// AttachedControl before reassigning it makes the list attach afresh, even though
    /// InitializeComponent has already set the same control.
    /// </summary>
    private void OptionsForm_Load(object sender, EventArgs e)
    {
        tabControlListBox1.AttachedControl = null;
        tabControlListBox1.AttachedControl = hiddenTabControl1;

        PopulateControls();
    }

    private void PopulateControls()
    {
        // Clearing first keeps the list to one entry per unit when this method runs again after a
        // units reset.
        _units.Clear();
        foreach (UnitType unit in Enum.GetValues(typeof(UnitType)))
        {
            _units.Add(new UnitItem(unit));
        }

        // txtDefaultTravelSpeed is disabled in the designer and only mirrors the travel speed.
        // txtTravelRate below shows the same value and is the box SaveControls reads.
        txtDefaultTravelSpeed.Text = SettingsData.Units.GetString(Globals.DefaultTravellingSpeed);
        txtToolChangeCost.Text = (Globals.CostToolChangeTime).ToString();
        txtCutTimeCorrectonFactor.Text = (Globals.CostCutTimeCorrectionFactor).ToString();
        txtCompanyName.Text = Globals.ContactBusinessName.ToString();
        txtEmployee.Text = Globals.ContactEmployeeName.ToString();
        txtEmailAddress.Text = Globals.ContactEmailAddress.ToString();
        txtFaxNumber.Text = Globals.ContactFaxNumber.ToString();
        txtPhoneNumber.Text = Globals.ContactPhoneNumber.ToString();
        txtPostalAddress.Text = Globals.ContactPostalAddress.ToString();
        txtWebsiteAddress.Text = Globals.ContactWebsiteURL.ToString();
        txtArcCleanupTolerance.Text = SettingsData.Units.GetString(Globals.ArcCleanupTolerance);
        txtTravelHeight.Text = SettingsData.Units.GetString(Globals.DefaultTravellingHeight);
        txtDefaultPlungeStartHeight.Text = SettingsData.Units.GetString(Globals.DefaultPlungeStartHeight);
        txtDuplicateCNCGap.Text = SettingsData.Units.GetString(Globals.DefaultDuplicateGap);
        txtNudgeDistance.Text = SettingsData.Units.GetString(Globals.NudgeDistance);
        txtNudgeRotation.Text = (Globals.NudgeRotation).ToString();

        txtTravelRate.Text = SettingsData.Units.GetString(Globals.DefaultTravellingSpeed);
        txtDefaultZRapidSpeed.Text = SettingsData.Units.GetString(Globals.DefaultZRapidSpeed);
        cbPromptOnManualToolChange.Checked = Globals.DetailedToolChangeDialogs;
        // Tolerances show at least six decimals even when the display setting is lower, so small
        // values are not rounded to zero. For example, UIUnitsDecimals 3 shows six places, while 8
        // shows eight.
        txtGeometryConnectionTolerance.Text = SettingsData.Units.GetString(Globals.CleanUpTolerance, Globals.UIUnitsDecimals < 6 ? 6 : Globals.UIUnitsDecimals);
        txtToolpathingTolerance.Text = SettingsData.Units.GetString(Globals.ToolpathingTolerance, Globals.UIUnitsDecimals < 6 ? 6 : Globals.UIUnitsDecimals);
        txtMinimumSegmentLength.Text = SettingsData.Units.GetString(Globals.MinimumSegmentLength, Globals.UIUnitsDecimals < 6 ? 6 : Globals.UIUnitsDecimals);
        txtRedrawHeight.Text = SettingsData.Units.GetString(Globals.DefaultRedrawHeight, Globals.UIUnitsDecimals < 6 ? 6 : Globals.UIUnitsDecimals);
        cbAutomaticallyAdjustLeadins.Checked = Globals.AutoMoveLeadins;
        cbDrillCircularShapesOnly.Checked = Globals.DrillCircularShapesOnly;
        cbHierarchyOnImport.Checked = Globals.HierarchyOnImport;
        cbCleanupOnImport.Checked = Globals.CleanUpOnImport;
        cbForce2DImport.Checked = Globals.Force2DImport;
        cbRepositionOnImport.Checked = Globals.RepositionOnImport;
        cbIgnoreLayersOnImport.Checked = Globals.IgnoreLayersOnImport;
        OverrideUnitsDesigner.Checked = Ordering.OutputSpecificLayers;

        // Check the ATP addin for settings
        if (SettingsData.Globals.IsATPLoaded == true)
        {
            // When the add-in is loaded, its module form is looked up. A public instance method of
            // that form, found by name through reflection, then receives the DXF import tab page.
            // Nothing happens if either the form or the method is missing.
            object ATPForm = SettingsData.Globals.ModuleForm(StringResources.GetString(1984236454));
            if (ATPForm != null)
            {
                Type type = ATPForm.GetType();
                MethodInfo method = type.GetMethod(StringResources.GetString(1984298129), BindingFlags.Public | BindingFlags.Instance |
                    BindingFlags.InvokeMethod);

                if (method != null)
                {
                    method.Invoke(ATPForm, new object[1] { tabDXFImport });
                }
            }
        }

        //DXF Import
        udImportScaling.DataSource = _units;
        // Bound to the same _units list as udUIUnits2, but with a different value member. It gives
        // the string that SaveControls stores in Globals.DXFFileUnits.
        udImportScaling.ValueMember = StringResources.GetString(1984298357);
        udImportScaling.DisplayMember = StringResources.GetString(1984298341);
        udImportScaling.SelectedValue = Globals.DXFFileUnits;

        toolTip1.SetToolTip(cbAutomaticallyAdjustLeadins, StringResources.GetString(1984298324));

        //Colours
        btnExternalShape.BackColor = Globals.ColorExternalShape;
        // Assigning BackColor raises BackColorChanged when the colour differs. btnColor_Click
        // handles that event, relabelling each button with its nearest named colour and choosing
        // readable text.
        btnInternalShape.BackColor = Globals.ColorInternalShape;
        btnSelectedExternalShape.BackColor = Globals.ColorSelectedExternalShape;
        btnSelectedInternalShape.BackColor = Globals.ColorSelectedInternalShape;
        btnWindowBackground.BackColor = Globals.ColorWindowBackground;
        btnMaterialBounds.BackColor = Globals.ColorMaterialBounds;
        btnBridges.BackColor = Globals.ColorBridges;
        btnToolPath.BackColor = Globals.ColorToolPath;
        btnOpenContour.BackColor = Globals.ColorOpenCountour;
        btnComplexShape.BackColor = Globals.ColorComplexShape;
        btnGrid.BackColor = Globals.ColorGrid;
        btnEditingNode.BackColor = Globals.ColorEditingNode;
        btnEditingNodeSelected.BackColor = Globals.ColorEditingNodeSelected;
        btnSnapPoints.BackColor = Globals.ColorSnapPoints;

        // Setting cbEnableSnaps raises its CheckedChanged when the value differs, which enables or
        // disables the group of snap checkboxes to match.
        cbEnableSnaps.Checked = Globals.SnapsEnabled;
        cbArcCenter.Checked = Globals.SnapToArcCentre;
        cbEdge.Checked = Globals.SnapToEdge;
        cbEndPoint.Checked = Globals.SnapToEndPoint;
        cbGrid.Checked = Globals.SnapToGrid;
        cbIntersection.Checked = Globals.SnapToIntersection;
        cbMidpoint.Checked = Globals.SnapToMidpoint;
        cbPerpendicular.Checked = Globals.SnapToPerpendicular;
        cbTangent .Checked = Globals.SnapToTangent;

        txtSpacingX.Text = SettingsData.Units.GetString(Globals.GridSizeX);
        txtSpacingY.Text = SettingsData.Units.GetString(Globals.GridSizeY);
        cbShowGrid.Checked = Globals.ShowGrid;
        // The angle goes into the editable combo's text, so a value that is not in the preset list
        // still shows.
        comboPolarAngleIncrement.Text = Globals.PolarAngleIncrement.ToString();

        checkUseSmoothCamera.Checked = Globals.UseSmoothCamera;

        chkInverseZooming.Checked = Globals.InverseZooming;

        // UI
        udUIUnits2.SelectedIndexChanged -= new EventHandler(udUIUnits2_SelectedIndexChanged);
        // The index-changed handler is detached around the binding, so loading a saved value
        // cannot raise the decimals to 4 before udUIDecimals is set. A fresh BindingContext gives
        // this combo its own currency manager. Without it, both combos bound to _units would share
        // one position, and picking a unit in one would move the other.
        udUIUnits2.BindingContext = new BindingContext();
        udUIUnits2.DataSource = _units;
        udUIUnits2.ValueMember = StringResources.GetString(1984298281);
        udUIUnits2.DisplayMember = StringResources.GetString(1984298341);
        udUIUnits2.SelectedValue = Globals.UIUnits;
        udUIUnits2.SelectedIndexChanged += new EventHandler(udUIUnits2_SelectedIndexChanged);

        // Set after the handler is reattached, so the saved decimal count is shown even for
        // millimeters with fewer than 4 decimals.
        udUIDecimals.Value = (decimal)Globals.UIUnitsDecimals;

        // icon counts only the items actually added, so each entry's image index points at the
        // bitmap added with it.
        int icon = 0;
        // Entry 0 is a separator placeholder with no image. btnUp_Click lets it be added any
        // number of times.
        lbMenu.Items.Add(StringResources.GetString(1984248195));
        IList<QRibbonItem> items = _customizeableItems;
        QRibbonItem item;
        for (int i = 0; i < items.Count; i++)
        {
            item = items[i];
            // Skips items whose panel is missing or hidden, hidden items, and items without an
            // icon.
            if (item.RibbonPanel != null && item.RibbonPanel.Visible && item.Visible && item.Icon != null)
            {
                imageList.Images.Add(new Icon(item.Icon, new Size(16, 16)).ToBitmap());
                imageList48.Images.Add(new Icon(item.Icon, new Size(16, 16)).ToBitmap());

                string title = String.Empty;
                title = item.RibbonPanel.Title + StringResources.GetString(1984248433);
                // Entry text is the panel title, a separator string and the item title, passed
                // through a regular-expression replace. SaveControls later splits this text on
                // '|'.
                ListViewItem li = new ListViewItem(System.Text.RegularExpressions.Regex.Replace(title + item.Title, StringResources.GetString(1984248423), StringResources.GetString(1984248401)), icon);
                li.Tag = item;
                lbMenu.Items.Add(li);
                icon++;
            }
        }

        // Only a visible custom toolbar is read back. If it is hidden or missing, lbToolbar starts
        // empty.
        ToolStrip toolStrip = Globals.GetCustomToolbar();
        if (toolStrip != null && toolStrip.Visible)
        {
            foreach (ToolStripItem item1 in toolStrip.Items)
            {
                // Separators map to the same placeholder text as lbMenu entry 0.
                if (item1.GetType() == typeof(ToolStripSeparator))
                {
                    lbToolbar.Items.Add(StringResources.GetString(1984248195));
                }
                else
                {
                    QRibbonItem qri = (QRibbonItem)item1.Tag;
                    if (qri != null)
                    {
                        string title = String.Empty;
                        title = qri.RibbonPanel.Title + StringResources.GetString(1984248433);
                        title = System.Text.RegularExpressions.Regex.Replace(title + qri.Title, StringResources.GetString(1984248423), StringResources.GetString(1984248401));

                        // A whole-text match, not a prefix search, against lbMenu. Toolbar buttons
                        // whose command is not listed there are left out of the editor.
                        ListViewItem li1 = lbMenu.FindItemWithText(title, false, 0, false);
                        if (li1 != null)
                        {
                            // Check to see that item doesn't already exist (will happen with Split buttons which are counted twice otherwise)
                            bool newItem = false;
                            // An empty list always accepts the entry; otherwise the title is added
                            // only if it is not already present.
                            if (lbToolbar.Items.Count > 0)
                            {
                                if (lbToolbar.FindItemWithText(title, false, 0, false) == null)
                                {
                                    newItem = true;
                                }
                            }
                            else
                            {
                                newItem = true;
                            }

                            if (newItem == true)
                            {
                                // The copy takes lbMenu's text, image index and Tag, and that same
                                // image index resolves in imageList48.
                                lbToolbar.Items.Add(new ListViewItem(li1.Text, li1.ImageIndex));
                                lbToolbar.Items[lbToolbar.Items.Count - 1].Tag = li1.Tag; ;
                            }
                        }
                    }
                }
            }
        }

        // Switching to Details after filling shows the single 180-pixel column, one entry per row.
        lbMenu.View = View.Details;
        lbToolbar.View = View.Details;
    }

    /// <summary>
    /// Appends the name of each installed font family to the given combo box, in the order the
    /// collection returns them.
    /// </summary>
    private void AddFontsToComboBox(ComboBox cbFont)
    {
        System.Drawing.Text.InstalledFontCollection installedFontCollection = new System.Drawing.Text.InstalledFontCollection();
        System.Drawing.FontFamily[] fontFamilies = installedFontCollection.Families;
        foreach (System.Drawing.FontFamily font in fontFamilies)
        {
            cbFont.Items.Add(font.Name);
        }
    }

    /// <summary>
    /// Any close other than through Cancel saves, including the one btnOK_Click starts.
    /// </summary>
    private void OptionsForm_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Cancel sets both CancelRequested and DialogResult.Cancel, so either check blocks saving.
        // Closing with OK, or with any other result, saves.
        if (CancelRequested == false && DialogResult != DialogResult.Cancel)
        {
            SaveControls();
        }
    }

    /// <summary>
    /// Copies every control back into Globals, Ordering and the cut-order designer, then rebuilds
    /// the custom toolbar. Called from OptionsForm_FormClosed and from btnResetUnits_Click.
    /// </summary>
    private void SaveControls()
    {
        Globals.PauseSavingGlobals = true; // Have to cache it first because some settings have to apply immediately

        // Double.Parse throws on bad text. Both of these boxes carry the non-negative validator,
        // which must accept their text before OK closes the form.
        Globals.CostToolChangeTime = Double.Parse(txtToolChangeCost.Text);
        Globals.CostCutTimeCorrectionFactor = Double.Parse(txtCutTimeCorrectonFactor.Text);
        Globals.ContactBusinessName = txtCompanyName.Text;
        Globals.ContactEmployeeName = txtEmployee.Text;
        Globals.ContactEmailAddress = txtEmailAddress.Text;
        Globals.ContactFaxNumber = txtFaxNumber.Text;
        Globals.ContactPhoneNumber = txtPhoneNumber.Text;
        Globals.ContactPostalAddress = txtPostalAddress.Text;
        Globals.ContactWebsiteURL = txtWebsiteAddress.Text;
        // FromUnitString turns the typed text back into a stored value, the reverse of the
        // Units.GetString calls used when populating.
        Globals.ArcCleanupTolerance = SettingsData.Units.FromUnitString(txtArcCleanupTolerance.Text);
        Globals.DefaultTravellingHeight = SettingsData.Units.FromUnitString(txtTravelHeight.Text);
        Globals.DefaultPlungeStartHeight = SettingsData.Units.FromUnitString(txtDefaultPlungeStartHeight.Text);
        Globals.DefaultTravellingSpeed = SettingsData.Units.FromUnitString(txtTravelRate.Text);
        Globals.DefaultDuplicateGap = SettingsData.Units.FromUnitString(txtDuplicateCNCGap.Text);
        Globals.NudgeDistance = SettingsData.Units.FromUnitString(txtNudgeDistance.Text);
        // Invalid rotation text is ignored, and the previous value is kept.
        double nudgeRotation;
        if (Double.TryParse(txtNudgeRotation.Text, out nudgeRotation))
        {
            Globals.NudgeRotation = nudgeRotation;
        }
        Globals.DefaultZRapidSpeed = SettingsData.Units.FromUnitString(txtDefaultZRapidSpeed.Text);
        Globals.DetailedToolChangeDialogs = cbPromptOnManualToolChange.Checked;
        Globals.CleanUpTolerance = SettingsData.Units.FromUnitString(txtGeometryConnectionTolerance.Text);
        Globals.ToolpathingTolerance = SettingsData.Units.FromUnitString(txtToolpathingTolerance.Text);
        Globals.MinimumSegmentLength = SettingsData.Units.FromUnitString(txtMinimumSegmentLength.Text);
        Globals.DefaultRedrawHeight = SettingsData.Units.FromUnitString(txtRedrawHeight.Text);
        Globals.AutoMoveLeadins = cbAutomaticallyAdjustLeadins.Checked;
        Globals.DrillCircularShapesOnly = cbDrillCircularShapesOnly.Checked;

        Globals.HierarchyOnImport = cbHierarchyOnImport.Checked;
        Globals.CleanUpOnImport = cbCleanupOnImport.Checked;
        Globals.Force2DImport = cbForce2DImport.Checked;
        Globals.RepositionOnImport = cbRepositionOnImport.Checked;
        Globals.IgnoreLayersOnImport = cbIgnoreLayersOnImport.Checked;

        // Holds the string value member of the selected UnitItem.
        Globals.DXFFileUnits = (string)udImportScaling.SelectedValue;

        designer1.SaveSettings();

        Ordering.OutputSpecificLayers = OverrideUnitsDesigner.Checked;

        // Work happens only when the checkbox differs from the current value: one of two commands
        // is sent to the MDI parent, according to the new state. This method never assigns
        // Globals.UseSmoothCamera itself.
        if (Globals.UseSmoothCamera != checkUseSmoothCamera.Checked)
        {
            if (checkUseSmoothCamera.Checked == true)
            {
                Globals.Execute.Invoke(Globals.MdiParent, new object[] { StringResources.GetString(1984298265) });
            }
            else Globals.Execute.Invoke(Globals.MdiParent, new object[] { StringResources.GetString(1984298494) });
        }

        Globals.InverseZooming = chkInverseZooming.Checked;

        Globals.ColorExternalShape = btnExternalShape.BackColor;
        Globals.ColorInternalShape = btnInternalShape.BackColor;
        Globals.ColorSelectedExternalShape = btnSelectedExternalShape.BackColor;
        Globals.ColorSelectedInternalShape = btnSelectedInternalShape.BackColor;
        Globals.ColorWindowBackground = btnWindowBackground.BackColor;
        Globals.ColorMaterialBounds = btnMaterialBounds.BackColor;
        Globals.ColorBridges = btnBridges.BackColor;
        Globals.ColorToolPath = btnToolPath.BackColor;
        Globals.ColorOpenCountour = btnOpenContour.BackColor;
        Globals.ColorComplexShape = btnComplexShape.BackColor;
        Globals.ColorGrid = btnGrid.BackColor;
        Globals.ColorEditingNode = btnEditingNode.BackColor;
        Globals.ColorEditingNodeSelected = btnEditingNodeSelected.BackColor;
        Globals.ColorSnapPoints = btnSnapPoints.BackColor;

        Globals.SnapsEnabled = cbEnableSnaps.Checked;
        Globals.SnapToArcCentre = cbArcCenter.Checked;
        Globals.SnapToEdge = cbEdge.Checked;
        Globals.SnapToEndPoint = cbEndPoint.Checked;
        Globals.SnapToGrid = cbGrid.Checked;
        Globals.SnapToIntersection = cbIntersection.Checked;
        Globals.SnapToMidpoint = cbMidpoint.Checked;
        Globals.SnapToPerpendicular = cbPerpendicular.Checked;
        Globals.SnapToTangent = cbTangent.Checked;

        Globals.ShowGrid = cbShowGrid.Checked;
        // Grid sizes are stored as float, so the converted double is narrowed.
        Globals.GridSizeX = (float)SettingsData.Units.FromUnitString(txtSpacingX.Text);
        Globals.GridSizeY = (float)SettingsData.Units.FromUnitString(txtSpacingY.Text);

        double res;
        // Free text in the polar combo is used only if it parses as a number; otherwise the old
        // increment stays.
        if (Double.TryParse(comboPolarAngleIncrement.Text, out res))
        {
            Globals.PolarAngleIncrement = res;
        }

        //Ribbon
        ToolStripPanel tsp = Globals.GetMainToolStripPanel();
        // Nothing on the toolbar changes unless both the main tool strip panel and the custom
        // toolbar exist.
        if (tsp != null)
        {
            ToolStrip ts = Globals.GetCustomToolbar();
            if (ts != null)
            {
                // The toolbar is cleared and refilled from lbToolbar on each save, so its buttons
                // mirror the editor list.
                ts.Items.Clear();

                if (lbToolbar.Items.Count > 0)
                {
                    // Layout is suspended while buttons are added and is resumed once after the
                    // loop.
                    ts.SuspendLayout();

                    foreach (ListViewItem li in lbToolbar.Items)
                    {
                        // Command entries split into exactly two parts on '|', and the trimmed
                        // second part becomes the tooltip. Any other entry becomes a separator
                        // only if its text equals the placeholder; otherwise it is dropped.
                        string[] res1 = li.Text.Split(new char[] { '|' });
                        if (res1.Length == 2)
                        {
                            // The image comes from imageList48, using the index copied from
                            // lbMenu.
                            ToolStripItem i = ts.Items.Add(imageList48.Images[li.ImageIndex]);
                            i.ToolTipText = res1[1].Trim();
                            i.Tag = li.Tag;
                            // Clicking the button activates the ribbon item kept in Tag as a
                            // mouse-down, so the toolbar runs the same command as the ribbon.
                            i.Click += (a, eventArgs) =>
                                           {
                                               ToolStripItem tsi = (ToolStripItem)a;
                                               if (tsi != null)
                                               {
                                                   QRibbonItem ribbonItem = (QRibbonItem)tsi.Tag;
                                                   if (ribbonItem != null)
                                                   {
                                                       ribbonItem.Activate(QCompositeActivationType.MouseDown);
                                                   }
                                               }
                                           };
                        }
                        else
                        {
                            if (res1.Length > 0 && res1[0] == StringResources.GetString(1984248195))
                            {
                                ts.Items.Add(new ToolStripSeparator());
                            }
                        }
                    }

                    // This solves problems with toolstrips being slightly off
                    if (MessageBoxEx.useTouch == false && Globals.DPI > 96)
                    {
                        // Outside touch mode and above 96 DPI, auto-sizing stays on while the new
                        // buttons lay out, so the strip widens to fit them before its size is
                        // pinned further down.
                        ts.AutoSize = true;
                    }

                    // Resuming and forcing layout measures the new buttons before the visibility
                    // check below.
                    ts.ResumeLayout();
                    ts.PerformLayout();
                    if (ts.Visible == false)
                    {
                        // bug in .NET 2.0 where will not layout when not asked to ie any change will trigger redraw of all other controls
                        // as it stands if we add set the toolbar to visible it will layout differnetly to if we drag it on ourselves
                        // to get it visible in the correct location we forcilby move it

                        List<ToolStrip> stripCache = new List<ToolStrip>();
                        // Every strip is taken out of the panel. The strip whose name matches the
                        // resource string joins first, and the others, including this toolbar once
                        // it is made visible, join after it on row 0.
                        foreach (ToolStrip st in tsp.Controls)
                        {
                            stripCache.Add(st);
                        }

                        tsp.Controls.Clear();

                        ToolStrip styleStrip = null;
                        for (int x = 0; x < stripCache.Count; x++)
                        {
                            if (stripCache[x].Name == StringResources.GetString(1984248215))
                            {
                                styleStrip = stripCache[x];
                            }
                        }

                        if (styleStrip != null)
                        {
                            ts.Visible = true;
                            tsp.Join(styleStrip, 0);

                            for (int x = 0; x < stripCache.Count; x++)
                            {
                                if (stripCache[x].Name != StringResources.GetString(1984248215))
                                {
                                    tsp.Join(stripCache[x], 0);
                                }
                            }
                        }
                    }


                    // this solves problems with toolstrips being slightly off
                    if (MessageBoxEx.useTouch == false && Globals.DPI > 96)
                    {
                        // Pins the width that auto-sizing produced as the minimum size, then turns
                        // auto-sizing off and fixes the height at 28 pixels.
                        ts.MinimumSize = ts.Size;
                        ts.AutoSize = false;
                        ts.Height = 28;
                    }
                }
                else
                {
                    // An empty editor list hides the toolbar rather than showing an empty strip.
                    ts.Visible = false;
                }
            }
        }

        // Units and decimals are assigned after every FromUnitString call above, so those texts
        // are parsed while the previous unit setting is still in force.
        Globals.UIUnitsDecimals = (int) udUIDecimals.Value;
        // Cast to UnitType because udUIUnits2's value member yields the enum, unlike the string
        // used for DXF units.
        Globals.UIUnits = (UnitType)udUIUnits2.SelectedValue;


        Globals.PauseSavingGlobals = false;
    }

    /// <summary>
    /// Validating handler for the box that must be strictly positive. The text is read through a
    /// property found by reflection, and any exception from reading or validating is swallowed,
    /// which leaves the input accepted.
    /// </summary>
    private void ValidateTextBox_Validating(object sender, CancelEventArgs e)
    {
        if (sender != null)
        {
            PropertyInfo txtText = sender.GetType().GetProperty(StringResources.GetString(1984298450));
            if (txtText != null)
            {
                try
                {
                    ValidateTextBox1(sender, e, (string)txtText.GetValue(sender, null));
                }
                catch
                {
                }
            }
        }

    }

    private void ValidateTextBox1(object sender, CancelEventArgs e, string value)
    {
        Control c;
        double d;
        // Rejects text that does not parse or that is zero or negative: "0" and "-1" fail, "0.001"
        // passes. A failing control is reselected and flagged with an error.
        if (!Double.TryParse(value, out d) || d <= 0)
        {
            e.Cancel = true;
            Control c1 = sender as Control; c = c1;
            if (c != null)
            {
                c.Select();
                errorProvider.SetError(c, StringResources.GetString(1984298439));
            }
        }
    }

    /// <summary>
    /// Same reflection and exception handling as ValidateTextBox_Validating, but zero is allowed.
    /// </summary>
    private void ValidateZeroTextBox_Validating(object sender, CancelEventArgs e)
    {
        if (sender != null)
        {
            PropertyInfo txtText = sender.GetType().GetProperty(StringResources.GetString(1984298450));
            if (txtText != null)
            {
                try
                {
                    ValidateZeroTextBox1(sender, e, (string)txtText.GetValue(sender, null));
                }
                catch
                {
                }
            }
        }
    }

    private void ValidateZeroTextBox1(object sender, CancelEventArgs e, string value)
    {
        Control c;
        double d;
        // Only unparsable or negative text fails, so "0" is accepted. Unlike the positive check,
        // this one does not reselect the control.
        if (!Double.TryParse(value, out d) || d < 0)
        {
            e.Cancel = true;

            Control c1 = sender as Control; c = c1;
            if (c != null)
            {
                errorProvider.SetError(c, StringResources.GetString(1984298439));
            }
        }
    }


    /// <summary>
    /// Runs once validation passes and clears any error icon left by the validators.
    /// </summary>
    private void textbox_Validated(object sender, EventArgs e)
    {
        Control c;
        Control c1 = sender as Control; c = c1;
        if (c != null)
        {
            errorProvider.SetError(c, String.Empty);
        }
    }


    /// <summary>
    /// Handles BackColorChanged for every colour button. It sets the button's text to the nearest
    /// named colour and picks black or white text from the background's brightness.
    /// </summary>
    private void btnColor_Click(object sender, EventArgs e)
    {
        Button btn = (Button)sender;
        var hWnd = btn.Handle;

        using (var g = Graphics.FromHwnd(hWnd))
        {
            Color newColor = NearestSystemColor(btn.BackColor);

            btn.Text = newColor.Name;

            // ballance is 255 minus the luma weighted 0.299, 0.587 and 0.114. Integer division by
            // 128 gives 0 or 1, so c is 0 or 255. White gives 0, so black text; black gives 255,
            // and 255/128 is 1, so white text; grey 128 gives 127, so black text.
            int ballance = 255 - (int)(btn.BackColor.R * 0.299 + btn.BackColor.G * 0.587 + btn.BackColor.B * 0.114);
            int c = (ballance / 128 * 255);

            btn.ForeColor = Color.FromArgb(c, c, c);
        }
    }

    /// <summary>
    /// Shared Click handler for the colour buttons. It opens the colour dialog at the current
    /// colour and, on OK, assigns BackColor, which raises btnColor_Click.
    /// </summary>
    private void button24_Click(object sender, EventArgs e)
    {
        Button btn = (Button)sender;

        colorDialog.FullOpen = true;
        colorDialog.Color = btn.BackColor;
        if (colorDialog.ShowDialog() == DialogResult.OK)
        {
            btn.BackColor = colorDialog.Color;
        }
    }

    /// <summary>
    /// Returns the nearest color to the given color that's part of the system's defined colors.
    /// </summary>
    /// <param name="color"></param>
    /// <returns></returns>
    private Color NearestSystemColor(Color color)
    {
        double r = Convert.ToDouble(color.R);
        double g = Convert.ToDouble(color.G);
        double b = Convert.ToDouble(color.B);

        Color nearestColor = Color.Empty;

        // Use some very high number to make sure all colors are less than
        // this distance away.
        double distance = 500;

        // We don't consider the system's transparent color or currently
        // matching colors to choose from.
        List<Color> colorList = new List<Color>();

        // Build up a list of all system colors.
        PropertyInfo[] propInfoList = typeof(Color).GetProperties(BindingFlags.Static | BindingFlags.Public);
        // Collects the value of every public static Color property on Color, which includes the
        // named colours and Transparent.
        foreach (PropertyInfo f in propInfoList)
        {
            if (f.PropertyType.Equals(typeof(Color)))
            {
                Color c = (Color)f.GetValue(typeof(Color), null);
                colorList.Add(c);
            }
        }

        // Analyze the list.
        foreach (Color systemColor in colorList)
        {
            // If we already found a match from the list (due to making it
            // not Empty), we must be analyzing system transparency, so just break.
            if (nearestColor == systemColor)
            {
                break;
            }

            // Otherwise, we must analyze normally.
            else if (systemColor != Color.Transparent)
            {
                double sr = Convert.ToDouble(systemColor.R);
                double sg = Convert.ToDouble(systemColor.G);
                double sb = Convert.ToDouble(systemColor.B);

                // Euclidean distance in RGB, ignoring alpha. The largest possible distance is
                // about 441.7 (the square root of 3 × 255²), below the starting 500, so the first
                // candidate examined always becomes a match.
                double r2 = Math.Pow(sr - r, 2.0);
                double g2 = Math.Pow(sg - g, 2.0);
                double b2 = Math.Pow(sb - b, 2.0);

                double temp = Math.Sqrt(b2 + g2 + r2);

                if (temp == 0.0)
                {
                    // Exact match!
                    nearestColor = systemColor;
                    break;
                }
                else if (temp < distance)
                {
                    // Closer match.
                    distance = temp;
                    // The strict less-than keeps the earliest colour in property order when two
                    // are equally close.
                    nearestColor = systemColor;
                }
            }
        }

        return nearestColor;
    }

    /// <summary>
    /// Also wired to cbShowGrid. It reads cbEnableSnaps rather than sender, so the snap group
    /// always follows the enable-snaps box.
    /// </summary>
    private void cbEnableSnaps_CheckedChanged(object sender, EventArgs e)
    {
        groupBox14.Enabled = cbEnableSnaps.Checked;
    }

    /// <summary>
    /// Clears every checkbox inside the snap group; cbEnableSnaps sits outside the group and is
    /// untouched.
    /// </summary>
    private void button33_Click(object sender, EventArgs e)
    {
        foreach (Control c in groupBox14.Controls)
        {
            if (c is CheckBox)
            {
                ((CheckBox)c).Checked = false;
            }
        }
    }

    /// <summary>
    /// Checks every checkbox inside the snap group, leaving cbEnableSnaps as it is.
    /// </summary>
    private void button32_Click(object sender, EventArgs e)
    {
        foreach (Control c in groupBox14.Controls)
        {
            if (c is CheckBox)
            {
                ((CheckBox)c).Checked = true;
            }
        }
    }

    /// <summary>
    /// Empty handler attached to the Click events of two labels.
    /// </summary>
    private void btnButtons2_CheckedChanged(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Switching to millimeters raises the decimal count to at least 4: 2 becomes 4, while 6 stays
    /// 6. Other units leave the count alone.
    /// </summary>
    private void udUIUnits2_SelectedIndexChanged(object sender, EventArgs e)
    {
        if ((UnitType)udUIUnits2.SelectedValue == UnitType.Millimeters && udUIDecimals.Value < 4)
        {
            udUIDecimals.Value = 4;
        }
    }

    /// <summary>
    /// After confirmation, saves the current values and then rebuilds the form in place, so
    /// PopulateControls redisplays every field under the newly saved units. The form is hidden
    /// while its controls are cleared and recreated.
    /// </summary>
    private void btnResetUnits_Click(object sender, EventArgs e)
    {
        string res = StringResources.GetString(1984298404);
        if (MessageBoxEx.Show(res + udUIUnits2.Text + StringResources.GetString(1984233642), StringResources.GetString(1984298612), MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
            Visible = false;
            SaveControls();
            Controls.Clear();
            // InitializeComponent attaches FormClosed again, so the existing subscription is
            // removed first; otherwise closing would run SaveControls twice.
            this.FormClosed -= new FormClosedEventHandler(OptionsForm_FormClosed);
            InitializeComponent();
            OptionsForm_Load(sender, e);
            // Two commands are sent to the main window once the form is rebuilt.
            Globals.ExecuteMdiParent(StringResources.GetString(1984298607));
            Globals.ExecuteMdiParent(StringResources.GetString(1984298572));
            Visible = true;
        }
    }

    /// <summary>
    /// Add-to-toolbar handler. A command already on the toolbar triggers a warning, but the
    /// separator placeholder can be added any number of times. The new entry copies text, image
    /// index and Tag from lbMenu and becomes selected.
    /// </summary>
    private void btnUp_Click(object sender, EventArgs e)
    {
        if (lbMenu.SelectedItems.Count > 0)
        {
            int currentIndex = lbMenu.SelectedIndices[0];
            if (currentIndex >= 0)
            {
                if (lbMenu.Items[lbMenu.SelectedIndices[0]].Text != StringResources.GetString(1984248195) && lbToolbar.Items.Count > 0 && lbToolbar.FindItemWithText(lbMenu.SelectedItems[0].Text, false, 0, false) != null)
                {
                    MessageBoxEx.Show(StringResources.GetString(1984298540), StringResources.GetString(1984298727), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    lbToolbar.Items.Add(new ListViewItem(lbMenu.SelectedItems[0].Text, lbMenu.SelectedItems[0].ImageIndex));
                    // The selection handler is detached while selecting from code, and the
                    // enablers are called once explicitly afterwards.
                    lbToolbar.SelectedIndexChanged -= new EventHandler(lbToolbar_SelectedIndexChanged);
                    lbToolbar.Items[lbToolbar.Items.Count - 1].Selected = true;
                    lbToolbar.Items[lbToolbar.Items.Count - 1].Tag = lbMenu.SelectedItems[0].Tag;
                    lbToolbar.EnsureVisible(lbToolbar.Items.Count - 1);
                    lbToolbar.SelectedIndexChanged += new EventHandler(lbToolbar_SelectedIndexChanged);

                    // Attempt to advance the selection in the ribbon so that it is easier to build toolbars
                    int newIndex = lbMenu.SelectedIndices[0];
                    // Selection in lbMenu moves to the next entry and wraps after the last. With
                    // 10 entries, index 9 goes to 0.
                    if (newIndex < (lbMenu.Items.Count - 1))
                    {
                        newIndex++;
                    }
                    else
                    {
                        newIndex = 0;
                    }

                    lbMenu.Items[newIndex].Selected = true;
                    lbMenu.EnsureVisible(newIndex);
                    UpdateRemoveAndMoveUpDownButtons();
                    UpDownButtonEnabler();
                }
            }
        }
    }

    /// <summary>
    /// Remove handler. After removing, the previous entry is selected: removing index 3 selects 2,
    /// and removing index 0 leaves nothing selected.
    /// </summary>
    private void button30_Click(object sender, EventArgs e)
    {
        if (lbToolbar.SelectedItems.Count > 0)
        {
            int currentIndex = lbToolbar.SelectedIndices[0];
            lbToolbar.Items.Remove(lbToolbar.SelectedItems[0]);

            if (currentIndex > 0)
            {
                currentIndex--;
                lbToolbar.SelectedIndexChanged -= new EventHandler(lbToolbar_SelectedIndexChanged);
                lbToolbar.Items[currentIndex].Selected = true;
                lbToolbar.EnsureVisible(currentIndex);
                lbToolbar.SelectedIndexChanged += new EventHandler(lbToolbar_SelectedIndexChanged);
            }

            UpdateRemoveAndMoveUpDownButtons();
            UpDownButtonEnabler();
        }
    }

    /// <summary>
    /// Swaps the selected entry with its left neighbour. A ListViewItem cannot sit in a list twice,
    /// so copies with the same text, image index and Tag are inserted and the originals removed.
    /// For [A,B,C] with C selected: inserting C' at 1 gives [A,C',B,C], removing 2 gives [A,C',C],
    /// inserting B' at 2 gives [A,C',B',C], and removing 3 gives [A,C',B'].
    /// </summary>
    private void btnMoveLeft_Click(object sender, EventArgs e)
    {
        if (lbToolbar.SelectedItems.Count > 0)
        {
            int currentIndex = lbToolbar.SelectedIndices[0];
            if (currentIndex > 0)
            {
                ListViewItem li0 = new ListViewItem(lbToolbar.Items[currentIndex].Text, lbToolbar.Items[currentIndex].ImageIndex);
                ListViewItem li1 = new ListViewItem(lbToolbar.Items[currentIndex - 1].Text, lbToolbar.Items[currentIndex - 1].ImageIndex);
                li0.Tag = lbToolbar.Items[currentIndex].Tag;
                li1.Tag = lbToolbar.Items[currentIndex - 1].Tag;

                lbToolbar.Items.Insert(currentIndex - 1, li0);
                lbToolbar.Items.RemoveAt(currentIndex);

                lbToolbar.Items.Insert(currentIndex, li1);
                lbToolbar.Items.RemoveAt(currentIndex + 1);

                lbToolbar.SelectedIndexChanged -= new EventHandler(lbToolbar_SelectedIndexChanged);
                lbToolbar.Items[currentIndex - 1].Selected = true;
                lbToolbar.EnsureVisible(currentIndex - 1);
                lbToolbar.SelectedIndexChanged += new EventHandler(lbToolbar_SelectedIndexChanged);

                UpDownButtonEnabler();
            }
        }
    }

    /// <summary>
    /// Removal is enabled whenever the toolbar list has any entry.
    /// </summary>
    private void UpdateRemoveAndMoveUpDownButtons()
    {
        btnRemoveFromToolbar.Enabled = lbToolbar.Items.Count > 0 ? true : false;
    }

    /// <summary>
    /// Move-left is enabled unless the selection is first, and move-right unless it is last; both
    /// are off with fewer than two entries or no selection. With three entries, index 0 gives left
    /// off and right on, index 1 both on, and index 2 left on and right off.
    /// </summary>
    private void UpDownButtonEnabler()
    {
        if (lbToolbar.Items.Count > 1 && lbToolbar.SelectedItems.Count > 0)
        {
            int tempVal = lbToolbar.SelectedIndices[0];
            if (tempVal > 0)
            {
                btnMoveLeft.Enabled = true;
                if (tempVal < lbToolbar.Items.Count - 1)
                {
                    btnMoveRight.Enabled = true;
                }
                else
                {
                    btnMoveRight.Enabled = false;
                }
            }
            else
            {
                btnMoveLeft.Enabled = false;
                btnMoveRight.Enabled = true;
            }
        }
        else
        {
            btnMoveLeft.Enabled = false;
            btnMoveRight.Enabled = false;
        }
    }

    private void lbToolbar_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpDownButtonEnabler();
    }

    /// <summary>
    /// Mirror of btnMoveLeft_Click. For [A,B,C] with A selected: inserting A' at 1 gives
    /// [A,A',B,C], removing 2 gives [A,A',C], inserting B' at 0 gives [B',A,A',C], and removing 1
    /// gives [B',A',C]. A' is then selected at index 1.
    /// </summary>
    private void btnMoveRight_Click(object sender, EventArgs e)
    {
        if (lbToolbar.SelectedItems.Count > 0)
        {
            int currentIndex = lbToolbar.SelectedIndices[0];
            if (currentIndex < lbToolbar.Items.Count - 1)
            {
                ListViewItem li0 = new ListViewItem(lbToolbar.Items[currentIndex].Text, lbToolbar.Items[currentIndex].ImageIndex);
                ListViewItem li1 = new ListViewItem(lbToolbar.Items[currentIndex + 1].Text, lbToolbar.Items[currentIndex + 1].ImageIndex);
                li0.Tag = lbToolbar.Items[currentIndex].Tag;
                li1.Tag = lbToolbar.Items[currentIndex + 1].Tag;

                lbToolbar.Items.Insert(currentIndex + 1, li0);
                lbToolbar.Items.RemoveAt(currentIndex + 2);

                lbToolbar.Items.Insert(currentIndex, li1);
                lbToolbar.Items.RemoveAt(currentIndex + 1);

                lbToolbar.SelectedIndexChanged -= new EventHandler(lbToolbar_SelectedIndexChanged);
                lbToolbar.Items[currentIndex + 1].Selected = true;
                lbToolbar.EnsureVisible(currentIndex + 1);
                lbToolbar.SelectedIndexChanged += new EventHandler(lbToolbar_SelectedIndexChanged);

                UpDownButtonEnabler();
            }
        }
    }

    /// <summary>
    /// Closes only when every validating child accepts its text; DialogResult OK closes the form,
    /// and FormClosed then runs SaveControls.
    /// </summary>
    private void btnOK_Click(object sender, EventArgs e)
    {
        // ValidateChildren raises Validating on the validated children. If any handler cancels,
        // DialogResult stays unset, so the form stays open with the error icon shown.
        if (ValidateChildren())
        {
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// The Cancel button has CausesValidation off, so it works even while a field is invalid. Its
    /// DialogResult closes the form, and this flag stops the save.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        CancelRequested = true;
    }

    /// <summary>
    /// Empty handler for toolTip1's Popup event.
    /// </summary>
    private void toolTip1_Popup(object sender, PopupEventArgs e)
    {
    }

    private void hiddenTabControl1_Selected(object sender, TabControlEventArgs e)
    {
        // Index 8 is tabToolbar, the ninth page added to hiddenTabControl1. Entering it selects
        // the separator entry in lbMenu and refreshes the button states.
        if (e.TabPageIndex == 8)
        {
            lbMenu.Items[0].Selected = true;
            UpdateRemoveAndMoveUpDownButtons();
            UpDownButtonEnabler();
        }
    }

    /// <summary>
    /// Sets every display colour in Globals to Color.Transparent at once, before OK, and shows the
    /// same on the buttons, which relabels them through btnColor_Click. Cancelling afterwards does
    /// not restore the previous colours in Globals.
    /// </summary>
    private void btnResetColours_Click(object sender, EventArgs e)
    {
        Globals.ColorExternalShape = Color.Transparent;
        Globals.ColorInternalShape = Color.Transparent;
        Globals.ColorSelectedExternalShape = Color.Transparent;
        Globals.ColorSelectedInternalShape = Color.Transparent;
        Globals.ColorWindowBackground = Color.Transparent;
        Globals.ColorMaterialBounds = Color.Transparent;
        Globals.ColorBridges = Color.Transparent;
        Globals.ColorToolPath = Color.Transparent;
        Globals.ColorOpenCountour = Color.Transparent;
        Globals.ColorComplexShape = Color.Transparent;
        Globals.ColorGrid = Color.Transparent;
        Globals.ColorEditingNode = Color.Transparent;
        Globals.ColorEditingNodeSelected = Color.Transparent;
        Globals.ColorSnapPoints = Color.Transparent;

        btnExternalShape.BackColor = Globals.ColorExternalShape;
        btnInternalShape.BackColor = Globals.ColorInternalShape;
        btnSelectedExternalShape.BackColor = Globals.ColorSelectedExternalShape;
        btnSelectedInternalShape.BackColor = Globals.ColorSelectedInternalShape;
        btnWindowBackground.BackColor = Globals.ColorWindowBackground;
        btnMaterialBounds.BackColor = Globals.ColorMaterialBounds;
        btnBridges.BackColor = Globals.ColorBridges;
        btnToolPath.BackColor = Globals.ColorToolPath;
        btnOpenContour.BackColor = Globals.ColorOpenCountour;
        btnComplexShape.BackColor = Globals.ColorComplexShape;
        btnGrid.BackColor = Globals.ColorGrid;
        btnEditingNode.BackColor = Globals.ColorEditingNode;
        btnEditingNodeSelected.BackColor = Globals.ColorEditingNodeSelected;
        btnSnapPoints.BackColor = Globals.ColorSnapPoints;
    }

    /// <summary>
    /// Maps the selected page to a help keyword and opens the help file's keyword index. Handled is
    /// set in every case, so the request does not pass on to the parent.
    /// </summary>
    private void OptionsForm_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
        string keyword = null;
        TabPage selected = hiddenTabControl1.SelectedTab;
        if (selected == tabGeneral)
        {
            keyword = StringResources.GetString(1984298706);
        }
        else if (selected == tabDXFImport)
        {
            keyword = StringResources.GetString(1984298699);
        }
        else if (selected == tabToolpathing)
        {
            keyword = StringResources.GetString(1984298661);
        }
        else if (selected == tabCutOrder)
        {
            keyword = StringResources.GetString(1984298650);
        }
        else if (selected == tabContact)
        {
            keyword = StringResources.GetString(1984298868);
        }
        else if (selected == tabCosting)
        {
            keyword = StringResources.GetString(1984298861);
        }
        else if (selected == tabColours)
        {
            keyword = StringResources.GetString(1984298841);
        }
        else if (selected == tabSnaps)
        {
            keyword = StringResources.GetString(1984298827);
        }
        else if (selected == tabToolbar)
        {
            keyword = StringResources.GetString(1984298798);
        }

        if (keyword != null)
        {
            Help.ShowHelp(this, StringResources.GetString(1984260363), HelpNavigator.KeywordIndex, keyword);
        }

        hlpevent.Handled = true;
    }

    /// <summary>
    /// Disposes the components container, which owns the error provider, the tooltip and both image
    /// lists.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the form's layout. Pages are added in the order tabGeneral, tabDXFImport,
    /// tabToolpathing, tabCutOrder, tabContact, tabCosting, tabColours, tabSnaps, tabToolbar, which
    /// gives indexes 0 to 8. Validators are attached only to some numeric boxes, and Load,
    /// FormClosed and HelpRequested are wired here. AcceptButton and CancelButton map Enter and
    /// Escape to OK and Cancel, and the Cancel button skips validation.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        btnOK = new Button();
        btnCancel = new Button();
        errorProvider = new ErrorProvider(components);
        toolTip1 = new ToolTip(components);
        colorDialog = new ColorDialog();
        panelMain = new Panel();
        hiddenTabControl1 = new HiddenTabControl();
        tabGeneral = new TabPage();
        grpDuplicateNudge = new GroupBox();
        txtNudgeRotation = new TextBox();
        lblNudgeRotation = new Label();
        txtNudgeDistance = new TextBox();
        lblNudgeDistance = new Label();
        txtDuplicateCNCGap = new TextBox();
        lblDuplicateCNCGap = new Label();
        txtDefaultPlungeStartHeight = new TextBox();
        grpUnits = new GroupBox();
        btnResetUnits = new Button();
        udUIDecimals = new NumericUpDown();
        udUIUnits2 = new ComboBox();
        lblUIDecimals = new Label();
        chkInverseZooming = new CheckBox();
        checkUseSmoothCamera = new CheckBox();
        cbPromptOnManualToolChange = new CheckBox();
        txtGeometryConnectionTolerance = new TextBox();
        lblGeometryConnectionTolerance = new Label();
        txtTravelRate = new TextBox();
        txtTravelHeight = new TextBox();
        tabDXFImport = new TabPage();
        grpImportScaling = new GroupBox();
        udImportScaling = new ComboBox();
        cbRepositionOnImport = new CheckBox();
        cbIgnoreLayersOnImport = new CheckBox();
        cbForce2DImport = new CheckBox();
        txtArcCleanupTolerance = new TextBox();
        cbHierarchyOnImport = new CheckBox();
        cbCleanupOnImport = new CheckBox();
        tabToolpathing = new TabPage();
        lblRedrawHeightNote = new Label();
        lblRedrawHeight = new Label();
        txtRedrawHeight = new TextBox();
        grpDrilling = new GroupBox();
        cbDrillCircularShapesOnly = new CheckBox();
        lblMinimumSegmentLength = new Label();
        txtMinimumSegmentLength = new TextBox();
        cbAutomaticallyAdjustLeadins = new CheckBox();
        lblToolpathingTolerance = new Label();
        txtToolpathingTolerance = new TextBox();
        tabCutOrder = new TabPage();
        grpCutOrder = new GroupBox();
        OverrideUnitsDesigner = new CheckBox();
        designer1 = new OverrideCutOrder();
        tabContact = new TabPage();
        lblContactInfo = new Label();
        txtPostalAddress = new TextBox();
        txtWebsiteAddress = new TextBox();
        txtEmailAddress = new TextBox();
        txtFaxNumber = new TextBox();
        txtCompanyName = new TextBox();
        lblCompanyName = new Label();
        txtPhoneNumber = new TextBox();
        txtEmployee = new TextBox();
        tabCosting = new TabPage();
        grpCosting = new GroupBox();
        lblToolChangeUnits = new Label();
        txtDefaultTravelSpeed = new TextBox();
        txtDefaultZRapidSpeed = new TextBox();
        txtCutTimeCorrectonFactor = new TextBox();
        lblToolChangeCost = new Label();
        lblCutTimeCorrectionFactor = new Label();
        txtToolChangeCost = new TextBox();
        lblDefaultZRapidSpeed = new Label();
        tabColours = new TabPage();
        btnToolPath = new Button();
        btnBridges = new Button();
        btnResetColours = new Button();
        btnMaterialBounds = new Button();
        lblToolPath = new Label();
        lblGrid = new Label();
        lblSnapPoints = new Label();
        lblEditingNodeSelected = new Label();
        lblEditingNode = new Label();
        lblComplexShape = new Label();
        lblOpenContour = new Label();
        lblExternalShape = new Label();
        lblBridges = new Label();
        btnGrid = new Button();
        btnSnapPoints = new Button();
        btnEditingNodeSelected = new Button();
        btnEditingNode = new Button();
        btnComplexShape = new Button();
        btnOpenContour = new Button();
        btnExternalShape = new Button();
        lblMaterialBounds = new Label();
        lblInternalShape = new Label();
        btnWindowBackground = new Button();
        btnInternalShape = new Button();
        lblWindowBackground = new Label();
        lblSelectedExternalShape = new Label();
        btnSelectedInternalShape = new Button();
        btnSelectedExternalShape = new Button();
        lblSelectedInternalShape = new Label();
        tabSnaps = new TabPage();
        grpPolar = new GroupBox();
        comboPolarAngleIncrement = new ComboBox();
        lblPolarAngleIncrement = new Label();
        grpGrid = new GroupBox();
        txtSpacingY = new TextBox();
        lblSpacingY = new Label();
        txtSpacingX = new TextBox();
        cbShowGrid = new CheckBox();
        lblSpacingX = new Label();
        groupBox14 = new GroupBox();
        btnSnapNone = new Button();
        btnSnapAll = new Button();
        cbTangent = new CheckBox();
        cbPerpendicular = new CheckBox();
        cbIntersection = new CheckBox();
        cbEdge = new CheckBox();
        cbGrid = new CheckBox();
        cbArcCenter = new CheckBox();
        cbMidpoint = new CheckBox();
        cbEndPoint = new CheckBox();
        cbEnableSnaps = new CheckBox();
        tabToolbar = new TabPage();
        grpToolbar = new GroupBox();
        btnMoveRight = new Button();
        btnMoveLeft = new Button();
        btnRemoveFromToolbar = new Button();
        btnAddToToolbar = new Button();
        lblToolbar = new Label();
        lbToolbar = new ListView();
        colToolbar = new ColumnHeader();
        imageList48 = new ImageList(components);
        lblMenu = new Label();
        lbMenu = new ListView();
        colMenu = new ColumnHeader();
        imageList = new ImageList(components);
        tabControlListBox1 = new TabControlListBox();
        Label lblPlungeStartHeight = new Label();
        Label lblUnits = new Label();
        Label lblTravelRate = new Label();
        Label lblTravelHeight = new Label();
        Label lblArcCleanupTolerance = new Label();
        Label lblPostalAddress = new Label();
        Label lblWebsite = new Label();
        Label lblEmail = new Label();
        Label lblFax = new Label();
        Label lblPhone = new Label();
        Label lblEmployee = new Label();
        Label lblDefaultTravelSpeed = new Label();
        ((ISupportInitialize)errorProvider).BeginInit();
        panelMain.SuspendLayout();
        hiddenTabControl1.SuspendLayout();
        tabGeneral.SuspendLayout();
        grpDuplicateNudge.SuspendLayout();
        grpUnits.SuspendLayout();
        ((ISupportInitialize)udUIDecimals).BeginInit();
        tabDXFImport.SuspendLayout();
        grpImportScaling.SuspendLayout();
        tabToolpathing.SuspendLayout();
        grpDrilling.SuspendLayout();
        tabCutOrder.SuspendLayout();
        grpCutOrder.SuspendLayout();
        tabContact.SuspendLayout();
        tabCosting.SuspendLayout();
        grpCosting.SuspendLayout();
        tabColours.SuspendLayout();
        tabSnaps.SuspendLayout();
        grpPolar.SuspendLayout();
        grpGrid.SuspendLayout();
        groupBox14.SuspendLayout();
        tabToolbar.SuspendLayout();
        grpToolbar.SuspendLayout();
        SuspendLayout();
        //
        // lblPlungeStartHeight
        //
        lblPlungeStartHeight.AutoSize = true;
        lblPlungeStartHeight.Location = new Point(19, 161);
        lblPlungeStartHeight.Name = StringResources.GetString(1984298777);
        lblPlungeStartHeight.Size = new Size(99, 13);
        lblPlungeStartHeight.TabIndex = 5;
        lblPlungeStartHeight.Text = StringResources.GetString(1984299004);
        //
        // lblUnits
        //
        lblUnits.AutoSize = true;
        lblUnits.Location = new Point(9, 16);
        lblUnits.Name = StringResources.GetString(1984298962);
        lblUnits.Size = new Size(101, 13);
        lblUnits.TabIndex = 0;
        lblUnits.Text = StringResources.GetString(1984298959);
        lblUnits.Click += new EventHandler(btnButtons2_CheckedChanged);
        //
        // lblTravelRate
        //
        lblTravelRate.AutoSize = true;
        lblTravelRate.Location = new Point(19, 187);
        lblTravelRate.Name = StringResources.GetString(1984298916);
        lblTravelRate.Size = new Size(87, 13);
        lblTravelRate.TabIndex = 7;
        lblTravelRate.Text = StringResources.GetString(1984298905);
        lblTravelRate.Click += new EventHandler(btnButtons2_CheckedChanged);
        //
        // lblTravelHeight
        //
        lblTravelHeight.AutoSize = true;
        lblTravelHeight.Location = new Point(19, 135);
        lblTravelHeight.Name = StringResources.GetString(1984297074);
        lblTravelHeight.Size = new Size(87, 13);
        lblTravelHeight.TabIndex = 3;
        lblTravelHeight.Text = StringResources.GetString(1984297046);
        //
        // lblArcCleanupTolerance
        //
        lblArcCleanupTolerance.AutoSize = true;
        lblArcCleanupTolerance.Location = new Point(19, 73);
        lblArcCleanupTolerance.Name = StringResources.GetString(1984297038);
        lblArcCleanupTolerance.Size = new Size(116, 13);
        lblArcCleanupTolerance.TabIndex = 2;
        lblArcCleanupTolerance.Text = StringResources.GetString(1984297007);
        //
        // lblPostalAddress
        //
        lblPostalAddress.AutoSize = true;
        lblPostalAddress.Location = new Point(19, 175);
        lblPostalAddress.Name = StringResources.GetString(1984296963);
        lblPostalAddress.Size = new Size(80, 13);
        lblPostalAddress.TabIndex = 12;
        lblPostalAddress.Text = StringResources.GetString(1984297210);
        //
        // lblWebsite
        //
        lblWebsite.AutoSize = true;
        lblWebsite.Location = new Point(19, 149);
        lblWebsite.Name = StringResources.GetString(1984297172);
        lblWebsite.Size = new Size(49, 13);
        lblWebsite.TabIndex = 10;
        lblWebsite.Text = StringResources.GetString(1984297153);
        //
        // lblEmail
        //
        lblEmail.AutoSize = true;
        lblEmail.Location = new Point(19, 123);
        lblEmail.Name = StringResources.GetString(1984297138);
        lblEmail.Size = new Size(76, 13);
        lblEmail.TabIndex = 8;
        lblEmail.Text = StringResources.GetString(1984297130);
        //
        // lblFax
        //
        lblFax.AutoSize = true;
        lblFax.Location = new Point(19, 97);
        lblFax.Name = StringResources.GetString(1984297093);
        lblFax.Size = new Size(67, 13);
        lblFax.TabIndex = 6;
        lblFax.Text = StringResources.GetString(1984297328);
        //
        // lblPhone
        //
        lblPhone.AutoSize = true;
        lblPhone.Location = new Point(19, 71);
        lblPhone.Name = StringResources.GetString(1984297326);
        lblPhone.Size = new Size(81, 13);
        lblPhone.TabIndex = 4;
        lblPhone.Text = StringResources.GetString(1984297287);
        //
        // lblEmployee
        //
        lblEmployee.AutoSize = true;
        lblEmployee.Location = new Point(19, 45);
        lblEmployee.Name = StringResources.GetString(1984297267);
        lblEmployee.Size = new Size(87, 13);
        lblEmployee.TabIndex = 2;
        lblEmployee.Text = StringResources.GetString(1984297259);
        //
        // lblDefaultTravelSpeed
        //
        lblDefaultTravelSpeed.AutoSize = true;
        lblDefaultTravelSpeed.ForeColor = SystemColors.ControlText;
        lblDefaultTravelSpeed.Location = new Point(19, 19);
        lblDefaultTravelSpeed.Name = StringResources.GetString(1984297222);
        lblDefaultTravelSpeed.Size = new Size(87, 13);
        lblDefaultTravelSpeed.TabIndex = 0;
        lblDefaultTravelSpeed.Text = StringResources.GetString(1984298905);
        //
        // btnOK
        //
        btnOK.Location = new Point(389, 317);
        btnOK.Name = StringResources.GetString(1984297466);
        btnOK.Size = new Size(80, 22);
        btnOK.TabIndex = 1;
        btnOK.Text = StringResources.GetString(1984261563);
        btnOK.UseVisualStyleBackColor = true;
        btnOK.Click += new EventHandler(btnOK_Click);
        //
        // btnCancel
        //
        btnCancel.CausesValidation = false;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(475, 317);
        btnCancel.Name = StringResources.GetString(1984297451);
        btnCancel.Size = new Size(80, 22);
        btnCancel.TabIndex = 2;
        btnCancel.Text = StringResources.GetString(1984261534);
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += new EventHandler(btnCancel_Click);
        //
        // errorProvider
        //
        errorProvider.ContainerControl = this;
        //
        // toolTip1
        //
        toolTip1.ShowAlways = true;
        toolTip1.ToolTipIcon = ToolTipIcon.Info;
        toolTip1.ToolTipTitle = StringResources.GetString(1984297432);
        toolTip1.Popup += new PopupEventHandler(toolTip1_Popup);
        //
        // panelMain
        //
        panelMain.Controls.Add(hiddenTabControl1);
        panelMain.Controls.Add(tabControlListBox1);
        panelMain.Dock = DockStyle.Top;
        panelMain.Location = new Point(0, 0);
        panelMain.Name = StringResources.GetString(1984261895);
        panelMain.Size = new Size(899, 311);
        panelMain.TabIndex = 4;
        //
        // hiddenTabControl1
        //
        hiddenTabControl1.Alignment = TabAlignment.Bottom;
        hiddenTabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        hiddenTabControl1.Controls.Add(tabGeneral);
        hiddenTabControl1.Controls.Add(tabDXFImport);
        hiddenTabControl1.Controls.Add(tabToolpathing);
        hiddenTabControl1.Controls.Add(tabCutOrder);
        hiddenTabControl1.Controls.Add(tabContact);
        hiddenTabControl1.Controls.Add(tabCosting);
        hiddenTabControl1.Controls.Add(tabColours);
        hiddenTabControl1.Controls.Add(tabSnaps);
        hiddenTabControl1.Controls.Add(tabToolbar);
        hiddenTabControl1.Location = new Point(133, 0);
        hiddenTabControl1.Name = StringResources.GetString(1984264584);
        hiddenTabControl1.SelectedIndex = 0;
        hiddenTabControl1.ShowTabHeaders = false;
        hiddenTabControl1.Size = new Size(772, 311);
        hiddenTabControl1.TabIndex = 0;
        hiddenTabControl1.Selected += new TabControlEventHandler(hiddenTabControl1_Selected);
        //
        // tabGeneral
        //
        tabGeneral.Controls.Add(grpDuplicateNudge);
        tabGeneral.Controls.Add(lblPlungeStartHeight);
        tabGeneral.Controls.Add(txtDefaultPlungeStartHeight);
        tabGeneral.Controls.Add(grpUnits);
        tabGeneral.Controls.Add(chkInverseZooming);
        tabGeneral.Controls.Add(checkUseSmoothCamera);
        tabGeneral.Controls.Add(cbPromptOnManualToolChange);
        tabGeneral.Controls.Add(txtGeometryConnectionTolerance);
        tabGeneral.Controls.Add(lblGeometryConnectionTolerance);
        tabGeneral.Controls.Add(lblTravelRate);
        tabGeneral.Controls.Add(lblTravelHeight);
        tabGeneral.Controls.Add(txtTravelRate);
        tabGeneral.Controls.Add(txtTravelHeight);
        tabGeneral.Location = new Point(4, 4);
        tabGeneral.Name = StringResources.GetString(1984297400);
        tabGeneral.Padding = new Padding(3);
        tabGeneral.Size = new Size(764, 285);
        tabGeneral.TabIndex = 0;
        tabGeneral.Text = StringResources.GetString(1984297371);
        tabGeneral.UseVisualStyleBackColor = true;
        //
        // grpDuplicateNudge
        //
        grpDuplicateNudge.Controls.Add(txtNudgeRotation);
        grpDuplicateNudge.Controls.Add(lblNudgeRotation);
        grpDuplicateNudge.Controls.Add(txtNudgeDistance);
        grpDuplicateNudge.Controls.Add(lblNudgeDistance);
        grpDuplicateNudge.Controls.Add(txtDuplicateCNCGap);
        grpDuplicateNudge.Controls.Add(lblDuplicateCNCGap);
        grpDuplicateNudge.Location = new Point(316, 6);
        grpDuplicateNudge.Name = StringResources.GetString(1984297588);
        grpDuplicateNudge.Size = new Size(347, 97);
        grpDuplicateNudge.TabIndex = 12;
        grpDuplicateNudge.TabStop = false;
        grpDuplicateNudge.Text = StringResources.GetString(1984297582);
        //
        // txtNudgeRotation
        //
        txtNudgeRotation.Location = new Point(241, 69);
        txtNudgeRotation.Name = StringResources.GetString(1984297552);
        txtNudgeRotation.Size = new Size(100, 20);
        txtNudgeRotation.TabIndex = 5;
        //
        // lblNudgeRotation
        //
        lblNudgeRotation.AutoSize = true;
        lblNudgeRotation.Location = new Point(7, 72);
        lblNudgeRotation.Name = StringResources.GetString(1984297525);
        lblNudgeRotation.Size = new Size(215, 13);
        lblNudgeRotation.TabIndex = 4;
        lblNudgeRotation.Text = StringResources.GetString(1984297516);
        //
        // txtNudgeDistance
        //
        txtNudgeDistance.Location = new Point(241, 42);
        txtNudgeDistance.Name = StringResources.GetString(1984297721);
        txtNudgeDistance.Size = new Size(100, 20);
        txtNudgeDistance.TabIndex = 3;
        txtNudgeDistance.Text = StringResources.GetString(1984297694);
        //
        // lblNudgeDistance
        //
        lblNudgeDistance.AutoSize = true;
        lblNudgeDistance.Location = new Point(7, 45);
        lblNudgeDistance.Name = StringResources.GetString(1984297676);
        lblNudgeDistance.Size = new Size(145, 13);
        lblNudgeDistance.TabIndex = 2;
        lblNudgeDistance.Text = StringResources.GetString(1984297635);
        //
        // txtDuplicateCNCGap
        //
        txtDuplicateCNCGap.Location = new Point(241, 16);
        txtDuplicateCNCGap.Name = StringResources.GetString(1984297601);
        txtDuplicateCNCGap.Size = new Size(100, 20);
        txtDuplicateCNCGap.TabIndex = 1;
        txtDuplicateCNCGap.Text = StringResources.GetString(1984258977);
        //
        // lblDuplicateCNCGap
        //
        lblDuplicateCNCGap.AutoSize = true;
        lblDuplicateCNCGap.Location = new Point(7, 20);
        lblDuplicateCNCGap.Name = StringResources.GetString(1984297831);
        lblDuplicateCNCGap.Size = new Size(165, 13);
        lblDuplicateCNCGap.TabIndex = 0;
        lblDuplicateCNCGap.Text = StringResources.GetString(1984297816);
        //
        // txtDefaultPlungeStartHeight
        //
        txtDefaultPlungeStartHeight.Location = new Point(167, 161);
        txtDefaultPlungeStartHeight.Name = StringResources.GetString(1984297775);
        txtDefaultPlungeStartHeight.Size = new Size(102, 20);
        txtDefaultPlungeStartHeight.TabIndex = 6;
        //
        // grpUnits
        //
        grpUnits.Controls.Add(btnResetUnits);
        grpUnits.Controls.Add(udUIDecimals);
        grpUnits.Controls.Add(udUIUnits2);
        grpUnits.Controls.Add(lblUIDecimals);
        grpUnits.Controls.Add(lblUnits);
        grpUnits.Location = new Point(22, 6);
        grpUnits.Name = StringResources.GetString(1984297728);
        grpUnits.Size = new Size(288, 97);
        grpUnits.TabIndex = 0;
        grpUnits.TabStop = false;
        grpUnits.Text = StringResources.GetString(1984263722);
        //
        // btnResetUnits
        //
        btnResetUnits.Location = new Point(93, 68);
        btnResetUnits.Name = StringResources.GetString(1984297978);
        btnResetUnits.Size = new Size(102, 21);
        btnResetUnits.TabIndex = 4;
        btnResetUnits.Text = StringResources.GetString(1984297951);
        btnResetUnits.UseVisualStyleBackColor = true;
        btnResetUnits.Click += new EventHandler(btnResetUnits_Click);
        //
        // udUIDecimals
        //
        udUIDecimals.Location = new Point(171, 42);
        udUIDecimals.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
        udUIDecimals.Name = StringResources.GetString(1984297934);
        udUIDecimals.Size = new Size(62, 20);
        udUIDecimals.TabIndex = 3;
        udUIDecimals.TextAlign = HorizontalAlignment.Right;
        udUIDecimals.Value = new decimal(new int[] { 8, 0, 0, 0 });
        //
        // udUIUnits2
        //
        udUIUnits2.DropDownStyle = ComboBoxStyle.DropDownList;
        udUIUnits2.FormattingEnabled = true;
        udUIUnits2.Location = new Point(171, 13);
        udUIUnits2.Name = StringResources.GetString(1984297912);
        udUIUnits2.Size = new Size(102, 21);
        udUIUnits2.TabIndex = 1;
        udUIUnits2.SelectedIndexChanged += new EventHandler(udUIUnits2_SelectedIndexChanged);
        //
        // lblUIDecimals
        //
        lblUIDecimals.AutoSize = true;
        lblUIDecimals.Location = new Point(9, 42);
        lblUIDecimals.Name = StringResources.GetString(1984297874);
        lblUIDecimals.Size = new Size(150, 13);
        lblUIDecimals.TabIndex = 2;
        lblUIDecimals.Text = StringResources.GetString(1984296055);
        //
        // chkInverseZooming
        //
        chkInverseZooming.AutoSize = true;
        chkInverseZooming.Location = new Point(22, 234);
        chkInverseZooming.Name = StringResources.GetString(1984296019);
        chkInverseZooming.Size = new Size(163, 17);
        chkInverseZooming.TabIndex = 10;
        chkInverseZooming.Text = StringResources.GetString(1984295988);
        chkInverseZooming.UseVisualStyleBackColor = true;
        //
        // checkUseSmoothCamera
        //
        checkUseSmoothCamera.AutoSize = true;
        checkUseSmoothCamera.Location = new Point(22, 257);
        checkUseSmoothCamera.Name = StringResources.GetString(1984295953);
        checkUseSmoothCamera.Size = new Size(168, 17);
        checkUseSmoothCamera.TabIndex = 11;
        checkUseSmoothCamera.Text = StringResources.GetString(1984296179);
        checkUseSmoothCamera.UseVisualStyleBackColor = true;
        //
        // cbPromptOnManualToolChange
        //
        cbPromptOnManualToolChange.AutoSize = true;
        cbPromptOnManualToolChange.Location = new Point(22, 211);
        cbPromptOnManualToolChange.Name = StringResources.GetString(1984296145);
        cbPromptOnManualToolChange.Size = new Size(247, 17);
        cbPromptOnManualToolChange.TabIndex = 9;
        cbPromptOnManualToolChange.Text = StringResources.GetString(1984296115);
        cbPromptOnManualToolChange.UseVisualStyleBackColor = true;
        //
        // txtGeometryConnectionTolerance
        //
        txtGeometryConnectionTolerance.Location = new Point(167, 109);
        txtGeometryConnectionTolerance.Name = StringResources.GetString(1984296078);
        txtGeometryConnectionTolerance.Size = new Size(102, 20);
        txtGeometryConnectionTolerance.TabIndex = 2;
        txtGeometryConnectionTolerance.Validating += new CancelEventHandler(ValidateTextBox_Validating);
        txtGeometryConnectionTolerance.Validated += new EventHandler(textbox_Validated);
        //
        // lblGeometryConnectionTolerance
        //
        lblGeometryConnectionTolerance.AutoSize = true;
        lblGeometryConnectionTolerance.Location = new Point(19, 109);
        lblGeometryConnectionTolerance.Name = StringResources.GetString(1984296288);
        lblGeometryConnectionTolerance.Size = new Size(141, 13);
        lblGeometryConnectionTolerance.TabIndex = 1;
        lblGeometryConnectionTolerance.Text = StringResources.GetString(1984296268);
        //
        // txtTravelRate
        //
        txtTravelRate.Location = new Point(167, 187);
        txtTravelRate.Name = StringResources.GetString(1984296235);
        txtTravelRate.Size = new Size(102, 20);
        txtTravelRate.TabIndex = 8;
        txtTravelRate.Validating += new CancelEventHandler(ValidateZeroTextBox_Validating);
        txtTravelRate.Validated += new EventHandler(textbox_Validated);
        //
        // txtTravelHeight
        //
        txtTravelHeight.Location = new Point(167, 135);
        txtTravelHeight.Name = StringResources.GetString(1984296206);
        txtTravelHeight.Size = new Size(102, 20);
        txtTravelHeight.TabIndex = 4;
        txtTravelHeight.Validating += new CancelEventHandler(ValidateZeroTextBox_Validating);
        txtTravelHeight.Validated += new EventHandler(textbox_Validated);
        //
        // tabDXFImport
        //
        tabDXFImport.Controls.Add(grpImportScaling);
        tabDXFImport.Controls.Add(cbRepositionOnImport);
        tabDXFImport.Controls.Add(cbIgnoreLayersOnImport);
        tabDXFImport.Controls.Add(cbForce2DImport);
        tabDXFImport.Controls.Add(txtArcCleanupTolerance);
        tabDXFImport.Controls.Add(lblArcCleanupTolerance);
        tabDXFImport.Controls.Add(cbHierarchyOnImport);
        tabDXFImport.Controls.Add(cbCleanupOnImport);
        tabDXFImport.Location = new Point(4, 4);
        tabDXFImport.Name = StringResources.GetString(1984296416);
        tabDXFImport.Padding = new Padding(3);
        tabDXFImport.Size = new Size(768, 285);
        tabDXFImport.TabIndex = 1;
        tabDXFImport.Text = StringResources.GetString(1984296388);
        tabDXFImport.UseVisualStyleBackColor = true;
        //
        // grpImportScaling
        //
        grpImportScaling.Controls.Add(udImportScaling);
        grpImportScaling.Location = new Point(22, 171);
        grpImportScaling.Name = StringResources.GetString(1984296382);
        grpImportScaling.Size = new Size(200, 59);
        grpImportScaling.TabIndex = 7;
        grpImportScaling.TabStop = false;
        grpImportScaling.Text = StringResources.GetString(1984296362);
        //
        // udImportScaling
        //
        udImportScaling.DropDownStyle = ComboBoxStyle.DropDownList;
        udImportScaling.FormattingEnabled = true;
        udImportScaling.Location = new Point(7, 20);
        udImportScaling.Name = StringResources.GetString(1984296325);
        udImportScaling.Size = new Size(178, 21);
        udImportScaling.TabIndex = 0;
        //
        // cbRepositionOnImport
        //
        cbRepositionOnImport.AutoSize = true;
        cbRepositionOnImport.Location = new Point(22, 124);
        cbRepositionOnImport.Name = StringResources.GetString(1984296574);
        cbRepositionOnImport.Size = new Size(121, 17);
        cbRepositionOnImport.TabIndex = 5;
        cbRepositionOnImport.Text = StringResources.GetString(1984296533);
        cbRepositionOnImport.UseVisualStyleBackColor = true;
        //
        // cbIgnoreLayersOnImport
        //
        cbIgnoreLayersOnImport.AutoSize = true;
        cbIgnoreLayersOnImport.Location = new Point(22, 147);
        cbIgnoreLayersOnImport.Name = StringResources.GetString(1984296522);
        cbIgnoreLayersOnImport.Size = new Size(86, 17);
        cbIgnoreLayersOnImport.TabIndex = 6;
        cbIgnoreLayersOnImport.Text = StringResources.GetString(1984296495);
        cbIgnoreLayersOnImport.UseVisualStyleBackColor = true;
        //
        // cbForce2DImport
        //
        cbForce2DImport.AutoSize = true;
        cbForce2DImport.Location = new Point(22, 101);
        cbForce2DImport.Name = StringResources.GetString(1984296475);
        cbForce2DImport.Size = new Size(153, 17);
        cbForce2DImport.TabIndex = 4;
        cbForce2DImport.Text = StringResources.GetString(1984296693);
        cbForce2DImport.UseVisualStyleBackColor = true;
        //
        // txtArcCleanupTolerance
        //
        txtArcCleanupTolerance.Location = new Point(141, 70);
        txtArcCleanupTolerance.Name = StringResources.GetString(1984296659);
        txtArcCleanupTolerance.Size = new Size(66, 20);
        txtArcCleanupTolerance.TabIndex = 3;
        txtArcCleanupTolerance.Validating += new CancelEventHandler(ValidateZeroTextBox_Validating);
        txtArcCleanupTolerance.Validated += new EventHandler(textbox_Validated);
        //
        // cbHierarchyOnImport
        //
        cbHierarchyOnImport.AutoSize = true;
        cbHierarchyOnImport.Location = new Point(22, 42);
        cbHierarchyOnImport.Name = StringResources.GetString(1984296626);
        cbHierarchyOnImport.Size = new Size(117, 17);
        cbHierarchyOnImport.TabIndex = 1;
        cbHierarchyOnImport.Text = StringResources.GetString(1984296618);
        cbHierarchyOnImport.UseVisualStyleBackColor = true;
        //
        // cbCleanupOnImport
        //
        cbCleanupOnImport.AutoSize = true;
        cbCleanupOnImport.Location = new Point(22, 19);
        cbCleanupOnImport.Name = StringResources.GetString(1984296576);
        cbCleanupOnImport.Size = new Size(111, 17);
        cbCleanupOnImport.TabIndex = 0;
        cbCleanupOnImport.Text = StringResources.GetString(1984296826);
        cbCleanupOnImport.UseVisualStyleBackColor = true;
        //
        // tabToolpathing
        //
        tabToolpathing.Controls.Add(lblRedrawHeightNote);
        tabToolpathing.Controls.Add(lblRedrawHeight);
        tabToolpathing.Controls.Add(txtRedrawHeight);
        tabToolpathing.Controls.Add(grpDrilling);
        tabToolpathing.Controls.Add(lblMinimumSegmentLength);
        tabToolpathing.Controls.Add(txtMinimumSegmentLength);
        tabToolpathing.Controls.Add(cbAutomaticallyAdjustLeadins);
        tabToolpathing.Controls.Add(lblToolpathingTolerance);
        tabToolpathing.Controls.Add(txtToolpathingTolerance);
        tabToolpathing.Location = new Point(4, 4);
        tabToolpathing.Name = StringResources.GetString(1984296786);
        tabToolpathing.Padding = new Padding(3);
        tabToolpathing.Size = new Size(764, 285);
        tabToolpathing.TabIndex = 3;
        tabToolpathing.Text = StringResources.GetString(1984296753);
        tabToolpathing.UseVisualStyleBackColor = true;
        //
        // lblRedrawHeightNote
        //
        lblRedrawHeightNote.AutoSize = true;
        lblRedrawHeightNote.Location = new Point(274, 150);
        lblRedrawHeightNote.Margin = new Padding(2, 0, 2, 0);
        lblRedrawHeightNote.Name = StringResources.GetString(1984262109);
        lblRedrawHeightNote.Size = new Size(429, 13);
        lblRedrawHeightNote.TabIndex = 8;
        lblRedrawHeightNote.Text = StringResources.GetString(1984296726);
        //
        // lblRedrawHeight
        //
        lblRedrawHeight.AutoSize = true;
        lblRedrawHeight.Location = new Point(8, 150);
        lblRedrawHeight.Margin = new Padding(3);
        lblRedrawHeight.Name = StringResources.GetString(1984296891);
        lblRedrawHeight.Size = new Size(132, 13);
        lblRedrawHeight.TabIndex = 6;
        lblRedrawHeight.Text = StringResources.GetString(1984296860);
        //
        // txtRedrawHeight
        //
        txtRedrawHeight.Location = new Point(167, 147);
        txtRedrawHeight.Name = StringResources.GetString(1984295035);
        txtRedrawHeight.Size = new Size(102, 20);
        txtRedrawHeight.TabIndex = 7;
        //
        // grpDrilling
        //
        grpDrilling.Controls.Add(cbDrillCircularShapesOnly);
        grpDrilling.Location = new Point(11, 94);
        grpDrilling.Name = StringResources.GetString(1984295002);
        grpDrilling.Size = new Size(258, 47);
        grpDrilling.TabIndex = 5;
        grpDrilling.TabStop = false;
        grpDrilling.Text = StringResources.GetString(1984294973);
        //
        // cbDrillCircularShapesOnly
        //
        cbDrillCircularShapesOnly.AutoSize = true;
        cbDrillCircularShapesOnly.Location = new Point(6, 19);
        cbDrillCircularShapesOnly.Name = StringResources.GetString(1984294935);
        cbDrillCircularShapesOnly.Size = new Size(139, 17);
        cbDrillCircularShapesOnly.TabIndex = 0;
        cbDrillCircularShapesOnly.Text = StringResources.GetString(1984295159);
        cbDrillCircularShapesOnly.UseVisualStyleBackColor = true;
        //
        // lblMinimumSegmentLength
        //
        lblMinimumSegmentLength.AutoSize = true;
        lblMinimumSegmentLength.Location = new Point(8, 48);
        lblMinimumSegmentLength.Name = StringResources.GetString(1984295126);
        lblMinimumSegmentLength.Size = new Size(129, 13);
        lblMinimumSegmentLength.TabIndex = 2;
        lblMinimumSegmentLength.Text = StringResources.GetString(1984295094);
        //
        // txtMinimumSegmentLength
        //
        txtMinimumSegmentLength.Location = new Point(167, 45);
        txtMinimumSegmentLength.Name = StringResources.GetString(1984295081);
        txtMinimumSegmentLength.Size = new Size(102, 20);
        txtMinimumSegmentLength.TabIndex = 3;
        //
        // cbAutomaticallyAdjustLeadins
        //
        cbAutomaticallyAdjustLeadins.AutoSize = true;
        cbAutomaticallyAdjustLeadins.Location = new Point(11, 71);
        cbAutomaticallyAdjustLeadins.Name = StringResources.GetString(1984295287);
        cbAutomaticallyAdjustLeadins.Size = new Size(249, 17);
        cbAutomaticallyAdjustLeadins.TabIndex = 4;
        cbAutomaticallyAdjustLeadins.Text = StringResources.GetString(1984295273);
        cbAutomaticallyAdjustLeadins.UseVisualStyleBackColor = true;
        //
        // lblToolpathingTolerance
        //
        lblToolpathingTolerance.AutoSize = true;
        lblToolpathingTolerance.Location = new Point(8, 19);
        lblToolpathingTolerance.Name = StringResources.GetString(1984295202);
        lblToolpathingTolerance.Size = new Size(114, 13);
        lblToolpathingTolerance.TabIndex = 0;
        lblToolpathingTolerance.Text = StringResources.GetString(1984295170);
        //
        // txtToolpathingTolerance
        //
        txtToolpathingTolerance.Location = new Point(167, 19);
        txtToolpathingTolerance.Name = StringResources.GetString(1984295398);
        txtToolpathingTolerance.Size = new Size(102, 20);
        txtToolpathingTolerance.TabIndex = 1;
        txtToolpathingTolerance.Validating += new CancelEventHandler(ValidateZeroTextBox_Validating);
        txtToolpathingTolerance.Validated += new EventHandler(textbox_Validated);
        //
        // tabCutOrder
        //
        tabCutOrder.Controls.Add(grpCutOrder);
        tabCutOrder.Location = new Point(4, 4);
        tabCutOrder.Name = StringResources.GetString(1984295364);
        tabCutOrder.Size = new Size(764, 285);
        tabCutOrder.TabIndex = 2;
        tabCutOrder.Text = StringResources.GetString(1984295352);
        tabCutOrder.UseVisualStyleBackColor = true;
        //
        // grpCutOrder
        //
        grpCutOrder.Controls.Add(OverrideUnitsDesigner);
        grpCutOrder.Controls.Add(designer1);
        grpCutOrder.Location = new Point(3, 8);
        grpCutOrder.Name = StringResources.GetString(1984295314);
        grpCutOrder.Size = new Size(792, 196);
        grpCutOrder.TabIndex = 0;
        grpCutOrder.TabStop = false;
        grpCutOrder.Text = StringResources.GetString(1984260534);
        //
        // OverrideUnitsDesigner
        //
        OverrideUnitsDesigner.AutoSize = true;
        OverrideUnitsDesigner.Location = new Point(7, 171);
        OverrideUnitsDesigner.Name = StringResources.GetString(1984260714);
        OverrideUnitsDesigner.Size = new Size(94, 17);
        OverrideUnitsDesigner.TabIndex = 1;
        OverrideUnitsDesigner.Text = StringResources.GetString(1984295307);
        OverrideUnitsDesigner.UseVisualStyleBackColor = true;
        //
        // designer1
        //
        designer1.Location = new Point(7, 20);
        designer1.Name = StringResources.GetString(1984260518);
        designer1.Size = new Size(779, 144);
        designer1.TabIndex = 0;
        //
        // tabContact
        //
        tabContact.Controls.Add(lblContactInfo);
        tabContact.Controls.Add(lblPostalAddress);
        tabContact.Controls.Add(txtPostalAddress);
        tabContact.Controls.Add(lblWebsite);
        tabContact.Controls.Add(txtWebsiteAddress);
        tabContact.Controls.Add(lblEmail);
        tabContact.Controls.Add(txtEmailAddress);
        tabContact.Controls.Add(lblFax);
        tabContact.Controls.Add(txtFaxNumber);
        tabContact.Controls.Add(txtCompanyName);
        tabContact.Controls.Add(lblCompanyName);
        tabContact.Controls.Add(lblPhone);
        tabContact.Controls.Add(lblEmployee);
        tabContact.Controls.Add(txtPhoneNumber);
        tabContact.Controls.Add(txtEmployee);
        tabContact.Location = new Point(4, 4);
        tabContact.Name = StringResources.GetString(1984295525);
        tabContact.Padding = new Padding(3);
        tabContact.Size = new Size(768, 285);
        tabContact.TabIndex = 4;
        tabContact.Text = StringResources.GetString(1984295512);
        tabContact.UseVisualStyleBackColor = true;
        //
        // lblContactInfo
        //
        lblContactInfo.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        lblContactInfo.AutoSize = true;
        lblContactInfo.Location = new Point(168, 301);
        lblContactInfo.Name = StringResources.GetString(1984264028);
        lblContactInfo.Size = new Size(289, 13);
        lblContactInfo.TabIndex = 14;
        lblContactInfo.Text = StringResources.GetString(1984295473);
        //
        // txtPostalAddress
        //
        txtPostalAddress.Location = new Point(167, 175);
        txtPostalAddress.Name = StringResources.GetString(1984295678);
        txtPostalAddress.Size = new Size(331, 20);
        txtPostalAddress.TabIndex = 13;
        //
        // txtWebsiteAddress
        //
        txtWebsiteAddress.Location = new Point(167, 149);
        txtWebsiteAddress.Name = StringResources.GetString(1984295635);
        txtWebsiteAddress.Size = new Size(331, 20);
        txtWebsiteAddress.TabIndex = 11;
        //
        // txtEmailAddress
        //
        txtEmailAddress.Location = new Point(167, 123);
        txtEmailAddress.Name = StringResources.GetString(1984295627);
        txtEmailAddress.Size = new Size(331, 20);
        txtEmailAddress.TabIndex = 9;
        //
        // txtFaxNumber
        //
        txtFaxNumber.Location = new Point(167, 97);
        txtFaxNumber.Name = StringResources.GetString(1984295585);
        txtFaxNumber.Size = new Size(331, 20);
        txtFaxNumber.TabIndex = 7;
        //
        // txtCompanyName
        //
        txtCompanyName.Location = new Point(167, 19);
        txtCompanyName.Name = StringResources.GetString(1984295578);
        txtCompanyName.Size = new Size(331, 20);
        txtCompanyName.TabIndex = 1;
        //
        // lblCompanyName
        //
        lblCompanyName.AutoSize = true;
        lblCompanyName.Location = new Point(19, 19);
        lblCompanyName.Name = StringResources.GetString(1984295792);
        lblCompanyName.Size = new Size(83, 13);
        lblCompanyName.TabIndex = 0;
        lblCompanyName.Text = StringResources.GetString(1984295784);
        //
        // txtPhoneNumber
        //
        txtPhoneNumber.Location = new Point(167, 71);
        txtPhoneNumber.Name = StringResources.GetString(1984295747);
        txtPhoneNumber.Size = new Size(331, 20);
        txtPhoneNumber.TabIndex = 5;
        //
        // txtEmployee
        //
        txtEmployee.Location = new Point(167, 45);
        txtEmployee.Name = StringResources.GetString(1984295738);
        txtEmployee.Size = new Size(331, 20);
        txtEmployee.TabIndex = 3;
        //
        // tabCosting
        //
        tabCosting.Controls.Add(grpCosting);
        tabCosting.Location = new Point(4, 4);
        tabCosting.Name = StringResources.GetString(1984295696);
        tabCosting.Size = new Size(768, 285);
        tabCosting.TabIndex = 5;
        tabCosting.Text = StringResources.GetString(1984295926);
        tabCosting.UseVisualStyleBackColor = true;
        //
        // grpCosting
        //
        grpCosting.Controls.Add(lblToolChangeUnits);
        grpCosting.Controls.Add(lblDefaultTravelSpeed);
        grpCosting.Controls.Add(txtDefaultTravelSpeed);
        grpCosting.Controls.Add(txtDefaultZRapidSpeed);
        grpCosting.Controls.Add(txtCutTimeCorrectonFactor);
        grpCosting.Controls.Add(lblToolChangeCost);
        grpCosting.Controls.Add(lblCutTimeCorrectionFactor);
        grpCosting.Controls.Add(txtToolChangeCost);
        grpCosting.Controls.Add(lblDefaultZRapidSpeed);
        grpCosting.Location = new Point(22, 19);
        grpCosting.Name = StringResources.GetString(1984295906);
        grpCosting.Size = new Size(306, 130);
        grpCosting.TabIndex = 0;
        grpCosting.TabStop = false;
        grpCosting.Text = StringResources.GetString(1984295874);
        //
        // lblToolChangeUnits
        //
        lblToolChangeUnits.AutoSize = true;
        lblToolChangeUnits.Location = new Point(276, 48);
        lblToolChangeUnits.Name = StringResources.GetString(1984295864);
        lblToolChangeUnits.Size = new Size(24, 13);
        lblToolChangeUnits.TabIndex = 4;
        lblToolChangeUnits.Text = StringResources.GetString(1984295849);
        //
        // txtDefaultTravelSpeed
        //
        txtDefaultTravelSpeed.Enabled = false;
        txtDefaultTravelSpeed.Location = new Point(167, 19);
        txtDefaultTravelSpeed.Name = StringResources.GetString(1984295839);
        txtDefaultTravelSpeed.Size = new Size(102, 20);
        txtDefaultTravelSpeed.TabIndex = 1;
        txtDefaultTravelSpeed.TabStop = false;
        //
        // txtDefaultZRapidSpeed
        //
        txtDefaultZRapidSpeed.Location = new Point(167, 71);
        txtDefaultZRapidSpeed.Name = StringResources.GetString(1984285809);
        txtDefaultZRapidSpeed.Size = new Size(102, 20);
        txtDefaultZRapidSpeed.TabIndex = 6;
        txtDefaultZRapidSpeed.Validating += new CancelEventHandler(ValidateZeroTextBox_Validating);
        txtDefaultZRapidSpeed.Validated += new EventHandler(textbox_Validated);
        //
        // txtCutTimeCorrectonFactor
        //
        txtCutTimeCorrectonFactor.Location = new Point(167, 97);
        txtCutTimeCorrectonFactor.Name = StringResources.GetString(1984285801);
        txtCutTimeCorrectonFactor.Size = new Size(102, 20);
        txtCutTimeCorrectonFactor.TabIndex = 8;
        txtCutTimeCorrectonFactor.Validating += new CancelEventHandler(ValidateZeroTextBox_Validating);
        txtCutTimeCorrectonFactor.Validated += new EventHandler(textbox_Validated);
        //
        // lblToolChangeCost
        //
        lblToolChangeCost.AutoSize = true;
        lblToolChangeCost.Location = new Point(19, 45);
        lblToolChangeCost.Name = StringResources.GetString(1984285769);
        lblToolChangeCost.Size = new Size(94, 13);
        lblToolChangeCost.TabIndex = 2;
        lblToolChangeCost.Text = StringResources.GetString(1984285743);
        //
        // lblCutTimeCorrectionFactor
        //
        lblCutTimeCorrectionFactor.AutoSize = true;
        lblCutTimeCorrectionFactor.Location = new Point(19, 97);
        lblCutTimeCorrectionFactor.Name = StringResources.GetString(1984285720);
        lblCutTimeCorrectionFactor.Size = new Size(133, 13);
        lblCutTimeCorrectionFactor.TabIndex = 7;
        lblCutTimeCorrectionFactor.Text = StringResources.GetString(1984285946);
        //
        // txtToolChangeCost
        //
        txtToolChangeCost.Location = new Point(167, 45);
        txtToolChangeCost.Name = StringResources.GetString(1984285913);
        txtToolChangeCost.Size = new Size(102, 20);
        txtToolChangeCost.TabIndex = 3;
        txtToolChangeCost.Validating += new CancelEventHandler(ValidateZeroTextBox_Validating);
        txtToolChangeCost.Validated += new EventHandler(textbox_Validated);
        //
        // lblDefaultZRapidSpeed
        //
        lblDefaultZRapidSpeed.AutoSize = true;
        lblDefaultZRapidSpeed.Location = new Point(19, 71);
        lblDefaultZRapidSpeed.Name = StringResources.GetString(1984285885);
        lblDefaultZRapidSpeed.Size = new Size(124, 13);
        lblDefaultZRapidSpeed.TabIndex = 5;
        lblDefaultZRapidSpeed.Text = StringResources.GetString(1984285847);
        //
        // tabColours
        //
        tabColours.Controls.Add(btnToolPath);
        tabColours.Controls.Add(btnBridges);
        tabColours.Controls.Add(btnResetColours);
        tabColours.Controls.Add(btnMaterialBounds);
        tabColours.Controls.Add(lblToolPath);
        tabColours.Controls.Add(lblGrid);
        tabColours.Controls.Add(lblSnapPoints);
        tabColours.Controls.Add(lblEditingNodeSelected);
        tabColours.Controls.Add(lblEditingNode);
        tabColours.Controls.Add(lblComplexShape);
        tabColours.Controls.Add(lblOpenContour);
        tabColours.Controls.Add(lblExternalShape);
        tabColours.Controls.Add(lblBridges);
        tabColours.Controls.Add(btnGrid);
        tabColours.Controls.Add(btnSnapPoints);
        tabColours.Controls.Add(btnEditingNodeSelected);
        tabColours.Controls.Add(btnEditingNode);
        tabColours.Controls.Add(btnComplexShape);
        tabColours.Controls.Add(btnOpenContour);
        tabColours.Controls.Add(btnExternalShape);
        tabColours.Controls.Add(lblMaterialBounds);
        tabColours.Controls.Add(lblInternalShape);
        tabColours.Controls.Add(btnWindowBackground);
        tabColours.Controls.Add(btnInternalShape);
        tabColours.Controls.Add(lblWindowBackground);
        tabColours.Controls.Add(lblSelectedExternalShape);
        tabColours.Controls.Add(btnSelectedInternalShape);
        tabColours.Controls.Add(btnSelectedExternalShape);
        tabColours.Controls.Add(lblSelectedInternalShape);
        tabColours.Location = new Point(4, 4);
        tabColours.Name = StringResources.GetString(1984285834);
        tabColours.Padding = new Padding(3);
        tabColours.Size = new Size(768, 285);
        tabColours.TabIndex = 6;
        tabColours.Text = StringResources.GetString(1984286054);
        tabColours.UseVisualStyleBackColor = true;
        //
        // btnToolPath
        //
        btnToolPath.BackColor = Color.White;
        btnToolPath.ForeColor = Color.Black;
        btnToolPath.Location = new Point(107, 209);
        btnToolPath.Name = StringResources.GetString(1984286056);
        btnToolPath.Size = new Size(91, 23);
        btnToolPath.TabIndex = 15;
        btnToolPath.Text = StringResources.GetString(1984286030);
        btnToolPath.UseVisualStyleBackColor = false;
        btnToolPath.BackColorChanged += new EventHandler(btnColor_Click);
        btnToolPath.Click += new EventHandler(button24_Click);
        //
        // btnBridges
        //
        btnBridges.BackColor = Color.White;
        btnBridges.ForeColor = Color.Black;
        btnBridges.Location = new Point(107, 180);
        btnBridges.Name = StringResources.GetString(1984286002);
        btnBridges.Size = new Size(91, 23);
        btnBridges.TabIndex = 13;
        btnBridges.Text = StringResources.GetString(1984286030);
        btnBridges.UseVisualStyleBackColor = false;
        btnBridges.BackColorChanged += new EventHandler(btnColor_Click);
        btnBridges.Click += new EventHandler(button24_Click);
        //
        // btnResetColours
        //
        btnResetColours.BackColor = Color.Transparent;
        btnResetColours.ForeColor = Color.Black;
        btnResetColours.Location = new Point(308, 177);
        btnResetColours.Name = StringResources.GetString(1984285993);
        btnResetColours.Size = new Size(91, 23);
        btnResetColours.TabIndex = 28;
        btnResetColours.Text = StringResources.GetString(1984285952);
        btnResetColours.UseVisualStyleBackColor = false;
        btnResetColours.Click += new EventHandler(btnResetColours_Click);
        //
        // btnMaterialBounds
        //
        btnMaterialBounds.BackColor = Color.White;
        btnMaterialBounds.ForeColor = Color.Black;
        btnMaterialBounds.Location = new Point(107, 151);
        btnMaterialBounds.Name = StringResources.GetString(1984286202);
        btnMaterialBounds.Size = new Size(91, 23);
        btnMaterialBounds.TabIndex = 11;
        btnMaterialBounds.Text = StringResources.GetString(1984286030);
        btnMaterialBounds.UseVisualStyleBackColor = false;
        btnMaterialBounds.BackColorChanged += new EventHandler(btnColor_Click);
        btnMaterialBounds.Click += new EventHandler(button24_Click);
        //
        // lblToolPath
        //
        lblToolPath.Location = new Point(3, 210);
        lblToolPath.Name = StringResources.GetString(1984286170);
        lblToolPath.Size = new Size(98, 20);
        lblToolPath.TabIndex = 14;
        lblToolPath.Text = StringResources.GetString(1984286129);
        lblToolPath.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblGrid
        //
        lblGrid.Location = new Point(204, 153);
        lblGrid.Name = StringResources.GetString(1984286123);
        lblGrid.Size = new Size(98, 13);
        lblGrid.TabIndex = 26;
        lblGrid.Text = StringResources.GetString(1984286086);
        lblGrid.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblSnapPoints
        //
        lblSnapPoints.Location = new Point(204, 124);
        lblSnapPoints.Name = StringResources.GetString(1984286323);
        lblSnapPoints.Size = new Size(98, 13);
        lblSnapPoints.TabIndex = 24;
        lblSnapPoints.Text = StringResources.GetString(1984286317);
        lblSnapPoints.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblEditingNodeSelected
        //
        lblEditingNodeSelected.Location = new Point(204, 86);
        lblEditingNodeSelected.Name = StringResources.GetString(1984286298);
        lblEditingNodeSelected.Size = new Size(98, 30);
        lblEditingNodeSelected.TabIndex = 22;
        lblEditingNodeSelected.Text = StringResources.GetString(1984286267);
        lblEditingNodeSelected.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblEditingNode
        //
        lblEditingNode.Location = new Point(204, 66);
        lblEditingNode.Name = StringResources.GetString(1984286238);
        lblEditingNode.Size = new Size(98, 13);
        lblEditingNode.TabIndex = 20;
        lblEditingNode.Text = StringResources.GetString(1984286454);
        lblEditingNode.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblComplexShape
        //
        lblComplexShape.Location = new Point(204, 40);
        lblComplexShape.Name = StringResources.GetString(1984286433);
        lblComplexShape.Size = new Size(98, 13);
        lblComplexShape.TabIndex = 18;
        lblComplexShape.Text = StringResources.GetString(1984286425);
        lblComplexShape.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblOpenContour
        //
        lblOpenContour.Location = new Point(204, 11);
        lblOpenContour.Name = StringResources.GetString(1984286388);
        lblOpenContour.Size = new Size(98, 13);
        lblOpenContour.TabIndex = 16;
        lblOpenContour.Text = StringResources.GetString(1984286381);
        lblOpenContour.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblExternalShape
        //
        lblExternalShape.Location = new Point(3, 11);
        lblExternalShape.Name = StringResources.GetString(1984286360);
        lblExternalShape.Size = new Size(98, 13);
        lblExternalShape.TabIndex = 0;
        lblExternalShape.Text = StringResources.GetString(1984286591);
        lblExternalShape.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblBridges
        //
        lblBridges.Location = new Point(3, 181);
        lblBridges.Name = StringResources.GetString(1984286569);
        lblBridges.Size = new Size(98, 20);
        lblBridges.TabIndex = 12;
        lblBridges.Text = StringResources.GetString(1984286534);
        lblBridges.TextAlign = ContentAlignment.MiddleRight;
        //
        // btnGrid
        //
        btnGrid.BackColor = Color.Silver;
        btnGrid.ForeColor = Color.Black;
        btnGrid.Location = new Point(308, 148);
        btnGrid.Name = StringResources.GetString(1984286519);
        btnGrid.Size = new Size(91, 23);
        btnGrid.TabIndex = 27;
        btnGrid.Text = StringResources.GetString(1984286508);
        btnGrid.UseVisualStyleBackColor = false;
        btnGrid.BackColorChanged += new EventHandler(btnColor_Click);
        btnGrid.Click += new EventHandler(button24_Click);
        //
        // btnSnapPoints
        //
        btnSnapPoints.BackColor = Color.Red;
        btnSnapPoints.ForeColor = Color.White;
        btnSnapPoints.Location = new Point(308, 119);
        btnSnapPoints.Name = StringResources.GetString(1984286495);
        btnSnapPoints.Size = new Size(91, 23);
        btnSnapPoints.TabIndex = 25;
        btnSnapPoints.Text = StringResources.GetString(1984286707);
        btnSnapPoints.UseVisualStyleBackColor = false;
        btnSnapPoints.BackColorChanged += new EventHandler(btnColor_Click);
        btnSnapPoints.Click += new EventHandler(button24_Click);
        //
        // btnEditingNodeSelected
        //
        btnEditingNodeSelected.BackColor = Color.Purple;
        btnEditingNodeSelected.ForeColor = Color.White;
        btnEditingNodeSelected.Location = new Point(308, 90);
        btnEditingNodeSelected.Name = StringResources.GetString(1984286713);
        btnEditingNodeSelected.Size = new Size(91, 23);
        btnEditingNodeSelected.TabIndex = 23;
        btnEditingNodeSelected.Text = StringResources.GetString(1984286660);
        btnEditingNodeSelected.UseVisualStyleBackColor = false;
        btnEditingNodeSelected.BackColorChanged += new EventHandler(btnColor_Click);
        btnEditingNodeSelected.Click += new EventHandler(button24_Click);
        //
        // btnEditingNode
        //
        btnEditingNode.BackColor = Color.Red;
        btnEditingNode.ForeColor = Color.White;
        btnEditingNode.Location = new Point(308, 61);
        btnEditingNode.Name = StringResources.GetString(1984286647);
        btnEditingNode.Size = new Size(91, 23);
        btnEditingNode.TabIndex = 21;
        btnEditingNode.Text = StringResources.GetString(1984286707);
        btnEditingNode.UseVisualStyleBackColor = false;
        btnEditingNode.BackColorChanged += new EventHandler(btnColor_Click);
        btnEditingNode.Click += new EventHandler(button24_Click);
        //
        // btnComplexShape
        //
        btnComplexShape.BackColor = Color.Black;
        btnComplexShape.ForeColor = Color.White;
        btnComplexShape.Location = new Point(308, 35);
        btnComplexShape.Name = StringResources.GetString(1984286634);
        btnComplexShape.Size = new Size(91, 23);
        btnComplexShape.TabIndex = 19;
        btnComplexShape.Text = StringResources.GetString(1984286604);
        btnComplexShape.UseVisualStyleBackColor = false;
        btnComplexShape.BackColorChanged += new EventHandler(btnColor_Click);
        btnComplexShape.Click += new EventHandler(button24_Click);
        //
        // btnOpenContour
        //
        btnOpenContour.BackColor = Color.Black;
        btnOpenContour.ForeColor = Color.White;
        btnOpenContour.Location = new Point(308, 6);
        btnOpenContour.Name = StringResources.GetString(1984284784);
        btnOpenContour.Size = new Size(91, 23);
        btnOpenContour.TabIndex = 17;
        btnOpenContour.Text = StringResources.GetString(1984286604);
        btnOpenContour.UseVisualStyleBackColor = false;
        btnOpenContour.BackColorChanged += new EventHandler(btnColor_Click);
        btnOpenContour.Click += new EventHandler(button24_Click);
        //
        // btnExternalShape
        //
        btnExternalShape.BackColor = Color.Black;
        btnExternalShape.ForeColor = Color.White;
        btnExternalShape.Location = new Point(107, 6);
        btnExternalShape.Name = StringResources.GetString(1984284754);
        btnExternalShape.Size = new Size(91, 23);
        btnExternalShape.TabIndex = 1;
        btnExternalShape.Text = StringResources.GetString(1984286604);
        btnExternalShape.UseVisualStyleBackColor = false;
        btnExternalShape.BackColorChanged += new EventHandler(btnColor_Click);
        btnExternalShape.Click += new EventHandler(button24_Click);
        //
        // lblMaterialBounds
        //
        lblMaterialBounds.Location = new Point(3, 152);
        lblMaterialBounds.Name = StringResources.GetString(1984284744);
        lblMaterialBounds.Size = new Size(98, 20);
        lblMaterialBounds.TabIndex = 10;
        lblMaterialBounds.Text = StringResources.GetString(1984284718);
        lblMaterialBounds.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblInternalShape
        //
        lblInternalShape.Location = new Point(6, 40);
        lblInternalShape.Name = StringResources.GetString(1984284679);
        lblInternalShape.Size = new Size(95, 13);
        lblInternalShape.TabIndex = 2;
        lblInternalShape.Text = StringResources.GetString(1984284926);
        lblInternalShape.TextAlign = ContentAlignment.MiddleRight;
        //
        // btnWindowBackground
        //
        btnWindowBackground.BackColor = Color.White;
        btnWindowBackground.ForeColor = Color.Black;
        btnWindowBackground.Location = new Point(107, 122);
        btnWindowBackground.Name = StringResources.GetString(1984284904);
        btnWindowBackground.Size = new Size(91, 23);
        btnWindowBackground.TabIndex = 9;
        btnWindowBackground.Text = StringResources.GetString(1984286030);
        btnWindowBackground.UseVisualStyleBackColor = false;
        btnWindowBackground.BackColorChanged += new EventHandler(btnColor_Click);
        btnWindowBackground.Click += new EventHandler(button24_Click);
        //
        // btnInternalShape
        //
        btnInternalShape.BackColor = Color.Magenta;
        btnInternalShape.ForeColor = Color.White;
        btnInternalShape.Location = new Point(107, 35);
        btnInternalShape.Name = StringResources.GetString(1984284854);
        btnInternalShape.Size = new Size(91, 23);
        btnInternalShape.TabIndex = 3;
        btnInternalShape.Text = StringResources.GetString(1984284844);
        btnInternalShape.UseVisualStyleBackColor = false;
        btnInternalShape.BackColorChanged += new EventHandler(btnColor_Click);
        btnInternalShape.Click += new EventHandler(button24_Click);
        //
        // lblWindowBackground
        //
        lblWindowBackground.Location = new Point(3, 123);
        lblWindowBackground.Name = StringResources.GetString(1984284830);
        lblWindowBackground.Size = new Size(98, 20);
        lblWindowBackground.TabIndex = 8;
        lblWindowBackground.Text = StringResources.GetString(1984284808);
        lblWindowBackground.TextAlign = ContentAlignment.MiddleRight;
        //
        // lblSelectedExternalShape
        //
        lblSelectedExternalShape.Location = new Point(3, 61);
        lblSelectedExternalShape.Name = StringResources.GetString(1984285030);
        lblSelectedExternalShape.Size = new Size(98, 28);
        lblSelectedExternalShape.TabIndex = 4;
        lblSelectedExternalShape.Text = StringResources.GetString(1984284997);
        lblSelectedExternalShape.TextAlign = ContentAlignment.MiddleRight;
        //
        // btnSelectedInternalShape
        //
        btnSelectedInternalShape.BackColor = Color.Red;
        btnSelectedInternalShape.ForeColor = Color.White;
        btnSelectedInternalShape.Location = new Point(107, 93);
        btnSelectedInternalShape.Name = StringResources.GetString(1984284966);
        btnSelectedInternalShape.Size = new Size(91, 23);
        btnSelectedInternalShape.TabIndex = 7;
        btnSelectedInternalShape.Text = StringResources.GetString(1984286707);
        btnSelectedInternalShape.UseVisualStyleBackColor = false;
        btnSelectedInternalShape.BackColorChanged += new EventHandler(btnColor_Click);
        btnSelectedInternalShape.Click += new EventHandler(button24_Click);
        //
        // btnSelectedExternalShape
        //
        btnSelectedExternalShape.BackColor = Color.Blue;
        btnSelectedExternalShape.ForeColor = Color.White;
        btnSelectedExternalShape.Location = new Point(107, 64);
        btnSelectedExternalShape.Name = StringResources.GetString(1984284932);
        btnSelectedExternalShape.Size = new Size(91, 23);
        btnSelectedExternalShape.TabIndex = 5;
        btnSelectedExternalShape.Text = StringResources.GetString(1984285154);
        btnSelectedExternalShape.UseVisualStyleBackColor = false;
        btnSelectedExternalShape.BackColorChanged += new EventHandler(btnColor_Click);
        btnSelectedExternalShape.Click += new EventHandler(button24_Click);
        //
        // lblSelectedInternalShape
        //
        lblSelectedInternalShape.Location = new Point(3, 90);
        lblSelectedInternalShape.Name = StringResources.GetString(1984285143);
        lblSelectedInternalShape.Size = new Size(98, 29);
        lblSelectedInternalShape.TabIndex = 6;
        lblSelectedInternalShape.Text = StringResources.GetString(1984285110);
        lblSelectedInternalShape.TextAlign = ContentAlignment.MiddleRight;
        //
        // tabSnaps
        //
        tabSnaps.AutoScroll = true;
        tabSnaps.Controls.Add(grpPolar);
        tabSnaps.Controls.Add(grpGrid);
        tabSnaps.Controls.Add(groupBox14);
        tabSnaps.Controls.Add(cbEnableSnaps);
        tabSnaps.Location = new Point(4, 4);
        tabSnaps.Name = StringResources.GetString(1984285079);
        tabSnaps.Padding = new Padding(3);
        tabSnaps.Size = new Size(768, 285);
        tabSnaps.TabIndex = 7;
        tabSnaps.Text = StringResources.GetString(1984285060);
        tabSnaps.UseVisualStyleBackColor = true;
        //
        // grpPolar
        //
        grpPolar.Controls.Add(comboPolarAngleIncrement);
        grpPolar.Controls.Add(lblPolarAngleIncrement);
        grpPolar.Location = new Point(304, 152);
        grpPolar.Name = StringResources.GetString(1984285297);
        grpPolar.Size = new Size(195, 50);
        grpPolar.TabIndex = 3;
        grpPolar.TabStop = false;
        grpPolar.Text = StringResources.GetString(1984285282);
        //
        // comboPolarAngleIncrement
        //
        comboPolarAngleIncrement.FormattingEnabled = true;
        comboPolarAngleIncrement.Items.AddRange(new object[] {
            StringResources.GetString(1984285255),
            StringResources.GetString(1984285262),
            StringResources.GetString(1984285237),
            StringResources.GetString(1984285244),
            StringResources.GetString(1984285217),
            StringResources.GetString(1984285224),
            StringResources.GetString(1984285215),
            StringResources.GetString(1984285190)});
        comboPolarAngleIncrement.Location = new Point(99, 18);
        comboPolarAngleIncrement.Name = StringResources.GetString(1984285198);
        comboPolarAngleIncrement.Size = new Size(84, 21);
        comboPolarAngleIncrement.TabIndex = 1;
        //
        // lblPolarAngleIncrement
        //
        lblPolarAngleIncrement.AutoSize = true;
        lblPolarAngleIncrement.Location = new Point(6, 22);
        lblPolarAngleIncrement.Name = StringResources.GetString(1984250377);
        lblPolarAngleIncrement.Size = new Size(87, 13);
        lblPolarAngleIncrement.TabIndex = 0;
        lblPolarAngleIncrement.Text = StringResources.GetString(1984285414);
        //
        // grpGrid
        //
        grpGrid.Controls.Add(txtSpacingY);
        grpGrid.Controls.Add(lblSpacingY);
        grpGrid.Controls.Add(txtSpacingX);
        grpGrid.Controls.Add(cbShowGrid);
        grpGrid.Controls.Add(lblSpacingX);
        grpGrid.Location = new Point(8, 152);
        grpGrid.Name = StringResources.GetString(1984285407);
        grpGrid.Size = new Size(290, 50);
        grpGrid.TabIndex = 2;
        grpGrid.TabStop = false;
        grpGrid.Text = StringResources.GetString(1984285389);
        //
        // txtSpacingY
        //
        txtSpacingY.Location = new Point(129, 19);
        txtSpacingY.Name = StringResources.GetString(1984285372);
        txtSpacingY.Size = new Size(64, 20);
        txtSpacingY.TabIndex = 3;
        //
        // lblSpacingY
        //
        lblSpacingY.AutoSize = true;
        lblSpacingY.Location = new Point(106, 22);
        lblSpacingY.Name = StringResources.GetString(1984251615);
        lblSpacingY.Size = new Size(17, 13);
        lblSpacingY.TabIndex = 2;
        lblSpacingY.Text = StringResources.GetString(1984246610);
        //
        // txtSpacingX
        //
        txtSpacingX.Location = new Point(34, 19);
        txtSpacingX.Name = StringResources.GetString(1984285353);
        txtSpacingX.Size = new Size(64, 20);
        txtSpacingX.TabIndex = 1;
        //
        // cbShowGrid
        //
        cbShowGrid.AutoSize = true;
        cbShowGrid.ImageAlign = ContentAlignment.MiddleLeft;
        cbShowGrid.Location = new Point(203, 21);
        cbShowGrid.Name = StringResources.GetString(1984285318);
        cbShowGrid.Size = new Size(75, 17);
        cbShowGrid.TabIndex = 4;
        cbShowGrid.Text = StringResources.GetString(1984285556);
        cbShowGrid.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbShowGrid.UseVisualStyleBackColor = true;
        cbShowGrid.CheckedChanged += new EventHandler(cbEnableSnaps_CheckedChanged);
        //
        // lblSpacingX
        //
        lblSpacingX.AutoSize = true;
        lblSpacingX.Location = new Point(11, 22);
        lblSpacingX.Name = StringResources.GetString(1984251517);
        lblSpacingX.Size = new Size(17, 13);
        lblSpacingX.TabIndex = 0;
        lblSpacingX.Text = StringResources.GetString(1984246635);
        //
        // groupBox14
        //
        groupBox14.Controls.Add(btnSnapNone);
        groupBox14.Controls.Add(btnSnapAll);
        groupBox14.Controls.Add(cbTangent);
        groupBox14.Controls.Add(cbPerpendicular);
        groupBox14.Controls.Add(cbIntersection);
        groupBox14.Controls.Add(cbEdge);
        groupBox14.Controls.Add(cbGrid);
        groupBox14.Controls.Add(cbArcCenter);
        groupBox14.Controls.Add(cbMidpoint);
        groupBox14.Controls.Add(cbEndPoint);
        groupBox14.Location = new Point(8, 33);
        groupBox14.Name = StringResources.GetString(1984285540);
        groupBox14.Size = new Size(493, 113);
        groupBox14.TabIndex = 1;
        groupBox14.TabStop = false;
        groupBox14.Text = StringResources.GetString(1984285521);
        //
        // btnSnapNone
        //
        btnSnapNone.Anchor = AnchorStyles.Bottom;
        btnSnapNone.Location = new Point(249, 84);
        btnSnapNone.Name = StringResources.GetString(1984285494);
        btnSnapNone.Size = new Size(83, 23);
        btnSnapNone.TabIndex = 9;
        btnSnapNone.Text = StringResources.GetString(1984285484);
        btnSnapNone.UseVisualStyleBackColor = true;
        btnSnapNone.Click += new EventHandler(button33_Click);
        //
        // btnSnapAll
        //
        btnSnapAll.Anchor = AnchorStyles.Bottom;
        btnSnapAll.Location = new Point(160, 84);
        btnSnapAll.Name = StringResources.GetString(1984285468);
        btnSnapAll.Size = new Size(83, 23);
        btnSnapAll.TabIndex = 8;
        btnSnapAll.Text = StringResources.GetString(1984285684);
        btnSnapAll.UseVisualStyleBackColor = true;
        btnSnapAll.Click += new EventHandler(button32_Click);
        //
        // cbTangent
        //
        cbTangent.Image = ImageResources.GetBitmap30();
        cbTangent.ImageAlign = ContentAlignment.MiddleLeft;
        cbTangent.Location = new Point(366, 54);
        cbTangent.Name = StringResources.GetString(1984285667);
        cbTangent.Size = new Size(111, 29);
        cbTangent.TabIndex = 7;
        cbTangent.Text = StringResources.GetString(1984285660);
        cbTangent.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbTangent.UseVisualStyleBackColor = true;
        //
        // cbPerpendicular
        //
        cbPerpendicular.Image = ImageResources.GetBitmap29();
        cbPerpendicular.ImageAlign = ContentAlignment.MiddleLeft;
        cbPerpendicular.Location = new Point(366, 19);
        cbPerpendicular.Name = StringResources.GetString(1984285646);
        cbPerpendicular.Size = new Size(111, 29);
        cbPerpendicular.TabIndex = 3;
        cbPerpendicular.Text = StringResources.GetString(1984285601);
        cbPerpendicular.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbPerpendicular.UseVisualStyleBackColor = true;
        //
        // cbIntersection
        //
        cbIntersection.Image = ImageResources.GetBitmap27();
        cbIntersection.ImageAlign = ContentAlignment.MiddleLeft;
        cbIntersection.Location = new Point(132, 54);
        cbIntersection.Name = StringResources.GetString(1984285597);
        cbIntersection.Size = new Size(111, 29);
        cbIntersection.TabIndex = 5;
        cbIntersection.Text = StringResources.GetString(1984283761);
        cbIntersection.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbIntersection.UseVisualStyleBackColor = true;
        //
        // cbEdge
        //
        cbEdge.Image = ImageResources.GetBitmap23();
        cbEdge.ImageAlign = ContentAlignment.MiddleLeft;
        cbEdge.Location = new Point(132, 19);
        cbEdge.Name = StringResources.GetString(1984283758);
        cbEdge.Size = new Size(111, 29);
        cbEdge.TabIndex = 1;
        cbEdge.Text = StringResources.GetString(1984283738);
        cbEdge.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbEdge.UseVisualStyleBackColor = true;
        //
        // cbGrid
        //
        cbGrid.Image = ImageResources.GetBitmap26();
        cbGrid.ImageAlign = ContentAlignment.MiddleLeft;
        cbGrid.Location = new Point(249, 54);
        cbGrid.Name = StringResources.GetString(1984283721);
        cbGrid.Size = new Size(111, 29);
        cbGrid.TabIndex = 6;
        cbGrid.Text = StringResources.GetString(1984283685);
        cbGrid.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbGrid.UseVisualStyleBackColor = true;
        //
        // cbArcCenter
        //
        cbArcCenter.Image = ImageResources.GetBitmap24();
        cbArcCenter.ImageAlign = ContentAlignment.MiddleLeft;
        cbArcCenter.Location = new Point(249, 19);
        cbArcCenter.Name = StringResources.GetString(1984283690);
        cbArcCenter.Size = new Size(111, 29);
        cbArcCenter.TabIndex = 2;
        cbArcCenter.Text = StringResources.GetString(1984283649);
        cbArcCenter.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbArcCenter.UseVisualStyleBackColor = true;
        //
        // cbMidpoint
        //
        cbMidpoint.Image = ImageResources.GetBitmap28();
        cbMidpoint.ImageAlign = ContentAlignment.MiddleLeft;
        cbMidpoint.Location = new Point(15, 54);
        cbMidpoint.Name = StringResources.GetString(1984283888);
        cbMidpoint.Size = new Size(111, 29);
        cbMidpoint.TabIndex = 4;
        cbMidpoint.Text = StringResources.GetString(1984283880);
        cbMidpoint.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbMidpoint.UseVisualStyleBackColor = true;
        //
        // cbEndPoint
        //
        cbEndPoint.Image = ImageResources.GetBitmap25();
        cbEndPoint.ImageAlign = ContentAlignment.MiddleLeft;
        cbEndPoint.Location = new Point(15, 19);
        cbEndPoint.Name = StringResources.GetString(1984283864);
        cbEndPoint.Size = new Size(111, 29);
        cbEndPoint.TabIndex = 0;
        cbEndPoint.Text = StringResources.GetString(1984283824);
        cbEndPoint.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbEndPoint.UseVisualStyleBackColor = true;
        //
        // cbEnableSnaps
        //
        cbEnableSnaps.AutoSize = true;
        cbEnableSnaps.ImageAlign = ContentAlignment.MiddleLeft;
        cbEnableSnaps.Location = new Point(8, 10);
        cbEnableSnaps.Name = StringResources.GetString(1984283808);
        cbEnableSnaps.Size = new Size(132, 17);
        cbEnableSnaps.TabIndex = 0;
        cbEnableSnaps.Text = StringResources.GetString(1984283802);
        cbEnableSnaps.TextImageRelation = TextImageRelation.ImageBeforeText;
        cbEnableSnaps.UseVisualStyleBackColor = true;
        cbEnableSnaps.CheckedChanged += new EventHandler(cbEnableSnaps_CheckedChanged);
        //
        // tabToolbar
        //
        tabToolbar.Controls.Add(grpToolbar);
        tabToolbar.Location = new Point(4, 4);
        tabToolbar.Name = StringResources.GetString(1984284030);
        tabToolbar.Padding = new Padding(3);
        tabToolbar.Size = new Size(768, 285);
        tabToolbar.TabIndex = 8;
        tabToolbar.Text = StringResources.GetString(1984298727);
        tabToolbar.UseVisualStyleBackColor = true;
        //
        // grpToolbar
        //
        grpToolbar.Controls.Add(btnMoveRight);
        grpToolbar.Controls.Add(btnMoveLeft);
        grpToolbar.Controls.Add(btnRemoveFromToolbar);
        grpToolbar.Controls.Add(btnAddToToolbar);
        grpToolbar.Controls.Add(lblToolbar);
        grpToolbar.Controls.Add(lbToolbar);
        grpToolbar.Controls.Add(lblMenu);
        grpToolbar.Controls.Add(lbMenu);
        grpToolbar.Location = new Point(6, 8);
        grpToolbar.Name = StringResources.GetString(1984283987);
        grpToolbar.Size = new Size(638, 261);
        grpToolbar.TabIndex = 2;
        grpToolbar.TabStop = false;
        grpToolbar.Text = StringResources.GetString(1984283959);
        //
        // btnMoveRight
        //
        btnMoveRight.Font = new Font(StringResources.GetString(1984246592), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        btnMoveRight.Location = new Point(537, 149);
        btnMoveRight.Name = StringResources.GetString(1984283921);
        btnMoveRight.Size = new Size(29, 23);
        btnMoveRight.TabIndex = 7;
        btnMoveRight.Text = StringResources.GetString(1984283904);
        btnMoveRight.UseVisualStyleBackColor = true;
        btnMoveRight.Click += new EventHandler(btnMoveRight_Click);
        //
        // btnMoveLeft
        //
        btnMoveLeft.Font = new Font(StringResources.GetString(1984246592), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        btnMoveLeft.Location = new Point(537, 120);
        btnMoveLeft.Name = StringResources.GetString(1984284151);
        btnMoveLeft.Size = new Size(29, 23);
        btnMoveLeft.TabIndex = 6;
        btnMoveLeft.Text = StringResources.GetString(1984284152);
        btnMoveLeft.UseVisualStyleBackColor = true;
        btnMoveLeft.Click += new EventHandler(btnMoveLeft_Click);
        //
        // btnRemoveFromToolbar
        //
        btnRemoveFromToolbar.Location = new Point(231, 149);
        btnRemoveFromToolbar.Name = StringResources.GetString(1984284143);
        btnRemoveFromToolbar.Size = new Size(75, 23);
        btnRemoveFromToolbar.TabIndex = 5;
        btnRemoveFromToolbar.Text = StringResources.GetString(1984284124);
        btnRemoveFromToolbar.UseVisualStyleBackColor = true;
        btnRemoveFromToolbar.Click += new EventHandler(button30_Click);
        //
        // btnAddToToolbar
        //
        btnAddToToolbar.Location = new Point(231, 120);
        btnAddToToolbar.Name = StringResources.GetString(1984284106);
        btnAddToToolbar.Size = new Size(75, 23);
        btnAddToToolbar.TabIndex = 4;
        btnAddToToolbar.Text = StringResources.GetString(1984284090);
        btnAddToToolbar.UseVisualStyleBackColor = true;
        btnAddToToolbar.Click += new EventHandler(btnUp_Click);
        //
        // lblToolbar
        //
        lblToolbar.AutoSize = true;
        lblToolbar.Location = new Point(309, 27);
        lblToolbar.Name = StringResources.GetString(1984284075);
        lblToolbar.Size = new Size(84, 13);
        lblToolbar.TabIndex = 3;
        lblToolbar.Text = StringResources.GetString(1984284034);
        //
        // lbToolbar
        //
        lbToolbar.Alignment = ListViewAlignment.Default;
        lbToolbar.AutoArrange = false;
        lbToolbar.Columns.AddRange(new ColumnHeader[] { colToolbar });
        lbToolbar.FullRowSelect = true;
        lbToolbar.HeaderStyle = ColumnHeaderStyle.None;
        lbToolbar.HideSelection = false;
        lbToolbar.LargeImageList = imageList48;
        lbToolbar.Location = new Point(312, 43);
        lbToolbar.MultiSelect = false;
        lbToolbar.Name = StringResources.GetString(1984284284);
        lbToolbar.ShowGroups = false;
        lbToolbar.Size = new Size(219, 212);
        lbToolbar.SmallImageList = imageList48;
        lbToolbar.TabIndex = 2;
        lbToolbar.UseCompatibleStateImageBehavior = false;
        lbToolbar.View = View.List;
        lbToolbar.SelectedIndexChanged += new EventHandler(lbToolbar_SelectedIndexChanged);
        //
        // colToolbar
        //
        colToolbar.Width = 180;
        //
        // imageList48
        //
        imageList48.ColorDepth = ColorDepth.Depth8Bit;
        imageList48.ImageSize = new Size(16, 16);
        imageList48.TransparentColor = Color.Transparent;
        //
        // lblMenu
        //
        lblMenu.AutoSize = true;
        lblMenu.Location = new Point(6, 27);
        lblMenu.Name = StringResources.GetString(1984284240);
        lblMenu.Size = new Size(108, 13);
        lblMenu.TabIndex = 1;
        lblMenu.Text = StringResources.GetString(1984284211);
        //
        // lbMenu
        //
        lbMenu.Alignment = ListViewAlignment.Default;
        lbMenu.AutoArrange = false;
        lbMenu.Columns.AddRange(new ColumnHeader[] { colMenu });
        lbMenu.FullRowSelect = true;
        lbMenu.HeaderStyle = ColumnHeaderStyle.None;
        lbMenu.HideSelection = false;
        lbMenu.LargeImageList = imageList;
        lbMenu.Location = new Point(6, 43);
        lbMenu.MultiSelect = false;
        lbMenu.Name = StringResources.GetString(1984284201);
        lbMenu.ShowGroups = false;
        lbMenu.Size = new Size(219, 212);
        lbMenu.SmallImageList = imageList;
        lbMenu.TabIndex = 0;
        lbMenu.UseCompatibleStateImageBehavior = false;
        lbMenu.View = View.List;
        //
        // colMenu
        //
        colMenu.Width = 180;
        //
        // imageList
        //
        imageList.ColorDepth = ColorDepth.Depth8Bit;
        imageList.ImageSize = new Size(16, 16);
        imageList.TransparentColor = Color.Transparent;
        //
        // tabControlListBox1
        //
        tabControlListBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        tabControlListBox1.AttachedControl = hiddenTabControl1;
        tabControlListBox1.ItemHeight = 13;
        tabControlListBox1.Location = new Point(0, 0);
        tabControlListBox1.Name = StringResources.GetString(1984284169);
        tabControlListBox1.SelectedIndex = 2;
        tabControlListBox1.SelectedValue = null;
        tabControlListBox1.Size = new Size(133, 311);
        tabControlListBox1.Sorted = false;
        tabControlListBox1.TabIndex = 3;
        //
        // SettingsForm
        //
        AcceptButton = btnOK;
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        AutoSize = true;
        CancelButton = btnCancel;
        ClientSize = new Size(899, 342);
        ControlBox = false;
        Controls.Add(btnCancel);
        Controls.Add(btnOK);
        Controls.Add(panelMain);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = StringResources.GetString(1984284384);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResources.GetString(1984294768);
        FormClosed += new FormClosedEventHandler(OptionsForm_FormClosed);
        Load += new EventHandler(OptionsForm_Load);
        HelpRequested += new HelpEventHandler(OptionsForm_HelpRequested);
        ((ISupportInitialize)errorProvider).EndInit();
        panelMain.ResumeLayout(false);
        hiddenTabControl1.ResumeLayout(false);
        tabGeneral.ResumeLayout(false);
        tabGeneral.PerformLayout();
        grpDuplicateNudge.ResumeLayout(false);
        grpDuplicateNudge.PerformLayout();
        grpUnits.ResumeLayout(false);
        grpUnits.PerformLayout();
        ((ISupportInitialize)udUIDecimals).EndInit();
        tabDXFImport.ResumeLayout(false);
        tabDXFImport.PerformLayout();
        grpImportScaling.ResumeLayout(false);
        tabToolpathing.ResumeLayout(false);
        tabToolpathing.PerformLayout();
        grpDrilling.ResumeLayout(false);
        grpDrilling.PerformLayout();
        tabCutOrder.ResumeLayout(false);
        grpCutOrder.ResumeLayout(false);
        grpCutOrder.PerformLayout();
        tabContact.ResumeLayout(false);
        tabContact.PerformLayout();
        tabCosting.ResumeLayout(false);
        grpCosting.ResumeLayout(false);
        grpCosting.PerformLayout();
        tabColours.ResumeLayout(false);
        tabSnaps.ResumeLayout(false);
        tabSnaps.PerformLayout();
        grpPolar.ResumeLayout(false);
        grpPolar.PerformLayout();
        grpGrid.ResumeLayout(false);
        grpGrid.PerformLayout();
        groupBox14.ResumeLayout(false);
        tabToolbar.ResumeLayout(false);
        grpToolbar.ResumeLayout(false);
        grpToolbar.PerformLayout();
        ResumeLayout(false);
    }
}
