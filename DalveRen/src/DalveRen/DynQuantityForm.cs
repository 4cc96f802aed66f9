/*
 * Runs an import dialog that shows one editable quantity per DXF file, merges each imported layer
 * with the stored layer settings and edits the automatic toolpathing (ATP) options. The
 * constructor parses the layers, copies any matching settings from the dataset's LayersLibrary
 * onto them and publishes the same dictionary as the dataset's LayersImported. It then builds one
 * quantity row per file. Load fills the option controls from Globals and Globals_ATP with the
 * change handlers detached; after that, each handler writes its change straight back to those
 * globals. OK writes the quantities and layer settings back and sets DialogResult, and FormClosing
 * then validates the toolpathing templates and tools and can keep the dialog open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ArtManagedLibrary;

using ArtDataSet;
using SettingsData;

namespace DalveRen
{
    public partial class DynQuantityForm : Form
    {
        #region Initialization...
        /// <summary>
        /// The same OrderedDictionary the caller passed in, keyed by file path with a quantity as
        /// each value. The constructor removes entries for shapes the parser dropped, and OK
        /// overwrites the quantities, so the caller reads its results here once the dialog returns.
        /// </summary>
        public OrderedDictionary DxfImportSettings
        {
            get { return dxfImportSettings; }
        }

        /// <summary>
        /// Layer name to Layer map produced by DXFParserManaged.GetDXFLayers. The constructor also
        /// stores this same dictionary as m_pdataset.LayersImported, so OK and FormClosing read it
        /// through the dataset.
        /// </summary>
        public IDictionary<String, Layer> DxfImportedLayers
        {
            get { return dxfImportedLayers; }
        }

        /// <summary>
        /// Dataset whose LayersLibrary supplies stored per-layer settings in the constructor and
        /// receives the imported layers' settings on OK.
        /// </summary>
        private ArtTSDataBase m_pdataset;
        private OrderedDictionary dxfImportSettings;
        private IDictionary<String, Layer> dxfImportedLayers;
        /// <summary>
        /// Names read by Globals_ATP.ReadNestingSettings in the constructor; Load passes them to
        /// the nesting template combobox through PopulateTemplateCombobox.
        /// </summary>
        private List<String> nestingTemplates;
        /// <summary>
        /// Set true by OK and false by Cancel and at the end of Load.
        /// </summary>
        private bool isOKClicked;

        /// <summary>
        /// InitializeComponent must run before the quantity rows are added, because it creates
        /// quantityTableLayoutPanel and the other controls this constructor fills.
        /// </summary>
        public DynQuantityForm(OrderedDictionary settings, ArtTSDataBase dataset)
        {
            dxfImportSettings = settings;
            m_pdataset = dataset;
            this.InitializeComponent();
            List<String> removedShapeNames = new List<string>();
            // The parser fills removedShapeNames through the ref argument. Those names are removed
            // from the settings further down, so no quantity row is built for them.
            dxfImportedLayers = DXFParserManaged.GetDXFLayers(dxfImportSettings.Keys, ref removedShapeNames);

            // Only layer names already present in the library take stored values. A new layer
            // keeps the values the parser gave it until OK adds it to the library.
            foreach (KeyValuePair<string, Layer> layerImport in dxfImportedLayers)
            {
                if (m_pdataset.LayersLibrary.ContainsKey(layerImport.Key))
                {
                    dxfImportedLayers[layerImport.Key].Hierarchy = m_pdataset.LayersLibrary[layerImport.Key].Hierarchy;
                    dxfImportedLayers[layerImport.Key].Import = m_pdataset.LayersLibrary[layerImport.Key].Import;
                    dxfImportedLayers[layerImport.Key].InvertShapes = m_pdataset.LayersLibrary[layerImport.Key].InvertShapes;
                    dxfImportedLayers[layerImport.Key].Locked = m_pdataset.LayersLibrary[layerImport.Key].Locked;
                    dxfImportedLayers[layerImport.Key].ToolpathingTemplate = m_pdataset.LayersLibrary[layerImport.Key].ToolpathingTemplate;
                    dxfImportedLayers[layerImport.Key].Visible = m_pdataset.LayersLibrary[layerImport.Key].Visible;
                }
            }
            // A shared reference rather than a copy, so any later change to an imported layer's
            // settings through the dataset is what okButton_Click and FormClosing see.
            m_pdataset.LayersImported = dxfImportedLayers;
            // Names that are not keys in the settings are skipped. Removing them here, before the
            // row loop, keeps row order equal to the settings order that okButton_Click relies on.
            foreach (string removedShapeName in removedShapeNames)
            {
                if (dxfImportSettings.Contains(removedShapeName))
                {
                    dxfImportSettings.Remove(removedShapeName);
                }
            }

            // Row index in the quantity table. It follows the settings' insertion order, so row n
            // shows entry n.
            int line = 0;
            foreach (DictionaryEntry setting in dxfImportSettings)
            {
                NumericUpDown quant = new NumericUpDown();
                quant.Maximum = 100000;
                // Each settings value must be a boxed int for this cast. NumericUpDown throws if
                // the value is outside its range, here 0 (the default minimum) to 100000.
                quant.Value = (int)setting.Value;
                quant.Dock = DockStyle.Fill;
                Label filename = new Label();
                // Only the file name part of the key is shown. For example, a key of
                // C:\parts\bracket.dxf displays as bracket.dxf.
                filename.Text = Path.GetFileName(setting.Key.ToString());
                filename.Dock = DockStyle.Fill;
                filename.Margin = new Padding(2, 2, 2, 2);
                // Column 0 holds the quantity editor and column 1 the file name, matching the
                // designer's narrow first column and wide second column.
                this.quantityTableLayoutPanel.Controls.Add(quant, 0, line);
                this.quantityTableLayoutPanel.SetColumnSpan(quant, 1);
                this.quantityTableLayoutPanel.Controls.Add(filename, 1, line);
                this.quantityTableLayoutPanel.SetRowSpan(filename, 1);
                ++line;
            }

            // Read the nesting templates

            nestingTemplates = Globals_ATP.ReadNestingSettings();


            // Read default settings
            enableATPCheckBox.Checked = Globals_ATP.EnableATP;
        }

        /// <summary>
        /// Writes back the edited quantities and the imported layers' settings, saves user
        /// settings, and sets DialogResult OK. Setting that result is what closes the modal dialog
        /// and runs DynQuantityForm_FormClosing, which may still cancel the close.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            isOKClicked = true;
            // Read specified quantities
            int line = 0;
            // Labels in the panel are skipped by the type test. Only NumericUpDown controls
            // advance the index, so the nth editor found maps to the nth settings entry as long as
            // the controls stay in the order the constructor added them.
            foreach (Control ctrl in quantityTableLayoutPanel.Controls)
            {
                if (typeof(NumericUpDown).IsInstanceOfType(ctrl))
                {
                    NumericUpDown quant = (NumericUpDown)ctrl;
                    // Assigns by position, not by key. The stored value becomes the
                    // NumericUpDown's decimal Value.
                    dxfImportSettings[line] = quant.Value;
                    ++line;
                }
            }

            // Set imported layersettings
            foreach (KeyValuePair<string, Layer> layerImport in m_pdataset.LayersImported)
            {
                // Layers whose Import flag is cleared are not written to the library, so their
                // stored settings stay as they were.
                if (layerImport.Value.Import)
                {
                    // A layer seen for the first time is added to the library as a new ProdTool
                    // layer and then receives the imported values below.
                    if (!m_pdataset.LayersLibrary.ContainsKey(layerImport.Key))
                    {
                        ((ICollection<KeyValuePair<string, Layer>>)m_pdataset.LayersLibrary).Add(new KeyValuePair<string, Layer>(layerImport.Key, new Layer(layerImport.Key, LayerType.ProdTool)));
                    }
                    m_pdataset.LayersLibrary[layerImport.Key].Hierarchy = layerImport.Value.Hierarchy;
                    m_pdataset.LayersLibrary[layerImport.Key].Import = layerImport.Value.Import;
                    m_pdataset.LayersLibrary[layerImport.Key].InvertShapes = layerImport.Value.InvertShapes;
                    m_pdataset.LayersLibrary[layerImport.Key].Locked = layerImport.Value.Locked;
                    // A null template becomes an empty string in the library. A non-null template
                    // is stored as a new string built from its characters.
                    m_pdataset.LayersLibrary[layerImport.Key].ToolpathingTemplate = layerImport.Value.ToolpathingTemplate != null ? new string(layerImport.Value.ToolpathingTemplate.ToCharArray()) : "";
                    m_pdataset.LayersLibrary[layerImport.Key].Visible = layerImport.Value.Visible;
                }
            }

            // Persists the application's user-scoped settings through the standard .NET settings
            // store.
            Properties.Settings.Default.Save();

            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The Cancel button's DialogResult is Cancel from the designer, so the dialog closes
        /// without this handler setting a result. FormClosing skips its checks for any result other
        /// than OK.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            isOKClicked = false;
        }


        #endregion

        #region Load settings
        /// <summary>
        /// Fills every option control from the stored globals. The option handlers are detached
        /// first, so setting Checked or SelectedItem here does not write values back into
        /// Globals_ATP or cascade through toolpathCheckBox_CheckedChanged.
        /// </summary>
        private void DynQuantityForm_Load(object sender, EventArgs e)
        {
            // Disable events during setup
            this.toolpathCheckBox.CheckedChanged -= new System.EventHandler(this.toolpathCheckBox_CheckedChanged);
            this.nestCheckBox.CheckedChanged -= new System.EventHandler(this.nestCheckBox_CheckedChanged);
            this.cutOrderCheckBox.CheckedChanged -= new System.EventHandler(this.cutOrderCheckBox_CheckedChanged);
            this.moveStartpointsCheckBox.CheckedChanged -= new System.EventHandler(this.moveStartpointsCheckBox_CheckedChanged);
            outputNCFileCheckBox.CheckedChanged -= new System.EventHandler(this.outputNCFileCheckBox_CheckedChanged);

            // The Layers button is usable only while layers are not ignored, the same rule
            // ignoreLayersCheckBox_CheckedChanged keeps afterwards.
            ignoreLayersCheckBox.Checked = Globals.IgnoreLayersOnImport;
            layersButton.Enabled = !Globals.IgnoreLayersOnImport;
            // enableATPCheckBox keeps its handler here, so a change of value resizes the form and
            // shows or hides the ATP group through enableATPCheckBox_CheckedChanged.
            enableATPCheckBox.Checked = Globals_ATP.EnableATP;
            // With ATP on, ignoring layers is forced off and locked. Toolpathing reads each
            // layer's template, so the layer settings are needed.
            if (enableATPCheckBox.Checked)
            {
                ignoreLayersCheckBox.Checked = false;
                ignoreLayersCheckBox.Enabled = false;
            }
            repositionOnImportCheckBox.Checked = Globals.RepositionOnImport;
            toolpathCheckBox.Checked = Globals_ATP.Toolpath;
            groupCheckBox.Checked = Globals_ATP.Group;
            nestCheckBox.Checked = Globals_ATP.Nest;
            // The nesting template list is usable only while Nest is checked.
            nestingTemplateComboBox.Enabled = nestCheckBox.Checked;
            // The cut order, start point and NC output options depend on Toolpath. With it checked
            // they take their stored values; otherwise they are cleared and disabled below.
            // Because the handlers are detached, clearing them leaves the stored preferences
            // untouched.
            if (toolpathCheckBox.Checked)
            {
                cutOrderCheckBox.Enabled = true;
                cutOrderCheckBox.Checked = Globals_ATP.CutOrder;
                cutOrderComboBox.Enabled = cutOrderCheckBox.Checked;
                cutOrderComboBox.SelectedItem = Globals_ATP.CutOrderMode;

                moveStartpointsCheckBox.Enabled = true;
                moveStartpointsCheckBox.Checked = Globals_ATP.MoveStartPoints;
                moveStartPointsModeComboBox.Enabled = moveStartpointsCheckBox.Checked;
                moveStartPointsModeComboBox.SelectedItem = Globals_ATP.MoveStartPointsMode;
                outputNCFileCheckBox.Enabled = true;
                outputNCFileCheckBox.Checked = Globals_ATP.OutputNC;
            }
            else
            {
                cutOrderCheckBox.Enabled = false;
                cutOrderCheckBox.Checked = false;
                cutOrderComboBox.Enabled = cutOrderCheckBox.Checked;
                // The combobox keeps the stored mode even while disabled, so it already shows the
                // right choice if Toolpath is checked later.
                cutOrderComboBox.SelectedItem = Globals_ATP.CutOrderMode;
                moveStartpointsCheckBox.Enabled = false;
                moveStartpointsCheckBox.Checked = false;
                moveStartPointsModeComboBox.Enabled = moveStartpointsCheckBox.Checked;
                moveStartPointsModeComboBox.SelectedItem = Globals_ATP.MoveStartPointsMode;
                outputNCFileCheckBox.Enabled = false;
                outputNCFileCheckBox.Checked = false;
            }

            // Runs while nestingTemplateComboBox's handler is not yet attached, so selecting the
            // stored template does not write it back.
            PopulateTemplateCombobox();
            // Restore events after the setup
            this.toolpathCheckBox.CheckedChanged += new System.EventHandler(this.toolpathCheckBox_CheckedChanged);
            this.nestCheckBox.CheckedChanged += new System.EventHandler(this.nestCheckBox_CheckedChanged);
            this.cutOrderCheckBox.CheckedChanged += new System.EventHandler(this.cutOrderCheckBox_CheckedChanged);
            this.moveStartpointsCheckBox.CheckedChanged += new System.EventHandler(this.moveStartpointsCheckBox_CheckedChanged);
            outputNCFileCheckBox.CheckedChanged += new System.EventHandler(this.outputNCFileCheckBox_CheckedChanged);
            // moveStartPointsModeComboBox
            this.moveStartPointsModeComboBox.SelectedIndexChanged += new System.EventHandler(this.moveStartPointsModeComboBox_SelectedIndexChanged);
            // cutOrderComboBox
            this.cutOrderComboBox.SelectedIndexChanged += new System.EventHandler(this.cutOrderComboBox_SelectedIndexChanged);

            // The three SelectedIndexChanged handlers are attached only here, never in the
            // designer. Selections made earlier in Load therefore do not reach Globals_ATP.
            this.nestingTemplateComboBox.SelectedIndexChanged += new System.EventHandler(this.nestingTemplateComboBox_SelectedIndexChanged);

            isOKClicked = false;
        }
        #endregion

        #region Input handling
        /// <summary>
        /// Adds the template names in their read order. The stored template is selected only if it
        /// is in the list; otherwise no selection is set here.
        /// </summary>
        private void PopulateTemplateCombobox()
        {
            foreach (String templateName in nestingTemplates)
            {
                this.nestingTemplateComboBox.Items.Add(templateName);
            }

            // Uses the list's own equality test, so the stored name must match an entry exactly.
            if (nestingTemplates.Contains(Globals_ATP.NestingTemplate))
            {
                this.nestingTemplateComboBox.SelectedItem = Globals_ATP.NestingTemplate;
            }

        }

        /// <summary>
        /// Opens the layer manager, passing true. This button is disabled whenever
        /// ignoreLayersCheckBox is checked.
        /// </summary>
        private void layerManagerButton_Click(object sender, EventArgs e)
        {
            Globals.ShowLayerManager(true);

        }

        /// <summary>
        /// Stores the ATP flag and shows or hides the ATP group. The form grows to 534 pixels when
        /// the group is shown and shrinks to 345 when it is hidden.
        /// </summary>
        private void enableATPCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            Globals_ATP.EnableATP = check.Checked;
            atpGroupBox.Visible = check.Checked;
            ignoreLayersCheckBox.Enabled = !check.Checked;
            if (atpGroupBox.Visible)
            {
                // Inside this branch check.Checked is true, so ignoring layers is always cleared
                // whenever ATP is turned on.
                ignoreLayersCheckBox.Checked = !check.Checked;
                this.Height = 534;
            }
            else
            {
                this.Height = 345;
            }
            // Keeps OK and Cancel 61 pixels above the bottom edge. For example, the buttons go to
            // 473 on the tall form and to 284 on the short one.
            okButton.Top = this.Height - 61;
            cancelButton.Top = this.Height - 61;
        }


        /// <summary>
        /// Enables the nesting template list only while nesting is on and stores the flag in
        /// Globals_ATP.Nest.
        /// </summary>
        private void nestCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            nestingTemplateComboBox.Enabled = check.Checked;
            Globals_ATP.Nest = check.Checked;
        }

        /// <summary>
        /// Enables the cut order mode list only while cut order is on and stores the flag in
        /// Globals_ATP.CutOrder.
        /// </summary>
        private void cutOrderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            cutOrderComboBox.Enabled = check.Checked;
            Globals_ATP.CutOrder = check.Checked;
        }

        /// <summary>
        /// Enables the start point direction list only while moving start points is on and stores
        /// the flag in Globals_ATP.MoveStartPoints.
        /// </summary>
        private void moveStartpointsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            moveStartPointsModeComboBox.Enabled = check.Checked;
            Globals_ATP.MoveStartPoints = check.Checked;
        }

        /// <summary>
        /// Disables the Layers button while layers are ignored and stores the choice in
        /// Globals.IgnoreLayersOnImport.
        /// </summary>
        private void ignoreLayersCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            layersButton.Enabled = !check.Checked;
            Globals.IgnoreLayersOnImport = check.Checked;
        }

        /// <summary>
        /// Turning Toolpath on enables its dependent options and restores their stored states.
        /// Those handlers are attached, so each one rewrites the value it was just given. Turning
        /// Toolpath off clears and disables them with all option handlers detached. For example,
        /// with CutOrder stored as true, unchecking Toolpath clears the box but
        /// Globals_ATP.CutOrder stays true, and checking Toolpath again shows it checked.
        /// </summary>
        private void toolpathCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            if (check.Checked)
            {
                cutOrderCheckBox.Enabled = true;
                cutOrderCheckBox.Checked = Globals_ATP.CutOrder;
                cutOrderComboBox.Enabled = cutOrderCheckBox.Checked;
                cutOrderComboBox.SelectedItem = Globals_ATP.CutOrderMode;
                moveStartpointsCheckBox.Enabled = true;
                moveStartpointsCheckBox.Checked = Globals_ATP.MoveStartPoints;
                moveStartPointsModeComboBox.Enabled = moveStartpointsCheckBox.Checked;
                moveStartPointsModeComboBox.SelectedItem = Globals_ATP.MoveStartPointsMode;
                outputNCFileCheckBox.Enabled = true;
                outputNCFileCheckBox.Checked = Globals_ATP.OutputNC;
            }
            else
            {
                // Detaching the handlers here keeps the forced unchecking below from overwriting
                // the stored CutOrder, MoveStartPoints and OutputNC preferences.
                this.toolpathCheckBox.CheckedChanged -= new System.EventHandler(this.toolpathCheckBox_CheckedChanged);
                this.nestCheckBox.CheckedChanged -= new System.EventHandler(this.nestCheckBox_CheckedChanged);
                this.cutOrderCheckBox.CheckedChanged -= new System.EventHandler(this.cutOrderCheckBox_CheckedChanged);
                this.moveStartpointsCheckBox.CheckedChanged -= new System.EventHandler(this.moveStartpointsCheckBox_CheckedChanged);
                outputNCFileCheckBox.CheckedChanged -= new System.EventHandler(this.outputNCFileCheckBox_CheckedChanged);
                this.moveStartPointsModeComboBox.SelectedIndexChanged -= new System.EventHandler(this.moveStartPointsModeComboBox_SelectedIndexChanged);
                this.cutOrderComboBox.SelectedIndexChanged -= new System.EventHandler(this.cutOrderComboBox_SelectedIndexChanged);

                this.nestingTemplateComboBox.SelectedIndexChanged -= new System.EventHandler(this.nestingTemplateComboBox_SelectedIndexChanged);

                cutOrderCheckBox.Checked = false;
                cutOrderCheckBox.Enabled = false;

                cutOrderComboBox.Enabled = cutOrderCheckBox.Checked;
                cutOrderComboBox.SelectedItem = Globals_ATP.CutOrderMode;
                moveStartpointsCheckBox.Checked = false;
                moveStartpointsCheckBox.Enabled = false;
                moveStartPointsModeComboBox.Enabled = moveStartpointsCheckBox.Checked;
                moveStartPointsModeComboBox.SelectedItem = Globals_ATP.MoveStartPointsMode;
                outputNCFileCheckBox.Checked = false;
                outputNCFileCheckBox.Enabled = false;

                // Re-attaches each handler once, matching the single detach above, so no handler
                // runs twice on later changes.
                this.toolpathCheckBox.CheckedChanged += new System.EventHandler(this.toolpathCheckBox_CheckedChanged);
                this.nestCheckBox.CheckedChanged += new System.EventHandler(this.nestCheckBox_CheckedChanged);
                this.cutOrderCheckBox.CheckedChanged += new System.EventHandler(this.cutOrderCheckBox_CheckedChanged);
                this.moveStartpointsCheckBox.CheckedChanged += new System.EventHandler(this.moveStartpointsCheckBox_CheckedChanged);
                outputNCFileCheckBox.CheckedChanged += new System.EventHandler(this.outputNCFileCheckBox_CheckedChanged);
                // moveStartPointsModeComboBox
                this.moveStartPointsModeComboBox.SelectedIndexChanged += new System.EventHandler(this.moveStartPointsModeComboBox_SelectedIndexChanged);
                // cutOrderComboBox
                this.cutOrderComboBox.SelectedIndexChanged += new System.EventHandler(this.cutOrderComboBox_SelectedIndexChanged);

                this.nestingTemplateComboBox.SelectedIndexChanged += new System.EventHandler(this.nestingTemplateComboBox_SelectedIndexChanged);
            }
            // Stored last, after the dependent controls have been set.
            Globals_ATP.Toolpath = check.Checked;
        }


        /// <summary>
        /// Stores the reposition choice in Globals.RepositionOnImport.
        /// </summary>
        private void repositionOnImportCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            Globals.RepositionOnImport = check.Checked;
        }

        /// <summary>
        /// Stores the NC output choice. It is only reachable while Toolpath is checked, since the
        /// box is disabled otherwise.
        /// </summary>
        private void outputNCFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            Globals_ATP.OutputNC = check.Checked;
        }

        /// <summary>
        /// Stores the group choice in Globals_ATP.Group.
        /// </summary>
        private void groupCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox check = (CheckBox)sender;
            Globals_ATP.Group = check.Checked;
        }

        /// <summary>
        /// Attached in Load after the initial selection, so only user choices reach
        /// Globals_ATP.NestingTemplate. The three combobox handlers store the selected item's text.
        /// </summary>
        private void nestingTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox rec = (ComboBox)sender;
            Globals_ATP.NestingTemplate = rec.SelectedItem.ToString();
        }

        /// <summary>
        /// Stores one of the eight direction strings from the designer's item list.
        /// </summary>
        private void moveStartPointsModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox rec = (ComboBox)sender;
            Globals_ATP.MoveStartPointsMode = rec.SelectedItem.ToString();
        }

        /// <summary>
        /// Stores either "Rows" or "Columns", the two items set in the designer.
        /// </summary>
        private void cutOrderComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox rec = (ComboBox)sender;
            Globals_ATP.CutOrderMode = rec.SelectedItem.ToString();
        }

        /// <summary>
        /// Returns the first item whose Name equals templateName exactly. It returns null when the
        /// list is null or when no item matches.
        /// </summary>
        private SettingsData.TemplateMapItem FindTemplateDefinition(List<SettingsData.TemplateMapItem> sourceList, string templateName)
        {
            SettingsData.TemplateMapItem foundTemplate = null;

            if (sourceList != null)
            {
                foundTemplate = sourceList.Find(delegate(SettingsData.TemplateMapItem candidate) { return candidate.Name == templateName; });
            }
            return foundTemplate;
        }



        /// <summary>
        /// Runs as the dialog closes and keeps it open (e.Cancel) when automatic toolpathing cannot
        /// go ahead. The OK button's handler sets DialogResult OK after its work, so this is the last
        /// point where the choice can be stopped; with any other result the checks are skipped and
        /// the dialog always closes.
        /// </summary>
        private void DynQuantityForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Checks only when OK produced the close and both ATP and Toolpath are on. Any other
            // combination closes without checks.
            if (DialogResult == DialogResult.OK && enableATPCheckBox.Checked && toolpathCheckBox.Checked)
            {
                // Check with the selected machining templates, if a suitable
                // tool can be generated from the templates later on when the
                // actual toolpathing is carried out.
                bool foundMachiningTemplate = false;
                // Collects one entry per imported layer that has a template, so a template shared
                // by several layers appears several times. Its tools are still reported once,
                // because toolsToGenerate is keyed by tool changer number.
                List<String> toolpathingTemplates = new List<string>();

                foreach (KeyValuePair<string, Layer> toolingCandidates in m_pdataset.LayersImported)
                {
                    if (toolingCandidates.Value.Import)
                    {
                        // Only layers with Import set and a non-empty template count as tooling
                        // candidates.
                        if (toolingCandidates.Value.ToolpathingTemplate.Length > 0)
                        {
                            foundMachiningTemplate = true;
                            toolpathingTemplates.Add(toolingCandidates.Value.ToolpathingTemplate);
                        }
                    }
                }

                // With no template on any imported layer, the else branch below shows a message
                // and keeps the dialog open.
                if (foundMachiningTemplate)
                {
                    // If the master templates yield no machining list, no template or tool is
                    // checked and the dialog closes.
                    List<SettingsData.TemplateMapItem> machiningTemplates = (List<SettingsData.TemplateMapItem>)SettingsData.AllTemplates.LoadMasterTemplates().GetMachiningTemplates();
                    // Keyed by tool changer number, so the report lists tools in ascending number
                    // order. When two templates need the same number, the first name found is
                    // kept.
                    SortedDictionary<int, String> toolsToGenerate = new SortedDictionary<int, string>();
                    // Names with no matching machining template. They are reported before any tool
                    // problem, and either report cancels the close.
                    List<String> missingTemplates = new List<string>();
                    if (machiningTemplates != null)
                    {
                        foreach (String templateName in toolpathingTemplates)
                        {
                            // A null result means the layer names a template that is not among the
                            // machining templates.
                            SettingsData.TemplateMapItem foundTemplateItem = FindTemplateDefinition(machiningTemplates, templateName);
                            if (foundTemplateItem != null)
                            {
                                // For toolpathing, it is essential to know what are the required tools
                                // so that when the NC file is generated, all the related values could be
                                // written in the file header.
                                // The required tools could be checked from the template serialization info.

                                // Check if required tools exist in the tool changer
                                // There're two tool-related places to be checked :
                                //
                                // 1) The 'main' tool from Mainpage->atp
                                // 2) The 'prepiercing' tool from MainPage->atp

                                Object toolNameValue = null; // object, usage reason : string can't be converted to a class any more (argh!!)
                                // These locals hold reflection results for the protected
                                // serializedData field, whose SerializationInfo holds the
                                // template's stored values.
                                MemberInfo[] strategyMembers = null;
                                FieldInfo strategyFieldInfo = null;
                                SerializationInfo strategySerInfo = null;

                                // Offset, drilling and centreline templates are read as
                                // ToolpathingStrategy, and fills as EngravingStrategy. Any other
                                // category adds no tools to check.
                                if (foundTemplateItem.Category == TemplateCategory.PlasmaOrRouting ||
                                    foundTemplateItem.Category == TemplateCategory.Drills ||
                                    foundTemplateItem.Category == TemplateCategory.Centreline)
                                {
                                    String mainToolName = "`mainTool`";
                                    String prepToolName = "`prepiercingTool`";

                                    SettingsData.Toolpathing.ToolpathingStrategy currentTemplate = (SettingsData.Toolpathing.ToolpathingStrategy)foundTemplateItem.Template;

                                    // Get access to the ToolpathingStrategy 'serializedData', which contains
                                    // the serializationinfo.
                                    // The serializationinfo contains the object data that from the ToolpathingStrategy,
                                    // one of which is the required tools.

                                    // MemberInfo contains the metadata of the member of the object,
                                    // e.g. its name, type, method, etc.
                                    // In this case we need to get the 'serializedData' field
                                    // within the class (recall it was declared as protected).
                                    strategyMembers = currentTemplate.GetType().GetMember("serializedData",
                                        BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy);

                                    // Even though it's now declared as field, but we still need
                                    // to 'cast' it as FieldInfo of the MemberInfo class to gain
                                    // access of its value
                                    strategyFieldInfo = (FieldInfo)strategyMembers[0];

                                    // Get the field value with the FieldInfo.GetValue method
                                    // it returns an object, which will then be casted as SerializationInfo
                                    strategySerInfo = (SerializationInfo)strategyFieldInfo.GetValue(currentTemplate);

                                    // 1) Check if the 'mainTool' exists in the tool changer
                                    //
                                    // The following condition check if ToolpathingStrategy has its
                                    // main tool defined and can be recognized by its serialization
                                    // info.
                                    bool mainToolExist = (currentTemplate.MainTool != null) ? true : false;

                                    // 2) Check if the 'prepiercingTool' exists too, if the template
                                    // indicates that it has prepierce.
                                    bool prepToolExist = (!currentTemplate.HasPrePiercing || currentTemplate.PrepiercingTool != null) ? true : false;


                                    // A missing main tool is recorded under its changer number.
                                    // The name comes from the serialization info when it can be
                                    // read; otherwise the entry has an empty name.
                                    if (!mainToolExist)
                                    {
                                        // The following try-catch block gets the object value from
                                        // the serialization info via the 'GetValue' method.
                                        // This method will try to fetch the requested value if it
                                        // can find the matching field name+type base on the parameters
                                        // supplied. Otherwise, it will throw an exception.
                                        // Because GetValue() return object, it still need to be casted
                                        // as String or the desired datatype (other reason is that strings
                                        // can't be cast normally... :/ )
                                        try
                                        {
                                            // The lookup key joins the member prefix with the
                                            // tool-name parameter's Name. GetValue throws
                                            // SerializationException when no value of that name
                                            // and type exists, and that exception is caught.
                                            toolNameValue = strategySerInfo.GetValue(mainToolName + SettingsData.Toolpathing.ToolParameter.ToolName.Name, typeof(string));
                                        }
                                        catch (SerializationException)
                                        {
                                            // says nothing for now...
                                        }

                                        // The first template to need a changer number sets that
                                        // entry. Later templates with the same number are not
                                        // added again.
                                        if (!toolsToGenerate.ContainsKey(currentTemplate.MainToolChangerNumber))
                                        {
                                            toolsToGenerate.Add(currentTemplate.MainToolChangerNumber, (toolNameValue != null) ? toolNameValue.ToString() : "");
                                        }
                                    }

                                    // prepToolExist is true when the template has no prepiercing,
                                    // so this runs only for a prepiercing template whose
                                    // prepiercing tool is null.
                                    if (!prepToolExist)  // only check if the template indicates that it has prepierce
                                    {
                                        try
                                        {
                                            toolNameValue = strategySerInfo.GetValue(prepToolName + SettingsData.Toolpathing.ToolParameter.ToolName.Name, typeof(string));
                                        }
                                        catch (SerializationException)
                                        {
                                        }

                                        // Uses the prepiercing changer number, which may be the
                                        // same key as a main tool entry. In that case the earlier
                                        // entry is kept.
                                        if (!toolsToGenerate.ContainsKey(currentTemplate.PrepiercingToolChangerNumber))
                                        {
                                            toolsToGenerate.Add(currentTemplate.PrepiercingToolChangerNumber, (toolNameValue != null) ? toolNameValue.ToString() : "");
                                        }
                                    }

                                }
                                else if (foundTemplateItem.Category == TemplateCategory.Fills)
                                {
                                    // Fill templates have a single tool, looked up with this
                                    // prefix. The steps follow the main tool path above.
                                    String toolName = "`tool`";

                                    SettingsData.Engraving.EngravingStrategy engravingTemplate = (SettingsData.Engraving.EngravingStrategy)foundTemplateItem.Template;

                                    // Get access to the EngravingStrategy 'serializedData', which contains
                                    // the serializationinfo.
                                    // The serializationinfo contains the object data that from the EngravingStrategy,
                                    // one of which is the required tools.
                                    strategyMembers = engravingTemplate.GetType().GetMember("serializedData",
                                        BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.FlattenHierarchy);

                                    // Even though it's now declared as field, but we still need
                                    // to 'cast' it as FieldInfo of the MemberInfo class to gain
                                    // access of its value
                                    strategyFieldInfo = (FieldInfo)strategyMembers[0];

                                    // Get the field value with the FieldInfo.GetValue method
                                    // it returns an object, which will then be casted as SerializationInfo
                                    strategySerInfo = (SerializationInfo)strategyFieldInfo.GetValue(engravingTemplate);

                                    // 1) Check if the 'tool' exists in the tool changer
                                    //
                                    // The following condition check if EngravingStrategy has its
                                    // tool defined and can be recognized by its serialization
                                    // info.
                                    bool mainToolExist = (engravingTemplate.Tool != null) ? true : false;

                                    // A missing fill tool is recorded under the engraving
                                    // template's changer number.
                                    if (!mainToolExist)
                                    {
                                        // The following try-catch block gets the object value from
                                        // the serialization info via the 'GetValue' method.
                                        // This method will try to fetch the requested value if it
                                        // can find the matching field name+type base on the parameters
                                        // supplied. Otherwise, it will throw an exception.
                                        // Because GetValue() return object, it still need to be casted
                                        // as String or the desired datatype (other reason is that strings
                                        // can't be cast normally... :/ )
                                        try
                                        {
                                            toolNameValue = strategySerInfo.GetValue(toolName + SettingsData.Toolpathing.ToolParameter.ToolName.Name, typeof(string));
                                        }
                                        catch (SerializationException)
                                        {
                                            // says nothing for now...
                                        }

                                        // The first template to need this changer number sets the
                                        // entry, as for the other tools.
                                        if (!toolsToGenerate.ContainsKey(engravingTemplate.ToolChangerNumber))
                                        {
                                            toolsToGenerate.Add(engravingTemplate.ToolChangerNumber, (toolNameValue != null) ? toolNameValue.ToString() : "");
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Missing templates are collected rather than stopping at the
                                // first, so one message lists them all.
                                missingTemplates.Add(templateName);
                            }
                        }
                        // Lists each missing template name on its own line and cancels the close.
                        // The return skips the tool report.
                        if (missingTemplates.Count > 0)
                        {
                            string msg = "Cannot proceed with the automatic toolpathing." + Environment.NewLine +
                                "The following template(s) cannot be found :" + Environment.NewLine + Environment.NewLine;

                            string missingTemplatesList = "";
                            string msgAppend = Environment.NewLine + "Please check that the toolpathing template(s) are defined.";
                            foreach (String templateName in missingTemplates)
                            {
                                missingTemplatesList += templateName + Environment.NewLine;
                            }

                            MessageBox.Show(this, msg + missingTemplatesList + msgAppend, "Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            e.Cancel = true;
                            return;
                        }
                        // Reached only when all templates were found. Each line reads as changer
                        // number, a colon and the tool name, for example "3:   " followed by the
                        // name, and the close is cancelled.
                        if (toolsToGenerate.Count > 0)
                        {
                            string msg = "Cannot proceed with the automatic toolpathing." + Environment.NewLine +
                                "The following tool(s) cannot be created from the template(s) :" + Environment.NewLine + Environment.NewLine;

                            string missingToolsList = "";
                            string msgAppend = Environment.NewLine + "Please check that the 'Tool Changer' contains above definitions.";
                            foreach (KeyValuePair<int, string> toolPair in toolsToGenerate)
                            {
                                missingToolsList += toolPair.Key + ":   " + toolPair.Value + Environment.NewLine;
                            }

                            MessageBox.Show(this, msg + missingToolsList + msgAppend, "Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            e.Cancel = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Toolpath is on but no imported layer has a template, so the close is
                    // cancelled.
                    MessageBox.Show(this, "The 'Toolpath' option is selected but no toolpathing templates have been defined for any of the imported layers." + Environment.NewLine +
                        "Please click 'Layers...' button to define the toolpathing templates for layers.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.Cancel = true;
                }
            }
        }
        #endregion
    }
}
