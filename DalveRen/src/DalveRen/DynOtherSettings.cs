/*
 * Shows a preferences dialog whose controls mirror the SettingsData.Globals_ATP values and write
 * each change back as soon as it happens, followed by a save of Settings.Default. The constructor
 * fills the template list and sets every control from the stored values. It attaches the combo box
 * handlers only at the end, so the initial selections are not written back. The Toolpath box gates
 * the Cut order, Move startpoints and Output NC boxes: while it is off they are disabled and shown
 * unchecked, and their handlers are detached around that change so the stored choices survive. The
 * cut order and direction combo boxes are enabled only while their own check box is ticked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalveRen.Properties;

namespace DalveRen
{
    public class DynOtherSettings : Form
    {
        /// <summary>
        /// Template names read from the settings store; they become the items of
        /// nestingTemplateComboBox in the same order.
        /// </summary>
        private List<string> nestingTemplates;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.CheckBox outputNCCheckBox;
        public System.Windows.Forms.GroupBox atpGroupBox;
        public System.Windows.Forms.CheckBox moveStartpointsCheckBox;
        public System.Windows.Forms.CheckBox cutOrderCheckBox;
        public System.Windows.Forms.CheckBox nestCheckBox;
        public System.Windows.Forms.CheckBox groupCheckBox;
        public System.Windows.Forms.CheckBox toolpathCheckBox;
        public System.Windows.Forms.CheckBox enableATPcheckBox;
        public System.Windows.Forms.TabControl tabControl1;
        public System.Windows.Forms.TabPage importSettingsTabPage;
        private System.Windows.Forms.ComboBox nestingTemplateComboBox;
        private System.Windows.Forms.ComboBox moveStartPointsDirectionComboBox;
        private System.Windows.Forms.ComboBox cutOrderModeComboBox;

        /// <summary>
        /// Order matters: InitializeComponent has already wired the check box handlers, so each
        /// Checked assignment below that changes a box's state runs its handler, which writes the
        /// same value back and saves.
        /// </summary>
        public DynOtherSettings()
        {
            // Must run first, since it creates the controls; Enable ATP starts checked there, so a
            // stored false fires its handler on the next assignment, which hides atpGroupBox.
            InitializeComponent();
            // The returned names are added in order; an empty list leaves the combo with no items
            // to select.
            nestingTemplates = SettingsData.Globals_ATP.ReadNestingSettings();
            foreach (string nt in nestingTemplates)
            {
                nestingTemplateComboBox.Items.Add(nt);
            }

            // initialize checkboxes
            enableATPcheckBox.Checked = SettingsData.Globals_ATP.EnableATP;
            // The designer leaves Toolpath unchecked, so a stored true changes it here and runs
            // toolpathCheckBox_CheckedChanged, which loads the dependent boxes before the branch
            // below repeats that work.
            toolpathCheckBox.Checked = SettingsData.Globals_ATP.Toolpath;
            groupCheckBox.Checked = SettingsData.Globals_ATP.Group;
            nestCheckBox.Checked = SettingsData.Globals_ATP.Nest;
            // No handler is attached to this combo yet, so setting the selection here is not
            // written back.
            nestingTemplateComboBox.SelectedItem = SettingsData.Globals_ATP.NestingTemplate;
            if (toolpathCheckBox.Checked)
            {
                cutOrderCheckBox.Enabled = true;
                cutOrderCheckBox.Checked = SettingsData.Globals_ATP.CutOrder;
                cutOrderModeComboBox.Enabled = cutOrderCheckBox.Checked;
                // An empty stored mode falls back to "Rows": stored "" shows Rows, while stored
                // "Columns" shows Columns; the fallback is only displayed, not stored, because the
                // combo handler is attached later.
                cutOrderModeComboBox.SelectedItem = SettingsData.Globals_ATP.CutOrderMode.Length > 0 ? SettingsData.Globals_ATP.CutOrderMode : "Rows";
                moveStartpointsCheckBox.Enabled = true;
                moveStartpointsCheckBox.Checked = SettingsData.Globals_ATP.MoveStartPoints;
                moveStartPointsDirectionComboBox.Enabled = moveStartpointsCheckBox.Checked;
                // Same rule as the cut order mode: an empty stored direction shows "NW", any other
                // stored value is selected as is.
                moveStartPointsDirectionComboBox.SelectedItem = SettingsData.Globals_ATP.MoveStartPointsMode.Length > 0 ? SettingsData.Globals_ATP.MoveStartPointsMode : "NW";
                outputNCCheckBox.Enabled = true;
                outputNCCheckBox.Checked = SettingsData.Globals_ATP.OutputNC;
            }
            else
            {
                // Detached so that forcing the three boxes unchecked below does not run their
                // handlers, which would overwrite the stored CutOrder, MoveStartPoints and
                // OutputNC with false.
                cutOrderCheckBox.CheckedChanged -= cutOrderCheckBox_CheckedChanged;
                moveStartpointsCheckBox.CheckedChanged -= moveStartpointsCheckBox_CheckedChanged;
                outputNCCheckBox.CheckedChanged -= outputNCCheckBox_CheckedChanged;

                cutOrderCheckBox.Enabled = false;
                cutOrderCheckBox.Checked = false;
                cutOrderModeComboBox.Enabled = cutOrderCheckBox.Checked;
                cutOrderModeComboBox.SelectedItem = SettingsData.Globals_ATP.CutOrderMode.Length > 0 ? SettingsData.Globals_ATP.CutOrderMode : "Rows";
                moveStartpointsCheckBox.Enabled = false;
                moveStartpointsCheckBox.Checked = false;
                moveStartPointsDirectionComboBox.Enabled = moveStartpointsCheckBox.Checked;
                moveStartPointsDirectionComboBox.SelectedItem = SettingsData.Globals_ATP.MoveStartPointsMode.Length > 0 ? SettingsData.Globals_ATP.MoveStartPointsMode : "NW";
                outputNCCheckBox.Enabled = false;
                outputNCCheckBox.Checked = false;

                // Reattached so that later user clicks are recorded again.
                cutOrderCheckBox.CheckedChanged += cutOrderCheckBox_CheckedChanged;
                moveStartpointsCheckBox.CheckedChanged += moveStartpointsCheckBox_CheckedChanged;
                outputNCCheckBox.CheckedChanged += outputNCCheckBox_CheckedChanged;
            }

            // Writes the current box states back to the settings; this is skipped while Toolpath
            // is off, so the stored choices for all three are kept.
            if (toolpathCheckBox.Checked)
            {
                SettingsData.Globals_ATP.CutOrder = cutOrderCheckBox.Checked;
                SettingsData.Globals_ATP.MoveStartPoints = moveStartpointsCheckBox.Checked;
                SettingsData.Globals_ATP.OutputNC = outputNCCheckBox.Checked;
            }

            SaveSettings();

            // Attached only now so that the SelectedItem assignments above, including the
            // fallbacks, are not stored; from here on each user selection is stored and saved.
            moveStartPointsDirectionComboBox.SelectedIndexChanged += moveStartPointsDirectionComboBox_SelectedIndexChanged;
            cutOrderModeComboBox.SelectedIndexChanged += cutOrderModeComboBox_SelectedIndexChanged;
            nestingTemplateComboBox.SelectedIndexChanged += nestingTemplateComboBox_SelectedIndexChanged;
        }
        /// <summary>
        /// Persists the user-scoped Settings.Default values; every handler calls it, so each change
        /// is saved as soon as it is made.
        /// </summary>
        private void SaveSettings()
        {
            Settings.Default.Save();
        }
        /// <summary>
        /// Only visibility changes here; the boxes inside the group keep their checked state and
        /// their stored values.
        /// </summary>
        private void enableATPcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            this.atpGroupBox.Visible = cb.Checked;

            SettingsData.Globals_ATP.EnableATP = cb.Checked;

            SaveSettings();
        }

        private void toolpathCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            SettingsData.Globals_ATP.Toolpath = cb.Checked;
            // Turning Toolpath back on restores each dependent box from the values preserved while
            // it was off, e.g. a stored CutOrder of true re-checks Cut order and enables its mode
            // combo.
            if (cb.Checked)
            {
                cutOrderCheckBox.Enabled = true;
                cutOrderCheckBox.Checked = SettingsData.Globals_ATP.CutOrder;
                cutOrderModeComboBox.Enabled = cutOrderCheckBox.Checked;
                // Unlike the constructor, this path has no fallback for an empty stored mode.
                cutOrderModeComboBox.SelectedItem = SettingsData.Globals_ATP.CutOrderMode;
                moveStartpointsCheckBox.Enabled = true;
                moveStartpointsCheckBox.Checked = SettingsData.Globals_ATP.MoveStartPoints;
                moveStartPointsDirectionComboBox.Enabled = moveStartpointsCheckBox.Checked;
                moveStartPointsDirectionComboBox.SelectedItem = SettingsData.Globals_ATP.MoveStartPointsMode;
                outputNCCheckBox.Enabled = true;
                outputNCCheckBox.Checked = SettingsData.Globals_ATP.OutputNC;
            }
            else
            {
                // The combo SelectedIndexChanged handlers are detached too, so reassigning the
                // stored modes while disabling neither stores nor saves anything; all five
                // handlers are reattached afterwards.
                cutOrderCheckBox.CheckedChanged -= cutOrderCheckBox_CheckedChanged;
                moveStartpointsCheckBox.CheckedChanged -= moveStartpointsCheckBox_CheckedChanged;
                outputNCCheckBox.CheckedChanged -= outputNCCheckBox_CheckedChanged;
                moveStartPointsDirectionComboBox.SelectedIndexChanged -= moveStartPointsDirectionComboBox_SelectedIndexChanged;
                cutOrderModeComboBox.SelectedIndexChanged -= cutOrderModeComboBox_SelectedIndexChanged;

                cutOrderCheckBox.Enabled = false;
                cutOrderCheckBox.Checked = false;
                cutOrderModeComboBox.Enabled = cutOrderCheckBox.Checked;
                cutOrderModeComboBox.SelectedItem = SettingsData.Globals_ATP.CutOrderMode;
                moveStartpointsCheckBox.Enabled = false;
                moveStartpointsCheckBox.Checked = false;
                moveStartPointsDirectionComboBox.Enabled = moveStartpointsCheckBox.Checked;
                moveStartPointsDirectionComboBox.SelectedItem = SettingsData.Globals_ATP.MoveStartPointsMode;
                outputNCCheckBox.Enabled = false;
                outputNCCheckBox.Checked = false;

                cutOrderCheckBox.CheckedChanged += cutOrderCheckBox_CheckedChanged;
                moveStartpointsCheckBox.CheckedChanged += moveStartpointsCheckBox_CheckedChanged;
                outputNCCheckBox.CheckedChanged += outputNCCheckBox_CheckedChanged;
                moveStartPointsDirectionComboBox.SelectedIndexChanged += moveStartPointsDirectionComboBox_SelectedIndexChanged;
                cutOrderModeComboBox.SelectedIndexChanged += cutOrderModeComboBox_SelectedIndexChanged;
            }

            SaveSettings();
        }

        private void groupCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            SettingsData.Globals_ATP.Group = cb.Checked;

            SaveSettings();
        }

        private void nestCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            SettingsData.Globals_ATP.Nest = cb.Checked;

            SaveSettings();
        }

        /// <summary>
        /// Keeps the mode combo usable only while Cut order is ticked, matching the state the
        /// constructor sets up.
        /// </summary>
        private void cutOrderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            SettingsData.Globals_ATP.CutOrder = cb.Checked;
            cutOrderModeComboBox.Enabled = cb.Checked;

            SaveSettings();
        }

        private void moveStartpointsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;

            SettingsData.Globals_ATP.MoveStartPoints = cb.Checked;
            // Keeps the direction combo usable only while Move startpoints is ticked.
            moveStartPointsDirectionComboBox.Enabled = cb.Checked;

            SaveSettings();
        }

        private void outputNCCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            SettingsData.Globals_ATP.OutputNC = cb.Checked;

            SaveSettings();
        }

        /// <summary>
        /// Runs only for selections made after construction, because the constructor attaches it
        /// last; it stores the text of the chosen item.
        /// </summary>
        private void nestingTemplateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            SettingsData.Globals_ATP.NestingTemplate = comboBox.SelectedItem.ToString();

            SaveSettings();
        }

        /// <summary>
        /// Besides user choices, this also runs when toolpathCheckBox_CheckedChanged re-enables
        /// Toolpath and the reassigned stored mode changes the selection.
        /// </summary>
        private void cutOrderModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            SettingsData.Globals_ATP.CutOrderMode = comboBox.SelectedItem.ToString();

            SaveSettings();
        }

        private void moveStartPointsDirectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;

            SettingsData.Globals_ATP.MoveStartPointsMode = comboBox.SelectedItem.ToString();

            SaveSettings();
        }

        /// <summary>
        /// Releases the designer component container, when present, before the base form's own
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the dialog layout and wires CheckedChanged for all seven check boxes but no
        /// SelectedIndexChanged handlers. The starting states, Enable ATP checked and Toolpath
        /// unchecked, decide which constructor assignments fire handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.importSettingsTabPage = new System.Windows.Forms.TabPage();
            this.atpGroupBox = new System.Windows.Forms.GroupBox();
            this.moveStartPointsDirectionComboBox = new System.Windows.Forms.ComboBox();
            this.cutOrderModeComboBox = new System.Windows.Forms.ComboBox();
            this.nestingTemplateComboBox = new System.Windows.Forms.ComboBox();
            this.outputNCCheckBox = new System.Windows.Forms.CheckBox();
            this.moveStartpointsCheckBox = new System.Windows.Forms.CheckBox();
            this.cutOrderCheckBox = new System.Windows.Forms.CheckBox();
            this.nestCheckBox = new System.Windows.Forms.CheckBox();
            this.groupCheckBox = new System.Windows.Forms.CheckBox();
            this.toolpathCheckBox = new System.Windows.Forms.CheckBox();
            this.enableATPcheckBox = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.importSettingsTabPage.SuspendLayout();
            this.atpGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.importSettingsTabPage);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(465, 286);
            this.tabControl1.TabIndex = 0;
            // 
            // importSettingsTabPage
            // 
            this.importSettingsTabPage.Controls.Add(this.atpGroupBox);
            this.importSettingsTabPage.Controls.Add(this.enableATPcheckBox);
            this.importSettingsTabPage.Location = new System.Drawing.Point(4, 22);
            this.importSettingsTabPage.Name = "importSettingsTabPage";
            this.importSettingsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.importSettingsTabPage.Size = new System.Drawing.Size(457, 260);
            this.importSettingsTabPage.TabIndex = 0;
            this.importSettingsTabPage.Text = "Import Settings";
            this.importSettingsTabPage.UseVisualStyleBackColor = true;
            // 
            // atpGroupBox
            // 
            this.atpGroupBox.Controls.Add(this.moveStartPointsDirectionComboBox);
            this.atpGroupBox.Controls.Add(this.cutOrderModeComboBox);
            this.atpGroupBox.Controls.Add(this.nestingTemplateComboBox);
            this.atpGroupBox.Controls.Add(this.outputNCCheckBox);
            this.atpGroupBox.Controls.Add(this.moveStartpointsCheckBox);
            this.atpGroupBox.Controls.Add(this.cutOrderCheckBox);
            this.atpGroupBox.Controls.Add(this.nestCheckBox);
            this.atpGroupBox.Controls.Add(this.groupCheckBox);
            this.atpGroupBox.Controls.Add(this.toolpathCheckBox);
            this.atpGroupBox.Location = new System.Drawing.Point(232, 40);
            this.atpGroupBox.Name = "atpGroupBox";
            this.atpGroupBox.Size = new System.Drawing.Size(219, 167);
            this.atpGroupBox.TabIndex = 6;
            this.atpGroupBox.TabStop = false;
            this.atpGroupBox.Text = "ATP default values";
            // 
            // moveStartPointsDirectionComboBox
            // 
            this.moveStartPointsDirectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.moveStartPointsDirectionComboBox.FormattingEnabled = true;
            this.moveStartPointsDirectionComboBox.Items.AddRange(new object[] {
            "N",
            "S",
            "E",
            "W",
            "NE",
            "NW",
            "SE",
            "SW"});
            this.moveStartPointsDirectionComboBox.Location = new System.Drawing.Point(117, 115);
            this.moveStartPointsDirectionComboBox.Name = "moveStartPointsDirectionComboBox";
            this.moveStartPointsDirectionComboBox.Size = new System.Drawing.Size(96, 21);
            this.moveStartPointsDirectionComboBox.TabIndex = 8;
            // 
            // cutOrderModeComboBox
            // 
            this.cutOrderModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cutOrderModeComboBox.FormattingEnabled = true;
            this.cutOrderModeComboBox.Items.AddRange(new object[] {
            "Rows",
            "Columns"});
            this.cutOrderModeComboBox.Location = new System.Drawing.Point(81, 89);
            this.cutOrderModeComboBox.Name = "cutOrderModeComboBox";
            this.cutOrderModeComboBox.Size = new System.Drawing.Size(132, 21);
            this.cutOrderModeComboBox.TabIndex = 7;
            // 
            // nestingTemplateComboBox
            // 
            this.nestingTemplateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.nestingTemplateComboBox.FormattingEnabled = true;
            this.nestingTemplateComboBox.Location = new System.Drawing.Point(81, 63);
            this.nestingTemplateComboBox.Name = "nestingTemplateComboBox";
            this.nestingTemplateComboBox.Size = new System.Drawing.Size(132, 21);
            this.nestingTemplateComboBox.TabIndex = 6;
            // 
            // outputNCCheckBox
            // 
            this.outputNCCheckBox.AutoSize = true;
            this.outputNCCheckBox.Location = new System.Drawing.Point(6, 139);
            this.outputNCCheckBox.Name = "outputNCCheckBox";
            this.outputNCCheckBox.Size = new System.Drawing.Size(76, 17);
            this.outputNCCheckBox.TabIndex = 5;
            this.outputNCCheckBox.Text = "Output NC";
            this.outputNCCheckBox.UseVisualStyleBackColor = true;
            this.outputNCCheckBox.CheckedChanged += new System.EventHandler(this.outputNCCheckBox_CheckedChanged);
            // 
            // moveStartpointsCheckBox
            // 
            this.moveStartpointsCheckBox.AutoSize = true;
            this.moveStartpointsCheckBox.Location = new System.Drawing.Point(6, 115);
            this.moveStartpointsCheckBox.Name = "moveStartpointsCheckBox";
            this.moveStartpointsCheckBox.Size = new System.Drawing.Size(104, 17);
            this.moveStartpointsCheckBox.TabIndex = 4;
            this.moveStartpointsCheckBox.Text = "Move startpoints";
            this.moveStartpointsCheckBox.UseVisualStyleBackColor = true;
            this.moveStartpointsCheckBox.CheckedChanged += new System.EventHandler(this.moveStartpointsCheckBox_CheckedChanged);
            // 
            // cutOrderCheckBox
            // 
            this.cutOrderCheckBox.AutoSize = true;
            this.cutOrderCheckBox.Location = new System.Drawing.Point(6, 91);
            this.cutOrderCheckBox.Name = "cutOrderCheckBox";
            this.cutOrderCheckBox.Size = new System.Drawing.Size(69, 17);
            this.cutOrderCheckBox.TabIndex = 3;
            this.cutOrderCheckBox.Text = "Cut order";
            this.cutOrderCheckBox.UseVisualStyleBackColor = true;
            this.cutOrderCheckBox.CheckedChanged += new System.EventHandler(this.cutOrderCheckBox_CheckedChanged);
            // 
            // nestCheckBox
            // 
            this.nestCheckBox.AutoSize = true;
            this.nestCheckBox.Location = new System.Drawing.Point(6, 67);
            this.nestCheckBox.Name = "nestCheckBox";
            this.nestCheckBox.Size = new System.Drawing.Size(48, 17);
            this.nestCheckBox.TabIndex = 2;
            this.nestCheckBox.Text = "Nest";
            this.nestCheckBox.UseVisualStyleBackColor = true;
            this.nestCheckBox.CheckedChanged += new System.EventHandler(this.nestCheckBox_CheckedChanged);
            // 
            // groupCheckBox
            // 
            this.groupCheckBox.AutoSize = true;
            this.groupCheckBox.Location = new System.Drawing.Point(6, 43);
            this.groupCheckBox.Name = "groupCheckBox";
            this.groupCheckBox.Size = new System.Drawing.Size(55, 17);
            this.groupCheckBox.TabIndex = 1;
            this.groupCheckBox.Text = "Group";
            this.groupCheckBox.UseVisualStyleBackColor = true;
            this.groupCheckBox.CheckedChanged += new System.EventHandler(this.groupCheckBox_CheckedChanged);
            // 
            // toolpathCheckBox
            // 
            this.toolpathCheckBox.AutoSize = true;
            this.toolpathCheckBox.Location = new System.Drawing.Point(6, 19);
            this.toolpathCheckBox.Name = "toolpathCheckBox";
            this.toolpathCheckBox.Size = new System.Drawing.Size(68, 17);
            this.toolpathCheckBox.TabIndex = 0;
            this.toolpathCheckBox.Text = "Toolpath";
            this.toolpathCheckBox.UseVisualStyleBackColor = true;
            this.toolpathCheckBox.CheckedChanged += new System.EventHandler(this.toolpathCheckBox_CheckedChanged);
            // 
            // enableATPcheckBox
            // 
            this.enableATPcheckBox.AutoSize = true;
            this.enableATPcheckBox.Checked = true;
            this.enableATPcheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.enableATPcheckBox.Location = new System.Drawing.Point(238, 17);
            this.enableATPcheckBox.Name = "enableATPcheckBox";
            this.enableATPcheckBox.Size = new System.Drawing.Size(83, 17);
            this.enableATPcheckBox.TabIndex = 5;
            this.enableATPcheckBox.Text = "Enable ATP";
            this.enableATPcheckBox.UseVisualStyleBackColor = true;
            this.enableATPcheckBox.CheckedChanged += new System.EventHandler(this.enableATPcheckBox_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(236, 292);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 22);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(150, 292);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 22);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // DynOtherSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(467, 319);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "DynOtherSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Preferences";
            this.tabControl1.ResumeLayout(false);
            this.importSettingsTabPage.ResumeLayout(false);
            this.importSettingsTabPage.PerformLayout();
            this.atpGroupBox.ResumeLayout(false);
            this.atpGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
