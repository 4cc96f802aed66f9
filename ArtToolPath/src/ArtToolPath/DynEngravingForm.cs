using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

using SettingsData;
using SettingsData.Engraving;
using SettingsData.Toolpathing;

using ArtControlLibrary;
using ArtMessageBox;

namespace ArtToolPath
{
    /// <summary>
    /// Lets the user pick, edit, save and delete engraving strategy templates. Templates added or
    /// deleted here stay in memory and are written out only when the dialog closes with OK, or,
    /// in new-template mode (no OK), when Save As saves one.
    /// </summary>
    public class DynEngravingForm : Form
    {
        private FormToolPath parentForm;

        private IDictionary<int, ToolChangerType> toolChangers;

        private SettingsData.Engraving.EngravingStrategyMap strategyMap = new SettingsData.Engraving.EngravingStrategyMap();

        private SettingsData.Engraving.EngravingType engravingType;

        private bool editTemplate;

        private bool editToolPath;

        private bool newTemplate;

        private string editedTemplate;

        private List<string> editedLayers;

        private string editedMaterial;

        private double? editedThickness = null;

        private bool accepted;

        private TemplateCategory templateCategory = TemplateCategory.Fills;

        private bool updating;

        private IContainer components;

        private System.Windows.Forms.Button deleteTemplateButton;

        private System.Windows.Forms.ComboBox templateComboBox;

        private System.Windows.Forms.Button saveAsButton;

        private ArtControlLibrary.TabbedPropertyGrid propertyGrid;

        private System.Windows.Forms.Button cancelButton;

        private System.Windows.Forms.Button okButton;

        public SettingsData.Engraving.EngravingType EngravingType
        {
            [DebuggerStepThrough]
            get
            {
                return this.engravingType;
            }
        }

        public bool EditToolPath => this.editToolPath;

        public bool EditTemplate => this.editTemplate;

        public bool NewTemplate => this.newTemplate;

        public SettingsData.Engraving.EngravingStrategy CurrentStrategy
        {
            get
            {
                return this.strategyMap.CurrentStrategy;
            }
            set
            {
                this.strategyMap.CurrentStrategy = value;

                this.propertyGrid.SelectedObject = this.strategyMap.CurrentStrategy;
            }
        }

        /// <summary>
        /// When the type is EditTemplate, a non-empty template name is required and anything else
        /// throws ArgumentException. The layer, material and thickness arguments only seed the Save
        /// As dialog.
        /// </summary>
        public DynEngravingForm(FormToolPath parent, SettingsData.Engraving.EngravingType engravingType, ToolpathDialogType tpDlgType, string editedTemplate, List<string> editedLayers, string editedMaterial, double? editedThickness)

        {

            this.InitializeComponent();

            this.parentForm = parent;

            this.engravingType = engravingType;

            this.editToolPath = (tpDlgType == ToolpathDialogType.EditToolpath);

            this.newTemplate = (tpDlgType == ToolpathDialogType.NewTemplate);

            this.editTemplate = (tpDlgType == ToolpathDialogType.EditTemplate);

            if (this.editTemplate) {

                if (editedTemplate == null || (editedTemplate != null && editedTemplate.Length < 1))

                    throw new ArgumentException("编辑对话框要求有一个字符串，该字符串包含要打开的模板的名称。", "editTemplate");

            }

            this.editedTemplate = editedTemplate;

            this.editedLayers = editedLayers;

            this.editedMaterial = editedMaterial;

            this.editedThickness = editedThickness;

            // The size is restored from user settings here and saved back only when the dialog
            // closes accepted.
            this.Size = Properties.Settings.Default.EngravingFormSizeSetting;

        }

        private void saveAsButton_Click(object sender, EventArgs e)

