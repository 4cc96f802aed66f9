using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CaldaRen;
using ArtControlLibrary;
using ArtDataSet;
using ArtDisplay;
using ArtGeometry;
using ArtMathLibrary;
using ArtToolPath.Properties;
using ArtControlLibrary.DisplayComponent;
using DXDisplay = ArtControlLibrary.DisplayComponent.DXDisplay;
using SettingsData;
using SettingsData.Toolpathing;
using Microsoft.DirectX;
using CaldaRen.DelegateTypes;
using CaldaRen.EventManagers;
using ArtMessageBox;
using DataTools;
using System.Reflection;
using MaterialTemplatesRow = SettingsData.TemplateDataSet.MaterialTemplatesRow;
using LayerLibraryRow = SettingsData.ToolShopDataSet.LayerLibraryRow;

namespace ArtToolPath
{
    /// <summary>
    /// Form to add or modify Toolpathing templates
    /// </summary>
    public partial class DynTemplateForm2 : Form
    {
        // Parent ToolPath form.
        private FormToolPath m_Parent;

        // ToolpathingStrategyMap
        private ToolpathingStrategyMap m_Map;

        /// <summary>
        /// Tools this dialog may assign, keyed by tool changer number. LoadMachiningToolChanger
        /// fills it on Load. CreateMainTool and CreatePrePiercingTool take its first entry, and the
        /// tool-number changing handlers index it with the newly chosen number, so that number has
        /// to be a key here.
        /// </summary>
        private IDictionary<int, ToolChangerType> m_Machining;

        /// <summary>
        /// Template being edited or last saved. Save... refreshes it from the combo box and the
        /// naming dialog, and an OK close in edit-template mode sets it to the combo text, or to
        /// null when the box is empty.
        /// </summary>
        private string m_EditedTemplateName;

        /// <summary>
        /// True from StartDrillPointPlacement until FinishDrillPointPlacement, and changed only
        /// through SetDrillPoints. Load uses it to show the add-drill-points title and hide the
        /// Drill Points button, and OnFormClosed uses it to restore the cursor.
        /// </summary>
        private bool m_DrillPoints = false;

        // ThreadPoolThread used to get if somethinng is a drill hole
        private BackgroundWorker m_BackgroundWorkerIsDrillHole;

        // Set while the drill hole check is running
        private bool m_IsCheckingDrillHole = false;

        /// <summary>
        /// Reentrancy guard held while CalculateCuttingParameters rebinds the grid. Strategy events
        /// raised during that rebinding return at once from CalculateCuttingParameters and do not
        /// clear the template selection in OnStrategyPropertyChange, so a grid rebind alone never
        /// deselects a template.
        /// </summary>
        private bool m_ModifyingToolpathingStrategyFromPropertyGrid = false;

        /// <summary>
        /// Display window taken from the parent in Create. Its Art3D view receives the drill point
        /// handlers, the cursor changes and the preview polyline.
        /// </summary>
        private ArtDisplay.FormDisplay m_Display;
        /// <summary>
        /// Drill shape created by the last mouse up in placement mode. While it is non-null, a
        /// press on selection node 2 starts a drag, and a mouse up after dragging or placing sends
        /// the update-drill-points command. A press on empty space, or with another button, clears
        /// it.
        /// </summary>
        private ClosedShape m_NewDrillPoint = null;

        /// <summary>
        /// Dragging and Placing drive the cursor through their setters and make mouse moves forward
        /// the pointer position as click commands. Art3D_MouseUp resets both.
        /// </summary>
        private bool m_Dragging = false;
        private bool m_Placing = false;
        /// <summary>
        /// Set by a left press on empty space. It tells the next mouse up to create a drill shape
        /// at the pressed point instead of updating an existing one.
        /// </summary>
        private bool m_RemoveMouseUp = false;

        /// <summary>
        /// Workplane coordinates of the last placement press. PlaceDrillPoint writes them and
        /// Art3D_MouseUp reads them as the new drill's centre.
        /// </summary>
        private double m_MouseRealX;
        private double m_MouseRealY;
        /// <summary>
        /// Half of the main tool's cut width, taken on the placement press. The preview uses it as
        /// the radius, and CreateDrillAt receives twice this value as the diameter.
        /// </summary>
        private double m_DrillPointRadius;

        /// <summary>
        /// The parent's drawing data set. Selection, deletion, undo grouping and new drill shapes
        /// all go through it.
        /// </summary>
        private ArtTSDataBase m_DataBase;

        /// <summary>
        /// The three dialog-type flags are set in Create from one ToolpathDialogType value, so at
        /// most one of them is true. The Normal type leaves all three false, and the dialog then
        /// acts as a template picker.
        /// </summary>
        private bool m_EditToolPath = false;
        private bool m_EditTemplate = false;
        private bool m_NewTemplate = false;

        /// <summary>
        /// Set only by an OK click whose strategy has no error or whose error the user accepts.
        /// FormClosing stores the edited template, the dialog size and the template file only when
        /// it is true.
        /// </summary>
        private bool m_CloseOkay = false;

        // Editing a template without a valid template name
        private bool m_EditInValidToolpath = false;

        /// <summary>
        /// Category flags. The public setters keep at most one of them true; when all are false,
        /// the general template set and tool list are used.
        /// </summary>
        private bool m_ThreadMilling = false;
        private bool m_TextToolpathing = false;
        private bool m_EngravingToolpathing;
        private bool m_DrillToolpathing = false;
        /// <summary>
        /// Material, layers and thickness handed to the naming dialog. They start from the
        /// constructor arguments. With ATP loaded, each press of Save... in an edit or new mode
        /// refreshes them from the current strategy wherever the strategy has a value.
        /// </summary>
        private string m_EditedMaterial;

        private List<string> m_EditedLayers;
        /// <summary>
        /// Set when the user declines to keep a strategy that reports errors. FormClosing consumes
        /// it once to cancel the close that the OK button's DialogResult would otherwise complete.
        /// </summary>
        private bool m_Cancel;

        /// <summary>
        /// Null when no thickness is known for the edited item.
        /// </summary>
        private double? m_EditedThickness;
        /// <summary>
        /// Chosen in Load from the category flags and Unknown until then. It is passed as the
        /// category to the naming dialog and to the material and layer table writes.
        /// </summary>
        private TemplateCategory m_Category = TemplateCategory.Unknown;

        private IContainer components;
        private Button buttonDelete;
        private Button chooseLayerButton;
        private TabbedPropertyGrid tabbedPropertyGrid;
        private Button cancelButton;
        private Button okButton;
        private Button drillPointsButton;
        private ContextMenuStrip rightClickMenuStrip;
        private ToolStripSeparator rightClickToolStripMenuItemDivider;
        private ToolStripMenuItem finishToolStripMenuItem1;
        /// <summary>
        /// Sorted drop-down list of the map's template names. Selecting an item replaces the
        /// current strategy with a copy of that template and enables Delete. Setting SelectedIndex
        /// to -1 only disables Delete.
        /// </summary>
        public ComboBox templateComboBox;

        /// <summary>
        /// Opens in Normal mode with no edited template, layers, material or thickness.
        /// </summary>
        public DynTemplateForm2(FormToolPath p)
        {
            // InitializeComponent runs first so that Create can overwrite the designer's size with
            // the saved one.
            InitializeComponent();
            Create(p, ToolpathDialogType.Normal, null, null, null, null);
        }

        /// <summary>
        /// Opens in the given dialog mode and passes along the item being edited. Load can then
        /// preselect its template, and the naming dialog can start from its layer, material and
        /// thickness.
        /// </summary>
        public DynTemplateForm2(FormToolPath p, ToolpathDialogType tpDlgType,
            string editedTemplate,
            List<string> editedLayers, string editedMaterial, double? editedThickness)
        {
            InitializeComponent();
            Create(p, tpDlgType, editedTemplate, editedLayers, editedMaterial, editedThickness);
        }

        /// <summary>
        /// Flag that indicates we are editing an existing Toolpath
        /// </summary>
        public bool EditToolPath
        {
            get { return m_EditToolPath; }
        }

        /// <summary>
        /// Flag that indicates we are editing an existing template
        /// </summary>
        public bool EditTemplate
        {
            get { return m_EditTemplate; }
        }

        /// <summary>
        /// Flag that indicates we are creating a new template
        /// </summary>
        public bool NewTemplate
        {
            get { return m_NewTemplate; }
        }

        /// <summary>
        /// Name of edited template
        /// </summary>
        public string EditedTemplateName
        {
            get { return m_EditedTemplateName; }
        }

        /// <summary>
        /// Setting true clears the text, drill and engraving flags; setting false clears only this
        /// one. Example: with DrillToolPathing true, ThreadMilling = true leaves only thread
        /// milling set, and a later ThreadMilling = false leaves all four false.
        /// </summary>
        public bool ThreadMilling
        {
            get { return m_ThreadMilling; }
            set
            {
                if (value == true)
                {
                    m_DrillToolpathing = false;
                    m_TextToolpathing = false;
                    m_EngravingToolpathing = false;
                }
                m_ThreadMilling = value;
            }
        }

        /// <summary>
        /// Same rule as ThreadMilling: setting true clears the other three category flags, and
        /// setting false clears only this one.
        /// </summary>
        public bool CentrelineEngraving
        {
            get { return m_EngravingToolpathing; }
            set
            {
                if (value == true)
                {
                    m_DrillToolpathing = false;
                    m_TextToolpathing = false;
                    m_ThreadMilling = false;
                }
                m_EngravingToolpathing = value;
            }
        }

        /// <summary>
        /// Same exclusivity rule; only a true value touches the other flags.
        /// </summary>
        public bool TextToolPathing
        {
            get { return m_TextToolpathing; }
            set
            {
                if (value == true)
                {
                    m_DrillToolpathing = false;
                    m_EngravingToolpathing = false;
                    m_ThreadMilling = false;
                }
                m_TextToolpathing = value;

            }
        }

        /// <summary>
        /// Same exclusivity rule. Load reads this flag for drill tool selection, for the Drill
        /// Points button, for the title and for the Drills category.
        /// </summary>
        public bool DrillToolPathing
        {
            get { return m_DrillToolpathing; }
            set
            {
                if (value == true)
                {
                    m_TextToolpathing = false;
                    m_EngravingToolpathing = false;
                    m_ThreadMilling = false;
                }
                m_DrillToolpathing = value;
            }
        }

        /// <summary>
        /// Flag that indicates we are adding drill points
        /// </summary>
        public bool DrillPoints
        {
            get { return m_DrillPoints; }
        }

        /// <summary>
        /// Private setter, so only the placement start and finish methods change the flag.
        /// </summary>
        private void SetDrillPoints(bool value)
        {
            m_DrillPoints = value;
        }

