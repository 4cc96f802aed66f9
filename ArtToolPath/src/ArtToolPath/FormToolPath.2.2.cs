/*
 * Builds the form's menus, tool strips, context menus and ribbon and wires their events; the form
 * starts disabled off-screen, and Load passes the ribbon to MdiParent through a cached reflected
 * method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data.OleDb;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

using ArtDataSet;
using ArtGeometry;
using ArtMath;
using ArtCollections;
using ArtDisplay;
using ArtControlLibrary;

using System.Data.Common;
using CaldaRen;

namespace ArtToolPath
   {
   public partial class FormToolPath : System.Windows.Forms.Form
      {
      
      /// <summary>
      /// MergeAction and MergeIndex set where items land when this menu merges into another; layout
      /// stays suspended until every control is configured.
      /// </summary>
      private void InitializeComponent()
         {
         this.components = new System.ComponentModel.Container();
         System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormToolPath));
         this.mainMenu = new System.Windows.Forms.MenuStrip();
         this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.cutOrderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.menuSeparatorA = new System.Windows.Forms.ToolStripSeparator();
         this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.templateMenuItemB = new System.Windows.Forms.ToolStripMenuItem();
         this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.drillsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.stepMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.layerMenuItemB = new System.Windows.Forms.ToolStripMenuItem();
         this.rapidMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.layerMenuItemA = new System.Windows.Forms.ToolStripMenuItem();
         this.separatorF = new System.Windows.Forms.ToolStripSeparator();
         this.templateMenuItemA = new System.Windows.Forms.ToolStripMenuItem();
         this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.separatorG = new System.Windows.Forms.ToolStripSeparator();
         this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.batchMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.pathMenuItemD = new System.Windows.Forms.ToolStripMenuItem();
         this.toolSeparatorC = new System.Windows.Forms.ToolStripSeparator();
         this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.menuSeparatorB = new System.Windows.Forms.ToolStripSeparator();
         this.optionsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.pathMenuItemA = new System.Windows.Forms.ToolStripMenuItem();
         this.pathMenuItemB = new System.Windows.Forms.ToolStripMenuItem();
         this.pathMenuItemC = new System.Windows.Forms.ToolStripMenuItem();
         this.mainToolStrip = new System.Windows.Forms.ToolStrip();
         this.openToolButton = new System.Windows.Forms.ToolStripButton();
         this.secondaryToolStrip = new System.Windows.Forms.ToolStrip();
         this.runToolButton = new System.Windows.Forms.ToolStripButton();
         this.contextMenuA = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.toolSeparatorA = new System.Windows.Forms.ToolStripSeparator();
         this.addBridgeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.contextItemB = new System.Windows.Forms.ToolStripMenuItem();
         this.contextItemC = new System.Windows.Forms.ToolStripMenuItem();
         this.contextMenuB = new System.Windows.Forms.ContextMenuStrip(this.components);
         this.toolSeparatorB = new System.Windows.Forms.ToolStripSeparator();
         this.linkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
         this.pathToolStrip = new System.Windows.Forms.ToolStrip();
         this.zoomInToolButton = new System.Windows.Forms.ToolStripButton();
         this.drillsToolStripButton = new System.Windows.Forms.ToolStripButton();
         this.stepToolButton = new System.Windows.Forms.ToolStripButton();
         this.saveToolButton = new System.Windows.Forms.ToolStripButton();
         this.rapidToolButton = new System.Windows.Forms.ToolStripButton();
         this.redoToolButton = new System.Windows.Forms.ToolStripButton();
         this.separatorD = new System.Windows.Forms.ToolStripSeparator();
         this.previewToolButton = new System.Windows.Forms.ToolStripButton();
         this.zoomOutToolButton = new System.Windows.Forms.ToolStripButton();
         this.separatorE = new System.Windows.Forms.ToolStripSeparator();
         this.fitToolButton = new System.Windows.Forms.ToolStripButton();
         this.simulateToolButton = new System.Windows.Forms.ToolStripButton();
         this.panToolButton = new System.Windows.Forms.ToolStripButton();
         this.showToolButton = new System.Windows.Forms.ToolStripButton();
         this.ribbonControl = new Qios.DevSuite.Components.Ribbon.QRibbon();
         this.ribbonPageHome = new Qios.DevSuite.Components.Ribbon.QRibbonPage();
         this.ribbonPanelFile = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
         this.ribbonGroupC = new Qios.DevSuite.Components.Ribbon.QRibbonItemGroup();
         this.ribbonItemG = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemH = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemI = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonGroupA = new Qios.DevSuite.Components.Ribbon.QRibbonItemGroup();
         this.ribbonItemA = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemB = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemC = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonSeparator = new Qios.DevSuite.Components.Ribbon.QRibbonSeparator();
         this.ribbonGroupB = new Qios.DevSuite.Components.Ribbon.QRibbonItemGroup();
         this.ribbonItemD = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemE = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonPanelOptions = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
         this.ribbonGroupD = new Qios.DevSuite.Components.Ribbon.QRibbonItemGroup();
         this.ribbonItemK = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemJ = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemL = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonPageEdit = new Qios.DevSuite.Components.Ribbon.QRibbonPage();
         this.ribbonPanelEdit = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
         this.cutOrderRibbonItem = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonPageView = new Qios.DevSuite.Components.Ribbon.QRibbonPage();
         this.ribbonPanelView = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
         this.ribbonItemN = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonPanelTools = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
         this.ribbonItemO = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemP = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonPageTools = new Qios.DevSuite.Components.Ribbon.QRibbonPage();
         this.ribbonPanelPath = new Qios.DevSuite.Components.Ribbon.QRibbonPanel();
         this.ribbonItemM = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonGroupE = new Qios.DevSuite.Components.Ribbon.QRibbonItemGroup();
         this.ribbonItemQ = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         this.ribbonItemR = new Qios.DevSuite.Components.Ribbon.QRibbonItem();
         toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
         this.mainMenu.SuspendLayout();
         this.mainToolStrip.SuspendLayout();
         this.secondaryToolStrip.SuspendLayout();
         this.contextMenuA.SuspendLayout();
         this.contextMenuB.SuspendLayout();
         this.pathToolStrip.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
         ((System.Windows.Forms.Control)(this.ribbonControl)).SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageHome)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageEdit)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageView)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageTools)).BeginInit();
         this.SuspendLayout();
         // 
         // toolStripSeparator18
         // 
         toolStripSeparator18.MergeAction = System.Windows.Forms.MergeAction.Insert;
         toolStripSeparator18.MergeIndex = 18;
         toolStripSeparator18.Name = "toolStripSeparator18";
         toolStripSeparator18.Size = new System.Drawing.Size(235, 6);
         // 
         // mainMenu
         // 
         this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.viewMenuItem,
            this.pathMenuItemA});
         this.mainMenu.Location = new System.Drawing.Point(0, 0);
         this.mainMenu.Name = "menuStrip1";
         this.mainMenu.Size = new System.Drawing.Size(950, 24);
         this.mainMenu.TabIndex = 2;
         this.mainMenu.Text = "menuStrip";
         // 
         // fileMenuItem
         // 
         this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutOrderMenuItem,
            this.menuSeparatorA});
         this.fileMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
         this.fileMenuItem.MergeIndex = 2;
         this.fileMenuItem.Name = "fileToolStripMenuItem";
         this.fileMenuItem.Size = new System.Drawing.Size(44, 20);
         this.fileMenuItem.Text = "File";
         // 
         // cutOrderMenuItem
         // 
         this.cutOrderMenuItem.Image = ImageResources.GetBitmapResource09();
         this.cutOrderMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.cutOrderMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.cutOrderMenuItem.MergeIndex = 3;
         this.cutOrderMenuItem.Name = "mergeFromSymbolFileToolStripMenuItem";
         this.cutOrderMenuItem.Size = new System.Drawing.Size(126, 22);
         this.cutOrderMenuItem.Text = "Toolpath";
         this.cutOrderMenuItem.Click += new System.EventHandler((object a, EventArgs e) =>
         {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)a;
            if (menuItem != null)
            {
               if (menuItem.Checked)
               {
                  menuItem.Checked = false;
                  cachedMethod5.Invoke(MdiParent, new Object[] { StringLookup.fl(1654185049) });
                  return;
               }
               menuItem.Checked = true;
               cachedMethod5.Invoke(MdiParent, new Object[] { StringLookup.fl(1654185057) });
            }
         });
         // 
         // menuSeparatorA
         // 
         this.menuSeparatorA.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.menuSeparatorA.MergeIndex = 4;
         this.menuSeparatorA.Name = "toolStripSeparator11";
         this.menuSeparatorA.Size = new System.Drawing.Size(123, 6);
         // 
         // viewMenuItem
         // 
         this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.templateMenuItemB,
            this.toolsMenuItem,
            this.drillsToolStripMenuItem,
            this.stepMenuItem,
            this.layerMenuItemB,
            this.rapidMenuItem,
            this.layerMenuItemA,
            this.separatorF,
            this.templateMenuItemA,
            this.settingsMenuItem,
            this.separatorG,
            this.helpMenuItem,
            this.batchMenuItem,
            toolStripSeparator18,
            this.pathMenuItemD,
            this.toolSeparatorC,
            this.exportMenuItem,
            this.importMenuItem,
            this.menuSeparatorB,
            this.optionsMenuItem});
         this.viewMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
         this.viewMenuItem.Name = "formsToolStripMenuItem";
         this.viewMenuItem.Size = new System.Drawing.Size(76, 20);
         this.viewMenuItem.Text = "Edit";
         // 
         // templateMenuItemB
         // 
         this.templateMenuItemB.MergeAction = System.Windows.Forms.MergeAction.Replace;
         this.templateMenuItemB.MergeIndex = 0;
         this.templateMenuItemB.Name = "llowPlungeChangesToolStripMenuItem";
         this.templateMenuItemB.Size = new System.Drawing.Size(238, 22);
         this.templateMenuItemB.Text = "&Just Goto Toolpath";
         this.templateMenuItemB.Click += new System.EventHandler(this.OnMachineSettingsClick);
         // 
         // toolsMenuItem
         // 
         this.toolsMenuItem.Image = ImageResources.GetBitmapResource28();
         this.toolsMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.toolsMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.toolsMenuItem.MergeIndex = 6;
         this.toolsMenuItem.Name = "showPathPreviewToolStripMenuItem";
         this.toolsMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
         this.toolsMenuItem.Size = new System.Drawing.Size(238, 22);
         this.toolsMenuItem.Text = "Enable Path &Preview";
         this.toolsMenuItem.Click += new System.EventHandler((object a, EventArgs e) =>
            {
               if (m_pdataSet.IsSelectionValidForOperation(ArtDataSet.EntityOperationType.Interpolate, true, "Show toolpath preview"))
               {
                  EnablePathPreviewMode();
                  Execute("PathPreviewMode");
               }
            });
         // 
         // drillsToolStripMenuItem
         // 
         this.drillsToolStripMenuItem.Image = ImageResources.GetBitmapResource18();
         this.drillsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.drillsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.drillsToolStripMenuItem.MergeIndex = 7;
         this.drillsToolStripMenuItem.Name = "drillsToolStripMenuItem";
         this.drillsToolStripMenuItem.Size = new System.Drawing.Size(238, 22);
         this.drillsToolStripMenuItem.Text = "&Add Drills";
         this.drillsToolStripMenuItem.Click += new System.EventHandler(this.OnMillClick);
         // 
         // stepMenuItem
         // 
         this.stepMenuItem.Image = ImageResources.GetBitmapResource07();
         this.stepMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.stepMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.stepMenuItem.MergeIndex = 8;
         this.stepMenuItem.Name = "reverseDirectionToolStripMenuItem";
         this.stepMenuItem.Size = new System.Drawing.Size(238, 22);
         this.stepMenuItem.Text = "&Reverse Direction";
         this.stepMenuItem.Click += new System.EventHandler(this.OnPrepareClick);
         // 
         // layerMenuItemB
         // 
         this.layerMenuItemB.Image = ImageResources.GetBitmapResource22();
         this.layerMenuItemB.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.layerMenuItemB.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.layerMenuItemB.MergeIndex = 9;
         this.layerMenuItemB.Name = "outToolStripMenuItem";
         this.layerMenuItemB.Size = new System.Drawing.Size(238, 22);
         this.layerMenuItemB.Text = "&Create Jump";
         this.layerMenuItemB.Click += new System.EventHandler(this.OnEngraveClick);
         //
         // rapidMenuItem
         // 
         this.rapidMenuItem.Image = ImageResources.GetBitmapResource15();
         this.rapidMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.rapidMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.rapidMenuItem.MergeIndex = 10;
         this.rapidMenuItem.Name = "closeOutsideLinksToolStripMenuItem";
         this.rapidMenuItem.Size = new System.Drawing.Size(238, 22);
         this.rapidMenuItem.Text = "&Close Out Links";
         // 
         // layerMenuItemA
         // 
         this.layerMenuItemA.Image = ImageResources.GetBitmapResource30();
         this.layerMenuItemA.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.layerMenuItemA.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.layerMenuItemA.MergeIndex = 11;
         this.layerMenuItemA.Name = "extendLinkToolStripMenuItem";
         this.layerMenuItemA.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
         this.layerMenuItemA.Size = new System.Drawing.Size(238, 22);
         this.layerMenuItemA.Text = "E&xtend Link";
         this.layerMenuItemA.Click += new System.EventHandler(this.OnSecondSelectionActionClick);
         // 
         // separatorF
         // 
         this.separatorF.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.separatorF.MergeIndex = 12;
         this.separatorF.Name = StringLookup.fl(1654174827);
         this.separatorF.Size = new System.Drawing.Size(235, 6);
         // 
         // templateMenuItemA
         // 
         this.templateMenuItemA.Image = ImageResources.GetBitmapResource20();
         this.templateMenuItemA.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.templateMenuItemA.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.templateMenuItemA.MergeIndex = 13;
         this.templateMenuItemA.Name = StringLookup.fl(1654174733);
         this.templateMenuItemA.Size = new System.Drawing.Size(238, 22);
         this.templateMenuItemA.Text = StringLookup.fl(1654174742);
         this.templateMenuItemA.Click += new System.EventHandler(this.OnToolpathRequested);
         // 
         // settingsMenuItem
         // 
         this.settingsMenuItem.Image = ImageResources.GetBitmapResource13();
         this.settingsMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.settingsMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.settingsMenuItem.MergeIndex = 14;
         this.settingsMenuItem.Name = StringLookup.fl(1654174782);
         this.settingsMenuItem.Size = new System.Drawing.Size(238, 22);
         this.settingsMenuItem.Text = StringLookup.fl(1654175703);
         this.settingsMenuItem.Click += new System.EventHandler(this.OnSelectionDeleteClick);
         // 
         // separatorG
         // 
         this.separatorG.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.separatorG.MergeIndex = 15;
         this.separatorG.Name = StringLookup.fl(1654175743);
         this.separatorG.Size = new System.Drawing.Size(235, 6);
         // 
         // helpMenuItem
         // 
         this.helpMenuItem.Image = ImageResources.GetBitmapResource26();
         this.helpMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.helpMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.helpMenuItem.MergeIndex = 16;
         this.helpMenuItem.Name = StringLookup.fl(1654175616);
         this.helpMenuItem.Size = new System.Drawing.Size(238, 22);
         this.helpMenuItem.Text = StringLookup.fl(1654175667);
         this.helpMenuItem.Click += new System.EventHandler(this.OnSheetActionForwardClick);
         // 
         // batchMenuItem
         // 
         this.batchMenuItem.Image = ImageResources.GetBitmapResource24();
         this.batchMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.batchMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.batchMenuItem.MergeIndex = 17;
         this.batchMenuItem.Name = StringLookup.fl(1654175593);
         this.batchMenuItem.Size = new System.Drawing.Size(238, 22);
         this.batchMenuItem.Text = StringLookup.fl(1654175498);
         this.batchMenuItem.Click += new System.EventHandler((object a, EventArgs e) =>
         {
            BeginLinkSelection(a, e);
         });
         // 
         // pathMenuItemD
         // 
         this.pathMenuItemD.Image = ImageResources.GetBitmapResource04();
         this.pathMenuItemD.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.pathMenuItemD.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.pathMenuItemD.MergeIndex = 19;
         this.pathMenuItemD.Name = StringLookup.fl(1654175510);
         this.pathMenuItemD.Size = new System.Drawing.Size(238, 22);
         this.pathMenuItemD.Text = StringLookup.fl(1654175539);
         this.pathMenuItemD.Click += new System.EventHandler(this.BeginBridgeSelection);
         // 
         // toolSeparatorC
         // 
         this.toolSeparatorC.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.toolSeparatorC.MergeIndex = 20;
         this.toolSeparatorC.Name = StringLookup.fl(1654175424);
         this.toolSeparatorC.Size = new System.Drawing.Size(235, 6);
         // 
         // exportMenuItem
         //
         this.exportMenuItem.Image = ImageResources.GetBitmapResource09();
         this.exportMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.exportMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.exportMenuItem.MergeIndex = 21;
         this.exportMenuItem.Name = StringLookup.fl(1654175466);
         this.exportMenuItem.Size = new System.Drawing.Size(238, 22);
         this.exportMenuItem.Text = StringLookup.fl(1654175360);
         this.exportMenuItem.Click += new System.EventHandler(this.OnSortMinDistClick);
         //
         // importMenuItem
         // 
         this.importMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printMenuItem,
            this.saveMenuItem,
            this.closeMenuItem});
         this.importMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.importMenuItem.MergeIndex = 22;
         this.importMenuItem.Name = StringLookup.fl(1654175400);
         this.importMenuItem.Size = new System.Drawing.Size(238, 22);
         this.importMenuItem.Text = StringLookup.fl(1654175324);
         // 
         // printMenuItem
         // 
         this.printMenuItem.Name = StringLookup.fl(1654175330);
         this.printMenuItem.Size = new System.Drawing.Size(165, 22);
         this.printMenuItem.Text = StringLookup.fl(1654175261);
         this.printMenuItem.Click += new System.EventHandler(this.OnSheetCutOrderClick);
         // 
         // saveMenuItem
         // 
         this.saveMenuItem.Name = StringLookup.fl(1654175279);
         this.saveMenuItem.Size = new System.Drawing.Size(165, 22);
         this.saveMenuItem.Text = StringLookup.fl(1654172109);
         this.saveMenuItem.Click += new System.EventHandler(this.OnSheetRowOrderClick);
         // 
         // closeMenuItem
         // 
         this.closeMenuItem.Enabled = false;
         this.closeMenuItem.Name = StringLookup.fl(1654172098);
         this.closeMenuItem.Size = new System.Drawing.Size(165, 22);
         this.closeMenuItem.Text = StringLookup.fl(1654172045);
         this.closeMenuItem.Visible = false;
         // 
         // menuSeparatorB
         // 
         this.menuSeparatorB.MergeAction = System.Windows.Forms.MergeAction.Insert;
         this.menuSeparatorB.MergeIndex = 23;
         this.menuSeparatorB.Name = StringLookup.fl(1654172052);
         this.menuSeparatorB.Size = new System.Drawing.Size(235, 6);
         // 
         // optionsMenuItem
         // 
         this.optionsMenuItem.Name = StringLookup.fl(1654172094);
         this.optionsMenuItem.Size = new System.Drawing.Size(238, 22);
         this.optionsMenuItem.Text = StringLookup.fl(1654171991);
         this.optionsMenuItem.Click += new System.EventHandler((object a, EventArgs e) =>
         {
            cachedMethod9.Invoke(MdiParent, new Object[] { true });
         });
         // 
         // pathMenuItemA
         // 
         this.pathMenuItemA.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pathMenuItemB,
            this.pathMenuItemC});
         this.pathMenuItemA.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
         this.pathMenuItemA.MergeIndex = 0;
         this.pathMenuItemA.Name = StringLookup.fl(1654172027);
         this.pathMenuItemA.Size = new System.Drawing.Size(61, 20);
         this.pathMenuItemA.Text = StringLookup.fl(1654171928);
         // 
         // pathMenuItemB
         // 
         this.pathMenuItemB.MergeAction = System.Windows.Forms.MergeAction.Replace;
         this.pathMenuItemB.MergeIndex = 0;
         this.pathMenuItemB.Name = StringLookup.fl(1654171945);
         this.pathMenuItemB.Size = new System.Drawing.Size(200, 22);
         this.pathMenuItemB.Text = StringLookup.fl(1654171844);
         this.pathMenuItemB.Click += new System.EventHandler(this.OpenToolDefaults);
         // 
         // pathMenuItemC
         // 
         this.pathMenuItemC.MergeAction = System.Windows.Forms.MergeAction.Replace;
         this.pathMenuItemC.MergeIndex = 1;
         this.pathMenuItemC.Name = StringLookup.fl(1654171884);
         this.pathMenuItemC.Size = new System.Drawing.Size(200, 22);
         this.pathMenuItemC.Text = StringLookup.fl(1654171785);
         this.pathMenuItemC.Click += new System.EventHandler(this.OpenToolChanger);
         // 
         // mainToolStrip
         // 
         this.mainToolStrip.Dock = System.Windows.Forms.DockStyle.Left;
         this.mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolButton});
         this.mainToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
         this.mainToolStrip.Location = new System.Drawing.Point(0, 24);
         this.mainToolStrip.Name = "newToolStrip";
         this.mainToolStrip.Size = new System.Drawing.Size(32, 242);
         this.mainToolStrip.TabIndex = 4;
         this.mainToolStrip.Text = "Test";
         this.mainToolStrip.Visible = false;
         // 
         // openToolButton
         // 
         this.openToolButton.CheckOnClick = true;
         this.openToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.openToolButton.Image = ImageResources.GetBitmapResource28();
         this.openToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.openToolButton.Name = "newToolStripOtherButton";
         this.openToolButton.Size = new System.Drawing.Size(21, 20);
         this.openToolButton.Text = StringLookup.fl(1654171729);
         this.openToolButton.CheckedChanged += new System.EventHandler(this.UpdateModeButton);
         // 
         // secondaryToolStrip
         // 
         this.secondaryToolStrip.Anchor = System.Windows.Forms.AnchorStyles.None;
         this.secondaryToolStrip.Dock = System.Windows.Forms.DockStyle.None;
         this.secondaryToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.runToolButton});
         this.secondaryToolStrip.Location = new System.Drawing.Point(583, 99);
         this.secondaryToolStrip.Name = "newToolStrip2";
         this.secondaryToolStrip.Size = new System.Drawing.Size(35, 25);
         this.secondaryToolStrip.TabIndex = 23;
         this.secondaryToolStrip.Text = StringLookup.fl(1654171659);
         // 
         // runToolButton
         // 
         this.runToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.runToolButton.Image = ImageResources.GetBitmapResource09();
         this.runToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.runToolButton.Name = "newToolStripButton";
         this.runToolButton.Size = new System.Drawing.Size(23, 22);
         this.runToolButton.Text = StringLookup.fl(1654171686);
         this.runToolButton.Click += new System.EventHandler(this.OnSheetActionClick);
         // 
         // contextMenuA
         // 
         this.contextMenuA.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSeparatorA,
            this.addBridgeMenuItem,
            this.contextItemB,
            this.contextItemC});
         this.contextMenuA.Name = "toolContextMenuStrip";
         this.contextMenuA.Size = new System.Drawing.Size(186, 76);
         // 
         // toolSeparatorA
         // 
         this.toolSeparatorA.Name = "toolStripSeparator26";
         this.toolSeparatorA.Size = new System.Drawing.Size(182, 6);
         // 
         // addBridgeMenuItem
         // 
         this.addBridgeMenuItem.Name = "addRecordToolStripMenuItem";
         this.addBridgeMenuItem.Size = new System.Drawing.Size(185, 22);
         this.addBridgeMenuItem.Text = "Edit Records";
         this.addBridgeMenuItem.Click += new System.EventHandler((object a, EventArgs e) =>
         {
            DialogResult result = ShowBridgeDialog();
         });
         // 
         // contextItemB
         // 
         this.contextItemB.Name = "toolStripMenuItem2";
         this.contextItemB.Size = new System.Drawing.Size(185, 22);
         this.contextItemB.Text = "Delete Bridge[s]";
         this.contextItemB.Click += new System.EventHandler((object a, EventArgs e) =>
            {
               m_pdataSet.EnableMutipleUndo();
               m_pdataSet.RemoveBridge(hoveredEntity, passCount, bridgeIndex);
               m_pdataSet.DisableMutipleUndo();            
               DisplayForm.Art3D.UpdateDisplayCritical();
            });
         // 
         // contextItemC
         // 
         this.contextItemC.Name = "saveByFilterToolStripMenuItem";
         this.contextItemC.Size = new System.Drawing.Size(185, 22);
         this.contextItemC.Text = "Save By Filter";
         this.contextItemC.Click += new System.EventHandler(this.EditBridge);
         // 
         // contextMenuB
         // 
         this.contextMenuB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolSeparatorB,
            this.linkMenuItem});
         this.contextMenuB.Name = "motorsContextMenuStrip";
         this.contextMenuB.Size = new System.Drawing.Size(143, 32);
         // 
         // toolSeparatorB
         // 
         this.toolSeparatorB.Name = "toolStripSeparator17";
         this.toolSeparatorB.Size = new System.Drawing.Size(139, 6);
         // 
         // linkMenuItem
         // 
         this.linkMenuItem.Name = "removeRecordToolStripMenuItem";
         this.linkMenuItem.Size = new System.Drawing.Size(142, 22);
         this.linkMenuItem.Text = "Remove Link";
         this.linkMenuItem.Click += new System.EventHandler((object a, EventArgs e) =>
         {
            m_pdataSet.EnableMutipleUndo();
            m_pdataSet.DeLink(linkData.Source, linkData.SourceToolpathIndex);
            m_pdataSet.DisableMutipleUndo();

            ClosedShape closedShape = linkData.Destination;
            int lastToolpathIndex = linkData.DestinationToolpathIndex;
            LinkData link = closedShape.ToolPaths[lastToolpathIndex].NextLink;
            while (link != null)
            {
               closedShape = link.Destination;
               lastToolpathIndex = link.DestinationToolpathIndex;

               link = closedShape.ToolPaths[lastToolpathIndex].NextLink;
            }

            linkStore.AddAssociation(closedShape, lastToolpathIndex);
            linkStore.AddAssociation(linkData.Source, linkData.SourceToolpathIndex, linkData.SourceRootEntity);

            DisplayForm.Art3D.StartPoints = CollectStartPoints();
            DisplayForm.Art3D.UpdateDisplay = true;
         });
         // 
         // pathToolStrip
         // 
         this.pathToolStrip.Anchor = System.Windows.Forms.AnchorStyles.None;
         this.pathToolStrip.Dock = System.Windows.Forms.DockStyle.None;
         this.pathToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolButton,
            this.drillsToolStripButton,
            this.stepToolButton,
            this.saveToolButton,
            this.rapidToolButton,
            this.redoToolButton,
            this.separatorD,
            this.previewToolButton,
            this.zoomOutToolButton,
            this.separatorE,
            this.fitToolButton,
            this.simulateToolButton,
            this.panToolButton,
            this.showToolButton});
         this.pathToolStrip.Location = new System.Drawing.Point(317, 99);
         this.pathToolStrip.Name = "pathControlsRibbon";
         this.pathToolStrip.Size = new System.Drawing.Size(277, 25);
         this.pathToolStrip.TabIndex = 27;
         this.pathToolStrip.Text = StringLookup.fl(1654171729);
         // 
         // zoomInToolButton
         // 
         this.zoomInToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.zoomInToolButton.Image = ImageResources.GetBitmapResource28();
         this.zoomInToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.zoomInToolButton.Name = "flipPathToolStripButton";
         this.zoomInToolButton.Size = new System.Drawing.Size(23, 22);
         this.zoomInToolButton.Text = "Reverse Direction of Toolpath";
         this.zoomInToolButton.Click += new System.EventHandler(this.OnSelectionActionClick);
         // 
         // drillsToolStripButton
         // 
         this.drillsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.drillsToolStripButton.Image = ImageResources.GetBitmapResource18();
         this.drillsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.drillsToolStripButton.Name = "drillsToolStripButton";
         this.drillsToolStripButton.Size = new System.Drawing.Size(23, 22);
         this.drillsToolStripButton.Text = StringLookup.fl(1654172174);
         this.drillsToolStripButton.Click += new System.EventHandler(this.OnMillClick);
         // 
         // stepToolButton
         // 
         this.stepToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.stepToolButton.Image = ImageResources.GetBitmapResource07();
         this.stepToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.stepToolButton.Name = "outLinksToolStripButton";
         this.stepToolButton.Size = new System.Drawing.Size(23, 22);
         this.stepToolButton.Text = "Add To Close Out Links Only [Y12]";
         this.stepToolButton.Click += new System.EventHandler(this.OnPrepareClick);
         // 
         // saveToolButton
         // 
         this.saveToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.saveToolButton.Image = ImageResources.GetBitmapResource22();
         this.saveToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.saveToolButton.Name = "lightningWeldToolStripButton";
         this.saveToolButton.Size = new System.Drawing.Size(23, 22);
         this.saveToolButton.Text = "Untrim Shapes";
         this.saveToolButton.Click += new System.EventHandler(this.EngraveSelectedShapes);
         // 
         // rapidToolButton
         // 
         this.rapidToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.rapidToolButton.Image = ImageResources.GetBitmapResource15();
         this.rapidToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.rapidToolButton.Name = "copyToolStripButton";
         this.rapidToolButton.Size = new System.Drawing.Size(23, 22);
         this.rapidToolButton.Text = "Copy Toolpath To ...";
         this.rapidToolButton.Click += new System.EventHandler(this.OnDiamondCutClick);
         // 
         // redoToolButton
         // 
         this.redoToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.redoToolButton.Image = ImageResources.GetBitmapResource30();
         this.redoToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.redoToolButton.Name = "pasteToolStripButton";
         this.redoToolButton.Size = new System.Drawing.Size(23, 22);
         this.redoToolButton.Text = StringLookup.fl(1654173035);
         this.redoToolButton.ToolTipText = StringLookup.fl(1654173035);
         this.redoToolButton.Click += new System.EventHandler((object sender, EventArgs e) =>
         {
            if (m_pdataSet.IsSelectionValidForOperation(ArtDataSet.EntityOperationType.LightningWeld, true, StringLookup.fl(1654173035)))
            {
               EnablePathPreviewMode();
               Execute("DoLightningWeld");
            }
         });
         // 
         // separatorD
         // 
         this.separatorD.Name = "toolStripSeparator20";
         this.separatorD.Size = new System.Drawing.Size(6, 25);
         // 
         // previewToolButton
         // 
         this.previewToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.previewToolButton.Image = ImageResources.GetBitmapResource20();
         this.previewToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.previewToolButton.Name = "designToolCutButton";
         this.previewToolButton.Size = new System.Drawing.Size(23, 22);
         this.previewToolButton.Text = "Preview Path";
         this.previewToolButton.Click += new System.EventHandler(this.OnToolpathRequested);
         // 
         // zoomOutToolButton
         // 
         this.zoomOutToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.zoomOutToolButton.Image = ImageResources.GetBitmapResource13();
         this.zoomOutToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.zoomOutToolButton.Name = "symbolDesignToolCutButton";
         this.zoomOutToolButton.Size = new System.Drawing.Size(23, 22);
         this.zoomOutToolButton.Text = StringLookup.fl(1654172899);
         this.zoomOutToolButton.Click += new System.EventHandler(this.OnSelectionDeleteClick);
         // 
         // separatorE
         //         
         this.separatorE.Name = "toolStripSeparator21";
         this.separatorE.Size = new System.Drawing.Size(6, 25);
         // 
         // fitToolButton
         // 
         this.fitToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.fitToolButton.Image = ImageResources.GetBitmapResource26();
         this.fitToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.fitToolButton.Name = "associationsButton";
         this.fitToolButton.Size = new System.Drawing.Size(23, 22);
         this.fitToolButton.Text = StringLookup.fl(1654172747);
         this.fitToolButton.Click += new System.EventHandler(this.OnSheetSecondaryClick);
         // 
         // simulateToolButton
         // 
         this.simulateToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.simulateToolButton.Image = ImageResources.GetBitmapResource24();
         this.simulateToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.simulateToolButton.Name = "inLinkToolStripButton";
         this.simulateToolButton.Size = new System.Drawing.Size(23, 22);
         this.simulateToolButton.Text = "Show In Link [Y11]";
         this.simulateToolButton.Click += new System.EventHandler(this.BeginLinkSelection);
         // 
         // panToolButton
         // 
         this.panToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.panToolButton.Image = ImageResources.GetBitmapResource04();
         this.panToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.panToolButton.Name = "outLinkToolStripButton";
         this.panToolButton.Size = new System.Drawing.Size(23, 22);
         this.panToolButton.Text = "Create Jump Link [Y13]";
         this.panToolButton.Click += new System.EventHandler(this.BeginBridgeSelection);
         // 
         // showToolButton
         // 
         this.showToolButton.CheckOnClick = true;
         this.showToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
         this.showToolButton.Image = ImageResources.GetBitmapResource02();
         this.showToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
         this.showToolButton.Name = StringLookup.fl(1654173639);
         this.showToolButton.Size = new System.Drawing.Size(23, 22);
         this.showToolButton.Text = "Extend Close Out Link[Y9]";
         this.showToolButton.Visible = false;
         // 
         // ribbonControl
         // 
         this.ribbonControl.ActivateNextKey = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.Back)
                     | System.Windows.Forms.Keys.Control)));
         this.ribbonControl.ActivatePreviousKey = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.Back)
                     | System.Windows.Forms.Keys.Shift)
                     | System.Windows.Forms.Keys.Control)));
         this.ribbonControl.ActiveTabPage = this.ribbonPageHome;
         this.ribbonControl.BackgroundImageAlign = ((Qios.DevSuite.Components.QImageAlign)(((Qios.DevSuite.Components.QImageAlign.TopLeft | Qios.DevSuite.Components.QImageAlign.Stretch)
                     | Qios.DevSuite.Components.QImageAlign.ClusterInTopRight)));
         this.ribbonControl.ChildCompositeColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonControl.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonControl.Controls.Add(this.ribbonPageHome);
         this.ribbonControl.Controls.Add(this.ribbonPageEdit);
         this.ribbonControl.Controls.Add(this.ribbonPageView);
         this.ribbonControl.Controls.Add(this.ribbonPageTools);
         this.ribbonControl.Cursor = System.Windows.Forms.Cursors.Default;
         this.ribbonControl.FontScope = Qios.DevSuite.Components.QFontScope.Inherited;
         this.ribbonControl.Location = new System.Drawing.Point(42, 80);
         this.ribbonControl.Name = "qRibbon1";
         this.ribbonControl.PersistGuid = new System.Guid("d2c9c9b9-460c-4acc-9100-6405cbc8bfff");
         this.ribbonControl.ShortcutScope = Qios.DevSuite.Components.QShortcutScope.Control;
         this.ribbonControl.Size = new System.Drawing.Size(730, 134);
         this.ribbonControl.TabIndex = 28;
         this.ribbonControl.TabPageCloseBehavior = Qios.DevSuite.Components.QTabPageCloseBehavior.None;
         this.ribbonControl.Text = "qRibbon";
         // 
         // ribbonPageHome
         // 
         this.ribbonPageHome.BackgroundImageAlign = ((Qios.DevSuite.Components.QImageAlign)(((Qios.DevSuite.Components.QImageAlign.TopLeft | Qios.DevSuite.Components.QImageAlign.Stretch)
                     | Qios.DevSuite.Components.QImageAlign.ClusterInTopRight)));
         this.ribbonPageHome.ButtonDockStyle = Qios.DevSuite.Components.QTabButtonDockStyle.Right;
         this.ribbonPageHome.ButtonOrder = 1;
         this.ribbonPageHome.ChildCompositeColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageHome.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageHome.FontScope = Qios.DevSuite.Components.QFontScope.Inherited;
         this.ribbonPageHome.HotkeyText = "Home";
         this.ribbonPageHome.Items.Add(this.ribbonPanelFile);
         this.ribbonPageHome.Items.Add(this.ribbonPanelOptions);
         this.ribbonPageHome.Location = new System.Drawing.Point(2, 31);
         this.ribbonPageHome.ManualSortIndex = 10;
         this.ribbonPageHome.Name = "qRibbonPage1";
         this.ribbonPageHome.PersistGuid = new System.Guid("c80e36ac-5421-4feb-85be-ce2aab521837");
         this.ribbonPageHome.Size = new System.Drawing.Size(724, 99);
         this.ribbonPageHome.Text = StringLookup.fl(1654171729);
         this.ribbonPageHome.Activated += new System.EventHandler(this.ribbonPageHome_Activated);
         // 
         // ribbonPanelFile
         // 
         this.ribbonPanelFile.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPanelFile.Icon = ((System.Drawing.Icon)(resources.GetObject(StringLookup.fl(1654173460))));
         this.ribbonPanelFile.IconResourceName = StringLookup.fl(1654173503);
         this.ribbonPanelFile.Items.Add(this.ribbonGroupC);
         this.ribbonPanelFile.Items.Add(this.ribbonGroupA);
         this.ribbonPanelFile.Items.Add(this.ribbonSeparator);
         this.ribbonPanelFile.Items.Add(this.ribbonGroupB);
         this.ribbonPanelFile.Title = StringLookup.fl(1654173439);
         // 
         // ribbonGroupC
         // 
         this.ribbonGroupC.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonGroupC.Configuration.MinimumSize = new System.Drawing.Size(6, 6);
         this.ribbonGroupC.Items.Add(this.ribbonItemG);
         this.ribbonGroupC.Items.Add(this.ribbonItemH);
         this.ribbonGroupC.Items.Add(this.ribbonItemI);
         // 
         // ribbonItemG
         // 
         this.ribbonItemG.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemG.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemG.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemG.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemG.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(55, 0);
         this.ribbonItemG.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemG.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemG.HotkeyText = StringLookup.fl(1654173321);
         this.ribbonItemG.IconResourceName = StringLookup.fl(1654173503);
         this.ribbonItemG.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemG.Title = StringLookup.fl(1654173313);
         this.ribbonItemG.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemG.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemG_ItemActivated);
         // 
         // ribbonItemH
         // 
         this.ribbonItemH.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemH.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemH.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemH.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemH.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(55, 0);
         this.ribbonItemH.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemH.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemH.HotkeyText = StringLookup.fl(1654173335);
         this.ribbonItemH.IconResourceName = StringLookup.fl(1654173359);
         this.ribbonItemH.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemH.Title = StringLookup.fl(1654173291);
         this.ribbonItemH.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemH.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemH_ItemActivated);
         // 
         // ribbonItemI
         // 
         this.ribbonItemI.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemI.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemI.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemI.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemI.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(60, 0);
         this.ribbonItemI.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemI.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemI.HotkeyText = StringLookup.fl(1654173305);
         this.ribbonItemI.IconResourceName = StringLookup.fl(1654173297);
         this.ribbonItemI.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemI.Title = StringLookup.fl(1654173246);
         this.ribbonItemI.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemI.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemI_ItemActivated);
         // 
         // ribbonGroupA
         // 
         this.ribbonGroupA.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonGroupA.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonGroupA.Configuration.MinimumSize = new System.Drawing.Size(6, 6);
         this.ribbonGroupA.Items.Add(this.ribbonItemA);
         this.ribbonGroupA.Items.Add(this.ribbonItemB);
         this.ribbonGroupA.Items.Add(this.ribbonItemC);
         // 
         // ribbonItemA
         // 
         this.ribbonItemA.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemA.Configuration.Margin = new Qios.DevSuite.Components.QMargin(-2, 0, 0, 0);
         this.ribbonItemA.Configuration.MinimumSize = new System.Drawing.Size(18, 18);
         this.ribbonItemA.Configuration.Padding = new Qios.DevSuite.Components.QPadding(2, 3, 3, 2);
         this.ribbonItemA.Configuration.StretchHorizontal = true;
         this.ribbonItemA.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemA.HotkeyText = StringLookup.fl(1654173234);
         this.ribbonItemA.IconResourceName = StringLookup.fl(1654170058);
         this.ribbonItemA.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemA.Title = StringLookup.fl(1654169990);
         this.ribbonItemA.ToolTipText = StringLookup.fl(1654170007);
         this.ribbonItemA.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemA.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemA_ItemActivated);
         // 
         // ribbonItemB
         // 
         this.ribbonItemB.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemB.Configuration.Margin = new Qios.DevSuite.Components.QMargin(-2, 0, 0, 0);
         this.ribbonItemB.Configuration.MinimumSize = new System.Drawing.Size(18, 18);
         this.ribbonItemB.Configuration.Padding = new Qios.DevSuite.Components.QPadding(2, 3, 3, 2);
         this.ribbonItemB.Configuration.StretchHorizontal = true;
         this.ribbonItemB.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemB.HotkeyText = StringLookup.fl(1654170040);
         this.ribbonItemB.IconResourceName = StringLookup.fl(1654170032);
         this.ribbonItemB.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemB.Title = StringLookup.fl(1654169972);
         this.ribbonItemB.ToolTipText = StringLookup.fl(1654172174);
         this.ribbonItemB.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemB.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemB_ItemActivated);
         // 
         // ribbonItemC
         // 
         this.ribbonItemC.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemC.Configuration.Margin = new Qios.DevSuite.Components.QMargin(-2, 0, 0, 0);
         this.ribbonItemC.Configuration.MinimumSize = new System.Drawing.Size(18, 18);
         this.ribbonItemC.Configuration.Padding = new Qios.DevSuite.Components.QPadding(2, 3, 3, 2);
         this.ribbonItemC.Configuration.StretchHorizontal = true;
         this.ribbonItemC.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemC.HotkeyText = StringLookup.fl(1654169856);
         this.ribbonItemC.IconResourceName = StringLookup.fl(1654169880);
         this.ribbonItemC.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemC.Title = StringLookup.fl(1654169813);
         this.ribbonItemC.ToolTipText = StringLookup.fl(1654173035);
         this.ribbonItemC.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemC.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemC_ItemActivated);
         // 
         // ribbonSeparator
         // 
         this.ribbonSeparator.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         // 
         // ribbonGroupB
         // 
         this.ribbonGroupB.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonGroupB.Configuration.MinimumSize = new System.Drawing.Size(6, 6);
         this.ribbonGroupB.Configuration.StretchVertical = true;
         this.ribbonGroupB.Items.Add(this.ribbonItemD);
         this.ribbonGroupB.Items.Add(this.ribbonItemE);
         // 
         // ribbonItemD
         // 
         this.ribbonItemD.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemD.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemD.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemD.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemD.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(60, 0);
         this.ribbonItemD.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemD.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemD.HotkeyText = StringLookup.fl(1654169831);
         this.ribbonItemD.IconResourceName = StringLookup.fl(1654169855);
         this.ribbonItemD.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemD.Title = StringLookup.fl(1654165912);
         this.ribbonItemD.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemD.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemD_ItemActivated);
         // 
         // ribbonItemE
         // 
         this.ribbonItemE.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemE.Configuration.AlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemE.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemE.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemE.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemE.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemE.HotkeyText = StringLookup.fl(1654169789);
         this.ribbonItemE.IconResourceName = StringLookup.fl(1654169781);
         this.ribbonItemE.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemE.Title = StringLookup.fl(1654169716);
         this.ribbonItemE.ToolTipText = StringLookup.fl(1654172899);
         this.ribbonItemE.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemE.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemE_ItemActivated);
         // 
         // ribbonPanelOptions
         // 
         this.ribbonPanelOptions.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPanelOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("qRibbonPanel2.Icon")));
         this.ribbonPanelOptions.IconResourceName = StringLookup.fl(1654169618);
         this.ribbonPanelOptions.Items.Add(this.ribbonGroupD);
         this.ribbonPanelOptions.Title = StringLookup.fl(1654170578);
         // 
         // ribbonGroupD
         // 
         this.ribbonGroupD.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonGroupD.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonGroupD.Configuration.MinimumSize = new System.Drawing.Size(6, 6);
         this.ribbonGroupD.Items.Add(this.ribbonItemK);
         this.ribbonGroupD.Items.Add(this.ribbonItemJ);
         this.ribbonGroupD.Items.Add(this.ribbonItemL);
         // 
         // ribbonItemK
         // 
         this.ribbonItemK.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemK.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemK.HotkeyText = StringLookup.fl(1654170617);
         this.ribbonItemK.IconResourceName = StringLookup.fl(1654170609);
         this.ribbonItemK.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemK.Title = StringLookup.fl(1654175498);
         this.ribbonItemK.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemK.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemK_ItemActivated);
         // 
         // ribbonItemJ
         // 
         this.ribbonItemJ.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemJ.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemJ.HotkeyText = StringLookup.fl(1654170548);
         this.ribbonItemJ.IconResourceName = StringLookup.fl(1654170444);
         this.ribbonItemJ.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemJ.Title = StringLookup.fl(1654175539);
         this.ribbonItemJ.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemJ.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemJ_ItemActivated);
         // 
         // ribbonItemL
         // 
         this.ribbonItemL.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemL.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemL.HotkeyText = StringLookup.fl(1654170484);
         this.ribbonItemL.IconResourceName = StringLookup.fl(1654169618);
         this.ribbonItemL.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemL.Title = StringLookup.fl(1654170383);
         this.ribbonItemL.ToolTipText = StringLookup.fl(1654172747);
         this.ribbonItemL.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemL.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemL_ItemActivated);
         // 
         // ribbonPageEdit
         // 
         this.ribbonPageEdit.BackgroundImageAlign = ((Qios.DevSuite.Components.QImageAlign)(((Qios.DevSuite.Components.QImageAlign.TopLeft | Qios.DevSuite.Components.QImageAlign.Stretch)
                     | Qios.DevSuite.Components.QImageAlign.ClusterInTopRight)));
         this.ribbonPageEdit.ButtonDockStyle = Qios.DevSuite.Components.QTabButtonDockStyle.Right;
         this.ribbonPageEdit.ButtonOrder = 0;
         this.ribbonPageEdit.ChildCompositeColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageEdit.ColorScheme.RibbonItemText.SetColor(StringLookup.fl(1654170390), System.Drawing.Color.Black, false);
         this.ribbonPageEdit.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageEdit.FontScope = Qios.DevSuite.Components.QFontScope.Inherited;
         this.ribbonPageEdit.HotkeyText = StringLookup.fl(1654170401);
         this.ribbonPageEdit.Items.Add(this.ribbonPanelEdit);
         this.ribbonPageEdit.Location = new System.Drawing.Point(2, 31);
         this.ribbonPageEdit.ManualSortIndex = -100;
         this.ribbonPageEdit.Name = StringLookup.fl(1654170425);
         this.ribbonPageEdit.PersistGuid = new System.Guid(StringLookup.fl(1654170308));
         this.ribbonPageEdit.Size = new System.Drawing.Size(724, 99);
         this.ribbonPageEdit.Text = StringLookup.fl(1654170361);
         // 
         // ribbonPanelEdit
         // 
         this.ribbonPanelEdit.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPanelEdit.ItemName = StringLookup.fl(1654170361);
         this.ribbonPanelEdit.Items.Add(this.cutOrderRibbonItem);
         this.ribbonPanelEdit.ManualSortIndex = 50;
         this.ribbonPanelEdit.Title = StringLookup.fl(1654170361);
         // 
         // cutOrderRibbonItem
         // 
         this.cutOrderRibbonItem.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.cutOrderRibbonItem.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.cutOrderRibbonItem.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.cutOrderRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.cutOrderRibbonItem.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(60, 0);
         this.cutOrderRibbonItem.Configuration.TitleConfiguration.WrapText = true;
         this.cutOrderRibbonItem.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.cutOrderRibbonItem.HotkeyText = StringLookup.fl(1654170354);
         this.cutOrderRibbonItem.IconResourceName = StringLookup.fl(1654170245);
         this.cutOrderRibbonItem.Shortcut = System.Windows.Forms.Shortcut.None;
         this.cutOrderRibbonItem.Title = StringLookup.fl(1654170191);
         this.cutOrderRibbonItem.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.cutOrderRibbonItem.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.cutOrderRibbonItem_ItemActivated);
         // 
         // ribbonPageView
         // 
         this.ribbonPageView.BackgroundImageAlign = ((Qios.DevSuite.Components.QImageAlign)(((Qios.DevSuite.Components.QImageAlign.TopLeft | Qios.DevSuite.Components.QImageAlign.Stretch)
                     | Qios.DevSuite.Components.QImageAlign.ClusterInTopRight)));
         this.ribbonPageView.ButtonDockStyle = Qios.DevSuite.Components.QTabButtonDockStyle.Right;
         this.ribbonPageView.ButtonOrder = 3;
         this.ribbonPageView.ChildCompositeColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageView.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageView.FontScope = Qios.DevSuite.Components.QFontScope.Inherited;
         this.ribbonPageView.HotkeyText = StringLookup.fl(1654173321);
         this.ribbonPageView.Items.Add(this.ribbonPanelView);
         this.ribbonPageView.Items.Add(this.ribbonPanelTools);
         this.ribbonPageView.Location = new System.Drawing.Point(2, 31);
         this.ribbonPageView.ManualSortIndex = 40;
         this.ribbonPageView.Name = "referencePage";
         this.ribbonPageView.PersistGuid = new System.Guid("26473277-c500-4ef1-9048-df455cdb3e39");
         this.ribbonPageView.Size = new System.Drawing.Size(724, 99);
         this.ribbonPageView.Text = StringLookup.fl(1654170129);
         this.ribbonPageView.Activated += new System.EventHandler(this.ribbonPageView_Activated);
         // 
         // ribbonPanelView
         // 
         this.ribbonPanelView.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPanelView.ItemName = StringLookup.fl(1654170151);
         this.ribbonPanelView.Items.Add(this.ribbonItemN);
         this.ribbonPanelView.Title = StringLookup.fl(1654170151);
         // 
         // ribbonItemN
         // 
         this.ribbonItemN.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemN.Configuration.ContentLayoutOrder = "TIS";
         this.ribbonItemN.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemN.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemN.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemN.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(55, 0);
         this.ribbonItemN.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemN.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemN.HotkeyText = StringLookup.fl(1654171124);
         this.ribbonItemN.IconResourceName = StringLookup.fl(1654171023);
         this.ribbonItemN.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemN.Title = StringLookup.fl(1654171064);
         this.ribbonItemN.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemN.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemN_ItemActivated);
         // 
         // ribbonPanelTools
         // 
         this.ribbonPanelTools.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPanelTools.IconResourceName = StringLookup.fl(1654170950);
         this.ribbonPanelTools.ItemName = StringLookup.fl(1654170995);
         this.ribbonPanelTools.Items.Add(this.ribbonItemO);
         this.ribbonPanelTools.Items.Add(this.ribbonItemP);
         this.ribbonPanelTools.Title = StringLookup.fl(1654170995);
         // 
         // ribbonItemO
         // 
         this.ribbonItemO.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemO.Configuration.ContentLayoutOrder = "TIS";
         this.ribbonItemO.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemO.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemO.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemO.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(55, 0);
         this.ribbonItemO.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemO.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemO.HotkeyText = StringLookup.fl(1654170887);
         this.ribbonItemO.IconResourceName = StringLookup.fl(1654170950);
         this.ribbonItemO.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemO.Title = StringLookup.fl(1654170910);
         this.ribbonItemO.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemO.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemO_ItemActivated);
         // 
         // ribbonItemP
         // 
         this.ribbonItemP.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemP.Configuration.ContentLayoutOrder = "TIS";
         this.ribbonItemP.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemP.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemP.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemP.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(55, 0);
         this.ribbonItemP.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemP.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemP.HotkeyText = StringLookup.fl(1654170916);
         this.ribbonItemP.IconResourceName = StringLookup.fl(1654170943);
         this.ribbonItemP.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemP.Title = StringLookup.fl(1654170852);
         this.ribbonItemP.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemP.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemP_ItemActivated);
         // 
         // ribbonPageTools
         // 
         this.ribbonPageTools.BackgroundImageAlign = ((Qios.DevSuite.Components.QImageAlign)(((Qios.DevSuite.Components.QImageAlign.TopLeft | Qios.DevSuite.Components.QImageAlign.Stretch)
                     | Qios.DevSuite.Components.QImageAlign.ClusterInTopRight)));
         this.ribbonPageTools.ButtonDockStyle = Qios.DevSuite.Components.QTabButtonDockStyle.Right;
         this.ribbonPageTools.ButtonOrder = 2;
         this.ribbonPageTools.ChildCompositeColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageTools.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPageTools.FontScope = Qios.DevSuite.Components.QFontScope.Inherited;
         this.ribbonPageTools.Items.Add(this.ribbonPanelPath);
         this.ribbonPageTools.Location = new System.Drawing.Point(2, 31);
         this.ribbonPageTools.ManualSortIndex = 20;
         this.ribbonPageTools.Name = "motionMachinePage";
         this.ribbonPageTools.PersistGuid = new System.Guid("d7a63849-6935-424b-8b66-8e9406cfd16e");
         this.ribbonPageTools.Size = new System.Drawing.Size(724, 99);
         this.ribbonPageTools.Text = StringLookup.fl(1654170701);
         // 
         // ribbonPanelPath
         // 
         this.ribbonPanelPath.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonPanelPath.Icon = ((System.Drawing.Icon)(resources.GetObject("motionMachinePanel.Icon")));
         this.ribbonPanelPath.IconResourceName = StringLookup.fl(1654170245);
         this.ribbonPanelPath.ItemName = StringLookup.fl(1654171659);
         this.ribbonPanelPath.Items.Add(this.ribbonItemM);
         this.ribbonPanelPath.Items.Add(this.ribbonGroupE);
         this.ribbonPanelPath.ManualSortIndex = 5;
         this.ribbonPanelPath.Title = StringLookup.fl(1654171659);
         // 
         // ribbonItemM
         // 
         this.ribbonItemM.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemM.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemM.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemM.Configuration.TitleConfiguration.ContentAlignmentHorizontal = Qios.DevSuite.Components.QPartAlignment.Center;
         this.ribbonItemM.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(59, 0);
         this.ribbonItemM.Configuration.TitleConfiguration.WrapText = true;
         this.ribbonItemM.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemM.HotkeyText = StringLookup.fl(1654170730);
         this.ribbonItemM.IconResourceName = StringLookup.fl(1654170245);
         this.ribbonItemM.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemM.Title = StringLookup.fl(1654170749);
         this.ribbonItemM.ToolTipText = StringLookup.fl(1654171686);
         this.ribbonItemM.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemM.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemM_ItemActivated);
         // 
         // ribbonGroupE
         // 
         this.ribbonGroupE.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonGroupE.Configuration.MinimumSize = new System.Drawing.Size(6, 6);
         this.ribbonGroupE.Items.Add(this.ribbonItemQ);
         this.ribbonGroupE.Items.Add(this.ribbonItemR);
         // 
         // ribbonItemQ
         // 
         this.ribbonItemQ.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemQ.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemQ.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemQ.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemQ.HotkeyText = StringLookup.fl(1654170736);
         this.ribbonItemQ.IconResourceName = StringLookup.fl(1654170635);
         this.ribbonItemQ.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemQ.Title = StringLookup.fl(1654171594);
         this.ribbonItemQ.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemQ.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemQ_ItemActivated);
         // 
         // ribbonItemR
         // 
         this.ribbonItemR.ColorScheme.Scope = Qios.DevSuite.Components.QColorSchemeScope.Derived;
         this.ribbonItemR.Configuration.Direction = Qios.DevSuite.Components.QPartDirection.Vertical;
         this.ribbonItemR.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
         this.ribbonItemR.ContentType = Qios.DevSuite.Components.QCompositeMenuItemContentType.IconWithText;
         this.ribbonItemR.HotkeyText = StringLookup.fl(1654171608);
         this.ribbonItemR.IconResourceName = StringLookup.fl(1654171603);
         this.ribbonItemR.Shortcut = System.Windows.Forms.Shortcut.None;
         this.ribbonItemR.Title = StringLookup.fl(1654171537);
         this.ribbonItemR.UserRightBehavior = Qios.DevSuite.Components.QCommandUserRightBehavior.Disable;
         this.ribbonItemR.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(this.ribbonItemR_ItemActivated);
         // 
         // FormToolPath
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.ClientSize = new System.Drawing.Size(950, 266);
         this.Controls.Add(this.ribbonControl);
         this.Controls.Add(this.pathToolStrip);
         this.Controls.Add(this.secondaryToolStrip);
         this.Controls.Add(this.mainMenu);
         this.Controls.Add(this.mainToolStrip);
         this.Enabled = false;
         this.Location = new System.Drawing.Point(10000, 10000);
         this.MainMenuStrip = this.mainMenu;
         this.Name = StringLookup.fl(1654171562);
         this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
         this.Text = StringLookup.fl(1654171562);
         this.Load += new System.EventHandler((object a, EventArgs e) =>
         {
            openToolButton.Tag = this;
            SetCorrectMenuItemsForMachine();
            ShowToolStrip();
            ResetState();
            System.Reflection.MethodInfo method = cachedMethod3;
            method.Invoke(MdiParent, new Object[] { ribbonControl });
         });
         this.mainMenu.ResumeLayout(false);
         this.mainMenu.PerformLayout();
         this.mainToolStrip.ResumeLayout(false);
         this.mainToolStrip.PerformLayout();
         this.secondaryToolStrip.ResumeLayout(false);
         this.secondaryToolStrip.PerformLayout();
         this.contextMenuA.ResumeLayout(false);
         this.contextMenuB.ResumeLayout(false);
         this.pathToolStrip.ResumeLayout(false);
         this.pathToolStrip.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
         ((System.Windows.Forms.Control)(this.ribbonControl)).ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageHome)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageEdit)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageView)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ribbonPageTools)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
         }
      }
   }