        {

            // When ATP is loaded and a template or toolpath is being edited, the Save As dialog is
            // seeded with the current strategy's layer, material and thickness. Only non-null
            // values replace the ones passed to the constructor.
            string[] layerNames = null;
            if (global::SettingsData.Globals.IsATPLoaded)

            {

                if (this.EditTemplate || this.EditToolPath)

                {

                    if (this.strategyMap.CurrentStrategy != null)

                    {

                        if (this.strategyMap.CurrentStrategy.LayerName != null)

                        {

                            layerNames = new string[] { this.strategyMap.CurrentStrategy.LayerName };

                            this.editedLayers = new List<string>(layerNames);

                        }

                        if (this.strategyMap.CurrentStrategy.MaterialName != null)

                        {

                            this.editedMaterial = this.strategyMap.CurrentStrategy.MaterialName;

                        }

                        if (this.strategyMap.CurrentStrategy.MaterialThickness.HasValue)
                        {
                            this.editedThickness = this.strategyMap.CurrentStrategy.MaterialThickness;

                        }

                    }

                }

            }

            // The existing template names are passed so the name dialog can offer to overwrite one
            // of them.
            using (DynTemplateNameInput dynTemplateNameInput = new DynTemplateNameInput(this.parentForm.m_pdataSet, this.templateCategory, this.EditTemplate ? this.editedTemplate : null, from string item in this.templateComboBox.Items

                                                                                                                                                                     select item, this.editedLayers, this.editedMaterial, this.editedThickness))

            {

                if (dynTemplateNameInput.ShowDialog(Form.ActiveForm) == DialogResult.OK)

                {

                    if (global::SettingsData.Globals.IsATPLoaded)

                    {

                        this.strategyMap.CurrentStrategy.LayerName = dynTemplateNameInput.layerComboBox.SelectedItem.ToString();

                        this.strategyMap.CurrentStrategy.MaterialName = dynTemplateNameInput.materialComboBox.SelectedItem.ToString();

                        this.strategyMap.CurrentStrategy.MaterialThickness = new double?((double)dynTemplateNameInput.thicknessComboBox.SelectedValue);

                    }

                    if (dynTemplateNameInput.IsOverWrite())

                    {

                        // An overwrite stores a copy, so later edits to the current strategy do
                        // not change the saved template.
                        this.strategyMap.Templates[dynTemplateNameInput.TemplateName] = new SettingsData.Engraving.EngravingStrategy(this.strategyMap.CurrentStrategy);

                        this.templateComboBox.SelectedIndex = dynTemplateNameInput.OverWriteIndex();

                    }

                    else

                    {

                        if (dynTemplateNameInput.OperationAccepted)

                        {
                            string templateName = dynTemplateNameInput.TemplateName;

                            this.strategyMap.AddTemplate(templateName, this.strategyMap.CurrentStrategy);

                            // The combo box is sorted, so the new name's position is looked up
                            // again after adding it. Selecting it raises SelectedIndexChanged,
                            // which reloads the current strategy from the stored template.
                            this.templateComboBox.Items.Add(templateName);

                            int templateIndex = this.templateComboBox.Items.IndexOf(templateName);

                            if (templateIndex >= 0)

                            {

                                this.templateComboBox.SelectedIndex = templateIndex;

                            }

                        }

                    }

                    // In new-template mode OK is hidden and Cancel is the only way out, so the
                    // templates are written here, with the one just saved.
                    if (this.NewTemplate)
                    {
                        this.SaveTemplates();
                    }

                }

            }

        }

        private void DeleteTemplate()

        {

            using (DynDeleteTemplateConfirm dynDeleteTemplateConfirm = new DynDeleteTemplateConfirm(this.templateComboBox.Text))

            {

                if (dynDeleteTemplateConfirm.ShowDialog() == DialogResult.Yes)

                {

                    // The template is removed from the map first, while the combo box text still
                    // holds its name. Clearing the selection afterwards disables the delete
                    // button.
                    this.strategyMap.Templates.Remove(this.templateComboBox.Text);

                    this.templateComboBox.Items.RemoveAt(this.templateComboBox.SelectedIndex);

                    this.templateComboBox.SelectedIndex = -1;

                }

            }

        }

        private void RefreshStrategy()

        {
            this.Strategy_Changed(null, null);

        }

