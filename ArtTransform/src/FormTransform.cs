/*
 * Runs as a tool module hosted in an MDI parent window: on Load it hands its Transform toolbar and
 * module button to the parent and looks up the parent's public methods by reflection. It edits the
 * selection of a shared ArtTSDataBase (move, rotate, linear and array copy, delete, cleanup,
 * hierarchy, grouping, contour reversal). Work arrives either from toolbar and menu clicks or as
 * text commands through Execute, which buffers tokens in @params until a command word completes
 * them. SetDataBase must be called before any command that uses sortingTool, and Load, which needs
 * MdiParent, must run before anything touching displayWindow, selectWindow or the host methods.
 * RefreshExtents turns the current selection into the XSel/YSel box that the dialogs, reference
 * points and array gaps rely on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using SettingsData;
using DataTools;
using System.Linq;
using CaldaRen;
using CaldaRen.DelegateTypes;
using ArtDataSet;
using ArtGeometry;

namespace ArtTransform
{
    public class FormTransform: Form
    {
        private System.ComponentModel.IContainer components;
		private ToolStripButton buttonCopy;
		private ToolStripButton buttonArray;
		private ToolStripButton deleteButton;
        private ToolStripButton rotateSelectedButton;
        private ToolStrip transformToolbar;
        private ToolStripButton buttonMove;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton cleanupButton;
        private ToolStripButton reverseOCDirectionToolStripButton;
        private ToolStripButton hierarchyButton;
        private ToolStripButton removeHeirarchyToolStripButton;
        private ToolStrip modulesToolbar;
        private ToolStripButton buttonTransform;
        private ToolStripMenuItem rotateSelectedToolStripMenuItem;
        private ToolStripMenuItem copySelectedToolStripMenuItem;
        private ToolStripMenuItem arrayToolStripMenuItem;
        private MenuStrip mainMenu1;
        private ToolStripMenuItem transformToolStripMenuItem;
        private ToolStripMenuItem moveSelectedToolStripMenuItem;
        private ToolStripMenuItem deleteSelectedToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem cleanupToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem hierarchyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem groupToolStripMenuItem;
        private ToolStripMenuItem unGroupToolStripMenuItem;
        private ToolStripComboBox layerToolStripComboBox;
        private ToolStripMenuItem deleteHierarchyToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem reverseOpenContoursToolStripMenuItem;
        private ToolStripButton groupToolStripButton;
        private ToolStripButton ungroupToolStripButton;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem negateToolStripMenuItem;
        private ToolStripButton negateToolStripButton;
		
        /// <summary>
        /// Set while UpdateLayerComboBox writes the layer box text, so
        /// layerToolStripComboBox_TextUpdate can tell its own writes from user edits and skip
        /// reassigning layers.
        /// </summary>
        private bool _internalLayerComboBoxUpdate = false;
        /// <summary>
        /// Entity IDs of holes and open contours collected by CatchRemoveHeirarchyDeselections
        /// during RemoveHeirarchy, then reselected once the removals finish; cleared at the start
        /// of each run.
        /// </summary>
        private List<int> deselectedHoles = new List<int>();
		
		/// <summary>
		/// Last percentage pushed to the host progress bar; reset before each copy loop so the bar
		/// is only updated when the value rises.
		/// </summary>
		private int highestPercentageReached = 0;        

		/// <summary>
		/// The data set every operation reads and edits; the constructor creates a default one,
		/// which SetDataBase replaces with the shared instance.
		/// </summary>
		ArtTSDataBase m_pdataSet;

		#region External memebers

        /// <summary>
        /// Handles to public instance methods of the MDI parent, filled by
        /// GetRefsToExternalFunctions; they stay null until the form has loaded, and invoking a
        /// null handle throws.
        /// </summary>
        MethodInfo _ShowCommandInfo;
        MethodInfo _AddNewToolbar;
        MethodInfo _AddModulesToolbarButton;
        MethodInfo _Execute;
        MethodInfo _GetModuleFunction;
        MethodInfo _GetModuleWindow;
        MethodInfo _ActivateModule;
        /// <summary>
        /// The display and selection module windows, fetched from the parent by the keys "VIEW" and
        /// "SELECT"; display refresh, camera freezing and selection refresh all go through them.
        /// </summary>
        public ArtDisplay.FormDisplay displayWindow;
        ArtSelect.FormSelect selectWindow;

        #endregion

        #region local members

        /// <summary>
        /// Command word that mouse events are mapped onto in Execute; cleared by CANCEL and by the
        /// hierarchy and group commands.
        /// </summary>
        string activeFunction;
        /// <summary>
        /// Last mouse event word seen by Execute, or empty after any other command word.
        /// </summary>
        string mouseAction;
        /// <summary>
        /// Token buffer for Execute; it always ends with an empty-string entry, which Execute drops
        /// before appending new tokens and then restores.
        /// </summary>
        ArrayList @params;
        /// <summary>
        /// Axis-aligned bounds of the current selection, written only by RefreshExtents; if the
        /// selection is empty they keep their previous values.
        /// </summary>
        public double XSelMin = 0; // SELECTION minimum X and y coords
        public double XSelMax = 0;
        public double YSelMin = 0;
        public double YSelMax = 0;
        /// <summary>
        /// Midpoints of the selection bounds, recomputed together with them in RefreshExtents.
        /// </summary>
        double XSelctr;
        double YSelctr;

        /// <summary>
        /// Created in SetDataBase around the same data set; cleanup, hierarchy arrangement and
        /// label grouping all run through it.
        /// </summary>
        SortingTool sortingTool;

        #endregion

        #region External methods

        /// <summary>
        /// Host status-text and progress-bar methods, used by the copy loops; null until
        /// GetRefsToExternalFunctions runs.
        /// </summary>
        MethodInfo _ShowStatusText;
        MethodInfo _ShowProgressBar;
        MethodInfo _UpdateProgressBar;

        #endregion

        /// <summary>
        /// Standard Form disposal; the designer container is released only on an explicit dispose,
        /// not from the finaliser.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the hidden host form, its Transform toolbar, the vertical modules toolbar and the
        /// Transform menu. Toolbar buttons and menu items share click handlers, so each operation
        /// behaves the same from either place. The menu item uses MergeAction.Insert at MergeIndex
        /// 3, so WinForms inserts the Transform menu at position 3 of the parent's menu on MDI
        /// merge. The form is disabled and placed at (10000, 10000) with a manual start position,
        /// keeping it off screen while its strips are shown by the parent.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTransform));
            this.buttonCopy = new System.Windows.Forms.ToolStripButton();
            this.buttonArray = new System.Windows.Forms.ToolStripButton();
            this.deleteButton = new System.Windows.Forms.ToolStripButton();
            this.rotateSelectedButton = new System.Windows.Forms.ToolStripButton();
            this.transformToolbar = new System.Windows.Forms.ToolStrip();
            this.buttonMove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cleanupButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.hierarchyButton = new System.Windows.Forms.ToolStripButton();
            this.removeHeirarchyToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.groupToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ungroupToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.reverseOCDirectionToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.negateToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.layerToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.modulesToolbar = new System.Windows.Forms.ToolStrip();
            this.buttonTransform = new System.Windows.Forms.ToolStripButton();
            this.rotateSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copySelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arrayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu1 = new System.Windows.Forms.MenuStrip();
            this.transformToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cleanupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.hierarchyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteHierarchyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.groupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.reverseOpenContoursToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.negateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transformToolbar.SuspendLayout();
            this.modulesToolbar.SuspendLayout();
            this.mainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCopy
            // 
            this.buttonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonCopy.Image = ((System.Drawing.Image)(resources.GetObject("buttonCopy.Image")));
            this.buttonCopy.ImageTransparentColor = System.Drawing.Color.Silver;
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(23, 22);
            this.buttonCopy.Text = "Linear Copy";
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonArray
            // 
            this.buttonArray.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonArray.Image = ((System.Drawing.Image)(resources.GetObject("buttonArray.Image")));
            this.buttonArray.ImageTransparentColor = System.Drawing.Color.Silver;
            this.buttonArray.Name = "buttonArray";
            this.buttonArray.Size = new System.Drawing.Size(23, 24);
            this.buttonArray.Text = "Array Copy";
            this.buttonArray.Click += new System.EventHandler(this.buttonArray_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteButton.Image")));
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(23, 24);
            this.deleteButton.Text = "Delete";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // rotateSelectedButton
            // 
            this.rotateSelectedButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.rotateSelectedButton.Image = ((System.Drawing.Image)(resources.GetObject("rotateSelectedButton.Image")));
            this.rotateSelectedButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.rotateSelectedButton.Name = "rotateSelectedButton";
            this.rotateSelectedButton.Size = new System.Drawing.Size(23, 24);
            this.rotateSelectedButton.Text = "Rotate";
            this.rotateSelectedButton.Click += new System.EventHandler(this.rotateSelectedButton_Click);
            // 
            // transformToolbar
            // 
            this.transformToolbar.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.transformToolbar.Dock = System.Windows.Forms.DockStyle.None;
            this.transformToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonMove,
            this.rotateSelectedButton,
            this.buttonCopy,
            this.buttonArray,
            this.deleteButton,
            this.toolStripSeparator1,
            this.cleanupButton,
            this.toolStripSeparator8,
            this.hierarchyButton,
            this.removeHeirarchyToolStripButton,
            this.toolStripSeparator7,
            this.groupToolStripButton,
            this.ungroupToolStripButton,
            this.toolStripSeparator3,
            this.reverseOCDirectionToolStripButton,
            this.negateToolStripButton,
            this.layerToolStripComboBox});
            this.transformToolbar.Location = new System.Drawing.Point(85, 25);
            this.transformToolbar.Name = "transformToolbar";
            this.transformToolbar.Size = new System.Drawing.Size(466, 25);
            this.transformToolbar.TabIndex = 28;
            this.transformToolbar.Text = "Transform Toolbar";
            // 
            // buttonMove
            // 
            this.buttonMove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonMove.Image = ((System.Drawing.Image)(resources.GetObject("buttonMove.Image")));
            this.buttonMove.ImageTransparentColor = System.Drawing.Color.Silver;
            this.buttonMove.Name = "buttonMove";
            this.buttonMove.Size = new System.Drawing.Size(23, 24);
            this.buttonMove.Text = "Move";
            this.buttonMove.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // cleanupButton
            // 
            this.cleanupButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cleanupButton.Image = ((System.Drawing.Image)(resources.GetObject("cleanupButton.Image")));
            this.cleanupButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.cleanupButton.Name = "cleanupButton";
            this.cleanupButton.Size = new System.Drawing.Size(23, 24);
            this.cleanupButton.Text = "Cleanup";
            this.cleanupButton.Click += new System.EventHandler(this.cleanupButton_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 27);
            // 
            // hierarchyButton
            // 
            this.hierarchyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.hierarchyButton.Image = ((System.Drawing.Image)(resources.GetObject("hierarchyButton.Image")));
            this.hierarchyButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.hierarchyButton.Name = "hierarchyButton";
            this.hierarchyButton.Size = new System.Drawing.Size(23, 24);
            this.hierarchyButton.Text = "Create Hierarchy";
            this.hierarchyButton.Click += new System.EventHandler(this.hierarchyButton_Click);
            // 
            // removeHeirarchyToolStripButton
            // 
            this.removeHeirarchyToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.removeHeirarchyToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("removeHeirarchyToolStripButton.Image")));
            this.removeHeirarchyToolStripButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.removeHeirarchyToolStripButton.Name = "removeHeirarchyToolStripButton";
            this.removeHeirarchyToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.removeHeirarchyToolStripButton.Text = "Remove Hierarchy";
            this.removeHeirarchyToolStripButton.Click += new System.EventHandler(this.removeHeirarchyToolStripButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 27);
            // 
            // groupToolStripButton
            // 
            this.groupToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.groupToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("groupToolStripButton.Image")));
            this.groupToolStripButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.groupToolStripButton.Name = "groupToolStripButton";
            this.groupToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.groupToolStripButton.Text = "Group";
            this.groupToolStripButton.Click += new System.EventHandler(this.groupToolStripMenuItem_Click);
            // 
            // ungroupToolStripButton
            // 
            this.ungroupToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ungroupToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("ungroupToolStripButton.Image")));
            this.ungroupToolStripButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.ungroupToolStripButton.Name = "ungroupToolStripButton";
            this.ungroupToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.ungroupToolStripButton.Text = "Ungroup";
            this.ungroupToolStripButton.Click += new System.EventHandler(this.unGroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // reverseOCDirectionToolStripButton
            // 
            this.reverseOCDirectionToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.reverseOCDirectionToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("reverseOCDirectionToolStripButton.Image")));
            this.reverseOCDirectionToolStripButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.reverseOCDirectionToolStripButton.Name = "reverseOCDirectionToolStripButton";
            this.reverseOCDirectionToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.reverseOCDirectionToolStripButton.Text = "Reverse Open Contours";
            this.reverseOCDirectionToolStripButton.Click += new System.EventHandler(this.reverseOCDirectionToolStripButton_Click);
            // 
            // negateToolStripButton
            // 
            this.negateToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.negateToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("negateToolStripButton.Image")));
            this.negateToolStripButton.ImageTransparentColor = System.Drawing.Color.Silver;
            this.negateToolStripButton.Name = "negateToolStripButton";
            this.negateToolStripButton.Size = new System.Drawing.Size(23, 24);
            this.negateToolStripButton.Text = "Invert Shapes";
            this.negateToolStripButton.Click += new System.EventHandler(this.negateToolStripMenuItem_Click);
            // 
            // layerToolStripComboBox
            // 
            this.layerToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.layerToolStripComboBox.Name = "layerToolStripComboBox";
            this.layerToolStripComboBox.Size = new System.Drawing.Size(121, 27);
            this.layerToolStripComboBox.ToolTipText = "Layer";
            this.layerToolStripComboBox.Visible = false;
            this.layerToolStripComboBox.TextUpdate += new System.EventHandler(this.layerToolStripComboBox_TextUpdate);
            // 
            // modulesToolbar
            // 
            this.modulesToolbar.Dock = System.Windows.Forms.DockStyle.Left;
            this.modulesToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonTransform});
            this.modulesToolbar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.modulesToolbar.Location = new System.Drawing.Point(0, 24);
            this.modulesToolbar.Name = "modulesToolbar";
            this.modulesToolbar.Size = new System.Drawing.Size(24, 249);
            this.modulesToolbar.TabIndex = 4;
            this.modulesToolbar.Text = "Modules";
            // 
            // buttonTransform
            // 
            this.buttonTransform.CheckOnClick = true;
            this.buttonTransform.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buttonTransform.Image = ((System.Drawing.Image)(resources.GetObject("buttonTransform.Image")));
            this.buttonTransform.ImageTransparentColor = System.Drawing.Color.Silver;
            this.buttonTransform.Name = "buttonTransform";
            this.buttonTransform.Size = new System.Drawing.Size(21, 20);
            this.buttonTransform.Text = "Transformations";
            // 
            // rotateSelectedToolStripMenuItem
            // 
            this.rotateSelectedToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("rotateSelectedToolStripMenuItem.Image")));
            this.rotateSelectedToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.rotateSelectedToolStripMenuItem.Name = "rotateSelectedToolStripMenuItem";
            this.rotateSelectedToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.rotateSelectedToolStripMenuItem.Text = "&Rotate...";
            this.rotateSelectedToolStripMenuItem.Click += new System.EventHandler(this.rotateSelectedButton_Click);
            // 
            // copySelectedToolStripMenuItem
            // 
            this.copySelectedToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copySelectedToolStripMenuItem.Image")));
            this.copySelectedToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.copySelectedToolStripMenuItem.Name = "copySelectedToolStripMenuItem";
            this.copySelectedToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.copySelectedToolStripMenuItem.Text = "&Linear Copy...";
            this.copySelectedToolStripMenuItem.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // arrayToolStripMenuItem
            // 
            this.arrayToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("arrayToolStripMenuItem.Image")));
            this.arrayToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.arrayToolStripMenuItem.Name = "arrayToolStripMenuItem";
            this.arrayToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.arrayToolStripMenuItem.Text = "&Array Copy...";
            this.arrayToolStripMenuItem.Click += new System.EventHandler(this.arrayToolStripMenuItem_Click);
            // 
            // mainMenu1
            // 
            this.mainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.transformToolStripMenuItem});
            this.mainMenu1.Location = new System.Drawing.Point(0, 0);
            this.mainMenu1.Name = "mainMenu1";
            this.mainMenu1.Size = new System.Drawing.Size(632, 24);
            this.mainMenu1.TabIndex = 3;
            this.mainMenu1.Text = "menuStrip1";
            // 
            // transformToolStripMenuItem
            // 
            this.transformToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveSelectedToolStripMenuItem,
            this.rotateSelectedToolStripMenuItem,
            this.copySelectedToolStripMenuItem,
            this.arrayToolStripMenuItem,
            this.deleteSelectedToolStripMenuItem,
            this.toolStripSeparator5,
            this.cleanupToolStripMenuItem,
            this.toolStripSeparator6,
            this.hierarchyToolStripMenuItem,
            this.deleteHierarchyToolStripMenuItem,
            this.toolStripSeparator4,
            this.groupToolStripMenuItem,
            this.unGroupToolStripMenuItem,
            this.toolStripSeparator2,
            this.reverseOpenContoursToolStripMenuItem,
            this.negateToolStripMenuItem});
            this.transformToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.transformToolStripMenuItem.MergeIndex = 3;
            this.transformToolStripMenuItem.Name = "transformToolStripMenuItem";
            this.transformToolStripMenuItem.Size = new System.Drawing.Size(74, 20);
            this.transformToolStripMenuItem.Text = "&Transform";
            // 
            // moveSelectedToolStripMenuItem
            // 
            this.moveSelectedToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("moveSelectedToolStripMenuItem.Image")));
            this.moveSelectedToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.moveSelectedToolStripMenuItem.Name = "moveSelectedToolStripMenuItem";
            this.moveSelectedToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.moveSelectedToolStripMenuItem.Text = "&Move...";
            this.moveSelectedToolStripMenuItem.Click += new System.EventHandler(this.buttonMove_Click);
            // 
            // deleteSelectedToolStripMenuItem
            // 
            this.deleteSelectedToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteSelectedToolStripMenuItem.Image")));
            this.deleteSelectedToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.deleteSelectedToolStripMenuItem.Name = "deleteSelectedToolStripMenuItem";
            this.deleteSelectedToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteSelectedToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.deleteSelectedToolStripMenuItem.Text = "&Delete";
            this.deleteSelectedToolStripMenuItem.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(209, 6);
            // 
            // cleanupToolStripMenuItem
            // 
            this.cleanupToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("cleanupToolStripMenuItem.Image")));
            this.cleanupToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.cleanupToolStripMenuItem.Name = "cleanupToolStripMenuItem";
            this.cleanupToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.cleanupToolStripMenuItem.Text = "&Cleanup";
            this.cleanupToolStripMenuItem.Click += new System.EventHandler(this.cleanupButton_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(209, 6);
            // 
            // hierarchyToolStripMenuItem
            // 
            this.hierarchyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("hierarchyToolStripMenuItem.Image")));
            this.hierarchyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.hierarchyToolStripMenuItem.Name = "hierarchyToolStripMenuItem";
            this.hierarchyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
            this.hierarchyToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.hierarchyToolStripMenuItem.Text = "Create &Hierarchy";
            this.hierarchyToolStripMenuItem.Click += new System.EventHandler(this.hierarchyButton_Click);
            // 
            // deleteHierarchyToolStripMenuItem
            // 
            this.deleteHierarchyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteHierarchyToolStripMenuItem.Image")));
            this.deleteHierarchyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.deleteHierarchyToolStripMenuItem.Name = "deleteHierarchyToolStripMenuItem";
            this.deleteHierarchyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.deleteHierarchyToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.deleteHierarchyToolStripMenuItem.Text = "R&emove Hierarchy";
            this.deleteHierarchyToolStripMenuItem.Click += new System.EventHandler(this.removeHeirarchyToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(209, 6);
            // 
            // groupToolStripMenuItem
            // 
            this.groupToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("groupToolStripMenuItem.Image")));
            this.groupToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.groupToolStripMenuItem.Name = "groupToolStripMenuItem";
            this.groupToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
            this.groupToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.groupToolStripMenuItem.Text = "&Group";
            this.groupToolStripMenuItem.Click += new System.EventHandler(this.groupToolStripMenuItem_Click);
            // 
            // unGroupToolStripMenuItem
            // 
            this.unGroupToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("unGroupToolStripMenuItem.Image")));
            this.unGroupToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.unGroupToolStripMenuItem.Name = "unGroupToolStripMenuItem";
            this.unGroupToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.U)));
            this.unGroupToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.unGroupToolStripMenuItem.Text = "&Ungroup";
            this.unGroupToolStripMenuItem.Click += new System.EventHandler(this.unGroupToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(209, 6);
            // 
            // reverseOpenContoursToolStripMenuItem
            // 
            this.reverseOpenContoursToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("reverseOpenContoursToolStripMenuItem.Image")));
            this.reverseOpenContoursToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.reverseOpenContoursToolStripMenuItem.Name = "reverseOpenContoursToolStripMenuItem";
            this.reverseOpenContoursToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.reverseOpenContoursToolStripMenuItem.Text = "Re&verse Open Contours";
            this.reverseOpenContoursToolStripMenuItem.Click += new System.EventHandler(this.reverseOCDirectionToolStripButton_Click);
            // 
            // negateToolStripMenuItem
            // 
            this.negateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("negateToolStripMenuItem.Image")));
            this.negateToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Silver;
            this.negateToolStripMenuItem.Name = "negateToolStripMenuItem";
            this.negateToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.negateToolStripMenuItem.Text = "&Invert Shapes";
            this.negateToolStripMenuItem.Click += new System.EventHandler(this.negateToolStripMenuItem_Click);
            // 
            // FormTransform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 273);
            this.Controls.Add(this.transformToolbar);
            this.Controls.Add(this.modulesToolbar);
            this.Controls.Add(this.mainMenu1);
            this.Enabled = false;
            this.Location = new System.Drawing.Point(10000, 10000);
            this.MainMenuStrip = this.mainMenu1;
            this.Name = "FormTransform";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormTransform";
            this.Load += new System.EventHandler(this.FormTransform_Load);
            this.transformToolbar.ResumeLayout(false);
            this.transformToolbar.PerformLayout();
            this.modulesToolbar.ResumeLayout(false);
            this.modulesToolbar.PerformLayout();
            this.mainMenu1.ResumeLayout(false);
            this.mainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Constructors
        public FormTransform()
        {
            InitializeComponent();
			
            // The form itself is never shown; only its toolbars are given to the parent on Load.
            Visible = false;
            activeFunction = "";
            mouseAction = "";

            // Placeholder data set so m_pdataSet is not null before SetDataBase supplies the
            // shared one; sortingTool is still null at this point.
            m_pdataSet = new ArtTSDataBase();

            // Execute expects the buffer to end with an empty entry, which it removes before
            // appending new tokens.
            @params = new ArrayList();
            @params.Add("");

            selectWindow = null;

            #region ClearMemberVariables()

            highestPercentageReached = 0;

            #region External methods

            _ShowStatusText = null;
            _ShowProgressBar = null;
            _UpdateProgressBar = null;

            #endregion
            #endregion
        }
        #endregion

        #region Public methods
        public void CancelAllFunctions()
        {
        }

        /// <summary>
        /// Swaps in the shared data set, builds a SortingTool on it and subscribes to its
        /// DataChanged event. Each call adds another subscription, and the data set replaced here
        /// keeps its handler.
        /// </summary>
        public void SetDataBase(ArtTSDataBase db)
        {
            m_pdataSet = db;
            sortingTool = new SortingTool(db);
            m_pdataSet.DataChanged += new EventHandler<DatabaseChangedEventArgs>(m_pdataSet_DataChanged);
        }

        void m_pdataSet_DataChanged(object sender, DatabaseChangedEventArgs e)
        {
        }

        /// <summary>
        /// Looks up the parent's public instance methods by name on its runtime type, so the form
        /// must already have an MdiParent. Type.GetMethod returns null when no such method exists,
        /// which only fails later at Invoke.
        /// </summary>
        private void GetRefsToExternalFunctions()
        {
            Type t;
            object mdiMainForm;

            // MdiParent is assigned by the host before Load fires; a null parent would throw at
            // GetType.
            mdiMainForm = this.MdiParent;
            t = mdiMainForm.GetType();

            #region Get methods

            _ShowCommandInfo = t.GetMethod("ShowCommandInfo", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _AddNewToolbar = t.GetMethod("AddNewToolbar", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _AddModulesToolbarButton = t.GetMethod("AddModulesToolbarButton", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _Execute = t.GetMethod("Execute", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _GetModuleFunction = t.GetMethod("GetModuleFunction", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _GetModuleWindow = t.GetMethod("GetModuleWindow", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _ActivateModule = t.GetMethod("ActivateModule", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

            // Only fetched when not already set, so a display window assigned from outside through
            // the public field is kept.
            if (displayWindow == null)
                this.displayWindow = (ArtDisplay.FormDisplay)_GetModuleWindow.Invoke(this.MdiParent, new object[] {"VIEW"});
            if (selectWindow == null)
                this.selectWindow = (ArtSelect.FormSelect)_GetModuleWindow.Invoke(this.MdiParent, new object[] { "SELECT" });

            // Status and progress methods are looked up the same way but kept in separate fields
            // for the copy loops.
            _ShowStatusText = MdiParent.GetType().GetMethod("ShowStatusText", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _ShowProgressBar = this.MdiParent.GetType().GetMethod("ShowProgressBar", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
            _UpdateProgressBar = MdiParent.GetType().GetMethod("UpdateProgressBar", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

            #endregion
        }

        /// <summary>
        /// Load order matters: the Tag lets the parent find this form from the module button, the
        /// reflection lookups must finish before the two Invoke calls that follow, and both
        /// toolbars are then handed over.
        /// </summary>
        private void FormTransform_Load(object sender, EventArgs e)
        {

            buttonTransform.Tag = this;
            GetRefsToExternalFunctions();
            AddModuleToolbarButton();
            CreateToolbars();
        }

        /// <summary>
        /// Passes the Transform toolbar strip to the parent's AddNewToolbar.
        /// </summary>
        private void CreateToolbars()
        {
            _AddNewToolbar.Invoke(this.MdiParent, new object[] { this.transformToolbar });
        }

        /// <summary>
        /// Passes the vertical modules strip, holding the Transformations button, to the parent.
        /// </summary>
        private void AddModuleToolbarButton()
        {
            _AddModulesToolbarButton.Invoke(this.MdiParent, new object[] { this.modulesToolbar });
        }

        public void Execute(string cmd)
        {
            string sCmdExitText;
            string processedCommand;

            string[] thisStringArray;
            // ProcessCommand splits cmd into tokens (thisStringArray) and the terminating command
            // word (sCmdExitText); an empty word means the tokens are only buffered for a later
            // call.
            DataTools.Methods.ProcessCommand(cmd, out processedCommand, out sCmdExitText, out thisStringArray);

            // Drops the trailing sentinel, appends the new tokens and restores the sentinel, so
            // tokens arriving across several calls concatenate in order.
            @params.RemoveAt(@params.Count - 1);
            @params.AddRange(thisStringArray);
            @params.Add("");
            // Nothing is dispatched until a command word arrives; until then the tokens just wait
            // in @params.
            if (sCmdExitText.Length > 0)
            {
                if (((string)@params[@params.Count - 1]).Length > 0)
                    @params.Add("");

                // Words are compared in upper case after trimming; a word that is only whitespace
                // falls back to the active function.
                sCmdExitText = sCmdExitText.ToUpper();
                sCmdExitText = sCmdExitText.Trim();
                if (sCmdExitText.Length == 0)
                    sCmdExitText = activeFunction;

                // Mouse events record themselves in mouseAction and are then handled as the active
                // function, so a click continues whatever command is in progress.
                if (string.Compare(sCmdExitText, "MOUSEDOWN") == 0)
                {
                    mouseAction = sCmdExitText;
                    sCmdExitText = activeFunction;
                }
                else if (string.Compare(sCmdExitText, "MOUSEUP") == 0)
                {
                    mouseAction = sCmdExitText;
                    sCmdExitText = activeFunction;
                }
                else if (string.Compare(sCmdExitText, "RIGHTMOUSEDOWN") == 0)
                {
                    mouseAction = sCmdExitText;
                    sCmdExitText = activeFunction;
                }
                else if (string.Compare(sCmdExitText, "MOUSEMOVE") == 0)
                {
                    mouseAction = sCmdExitText;
                    sCmdExitText = activeFunction;
                }
                else
                {
                    mouseAction = "";
                }

                if (string.Compare(sCmdExitText, "MOVE") == 0)
                {
                    while (@params.Count > 4)
                        @params.RemoveAt(0);
                    if (@params.Count == 4)
                    {
                        double XOffset = Convert.ToDouble(@params[0]);
                        double YOffset = Convert.ToDouble(@params[1]);
                        double ZOffset = Convert.ToDouble(@params[2]);
                        this.MoveSelected(XOffset, YOffset, ZOffset);
                        displayWindow.Art3D.UpdateDisplay = true;
                    }
                    @params.Clear();
                    @params.Add("");
                }
                else if (string.Compare(sCmdExitText, "MOVETO") == 0)
                {
                    // MOVETO needs X, Y, Z and a reference point number plus the sentinel.
                    while (@params.Count > 5)
                        @params.RemoveAt(0);
                    if (@params.Count == 5)
                    {
                        // Coordinates are parsed with the invariant culture, so "1.5" reads as 1.5
                        // whatever the user's locale.
                        double XMoveTo = Convert.ToDouble(@params[0], System.Globalization.CultureInfo.InvariantCulture);
                        double YMoveTo = Convert.ToDouble(@params[1], System.Globalization.CultureInfo.InvariantCulture);
                        double ZMoveTo = Convert.ToDouble(@params[2], System.Globalization.CultureInfo.InvariantCulture);
                        // The reference point picks which of nine box positions of the selection
                        // lands on (X, Y); MoveSelected treats any value outside 1..9 as 7.
                        int refPoint = Convert.ToInt32(@params[3]);
                        // Absolute move without a dialog; MoveSelected subtracts the reference
                        // point from the target, so Z is always forced to 0 on this path.
                        this.MoveSelected(XMoveTo, YMoveTo, ZMoveTo, refPoint, true, false);
                        
                        displayWindow.Art3D.UpdateDisplay = true;
                    }
                    @params.Clear();
                    @params.Add("");
                }
                else if (string.Compare(sCmdExitText, "ROTATE") == 0)
                {
                    while (@params.Count > 4)
                        @params.RemoveAt(0);
                    if (@params.Count == 4)
                    {
                        double XRotation = Convert.ToDouble(@params[0]);
                        double YRotation = Convert.ToDouble(@params[1]);
                        double rotationAngle = Convert.ToDouble(@params[2]);
                        RotateSelected(XRotation, YRotation, rotationAngle);
                        displayWindow.Art3D.UpdateDisplay = true;
                    }
                    @params.Clear();
                    @params.Add("");
                }
                else if (string.Compare(sCmdExitText, "COPY") == 0)
                {
                    // COPY duplicates the selection once and shifts the copies, leaving the copies
                    // selected; it does not set the display update flag itself, because
                    // CopySelected already does.
                    while (@params.Count > 4)
                        @params.RemoveAt(0);
                    if (@params.Count == 4)
                    {
                        double XOffset = Convert.ToDouble(@params[0]);
                        double YOffset = Convert.ToDouble(@params[1]);
                        double ZOffset = Convert.ToDouble(@params[2]);
                        this.CopySelected(XOffset, YOffset, ZOffset);
                    }
                    @params.Clear();
                    @params.Add("");
                }

                else if (string.Compare(sCmdExitText, "COPYARRAYWITHGAP") == 0)
                {
                    // Six values plus the sentinel: X, Y, Z offsets, columns, rows and a gap flag.
                    // CopyArray is called with useGap set to true, and the parsed flag is passed
                    // as showProgress.
                    while (@params.Count > 7)
                        @params.RemoveAt(0);
                    if (@params.Count == 7)
                    {
                        double XOffset = Convert.ToDouble(@params[0]);
                        double YOffset = Convert.ToDouble(@params[1]);
                        double ZOffset = Convert.ToDouble(@params[2]);
                        int columns = Convert.ToInt32(@params[3]);
                        int rows = Convert.ToInt32(@params[4]);
                        int gap = Convert.ToInt32(@params[5]);
                        CopyArray(XOffset, YOffset, ZOffset, columns, rows, true, false, (gap != 0));
                        
                    }
                    @params.Clear();
                    @params.Add("");
                }

                else if (string.Compare(sCmdExitText, "CANCEL") == 0)
                {
                    // Cancelling only clears the active function and the buffer; nothing already
                    // applied to the data set is undone.
                    this.activeFunction = "";
                    @params.Clear();
                    @params.Add("");
                }
                else if (sCmdExitText == "SIMPLECLEANUP" ||
                    sCmdExitText == "CLEANUP")
                {
                    // Both cleanup words run the same cleanup, after which every layer's data is
                    // refreshed.
                    Cleanup();
                   m_pdataSet.RefreshAllLayerData();
                    @params.Clear();
                    @params.Add("");
                }
                else if (string.Compare(sCmdExitText, "ARRANGEHIERARCHY") == 0)
                {
                    ArrangeHierarchy();
                    this.activeFunction = "";
                    @params.Clear();
                    @params.Add("");
                }
                else if (string.Compare(sCmdExitText, "REMOVEHIERARCHY") == 0)
                {
                    RemoveHeirarchy();
                    this.activeFunction = "";
                    @params.Clear();
                    @params.Add("");
                }
                else if (string.Compare(sCmdExitText, "GROUP") == 0)
                {
                    GroupSelection();
                    this.activeFunction = "";
                    @params.Clear();
                    @params.Add("");
                }
                else if (string.Compare(sCmdExitText, "ASSOCIATELABELS") == 0)
                {
                    // Label grouping runs straight on the sorting tool, with no group check and no
                    // display refresh.
                    sortingTool.LabelGrouping();
                    this.activeFunction = "";
                    @params.Clear();
                    @params.Add("");
                }
                else
                {
                    // Unknown command words are ignored, but their buffered tokens are still
                    // discarded.
                    @params.Clear();
                    @params.Add("");
                }
            }
            sCmdExitText = "";
        }

        /// <summary>
        /// Applies hierarchy arrangement through sortingTool. Selected groups are never processed:
        /// with only groups selected it warns and stops, and with groups plus loose entities it
        /// asks whether to carry on with the loose ones.
        /// </summary>
        private void ArrangeHierarchy()
        {
            if (m_pdataSet.SelectedGroups.Count > 0)
            {
                if (m_pdataSet.SelectedIndividualEntities.Count > 0)
                {
                    if (MessageBox.Show("Grouped items cannot have hierarchy applied. Please ungroup them and re-try." + Environment.NewLine + "Would you like to continue processing the other selected items?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                }
                else
                {
                    MessageBox.Show("Grouped items cannot have hierarchy applied. Please ungroup them and re-try.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Works on whatever is selected; the code here does not remove the groups from the
            // selection first.
            sortingTool.ArrangeHierarchy();

            displayWindow.Art3D.UpdateDisplay = true;
            // Hands control back to the selection module after the edit.
            Globals.ActivateSelect.Invoke(MdiParent, null);
        }

        /// <summary>
        /// Same group check as ArrangeHierarchy, then SimpleCleanup with display updates suspended.
        /// The suspend flag is only cleared again if it was clear on entry, so an outer caller's
        /// suspension is kept.
        /// </summary>
        private void Cleanup()
        {
            if (m_pdataSet.SelectedGroups.Count > 0)
            {
                if (m_pdataSet.SelectedIndividualEntities.Count > 0)
                {
                    if (MessageBox.Show("Grouped items cannot have cleanup applied. Please ungroup them and re-try." + Environment.NewLine + "Would you like to continue processing the other selected items?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                }
                else
                {
                    MessageBox.Show("Grouped items cannot have cleanup applied. Please ungroup them and re-try.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            bool initialCameraFreezeState = displayWindow.Art3D.SuspendDisplayUpdate;
            displayWindow.Art3D.SuspendDisplayUpdate = true;
            sortingTool.SimpleCleanup();
            if (!initialCameraFreezeState)
            {
                displayWindow.Art3D.SuspendDisplayUpdate = false;
            }

            displayWindow.Art3D.UpdateDisplay = true;
            Globals.ActivateSelect.Invoke(MdiParent, null);
        }

        /// <summary>
        /// Moves the selection either interactively through the DynMove dialog or from given
        /// values. With isAbsolute, the offsets are targets for one of nine box points of the
        /// selection. Example: selection X 10..30, Y 0..20, refp 5 gives the centre (20, 10); a
        /// target of (100, 50) becomes a move of (80, 40, 0). The camera freeze state is restored
        /// only if it was off on entry.
        /// </summary>
        private void MoveSelected(double offsetX, double offsetY, double offsetZ, int refp, bool isAbsolute, bool showDialog)
        {
            // Extents must be current both for the dialog and for the reference point arithmetic
            // below.
            this.RefreshExtents();
            DynMove dlgMove = null;
            bool initialCameraFreezeState = displayWindow.Art3D.m_CurrentView.FreezeCamera;
            // The dialog receives the selection box and runs modal with the camera frozen so the
            // view does not move behind it.
            if (showDialog)
            {
                dlgMove = new DynMove(this, this.XSelMin, this.YSelMin, 0, this.XSelMax, this.YSelMax, 0);
                displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                dlgMove.ShowDialog(Owner);
            }

            // Moves only on dialog OK, or always when no dialog was asked for.
            if ((showDialog && dlgMove != null && dlgMove.DialogResult == DialogResult.OK) || !showDialog)
            {
                if (showDialog)
                {
                    offsetX = dlgMove.XOffset;
                    offsetY = dlgMove.YOffset;
                    offsetZ = dlgMove.ZOffset;
                }
                else
                {
                    // Reference points follow a 3x3 keypad layout: 1..3 are the max-Y row from
                    // left to right, 4..6 the middle row, 7..9 the min-Y row. Out-of-range values
                    // fall back to 7, the min-X, min-Y corner.
                    RefPoint selMinMax = null;
                    if (refp < 1 || refp > 9)
                        refp = 7;
                    if (refp == 1)
                        selMinMax = new RefPoint(XSelMin, YSelMax, 0);
                    else if (refp == 2)
                        selMinMax = new RefPoint(XSelMin + ((XSelMax - XSelMin) / 2), YSelMax, 0);
                    else if (refp == 3)
                        selMinMax = new RefPoint(XSelMax, YSelMax, 0);
                    else if (refp == 4)
                        selMinMax = new RefPoint(XSelMin, YSelMin + ((YSelMax - YSelMin) / 2), 0);
                    else if (refp == 5)
                        selMinMax = new RefPoint(XSelMin + ((XSelMax - XSelMin) / 2), YSelMin + ((YSelMax - YSelMin) / 2), 0);
                    else if (refp == 6)
                        selMinMax = new RefPoint(XSelMax, YSelMin + ((YSelMax - YSelMin) / 2), 0);
                    else if (refp == 7)
                        selMinMax = new RefPoint(XSelMin, YSelMin, 0);
                    else if (refp == 8)
                        selMinMax = new RefPoint(XSelMin + ((XSelMax - XSelMin) / 2), YSelMin, 0);
                    else if (refp == 9)
                        selMinMax = new RefPoint(XSelMax, YSelMin, 0);
                    // Without isAbsolute the given offsets are used as they are and the reference
                    // point is not used.
                    if (isAbsolute)
                    {
                        offsetX -= selMinMax.X;
                        offsetY -= selMinMax.Y;
                        offsetZ = 0;
                    }
                }
                // The moves of all selected entities run between EnableMutipleUndo and
                // DisableMutipleUndo, the same bracket every editing path here uses.
                m_pdataSet.EnableMutipleUndo();
                MoveSelected(offsetX, offsetY, offsetZ);
                m_pdataSet.DisableMutipleUndo();
            }

            // The dialog is only disposed after its offsets have been read above.
            if (showDialog && dlgMove != null)
            {
                dlgMove.Dispose();
            }
            displayWindow.Art3D.UpdateDisplay = true;
            if (!initialCameraFreezeState)
            {
                displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
            }
            // Clears the command buffer even when the dialog was cancelled.
            @params.Clear();
            @params.Add("");
        }

        /// <summary>
        /// Opens the move dialog for a non-empty selection that the data set accepts for moving; 7
        /// and false mean a relative move whose offsets come from the dialog.
        /// </summary>
        private void buttonMove_Click(object sender, EventArgs e)
        {
            if (this.m_pdataSet != null && this.m_pdataSet.SelectedCount > 0)
            {
                if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Move, true, "Move"))
                {
                    this.MoveSelected(0, 0, 0, 7, false, true);
                }
            }
            else
                MessageBox.Show("No items selected!", "Move selected", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Rotates each selected entity about (centreRotX, centreRotY); the angle arrives in
        /// degrees and is converted to radians, so 90 becomes π/2.
        /// </summary>
        public void RotateSelected(double centreRotX, double centreRotY,
            double angleRotation)
        {
            if (this.m_pdataSet != null)
            {
                foreach (Entity entity in m_pdataSet.Selection)
                {
                    m_pdataSet.Rotate(entity, centreRotX, centreRotY, (angleRotation / 180) * Math.PI);
                }
                // Asks the select module to redraw its selection after the geometry has changed.
                this.selectWindow.RefreshSelection();
                @params.Clear();
                @params.Add("");
            }
        }

        /// <summary>
        /// Clones one entity and adds the clone to the data set; the clone is not selected here.
        /// </summary>
        private Entity AddCopyOfEntity(Entity sourceEntity)
        {
            Entity newEntity = Entity.Clone(sourceEntity);
            m_pdataSet.Add(newEntity);
            return newEntity;
        }

        /// <summary>
        /// Clones every entity of a group, groups the clones, and rebuilds the tool-path links
        /// between closed shapes so they point at the clones instead of the originals.
        /// </summary>
        private Group AddCopyOfGroup(Group group)
        {
            List<ClosedShape> copiedEntities = new List<ClosedShape>();
            List<LinkData> copiedLinks = new List<LinkData>();

            // Records the closed shapes in group order together with a LinkData copy of each
            // outgoing link, taken before cloning.
            foreach (Entity entity in group.Entities)
            {
                ClosedShape shape = entity as ClosedShape;
                if (shape != null)
                {
                    copiedEntities.Add(shape);
                    foreach (ClosedToolPath path in shape.ToolPaths)
                    {
                        if (path.NextLink != null)
                            copiedLinks.Add(new LinkData(path.NextLink));
                    }
                }
            }

			// The clones are expected back in the same order as group.Entities, which keeps the
			// index mapping below lined up.
			List<Entity> newEntities = 
			(new List<Entity>(
				DelegateFunctions.Map(group.Entities,
					delegate(Entity entity)
					{
						return AddCopyOfEntity(entity);
					})));

			// Filtering the clones for closed shapes in the same order keeps index k of
			// newClosedShapes matched with index k of copiedEntities.
			List<ClosedShape> newClosedShapes = new List<ClosedShape>();
			foreach (Entity entity in newEntities)
			{
				ClosedShape cshape = entity as ClosedShape;
				if (cshape == null)
					continue;
				newClosedShapes.Add(cshape);
			}
			
            //group the copied entities together in a new group
            m_pdataSet.Group(newEntities);

            //relink entities using info about what was copied
            foreach (LinkData link in copiedLinks)
            {
                // Example: a link from the 2nd to the 3rd closed shape of the original group
                // becomes a link from the 2nd to the 3rd cloned closed shape. Links whose ends lie
                // outside this group would make IndexOf return -1.
                link.Source = newClosedShapes[copiedEntities.IndexOf(link.Source)];
                link.Destination = newClosedShapes[copiedEntities.IndexOf(link.Destination)];
                m_pdataSet.Link(link);
            }

            return group;
        }

        /// <summary>
        /// Duplicates the selected loose entities and groups, selects only the duplicates and moves
        /// them by the offset. Because the copies end up selected, repeated calls chain: three
        /// calls with X offset 10 produce copies at +10, +20 and +30.
        /// </summary>
        public void CopySelected(double offsetX, double offsetY, double offsetZ)
		{
			if ((this.m_pdataSet != null))
			{
                // The selection lists are snapshotted before UnSelectAll, since clearing the
                // selection changes what these collections return.
                List<Entity> selectedEntitiesBeforeCopy = new List<Entity>(this.m_pdataSet.SelectedIndividualEntities);
				List<Group> selectedGroupsBeforeCopy = new List<Group>(this.m_pdataSet.SelectedGroups);
                // Clearing first means that after the SelectItem calls below only the new copies
                // are selected.
                this.m_pdataSet.UnSelectAll();

                List<Entity> copiedSelectedEntities = new List<Entity>();
                List<Group> copiedSelectedGroups = new List<Group>();

                foreach (Entity entityToCopy in selectedEntitiesBeforeCopy)
                {
                    copiedSelectedEntities.Add(AddCopyOfEntity(entityToCopy));
                }

                foreach (Group groupToCopy in selectedGroupsBeforeCopy)
                {
                    copiedSelectedGroups.Add(AddCopyOfGroup(groupToCopy));
                }

                foreach (Entity entityToSelect in copiedSelectedEntities)
                {
                    this.m_pdataSet.SelectItem(entityToSelect);    
                }

                foreach (Group groupToSelect in copiedSelectedGroups)
                {
                    this.m_pdataSet.SelectItem(groupToSelect);
                }

                // Moves the freshly selected copies, not the originals.
                MoveSelected(offsetX, offsetY, offsetZ);
                displayWindow.Art3D.UpdateDisplay = true;
			}

		}

        /// <summary>
        /// Relative move of every selected entity by the given distances, then a selection refresh
        /// and a command buffer reset; it does nothing when there is no data set.
        /// </summary>
        public void MoveSelected(double distX, double distY, double distZ)
        {
            if ((this.m_pdataSet != null))
            {
                foreach (Entity entity in m_pdataSet.Selection)
                {
                    m_pdataSet.Move(entity, distX, distY, distZ);
                }
                this.selectWindow.RefreshSelection();
                @params.Clear();
                @params.Add("");
            }
        }

        /// <summary>
        /// Called when another module takes over; it just forwards to CancelAllFunctions.
        /// </summary>
        public void OnLoseActivation()
        {
            this.CancelAllFunctions();
        }
		#endregion

        #region Transform buttons & menu items

        /// <summary>
        /// Makes sure the module button shows as checked and asks the parent to activate this
        /// module using that button.
        /// </summary>
        private void ActivateThisModule()
        {
            if (this.buttonTransform.Checked == false)
            {
                this.buttonTransform.Checked = true;
            }
            _ActivateModule.Invoke(this.MdiParent, new object[] { this.buttonTransform });
        }

        /// <summary>
        /// Validates the selection, then runs hierarchy arrangement through Execute so it follows
        /// the same path as a typed ARRANGEHIERARCHY command, with the camera frozen and the edits
        /// inside one EnableMutipleUndo bracket.
        /// </summary>
        private void hierarchyButton_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.CreateHierarchy, true, "Create Hierarchy"))
            {
                ActivateThisModule();
                // The freeze is cleared unconditionally afterwards, unlike MoveSelected, which
                // restores the previous state.
                displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                m_pdataSet.EnableMutipleUndo();
                // The trailing newline is part of the command text handed to ProcessCommand.
                this.Execute("ARRANGEHIERARCHY\n");
                m_pdataSet.DisableMutipleUndo();
                displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
                Globals.ActivateSelect.Invoke(MdiParent, null);
            }
        }

        /// <summary>
        /// Same pattern as the hierarchy button, sending CLEANUP through Execute.
        /// </summary>
        private void cleanupButton_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Cleanup, true, "Cleanup"))
            {
                ActivateThisModule();
                displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                m_pdataSet.EnableMutipleUndo();
                this.Execute("CLEANUP\n");
                m_pdataSet.DisableMutipleUndo();
                displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
                Globals.ActivateSelect.Invoke(MdiParent, null);
            }
        }

        /// <summary>
        /// Opens DynRotate on the selection box and applies the chosen centre and angle on OK. The
        /// undo bracket is open while the dialog is showing and closed after it, whether or not the
        /// rotation ran.
        /// </summary>
        private void rotateSelectedButton_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.SelectedCount > 0)
            {
                if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Rotate, true, "Rotate"))
                {
                    // The dialog is built from the current selection extents, so they are
                    // refreshed first.
                    this.RefreshExtents();
                    DynRotate dlgRotate = new DynRotate(this, this.XSelMin, this.YSelMin, 0, this.XSelMax,
                        this.YSelMax, 0);
                    displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                    m_pdataSet.EnableMutipleUndo();
                    dlgRotate.ShowDialog(Owner);
                    if (dlgRotate.DialogResult == DialogResult.OK)
                    {
                        this.RotateSelected(dlgRotate.XOffset, dlgRotate.YOffset, dlgRotate.Angle);
                    }
                    dlgRotate.Dispose();
                    m_pdataSet.DisableMutipleUndo();
                    displayWindow.Art3D.UpdateDisplay = true;
                    displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
                }
            }
            else
                MessageBox.Show("No items selected!", "Rotate selected", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Sets XSel/YSel min, max and centre to the union of the bounds of all selected entities.
        /// Example: boxes X 0..5 and X 3..12 give XSelMin 0, XSelMax 12 and XSelctr 6. With an
        /// empty selection nothing is written and the previous values stay.
        /// </summary>
        public void RefreshExtents()
        {
            if (m_pdataSet != null)
            {
                Bounds entityBounds = null;

                // The first bounds are copied, and later ones are combined into that copy.
                foreach (Entity entity in m_pdataSet.Selection)
                {
                    if (entityBounds == null)
                        entityBounds = new Bounds(entity.Bounds);
                    else
                        entityBounds = entityBounds.Combine(entity.Bounds);
                }

                if (entityBounds != null)
                {
                    XSelMin = entityBounds.XMin;
                    XSelMax = entityBounds.XMax;
                    XSelctr = (XSelMin + XSelMax) / 2;

                    YSelMin = entityBounds.YMin;
                    YSelMax = entityBounds.YMax;
                    YSelctr = (YSelMin + YSelMax) / 2;
                }
            }
        }

        /// <summary>
        /// Deletes the selection inside an undo bracket with the camera frozen, then tells the host
        /// to clear the selection.
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Delete, true, "Delete"))
            {
                displayWindow.Art3D.m_CurrentView.FreezeCamera = true;
                m_pdataSet.EnableMutipleUndo();
                DeleteSelected();
                m_pdataSet.DisableMutipleUndo();
                displayWindow.Art3D.m_CurrentView.FreezeCamera = false;
            }
        }

        private void DeleteSelected()
        {
            m_pdataSet.DeleteSelection();
            // Sends a select-none command to the parent's command processor so the other modules
            // drop the deleted items.
            _Execute.Invoke(this.MdiParent, new object[] {"SELECT:NONE\r\n" });
        }

        /// <summary>
        /// Linear copy: asks for offsets and a quantity, then calls CopySelected that many times.
        /// Each pass copies the previous pass's copies, so the copies step out along the offset,
        /// and the progress bar shows copies done over the quantity.
        /// </summary>
        private void buttonCopy_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.SelectedCount > 0)
            {
                if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.CopyLinear, true, "Linear Copy"))
                {
                    this.RefreshExtents();
                    DynLinearCopy dlgGenLinearCopy = new DynLinearCopy(this);
                    dlgGenLinearCopy.ShowDialog(Owner);
                    if (dlgGenLinearCopy.DialogResult == DialogResult.OK)
                    {
                        // Status text and progress bar belong to the host window and are reached
                        // through the reflected methods.
                        _ShowStatusText.Invoke(MdiParent, new object[] {"Copying items ..."});
                        _ShowProgressBar.Invoke(MdiParent, new object[] { true });
                        // Lets the host repaint its status bar before the loop blocks the UI
                        // thread.
                        Application.DoEvents();

                        int percentageComplete = 0;
                        highestPercentageReached = 0;        
                        m_pdataSet.EnableMutipleUndo();
                        // All copies share one undo bracket.
                        for (uint i = 0; i < dlgGenLinearCopy.Quantity; i++)
                        {
                            this.CopySelected(dlgGenLinearCopy.XOffset, dlgGenLinearCopy.YOffset, dlgGenLinearCopy.ZOffset);
                            this.RefreshExtents();
                            // The bar is only updated when the percentage rises, which keeps the
                            // number of DoEvents calls low.
                            percentageComplete = (int)((i+1) / dlgGenLinearCopy.Quantity * 100);
                            if (percentageComplete > highestPercentageReached)
                            {
                                highestPercentageReached = percentageComplete;
                                _UpdateProgressBar.Invoke(MdiParent, new object[] { highestPercentageReached });
                                Application.DoEvents();
                            }
                        }
                        m_pdataSet.DisableMutipleUndo();
                        _ShowProgressBar.Invoke(MdiParent, new object[] { false });
                    }
                    dlgGenLinearCopy.Dispose();
                    displayWindow.Art3D.UpdateDisplay = true;
                }
            }
            else
                MessageBox.Show("No items selected!", "Linear copy", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Lays the selection out as columns × rows copies, one column at a time, with the row
        /// direction flipping on each column. With useGap, the offsets are gaps added to the
        /// selection size instead of plain pitches. Example: a box 10 wide and 4 high, X offset 5,
        /// Y offset 2, 3 columns, 2 rows: column 0 copies up by 6, column 1 starts 15 to the right
        /// and copies down by 6, and column 2 starts 15 further right and copies up again.
        /// </summary>
        private void CopyArray(double XOffset, double YOffset, double ZOffset, int columns, int rows, bool useGap, bool showDialog,  bool showProgress)
        {
            this.RefreshExtents();
            DynArrayCopy dlgArrayCopy = null;
            // Saved display suspension state; it is only cleared again at the end if it was off on
            // entry.
            bool initialCameraFreezeState = displayWindow.Art3D.SuspendDisplayUpdate;

            if (showDialog)
            {
                dlgArrayCopy = new DynArrayCopy(this);
                // The closing handler can veto the dialog closing when the copy would exceed the
                // segment limit.
                dlgArrayCopy.FormClosing += new FormClosingEventHandler(dArrCop_FormClosing);
                dlgArrayCopy.ShowDialog(Owner);
            }

            // Runs on dialog OK, or straight away when called without a dialog (the
            // COPYARRAYWITHGAP command path).
            if ((showDialog && dlgArrayCopy != null && dlgArrayCopy.DialogResult == DialogResult.OK) || !showDialog)
            {
                if (showDialog)
                {
                    XOffset = dlgArrayCopy.XOffset;
                    YOffset = dlgArrayCopy.YOffset;
                    ZOffset = dlgArrayCopy.ZOffset;
                    rows = (int)dlgArrayCopy.Rows;
                    columns = (int)dlgArrayCopy.Columns;
                    // In dialog mode the gap choice comes from the dialog's gap radio button,
                    // overriding the useGap argument.
                    useGap = dlgArrayCopy.GapRadioButton.Checked;
                }

                // Wait cursor and optional progress display for the whole array; both are reset at
                // the end.
                Application.UseWaitCursor = true;
                if (showProgress)
                {
                    _ShowStatusText.Invoke(MdiParent, new object[] {"Copying items ..."});
                    _ShowProgressBar.Invoke(MdiParent, new object[] { true });
                }
                Application.DoEvents();

                int percentageComplete = 0;
                highestPercentageReached = 0;       
                double diffX = 0;
                double diffY = 0;
                bool isEvenCopy = false;

                //get the difference between the original array extens, so that the offset can be used with this
                //to modify upon the original selection
                if (useGap)
                {
                    // The gap width takes the sign of the offset, so a negative offset steps left
                    // by width plus gap. A zero offset counts as positive, which places copies
                    // edge to edge.
                    if (XOffset > 0)
                    {
                        diffX = XSelMax - XSelMin;
                    }
                    else if (XOffset < 0)
                    {
                        diffX = XSelMin - XSelMax;
                    }
                    else if (XOffset == 0)
                    {
                        diffX = XSelMax - XSelMin;
                    }

                    if (YOffset > 0)
                    {
                        diffY = YSelMax - YSelMin;
                    }
                    else if (YOffset < 0)
                    {
                        diffY = YSelMin - YSelMax;
                    }
                    else if (YOffset == 0)
                    {
                        diffY = YSelMax - YSelMin;
                    }
                }

                // Display updates stay suspended for the whole array to avoid redrawing after
                // every copy.
                displayWindow.Art3D.SuspendDisplayUpdate = true;

                // Row offset for the current column; its sign alternates per column further down.
                double loopOffsetY = YOffset;

                m_pdataSet.EnableMutipleUndo();

				// Counts copies made, used only for the progress percentage.
				uint copyJobsDone = 0;

                // Each CopySelected leaves only its copies selected, so every step starts from the
                // last copy made.
                for (uint i = 0; i < columns; i++)
                {
                    // Column 0 uses the original selection; each later column begins with one
                    // sideways copy of the last row copy.
                    if (i > 0)
                    {
						copyJobsDone += 1;
                        // The Y component is 0: the new column starts level with where the
                        // previous column ended, which is why the row direction then flips.
                        this.CopySelected(diffX + XOffset, 0, ZOffset);
                        this.RefreshExtents();

                        //if using gap, then check if it is an even or odd copy and flip offset amount if neccesary
                        if ((i % 2) == 0)
                        {
                            // Even columns step in the original Y direction and odd columns in the
                            // opposite one, giving a serpentine walk through the grid.
                            isEvenCopy = true;
                            loopOffsetY = YOffset;
                        }
                        else
                        {
                            isEvenCopy = false;
                            loopOffsetY = YOffset * -1;
                        }
                        //calculate the diff based on the offset
                        if (useGap)
                        {
                            // The gap height is recomputed with the sign of this column's offset,
                            // using extents refreshed from the latest copy.
                            if (loopOffsetY > 0)
                            {
                                diffY = YSelMax - YSelMin;
                            }
                            else if (loopOffsetY < 0)
                            {
                                diffY = YSelMin - YSelMax;
                            }
                            else if (loopOffsetY == 0)
                            {
                                if (isEvenCopy)
                                {
                                    diffY = YSelMax - YSelMin;
                                }
                                else
                                {
                                    diffY = YSelMin - YSelMax;
                                }
                            }
                        }
                    }

                    // rows - 1 copies per column, since the column's first item already exists;
                    // rows of 0 or 1 add none.
                    for (uint j = 1; j < rows; j++)
                    {
						copyJobsDone += 1;

                        // Refreshing after each copy keeps the extents on the newest copy for the
                        // next gap calculation.
                        CopySelected(0, diffY + loopOffsetY, ZOffset);
                        RefreshExtents();
                    }

                    // Progress is measured against columns × rows. Example: 3 columns by 2 rows
                    // with 3 copies done gives (int)(3 / 6.0 * 100) = 50.
                    percentageComplete = (int)(copyJobsDone / ((double)columns * rows) * 100);
                    if (percentageComplete > highestPercentageReached)
                    {
                        highestPercentageReached = percentageComplete;

                        if (showProgress)
                        {
                            _UpdateProgressBar.Invoke(MdiParent, new object[] { highestPercentageReached });
                        }
                        Application.DoEvents();
                    }
                }
                m_pdataSet.DisableMutipleUndo();
                // Suspension is lifted only if it was off on entry; the view then zooms to the
                // full extents.
                if (!initialCameraFreezeState)
                {
                    displayWindow.Art3D.SuspendDisplayUpdate = false;
                }
                displayWindow.Art3D.m_CurrentView.Look_Extents();
                if (showProgress)
                {
                    _ShowProgressBar.Invoke(MdiParent, new object[] {false});
                }
            }
            if (showDialog && dlgArrayCopy != null)
            {
                dlgArrayCopy.Dispose();
            }
            displayWindow.Art3D.UpdateDisplay = true;
            Application.UseWaitCursor = false;
            @params.Clear();
            @params.Add("");
        }

        /// <summary>
        /// Opens the array dialog for a valid non-empty selection; all the zero arguments are
        /// replaced by the dialog's values.
        /// </summary>
        private void buttonArray_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.SelectedCount > 0)
            {
                if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.CopyArray, true, "Array Copy"))
                {
                    this.CopyArray(0, 0, 0, 0,0,false,true, true);
                }            
            }
            else
                MessageBox.Show("No items selected!", "Array copy", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Silently checks if Columns & Rows causes a limit breach. Sounds a message in the event of a breach.
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="rows"></param>
        /// <returns>True if Limit Breached</returns>
        private bool CheckSelectionCopyLimit(int columns, int rows)
        {
            // Only loose selected entities are counted, not the entities inside selected groups.
            int totalSegments = 0; int lastCopySegmentLimit = 0;
            foreach (ArtDataSet.Entity e in m_pdataSet.SelectedIndividualEntities)
                totalSegments += e.Segments.Count;

            // Example: 1000 segments in a 30 × 30 array gives 900000, which is over 860000, so the
            // copy is blocked.
            lastCopySegmentLimit = totalSegments * columns * rows;

            if (lastCopySegmentLimit > 860000)
            {
                MessageBox.Show("Copy cannot proceed. Copy will result too many line segments on a single sheet (>860000).", "ToolShop");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Setting e.Cancel keeps the array dialog open when CheckSelectionCopyLimit reports a
        /// breach, using the columns and rows currently entered in it.
        /// </summary>
        private void dArrCop_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = CheckSelectionCopyLimit((int) ((DynArrayCopy) sender).Columns, (int)((DynArrayCopy)sender).Rows);
        }

        /// <summary>
        /// The menu item reuses the button path, including its selection checks.
        /// </summary>
        private void arrayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.buttonArray_Click(null, null);
        }
#endregion

        /// <summary>
        /// Runs hierarchy removal after the data set accepts the selection for it.
        /// </summary>
        private void removeHeirarchyToolStripButton_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.RemoveHierarchy, true, "Remove Hierarchy"))
            {
                RemoveHeirarchy();
            }
        }

        /// <summary>
        /// Removes hierarchy from each selected closed shape and then reselects what the removal
        /// affected. Groups are refused with the same warnings as cleanup. A temporary DataChanged
        /// handler collects the holes and open contours that were under each shape, and those IDs,
        /// together with the groups that were selected, are selected again afterwards.
        /// </summary>
        private void RemoveHeirarchy()
        {
            if (m_pdataSet.SelectedGroups.Count > 0)
            {
                if (m_pdataSet.SelectedIndividualEntities.Count > 0)
                {
                    if (MessageBox.Show("Grouped items cannot have their hierarchy removed. Please ungroup them and re-try." + Environment.NewLine + "Would you like to continue processing the other selected items?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                        return;
                }
                else
                {
                    MessageBox.Show("Grouped items cannot have their hierarchy removed. Please ungroup them and re-try.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // Snapshots taken before editing, because RemoveHierarchy changes the data set while
            // the loop runs.
            List<Group> groups = new List<Group>(m_pdataSet.SelectedGroups);
            List<ClosedShape> shapes = new List<ClosedShape>();
            foreach (Entity entity in m_pdataSet.SelectedIndividualEntities)
            {
                if (entity is ClosedShape)
                {
                    shapes.Add((ClosedShape)entity);
                }
            }
            m_pdataSet.EnableMutipleUndo();
            displayWindow.Art3D.SuspendDisplayUpdate = true;
            // Cleared before subscribing, so only IDs from this run are reselected.
            deselectedHoles.Clear(); 
            // Subscribed only for the removal loop; any other change raised while it is attached
            // makes the handler throw.
            m_pdataSet.DataChanged += new EventHandler<DatabaseChangedEventArgs>(CatchRemoveHeirarchyDeselections);

            foreach (ClosedShape shape in shapes)
            {
                m_pdataSet.RemoveHierarchy(shape);
            }
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added above.
            m_pdataSet.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(CatchRemoveHeirarchyDeselections);

            // Selection goes by entity ID, because the handler recorded IDs rather than entity
            // objects.
            foreach (int i in deselectedHoles)
            {
                m_pdataSet.SelectItem(i);
            }

            // Selected groups are selected again after the loose items.
            foreach (Group group in groups)
            {
                m_pdataSet.SelectItem(group);
            }

            m_pdataSet.DisableMutipleUndo();
            displayWindow.Art3D.SuspendDisplayUpdate = false;
            displayWindow.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Records each hole and open contour that a RemoveHierarchy change detached. Any other
        /// change type, or an undo, arriving while it is attached throws, because it must only see
        /// the removals started by RemoveHeirarchy.
        /// </summary>
        private void CatchRemoveHeirarchyDeselections(object sender, DatabaseChangedEventArgs e)
        {
            if (e.ChangeRecord.Type != ChangeType.RemoveHierarchy || e.IsUndo)
            {
                throw new InvalidOperationException("Multiple invalid operations happening simultaneously");
            }

            // Holes and open contours share one list, since both are only reselected by ID.
            foreach (ClosedShape hole in e.ChangeRecord.PreviousHoles)
            {
                deselectedHoles.Add(hole.EntityID);
            }
            foreach (OpenContour contour in e.ChangeRecord.PreviousOpenContours)
            {
                deselectedHoles.Add(contour.EntityID);
            }
        }

        private void reverseOCDirectionToolStripButton_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ReverseOC, true, "Reverse Open Contours"))
            {
                ReverseOCDirection();
            }
        }

        /// <summary>
        /// Reverses every open contour in the selection, skipping other entity types, inside one
        /// undo bracket and with the display suspended. Suspension is cleared unconditionally
        /// afterwards.
        /// </summary>
        private void ReverseOCDirection()
        {
            List<OpenContour> openContours = new List<OpenContour>();
            foreach (Entity entity in m_pdataSet.Selection)
            {
                if (entity is OpenContour)
                {
                    openContours.Add((OpenContour)entity);
                }
            }

            // Collecting the contours first keeps the loop independent of selection changes caused
            // by Reverse.
            m_pdataSet.EnableMutipleUndo();
            displayWindow.Art3D.SuspendDisplayUpdate = true;
            foreach (OpenContour openContour in openContours)
            {
                m_pdataSet.Reverse(openContour);
            }
            m_pdataSet.DisableMutipleUndo();
            displayWindow.Art3D.SuspendDisplayUpdate = false;
            displayWindow.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Groups the selection inside an undo bracket. The toolbar button shares this handler.
        /// </summary>
        private void groupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Group, true, "Group"))
            {
                m_pdataSet.EnableMutipleUndo();
                GroupSelection();
                m_pdataSet.DisableMutipleUndo();
            }
        }

        private void unGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_pdataSet.IsSelectionValidForOperation(EntityOperationType.Ungroup, true, "Ungroup"))
            {
                UnGroupSelection();
            }
        }

        /// <summary>
        /// Puts the selected groups and loose entities into one new group, so existing groups
        /// become nested members, and selects the new group.
        /// </summary>
        private void GroupSelection()
        {
            List<object> entitiesToGroup = new List<object>();
            foreach (Group group in m_pdataSet.SelectedGroups)
                entitiesToGroup.Add(group);
            foreach (Entity entity in m_pdataSet.SelectedIndividualEntities)
                entitiesToGroup.Add(entity);

            // Groups are listed before loose entities, which fixes the member order given to
            // Group.
            Group groupCreated = m_pdataSet.Group(entitiesToGroup);
            m_pdataSet.SelectItem(groupCreated);
        }

        

        /// <summary>
        /// Ungroups each selected group inside its own undo bracket, then refreshes the select
        /// module and the display.
        /// </summary>
        private void UnGroupSelection()
        {
            m_pdataSet.EnableMutipleUndo();
            foreach (Group g in m_pdataSet.SelectedGroups)
            {
                m_pdataSet.Ungroup(g);
            }
            m_pdataSet.DisableMutipleUndo();
            selectWindow.RefreshSelection();
            displayWindow.Art3D.UpdateDisplay = true;
        }

        /// <summary>
        /// Assigns the text of the layer box as the layer of every selected entity in one undo
        /// bracket, but only for user edits, not for writes made by UpdateLayerComboBox.
        /// </summary>
        private void layerToolStripComboBox_TextUpdate(object sender, EventArgs e)
        {
            if (!this._internalLayerComboBoxUpdate)
            {
                m_pdataSet.EnableMutipleUndo();
                foreach (Entity entity in m_pdataSet.Selection)
                {
                    m_pdataSet.SetLayer(entity, layerToolStripComboBox.Text);
                }
                m_pdataSet.DisableMutipleUndo();
            }   
        }

        /// <summary>
        /// Shows the layer name in the box when the whole selection shares exactly one layer, and
        /// an empty box otherwise (including an empty selection). The guard flag is raised around
        /// the write so the TextUpdate handler does not reassign layers.
        /// </summary>
        private void UpdateLayerComboBox()
        {
            this._internalLayerComboBoxUpdate = true;
            Dictionary<string, string> layersInSelection = new Dictionary<string, string>();
            foreach (Entity entity in m_pdataSet.Selection)
            {
                if (!layersInSelection.ContainsKey(entity.Layer))
                {
                    layersInSelection.Add(entity.Layer, null);
                }
            }

            
            // Exactly one distinct layer; the enumerator reads its only key.
            if (layersInSelection.Count == 1)
            {
                 Dictionary<string, string>.KeyCollection.Enumerator keyEnum = layersInSelection.Keys.GetEnumerator();
                 keyEnum.MoveNext();
                this.layerToolStripComboBox.Text = keyEnum.Current;
                this._internalLayerComboBoxUpdate = false;
            }
            else
            {
                this.layerToolStripComboBox.Text = "";
            }
            this._internalLayerComboBoxUpdate = false;
        }

        /// <summary>
        /// Inverting shapes is handled by the select module; this forwards the click to its
        /// handler.
        /// </summary>
        private void negateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            selectWindow.negateShapesToolStripMenuItem_Click(sender, e); 
        }
    } 
}