        /// <summary>
        /// Current strategy.  Will set the current strategy in the map
        /// or return the strategy in the map
        /// </summary>
        public ToolpathingStrategy CurrentStrategy
        {
            // Reads through m_Map, so the map has to exist. Before Load, that holds only if the
            // setter below has already run.
            get { return this.m_Map.CurrentStrategy; }
            set
            {
                // In edit modes, the incoming strategy decides the category flags. Otherwise the
                // form's flags are stamped onto the strategy, so the caller's object is changed.
                if (EditToolPath || EditTemplate)
                {
                    TextToolPathing = value.TextToolPathing;
                    DrillToolPathing = value.DrillPointToolPathing;
                    CentrelineEngraving = value.CentreLineEngraving;
                    ThreadMilling = value.ThreadMilling;
                }
                else
                {
                    value.TextToolPathing = TextToolPathing;
                    value.DrillPointToolPathing = DrillToolPathing;
                    value.CentreLineEngraving = CentrelineEngraving;
                    value.ThreadMilling = ThreadMilling;
                }

                // Before the map exists, LoadMap loads the template set for the flags just set and
                // installs the value. Setting this property before the form is shown therefore
                // picks the matching template set.
                if (m_Map == null)
                    LoadMap(value);
                else
                    m_Map.CurrentStrategy = value;

                // Rebinds the grid; this step is skipped while a rebind is already in progress.
                this.CalculateCuttingParameters(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Plain wrapper over m_RemoveMouseUp with no side effects, unlike Dragging and Placing.
        /// </summary>
        private bool RemovingMouseUp
        {
            get { return this.m_RemoveMouseUp; }
            set { this.m_RemoveMouseUp = value; }
        }

        /// <summary>
        /// The setter also sets the 3D view cursor: SizeAll while dragging, Cross otherwise.
        /// m_Display must already be set, which Create does.
        /// </summary>
        private bool Dragging
        {
            get { return this.m_Dragging; }
            set
            {
                this.m_Dragging = value;
                //If we are dragging, always show appropriate cursor
                if (this.m_Dragging == true)
                {
                    m_Display.Art3D.Cursor = Cursors.SizeAll;
                }
                else
                {
                    m_Display.Art3D.Cursor = Cursors.Cross;
                }
            }
        }

        /// <summary>
        /// Same cursor rule as Dragging. Either flag turning false resets the cursor to Cross, even
        /// if the other flag is still true.
        /// </summary>
        private bool Placing
        {
            get { return this.m_Placing; }
            set
            {
                this.m_Placing = value;

                //If we are placing, always show appropriate cursor
                if (this.m_Placing == true)
                {
                    m_Display.Art3D.Cursor = Cursors.SizeAll;
                }
                else
                {
                    m_Display.Art3D.Cursor = Cursors.Cross;
                }
            }
        }


        /// <summary>
        /// Signals that the strategy property has changed
        /// in the property grid
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> StrategyPropertyChanged;

        /// <summary>
        /// Shared constructor body. It stores the parent's display and data set, derives the
        /// dialog-type flags, keeps the edited item's data, restores the saved size and wires the
        /// drill hole worker. Template and tool data are not touched until Load.
        /// </summary>
        private void Create(FormToolPath p,
            ToolpathDialogType tpDlgType,
            string editedTemplate,
            List<string> editedLayers, string editedMaterial, double? editedThickness)
        {
            m_Parent = p;
            m_Display = m_Parent.DisplayForm;
            m_DataBase = m_Parent.m_pdataSet;

            // Each flag compares the same enum value, so at most one can be true.
            m_EditToolPath = tpDlgType == ToolpathDialogType.EditToolpath ? true : false;
            m_EditTemplate = tpDlgType == ToolpathDialogType.EditTemplate ? true : false;
            m_NewTemplate = tpDlgType == ToolpathDialogType.NewTemplate ? true : false;

        
            // True when editing a template that has no name, that is, a null or zero-length name
            // in EditTemplate mode. Load then keeps OK visible and skips preselecting a template.
            m_EditInValidToolpath = m_EditTemplate && (editedTemplate == null || (editedTemplate != null && editedTemplate.Length < 1));

            m_EditedTemplateName = editedTemplate;

            m_EditedLayers = editedLayers;
            m_EditedMaterial = editedMaterial;
            m_EditedThickness = editedThickness;

            // The saved dialog size replaces the designer's ClientSize. It is written back only on
            // an OK close.
            this.Size = Settings.Default.SizeSetting;

            // The worker runs drill hole checks off the UI thread; cancellation is enabled on it.
            m_BackgroundWorkerIsDrillHole = new BackgroundWorker();
            m_BackgroundWorkerIsDrillHole.WorkerSupportsCancellation = true;
            m_BackgroundWorkerIsDrillHole.DoWork +=
                new DoWorkEventHandler(BackgroundWorkerIsDrillHole_DoWork);
            // RunWorkerCompleted is raised on the thread that started the worker, here the UI
            // thread, so the handler can set the cursor directly.
            m_BackgroundWorkerIsDrillHole.RunWorkerCompleted +=
                delegate(object sender, RunWorkerCompletedEventArgs e)
                {
                    // The result object decides the cursor: Default over a drill hole, Cross
                    // elsewhere. Clearing the busy flag afterwards lets the next mouse move start
                    // another check.
                    DrillHoleFinderResult result =
                         (DrillHoleFinderResult)e.Result;

                    if (result.IsDrillHole == false)
                    {
                        m_Display.Art3D.Cursor = Cursors.Cross;
                    }
                    else
                    {
                        m_Display.Art3D.Cursor = Cursors.Default;
                    }

                    m_IsCheckingDrillHole = false;
                };
        }

        /// <summary>
        /// Save... handler. It seeds the naming dialog from the current strategy. On OK it copies
        /// the chosen layer, material and thickness into the strategy, overwrites or adds the named
        /// template and refreshes the combo box. It then writes the template file in new-template
        /// mode and, with ATP loaded, can assign the name in the material templates and layer
        /// library tables, according to the dialog's check boxes.
        /// </summary>
        private void chooseLayerButton_Click(object sender, EventArgs e)
        {
            // The edited values are refreshed from the strategy only with ATP loaded and in an
            // edit or new mode. A null layer or material name, or a missing thickness, leaves the
            // earlier value in place.
            if (Globals.IsATPLoaded)
            {
                if (EditTemplate || NewTemplate || EditToolPath)
                {
                    if (m_Map.CurrentStrategy != null)
                    {

                        if (m_Map.CurrentStrategy.LayerName != null)
                        {
                            // The strategy holds one layer name, so the edited layer list becomes
                            // a one-item list.
                            m_EditedLayers = new List<string>(new string[]
                                { m_Map.CurrentStrategy.LayerName });
                        }
                        if (m_Map.CurrentStrategy.MaterialName != null)
                        {
                            m_EditedMaterial = m_Map.CurrentStrategy.MaterialName;
                        }
                        if (m_Map.CurrentStrategy.MaterialThickness.HasValue)
                        {
                            m_EditedThickness =
                                m_Map.CurrentStrategy.MaterialThickness;
                        }
                        // The template name comes from the combo box only in the two template
                        // modes; when editing a toolpath, the dialog gets no name.
                        if (EditTemplate || NewTemplate)
                        {
                            if (templateComboBox.SelectedItem != null)
                            {
                                m_EditedTemplateName =
                                    templateComboBox.SelectedItem.ToString();
                            }
                        }
                    }
                }
            }

            // The dialog receives the existing template names from the combo box along with the
            // edited layer, material and thickness.
            DynTemplateNameInput form =
                new DynTemplateNameInput(
                    m_Parent.m_pdataSet,
                    m_Category,
                    EditTemplate || NewTemplate ? m_EditedTemplateName : null,
                    templateComboBox.Items.Cast<string>(),
                    m_EditedLayers,
                    m_EditedMaterial,
                    m_EditedThickness);

            // The finally block disposes the dialog even if one of the table writes throws.
            try
            {
                form.ShowDialog(Form.ActiveForm);
                if (form.DialogResult == DialogResult.OK)
                {
                    if (Globals.IsATPLoaded)
                    {
                        // Copies the dialog's choices onto the strategy before it is stored, so
                        // the saved template carries them. The thickness is unboxed from
                        // SelectedValue as a double.
                        m_Map.CurrentStrategy.LayerName =
                            form.layerComboBox.SelectedItem.ToString();
                        m_Map.CurrentStrategy.MaterialName =
                            form.materialComboBox.SelectedItem.ToString();
                        m_Map.CurrentStrategy.MaterialThickness =
                            (double)form.thicknessComboBox.SelectedValue;
                    }

                    string name = form.TemplateName;

                    // Overwrite stores a new ToolpathingStrategy built from the current one, so
                    // later grid edits do not reach the stored template. It then selects the index
                    // the dialog reports.
                    if (form.IsOverWrite())
                    {
                        m_Map.Templates[name] = new ToolpathingStrategy(m_Map.CurrentStrategy);
                        templateComboBox.SelectedIndex = form.OverWriteIndex();
                    }
                    else if (form.OperationAccepted == true)
                    {
                        // New name: the strategy is added to the map under it, and the name is
                        // appended to the combo box.
                        m_Map.AddTemplate(name, m_Map.CurrentStrategy);
                        templateComboBox.Items.Add(name);

                        // In edit-template mode, the new name becomes the edited template, so an
                        // OK close stores the strategy under it.
                        if (EditTemplate)
                        {
                            m_EditedTemplateName = name;
                        }

                        // The box is sorted, so the new item's index is looked up rather than
                        // assumed to be last. Selecting it reloads the current strategy as a copy
                        // of the stored template through SelectedIndexChanged.
                        int selected_index = templateComboBox.Items.IndexOf(name);
                        if (selected_index >= 0)
                        {
                            templateComboBox.SelectedIndex = selected_index;
                        }
                    }

                    // In new-template mode OK is hidden and Cancel is the only way out, so the
                    // templates are written here, with the one just saved.
                    if (NewTemplate)
                    {
                        Save();
                    }

                    // The remaining steps need ATP loaded and read material and thickness straight
                    // from the dialog.
                    if (Globals.IsATPLoaded)
                    {
                        // In a template mode, the Cancel button text is replaced with a localized
                        // string; otherwise it keeps its text.
                        this.cancelButton.Text =
                            !NewTemplate && !EditTemplate ? cancelButton.Text :
                            ArtSEPLocalization.Properties.Resources.TemplateLayerMenuString;

                        // In the table writes below, a thickness of 0.0 means that no specific
                        // thickness was chosen.
                        string material_string =
                            form.materialComboBox.SelectedItem.ToString();
                        double material_thickness =
                            (double)form.thicknessComboBox.SelectedValue;

                        // If assign material and thickness to template are checked.
                        if (form.makeDefaultForMaterialCheckBox.Checked)
                        {
                            // A specific material. With a thickness, the row for that material and
                            // thickness gets the template; that row is added first, with empty
                            // template fields, if it does not exist. With thickness 0.0, every row
                            // of that material gets it. Example: material M with 3.0 updates or
                            // adds the (M, 3.0) row, while M with 0.0 updates every M row.
                            if (material_string !=
                                ArtSEPLocalization.Properties.Resources.MaterialComboBoxNone)
                            {
                                if (material_thickness != 0.0)
                                {
                                    MaterialTemplatesRow mtRow =
                                        m_Parent.m_pdataSet.MaterialTemplates.DataSetFind(
                                        material_string,
                                        material_thickness);

                                    if (mtRow != null)
                                    {
                                        m_Parent.m_pdataSet.MaterialTemplates
                                            .DatasetSetTemplateByRow(
                                            mtRow,
                                            m_Category,
                                            name);
                                    }
                                    else
                                    {
                                        // A new material row starts with empty template fields,
                                        // and then only the current category is set on it; a null
                                        // result skips the assignment.
                                        mtRow = m_Parent.m_pdataSet.MaterialTemplates
                                            .DataSetAdd(new MaterialTemplate(
                                            material_string,
                                            material_thickness,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty,
                                            string.Empty));

                                        if (mtRow != null)
                                        {
                                            m_Parent.m_pdataSet.MaterialTemplates
                                                .DatasetSetTemplateByRow(
                                                mtRow,
                                                m_Category,
                                                name);
                                        }
                                    }
                                }
                                else
                                {
                                    // Thickness 0.0: every stored thickness of this material is
                                    // assigned the template.
                                    MaterialTemplatesRow[] mtRows =
                                        m_Parent.m_pdataSet.MaterialTemplates.DataSetFindByMaterial(
                                        material_string);

                                    foreach (MaterialTemplatesRow mtRow in mtRows)
                                    {
                                        m_Parent.m_pdataSet.MaterialTemplates
                                            .DatasetSetTemplateByRow(
                                            mtRow,
                                            m_Category,
                                            name);
                                    }
                                }
                            }
                            else
                            {
                                // No material chosen: every material row is considered, filtered
                                // by thickness when one is given. Example: thickness 3.0 updates
                                // only rows whose thickness is 3.0, while 0.0 updates all rows.
                                MaterialTemplatesRow[] all_material_rows =
                                     m_Parent.m_pdataSet.MaterialTemplates.DataSetGetRows(
                                     null);

                                foreach (MaterialTemplatesRow mtRow in all_material_rows)
                                {
                                    if (material_thickness != 0.0)
                                    {
                                        if (mtRow.MaterialThickness == material_thickness)
                                        {
                                            m_Parent.m_pdataSet.MaterialTemplates
                                                .DatasetSetTemplateByRow(
                                                mtRow,
                                                m_Category,
                                                name);
                                        }
                                    }
                                    else
                                    {
                                        m_Parent.m_pdataSet.MaterialTemplates
                                            .DatasetSetTemplateByRow(
                                            mtRow,
                                            m_Category,
                                            name);
                                    }
                                }
                            }
                        }

                        //If write to layer library is checked
                        if (form.writeToLayerLibraryCheckBox.Checked)
                        {
                            // Layer name. Here we decide what to do next.
                            string layer_string =
                                form.layerComboBox.SelectedItem.ToString();

                            // Receives the out value of DatasetGetTemplateByMaterialAndThickness
                            // in the layer updates below.
                            string remove_me = string.Empty;

                            // The layer choice picks the rows. The All entry means the layers in
                            // m_EditedLayers, the None entry means every layer library row, and
                            // any other value is that named layer.
                            if (layer_string ==
                                ArtSEPLocalization.Properties.Resources.LayerComboBoxNone
                                || layer_string ==
                                ArtSEPLocalization.Properties.Resources.LayerComboBoxAll)
                            {
                                if (layer_string ==
                                    ArtSEPLocalization.Properties.Resources.LayerComboBoxAll)
                                {
                                    // Each placed layer is handled separately, and list-change
                                    // events on the layer binding source are off while its rows
                                    // are edited.
                                    foreach (string placed_layer in m_EditedLayers)
                                    {
                                        LayerLibraryRow[] layer_library_rows =
                                            m_Parent.m_pdataSet.LayersLibrary.DataSetFindByLayer(
                                            placed_layer);

                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;

                                        foreach (LayerLibraryRow layer_library_row in
                                            layer_library_rows)
                                        {
                                            // Row filter used by each layer branch: material and
                                            // thickness both given must both match, a material
                                            // alone matches any thickness, a thickness alone
                                            // matches any material, and neither matches every row.
                                            if (material_string !=
                                                ArtSEPLocalization.Properties.Resources.MaterialComboBoxNone)
                                            {
                                                if (material_thickness != 0.0)
                                                {
                                                    if (layer_library_row.Material ==
                                                        material_string && layer_library_row.Thickness == material_thickness)
                                                    {
                                                        string template_to_write = name;

                                                        string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                            DatasetGetTemplateByMaterialAndThickness(
                                                            material_string,
                                                            material_thickness,
                                                            m_Category,
                                                                out remove_me);
                                                        // If the material table already maps this material
                                                        // and thickness to the new name for this category,
                                                        // the layer row gets the category's default item
                                                        // instead of the name. Example: with the material
                                                        // template for (M, 3.0) equal to T1, saving T1
                                                        // writes the default item, while saving T2 writes
                                                        // T2.
                                                        if (temp1 != null && temp1 == name)
                                                        {
                                                            template_to_write =
                                                                TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                        }
                                                        // BeginEdit and EndEdit wrap the change so the row
                                                        // commits it as one edit.
                                                        layer_library_row.BeginEdit();
                                                        layer_library_row.ToolpathingTemplate =
                                                            template_to_write;
                                                        layer_library_row.EndEdit();

                                                    }
                                                }
                                                else
                                                {
                                                    if (layer_library_row.Material == material_string)
                                                    {
                                                        string template_to_write = name;

                                                        // Material only: the material table lookup uses each
                                                        // row's own thickness.
                                                        string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                            DatasetGetTemplateByMaterialAndThickness(
                                                            material_string,
                                                            layer_library_row.Thickness,
                                                            m_Category,
                                                                out remove_me);

                                                        if (temp1 != null && temp1 == name)
                                                        {
                                                            template_to_write =
                                                                TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                        }
                                                        layer_library_row.BeginEdit();
                                                        layer_library_row.ToolpathingTemplate =
                                                            template_to_write;
                                                        layer_library_row.EndEdit();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (material_thickness != 0.0)
                                                {
                                                    if (layer_library_row.Thickness == material_thickness)
                                                    {
                                                        string template_to_write = name;

                                                        // Thickness only: the material table lookup uses
                                                        // each row's own material.
                                                        string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                            DatasetGetTemplateByMaterialAndThickness(
                                                            layer_library_row.Material,
                                                            material_thickness,
                                                            m_Category,
                                                                out remove_me);
                                                        if (temp1 != null && temp1 == name)
                                                        {
                                                            template_to_write =
                                                                TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                        }
                                                        layer_library_row.BeginEdit();
                                                        layer_library_row.ToolpathingTemplate =
                                                            template_to_write;
                                                        layer_library_row.EndEdit();
                                                    }
                                                }
                                                else
                                                {
                                                    // Neither given: each row is checked against the
                                                    // material table entry for its own material and
                                                    // thickness.
                                                    string template_to_write = name;

                                                    string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                        DatasetGetTemplateByMaterialAndThickness(
                                                        layer_library_row.Material,
                                                        layer_library_row.Thickness,
                                                        m_Category,
                                                            out remove_me);
                                                    if (temp1 != null && temp1 == name)
                                                    {
                                                        template_to_write =
                                                            TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                    }
                                                    layer_library_row.BeginEdit();
                                                    layer_library_row.ToolpathingTemplate =
                                                        template_to_write;
                                                    layer_library_row.EndEdit();
                                                }
                                            }
                                        }
                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;
                                    }
                                }
                                else
                                {
                                    if (layer_string ==
                                        ArtSEPLocalization.Properties.Resources.LayerComboBoxNone)
                                    {
                                        // Working on all the layers.
                                        LayerLibraryRow[] layer_library_rows =
                                            m_Parent.m_pdataSet.LayersLibrary.DataSetGetRows(null);

                                        // Same filter as the All branch, applied to every layer
                                        // library row in one pass, with list-change events
                                        // suspended.
                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;

                                        foreach (LayerLibraryRow layer_library_row in
                                            layer_library_rows)
                                        {
                                            if (material_string !=
                                                ArtSEPLocalization.Properties.Resources.MaterialComboBoxNone)
                                            {
                                                if (material_thickness != 0.0)
                                                {
                                                    if (layer_library_row.Material ==
                                                        material_string && layer_library_row.Thickness == material_thickness)
                                                    {
                                                        string template_to_write = name;

                                                        string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                            DatasetGetTemplateByMaterialAndThickness(
                                                            material_string,
                                                            material_thickness,
                                                            m_Category,
                                                                out remove_me);

                                                        if (temp1 != null && temp1 == name)
                                                        {
                                                            template_to_write =
                                                                TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                        }
                                                        layer_library_row.BeginEdit();
                                                        layer_library_row.ToolpathingTemplate =
                                                            template_to_write;
                                                        layer_library_row.EndEdit();
                                                    }
                                                }
                                                else
                                                {
                                                    if (layer_library_row.Material == material_string)
                                                    {
                                                        string template_to_write = name;

                                                        string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                            DatasetGetTemplateByMaterialAndThickness(
                                                            material_string,
                                                            layer_library_row.Thickness,
                                                            m_Category,
                                                                out remove_me);

                                                        if (temp1 != null && temp1 == name)
                                                        {
                                                            template_to_write =
                                                                TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                        }

                                                        layer_library_row.BeginEdit();
                                                        layer_library_row.ToolpathingTemplate =
                                                            template_to_write;
                                                        layer_library_row.EndEdit();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (material_thickness != 0.0)
                                                {
                                                    if (layer_library_row.Thickness == material_thickness)
                                                    {
                                                        string template_to_write = name;

                                                        string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                            DatasetGetTemplateByMaterialAndThickness(
                                                            layer_library_row.Material,
                                                            material_thickness,
                                                            m_Category,
                                                                out remove_me);
                                                        if (temp1 != null && temp1 == name)
                                                        {
                                                            template_to_write =
                                                                TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                        }
                                                        layer_library_row.BeginEdit();
                                                        layer_library_row.ToolpathingTemplate =
                                                            template_to_write;
                                                        layer_library_row.EndEdit();
                                                    }
                                                }
                                                else
                                                {
                                                    string template_to_write = name;

                                                    string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                        DatasetGetTemplateByMaterialAndThickness(
                                                        layer_library_row.Material,
                                                        layer_library_row.Thickness,
                                                        m_Category,
                                                            out remove_me);
                                                    if (temp1 != null && temp1 == name)
                                                    {
                                                        template_to_write =
                                                            TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                    }
                                                    layer_library_row.BeginEdit();
                                                    layer_library_row.ToolpathingTemplate =
                                                        template_to_write;
                                                    layer_library_row.EndEdit();
                                                }
                                            }
                                        }
                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;
                                    }
                                }
                            }
                            else
                            {
                                // If we are here it is specifically Layer actual.
                                if (material_string !=
                                    ArtSEPLocalization.Properties.Resources.MaterialComboBoxNone)
                                {
                                    // A named layer with both material and thickness is looked up
                                    // as a single library row. That row is updated, or a new
                                    // Normal layer carrying the template and this material and
                                    // thickness is added.
                                    if (material_thickness != 0.0)
                                    {
                                        string template_to_write = name;

                                        // The template is decided before the lookup because both
                                        // the update and the add use it.
                                        string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                            DatasetGetTemplateByMaterialAndThickness(
                                            material_string,
                                            material_thickness,
                                            m_Category,
                                            out remove_me);

                                        if (temp1 != null && temp1 == name)
                                        {
                                            template_to_write =
                                                TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                        }

                                        LayerLibraryRow layer_library_row =
                                            m_Parent.m_pdataSet.LayersLibrary.DataSetFind(
                                            layer_string,
                                            material_string,
                                            material_thickness);

                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;

                                        if (layer_library_row != null)
                                        {
                                            layer_library_row.BeginEdit();
                                            layer_library_row.ToolpathingTemplate =
                                                template_to_write;
                                            layer_library_row.EndEdit();
                                        }
                                        else
                                        {
                                            m_Parent.m_pdataSet.LayersLibrary.DataSetAdd(
                                                new Layer(
                                                layer_string,
                                                LayerType.Normal,
                                                true,
                                                false,
                                                true,
                                                true,
                                                false,
                                                template_to_write,
                                                material_string,
                                                material_thickness));
                                        }

                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;
                                    }
                                    else
                                    {
                                        // Material without thickness: this layer's rows of that
                                        // material are updated, each checked against the material
                                        // table for its own thickness.
                                        LayerLibraryRow[] layer_library_rows =
                                            m_Parent.m_pdataSet.LayersLibrary.DataSetFindByLayer(
                                            layer_string);

                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;

                                        foreach (LayerLibraryRow layer_library_row in
                                            layer_library_rows)
                                        {
                                            if (layer_library_row.Material == material_string)
                                            {
                                                string template_to_write = name;

                                                string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                    DatasetGetTemplateByMaterialAndThickness(
                                                    material_string,
                                                    layer_library_row.Thickness,
                                                    m_Category,
                                                    out remove_me);

                                                if (temp1 != null && temp1 == name)
                                                {
                                                    template_to_write =
                                                        TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                }
                                                layer_library_row.BeginEdit();
                                                layer_library_row.ToolpathingTemplate =
                                                    template_to_write;
                                                layer_library_row.EndEdit();
                                            }
                                        }

                                        m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;
                                    }
                                }
                                else
                                {
                                    // No material: this layer's rows are filtered by thickness, or
                                    // all of them are taken when the thickness is 0.0.
                                    LayerLibraryRow[] layer_library_rows =
                                        m_Parent.m_pdataSet.LayersLibrary.DataSetFindByLayer(
                                        layer_string);

                                    m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;

                                    // For each row with this layer
                                    foreach (LayerLibraryRow layer_library_row in
                                        layer_library_rows)
                                    {
                                        if (material_thickness != 0.0)
                                        {
                                            if (layer_library_row.Thickness == material_thickness)
                                            {
                                                string template_to_write = name;

                                                string temp2 = m_Parent.m_pdataSet.MaterialTemplates.
                                                    DatasetGetTemplateByMaterialAndThickness(
                                                    layer_library_row.Material,
                                                    material_thickness,
                                                    m_Category,
                                                        out remove_me);
                                                if (temp2 != null && temp2 == name)
                                                {
                                                    template_to_write =
                                                            TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                                }
                                                layer_library_row.BeginEdit();
                                                layer_library_row.ToolpathingTemplate =
                                                    template_to_write;
                                                layer_library_row.EndEdit();
                                            }
                                        }
                                        else
                                        {
                                            // It's the same either way.
                                            string template_to_write = name;

                                            string temp1 = m_Parent.m_pdataSet.MaterialTemplates.
                                                DatasetGetTemplateByMaterialAndThickness(
                                                layer_library_row.Material,
                                                layer_library_row.Thickness,
                                                m_Category,
                                                    out remove_me);

                                            if (temp1 != null && temp1 == name)
                                            {
                                                template_to_write =
                                                        TemplateCategories.GetDefaultItemFromCategory(m_Category);
                                            }
                                            layer_library_row.BeginEdit();
                                            layer_library_row.ToolpathingTemplate =
                                                template_to_write;
                                            layer_library_row.EndEdit();
                                        }
                                    }

                                    m_Parent.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;
                                }
                            }
                        }
                    }

                }
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Asks for confirmation and, on Yes, drops the selected template from the map and from the
        /// combo box. The stored template file is rewritten only by Save, so the deletion persists
        /// only if the dialog saves later.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            DynDeleteTemplateConfirm warning = new DynDeleteTemplateConfirm(templateComboBox.Text);
            warning.ShowDialog();
            if (warning.DialogResult == DialogResult.Yes)
            {
                // The map entry is removed by the combo text first, while that text still names
                // the selected item.
                m_Map.Templates.Remove(templateComboBox.Text);
                this.templateComboBox.Items.RemoveAt(templateComboBox.SelectedIndex);
                // Clearing the selection disables Delete through SelectedIndexChanged; the
                // strategy shown in the grid is kept.
                this.templateComboBox.SelectedIndex = -1;
            }
            warning.Dispose();
        }

        /// <summary>
        /// Runs before the main tool number changes. It replaces the main tool with one generated
        /// from the defaults of the tool at the new number, which must be a key of m_Machining.
        /// </summary>
        private void MainToolOnToolChangerNumberChanging(object sender,
            ValueChangingEventArgs<int> e)
        {
            this.m_Map.CurrentStrategy.MainTool = ToolTypeBuilder.GenerateTool(
                this.m_Machining[e.Value].ToolDefaults, false);
        }

        /// <summary>
        /// After the change, the grid is rebound and expanded so the new tool's properties are
        /// shown.
        /// </summary>
        private void MainToolOnToolChangerNumberChanged(object sender, EventArgs e)
        {
            CalculateCuttingParameters();
            this.tabbedPropertyGrid.ExpandAllGridItems();
        }

        /// <summary>
        /// Same as for the main tool, except that the generator's flag is the negation of the
        /// strategy's ThreadMilling setting, while the main tool passes false.
        /// </summary>
        private void PrepierceToolOnToolChangerNumberChanging(object sender,
            ValueChangingEventArgs<int> e)
        {
            this.m_Map.CurrentStrategy.PrepiercingTool =
                    ToolTypeBuilder.GenerateTool(
                    this.m_Machining[e.Value].ToolDefaults, !m_Map.CurrentStrategy.ThreadMilling);
        }

        private void PrepierceToolOnToolChangerNumberChanged(object sender, EventArgs e)
        {
            CalculateCuttingParameters();
            this.tabbedPropertyGrid.ExpandAllGridItems();
        }

        /// <summary>
        /// Overload for calls that have no event data.
        /// </summary>
        private void CalculateCuttingParameters()
        {
            CalculateCuttingParameters(null, null);
        }

        /// <summary>
        /// Sets the strategy's material depth from the work sheet material's thickness, when there
        /// is a work sheet material, then rebinds the grid to the current strategy. The guard flag
        /// makes nested calls from events raised by this work return at once.
        /// </summary>
        private void CalculateCuttingParameters(object sender, EventArgs e)
        {
            if (m_ModifyingToolpathingStrategyFromPropertyGrid)
                return;

            m_ModifyingToolpathingStrategyFromPropertyGrid = true;
            if (SettingsData.Globals.GetWorkSheetMaterial() != null)
            {
                m_Map.CurrentStrategy.ResetMaterialDepth(SettingsData.Globals.GetWorkSheetMaterial().Thickness);
            }
            // Reassigning SelectedObject rebuilds the grid; on a NullReferenceException the
            // assignment is tried once more.
            try
            {
                this.tabbedPropertyGrid.SelectedObject = m_Map.CurrentStrategy;
            }
            catch (NullReferenceException)
            {
                this.tabbedPropertyGrid.SelectedObject = m_Map.CurrentStrategy;
            }
            m_ModifyingToolpathingStrategyFromPropertyGrid = false;
        }

        /// <summary>
        /// The strategy reports problems through IDataErrorInfo.Error. A non-empty error asks
        /// whether to keep the strategy anyway. No sets m_Cancel and returns without closing;
        /// because the OK button also carries DialogResult.OK, FormClosing then uses m_Cancel to
        /// stop that close. Yes, or no error at all, closes with m_CloseOkay set.
        /// </summary>
        private void OnOKButtonClick(object sender, EventArgs e)
        {
            String error = ((IDataErrorInfo)CurrentStrategy).Error;
            if (!String.IsNullOrEmpty(error))
            {
                m_Cancel = MessageBoxEx.Show(error + Environment.NewLine + ArtSEPLocalization.Properties.Resources.SaveGeneratedPattern,
                  ArtSEPLocalization.Properties.Resources.TitleToolPath, MessageBoxButtons.YesNo) == DialogResult.No;

                if (m_Cancel)
                    return;
            }

            // The flag is set before Close because FormClosing reads it.
            m_CloseOkay = true;
            this.Close();
        }

        /// <summary>
        /// Cancel leaves m_CloseOkay false, so FormClosing saves neither templates nor size.
        /// </summary>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            m_CloseOkay = false;
            this.Close();
        }

        /// <summary>
        /// Delete in the template combo box removes the selected template. The button's Enabled
        /// state reflects whether an item is selected.
        /// </summary>
        private void DynTemplateForm2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && this.buttonDelete.Enabled)
            {
                this.buttonDelete_Click(null, null);
            }
        }

        /// <summary>
        /// Closing order: honour a pending cancel, store the edited template, detach the strategy
        /// handlers, then persist size and templates on OK.
        /// </summary>
        private void DynTemplateForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The cancel request is consumed here, so the next close attempt goes through.
            if (m_Cancel)
            {
                m_Cancel = false;
                e.Cancel = true;
                return;
            }

            // OK in edit-template mode stores a copy of the current strategy under the combo's
            // name. An empty box clears the name, and a name that is not already a template is not
            // added here.
            if (EditTemplate && m_CloseOkay)
            {
                if (templateComboBox.Text.Length > 0)
                {
                    if (templateComboBox.Text != m_EditedTemplateName)
                    {
                        m_EditedTemplateName = templateComboBox.Text;
                    }
                }
                else
                {
                    m_EditedTemplateName = null;
                }

                if (m_EditedTemplateName != null &&
                    m_Map.Templates.ContainsKey(m_EditedTemplateName))
                {
                    m_Map.Templates[m_EditedTemplateName] = new ToolpathingStrategy(m_Map.CurrentStrategy);
                }
            }

            // Handlers are detached so the strategy no longer calls into the closing form. The map
            // is null when Load stopped for lack of tools.
            if (m_Map != null && m_Map.CurrentStrategy != null)
            {
                RemoveStrategyHandlers();
            }

            // Templates and dialog size are written only on an OK close. Cancel, Escape and the
            // Drill Points button leave the stored template set unchanged, including any deletions
            // made in this session (in new-template mode Save... has already written it).
            if (m_CloseOkay)
            {
                Settings.Default.SizeSetting = this.Size;
                Settings.Default.Save();
                Save();
            }
        }
        /// <summary>
        /// Restore the display cursor after drill point work
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Only after drill point placement in drill mode: the cursor goes back to Cross and
            // the view is updated.
            if (DrillToolPathing && DrillPoints)
            {
                m_Display.Art3D.Cursor = Cursors.Cross;
                m_Display.Art3D.m_CurrentView.Update();
            }
        }

        /// <summary>
        /// A strategy change made outside a grid rebind, and outside template editing, clears the
        /// template selection, since the grid no longer shows a stored template unchanged. A tool
        /// number change is also forwarded to StrategyPropertyChanged subscribers; in that case the
        /// grid is rebound twice.
        /// </summary>
        private void OnStrategyPropertyChange(object sender, PropertyChangedEventArgs e)
        {
            if (!m_ModifyingToolpathingStrategyFromPropertyGrid && !EditTemplate)
            {
                templateComboBox.SelectedIndex = -1;
            }

            //See if this is the tool change property and
            //we have registered for the tool change event
            if (e != null && e.PropertyName == ToolParameter.ToolNumber.Name
                && this.StrategyPropertyChanged != null)
            {
                this.StrategyPropertyChanged(sender, e);
                CalculateCuttingParameters(); //So the cut area gets updated to the new tool
            }

            CalculateCuttingParameters(); //Covers us for anything that this should refresh.
        }

        /// <summary>
        /// Writes the whole map to the template set of the active category, checking the flags in
        /// the same order as LoadMap. The general set is used when no category flag is set.
        /// </summary>
        private void Save()
        {
            if (TextToolPathing)
            {
                ToolpathingStrategyMap.SaveTextTemplates(m_Map);
            }
            else if (DrillToolPathing)
            {
                ToolpathingStrategyMap.SaveDrillPointTemplates(m_Map);
            }
            else if (CentrelineEngraving)
            {
                ToolpathingStrategyMap.SaveCentrelineTemplates(m_Map);
            }
            else if (ThreadMilling)
            {
                ToolpathingStrategyMap.SaveThreadMillingTemplates(m_Map);
            }
            else
            {
                ToolpathingStrategyMap.SaveTemplates(m_Map);
            }
        }

        /// <summary>
        /// Loads without installing a strategy.
        /// </summary>
        private void LoadMap()
        {
            LoadMap(null);
        }

        /// <summary>
        /// Loads the map at most once per form, from the template set of the active category. A
        /// non-null data replaces the loaded current strategy.
        /// </summary>
        private void LoadMap(ToolpathingStrategy data)
        {
            if (this.m_Map != null)
                return;

            if (TextToolPathing)
            {
                m_Map = ToolpathingStrategyMap.LoadTextTemplates();
            }
            else if (DrillToolPathing)
            {
                m_Map = ToolpathingStrategyMap.LoadDrillPointTemplates();
            }
            else if (CentrelineEngraving)
            {
                m_Map = ToolpathingStrategyMap.LoadCentrelineTemplates();
            }
            else if (ThreadMilling)
            {
                m_Map = ToolpathingStrategyMap.LoadThreadMillingTemplates();
            }
            else
            {
                m_Map = ToolpathingStrategyMap.LoadTemplates();
            }

            if (data != null)
                this.m_Map.CurrentStrategy = data;
        }

        /// <summary>
        /// A strategy counts as usable when it exists, has a main tool, and has a pre-piercing tool
        /// whenever pre-piercing is enabled.
        /// </summary>
        private bool IsStrategyValid(ToolpathingStrategy data)
        {
            if (data == null)
                return false;

            if (data.MainTool == null)
                return false;

            if (data.HasPrePiercing && data.PrepiercingTool == null)
                return false;

            return true;
        }

        /// <summary>
        /// Subscribes the form to the current strategy's events. Callers that replace the strategy
        /// call RemoveStrategyHandlers on the old one first and this method on the new one
        /// afterwards.
        /// </summary>
        private void AddStrategyHandlers()
        {
            m_Map.CurrentStrategy.ToolChangerNumberChanging +=
                this.MainToolOnToolChangerNumberChanging;

            //Assign the event to the event handler
            this.m_Map.CurrentStrategy.ToolChangerNumberChanged +=
                this.MainToolOnToolChangerNumberChanged;

            m_Map.CurrentStrategy.PrePiercingToolChangerNumberChanging +=
                this.PrepierceToolOnToolChangerNumberChanging;

            this.m_Map.CurrentStrategy.PrePiercingToolChangerNumberChanged +=
                this.PrepierceToolOnToolChangerNumberChanged;

            // ToolChangerNumberChanged gets a second subscriber, so a main tool number change
            // rebinds the grid again after MainToolOnToolChangerNumberChanged.
            this.m_Map.CurrentStrategy.ToolChangerNumberChanged +=
                 this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.ToolpathOpenContoursChanged +=
                 this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.HasPrePiercingChanged +=
                OnHasPrePiercingChanged;

            m_Map.CurrentStrategy.PrePiercingToolChangerNumberChanged +=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.LeadinTypeChanged +=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.LeadoutTypeChanged +=
                this.CalculateCuttingParameters;

            // General property changes go through OnStrategyPropertyChange, which also handles
            // template deselection.
            m_Map.CurrentStrategy.PropertyChanged +=
                this.OnStrategyPropertyChange;

            m_Map.CurrentStrategy.HasCleanupChanged +=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.HasInlayChanged +=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.HasAutoBridgesChanged +=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.BridgeTypeChanged +=
                this.CalculateCuttingParameters;
        }

        /// <summary>
        /// Detaches from m_Map.CurrentStrategy, so it must run while the outgoing strategy is still
        /// current and non-null.
        /// </summary>
        private void RemoveStrategyHandlers()
        {
            m_Map.CurrentStrategy.ToolChangerNumberChanging -=
                this.MainToolOnToolChangerNumberChanging;

            m_Map.CurrentStrategy.PrePiercingToolChangerNumberChanging -=
                this.PrepierceToolOnToolChangerNumberChanging;

            m_Map.CurrentStrategy.ToolChangerNumberChanged -=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.ToolpathOpenContoursChanged -=
                 this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.HasPrePiercingChanged -=
                OnHasPrePiercingChanged;

            m_Map.CurrentStrategy.PrePiercingToolChangerNumberChanged -=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.LeadinTypeChanged -=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.LeadoutTypeChanged -=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.PropertyChanged -=
                this.OnStrategyPropertyChange;

            m_Map.CurrentStrategy.HasCleanupChanged -=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.HasInlayChanged -=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.HasAutoBridgesChanged -=
                this.CalculateCuttingParameters;

            m_Map.CurrentStrategy.BridgeTypeChanged -=
                this.CalculateCuttingParameters;
        }

        /// <summary>
        /// Turning pre-piercing on without a pre-piercing tool creates one from the first available
        /// tool. Handlers are detached meanwhile, so setting the tool number does not also run the
        /// changing handler.
        /// </summary>
        private void OnHasPrePiercingChanged(object sender, EventArgs e)
        {
            if (m_Map.CurrentStrategy.HasPrePiercing &&
                m_Map.CurrentStrategy.PrepiercingTool == null)
            {
                RemoveStrategyHandlers();
                CreatePrePiercingTool();
                AddStrategyHandlers();
            }

            CalculateCuttingParameters(sender, e);
        }

        /// <summary>
        /// Gives the strategy the first tool in m_Machining by enumeration order: that tool's
        /// number and a tool generated from its defaults. m_Machining must be non-empty, which Load
        /// checks first. Callers run this method while the strategy's handlers are detached.
        /// </summary>
        private void CreateMainTool()
        {
            using (var it = this.m_Machining.Values.GetEnumerator())
            {
                it.MoveNext();
                this.m_Map.CurrentStrategy.MainToolChangerNumber = it.Current.ToolNumber;
                this.m_Map.CurrentStrategy.MainTool =
                    ToolTypeBuilder.GenerateTool(it.Current.ToolDefaults, false);
            }

        }

        /// <summary>
        /// Same as CreateMainTool for the pre-piercing slot, generating the tool with the negated
        /// ThreadMilling flag.
        /// </summary>
        private void CreatePrePiercingTool()
        {
            using (var it = this.m_Machining.Values.GetEnumerator())
            {
                it.MoveNext();
                this.m_Map.CurrentStrategy.PrepiercingToolChangerNumber = it.Current.ToolNumber;
                this.m_Map.CurrentStrategy.PrepiercingTool =
                    ToolTypeBuilder.GenerateTool(it.Current.ToolDefaults, !m_Map.CurrentStrategy.ThreadMilling);
            }
        }

        /// <summary>
        /// Builds the tool list for the category. Text uses only tools whose defaults include the
        /// PrinterText parameter, and thread milling only those with IsThreadMillingTool. Any other
        /// category gets the machining set from GetMachiningToolChanger, so the drill and
        /// centreline modes share the general list.
        /// </summary>
        private void LoadMachiningToolChanger()
        {
            if (TextToolPathing)
            {
                var toolChanger = ToolChangerType.GetToolChanger();

                // The filtered list starts empty, so a tool changer with no matching tool leaves
                // m_Machining empty, and Load reports that.
                this.m_Machining = new LinkedListDictionary<int, ToolChangerType>();
                
                foreach (var tool in toolChanger)
                {
                    bool printingTool = false;
                    
                    foreach (ToolParameter parameter in tool.Value.ToolDefaults.Parameters)
                    {
                        if (parameter.Name == ToolParameter.PrinterText.Name)
                        {
                            printingTool = true;
                            break;
                        }
                    }

                    if (printingTool)
                    {
                        m_Machining.Add(tool);
                    }
                }
            }
            else if (ThreadMilling)
            {
                var toolChanger = ToolChangerType.GetToolChanger();

                this.m_Machining = new LinkedListDictionary<int, ToolChangerType>();

                foreach (var tool in toolChanger)
                {
                    bool threadMillingTool = false;

                    foreach (ToolParameter parameter in tool.Value.ToolDefaults.Parameters)
                    {
                        if (parameter.Name == ToolParameter.IsThreadMillingTool.Name)
                        {
                            threadMillingTool = true;
                            break;
                        }
                    }

                    if (threadMillingTool)
                    {
                        m_Machining.Add(tool);
                    }
                }
            }
            else
            {
                m_Machining = GetMachiningToolChanger();
            }
        }

        /// <summary>
        /// Splits the command line into destination, source and arguments. The whole line is
        /// forwarded to Globals.Execute on the parent's MDI parent unless the destination is empty
        /// or equals SELF in any letter case.
        /// </summary>
        private void ExecuteCommand(string cmdLine)
        {
            string destCmd, sourceCmd;
            string[] arguments;

            DataTools.Methods.ProcessCommand(
                cmdLine,
                out destCmd,
                out sourceCmd,
                out arguments);

            if (!string.IsNullOrEmpty(destCmd))
            {
                if (destCmd.ToUpper() != "SELF")
                {
                    Globals.Execute.Invoke(
                        this.m_Parent.MdiParent,
                        new object[] { cmdLine });
                }
            }
        }

        /// <summary>
        /// Sends the localized tool changer command line through ExecuteCommand.
        /// </summary>
        private void RefreshToolChanger()
        {
            ExecuteCommand(
                ArtSEPLocalization.Properties.Resources.GetToolChangerCommandLine);
        }

        //This method returns machining ToolChangerMap after
        //removing printing and thread milling tools
        public static IDictionary<int, ToolChangerType> GetMachiningToolChanger()
        {
            var machiningTools =
                new Dictionary<int, ToolChangerType>();

            var toolChanger = ToolChangerType.GetToolChanger();

            foreach (var tool in toolChanger)
            {
                if (!HasToolDefaults(tool.Value.ToolDefaults))
                {
                    continue;
                }

                bool printingTool = false;
                bool drillingTool = false;

                foreach (ToolParameter parameter in tool.Value.ToolDefaults.Parameters)
                {
                    if (parameter.Name == ToolParameter.PrinterText.Name)
                    {
                        printingTool = true;
                        break;
                    }

                    if (parameter.Name == ToolParameter.IsThreadMillingTool.Name)
                    {
                        drillingTool = true;
                        break;
                    }
                }
                if (!printingTool && !drillingTool)
                {
                    machiningTools.Add(tool.Key, tool.Value);
                }
            }

            return machiningTools;
        }

        /// <summary>
        /// A tool changer entry without defaults is skipped by GetMachiningToolChanger.
        /// </summary>
        private static bool HasToolDefaults(ToolDefaults toolDefaults)
        {
            if (toolDefaults == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// While placement is active, Delete removes the selection as one undo step by bracketing
        /// the deletion with the multiple-undo calls.
        /// </summary>
        public void Art3D_KeyDown(object sender, KeyEventArgs e)
        {
            //Delete the selection on the Delete key
            if (e.KeyCode == Keys.Delete)
            {
                this.m_DataBase.EnableMutipleUndo();

                this.m_DataBase.DeleteSelection();

                this.m_DataBase.DisableMutipleUndo();

            }
        }

        /// <summary>
        /// Handler for mouse down message
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event data</param>
        public void Art3D_MouseDown(object sender, MouseEventArgs e)
        {
            // The press point is unprojected onto the work plane, and the camera is frozen until
            // the end of the handler.
            Vector3 new_loc = m_Display.Art3D.UnProjectWorkPlane(e.Location);
            m_Display.Art3D.m_CurrentView.FreezeCamera = true;
            // A left press does one of three things: it grabs the last created drill on its
            // selection node, grabs an existing drill-point entity near the cursor, or starts a
            // new placement. Any other button clears all placement state.
            if (e.Button == MouseButtons.Left)
            {
                //If we are to start dragging a drill point, set the flag.
                if (m_NewDrillPoint != null && this.m_Display.Art3D.IntersectsSelectionNode(2,
                    e.Location))
                {
                    Dragging = true;
                    ExecuteCommand(string.Format(
                        ArtSEPLocalization.Properties.Resources.CommandDisplayMouseClick,
                        e.X, e.Y));
                }
                else
                {
                    // a point ten pixels to the right gives the pick distance
                    Vector3 temp = m_Display.Art3D.UnProjectWorkPlane(
                        new Point(e.X + 10, e.Y));

                    // Pick tolerance in world units, equal to the distance ten pixels span at the
                    // current zoom; it is passed as the search distance to SelectNearestTo.
                    // Example: if ten pixels unproject to 2.5 units, 2.5 is passed.
                    double dist = (new_loc - temp).Length();
                    //Select the nearest entity.  This select is a special
                    //selection because we want to eliminate work sheet entities.
                    Entity e1 = m_DataBase.SelectNearestTo(
                        new_loc.X,
                        new_loc.Y,
                        false,
                        dist,
                        SettingsData.Globals.WorkSheet);

                    // A nearby entity is grabbed only if GetDrillPoint finds a drill point on it.
                    if (e1 != null && GetDrillPoint(e1) != null)
                    {
                        //Get the real world coordinates of the center.
                        float cenX = 0, cenY = 0, cenZ = 0;

                        // Centre of the entity's bounds on each axis. Example: XMin 10 and XMax 14
                        // give 12.
                        cenX = (float)(e1.Bounds.XMin + (e1.Bounds.XMax -
                            e1.Bounds.XMin) / 2);
                        cenY = (float)(e1.Bounds.YMin + (e1.Bounds.YMax -
                            e1.Bounds.YMin) / 2);
                        cenZ = (float)(e1.Bounds.ZMin + (e1.Bounds.ZMax -
                            e1.Bounds.ZMin) / 2);

                        //Convert the real world coordinates to screen coordinates.
                        Vector3 scr =
                            m_Display.Art3D.Project(new Vector3(cenX, cenY, cenZ));

                        //Round to integer.
                        int sX = System.Convert.ToInt32(scr.X);
                        // Convert.ToInt32 rounds to the nearest integer, sending halves to the
                        // even neighbour.
                        int sY = System.Convert.ToInt32(scr.Y);

                        //Get the screen coordinates in reference to the display.
                        Point p1 = m_Display.Art3D.PointToScreen(new Point(sX, sY));

                        // The system cursor is moved onto the drill's centre, so the drag starts
                        // from there.
                        MouseSimulator.SetCursorPosition(p1);

                        Dragging = true;
                        // The click command is sent with the centre's view coordinates rather than
                        // the raw press.
                        ExecuteCommand(string.Format(
                            ArtSEPLocalization.Properties.Resources.CommandDisplayMouseClick,
                            sX, sY));
                    }
                    else
                    {
                        // Empty space: any selection and the last drill are dropped, and the
                        // coming mouse up is told to create a new drill.
                        m_DataBase.UnSelectAll();

                        m_NewDrillPoint = null;
                        RemovingMouseUp = true;
                        // determine the radius of the tool (for clicking)
                        // use the Main tool
                        m_DrillPointRadius =
                            (double)this.m_Map.CurrentStrategy.MainTool.GetType()
                            .GetProperty(ToolParameter.CutWidth.Name).GetValue(
                                this.m_Map.CurrentStrategy.MainTool, null) / 2;
                        // Draws the outline preview at the press point.
                        PlaceDrillPoint(e.X, e.Y);
                    }
                }
            }
            else
            {
                // Any non-left press clears all drill placement state.
                m_DataBase.UnSelectAll();
                m_NewDrillPoint = null;
                Dragging = false;
                Placing = false;
                RemovingMouseUp = false;
            }

            this.m_Display.Art3D.m_CurrentView.FreezeCamera = false;

            // When the data set holds entities, the tool changer command is sent after the press.
            if (this.m_DataBase.Count > 0)
            {
                this.RefreshToolChanger();
            }
        }

        /// <summary>
        /// Converts the mouse position to workplane coordinates, keeps them for mouse up, and shows
        /// an octagon preview of the drill outline on the display.
        /// </summary>
        private void PlaceDrillPoint(int mouseX, int mouseY)
        {
            DXDisplay.MousePoint pointer;         //point on the screen
            DXDisplay.VectorPair project;         //point projected to the workplane

            //Find the coordinates of the mouse's position
            //convert to screen coordinates
            pointer.screenX = mouseX;
            pointer.screenY = mouseY;
            //unproject screen pixels to workplane
            project = this.m_Display.Art3D.ConvertMouseCoordinates(pointer);
            m_MouseRealX = project.xreal;
            m_MouseRealY = project.yreal;

            //define the shape R2 = X2 + Y2    R = the R arg
            double radcalc = Math.Sqrt(0.5);

            // Points go round the circle in 45 degree steps; radcalc is sqrt(0.5), about 0.7071,
            // the cosine and sine of 45 degrees. Example: mouse (100, 50) with radius 3 gives
            // (103, 50) first and (102.12, 52.12) second.
            List<double[]> segments = new List<double[]>();
            double[] data = new double[3];

            data[0] = m_MouseRealX + m_DrillPointRadius;
            data[1] = m_MouseRealY;
            data[2] = 0;
            segments.Add(data);

            data = new double[3];
            data[0] = m_MouseRealX + m_DrillPointRadius * radcalc;
            data[1] = m_MouseRealY + m_DrillPointRadius * radcalc;
            data[2] = 0;
            segments.Add(data);
            segments.Add(data);

            data = new double[3];
            data[0] = m_MouseRealX;
            data[1] = m_MouseRealY + m_DrillPointRadius;
            data[2] = 0;
            segments.Add(data);
            segments.Add(data);

            data = new double[3];
            data[0] = m_MouseRealX - m_DrillPointRadius * radcalc;
            data[1] = m_MouseRealY + m_DrillPointRadius * radcalc;
            data[2] = 0;
            segments.Add(data);
            segments.Add(data);

            data = new double[3];
            data[0] = m_MouseRealX - m_DrillPointRadius;
            data[1] = m_MouseRealY;
            data[2] = 0;
            segments.Add(data);

            data = new double[3];
            data[0] = m_MouseRealX - m_DrillPointRadius * radcalc;
            data[1] = m_MouseRealY - m_DrillPointRadius * radcalc;
            data[2] = 0;
            segments.Add(data);
            segments.Add(data);

            data = new double[3];
            data[0] = m_MouseRealX;
            data[1] = m_MouseRealY - m_DrillPointRadius;
            data[2] = 0;
            segments.Add(data);
            segments.Add(data);

            data = new double[3];
            data[0] = m_MouseRealX + m_DrillPointRadius * radcalc;
            data[1] = m_MouseRealY - m_DrillPointRadius * radcalc;
            data[2] = 0;
            segments.Add(data);
            segments.Add(data);

            // Repeating the first point closes the outline.
            segments.Add(segments[0]);

            // The display draws the list through its cut order path overlay, which Art3D_MouseUp
            // turns off after creating the drill.
            m_Display.Art3D.ScreenPolyLineSegments = segments;
            m_Display.Art3D.ShowCutOrderPath = true;
            m_Display.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// While dragging or placing, each move is forwarded as a click command at the pointer and
        /// nothing else happens. Otherwise the cursor becomes SizeAll over selection node 2, or a
        /// background drill hole check starts.
        /// </summary>
        public void Art3D_MouseMove(object sender, MouseEventArgs e)
        {
            if (Dragging ||
                 Placing)
            {
                ExecuteCommand(string.Format(
                    ArtSEPLocalization.Properties.Resources.CommandDisplayMouseClick,
                    e.X, e.Y));
                return;
            }

            if (this.m_Display.Art3D.IntersectsSelectionNode(2, e.Location))
            {
                m_Display.Art3D.Cursor = Cursors.SizeAll;
            }
            else
            {
                StartKeyMouseMove(e.Location);
            }
        }

        /// <summary>
        /// Finishes a press. After a placement press it creates the drill at the stored point as
        /// one undo step, refreshes the tool changer and hides the preview. After a drag or
        /// placement of the last drill it sends the update-drill-points command. The three state
        /// flags are then cleared, which also resets the cursor to Cross.
        /// </summary>
        public void Art3D_MouseUp(object sender, MouseEventArgs e)
        {
            if (RemovingMouseUp == true)
            {
                m_DataBase.EnableMutipleUndo();
                // The diameter is twice the stored radius, and the drill is toolpathed with the
                // current strategy.
                m_NewDrillPoint = CreateDrillAt(m_MouseRealX, m_MouseRealY,
                    m_DrillPointRadius * 2, m_DataBase, m_Map.CurrentStrategy);
                m_DataBase.DisableMutipleUndo();

                RefreshToolChanger();

                m_Display.Art3D.ShowCutOrderPath = false;
                m_Display.Art3D.CancelDisplayWorkerAndUpdateCritical();
            }
            else
            {
                if (m_NewDrillPoint != null)
                {
                    if (this.Dragging == true || this.Placing == true)
                    {
                        ExecuteCommand(ArtSEPLocalization.Properties.Resources
                            .CommandUpdateDrillPoints);
                    }
                }
            }

            Dragging = false;
            Placing = false;
            RemovingMouseUp = false;
        }

        /// <summary>
        /// Start a drill hole check for the mouse point unless one
        /// is already running
        /// </summary>
        /// <param name="point">Mouse point</param>
        private void StartKeyMouseMove(Point point)
        {
            // Only one check runs at a time, since RunWorkerAsync throws InvalidOperationException
            // on a busy worker. Moves made during a check are skipped, not queued.
            if (m_IsCheckingDrillHole)
                return;

            ExecuteBackGroundIsDrill(point);
        }

        private void ExecuteBackGroundIsDrill(Point point)
        {
            // Set before starting; the completed handler wired in Create clears it.
            this.m_IsCheckingDrillHole = true;
            this.m_BackgroundWorkerIsDrillHole.RunWorkerAsync(
            new DrillHoleFinderArgs(point));
        }

        /// <summary>
        /// Get a drill point
        /// </summary>
        /// <param name="a">Entity</param>
        /// <returns>Drill point on success, otherwise null</returns>
        private static DPoint2D GetDrillPoint(Entity a)
        {
            // A drill point is found only on a closed shape with no holes, no open contours and at
            // least one closed toolpath. A toolpath qualifies when its main tool's type has a
            // property named after IsDrillingTool, or when it has one segment whose two points
            // compare equal. The first point of the first qualifying non-empty toolpath is
            // returned.
            ClosedShape cs1 = a as ClosedShape;
            DPoint2D pt = null;

            // Asking a fresh enumerator for its first element tests whether a collection is empty.
            if (cs1 != null
                && !cs1.Holes.GetEnumerator().MoveNext()
                && !cs1.OpenContours.GetEnumerator().MoveNext()
                && cs1.ClosedToolPathCount() > 0)
            {
                foreach (ClosedToolPath ctp in cs1.GetClosedToolPaths())
                {
                    bool drillingTool = false;
                    drillingTool =
                        ctp.Strategy.MainTool.GetType().GetProperty
                        (ToolParameter.IsDrillingTool.Name) != null;

                    if (!drillingTool && ctp.Count == 1 &&
                        ctp[0].P1 == ctp[0].P2)
                    {
                        drillingTool = true;
                    }

                    if (drillingTool && ctp.Count > 0)
                    {
                        pt = ctp[0].P1;
                        break;
                    }
                }
            }

            return pt;
        }

        /// <summary>
        /// Builds a circle of radius diameter / 2 from three arcs, whose third arguments are 0,
        /// 2π/3 and -2π/3 and whose last argument is 2π/3. The shape goes on the default layer and
        /// the work sheet, becomes the only selection, and gets a drill toolpath with the strategy.
        /// Example: a diameter of 6.0 gives arcs of radius 3.0.
        /// </summary>
        private static ClosedShape CreateDrillAt(
            double realX,
            double realY,
            double diameter,
            ArtTSDataBase db,
            ToolpathingStrategy strategy)
        {
            DPoint2D center = new DPoint2D(realX, realY);

            List<DSegment2D> segs =
                new List<DSegment2D>();
            segs.Add(new DArc2D(center, diameter / 2,
                0, (2 * Math.PI / 3)));
            segs.Add(new DArc2D(center, diameter / 2,
               (2 * Math.PI / 3), (2 * Math.PI / 3)));
            segs.Add(new DArc2D(center, diameter / 2,
               -(2 * Math.PI / 3), (2 * Math.PI / 3)));
            ClosedShape cs = new ClosedShape(segs);
            cs.Layer = Globals.DefaultLayer;
            db.Add(cs);
            db.SetSheetNumber(cs, SettingsData.Globals.WorkSheet);
            // Clearing the selection first means DrillToolPathSelection sees only the new shape
            // selected.
            db.UnSelectAll();
            db.SelectItem(cs);
            ToolPathingTool tPath = new ToolPathingTool(db);
            tPath.DrillToolPathSelection(strategy);
            return cs;
        }

        /// <summary>
        /// Hooks the four 3D view handlers, points the global context menu's Finish and Cancel
        /// commands at this mode, adds the divider and the Finish item, then sets DrillPoints. Pair
        /// it with FinishDrillPointPlacement, since a second start would subscribe the handlers
        /// again.
        /// </summary>
        public void StartDrillPointPlacement()
        {
            this.m_Display.Art3D.MouseDown += Art3D_MouseDown;
            this.m_Display.Art3D.MouseMove += Art3D_MouseMove;
            this.m_Display.Art3D.MouseUp += Art3D_MouseUp;
            this.m_Display.Art3D.KeyDown += Art3D_KeyDown;

            SettingsData.Globals.ContextMenuFinishText = "Finish";
            SettingsData.Globals.ContextMenuFinishCommand =
                ArtSEPLocalization.Properties.Resources.MenuFileFinish;
            SettingsData.Globals.ContextMenuCancelCommand =
                ArtSEPLocalization.Properties.Resources.MenuEditCancel;

            SettingsData.Globals.AddContextMenuItems(new ToolStripItem[] {
                        this.rightClickToolStripMenuItemDivider, this.finishToolStripMenuItem1 });
            SetDrillPoints(true);
        }

        /// <summary>
        /// Undoes StartDrillPointPlacement: restores the Finish text from resources, clears the
        /// Finish command, removes the menu items and handlers, and resets the cursor to Default.
        /// It also unchecks the parent's drill toolbar button and menu item.
        /// </summary>
        public void FinishDrillPointPlacement()
        {
            SettingsData.Globals.ContextMenuFinishText =
                ArtSEPLocalization.Properties.Resources.ResourceManager.GetString("MenuFile/Finish");

            SettingsData.Globals.ContextMenuFinishCommand = null;

            SettingsData.Globals.RemoveContextMenuItems(new ToolStripItem[] {
                        this.rightClickToolStripMenuItemDivider, this.finishToolStripMenuItem1 });
            SetDrillPoints(false);

            this.m_Display.Art3D.MouseDown -= Art3D_MouseDown;
            this.m_Display.Art3D.MouseMove -= Art3D_MouseMove;
            this.m_Display.Art3D.MouseUp -= Art3D_MouseUp;
            this.m_Display.Art3D.KeyDown -= Art3D_KeyDown;
            m_Display.Art3D.Cursor = Cursors.Default;

            m_Parent.drillsToolStripButton.Checked = false;
            m_Parent.drillsToolStripMenuItem.Checked = false;
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        /// <param name="disposing">Clean up managed resources</param>
        protected override void Dispose(bool disposing)
        {
            // The drill hole worker is disposed on every call; the designer components are
            // disposed only when disposing is true.
            if (m_BackgroundWorkerIsDrillHole != null)
            {
                m_BackgroundWorkerIsDrillHole.Dispose();
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout plus the form's behaviour as lambdas. Combo selection swaps in a copy of
        /// the chosen template, Drill Points starts placement and closes the form, and the Finish
        /// item may send the update command and reopens the dialog modally. Help picks a topic by
        /// mode. Load gathers tools, cancelling with a warning when none fit the mode, then loads
        /// the map and fills in missing tools. It switches new drill templates and thread milling
        /// to a matching tool, fills tool names, attaches handlers, lists templates, syncs category
        /// flags, and sets buttons, title and m_Category.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.templateComboBox = new System.Windows.Forms.ComboBox();
            this.chooseLayerButton = new System.Windows.Forms.Button();
            this.tabbedPropertyGrid = new ArtControlLibrary.TabbedPropertyGrid();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.drillPointsButton = new System.Windows.Forms.Button();
            this.rightClickMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.rightClickToolStripMenuItemDivider = new System.Windows.Forms.ToolStripSeparator();
            this.finishToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.rightClickMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonDelete
            // 
            this.buttonDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new System.Drawing.Point(426, 42);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(100, 22);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // templateComboBox
            // 
            this.templateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateComboBox.FormattingEnabled = true;
            this.templateComboBox.Location = new System.Drawing.Point(13, 12);
            this.templateComboBox.Name = "templateComboBox";
            this.templateComboBox.Size = new System.Drawing.Size(350, 21);
            this.templateComboBox.Sorted = true;
            this.templateComboBox.TabIndex = 0;
            this.templateComboBox.SelectedIndexChanged += new System.EventHandler(
                (object sender, EventArgs e) =>
                {
                    this.buttonDelete.Enabled = this.templateComboBox.SelectedIndex >= 0;


                    if (buttonDelete.Enabled)
                    {
                        if (m_Map.CurrentStrategy != null)
                        {
                            RemoveStrategyHandlers();
                        }

                        m_Map.CurrentStrategy =
                            new ToolpathingStrategy(m_Map.Templates[templateComboBox.Text]);

                        if (m_Map.CurrentStrategy.MainTool == null)
                        {
                            CreateMainTool();
                        }


                        AddStrategyHandlers();
                        CalculateCuttingParameters();
                    }
                });

            this.templateComboBox.KeyDown +=
                new System.Windows.Forms.KeyEventHandler(this.DynTemplateForm2_KeyDown);
            // 
            // chooseLayerButton
            // 
            this.chooseLayerButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chooseLayerButton.Location = new System.Drawing.Point(426, 12);
            this.chooseLayerButton.Name = "chooseLayerButton";
            this.chooseLayerButton.Size = new System.Drawing.Size(100, 22);
            this.chooseLayerButton.TabIndex = 2;
            this.chooseLayerButton.Text = "Save...";
            this.chooseLayerButton.UseVisualStyleBackColor = true;
            this.chooseLayerButton.Click += new System.EventHandler(this.chooseLayerButton_Click);
            // 
            // tabbedPropertyGrid
            // 
            this.tabbedPropertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabbedPropertyGrid.ExpandOnTab = true;
            this.tabbedPropertyGrid.Location = new System.Drawing.Point(13, 42);
            this.tabbedPropertyGrid.Name = "tabbedPropertyGrid";
            this.tabbedPropertyGrid.Size = new System.Drawing.Size(350, 209);
            this.tabbedPropertyGrid.TabIndex = 1;
            this.tabbedPropertyGrid.ToolbarVisible = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(426, 229);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(100, 22);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(426, 199);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(100, 22);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // drillPointsButton
            // 
            this.drillPointsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.drillPointsButton.Location = new System.Drawing.Point(426, 71);
            this.drillPointsButton.Name = "drillPointsButton";
            this.drillPointsButton.Size = new System.Drawing.Size(100, 23);
            this.drillPointsButton.TabIndex = 4;
            this.drillPointsButton.Text = "Drill Points";
            this.drillPointsButton.UseVisualStyleBackColor = true;
            this.drillPointsButton.Click += new System.EventHandler(
                (object sender, EventArgs e) =>
                {
                    StartDrillPointPlacement();
                    this.Close();
                });
            // 
            // rightClickMenuStrip
            // 
            this.rightClickMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rightClickToolStripMenuItemDivider,
            this.finishToolStripMenuItem1});
            this.rightClickMenuStrip.Name = "contextMenuStrip1";
            this.rightClickMenuStrip.Size = new System.Drawing.Size(164, 32);
            // 
            // rightClickToolStripMenuItemDivider
            // 
            this.rightClickToolStripMenuItemDivider.Name = "rightClickToolStripMenuItemDivider";
            this.rightClickToolStripMenuItemDivider.Size = new System.Drawing.Size(160, 6);
            // 
            // finishToolStripMenuItem1
            // 
            this.finishToolStripMenuItem1.Name = "finishToolStripMenuItem1";
            this.finishToolStripMenuItem1.Size = new System.Drawing.Size(163, 22);
            this.finishToolStripMenuItem1.Text = "File->Finish";
            this.finishToolStripMenuItem1.Click +=
                new System.EventHandler(
                (object sender, EventArgs e) =>
                {
                    if ((this.m_NewDrillPoint != null) &&
                        (this.Dragging || this.Placing))
                    {
                        ExecuteCommand(ArtSEPLocalization.Properties.Resources
                            .CommandUpdateDrillPoints);
                    }
                    this.ShowDialog();
                });
            // 
            // DynTemplateForm2
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(538, 262);
            this.ControlBox = false;
            this.Controls.Add(this.drillPointsButton);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.templateComboBox);
            this.Controls.Add(this.chooseLayerButton);
            this.Controls.Add(this.tabbedPropertyGrid);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynTemplateForm2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Machining Properties";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DynTemplateForm2_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.Load +=
                new System.EventHandler(
                (object sender, EventArgs e) =>
                {
                    string material;

                    LoadMachiningToolChanger();

                    if (m_Machining.Count == 0)
                    {
                        MessageBoxEx.Show(
                            ArtSEPLocalization.Properties.Resources.ToolpathingToolChangerNotFoundText,
                            ArtSEPLocalization.Properties.Resources.TitleToolPath,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        this.DialogResult = DialogResult.Cancel;
                        return;
                    }

                    this.Opacity = 100;
                    this.LoadMap();

                    if (m_Map.CurrentStrategy == null || m_Map.CurrentStrategy.MainTool == null)
                    {
                        CreateMainTool();
                    }

                    if (m_Map.CurrentStrategy.PrepiercingTool == null)
                    {
                        CreatePrePiercingTool();
                    }

                    if (NewTemplate && DrillToolPathing)
                    {
                        if (m_Map.CurrentStrategy != null && 
                            m_Map.CurrentStrategy.MainTool.GetType().GetProperty(
                            ToolParameter.IsDrillingTool.Name) == null)
                        {
                            foreach (var info in m_Machining.Values)
                            {
                                
                                if (info.ToolDefaults.Parameters.Contains(ToolParameter.IsDrillingTool))
                                {
                                    m_Map.CurrentStrategy =
                                        new ToolpathingStrategy(info.ToolDefaults);
                                    break;
                                }
                            }
                        }
                    }

                    if (ThreadMilling)
                    {
                        if (m_Map.CurrentStrategy != null &&
                            m_Map.CurrentStrategy.MainTool.GetType().GetProperty(
                            ToolParameter.IsThreadMillingTool.Name) == null)
                        {
                            foreach (var info in m_Machining.Values)
                            {

                                if (info.ToolDefaults.Parameters.Contains(ToolParameter.IsThreadMillingTool))
                                {
                                    m_Map.CurrentStrategy =
                                        new ToolpathingStrategy(info.ToolDefaults);
                                    break;
                                }
                            }
                        }
                    }

                    //Check the database to see if we need to update our cutter editor.
                    material = (string)ToolParameter.GetPropertyValue(
                        m_Map.CurrentStrategy.MainTool,
                        ToolParameter.ToolName.Name, typeof(string));

                    if (material == null)
                    {
                        PropertyInfo info =
                            m_Map.CurrentStrategy.MainTool.GetType()
                            .GetProperty(ToolParameter.ToolName.Name);

                        if (info != null)
                        {
                            if (m_Machining.ContainsKey(
                                m_Map.CurrentStrategy.MainToolChangerNumber))
                            {
                                info.SetValue(
                                    m_Map.CurrentStrategy.MainTool,
                                    m_Machining[m_Map.CurrentStrategy.MainToolChangerNumber].ToolName,
                                    null);
                            }
                        }
                    }

                    material = (string)ToolParameter.GetPropertyValue(
                        m_Map.CurrentStrategy.PrepiercingTool,
                        ToolParameter.ToolName.Name, typeof(string));

                    if (material == null)
                    {
                        PropertyInfo info =
                            m_Map.CurrentStrategy.PrepiercingTool.GetType()
                            .GetProperty(ToolParameter.ToolName.Name);

                        if (info != null)
                        {
                            if (m_Machining.ContainsKey(
                                m_Map.CurrentStrategy.PrepiercingToolChangerNumber))
                            {
                                info.SetValue(
                                    m_Map.CurrentStrategy.PrepiercingTool,
                                    m_Machining[m_Map.CurrentStrategy.PrepiercingToolChangerNumber].ToolName,
                                    null);
                            }
                        }
                    }

                    AddStrategyHandlers();

                    if (this.m_Map.Templates != null && this.m_Map.Templates.Count > 0)
                    {
                        foreach (var key in this.m_Map.Templates.Keys)
                        {
                            templateComboBox.Items.Add(key);
                        }
                    }

                    if (EditToolPath || EditTemplate)
                    {
                        if (this.EditTemplate && !this.m_EditInValidToolpath)
                        {
                            if (templateComboBox.Items.Contains(this.m_EditedTemplateName))
                            {
                                templateComboBox.SelectedItem = this.m_EditedTemplateName;
                            }
                        }

                        TextToolPathing = m_Map.CurrentStrategy.TextToolPathing;
                        DrillToolPathing = m_Map.CurrentStrategy.DrillPointToolPathing;
                        CentrelineEngraving = m_Map.CurrentStrategy.CentreLineEngraving;
                        ThreadMilling = m_Map.CurrentStrategy.ThreadMilling;
                    }
                    else
                    {
                        m_Map.CurrentStrategy.TextToolPathing = TextToolPathing;
                        m_Map.CurrentStrategy.DrillPointToolPathing = DrillToolPathing;
                        m_Map.CurrentStrategy.CentreLineEngraving = CentrelineEngraving;
                        m_Map.CurrentStrategy.ThreadMilling = ThreadMilling;
                    }

                    this.CalculateCuttingParameters();

                    //Change the visibility on the buttons
                    this.drillPointsButton.Visible = DrillToolPathing && !NewTemplate && !EditTemplate && !EditToolPath ? true : false;
                    this.okButton.Visible = this.m_EditInValidToolpath ? true :
                        ((this.NewTemplate || this.EditTemplate) ? false : true);
                    if (EditToolPath || EditTemplate || NewTemplate)
                    {
                        if (NewTemplate == false)
                        {
                            if (DrillToolPathing)
                            {
                                    if (EditTemplate)
                                        Text = ArtSEPLocalization.Properties.Resources.
                                            TemplateDialogTitleEditDrillTemplate;
                                    else
                                        Text =
                                        ArtSEPLocalization.Properties.Resources.
                                            TemplateDialogTitleEditDrillPointToolpath;

                                m_Category = TemplateCategory.Drills;
                            }
                            else if (CentrelineEngraving)
                            {
                                if (EditTemplate)
                                     Text =
                                    ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditCentrelineEngraveTemplate;
                                else
                                     Text =
                                    ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditCentrelineEngraveToolpath;

                                     m_Category = TemplateCategory.Centreline;
                            }
                            else if (TextToolPathing)
                            {
                                if (EditTemplate)
                                    Text = ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditTextTemplate;
                                else
                                    Text = ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditTextToolpath;

                                m_Category = TemplateCategory.Text;
                            }
                            else if (ThreadMilling)
                            {
                                if (EditTemplate)
                                    Text = ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditThreadMillTemplate;
                                else
                                    Text = ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditThreadMillToolpath;

                                m_Category = TemplateCategory.ThreadMilling;
                            }
                            else
                            {
                                if (EditTemplate)
                                    Text =
                                        ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditPiercingTemplate;
                                else
                                    Text =
                                    ArtSEPLocalization.Properties.Resources.
                                        TemplateDialogTitleEditPiercingToolpath;

                                m_Category = TemplateCategory.PlasmaOrRouting;
                            }
                        }
                        else
                        {
                            if (DrillToolPathing)
                            {
                                Text =
                                    ArtSEPLocalization.Properties.Resources.
                                     TemplateDialogTitleNewDrillTemplate;

                                m_Category = TemplateCategory.Drills;
                            }
                            else if (CentrelineEngraving)
                            {
                                Text =
                                    ArtSEPLocalization.Properties.Resources.
                                    TemplateDialogTitleNewCentrelineEngraveTemplate;

                                m_Category = TemplateCategory.Centreline;
                            }
                            else if (TextToolPathing)
                            {
                                Text =
                                    ArtSEPLocalization.Properties.Resources.
                                    TemplateDialogTitleNewTextTemplate;

                                m_Category = TemplateCategory.Text;
                            }
                            else if (ThreadMilling)
                            {
                                Text =
                                    ArtSEPLocalization.Properties.Resources.
                                    TemplateDialogTitleNewThreadMillTemplate;

                                m_Category = TemplateCategory.ThreadMilling;
                            }
                            else
                            {
                                Text =
                                    ArtSEPLocalization.Properties.Resources.
                                    TemplateDialogTitleNewPiercingTemplate;

                                m_Category = TemplateCategory.PlasmaOrRouting;
                            }
                        }
                    }
                    else
                    {
                        if (DrillToolPathing)
                        {
                            Text =
                                ArtSEPLocalization.Properties.Resources.
                                 TemplateDialogTitleDrillTemplatePickTemplate;

                            if (DrillPoints)
                            {
                                Text =
                                    ArtSEPLocalization.Properties.Resources.
                                     MachiningPropertiesDialogTitleAddCircledDrillPoints;

                                drillPointsButton.Visible = false;
                            }

                            m_Category = TemplateCategory.Drills;
                        }
                        else if (CentrelineEngraving)
                        {
                            Text =
                                ArtSEPLocalization.Properties.Resources.
                                TemplateDialogTitleCentrelineEngravePickTemplate;

                            m_Category = TemplateCategory.Centreline;
                        }
                        else if (TextToolPathing)
                        {
                            Text =
                                ArtSEPLocalization.Properties.Resources.
                                TemplateDialogTitleTextTemplatePickTemplate;

                            m_Category = TemplateCategory.Text;
                        }
                        else if (ThreadMilling)
                        {
                            Text =
                                ArtSEPLocalization.Properties.Resources.
                                TemplateDialogTitleThreadMillingTemplatePickTemplate;

                            m_Category = TemplateCategory.ThreadMilling;
                        }
                        else
                        {
                            Text =
                                ArtSEPLocalization.Properties.Resources.
                                TemplateDialogTitlePiercingTemplatePickTemplate;

                            m_Category = TemplateCategory.PlasmaOrRouting;
                        }

                    }

                    this.tabbedPropertyGrid.SelectFirstGridItem();
                    this.tabbedPropertyGrid.ExpandAllGridItems();
                });

            // specify the handling of the help button
            this.HelpRequested +=
                new HelpEventHandler(
                (object sender, HelpEventArgs e) =>
                {
                    if (this.EditToolPath)
                    {
                        Help.ShowHelp(this,
                            ArtSEPLocalization.Properties.Resources.HelpFile,
                            HelpNavigator.KeywordIndex,
                            ArtSEPLocalization.Properties.Resources.HelpToolpathingProperties);
                    }
                    else if (this.ThreadMilling)
                    {
                        Help.ShowHelp(this,
                            ArtSEPLocalization.Properties.Resources.HelpFile,
                            HelpNavigator.KeywordIndex,
                            ArtSEPLocalization.Properties.Resources.HelpToolpathingThreadMillingProperties);
                    }            
                    else if (this.DrillToolPathing)
                    {
                        Help.ShowHelp(this,
                            ArtSEPLocalization.Properties.Resources.HelpFile,
                            HelpNavigator.KeywordIndex,
                            ArtSEPLocalization.Properties.Resources.HelpToolpathingDrillProperties);
                    }
                    else if (this.TextToolPathing)
                    {
                        Help.ShowHelp(this,
                            ArtSEPLocalization.Properties.Resources.HelpFile,
                            HelpNavigator.KeywordIndex,
                            ArtSEPLocalization.Properties.Resources.HelpToolpathingTextProperties);
                    }
                    else if (this.CentrelineEngraving)
                    {
                        Help.ShowHelp(this,
                            ArtSEPLocalization.Properties.Resources.HelpFile,
                            HelpNavigator.KeywordIndex,
                            ArtSEPLocalization.Properties.Resources.HelpToolpathingCentrelineProperties);
                    }
                    else
                    {
                        DynTemplateForm2 form = (DynTemplateForm2)sender;

                        if (form.CurrentStrategy == null)
                            throw new ArgumentNullException("CurrentStrategy");

                        PropertyInfo info = 
                            form.CurrentStrategy.MainTool.GetType()
                            .GetProperty(ToolParameter.ArcVolts.Name);
                        
                        if (info != null)
                        {
                            Help.ShowHelp(this,
                                ArtSEPLocalization.Properties.Resources.HelpFile,
                                HelpNavigator.KeywordIndex,
                                ArtSEPLocalization.Properties.Resources.HelpToolpathingPiercingPlasmaProperties);
                        }
                        else
                        {
                            Help.ShowHelp(this,
                                ArtSEPLocalization.Properties.Resources.HelpFile,
                                HelpNavigator.KeywordIndex,
                                ArtSEPLocalization.Properties.Resources.HelpToolpathingPiercingLaserProperties);
                        }
                    }
                    e.Handled = true;
                });

            this.rightClickMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