        /// <summary>
        /// The updating flag blocks re-entry if resetting the depth or rebinding the grid raises
        /// strategy events again. Each change re-applies the worksheet material thickness to the
        /// depth.
        /// </summary>
        private void Strategy_Changed(object sender, EventArgs e)

        {
            if (!this.updating)

            {

                this.updating = true;

                if (Globals.GetWorkSheetMaterial() != null)

                {

                    this.strategyMap.CurrentStrategy.ResetMaterialDepth(Globals.GetWorkSheetMaterial().Thickness);

                }

                this.propertyGrid.SelectedObject = this.strategyMap.CurrentStrategy;

                this.updating = false;

            }

        }

        private void okButton_Click(object sender, EventArgs e)

        {

            this.accepted = true;

            this.Close();

        }

        private void cancelButton_Click(object sender, EventArgs e)

        {

            this.accepted = false;

            this.Close();

        }

        private void DynEngravingForm_Load(object sender, EventArgs e)

        {

            // With no tool changers the dialog closes at once, because SelectDefaultTool below
            // takes the first changer and needs at least one.
            this.LoadToolChangers();

            if (this.toolChangers.Count == 0)

            {

                MessageBoxEx.Show("没有可用的包含任何雕刻刀具的换刀器。", "雕刻刀具", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                this.Close();

            }

            else

            {

                // LoadTemplates replaces strategyMap with a fresh map, so any current strategy is
                // kept here and put back afterwards.
                EngravingStrategy engravingStrategy = null;

                if (this.strategyMap.CurrentStrategy != null)

                {

                    engravingStrategy = this.strategyMap.CurrentStrategy;

                }

                this.LoadTemplates();

                if (engravingStrategy != null)

                {

                    this.strategyMap.CurrentStrategy = engravingStrategy;

                }

                if (this.strategyMap.CurrentStrategy == null || this.strategyMap.CurrentStrategy.Tool == null)

                {

                    this.SelectDefaultTool();

                }

                // If the tool has no name yet, it is filled from the tool changer with the
                // strategy's number. This happens only when the tool type has that property and
                // the changer exists.
                string toolName = (string)ToolParameter.GetPropertyValue(this.strategyMap.CurrentStrategy.Tool, ToolParameter.ToolName.Name, typeof(string));

                if (toolName == null)

                {

                    PropertyInfo property = this.strategyMap.CurrentStrategy.Tool.GetType().GetProperty(ToolParameter.ToolName.Name);

                    if (property != null)

                    {

                        if (this.toolChangers.ContainsKey(this.strategyMap.CurrentStrategy.ToolChangerNumber))

                        {

                            property.SetValue(this.strategyMap.CurrentStrategy.Tool, this.toolChangers[this.strategyMap.CurrentStrategy.ToolChangerNumber].ToolName, null);

                        }

                    }

                }

                // Events are attached before the template names are added, because selecting the
                // edited template below swaps the current strategy through SelectedIndexChanged.
                this.AttachStrategyEvents();

                if (this.strategyMap.Templates != null && this.strategyMap.Templates.Count > 0)

                {

                    IEnumerator<string> enumerator = this.strategyMap.Templates.Keys.GetEnumerator();

                    while (enumerator.MoveNext())

                    {

                        string current = enumerator.Current;

                        this.templateComboBox.Items.Add(current);

                    }

                }

                if (this.EditTemplate)

                {

                    if (this.templateComboBox.Items.Contains(this.editedTemplate))

                    {

                        this.templateComboBox.SelectedItem = this.editedTemplate;

                    }

                }

                this.RefreshStrategy();

                // A new template can only be saved through Save As, so OK is hidden.
                this.okButton.Visible = !this.NewTemplate;

                if (this.EditToolPath || this.EditTemplate || this.NewTemplate)

                {

                    if (this.NewTemplate)

                    {

                        // Carved uses the CarvedEngraving2D category, and every other engraving
                        // type uses EngravingCutter2D. Save As reads this category.
                        if (this.EngravingType == SettingsData.Engraving.EngravingType.Ordinary)

                        {

                            this.Text = "新建雕刻";

                            this.templateCategory = TemplateCategory.Fills;

                        }

                        else

                        {

                            if (this.EngravingType == SettingsData.Engraving.EngravingType.DiamondCut)

                            {

                                this.Text = "新建雕刻浮雕";

                                this.templateCategory = TemplateCategory.DiamondCut;

                            }

                            else

                            {

                                this.Text = "新建高级/通用";

                                this.templateCategory = TemplateCategory.Fills;

                            }

                        }

                    }

                    else

                    {

                        if (this.EngravingType == SettingsData.Engraving.EngravingType.Ordinary)

                        {

                            if (this.EditTemplate)

                            {

                                this.Text = "编辑雕刻模板";

                            }

                            else

                            {

                                this.Text = "编辑雕刻";

                            }

                            this.templateCategory = TemplateCategory.Fills;

                        }

                        else
                        {

                            if (this.EngravingType == SettingsData.Engraving.EngravingType.DiamondCut)

                            {

                                if (this.EditTemplate)

                                {

                                    this.Text = "编辑雕刻浮雕模板";

                                }

                                else
                                {
                                    this.Text = "编辑雕刻浮雕";

                                }

                                this.templateCategory = TemplateCategory.DiamondCut;

                            }

                            else
                            {

                                if (this.EditTemplate)

                                {

                                    this.Text = "编辑高级/通用模板";

                                }

                                else
                                {
                                    this.Text = "编辑高级/通用";

                                }

                                this.templateCategory = TemplateCategory.Fills;

                            }

                        }

                    }

                }

                else
                {

                    if (this.EngravingType == SettingsData.Engraving.EngravingType.Ordinary)

                    {

                        this.Text = "选择雕刻";

                        this.templateCategory = TemplateCategory.Fills;

                    }

                    else
                    {

                        if (this.EngravingType == SettingsData.Engraving.EngravingType.DiamondCut)

                        {

                            this.Text = "选择雕刻浮雕";

                            this.templateCategory = TemplateCategory.DiamondCut;

                        }

                        else
                        {

                            this.Text = "选择高级/通用";

                            this.templateCategory = TemplateCategory.Fills;

                        }

                    }

                }

                this.propertyGrid.SelectFirstGridItem();

            }

        }

        /// <summary>
        /// Any edit in the grid means the strategy no longer matches a stored template, so the
        /// selection is cleared. That also disables the delete button.
        /// </summary>
        private void Strategy_PropertyChanged(object sender, PropertyChangedEventArgs e)

        {

            this.templateComboBox.SelectedIndex = -1;

            this.RefreshStrategy();

        }

        private void SaveTemplates()

        {

            SettingsData.Engraving.EngravingStrategyMap.SaveTemplates(this.strategyMap);

        }

        private void LoadTemplates()

        {

            this.strategyMap = SettingsData.Engraving.EngravingStrategyMap.LoadTemplates(this.engravingType);

        }

        /// <summary>
        /// A strategy is valid only when it is not null and has a tool.
        /// </summary>
        private bool IsValidStrategy(SettingsData.Engraving.EngravingStrategy strategy)

        {

            bool result;

            if (strategy == null)

            {

                result = false;

            }

            else

            {

                if (strategy.Tool == null)

                {

                    result = false;

                }

                else

                {

                    result = true;

                }

            }

            return result;

        }

        /// <summary>
        /// Attach and detach must stay paired on the same CurrentStrategy instance. Every place
        /// that replaces the strategy detaches first and attaches again afterwards.
        /// </summary>
        private void AttachStrategyEvents()

        {

            this.strategyMap.CurrentStrategy.ToolChangerNumberChanged += new EventHandler(this.Strategy_Changed);

            this.strategyMap.CurrentStrategy.HasCleanupChanged += new EventHandler(this.Strategy_Changed);

            this.strategyMap.CurrentStrategy.PropertyChanged += new PropertyChangedEventHandler(this.Strategy_PropertyChanged);

            this.strategyMap.CurrentStrategy.HasInlayChanged += new EventHandler(this.Strategy_Changed);

        }

        private void DetachStrategyEvents()

        {

            this.strategyMap.CurrentStrategy.ToolChangerNumberChanged -= new EventHandler(this.Strategy_Changed);

            this.strategyMap.CurrentStrategy.HasCleanupChanged -= new EventHandler(this.Strategy_Changed);

            this.strategyMap.CurrentStrategy.PropertyChanged -= new PropertyChangedEventHandler(this.Strategy_PropertyChanged);

            this.strategyMap.CurrentStrategy.HasInlayChanged -= new EventHandler(this.Strategy_Changed);

        }

        /// <summary>
        /// Uses the first tool changer in the dictionary's enumeration order. A missing strategy is
        /// created from that changer's defaults, and an existing one only gets a new tool.
        /// </summary>
        private void SelectDefaultTool()

        {

            if (this.strategyMap.CurrentStrategy != null)

            {

                this.DetachStrategyEvents();

            }

            IEnumerator<ToolChangerType> enumerator = this.toolChangers.Values.GetEnumerator();

            enumerator.MoveNext();

            if (this.CurrentStrategy == null)

            {

                this.strategyMap.CurrentStrategy = new SettingsData.Engraving.EngravingStrategy(enumerator.Current.ToolDefaults);

            }

            else

            {

                this.strategyMap.CurrentStrategy.Tool = ToolTypeBuilder.GenerateTool(enumerator.Current.ToolDefaults, false);

            }

        }

        private void LoadToolChangers()

        {

            this.toolChangers = SettingsData.Engraving.EngravingStrategy.GetEngravingToolChanger();

        }

        protected override void Dispose(bool disposing)

        {

            if (disposing && this.components != null)

            {

                this.components.Dispose();

            }

            base.Dispose(disposing);

        }

        /// <summary>
        /// Selecting a template loads a copy of it, so grid edits do not change the stored template
        /// until it is saved. Closing accepted in edit-template mode writes a copy back under the
        /// edited name, but only if that name still exists. Closing accepted also stamps the
        /// engraving type, saves the window size and persists all templates. Cancel persists
        /// nothing more (in new-template mode Save As has already persisted the templates).
        /// </summary>
        private void InitializeComponent()

        {

            this.deleteTemplateButton = new System.Windows.Forms.Button();
            this.templateComboBox = new System.Windows.Forms.ComboBox();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.propertyGrid = new ArtControlLibrary.TabbedPropertyGrid();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // deleteTemplateButton
            // 
            this.deleteTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.deleteTemplateButton.Enabled = false;
            this.deleteTemplateButton.Location = new System.Drawing.Point(399, 42);
            this.deleteTemplateButton.Name = "deleteTemplateButton";
            this.deleteTemplateButton.Size = new System.Drawing.Size(94, 23);
            this.deleteTemplateButton.TabIndex = 3;
            this.deleteTemplateButton.Text = "删除模板(D)...";
            this.deleteTemplateButton.UseVisualStyleBackColor = true;
            this.deleteTemplateButton.Click += new System.EventHandler((object sender, EventArgs e)=> {this.DeleteTemplate();});
            // 
            // templateComboBox
            // 
            this.templateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templateComboBox.FormattingEnabled = true;
            this.templateComboBox.Location = new System.Drawing.Point(12, 12);
            this.templateComboBox.Name = "templateComboBox";
            this.templateComboBox.Size = new System.Drawing.Size(328, 21);
            this.templateComboBox.Sorted = true;
            this.templateComboBox.TabIndex = 0;
            this.templateComboBox.SelectedIndexChanged += new System.EventHandler((object sender, EventArgs e) =>{
            this.deleteTemplateButton.Enabled = (this.templateComboBox.SelectedIndex >= 0);
            if (this.deleteTemplateButton.Enabled)
                {
                    if (this.strategyMap.CurrentStrategy != null)
                    {
                        this.DetachStrategyEvents();
                    }
                    this.strategyMap.CurrentStrategy = new SettingsData.Engraving.EngravingStrategy(this.strategyMap.Templates[this.templateComboBox.Text]);
                    if (this.strategyMap.CurrentStrategy.Tool == null)
                    {
                        this.SelectDefaultTool();
                    }
                    this.AttachStrategyEvents();
                    this.RefreshStrategy();
                }});
            this.templateComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler((object sender, System.Windows.Forms.KeyEventArgs e) =>{
            if (e.KeyCode == Keys.Delete && this.templateComboBox.SelectedIndex >= 0)
            {
                this.DeleteTemplate();
            }});
            // 
            // saveAsButton
            // 
            this.saveAsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.saveAsButton.Location = new System.Drawing.Point(399, 12);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(94, 23);
            this.saveAsButton.TabIndex = 2;
            this.saveAsButton.Text = "另存为(A)...";
            this.saveAsButton.UseVisualStyleBackColor = true;
            this.saveAsButton.Click += new System.EventHandler(this.saveAsButton_Click);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid.ExpandOnTab = true;
            this.propertyGrid.Location = new System.Drawing.Point(12, 42);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(328, 212);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(399, 232);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(94, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "取消";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(399, 202);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(94, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "确定";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // DynEngravingForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(505, 266);
            this.ControlBox = false;
            this.Controls.Add(this.deleteTemplateButton);
            this.Controls.Add(this.templateComboBox);
            this.Controls.Add(this.saveAsButton);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DynEngravingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "选择高级/通用";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler((object sender, FormClosingEventArgs e) => {
                if (this.EditTemplate)
                {
                    if ((this.accepted || DialogResult == DialogResult.OK) && this.strategyMap.Templates.ContainsKey(this.editedTemplate))
                    {
                        this.strategyMap.Templates[this.editedTemplate] = new SettingsData.Engraving.EngravingStrategy(this.strategyMap.CurrentStrategy);
                    }
                }
                if (this.strategyMap.CurrentStrategy != null)
                {
                    this.DetachStrategyEvents();
                }
                if (this.accepted || DialogResult == DialogResult.OK)
                {
                    if (this.strategyMap.CurrentStrategy != null)
                    {
                        this.strategyMap.CurrentStrategy.EngravingType = this.EngravingType;
                    }
                    Properties.Settings.Default.EngravingFormSizeSetting = this.Size;
                    Properties.Settings.Default.Save();
                    this.SaveTemplates();
                }});
            this.Load += new System.EventHandler(this.DynEngravingForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler((object sender, System.Windows.Forms.HelpEventArgs e) => {
                if (this.EditToolPath)
                {
                    Help.ShowHelp(this, Application.ExecutablePath, HelpNavigator.KeywordIndex, "QuickReference/Toolpaths/Engraving_Cutter_Dialog_Boxes/Editing_Engraving.htm");
                }
                else
                {
                    if (this.EngravingType == SettingsData.Engraving.EngravingType.Ordinary)
                    {
                        Help.ShowHelp(this, Application.ExecutablePath, HelpNavigator.KeywordIndex, "QuickReference/Toolpaths/Engraving_Cutter_Dialog_Boxes/Engrave_Strategy_Dialog_Box.htm");
                    }
                    else
                    {
                        if (this.EngravingType == SettingsData.Engraving.EngravingType.DiamondCut)
                        {
                            Help.ShowHelp(this, Application.ExecutablePath, HelpNavigator.KeywordIndex, "QuickReference/Toolpaths/Engraving_Cutter_Dialog_Boxes/Engrave_Carved_Dialog_Box.htm");
                        }
                        else
                        {
                            Help.ShowHelp(this, Application.ExecutablePath, HelpNavigator.KeywordIndex, "QuickReference/Toolpaths/Engraving_Cutter_Dialog_Boxes/Hi_MR_Dialog_Box.htm");
                        }
                    }
                }
                e.Handled = true;});
            this.ResumeLayout(false);

    }
        

        }

    

    

}
