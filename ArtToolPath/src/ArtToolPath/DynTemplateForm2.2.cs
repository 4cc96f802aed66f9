/*
 * Runs the toolpathing dialog. It edits a ToolpathingStrategy in a property grid, loads and saves
 * the named templates for the active mode (text, drill point, centreline or plain), and can record
 * a template as the default in the material-template and layer-library tables. On Load it builds
 * the usable tool map, loads the template map, makes sure the current strategy has tools,
 * subscribes to the strategy's change events, and sets the title and template category. Later grid
 * edits come back through those events into OnStrategyPropertyChanged, which re-selects the
 * strategy into the grid under a re-entry guard. In drill mode the form also hooks the 3D
 * display's mouse and key events, so a click places a circle that is drill-toolpathed straight
 * away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ArtCollections;
using ArtDataSet;
using ArtGeometry;
using Microsoft.DirectX;
using SettingsData;
using SettingsData.Toolpathing;
using Vector3 = Microsoft.DirectX.Vector3;
using ArtControlLibrary.DisplayComponent.DXDisplay;
using CaldaRen.DelegateTypes;
using CaldaRen.EventManagers;

namespace ArtToolPath
{
    public partial class DynTemplateForm2 : Form
    {
        #region Private Fields

        /// <summary>
        /// Owning toolpath form. EntryPoint takes the display and the data set from it, and
        /// FinishDrillPointPlacement unchecks its drills toolstrip button and menu item.
        /// </summary>
        private FormToolPath _parentForm;
        public ToolpathingStrategyMap StrategyMap = new ToolpathingStrategyMap();
        /// <summary>
        /// Maps a tool changer number to its entry. GetToolChangerMap builds it on Load, filtered
        /// for the current mode. Tool number changes look up the new number here, and
        /// AssignFirstTool and AssignFirstPrePiercingTool take its first entry.
        /// </summary>
        private IDictionary<int, ToolChangerType> _changeMap;
        private bool _textTP;
        private bool _drillTP;
        private ArtDisplay.FormDisplay _artDisplay;
        /// <summary>
        /// Circle most recently created by AddCircle on mouse-up. It is cleared on a right click or
        /// when a new placement starts. It gates whether a rotate-handle hit or the Keyboard Entry
        /// menu item sends commands.
        /// </summary>
        private ClosedShape _drillSelection;
        /// <summary>
        /// Drill-placement state. _placingDrillPoints is true between StartDrillPointPlacement and
        /// FinishDrillPointPlacement. The next three fields are read through the _movingArrow,
        /// _movingFullScale and _movingSelection properties and written by their Set methods.
        /// </summary>
        private bool _placingDrillPoints;
        private bool _rotatingArrow;
        private bool _changingDiameter;
        private bool _placingCircle;
        /// <summary>
        /// World coordinates of the preview circle's centre. CreateDrillPoint sets them on
        /// mouse-down and Art3D_MouseUp reads them back, so the circle lands where the button went
        /// down.
        /// </summary>
        private double _xpos;
        private double _ypos;
        /// <summary>
        /// Half of the main tool's CutWidth, set on mouse-down. It sizes both the preview and the
        /// circle that AddCircle creates.
        /// </summary>
        private double _radius;
        private ArtTSDataBase _dataSet;
        private bool _editToolPath;
        private bool _editTemplate;
        private bool _newTemplate;
        /// <summary>
        /// Seed values for the template name dialog. The constructor supplies them, and
        /// templateButton_Click overwrites them from the current strategy and the selected template
        /// before the dialog opens.
        /// </summary>
        private string _initialTemplate;
        private List<string> _initialLayers;
        private string _initialMaterial;
        private double? _initialThickness;
        private bool centreLineEngraving;
        /// <summary>
        /// Set to true by the button labelled OK and to false by the one labelled Cancel. Only when
        /// it is true does FormClosing write back the edited template, save the window size and
        /// save the templates.
        /// </summary>
        private bool _ok;
        /// <summary>
        /// Template category for the active mode, chosen in Load. It is passed to the name dialog
        /// and used as the column key for every material and layer table write in
        /// templateButton_Click.
        /// </summary>
        private SettingsData.TemplateCategory _category = SettingsData.TemplateCategory.None;
        /// <summary>
        /// Re-entry guard for OnStrategyPropertyChanged. It is true only while that method
        /// refreshes the grid. TPS_PropertyChanged reads it to tell refresh-caused changes apart
        /// from user edits.
        /// </summary>
        private bool handlersSet;

        #endregion

        #region Properties

        public bool EditToolPath
        {
            get { return _editToolPath; }
        }

        public bool EditTemplate
        {
            get { return _editTemplate; }
        }

        public bool NewTemplate
        {
            get { return _newTemplate; }
        }

        /// <summary>
        /// Returns _initialTemplate. templateButton_Click (on save in edit-template mode) and
        /// FormClosing (on OK) can change it, so after closing it holds the name last used.
        /// </summary>
        public string EditedTemplateName
        {
            get { return _initialTemplate; }
        }           
            
        /// <summary>
        /// The three mode flags are kept mutually exclusive by their setters. Setting one to true
        /// clears the other two, and setting one to false clears only itself. At most one is true,
        /// so the differing branch orders in Load, SaveTemplates and OpenTemplates pick the same
        /// mode.
        /// </summary>
        public bool CentrelineEngraving
        {
            get {return centreLineEngraving;}
            set
            {
                if (value)
                {
                    _drillTP = false;
                    _textTP = false;
                }
                centreLineEngraving = value;
            }
        }

        public bool TextToolPathing
        {
            get { return _textTP; }
            set
            {
                if (value)
                {
                    _drillTP = false;
                    centreLineEngraving = false;
                }
                _textTP = value;
            }
        }

        public bool DrillToolPathing
        {
            get { return _drillTP; }
            set
            {
                if (value)
                {
                    _textTP = false;
                    centreLineEngraving = false;
                }
                _drillTP = value;
            }
        }

        public bool DrillPoints
        {
            get { return _placingDrillPoints; }
        }

        private void SetDrillPoints(bool value)
        {
            _placingDrillPoints = value;
        }

        /// <summary>
        /// Replaces the map's current strategy and then refreshes the grid.
        /// </summary>
        public ToolpathingStrategy CurrentStrategy
        {
            get { return StrategyMap.CurrentStrategy; }
            set
            {
                StrategyMap.CurrentStrategy = value;
                // The direction of the flag sync depends on the mode. When editing a toolpath or
                // template, the strategy's flags drive the form. Otherwise the form's flags are
                // written into the new strategy. Load applies the same rule.
                if (EditToolPath || EditTemplate) {
                    TextToolPathing = value.TextToolPathing;
                    DrillToolPathing = value.DrillPointToolPathing;
                    CentrelineEngraving = value.CentreLineEngraving;
                } else {
                    value.TextToolPathing = TextToolPathing;
                    value.DrillPointToolPathing = DrillToolPathing;
                    value.CentreLineEngraving = CentrelineEngraving;
                }
                
                OnStrategyPropertyChanged(this, EventArgs.Empty);
            }
        }

        /* Drill Circle Adjustment Controls */
        private bool _movingArrow
        {
            get { return _rotatingArrow; }
        }

        /// <summary>
        /// Sets the rotate/move state and gives the display cursor a cue: SizeAll while moving,
        /// Cross otherwise. SetFullScale does the same for the diameter state.
        /// </summary>
        private void SetMovingArrow(bool value)
        {
            _rotatingArrow = value;
            if (_rotatingArrow)
            {
                _parentForm.DisplayForm.Art3D.Cursor = Cursors.SizeAll;
            }
            else
            {
                _parentForm.DisplayForm.Art3D.Cursor = Cursors.Cross;
            }
        }

        /// <summary>
        /// Read-only views over the drag fields: _movingArrow reads _rotatingArrow,
        /// _movingFullScale reads _changingDiameter, and _movingSelection reads _placingCircle.
        /// </summary>
        private bool _movingFullScale
        {
            get { return _changingDiameter; }
        }

        private void SetFullScale(bool value)
        {
            _changingDiameter = value;
            if (_changingDiameter)
            {
                _parentForm.DisplayForm.Art3D.Cursor = Cursors.SizeAll;
            }
            else
            {
                _parentForm.DisplayForm.Art3D.Cursor = Cursors.Cross;
            }
        }

        private bool _movingSelection
        {
            get { return _placingCircle; }
        }

        private void SetMovingSelection(bool value)
        {
            _placingCircle = value;
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only from TPS_PropertyChanged, when the changed property is the tool number, so
        /// subscribers can react to a tool swap.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> StrategyPropertyChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Opens the dialog in Normal mode, with no template name, layers, material or thickness to
        /// edit.
        /// </summary>
        public DynTemplateForm2(FormToolPath p)
        {
            InitializeComponent();
            EntryPoint(p, ToolpathDialogType.Normal, null, null, null, null);
        }

        public DynTemplateForm2(FormToolPath p, ToolpathDialogType tpDlgType, string editedTemplate,
                                List<string> editedLayers, string editedMaterial, double? editedThickness)
        {
            InitializeComponent();
            EntryPoint(p, tpDlgType, editedTemplate, editedLayers, editedMaterial, editedThickness);
        }

        /// <summary>
        /// Shared set-up for both constructors. The dialog type becomes three flags, of which at
        /// most one is true; Normal leaves all three false. Edit-template mode requires a non-empty
        /// template name.
        /// </summary>
        private void EntryPoint(FormToolPath p, ToolpathDialogType tpDlgType, string editedTemplate,
                                List<string> editedLayers, string editedMaterial, double? editedThickness)
        {
            _parentForm = p;
            _artDisplay = _parentForm.DisplayForm;
            _dataSet = _parentForm.m_pdataSet;
            _editToolPath = tpDlgType == ToolpathDialogType.EditToolpath;
            _editTemplate = tpDlgType == ToolpathDialogType.EditTemplate;
            _newTemplate = tpDlgType == ToolpathDialogType.NewTemplate;
            if (_editTemplate)
            {
                // A null or empty name throws ArgumentException here, before any other field is
                // stored.
                if (editedTemplate == null || (editedTemplate != null && editedTemplate.Length < 1))
                    throw new ArgumentException("Error, Edited Template must have a valid value",
                                                "editedTemplate");
            }
            _initialTemplate = editedTemplate;
            _initialLayers = editedLayers;
            _initialMaterial = editedMaterial;
            _initialThickness = editedThickness;
            // Restores the window size saved by FormClosing after an OK close.
            Size = Properties.Settings.Default.SizeSetting;
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Opens the template name dialog, wired to the button labelled "Edit Template...". On OK it
        /// stores the current strategy under the chosen name and may make that name the default in
        /// the material templates and layer library tables.
        /// </summary>
        private void templateButton_Click(object sender, EventArgs e)
        {
            // When the ATP flag is set and the dialog is in an edit or new mode, the current
            // strategy's layer, material and thickness replace the constructor's seeds, but only
            // where they are not null. In template modes the selected combo item becomes the seed
            // name as well.
            if (Globals.IsATPLoaded)
            {
                if (EditTemplate || NewTemplate || EditToolPath)
                {
                    if (StrategyMap.CurrentStrategy != null)
                    {
                        if (StrategyMap.CurrentStrategy.LayerName != null)
                            _initialLayers = new List<string>((new[] { StrategyMap.CurrentStrategy.LayerName }));
                        if (StrategyMap.CurrentStrategy.MaterialName != null)
                            _initialMaterial = StrategyMap.CurrentStrategy.MaterialName;
                        if (StrategyMap.CurrentStrategy.MaterialThickness != null)
                            _initialThickness = StrategyMap.CurrentStrategy.MaterialThickness;
                        if (EditTemplate || NewTemplate)
                        {
                            if (templateComboBox.SelectedItem != null)
                                _initialTemplate = templateComboBox.SelectedItem.ToString();
                        }
                    }
                }
            }
            // The name dialog receives the seed name only in template modes. In the other modes it
            // gets null, with the same layers, material, thickness and category.
            using (DynTemplateNameInput templateNameForm = new DynTemplateNameInput(_parentForm.m_pdataSet, _category, (EditTemplate || NewTemplate) ? _initialTemplate : null, _initialLayers, _initialMaterial, _initialThickness))
            {
                // Copies this form's template names into the name dialog's combo, so the user can
                // pick an existing name to overwrite.
                foreach (object item in templateComboBox.Items)
                {
                    templateNameForm.templateNameComboBox.Items.Add(item);
                }
                templateNameForm.ShowDialog(Form.ActiveForm);
                if (templateNameForm.DialogResult == DialogResult.OK)
                {
                    if (Globals.IsATPLoaded)
                    {
                        // With ATP loaded, the layer, material and thickness chosen in the dialog
                        // are stored on the current strategy before that strategy is saved under a
                        // name.
                        StrategyMap.CurrentStrategy.LayerName =
                            templateNameForm.layerComboBox.SelectedItem.ToString();
                        StrategyMap.CurrentStrategy.MaterialName = templateNameForm.materialComboBox.SelectedItem.ToString();
                        StrategyMap.CurrentStrategy.MaterialThickness =
                            (double) templateNameForm.thicknessComboBox.SelectedValue;
                    }
                    var name = templateNameForm.templateNameComboBox.Text;
                    // Overwriting replaces the stored entry with a new ToolpathingStrategy built
                    // from the current one, not the current object itself. Setting SelectedIndex
                    // then raises SelectedIndexChanged, which loads a fresh copy of that entry as
                    // the current strategy.
                    if (templateNameForm.IsOverWrite())
                    {
                        StrategyMap.Templates[name] = new ToolpathingStrategy(StrategyMap.CurrentStrategy);
                        templateComboBox.SelectedIndex = templateNameForm.OverWriteIndex();
                    }
                    else if (templateNameForm.OperationAccepted)
                    {
                        // For a new name the template is added to the map and to the combo.
                        StrategyMap.AddTemplate(name, StrategyMap.CurrentStrategy);
                        templateComboBox.Items.Add(name);
                        if (EditTemplate)
                        {
                            _initialTemplate = name;
                        }
                        // The combo is sorted, so the new name may land anywhere. IndexOf finds
                        // its position, and selecting it swaps in a copy of the just-saved
                        // template through SelectedIndexChanged.
                        int index = templateComboBox.Items.IndexOf(name);
                        if (index >= 0)
                            templateComboBox.SelectedIndex = index;
                    }

                    // In new-template mode OK is hidden and Cancel is the only way out, so the
                    // templates are written here, with the one just saved.
                    if (NewTemplate)
                        SaveTemplates();

                    // write 'ToolpathingTemplate' to 'TemplateData' and 'Layers'
                    if (SettingsData.Globals.IsATPLoaded)
                    {
                        //change button caption
                        this.okNameInputButton.Text = (NewTemplate || EditTemplate) ? "Save Template..." :
                            this.okNameInputButton.Text;
                        
                        // Sort out material and thickness
                        string materialSelected = templateNameForm.materialComboBox.SelectedItem.ToString();
                        // Throughout the table writes below, a thickness of 0 means every
                        // thickness and GLOBALMATERIAL means every material. For example, material
                        // "A" with thickness 0 updates each "A" row whatever its thickness.
                        double thicknessSelected = (double)templateNameForm.thicknessComboBox.SelectedValue;                    
                        
                        //Make default for Material (and Thickness)
                        if (templateNameForm.makeDefaultForMaterialCheckBox.Checked)
                        {
                            // Three cases. Specific material and thickness: find that row or add
                            // it, then set the category's template. Specific material with
                            // thickness 0: every row of that material. Global material: every row,
                            // filtered by thickness unless it is 0.
                            if (materialSelected != SettingsData.common.GLOBALMATERIAL)
                            {
                                if (thicknessSelected != 0)
                                {
                                    // write to TemplateData table
                                    var row = _parentForm.m_pdataSet.MaterialTemplates.DataSetFind(materialSelected, thicknessSelected);
                                    if (row != null)
                                    {
                                        _parentForm.m_pdataSet.MaterialTemplates.DatasetSetTemplateByRow(row, _category, name);
                                    }
                                    else
                                    {
                                        // No row yet for this material and thickness, so one is
                                        // added with empty template columns. The category's column
                                        // is then set on the returned row, provided the add
                                        // returned one.
                                        row = _parentForm.m_pdataSet.MaterialTemplates.DataSetAdd(new MaterialTemplate(materialSelected, thicknessSelected,
                                                                                                                       string.Empty, string.Empty,
                                                                                                                       string.Empty, string.Empty,
                                                                                                                       string.Empty, string.Empty));
                                        if (row != null)
                                        {
                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetSetTemplateByRow(row, _category, name);
                                        }
                                    }
                                }
                                else
                                {
                                    // Change all thicknesses for material
                                    var row = _parentForm.m_pdataSet.MaterialTemplates.DataSetFindByMaterial(materialSelected);
                                    // Every thickness row of the chosen material gets this
                                    // template in the category column.
                                    foreach (SettingsData.TemplateDataSet.MaterialTemplatesRow r in row)
                                    {
                                        _parentForm.m_pdataSet.MaterialTemplates.DatasetSetTemplateByRow(r, _category, name);
                                    }
                                }
                            }
                            else
                            {
                                //write to all materials                            
                                var materialrows = _parentForm.m_pdataSet.MaterialTemplates.DataSetGetRows(null);
                                // Global material: a non-zero thickness writes only rows of that
                                // exact thickness, and 0 writes every row in the table.
                                foreach (SettingsData.TemplateDataSet.MaterialTemplatesRow materialrow in materialrows)
                                {
                                    if (thicknessSelected != 0)
                                    {
                                        // if the thickness match then write to row, else move on
                                        if (materialrow.MaterialThickness == thicknessSelected)
                                        {
                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetSetTemplateByRow(materialrow,
                                                _category, name);
                                        }
                                    }
                                    else
                                    {
                                        //write to row anyway
                                        _parentForm.m_pdataSet.MaterialTemplates.DatasetSetTemplateByRow(materialrow, _category, name);
                                    }
                                }
                            }
                        }

                        // Write to layerLibrary
                        if (templateNameForm.writeToLayerLibraryCheckBox.Checked)
                        {
                            // Sort out layer
                            string layerSelected = templateNameForm.layerComboBox.SelectedItem.ToString();
                            // Receives the out value of each
                            // DatasetGetTemplateByMaterialAndThickness lookup below.
                            string conflictingLayer = string.Empty;

                            // The outer split is between a specific layer and the two special
                            // layer entries (NEWLAYER and GLOBALLAYER). Inside each, the same
                            // material and thickness matrix as the table writes above decides
                            // which layer rows change.
                            if (layerSelected != common.GLOBALLAYER && layerSelected != common.NEWLAYER)
                            { //if specifc layer
                                if (materialSelected != SettingsData.common.GLOBALMATERIAL)
                                { //if specific material
                                    if (thicknessSelected != 0)
                                    { //if specific thickness
                                        string newTemplate = name;
                                        // Fetches the category's template stored for this material
                                        // and thickness. If that already equals the name being
                                        // saved, the layer row gets the category's default item
                                        // instead. When the material checkbox was also ticked, the
                                        // material table was written just above, so this lookup
                                        // runs after that write.
                                        string previousTemplate =
                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(materialSelected, thicknessSelected, _category, out conflictingLayer);  
                                        if (previousTemplate != null && previousTemplate == name)
                                        {
                                            //set to default
                                            newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                        }

                                        // Write to layer lib
                                        var layerrow = _parentForm.m_pdataSet.LayersLibrary.DataSetFind(layerSelected, materialSelected, thicknessSelected);
                                        // List-changed notifications from the layer library's
                                        // binding source are switched off while rows are edited
                                        // and back on afterwards. Every branch below brackets its
                                        // edits the same way.
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;
                                        if (layerrow != null)
                                        {
                                            layerrow.BeginEdit();
                                            layerrow.ToolpathingTemplate = newTemplate;
                                            layerrow.EndEdit();
                                        }
                                        else
                                        {
                                            // No library row for this layer, material and
                                            // thickness, so a Line-type layer row is added that
                                            // carries the chosen template.
                                            _parentForm.m_pdataSet.LayersLibrary.DataSetAdd(new Layer(layerSelected, LayerType.Line, true, false, true, true, false, newTemplate, materialSelected, thicknessSelected));
                                        }
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;
                                    }
                                    else
                                    {
                                        //write for all thicknesss
                                        var layerrows = _parentForm.m_pdataSet.LayersLibrary.DataSetFindByLayer(layerSelected);
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;
                                        // Specific material with thickness 0: every row of the
                                        // chosen layer whose material matches is updated. The
                                        // default check runs per row, using that row's own
                                        // thickness.
                                        foreach (var layerrow in layerrows)
                                        {
                                            if (layerrow.Material == materialSelected)
                                            {
                                                string newTemplate = name;
                                                string previousTemplate =
                                                    _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(materialSelected, layerrow.Thickness, _category, out conflictingLayer);
                                                if (previousTemplate != null && previousTemplate == name)
                                                {
                                                    newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                }
                                                
                                                layerrow.BeginEdit();
                                                layerrow.ToolpathingTemplate = newTemplate;
                                                layerrow.EndEdit();
                                            }
                                        }
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;                                   
                                    }
                                }
                                else
                                {
                                    //write to all materials
                                    var layerrows = _parentForm.m_pdataSet.LayersLibrary.DataSetFindByLayer(layerSelected);
                                    _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;
                                    // Global material: the chosen layer's rows are filtered by
                                    // thickness when it is non-zero. Each row's default check uses
                                    // that row's own material.
                                    foreach (var layerrow in layerrows)
                                    {
                                        if (thicknessSelected != 0)
                                        {
                                            // if the thickness match then write to row, else move on
                                            if (layerrow.Thickness == thicknessSelected)
                                            {
                                                string newTemplate = name;
                                                string previousTemplate =
                                                    _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(layerrow.Material, thicknessSelected, _category, out conflictingLayer);
                                                if (previousTemplate != null && previousTemplate == name)
                                                {
                                                    newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                }

                                                layerrow.BeginEdit();
                                                layerrow.ToolpathingTemplate = newTemplate;  
                                                layerrow.EndEdit();
                                            }
                                        }
                                        else
                                        {
                                            // update all thicknesses
                                            string newTemplate = name;
                                            string previousTemplate =
                                                _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(layerrow.Material, layerrow.Thickness, _category, out conflictingLayer);
                                            if (previousTemplate != null && previousTemplate == name)
                                            {
                                                newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                            }
                                            
                                            layerrow.BeginEdit();
                                            layerrow.ToolpathingTemplate = newTemplate;
                                            layerrow.EndEdit();
                                        }
                                    }
                                    _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;   
                                }
                            }
                            else
                            {   
                                //using a new layer from the shape
                                if (layerSelected == SettingsData.common.NEWLAYER)
                                {
                                    // NEWLAYER walks each name in _initialLayers. That list holds
                                    // either the constructor's layers or the single LayerName
                                    // copied from the strategy when the dialog opened. Each
                                    // layer's rows go through the full material and thickness
                                    // matrix, and notifications are paused per layer.
                                    foreach (var newlayer in _initialLayers)
                                    {                                    
                                        var templayerrows = _parentForm.m_pdataSet.LayersLibrary.DataSetFindByLayer(newlayer);
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;
                                        foreach (var templayerrow in templayerrows)
                                        {
                                            if (materialSelected != SettingsData.common.GLOBALMATERIAL)
                                            {
                                                if (thicknessSelected != 0)
                                                {
                                                    if (templayerrow.Material == materialSelected && templayerrow.Thickness == thicknessSelected)
                                                    {
                                                        string newTemplate = name;
                                                        string previousTemplate =
                                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(materialSelected, thicknessSelected, _category, out conflictingLayer);
                                                        if (previousTemplate != null && previousTemplate == name)
                                                        {
                                                            newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                        }
                                                        templayerrow.BeginEdit();
                                                        templayerrow.ToolpathingTemplate = newTemplate;
                                                        templayerrow.EndEdit();
                                                    }
                                                }
                                                else
                                                {
                                                    if (templayerrow.Material == materialSelected)
                                                    {
                                                        string newTemplate = name;
                                                        string previousTemplate =
                                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(materialSelected, templayerrow.Thickness, _category, out conflictingLayer);
                                                        if (previousTemplate != null && previousTemplate == name)
                                                        {
                                                            newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                        }
                                                        templayerrow.BeginEdit();
                                                        templayerrow.ToolpathingTemplate = newTemplate;
                                                        templayerrow.EndEdit();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (thicknessSelected != 0)
                                                {
                                                    if (templayerrow.Thickness == thicknessSelected)
                                                    {
                                                        string newTemplate = name;
                                                        string previousTemplate =
                                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(templayerrow.Material, thicknessSelected, _category, out conflictingLayer);
                                                        if (previousTemplate != null && previousTemplate == name)
                                                        {
                                                            newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                        }
                                                        templayerrow.BeginEdit();
                                                        templayerrow.ToolpathingTemplate = newTemplate;
                                                        templayerrow.EndEdit();
                                                    }
                                                }
                                                else
                                                {
                                                    string newTemplate = name;
                                                    string previousTemplate =
                                                        _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(templayerrow.Material, templayerrow.Thickness, _category, out conflictingLayer);
                                                    if (previousTemplate != null && previousTemplate == name)
                                                    {
                                                        newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                    }
                                                    templayerrow.BeginEdit();
                                                    templayerrow.ToolpathingTemplate = newTemplate;
                                                    templayerrow.EndEdit();
                                                }
                                            }
                                        }
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;   
                                    }
                                }
                                else //using all layers
                                {
                                    if (layerSelected == SettingsData.common.GLOBALLAYER)
                                    {
                                        // GLOBALLAYER applies the same matrix to every row in the
                                        // layer library.
                                        var templayerrows = _parentForm.m_pdataSet.LayersLibrary.DataSetGetRows(null);
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = false;
                                        foreach (var templayerrow in templayerrows)
                                        {
                                            if (materialSelected != SettingsData.common.GLOBALMATERIAL)
                                            {
                                                if (thicknessSelected != 0)
                                                {
                                                    if (templayerrow.Material == materialSelected && templayerrow.Thickness == thicknessSelected)
                                                    {
                                                        string newTemplate = name;
                                                        string previousTemplate =
                                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(materialSelected, thicknessSelected, _category, out conflictingLayer);
                                                        if (previousTemplate != null && previousTemplate == name)
                                                        {
                                                            newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                        }
                                                        templayerrow.BeginEdit();
                                                        templayerrow.ToolpathingTemplate = newTemplate;
                                                        templayerrow.EndEdit();
                                                    }
                                                }
                                                else
                                                {
                                                    if (templayerrow.Material == materialSelected)
                                                    {
                                                        string newTemplate = name;
                                                        string previousTemplate =
                                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(materialSelected, templayerrow.Thickness, _category, out conflictingLayer);
                                                        if (previousTemplate != null && previousTemplate == name)
                                                        {
                                                            newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                        }
                                                        templayerrow.BeginEdit();
                                                        templayerrow.ToolpathingTemplate = newTemplate;
                                                        templayerrow.EndEdit();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (thicknessSelected != 0)
                                                {
                                                    if (templayerrow.Thickness == thicknessSelected)
                                                    {
                                                        string newTemplate = name;
                                                        string previousTemplate =
                                                            _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(templayerrow.Material, thicknessSelected, _category, out conflictingLayer);
                                                        if (previousTemplate != null && previousTemplate == name)
                                                        {
                                                            newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                        }
                                                        templayerrow.BeginEdit();
                                                        templayerrow.ToolpathingTemplate = newTemplate;
                                                        templayerrow.EndEdit();
                                                    }
                                                }
                                                else
                                                {
                                                    string newTemplate = name;
                                                    string previousTemplate =
                                                        _parentForm.m_pdataSet.MaterialTemplates.DatasetGetTemplateByMaterialAndThickness(templayerrow.Material, templayerrow.Thickness, _category, out conflictingLayer);
                                                    if (previousTemplate != null && previousTemplate == name)
                                                    {
                                                        newTemplate = SettingsData.TemplateCategories.GetDefaultItemFromCategory(_category);
                                                    }
                                                    templayerrow.BeginEdit();
                                                    templayerrow.ToolpathingTemplate = newTemplate;
                                                    templayerrow.EndEdit();
                                                }
                                            }
                                        }
                                        _parentForm.m_pdataSet.LayersLibrary.BindingSource.RaiseListChangedEvents = true;   
                                    }
                                }                            
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selected template after confirmation. Both the Delete key and the "Delete
        /// Template" button reach here. It needs a selected item, because RemoveAt(-1) throws.
        /// </summary>
        private void deleteTemplate()
        {
            // The confirmation dialog shows the combo's text, and that same text is the key
            // removed from the map. The change reaches storage only when SaveTemplates runs later.
            DynDeleteTemplateConfirm deleteForm = new
                DynDeleteTemplateConfirm(templateComboBox.Text);
            deleteForm.ShowDialog();
            if (deleteForm.DialogResult == DialogResult.Yes)
            {
                StrategyMap.Templates.Remove(templateComboBox.Text);
                templateComboBox.Items.RemoveAt(templateComboBox.SelectedIndex);
                // Clearing the selection raises SelectedIndexChanged, which disables the Delete
                // Template button. The current strategy stays as it was.
                templateComboBox.SelectedIndex = -1;
            }
            deleteForm.Dispose();
        }

        /// <summary>
        /// The button labelled Delete Template is enabled only while a template is selected. A
        /// selection replaces the current strategy with a new ToolpathingStrategy built from the
        /// stored template, so grid edits go to that new object.
        /// </summary>
        private void templateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            templateNameButton.Enabled = templateComboBox.SelectedIndex >= 0;
            if (templateNameButton.Enabled)
            {
                if (CurrentStrategy != null)
                {
                    // Handlers come off the outgoing strategy before it is replaced, so it no
                    // longer calls into this form.
                    UnbindActiveEvents();
                }
                StrategyMap.CurrentStrategy = new ToolpathingStrategy(StrategyMap.Templates[templateComboBox.Text]);
                // A template without a main tool is replaced by a strategy built from the first
                // tool changer entry's defaults. The template's other settings are not carried
                // over in that case.
                if (StrategyMap.CurrentStrategy.MainTool == null)
                {
                    AssignFirstTool();
                }
                BindActiveEvents();
                OnStrategyPropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs before a main tool number change completes. It rebuilds MainTool from the defaults
        /// of the tool changer entry under the new number (e.Value), so that number must be a key
        /// in _changeMap.
        /// </summary>
        private void MainToolNumber_ToolChangerNumberChanging(object sender,
                                                              ValueChangingEventArgs<int> e)
        {
            StrategyMap.CurrentStrategy.MainTool = 
                ToolTypeBuilder.GenerateTool(_changeMap[e.Value].ToolDefaults, false);
        }

        private void MainToolNumber_ToolChangerNumberChanged(object sender,
                                                             EventArgs e)
        {
            // After the number change the grid is refreshed and fully expanded, so the new tool's
            // parameters show.
            OnStrategyPropertyChanged(null, null);
            propertyGrid2.ExpandAllGridItems();
        }

        private void PrePiercingNumber_ToolChangerNumberChanging(object sender,
                                                                 ValueChangingEventArgs<int> e)
        {
            StrategyMap.CurrentStrategy.PrepiercingTool =
                ToolTypeBuilder.GenerateTool(_changeMap[e.Value].ToolDefaults, true);
        }

        /// <summary>
        /// While a refresh runs, handlersSet is true, so any strategy event raised by
        /// ResetMaterialDepth or by re-selecting the grid object returns at once instead of
        /// recursing.
        /// </summary>
        private void OnStrategyPropertyChanged(object sender, EventArgs e)
        {
            if (handlersSet)
                return;
            handlersSet = true;
            // When a worksheet material exists, the strategy's material depth is reset to that
            // material's thickness before the grid shows it.
            if (Globals.GetWorkSheetMaterial() != null)
                StrategyMap.CurrentStrategy.ResetMaterialDepth(Globals.GetWorkSheetMaterial().Thickness);
            propertyGrid2.SelectedObject = StrategyMap.CurrentStrategy;
            handlersSet = false;
        }

        /// <summary>
        /// Handles every PropertyChanged raised by the current strategy.
        /// </summary>
        private void TPS_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!handlersSet && !EditTemplate)
            {
                // A user edit outside a refresh means the strategy no longer matches the template,
                // so the selection is cleared, except in edit-template mode. The cleared selection
                // only disables the Delete Template button.
                templateComboBox.SelectedIndex = -1;
            }
            // Tool number changes are forwarded to StrategyPropertyChanged subscribers, but only
            // when there are any, and the grid is refreshed. Every change then gets a final
            // refresh as well.
            if (e != null && e.PropertyName == ToolParameter.ToolNumber.Name && StrategyPropertyChanged != null)
            {
                StrategyPropertyChanged(sender, e);
                OnStrategyPropertyChanged(null, null);
            }
            OnStrategyPropertyChanged(null, null);
        }

        /// <summary>
        /// In edit-template mode with OK, the current strategy is stored under the combo's text.
        /// The combo is a drop-down list, so that text is the selected item or empty.
        /// </summary>
        private void DynTemplateForm2_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Edit template before saving template
            if (EditTemplate && _ok)
            {
                if (templateComboBox.Text.Length > 0)
                {
                    if (templateComboBox.Text != _initialTemplate)
                        _initialTemplate = templateComboBox.Text;
                }
                else
                {
                    _initialTemplate = null;
                }
                // Only an existing key is replaced, so an empty or unknown name adds nothing to
                // the map.
                if (_initialTemplate != null && StrategyMap.Templates.ContainsKey(_initialTemplate))
                    StrategyMap.Templates[_initialTemplate] = new ToolpathingStrategy(StrategyMap.CurrentStrategy);
            }
            if (StrategyMap.CurrentStrategy != null)
            {
                UnbindActiveEvents();
            }
            // Cancel keeps the window size and the template store unchanged here. New-template
            // mode has already saved in templateButton_Click.
            if (_ok)
            {
                Properties.Settings.Default.SizeSetting = this.Size;
                Properties.Settings.Default.Save();
                SaveTemplates();
            }
        }

        /// <summary>
        /// After closing with drill placement still active, the display keeps a cross cursor and
        /// its view is updated.
        /// </summary>
        private void DynTemplateForm2_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (DrillToolPathing && DrillPoints)
            {
                _artDisplay.Art3D.Cursor = Cursors.Cross;
                _artDisplay.Art3D.m_CurrentView.Update();
            }
        }

        /// <summary>
        /// Load order matters. The tool map comes first, because tool assignment draws from it. The
        /// templates come next, then tools, then events, then the combo, then the flags, the grid,
        /// the buttons and the title and category.
        /// </summary>
        private void DynTemplateForm2_Load(object sender, EventArgs e)
        {
            GetToolChangerMap();
            // With no usable tools the dialog warns and closes. The return stops the steps below,
            // which need at least one map entry.
            if (_changeMap.Count == 0)
            {
                ArtMessageBox.MessageBoxEx.Show("There are no usable tools that meet the criteria for this toolpathing strategy",
                                  "Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
                return;
            }
            // OpenTemplates replaces StrategyMap but keeps a strategy that was assigned before the
            // form loaded.
            OpenTemplates();
            if (StrategyMap.CurrentStrategy == null || StrategyMap.CurrentStrategy.MainTool == null)
            {
                AssignFirstTool();
            }
            if (StrategyMap.CurrentStrategy.HasPrePiercing && StrategyMap.CurrentStrategy.PrepiercingTool == null)
            {
                AssignFirstPrePiercingTool();
            }
            if (NewTemplate && DrillToolPathing && StrategyMap.CurrentStrategy != null)
            {
                // Reflection checks whether the main tool's runtime type has an IsDrillingTool
                // property. If it does not, the strategy is rebuilt from the first entry whose
                // defaults list that parameter. If there is no such entry, the strategy is left
                // unchanged.
                if (StrategyMap.CurrentStrategy.MainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) == null)
                {
                    foreach (ToolChangerType t in _changeMap.Values)
                    {
                        if (t.ToolDefaults.Parameters.Contains(ToolParameter.IsDrillingTool))
                        {
                            StrategyMap.CurrentStrategy = new ToolpathingStrategy(t.ToolDefaults);
                            break;
                        }
                    }
                }
            }
            // Binding happens after every replacement above, so the handlers sit on the strategy
            // that stays.
            BindActiveEvents();
            // The combo is sorted, so the order here does not decide the display order.
            if (StrategyMap.Templates != null && StrategyMap.Templates.Count > 0)
            {
                foreach (string key in StrategyMap.Templates.Keys)
                {
                    templateComboBox.Items.Add(key);
                }
            }
            // In edit modes the saved template is re-selected when it is present, which loads a
            // copy of it. The flags then follow the strategy, matching the rule in the
            // CurrentStrategy setter.
            if (EditToolPath || EditTemplate)
            {
                if (EditTemplate && templateComboBox.Items.Contains(_initialTemplate))
                    templateComboBox.SelectedItem = _initialTemplate;
                TextToolPathing = StrategyMap.CurrentStrategy.TextToolPathing;
                DrillToolPathing = StrategyMap.CurrentStrategy.DrillPointToolPathing;
                CentrelineEngraving = StrategyMap.CurrentStrategy.CentreLineEngraving;
            }
            else
            {
                StrategyMap.CurrentStrategy.TextToolPathing = TextToolPathing;
                StrategyMap.CurrentStrategy.DrillPointToolPathing = DrillToolPathing;
                StrategyMap.CurrentStrategy.CentreLineEngraving = CentrelineEngraving;
            }
            OnStrategyPropertyChanged(null, null);
            // Place Drills shows only in drill mode outside template modes. The button labelled OK
            // (cancelNameInputButton) is hidden in template modes, which leaves Cancel as the only
            // way out.
            adjustArrowButton.Visible = DrillToolPathing && !NewTemplate && !EditTemplate;
            cancelNameInputButton.Visible = !(NewTemplate || EditTemplate);
            if (EditToolPath || EditTemplate || NewTemplate)
            {
                // The else further down pairs with if (!NewTemplate), because the inner
                // Drill/Centreline/Text chain ends in its own else. So edit modes get "Edit"
                // titles and new-template mode gets "Create" titles.
                if (!NewTemplate)
                    if (DrillToolPathing)
                    {
                        if (EditTemplate)
                            Text = "Edit Drill Point Template";
                        else
                            Text = "Edit Drill Point ToolPath";
                        _category = SettingsData.TemplateCategory.DrillPointTemplate;
                    }
                    else if (CentrelineEngraving)
                    {
                        if (EditTemplate)
                            Text = "Edit Centreline Template";
                        else
                            Text = "Edit Centreline ToolPath";
                        _category = SettingsData.TemplateCategory.CentreLineEngravingTemplate;
                    }
                    else if (TextToolPathing)
                    {
                        if (EditTemplate)
                            Text = "Edit Text Template";
                        else
                            Text = "Edit Text ToolPath";
                        _category = SettingsData.TemplateCategory.TextTemplate;
                    }
                    else
                    {
                        if (EditTemplate)
                            Text = "Edit Template";
                        else
                            Text = "Edit ToolPath";
                        _category = SettingsData.TemplateCategory.ToolPathTemplate;
                    }
                else
                {
                    if (DrillToolPathing)
                    {
                        Text = "Create Drill Point Template";
                        _category = SettingsData.TemplateCategory.DrillPointTemplate;
                    }
                    else if (CentrelineEngraving)
                    {
                        Text = "Create Centreline Template";
                        _category = SettingsData.TemplateCategory.CentreLineEngravingTemplate;
                    }
                    else
                        if (TextToolPathing)
                    {
                        Text = "Create Text Template";
                        _category = SettingsData.TemplateCategory.TextTemplate;
                    }
                    else
                    {
                        Text = "Create Template";
                        _category = SettingsData.TemplateCategory.ToolPathTemplate;
                    }
                }
            }
            else
            {
                if (DrillToolPathing)
                {
                    Text = "Create Drill Point ToolPath...";
                    // DrillPoints already true means placement was started before this Load. The
                    // title changes and Place Drills is hidden, because placement is running.
                    if (DrillPoints)
                    {
                        Text = "Create Drill Points...";
                        adjustArrowButton.Visible = false;
                    }
                    _category = SettingsData.TemplateCategory.DrillPointTemplate;
                }
                else if (CentrelineEngraving)
                {
                    Text = "Create Centreline Engraving ToolPath...";
                    _category = SettingsData.TemplateCategory.CentreLineEngravingTemplate;
                }
                else if (TextToolPathing)
                {
                    Text = "Create Text ToolPath...";
                    _category = SettingsData.TemplateCategory.TextTemplate;
                }
                else
                {
                    Text = "Create ToolPath...";
                    _category = SettingsData.TemplateCategory.ToolPathTemplate;
                }
            }
            // The first grid item is selected and every category expanded, so all the strategy's
            // properties are visible at once.
            propertyGrid2.SelectFirstGridItem();
            propertyGrid2.ExpandAllGridItems();
        }
              
        /// <summary>
        /// Writes the whole map to the store for the active mode. The branch order matches
        /// OpenTemplates, so templates go back to the store they were loaded from.
        /// </summary>
        private void SaveTemplates()
        {
            if (TextToolPathing)
            {
                ToolpathingStrategyMap.SaveTextTemplates(StrategyMap);
            }
            else if (DrillToolPathing)
            {
                ToolpathingStrategyMap.SaveDrillPointTemplates(StrategyMap);
            }
            else if (CentrelineEngraving)
            {
                ToolpathingStrategyMap.SaveCentrelineTemplates(StrategyMap);
            }
            else
            {
                ToolpathingStrategyMap.SaveTemplates(StrategyMap);
            }
        }

        /// <summary>
        /// Loads the templates for the current toolpathing mode, keeping the current strategy.
        /// </summary>
        private void OpenTemplates()
        {
            // Keeps the caller's current strategy, because each Load* call returns a new map.
            ToolpathingStrategy oldStrategy = null;
            if (StrategyMap != null)
            {
                if (StrategyMap.CurrentStrategy != null)
                {
                    oldStrategy = StrategyMap.CurrentStrategy;
                }
            }
            if (TextToolPathing)
            {
                StrategyMap = ToolpathingStrategyMap.LoadTextTemplates();
            }
            else if (DrillToolPathing)
            {
                StrategyMap = ToolpathingStrategyMap.LoadDrillPointTemplates();
            }
            else if (CentrelineEngraving)
            {
                StrategyMap = ToolpathingStrategyMap.LoadCentrelineTemplates();
            }
            else
            {
                StrategyMap = ToolpathingStrategyMap.LoadTemplates();
            }
            if (oldStrategy != null)
            {
                StrategyMap.CurrentStrategy = oldStrategy;
            }
        }

        /// <summary>
        /// Tests whether the strategy has a main tool and, when pre-piercing is on, a pre-piercing tool.
        /// </summary>
        /// <param name="strategy">The selected Strategy</param>
        /// <returns></returns>
        private bool HasValidPrepiercingTool(ToolpathingStrategy strategy)
        {
            // A strategy without pre-piercing is valid once it has a main tool. With pre-piercing
            // it also needs PrepiercingTool. A null strategy is never valid.
            if (strategy == null)
                return false;
            if (strategy.MainTool == null)
                return false;
            if (!strategy.HasPrePiercing)
                return true;
            if (strategy.PrepiercingTool == null)
                return false;
            return true;
        }

        /// <summary>
        /// Subscribes this form to the current strategy's events. Tool number changes rebuild
        /// tools, and most other changes refresh the grid. Callers pair it with UnbindActiveEvents
        /// around each replacement of the strategy, because each call adds one more subscription
        /// per event.
        /// </summary>
        private void BindActiveEvents()
        {
            StrategyMap.CurrentStrategy.ToolChangerNumberChanging += MainToolNumber_ToolChangerNumberChanging;
            StrategyMap.CurrentStrategy.ToolChangerNumberChanged += MainToolNumber_ToolChangerNumberChanged;
            StrategyMap.CurrentStrategy.PrePiercingToolChangerNumberChanging += PrePiercingNumber_ToolChangerNumberChanging;
            StrategyMap.CurrentStrategy.PrePiercingToolChangerNumberChanged += (sender, e) =>
                {
                    OnStrategyPropertyChanged(null, null);
                    propertyGrid2.ExpandAllGridItems();
                };
            StrategyMap.CurrentStrategy.ToolChangerNumberChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.ToolpathOpenContoursChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.HasPrePiercingChanged += TPS_HasPrePiercingChanged;
            StrategyMap.CurrentStrategy.PrePiercingToolChangerNumberChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.LeadinTypeChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.LeadoutTypeChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.PropertyChanged += TPS_PropertyChanged;
            StrategyMap.CurrentStrategy.HasCleanupChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.HasInlayChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.HasAutoBridgesChanged += OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.BridgeTypeChanged += OnStrategyPropertyChanged;
        }

        /// <summary>
        /// Removes the form's handlers from the current strategy. It must run before
        /// CurrentStrategy is replaced, while the old object is still the current one.
        /// </summary>
        private void UnbindActiveEvents()
        {
            StrategyMap.CurrentStrategy.ToolChangerNumberChanging -= MainToolNumber_ToolChangerNumberChanging;
            StrategyMap.CurrentStrategy.PrePiercingToolChangerNumberChanging -= PrePiercingNumber_ToolChangerNumberChanging;
            StrategyMap.CurrentStrategy.ToolChangerNumberChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.ToolpathOpenContoursChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.HasPrePiercingChanged -= TPS_HasPrePiercingChanged;
            StrategyMap.CurrentStrategy.PrePiercingToolChangerNumberChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.LeadinTypeChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.LeadoutTypeChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.PropertyChanged -= TPS_PropertyChanged;
            StrategyMap.CurrentStrategy.HasCleanupChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.HasInlayChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.HasAutoBridgesChanged -= OnStrategyPropertyChanged;
            StrategyMap.CurrentStrategy.BridgeTypeChanged -= OnStrategyPropertyChanged;
        }

        /// <summary>
        /// Turning pre-piercing on without a tool assigns the first tool map entry. Handlers are
        /// unbound around the assignment so its events do not reach this form mid-change, and the
        /// grid is refreshed in every case.
        /// </summary>
        private void TPS_HasPrePiercingChanged(object sender, EventArgs e)
        {
            if (StrategyMap.CurrentStrategy.HasPrePiercing)
            {
                if (StrategyMap.CurrentStrategy.PrepiercingTool == null)
                {
                    UnbindActiveEvents();
                    AssignFirstPrePiercingTool();
                    BindActiveEvents();
                }
            }
            OnStrategyPropertyChanged(sender, e);
        }

        /// <summary>
        /// Replaces the whole strategy with one built from the first map entry's defaults, not just
        /// its main tool. Both callers run it while no handlers are bound and bind afterwards.
        /// </summary>
        private void AssignFirstTool()
        {
            IEnumerator<ToolChangerType> iter = _changeMap.Values.GetEnumerator();
            // The result of MoveNext is not checked, so this relies on the map holding an entry.
            // Load closes the dialog before this point when the map is empty.
            iter.MoveNext();
            StrategyMap.CurrentStrategy = new ToolpathingStrategy((iter.Current.ToolDefaults));
        }

        private void AssignFirstPrePiercingTool()
        {
            IEnumerator<ToolChangerType> iter = _changeMap.Values.GetEnumerator();
            iter.MoveNext();
            StrategyMap.CurrentStrategy.PrepiercingTool = ToolTypeBuilder.GenerateTool(iter.Current.ToolDefaults, true);
        }

        /// <summary>
        /// Text mode keeps only tools whose defaults include the PrinterText parameter. Every other
        /// mode uses GetMachiningToolChanger, which keeps the opposite set.
        /// </summary>
        private void GetToolChangerMap()
        {
            if (TextToolPathing)
            {
                IDictionary<int, ToolChangerType> fullMap = ToolChangerType.GetToolChanger();
                _changeMap = new LinkedListDictionary<int, ToolChangerType>();

                bool containsPrinterText;
                foreach (var group in fullMap)
                {
                    containsPrinterText = false;
                    foreach (ToolParameter param in group.Value.ToolDefaults.Parameters)
                    {
                        if (param.Name == ToolParameter.PrinterText.Name)
                        {
                            containsPrinterText = true;
                            break;
                        }
                    }
                    if (containsPrinterText)
                    {
                        _changeMap.Add(group);
                    }
                }
            }
            else
            {
                _changeMap = GetMachiningToolChanger();
            }
        }

        /// <summary>
        /// ProcessCommand splits the string into a command path, a command and parameters. The full
        /// original string goes to Globals.Execute, invoked on the parent's MDI parent, only when
        /// that path is non-empty and not COMMAND.
        /// </summary>
        private void OpenToolControls(string path)
        {
            string commandPath;
            string command;
            string[] parameters;
            DataTools.Methods.ProcessCommand(path, out commandPath, out command, out parameters);
            // ToUpper makes the COMMAND comparison case-insensitive, so "command" is skipped too.
            if (!string.IsNullOrEmpty(commandPath) && commandPath.ToUpper() != "COMMAND")
            {
                var execMethod = Globals.Execute;
                execMethod.Invoke(_parentForm.MdiParent, new object[] {path});
            }
        }

        /// <summary>
        /// Sends the refresh command through the same filter in OpenToolControls.
        /// </summary>
        private void RefreshDrillPoints()
        {
            OpenToolControls("REFRESH_COMMAND");
        }

        /// <summary>
        /// Walks the full tool changer. Entries with null defaults are skipped through HasStrategy,
        /// and so are entries whose parameters include PrinterText. Key and value are kept
        /// unchanged.
        /// </summary>
        public static IDictionary<int, ToolChangerType> GetMachiningToolChanger()
        {
            KeyValuePair<int, ToolChangerType> pair;
            Dictionary<int, ToolChangerType> map = new Dictionary<int, ToolChangerType>();
            bool containsPrinterText;
            foreach (KeyValuePair<int, ToolChangerType> group in ToolChangerType.GetToolChanger())
            {
                pair = group;
                if (!HasStrategy(pair.Value.ToolDefaults))
                    continue;
                containsPrinterText = false;
                foreach (ToolParameter param in pair.Value.ToolDefaults.Parameters)
                {
                    if (param.Name == ToolParameter.PrinterText.Name)
                    {
                        containsPrinterText = true;
                        break;
                    }
                }
                if (!containsPrinterText)
                    map.Add(pair.Key, pair.Value);
            }
            return map;
        }

        /// <summary>
        /// The only test is that defaults are present.
        /// </summary>
        private static bool HasStrategy(ToolDefaults target)
        {
            if (target == null)
                return false;
            
            return true;
        }

        /// <summary>
        /// While placement handlers are bound, Delete removes the current data set selection,
        /// bracketed by the EnableMutipleUndo and DisableMutipleUndo calls.
        /// </summary>
        public void Art3D_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                _dataSet.EnableMutipleUndo();
                _dataSet.DeleteSelection();
                _dataSet.DisableMutipleUndo();
            }
        }

        public void Art3D_MouseDown(object sender, MouseEventArgs e)
        {
            Vector3 workplaneAbs = _artDisplay.Art3D.UnProjectWorkPlane(e.Location);
            // The camera is frozen while the click is handled and released at the end, on every
            // path.
            _artDisplay.Art3D.m_CurrentView.FreezeCamera = true;
            if (e.Button == MouseButtons.Left)
            {
                // A left click on the rotate handle of an existing drill circle starts a move and
                // sends the click's screen coordinates as a command.
                if (_drillSelection != null &&
                    _artDisplay.Art3D.IntersectsSelectionNode(ArtControlLibrary.DisplayComponent.DXDisplay.Art3DControl.SELECTION_NODE.AUTO_ROTATE,
                                                               e.Location))
                {
                    // Adjust the position/orientation of the drill cut path
                    SetMovingArrow(true);
                    OpenToolControls(string.Format("/DS,MP,{0},{1},MV", e.X, e.Y));
                }
                else
                {
                    Vector3 p2 = _artDisplay.Art3D.UnProjectWorkPlane(new Point(
                                                                          e.X + 10, e.Y));
                    // The tolerance is the world distance covered by 10 pixels at the current
                    // zoom. If the point 10 pixels to the right lies 0.5 units away, any entity
                    // within 0.5 counts as hit.
                    double hitTolerance = (workplaneAbs - p2).Length();
                    Entity target;
                    target = _dataSet.SelectNearestTo(workplaneAbs.X, workplaneAbs.Y, false,
                                                      hitTolerance, Globals.WorkSheet);
                    if (target != null && IsValidTarget(target) != null)
                    {
                        float x = 0;
                        float y = 0;
                        float z = 0;
                        // The centre of the bounds on each axis: for XMin 2 and XMax 6, x = 2 + (6
                        // - 2) / 2 = 4.
                        x = (float)(target.Bounds.XMin + ((target.Bounds.XMax - target.Bounds.XMin) / 2));
                        y = (float)(target.Bounds.YMin + ((target.Bounds.YMax - target.Bounds.YMin) / 2));
                        z = (float)(target.Bounds.ZMin + ((target.Bounds.ZMax - target.Bounds.ZMin) / 2));
                        var position = _artDisplay.Art3D.Project(new Vector3(x, y, z));
                        int px = Convert.ToInt32(position.X);
                        int py = Convert.ToInt32(position.Y);
                        var mousetarget = _artDisplay.Art3D.PointToScreen(new Point(px, py));
                        // Clicking an already drill-toolpathed shape moves the pointer to its
                        // projected centre. A move then starts, and those centre coordinates are
                        // sent as the command.
                        MouseSimulator.SetCursorPosition(mousetarget);
                        SetMovingArrow(true);
                        OpenToolControls(string.Format("/DS,MP,{0},{1},MV", px, py));
                    }
                    else
                    {
                        _dataSet.UnSelectAll();
                        _drillSelection = null;
                        SetMovingSelection(true);
                        // Anything else starts a new placement. The selection and _drillSelection
                        // are cleared, and the radius is read from the main tool's CutWidth by
                        // reflection: a CutWidth of 6 gives a radius of 3.
                        _radius = ((double)CurrentStrategy.MainTool.GetType().GetProperty(ToolParameter.CutWidth.Name).GetValue(CurrentStrategy.MainTool, null)) / 2;
                        CreateDrillPoint(e.X, e.Y);
                    }
                }
            }
            else
            {
                // Any other button cancels placement and every drag state and clears the
                // selection.
                _dataSet.UnSelectAll();
                _drillSelection = null;
                SetMovingArrow(false);
                SetMovingSelection(false);
                SetFullScale(false);
            }
            _artDisplay.Art3D.m_CurrentView.FreezeCamera = false;
            // Drill points are refreshed after every click while the data set holds items.
            if (_dataSet.Count > 0)
            {
                RefreshDrillPoints();
            }
        }

        /// <summary>
        /// Shows a preview outline of the drill circle around the given screen position.
        /// </summary>
        /// <param name="x">The center x coordinate</param>
        /// <param name="y">The center y coordinate</param>
        private void CreateDrillPoint(int x, int y)
        {
            MousePoint mp;
            mp.screenX = x;
            mp.screenY = y;
            // The screen click is converted to world coordinates, which become the centre stored
            // for mouse-up.
            VectorPair items = _artDisplay.Art3D.ConvertMouseCoordinates(mp);
            _xpos = items.xreal;
            _ypos = items.yreal;
            // sqrt(0.5) is cos 45 degrees, so the points sit at 45-degree steps on the circle. For
            // centre (10, 5) and radius 2 the first three are (12, 5), (11.414, 6.414) and (10,
            // 7). The list ends with the first point again.
            double l = Math.Sqrt(0.5);
            var points = new List<double[]>();
            points.Add(new[] { _xpos + _radius, _ypos, 0.0 });
            points.Add(new[] { _xpos + _radius * l, _ypos + _radius * l, 0.0 });
            points.Add(new[] { _xpos + _radius * l, _ypos + _radius * l, 0.0 });
            points.Add(new[] { _xpos, _ypos + _radius, 0.0 });
            points.Add(new[] { _xpos, _ypos + _radius, 0.0 });
            points.Add(new[] { _xpos - _radius * l, _ypos + _radius * l, 0.0 });
            points.Add(new[] { _xpos - _radius * l, _ypos + _radius * l, 0.0 });
            points.Add(new[] { _xpos - _radius, _ypos, 0.0 });
            points.Add(new[] { _xpos - _radius * l, _ypos - _radius * l, 0.0 });
            points.Add(new[] { _xpos - _radius * l, _ypos - _radius * l, 0.0 });
            points.Add(new[] { _xpos, _ypos - _radius, 0.0 });
            points.Add(new[] { _xpos, _ypos - _radius, 0.0 });
            points.Add(new[] { _xpos + _radius * l, _ypos - _radius * l, 0.0 });
            points.Add(new[] { _xpos + _radius * l, _ypos - _radius * l, 0.0 });
            points.Add(points[0]);
            _artDisplay.Art3D.ScreenPolyLineSegments = points;
            _artDisplay.Art3D.ShowCutOrderPath = true;
            _artDisplay.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// While a move is running, pointer positions are forwarded as commands. Otherwise only the
        /// cursor changes: SizeAll over the rotate handle, Default over an entity within the
        /// 10-pixel tolerance, Cross elsewhere.
        /// </summary>
        public void Art3D_MouseMove(object sender, MouseEventArgs e)
        {
            if (_movingArrow || _movingFullScale)
            {
                OpenToolControls(string.Format("/DS,MP,{0},{1}", e.X, e.Y));
            }
            else if (_artDisplay.Art3D.IntersectsSelectionNode(ArtControlLibrary.DisplayComponent.DXDisplay.Art3DControl.SELECTION_NODE.AUTO_ROTATE,
                                                               e.Location))
            {
                _artDisplay.Art3D.Cursor = Cursors.SizeAll;
            }
            else
            {
                _artDisplay.Art3D.Cursor = Cursors.Cross;
                Vector3 workplanePos = _artDisplay.Art3D.UnProjectWorkPlane(e.Location);
                Vector3 workplaneAbs = _artDisplay.Art3D.UnProjectWorkPlane(new Point(
                                                                                e.X + 10,
                                                                                e.Y));
                double hitTolerance = (workplanePos - workplaneAbs).Length();
                Entity target = _dataSet.FindNearestTo(workplanePos.X, workplanePos.Y, hitTolerance, Globals.WorkSheet);
                if (target != null)
                {
                    _artDisplay.Art3D.Cursor = Cursors.Default; 
                }
                else
                {
                    _artDisplay.Art3D.Cursor = Cursors.Cross;
                }
            }
        }

        /// <summary>
        /// Releasing after a placement click creates the circle, hides the preview and refreshes.
        /// Releasing after a move sends the keyboard-entry command, but only while a drill circle
        /// exists.
        /// </summary>
        public void Art3D_MouseUp(object sender, MouseEventArgs e)
        {
            if (_movingSelection)
            {
                _dataSet.EnableMutipleUndo();
                // The diameter is 2 × _radius, so the circle matches the preview. Its centre is
                // the mouse-down point, because MouseMove does not update _xpos and _ypos while
                // placing.
                _drillSelection = AddCircle(_xpos, _ypos, 2 * _radius, _dataSet, StrategyMap.CurrentStrategy);
                _dataSet.DisableMutipleUndo();
                _artDisplay.Art3D.ShowCutOrderPath = false;
                _artDisplay.Art3D.UpdateDisplay = true;
                RefreshDrillPoints();
            }
            else if (_drillSelection != null && (_movingArrow || _movingFullScale))
            {
                OpenToolControls(@"/DS,MI,KB");
            }
            // Every release ends all three drag states and restores the cross cursor.
            SetMovingArrow(false);
            SetMovingSelection(false);
            SetFullScale(false);
        }

        /// <summary>
        /// Returns non-null only for a closed shape with no holes and no open contours that has a
        /// toolpath whose main tool type has an IsDrillingTool property. The returned point is that
        /// toolpath's first segment start. Callers use only the null test.
        /// </summary>
        private static ArtGeometry.DPoint2D IsValidTarget(Entity target)
        {
            ClosedShape shape = target as ClosedShape;
            ArtGeometry.DPoint2D p = null;
            // A fresh enumerator's MoveNext returns false on an empty collection, so these two
            // tests mean "no holes" and "no open contours".
            if (shape != null
                && !shape.Holes.GetEnumerator().MoveNext()
                && !shape.OpenContours.GetEnumerator().MoveNext()
                && shape.ToolPaths.Count > 0)
            {
                foreach (ClosedToolPath toolpath in shape.ToolPaths)
                {
                    if (toolpath.Strategy.MainTool.GetType().GetProperty(ToolParameter.IsDrillingTool.Name) != null)
                    {
                        p = toolpath[0].P1;
                        break;
                    }
                }
            }
            return p;
        }

        /// <summary>
        /// Adds a circle onto the display that will be drill pathed.
        /// </summary>
        /// <param name="x">The center x coordinate</param>
        /// <param name="y">The center y coordinate</param>
        /// <param name="diameter">The diameter of the circle</param>
        /// <param name="dataSet">The ArtTSDataBase that the circle exists in</param>
        /// <param name="strategy">The information for drill pathing the circle</param>
        /// <returns>The circle created.</returns>
        private static ClosedShape AddCircle(double x, double y, double diameter, ArtTSDataBase dataSet, ToolpathingStrategy strategy)
        {
            var center = new DPoint2D(x, y);
            var segments = new List<DSegment2D>();
            // Three arcs of radius diameter/2, each given 2π/3 (120 degrees), starting at 0, 120
            // and −120 degrees, so together they span the full turn.
            segments.Add(new DArc2D(center, diameter / 2, 0, 2 * Math.PI / 3));
            segments.Add(new DArc2D(center, diameter / 2, 2 * Math.PI / 3, 2 * Math.PI / 3));
            segments.Add(new DArc2D(center, diameter / 2, -2 * Math.PI / 3, 2 * Math.PI / 3));
            var circle = new ClosedShape(segments);
            circle.Layer = Globals.DefaultLayer;
            dataSet.Add(circle);
            // The circle goes on the current worksheet. The selection is then set to this circle
            // alone right before DrillToolPathSelection is called on the same data set.
            dataSet.SetSheetNumber(circle, Globals.WorkSheet);
            dataSet.UnSelectAll();
            dataSet.SelectItem(circle);
            // Generate toolpath automatically
            var tpt = new ToolPathingTool(dataSet);
            tpt.DrillToolPathSelection(strategy);
            return circle;
        }

        /// <summary>
        /// Starts drill point placement and closes the dialog.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void growDrillCirclesButton_Click(object sender, System.EventArgs e)
        {
            // Closing with placement active leaves the display handlers bound, so this instance
            // keeps handling clicks. FormClosed sees DrillToolPathing and DrillPoints and sets the
            // cross cursor.
            StartDrillPointPlacement();
            Close();
        }

        /// <summary>
        /// Starts the drill point placement. Event subscription, overriding context menu actions and showing the new context menu.
        /// </summary>
        public void StartDrillPointPlacement()
        {
            // Each call adds one subscription per display event, so calls must alternate with
            // FinishDrillPointPlacement. The context menu gains the separator and Keyboard Entry
            // items, and its finish and cancel commands are set.
            _artDisplay.Art3D.MouseDown += Art3D_MouseDown;
            _artDisplay.Art3D.MouseMove += Art3D_MouseMove;
            _artDisplay.Art3D.MouseUp += Art3D_MouseUp;
            _artDisplay.Art3D.KeyDown += Art3D_KeyDown;
            Globals.ContextMenuFinishText = "Done laying out drill points...";
            Globals.ContextMenuFinishCommand = "/FY";
            Globals.ContextMenuCancelCommand = "/GF";
            Globals.AddContextMenuItems(contextMenuSeparator, contextMenuKeyboardEntry);
            SetDrillPoints(true);
        }

        /// <summary>
        /// Finishes the drill point placement. Unsubscribe, removes context menu overriding and turns off the toolstrip button.
        /// </summary>
        public void FinishDrillPointPlacement()
        {
            // Reverses StartDrillPointPlacement. The menu text and finish command are reset, the
            // added items are removed, the display handlers are unsubscribed, the cursor returns
            // to Default, and the parent's drills button and menu item are unchecked.
            Globals.ContextMenuFinishText = "Leave Drilling Mode";
            Globals.ContextMenuFinishCommand = null;
            Globals.RemoveContextMenuItems(contextMenuSeparator, contextMenuKeyboardEntry);
            SetDrillPoints(false);
            _artDisplay.Art3D.MouseDown -= Art3D_MouseDown;
            _artDisplay.Art3D.MouseMove -= Art3D_MouseMove;
            _artDisplay.Art3D.MouseUp -= Art3D_MouseUp;
            _artDisplay.Art3D.KeyDown -= Art3D_KeyDown;
            _artDisplay.Art3D.Cursor = Cursors.Default;
            _parentForm.drillsToolStripButton.Checked = false;
            _parentForm.drillsToolStripMenuItem.Checked = false;
        }
        #endregion
    }
}
