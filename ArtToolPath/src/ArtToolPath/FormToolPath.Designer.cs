using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;

namespace ArtToolPath
{
  public partial class FormToolPath : Form
  {
    /// <summary>
    /// Builds a disabled, offscreen form; its menu items carry merge actions and indexes for
    /// merging into a host menu.
    /// </summary>
    private void InitializeComponent()
    {
      this.Components = new Container();
      ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof (FormToolPath));
      ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();
      this.mainMenu = new MenuStrip();
      this.fileMenuItem = new ToolStripMenuItem();
      this.cutOrderMenuItem = new ToolStripMenuItem();
      this.menuSeparatorA = new ToolStripSeparator();
      this.openMenuItem = new ToolStripMenuItem();
      this.exportMenuItem = new ToolStripMenuItem();
      this.saveMenuItem = new ToolStripMenuItem();
      this.drillsToolStripMenuItem = new ToolStripMenuItem();
      this.gridMenuItem = new ToolStripMenuItem();
      this.printMenuItem = new ToolStripMenuItem();
      this.snapMenuItem = new ToolStripMenuItem();
      this.closeMenuItem = new ToolStripMenuItem();
      this.separatorC = new ToolStripSeparator();
      this.importMenuItem = new ToolStripMenuItem();
      this.exitMenuItem = new ToolStripMenuItem();
      this.separatorD = new ToolStripSeparator();
      this.startPointsMenuItem = new ToolStripMenuItem();
      this.aboutMenuItem = new ToolStripMenuItem();
      this.bridgeFinderMenuCheck = new ToolStripMenuItem();
      this.separatorAfterPreview = new ToolStripSeparator();
      this.cutOrderMenuItem2 = new ToolStripMenuItem();
      this.bridgeFinderMenuItem = new ToolStripMenuItem();
      this.rowCutOrderMenuItem = new ToolStripMenuItem();
      this.cleanMenuItem = new ToolStripMenuItem();
      this.resetMenuItem = new ToolStripMenuItem();
      this.toolbarSeparator = new ToolStripSeparator();
      this.helpMenuItem = new ToolStripMenuItem();
      this.undoMenuItem = new ToolStripMenuItem();
      this.redoMenuItem = new ToolStripMenuItem();
      this.previewMenuItem = new ToolStripMenuItem();
      this.hostToolStrip = new ToolStrip();
      this.formToolButton = new ToolStripButton();
      this.secondToolStrip = new ToolStrip();
      this.cutOrderButton = new ToolStripButton();
      this.viewContextMenu = new ContextMenuStrip(this.Components);
      this.contextSeparator = new ToolStripSeparator();
      this.addBridgeMenuItem = new ToolStripMenuItem();
      this.contextMenuItemC = new ToolStripMenuItem();
      this.contextMenuItemD = new ToolStripMenuItem();
      this.pathContextMenu = new ContextMenuStrip(this.Components);
      this.contextSeparator2 = new ToolStripSeparator();
      this.contextMenuItem = new ToolStripMenuItem();
      this.drawToolStrip = new ToolStrip();
      this.zoomInButton = new ToolStripButton();
      this.drillsToolStripButton = new ToolStripButton();
      this.undoButton = new ToolStripButton();
      this.saveButton = new ToolStripButton();
      this.gridButton = new ToolStripButton();
      this.toolbarButton = new ToolStripButton();
      this.separatorA = new ToolStripSeparator();
      this.printButton = new ToolStripButton();
      this.zoomOutButton = new ToolStripButton();
      this.separatorB = new ToolStripSeparator();
      this.startPointsButton = new ToolStripButton();
      this.fitButton = new ToolStripButton();
      this.bridgeFinderButton = new ToolStripButton();
      this.newButton = new ToolStripButton();
      this.ribbon = new QRibbon();
      this.homePage = new QRibbonPage();
      this.fileRibbonPanel = new QRibbonPanel();
      this.zoomItemGroup = new QRibbonItemGroup();
      this.fitRibbonItem = new QRibbonItem();
      this.panRibbonItem = new QRibbonItem();
      this.rotateRibbonItem = new QRibbonItem();
      this.aboutRibbonItem = new QRibbonItem();
      this.fileItemGroup = new QRibbonItemGroup();
      this.openRibbonItem = new QRibbonItem();
      this.drillsRibbonItem = new QRibbonItem();
      this.printRibbonItem = new QRibbonItem();
      this.ribbonSeparatorA = new QRibbonSeparator();
      this.editItemGroup = new QRibbonItemGroup();
      this.undoRibbonItem = new QRibbonItem();
      this.redoRibbonItem = new QRibbonItem();
      this.previewRibbonPanel = new QRibbonPanel();
      this.toolsItemGroup = new QRibbonItemGroup();
      this.sortRibbonItem = new QRibbonItem();
      this.bridgeFinderRibbonItem = new QRibbonItem();
      this.startPointsRibbonItem = new QRibbonItem();
      this.viewPage = new QRibbonPage();
      this.viewRibbonPanel = new QRibbonPanel();
      this.cutOrderRibbonItem = new QRibbonItem();
      this.pathPage = new QRibbonPage();
      this.pathRibbonPanel = new QRibbonPanel();
      this.generateRibbonItem = new QRibbonItem();
      this.optionsRibbonPanel = new QRibbonPanel();
      this.leadinRibbonItem = new QRibbonItem();
      this.leadoutRibbonItem = new QRibbonItem();
      this.helpPage = new QRibbonPage();
      this.exportRibbonPanel = new QRibbonPanel();
      this.cutOrderRibbonItem2 = new QRibbonItem();
      this.exportItemGroup = new QRibbonItemGroup();
      this.exportRibbonItem = new QRibbonItem();
      this.exportPdfRibbonItem = new QRibbonItem();
      this.mainMenu.SuspendLayout();
      this.hostToolStrip.SuspendLayout();
      this.secondToolStrip.SuspendLayout();
      this.viewContextMenu.SuspendLayout();
      this.pathContextMenu.SuspendLayout();
      this.drawToolStrip.SuspendLayout();
      ((ISupportInitialize) this.ribbon).BeginInit();
      this.ribbon.SuspendLayout();
      ((ISupportInitialize) this.homePage).BeginInit();
      ((ISupportInitialize) this.viewPage).BeginInit();
      ((ISupportInitialize) this.pathPage).BeginInit();
      ((ISupportInitialize) this.helpPage).BeginInit();
      this.SuspendLayout();
      toolStripSeparator1.MergeAction = MergeAction.Insert;
      toolStripSeparator1.MergeIndex = 18;
      toolStripSeparator1.Name = "toolStripSeparator2";
      toolStripSeparator1.Size = new Size(235, 6);
      this.mainMenu.Items.AddRange(new ToolStripItem[3]
      {
        this.fileMenuItem,
        this.openMenuItem,
        this.undoMenuItem
      });
      this.mainMenu.Location = new Point(0, 0);
      this.mainMenu.Name = "menuStrip";
      this.mainMenu.Size = new Size(950, 24);
      this.mainMenu.TabIndex = 2;
      this.mainMenu.Text = "menuStrip1";
      this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[2]
      {
        this.cutOrderMenuItem,
        this.menuSeparatorA
      });
      this.fileMenuItem.MergeAction = MergeAction.MatchOnly;
      this.fileMenuItem.MergeIndex = 2;
      this.fileMenuItem.Name = "fileToolStripMenuItem";
      this.fileMenuItem.Size = new Size(44, 20);
      this.fileMenuItem.Text = "&File";
      this.cutOrderMenuItem.Image = (Image) ImageResources.dk();
      this.cutOrderMenuItem.ImageTransparentColor = Color.Magenta;
      this.cutOrderMenuItem.MergeAction = MergeAction.Insert;
      this.cutOrderMenuItem.MergeIndex = 3;
      this.cutOrderMenuItem.Name = "openToolStripMenuItem";
      this.cutOrderMenuItem.Size = new Size(126, 22);
      this.cutOrderMenuItem.Text = "&Save";
      this.cutOrderMenuItem.Click += new EventHandler(this.OnCutOrderMenuItemClick);
      this.menuSeparatorA.MergeAction = MergeAction.Insert;
      this.menuSeparatorA.MergeIndex = 4;
      this.menuSeparatorA.Name = "toolStripSeparator1";
      this.menuSeparatorA.Size = new Size(123, 6);
      this.openMenuItem.DropDownItems.AddRange(new ToolStripItem[20]
      {
        this.exportMenuItem,
        this.saveMenuItem,
        this.drillsToolStripMenuItem,
        this.gridMenuItem,
        this.printMenuItem,
        this.snapMenuItem,
        this.closeMenuItem,
        this.separatorC,
        this.importMenuItem,
        this.exitMenuItem,
        this.separatorD,
        this.startPointsMenuItem,
        this.aboutMenuItem,
        toolStripSeparator1,
        this.bridgeFinderMenuCheck,
        this.separatorAfterPreview,
        this.cutOrderMenuItem2,
        this.bridgeFinderMenuItem,
        this.toolbarSeparator,
        this.helpMenuItem
      });
      this.openMenuItem.MergeAction = MergeAction.MatchOnly;
      this.openMenuItem.Name = "toolPathToolStripMenuItem";
      this.openMenuItem.Size = new Size(76, 20);
      this.openMenuItem.Text = "Tool &Path";
      this.exportMenuItem.MergeAction = MergeAction.Replace;
      this.exportMenuItem.MergeIndex = 0;
      this.exportMenuItem.Name = "selectToolStripMenuItem";
      this.exportMenuItem.Size = new Size(238, 22);
      this.exportMenuItem.Text = "&Select Toolpath(s)\tCtrl-A";
      this.exportMenuItem.Click += new EventHandler(this.ShowMachineSettings);
      this.saveMenuItem.Image = (Image) ImageResources.ef();
      this.saveMenuItem.ImageTransparentColor = Color.Magenta;
      this.saveMenuItem.MergeAction = MergeAction.Insert;
      this.saveMenuItem.MergeIndex = 6;
      this.saveMenuItem.Name = "closedShapeToolStripMenuItem";
      this.saveMenuItem.ShortcutKeys = Keys.T | Keys.Control;
      this.saveMenuItem.Size = new Size(238, 22);
      this.saveMenuItem.Text = "&Toggle Direction\tCtrl-T";
      this.saveMenuItem.Click += (sender, e) =>
      {
        if (!this.m_pdataSet.IsSelectionValidForOperation(ArtDataSet.EntityOperationType.ToggleDirection, true, "move 1 and 2"))
          return;
        this.ClearMode();
        this.Execute(StringLookup.wa(-147127842));
      };
      this.drillsToolStripMenuItem.Image = (Image) ImageResources.du();
      this.drillsToolStripMenuItem.ImageTransparentColor = Color.Magenta;
      this.drillsToolStripMenuItem.MergeAction = MergeAction.Insert;
      this.drillsToolStripMenuItem.MergeIndex = 7;
      this.drillsToolStripMenuItem.Name = "drillsToolStripMenuItem";
      this.drillsToolStripMenuItem.Size = new Size(238, 22);
      this.drillsToolStripMenuItem.Text = "Normal&ize";
      this.drillsToolStripMenuItem.Click += new EventHandler(this.RunPrimaryOperation);
      this.gridMenuItem.Image = (Image) ImageResources.di();
      this.gridMenuItem.ImageTransparentColor = Color.Magenta;
      this.gridMenuItem.MergeAction = MergeAction.Insert;
      this.gridMenuItem.MergeIndex = 8;
      this.gridMenuItem.Name = "rotateToolStripMenuItem";
      this.gridMenuItem.Size = new Size(238, 22);
      this.gridMenuItem.Text = "Align to &Begin/End";
      this.gridMenuItem.Click += new EventHandler(this.RunSecondaryOperation);
      this.printMenuItem.Image = (Image) ImageResources.dy();
      this.printMenuItem.ImageTransparentColor = Color.Magenta;
      this.printMenuItem.MergeAction = MergeAction.Insert;
      this.printMenuItem.MergeIndex = 9;
      this.printMenuItem.Name = "reverseDirectionToolStripMenuItem";
      this.printMenuItem.Size = new Size(238, 22);
      this.printMenuItem.Text = "Re&verse Direction";
      this.printMenuItem.Click += new EventHandler(this.StartEngravingFromMenu);
      this.snapMenuItem.Image = (Image) ImageResources.dr();
      this.snapMenuItem.ImageTransparentColor = Color.Magenta;
      this.snapMenuItem.MergeAction = MergeAction.Insert;
      this.snapMenuItem.MergeIndex = 10;
      this.snapMenuItem.Name = "removeFromFlatteningToolStripMenuItem";
      this.snapMenuItem.Size = new Size(238, 22);
      this.snapMenuItem.Text = "Remove from Flatten";
      this.closeMenuItem.Image = (Image) ImageResources.eh();
      this.closeMenuItem.ImageTransparentColor = Color.Magenta;
      this.closeMenuItem.MergeAction = MergeAction.Insert;
      this.closeMenuItem.MergeIndex = 11;
      this.closeMenuItem.Name = "flattenToolStripMenuItem";
      this.closeMenuItem.ShortcutKeys = Keys.P | Keys.Control;
      this.closeMenuItem.Size = new Size(238, 22);
      this.closeMenuItem.Text = "&Flatten\tCtrl-P";
      this.closeMenuItem.Click += new EventHandler(this.OnSheetOperationClick);
      this.separatorC.MergeAction = MergeAction.Insert;
      this.separatorC.MergeIndex = 12;
      this.separatorC.Name = "toolStripSeparator27";
      this.separatorC.Size = new Size(235, 6);
      this.importMenuItem.Image = (Image) ImageResources.dw();
      this.importMenuItem.ImageTransparentColor = Color.Magenta;
      this.importMenuItem.MergeAction = MergeAction.Insert;
      this.importMenuItem.MergeIndex = 13;
      this.importMenuItem.Name = "addStraightLeadersToolStripMenuItem";
      this.importMenuItem.Size = new Size(238, 22);
      this.importMenuItem.Text = "&Add Straight Leaders";
      this.importMenuItem.Click += new EventHandler(this.OnToolpathingRequested);
      this.exitMenuItem.Image = (Image) ImageResources.dp();
      this.exitMenuItem.ImageTransparentColor = Color.Magenta;
      this.exitMenuItem.MergeAction = MergeAction.Insert;
      this.exitMenuItem.MergeIndex = 14;
      this.exitMenuItem.Name = "addAcrossStitchingToolStripMenuItem";
      this.exitMenuItem.Size = new Size(238, 22);
      this.exitMenuItem.Text = "Add &Across Stitching";
      this.exitMenuItem.Click += new EventHandler(this.OnResetToolpathsClick);
      this.separatorD.MergeAction = MergeAction.Insert;
      this.separatorD.MergeIndex = 15;
      this.separatorD.Name = "toolStripSeparator28";
      this.separatorD.Size = new Size(235, 6);
      this.startPointsMenuItem.Image = (Image) ImageResources.ed();
      this.startPointsMenuItem.ImageTransparentColor = Color.Magenta;
      this.startPointsMenuItem.MergeAction = MergeAction.Insert;
      this.startPointsMenuItem.MergeIndex = 16;
      this.startPointsMenuItem.Name = "bridgesToolStripMenuItem";
      this.startPointsMenuItem.Size = new Size(238, 22);
      this.startPointsMenuItem.Text = "&Bridges...";
      this.startPointsMenuItem.Click += (sender, e) => this.OnStartPointModeClick(sender, e);
      this.aboutMenuItem.Image = (Image) ImageResources.eb();
      this.aboutMenuItem.ImageTransparentColor = Color.Magenta;
      this.aboutMenuItem.MergeAction = MergeAction.Insert;
      this.aboutMenuItem.MergeIndex = 17;
      this.aboutMenuItem.Name = "editBridgesToolStripMenuItem";
      this.aboutMenuItem.Size = new Size(238, 22);
      this.aboutMenuItem.Text = "&Edit Bridges...";
      this.aboutMenuItem.Click += new EventHandler(this.OnCutModeMenuClick);
      this.bridgeFinderMenuCheck.Image = (Image) ImageResources.df();
      this.bridgeFinderMenuCheck.ImageTransparentColor = Color.Magenta;
      this.bridgeFinderMenuCheck.MergeAction = MergeAction.Insert;
      this.bridgeFinderMenuCheck.MergeIndex = 19;
      this.bridgeFinderMenuCheck.Name = StringLookup.wa(-147095809);
      this.bridgeFinderMenuCheck.Size = new Size(238, 22);
      this.bridgeFinderMenuCheck.Text = StringLookup.wa(-147095844);
      this.bridgeFinderMenuCheck.Click += new EventHandler(this.OnBridgeModeClick);
      this.separatorAfterPreview.MergeAction = MergeAction.Insert;
      this.separatorAfterPreview.MergeIndex = 20;
      this.separatorAfterPreview.Name = "toolStripSeparator29";
      this.separatorAfterPreview.Size = new Size(235, 6);
      this.cutOrderMenuItem2.Image = (Image) ImageResources.dk();
      this.cutOrderMenuItem2.ImageTransparentColor = Color.Magenta;
      this.cutOrderMenuItem2.MergeAction = MergeAction.Insert;
      this.cutOrderMenuItem2.MergeIndex = 21;
      this.cutOrderMenuItem2.Name = "holeTypeToolStripMenuItem";
      this.cutOrderMenuItem2.Size = new Size(238, 22);
      this.cutOrderMenuItem2.Text = "&Hole Type";
      this.cutOrderMenuItem2.Click += (sender, e) => this.OnCutOrderDisplayClick(sender, e);
      this.bridgeFinderMenuItem.DropDownItems.AddRange(new ToolStripItem[3]
      {
        this.rowCutOrderMenuItem,
        this.cleanMenuItem,
        this.resetMenuItem
      });
      this.bridgeFinderMenuItem.MergeAction = MergeAction.Insert;
      this.bridgeFinderMenuItem.MergeIndex = 22;
      this.bridgeFinderMenuItem.Name = "translateToolStripMenuItem";
      this.bridgeFinderMenuItem.Size = new Size(238, 22);
      this.bridgeFinderMenuItem.Text = "&Translate";
      this.rowCutOrderMenuItem.Name = "toolStripMenuItem2";
      this.rowCutOrderMenuItem.Size = new Size(165, 22);
      this.rowCutOrderMenuItem.Text = "&To End of Cut";
      this.rowCutOrderMenuItem.Click += new EventHandler(this.OnCutOrderByColumnsClick);
      this.cleanMenuItem.Name = "toolStripMenuItem3";
      this.cleanMenuItem.Size = new Size(165, 22);
      this.cleanMenuItem.Text = "&To Mouse";
      this.cleanMenuItem.Click += new EventHandler(this.OnCutOrderByRowsClick);
      this.resetMenuItem.Enabled = false;
      this.resetMenuItem.Name = "toolStripMenuItem4";
      this.resetMenuItem.Size = new Size(165, 22);
      this.resetMenuItem.Text = "By Value...";
      this.resetMenuItem.Visible = false;
      this.toolbarSeparator.MergeAction = MergeAction.Insert;
      this.toolbarSeparator.MergeIndex = 23;
      this.toolbarSeparator.Name = "toolStripSeparator30";
      this.toolbarSeparator.Size = new Size(235, 6);
      this.helpMenuItem.Name = "trackingPointsToolStripMenuItem";
      this.helpMenuItem.Size = new Size(238, 22);
      this.helpMenuItem.Text = "&Tracking Points...";
      this.helpMenuItem.Click += new EventHandler(this.OnActivateSelectClick);
      this.undoMenuItem.DropDownItems.AddRange(new ToolStripItem[2]
      {
        this.redoMenuItem,
        this.previewMenuItem
      });
      this.undoMenuItem.MergeAction = MergeAction.MatchOnly;
      this.undoMenuItem.MergeIndex = 0;
      this.undoMenuItem.Name = "optionsToolStripMenuItem";
      this.undoMenuItem.Size = new Size(61, 20);
      this.undoMenuItem.Text = "&Options";
      this.redoMenuItem.MergeAction = MergeAction.Replace;
      this.redoMenuItem.MergeIndex = 0;
      this.redoMenuItem.Name = "plungeParametersToolStripMenuItem";
      this.redoMenuItem.Size = new Size(200, 22);
      this.redoMenuItem.Text = "&Plunge Parameters...";
      this.redoMenuItem.Click += new EventHandler(this.OnToolDefaultsClick);
      this.previewMenuItem.MergeAction = MergeAction.Replace;
      this.previewMenuItem.MergeIndex = 1;
      this.previewMenuItem.Name = "toolPathParametersToolStripMenuItem";
      this.previewMenuItem.Size = new Size(200, 22);
      this.previewMenuItem.Text = "Toolpath &Parameters...";
      this.previewMenuItem.Click += new EventHandler(this.OnToolChangerClick);
      this.hostToolStrip.Dock = DockStyle.Left;
      this.hostToolStrip.Items.AddRange(new ToolStripItem[1]
      {
        this.formToolButton
      });
      this.hostToolStrip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
      this.hostToolStrip.Location = new Point(0, 24);
      this.hostToolStrip.Name = StringLookup.wa(-147098762);
      this.hostToolStrip.Size = new Size(32, 242);
      this.hostToolStrip.TabIndex = 4;
      this.hostToolStrip.Text = StringLookup.wa(-147098783);
      this.hostToolStrip.Visible = false;
      this.formToolButton.CheckOnClick = true;
      this.formToolButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.formToolButton.Image = (Image) ImageResources.ef();
      this.formToolButton.ImageTransparentColor = Color.Magenta;
      this.formToolButton.Name = StringLookup.wa(-147098797);
      this.formToolButton.Size = new Size(21, 20);
      this.formToolButton.Text = StringLookup.wa(-147098690);
      this.formToolButton.CheckedChanged += new EventHandler(this.OnToolbarToggleClick);
      this.secondToolStrip.Anchor = AnchorStyles.None;
      this.secondToolStrip.Dock = DockStyle.None;
      this.secondToolStrip.Items.AddRange(new ToolStripItem[1]
      {
        this.cutOrderButton
      });
      this.secondToolStrip.Location = new Point(583, 99);
      this.secondToolStrip.Name = StringLookup.wa(-147098708);
      this.secondToolStrip.Size = new Size(35, 25);
      this.secondToolStrip.TabIndex = 23;
      this.secondToolStrip.Text = "Spin/Cutting Tool";
      this.cutOrderButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.cutOrderButton.Image = (Image) ImageResources.dk();
      this.cutOrderButton.ImageTransparentColor = Color.Magenta;
      this.cutOrderButton.Name = StringLookup.wa(-147098748);
      this.cutOrderButton.Size = new Size(23, 22);
      this.cutOrderButton.Text = "Configure Spin/Cutting Tool";
      this.cutOrderButton.Click += new EventHandler(this.OnCutOrderDisplayClick);
      this.viewContextMenu.Items.AddRange(new ToolStripItem[4]
      {
        this.contextSeparator,
        this.addBridgeMenuItem,
        this.contextMenuItemC,
        this.contextMenuItemD
      });
      this.viewContextMenu.Name = StringLookup.wa(-147098641);
      this.viewContextMenu.Size = new Size(186, 76);
      this.contextSeparator.Name = StringLookup.wa(-147098671);
      this.contextSeparator.Size = new Size(182, 6);
      this.addBridgeMenuItem.Name = StringLookup.wa(-147099081);
      this.addBridgeMenuItem.Size = new Size(185, 22);
      this.addBridgeMenuItem.Text = StringLookup.wa(-147099123);
      this.addBridgeMenuItem.Click += new EventHandler(this.OnAddBridgeClick);
      this.contextMenuItemC.Name = StringLookup.wa(-147099025);
      this.contextMenuItemC.Size = new Size(185, 22);
      this.contextMenuItemC.Text = StringLookup.wa(-147099061);
      this.contextMenuItemC.Click += (sender, e) =>
      {
        this.m_pdataSet.EnableMutipleUndo();
        this.m_pdataSet.RemoveBridge(this.entity, this.selectedToolPathIndex, this.bridgeIndex);
        this.m_pdataSet.DisableMutipleUndo();
        this.DisplayForm.Art3D.UpdateDisplayCritical();
      };
      this.contextMenuItemD.Name = StringLookup.wa(-147098953);
      this.contextMenuItemD.Size = new Size(185, 22);
      this.contextMenuItemD.Text = StringLookup.wa(-147098987);
      this.contextMenuItemD.Click += (sender, e) =>
      {
        BridgeEditContext context = new BridgeEditContext();
        context.TargetLength = ToolPathingTool.MaxBridgeLength(this.entity, this.selectedToolPathIndex);
        context.BridgeForm = new DynAddBridgeForm();
        context.BridgeForm.Text = StringLookup.wa(-147126300);
        if (this.lastMouseLocation.X + context.BridgeForm.Size.Width > ((Control) this.DisplayForm.Art3D).Bounds.Right)
          this.lastMouseLocation.X -= this.lastMouseLocation.X + context.BridgeForm.Size.Width - ((Control) this.DisplayForm.Art3D).Bounds.Right;
        if (this.lastMouseLocation.Y + context.BridgeForm.Size.Height > ((Control) this.DisplayForm.Art3D).Bounds.Bottom)
          this.lastMouseLocation.Y -= this.lastMouseLocation.Y + context.BridgeForm.Size.Height - ((Control) this.DisplayForm.Art3D).Bounds.Bottom;
        context.BridgeForm.Location = ((Control) this.DisplayForm.Art3D).PointToScreen(this.lastMouseLocation);
        SettingsData.Bridge bridge = ((ArtDataSet.LinearToolPath) this.entity.GetToolPath(this.selectedToolPathIndex)).Bridges[this.bridgeIndex];
        context.BridgeForm.Bridge = new SettingsData.Bridge(bridge);
        context.BridgeForm.Bridge.LengthChanged += new EventHandler(context.ApplyBridgeLength);
        context.BridgeForm.CancelVisible = true;
        context.BridgeForm.ShowDialog();
        if (context.BridgeForm.DialogResult == DialogResult.OK)
        {
          this.m_pdataSet.EnableMutipleUndo();
          this.m_pdataSet.RemoveBridge(this.entity, this.selectedToolPathIndex, this.bridgeIndex);
          this.bridgeIndex = ToolPathingTool.AddBridge(this.m_pdataSet, this.entity, this.selectedToolPathIndex, context.BridgeForm.Bridge);
          this.m_pdataSet.DisableMutipleUndo();
        }
        context.BridgeForm.Dispose();
        this.DisplayForm.Art3D.CancelDisplayWorkerAndUpdateCritical();
      };
      this.pathContextMenu.Items.AddRange(new ToolStripItem[2]
      {
        this.contextSeparator2,
        this.contextMenuItem
      });
      this.pathContextMenu.Name = StringLookup.wa(-147099008);
      this.pathContextMenu.Size = new Size(143, 32);
      this.contextSeparator2.Name = StringLookup.wa(-147098910);
      this.contextSeparator2.Size = new Size(139, 6);
      this.contextMenuItem.Name = StringLookup.wa(-147098936);
      this.contextMenuItem.Size = new Size(142, 22);
      this.contextMenuItem.Text = StringLookup.wa(-147099354);
      this.contextMenuItem.Click += (sender, e) =>
      {
        this.m_pdataSet.EnableMutipleUndo();
        this.m_pdataSet.DeLink(this.linkData.Source, this.linkData.SourceToolpathIndex);
        this.m_pdataSet.DisableMutipleUndo();
        ArtDataSet.ClosedShape destination = this.linkData.Destination;
        int destinationIndex = this.linkData.DestinationToolpathIndex;
        ArtDataSet.LinkData nextLink = destination.GetClosedToolPath(destinationIndex).NextLink;
        while (nextLink != null)
        {
          destination = nextLink.Destination;
          destinationIndex = nextLink.DestinationToolpathIndex;
          nextLink = destination.GetClosedToolPath(destinationIndex).NextLink;
        }
        this.linkManager.RefreshMatchingNodes(destination, destinationIndex);
        this.linkManager.ResolveRootNode(this.linkData.Source, this.linkData.SourceToolpathIndex, this.linkData.SourceRootEntity);
        this.DisplayForm.Art3D.StartPoints = this.GetStartPoints();
        this.DisplayForm.Art3D.UpdateDisplay = true;
      };
      this.drawToolStrip.Anchor = AnchorStyles.None;
      this.drawToolStrip.Dock = DockStyle.None;
      this.drawToolStrip.Items.AddRange(new ToolStripItem[14]
      {
        this.zoomInButton,
        this.drillsToolStripButton,
        this.undoButton,
        this.saveButton,
        this.gridButton,
        this.toolbarButton,
        this.separatorA,
        this.printButton,
        this.zoomOutButton,
        this.separatorB,
        this.startPointsButton,
        this.fitButton,
        this.bridgeFinderButton,
        this.newButton
      });
      this.drawToolStrip.Location = new Point(317, 99);
      this.drawToolStrip.Name = "editToolStrip";
      this.drawToolStrip.Size = new Size(277, 25);
      this.drawToolStrip.TabIndex = 27;
      this.drawToolStrip.Text = StringLookup.wa(-147098690);
      this.zoomInButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.zoomInButton.Image = (Image) ImageResources.ef();
      this.zoomInButton.ImageTransparentColor = Color.Magenta;
      this.zoomInButton.Name = "closedShapeDirectionToolStripButton";
      this.zoomInButton.Size = new Size(23, 22);
      this.zoomInButton.Text = "Toggle towards inside/outside";
      this.zoomInButton.Click += new EventHandler(this.OnDrawToolpathingClick);
      this.drillsToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.drillsToolStripButton.Image = (Image) ImageResources.du();
      this.drillsToolStripButton.ImageTransparentColor = Color.Magenta;
      this.drillsToolStripButton.Name = "normalizeToolStripButton";
      this.drillsToolStripButton.Size = new Size(23, 22);
      this.drillsToolStripButton.Text = StringLookup.wa(-147099218);
      this.drillsToolStripButton.Click += new EventHandler(this.RunPrimaryOperation);
      this.undoButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.undoButton.Image = (Image) ImageResources.di();
      this.undoButton.ImageTransparentColor = Color.Magenta;
      this.undoButton.Name = "rotateToolStripButton";
      this.undoButton.Size = new Size(23, 22);
      this.undoButton.Text = "rotate";
      this.undoButton.Click += new EventHandler(this.RunSecondaryOperation);
      this.saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.saveButton.Image = (Image) ImageResources.dy();
      this.saveButton.ImageTransparentColor = Color.Magenta;
      this.saveButton.Name = "reverseDirectionToolStripButton";
      this.saveButton.Size = new Size(23, 22);
      this.saveButton.Text = "Reverse direction";
      this.saveButton.Click += new EventHandler(this.StartEngraving);
      this.gridButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.gridButton.Image = (Image) ImageResources.dr();
      this.gridButton.ImageTransparentColor = Color.Magenta;
      this.gridButton.Name = StringLookup.wa(-147099600);
      this.gridButton.Size = new Size(23, 22);
      this.gridButton.Text = StringLookup.wa(-147099632);
      this.gridButton.Click += new EventHandler(this.StartDiamondCut);
      this.toolbarButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolbarButton.Image = (Image) ImageResources.eh();
      this.toolbarButton.ImageTransparentColor = Color.Magenta;
      this.toolbarButton.Name = "addEditBridgesToolStripButton";
      this.toolbarButton.Size = new Size(23, 22);
      this.toolbarButton.Text = StringLookup.wa(-147127944);
      this.toolbarButton.ToolTipText = StringLookup.wa(-147127944);
      this.toolbarButton.Click += (sender, e) =>
      {
        if (!this.m_pdataSet.IsSelectionValidForOperation(ArtDataSet.EntityOperationType.EditBridges, true, StringLookup.wa(-147127944)))
          return;
        this.ClearMode();
        this.Execute("Edit Bridges");
      };
      this.separatorA.Name = "toolStripSeparator26";
      this.separatorA.Size = new Size(6, 25);
      this.printButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.printButton.Image = (Image) ImageResources.dw();
      this.printButton.ImageTransparentColor = Color.Magenta;
      this.printButton.Name = "addStraightLeadersToolStripButton";
      this.printButton.Size = new Size(23, 22);
      this.printButton.Text = "Add straight leaders";
      this.printButton.Click += new EventHandler(this.OnToolpathingRequested);
      this.zoomOutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.zoomOutButton.Image = (Image) ImageResources.dp();
      this.zoomOutButton.ImageTransparentColor = Color.Magenta;
      this.zoomOutButton.Name = "addAcrossStitchingToolStripButton";
      this.zoomOutButton.Size = new Size(23, 22);
      this.zoomOutButton.Text = "Add across stitching";
      this.zoomOutButton.Click += new EventHandler(this.OnResetToolpathsClick);
      this.separatorB.Name = "toolStripSeparator24";
      this.separatorB.Size = new Size(6, 25);
      this.startPointsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.startPointsButton.Image = (Image) ImageResources.ed();
      this.startPointsButton.ImageTransparentColor = Color.Magenta;
      this.startPointsButton.Name = "holeTypeToolStripButton";
      this.startPointsButton.Size = new Size(23, 22);
      this.startPointsButton.Text = "Normal hole/Tool path";
      this.startPointsButton.Click += new EventHandler(this.OnStartPointModeClick);
      this.fitButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.fitButton.Image = (Image) ImageResources.eb();
      this.fitButton.ImageTransparentColor = Color.Magenta;
      this.fitButton.Name = "editBridgesToolStripButton";
      this.fitButton.Size = new Size(23, 22);
      this.fitButton.Text = StringLookup.wa(-147126746);
      this.fitButton.Click += new EventHandler(this.OnCutModeClick);
      this.bridgeFinderButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.bridgeFinderButton.Image = (Image) ImageResources.df();
      this.bridgeFinderButton.ImageTransparentColor = Color.Magenta;
      this.bridgeFinderButton.Name = "trackingPointsToolStripButton";
      this.bridgeFinderButton.Size = new Size(23, 22);
      this.bridgeFinderButton.Text = StringLookup.wa(-147126318);
      this.bridgeFinderButton.Click += new EventHandler(this.OnBridgeModeClick);
      this.newButton.CheckOnClick = true;
      this.newButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.newButton.Image = (Image) ImageResources.dd();
      this.newButton.ImageTransparentColor = Color.Magenta;
      this.newButton.Name = "addPointsToolStripButton";
      this.newButton.Size = new Size(23, 22);
      this.newButton.Text = "Add new point(s)";
      this.newButton.Visible = false;
      this.ribbon.ActiveTabPage = this.homePage;
      this.ribbon.Controls.Add(this.homePage);
      this.ribbon.Controls.Add(this.viewPage);
      this.ribbon.Controls.Add(this.pathPage);
      this.ribbon.Controls.Add(this.helpPage);
      this.ribbon.Cursor = Cursors.Default;
      this.ribbon.Location = new Point(42, 80);
      this.ribbon.Name = "tabControlRibbon";
      this.ribbon.PersistGuid = new Guid("1a60c8ed-7f54-4eeb-a9fc-22b5e546f1ad");
      this.ribbon.Size = new Size(730, 134);
      this.ribbon.TabIndex = 28;
      this.ribbon.Text = "tabControlRibbon";
      this.homePage.ButtonOrder = 1;
      this.homePage.HotkeyText = "Ctrl-T";
      this.homePage.Items.Add(this.fileRibbonPanel);
      this.homePage.Items.Add(this.previewRibbonPanel);
      this.homePage.Location = new Point(2, 31);
      this.homePage.ManualSortIndex = 10;
      this.homePage.Name = "tabPageTools";
      this.homePage.PersistGuid = new Guid("ddd30a10-bbc2-42f0-8430-9555e315d775");
      this.homePage.Size = new Size(724, 99);
      this.homePage.Text = StringLookup.wa(-147098690);
      this.homePage.Activated += (sender, e) => { };
      this.fileRibbonPanel.Icon = (Icon) componentResourceManager.GetObject("editOperationsRibbonPanel.Icon");
      this.fileRibbonPanel.IconResourceName = "Art3DPlugin.Resources.icon_12.ico";
      this.fileRibbonPanel.Items.Add(this.zoomItemGroup);
      this.fileRibbonPanel.Items.Add(this.fileItemGroup);
      this.fileRibbonPanel.Items.Add(this.ribbonSeparatorA);
      this.fileRibbonPanel.Items.Add(this.editItemGroup);
      this.fileRibbonPanel.Title = "Edit";
      this.zoomItemGroup.Configuration.MinimumSize = new Size(6, 6);
      this.zoomItemGroup.Items.Add(this.fitRibbonItem);
      this.zoomItemGroup.Items.Add(this.panRibbonItem);
      this.zoomItemGroup.Items.Add(this.rotateRibbonItem);
      this.zoomItemGroup.Items.Add(this.aboutRibbonItem);
      this.fitRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.fitRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.fitRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.fitRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(55, 0);
      this.fitRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.fitRibbonItem.HotkeyText = "Ctrl-T";
      this.fitRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_12.ico";
      this.fitRibbonItem.Shortcut = Shortcut.CtrlT;
      this.fitRibbonItem.Title = "Closed\r\n Shape\r\n Dir";
      this.fitRibbonItem.ToolTipText = "Toggle towards inside/outside";
      this.fitRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnDrawToolpathingClick);
      this.panRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.panRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.panRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.panRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(55, 0);
      this.panRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.panRibbonItem.HotkeyText = StringLookup.wa(-147097949);
      this.panRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_05.ico";
      this.panRibbonItem.Title = "Normalize";
      this.panRibbonItem.ToolTipText = "normalize";
      this.panRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToRunSecondaryOperation);
      this.rotateRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.rotateRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.rotateRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.rotateRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(60, 0);
      this.rotateRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.rotateRibbonItem.HotkeyText = "Ctrl-Shift-T";
      this.rotateRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_13.ico";
      this.rotateRibbonItem.Title = "Rotate";
      this.rotateRibbonItem.ToolTipText = "Rotate";
      this.rotateRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToStartEngraving);
      this.aboutRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.aboutRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.aboutRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(60, 0);
      this.aboutRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.aboutRibbonItem.HotkeyText = "Ctrl-U";
      this.aboutRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_16.ico";
      this.aboutRibbonItem.Title = StringLookup.wa(-147128018);
      this.aboutRibbonItem.ToolTipText = StringLookup.wa(-147128018);
      this.aboutRibbonItem.ItemActivated += new QCompositeEventHandler(this.ExecuteSelectionCommand);
      this.fileItemGroup.Configuration.Direction = QPartDirection.Vertical;
      this.fileItemGroup.Configuration.MinimumSize = new Size(6, 6);
      this.fileItemGroup.Items.Add(this.openRibbonItem);
      this.fileItemGroup.Items.Add(this.drillsRibbonItem);
      this.fileItemGroup.Items.Add(this.printRibbonItem);
      this.openRibbonItem.Configuration.Margin = new QMargin(-2, 0, 0, 0);
      this.openRibbonItem.Configuration.MinimumSize = new Size(18, 18);
      this.openRibbonItem.Configuration.Padding = new QPadding(2, 3, 3, 2);
      this.openRibbonItem.Configuration.StretchHorizontal = true;
      this.openRibbonItem.HotkeyText = "Ctrl-F";
      this.openRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_06.ico";
      this.openRibbonItem.Title = "Add \r\nstraight\r\nleaders";
      this.openRibbonItem.ToolTipText = "Add straight leaders";
      this.openRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToStartDiamondCut);
      this.drillsRibbonItem.Configuration.Margin = new QMargin(-2, 0, 0, 0);
      this.drillsRibbonItem.Configuration.MinimumSize = new Size(18, 18);
      this.drillsRibbonItem.Configuration.Padding = new QPadding(2, 3, 3, 2);
      this.drillsRibbonItem.Configuration.StretchHorizontal = true;
      this.drillsRibbonItem.HotkeyText = StringLookup.wa(-147098582);
      this.drillsRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_07.ico";
      this.drillsRibbonItem.Title = "Add across\r\nstitching";
      this.drillsRibbonItem.ToolTipText = StringLookup.wa(-147099218);
      this.drillsRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToRunPrimaryOperation);
      this.printRibbonItem.Configuration.Margin = new QMargin(-2, 0, 0, 0);
      this.printRibbonItem.Configuration.MinimumSize = new Size(18, 18);
      this.printRibbonItem.Configuration.Padding = new QPadding(2, 3, 3, 2);
      this.printRibbonItem.Configuration.StretchHorizontal = true;
      this.printRibbonItem.HotkeyText = "Ctrl-E";
      this.printRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_10.ico";
      this.printRibbonItem.Title = "Add/edit\r\nbridges";
      this.printRibbonItem.ToolTipText = StringLookup.wa(-147127944);
      this.printRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnSheetOperationClick);
      this.editItemGroup.Configuration.MinimumSize = new Size(6, 6);
      this.editItemGroup.Configuration.StretchVertical = true;
      this.editItemGroup.Items.Add(this.undoRibbonItem);
      this.editItemGroup.Items.Add(this.redoRibbonItem);
      this.undoRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.undoRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.undoRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.undoRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(60, 0);
      this.undoRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.undoRibbonItem.HotkeyText = "Ctrl-M";
      this.undoRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_09.ico";
      this.undoRibbonItem.Title = "Hole/\r\nToolpath";
      this.undoRibbonItem.ToolTipText = "Normal hole/Tool path";
      this.undoRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnToolpathingRequested);
      this.redoRibbonItem.Configuration.AlignmentHorizontal = QPartAlignment.Centered;
      this.redoRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.redoRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.redoRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.redoRibbonItem.HotkeyText = "Ctrl-H";
      this.redoRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_11.ico";
      this.redoRibbonItem.Title = "ToolPath\r\nSections";
      this.redoRibbonItem.ToolTipText = "ToolPath Sections";
      this.redoRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnResetToolpathsClick);
      this.previewRibbonPanel.Icon = (Icon) componentResourceManager.GetObject(StringLookup.wa(-147100762));
      this.previewRibbonPanel.IconResourceName = StringLookup.wa(-147100787);
      this.previewRibbonPanel.Items.Add(this.toolsItemGroup);
      this.previewRibbonPanel.Title = StringLookup.wa(-147100723);
      this.toolsItemGroup.Configuration.Direction = QPartDirection.Vertical;
      this.toolsItemGroup.Configuration.MinimumSize = new Size(6, 6);
      this.toolsItemGroup.Items.Add(this.sortRibbonItem);
      this.toolsItemGroup.Items.Add(this.bridgeFinderRibbonItem);
      this.toolsItemGroup.Items.Add(this.startPointsRibbonItem);
      this.sortRibbonItem.HotkeyText = "Ctrl-D";
      this.sortRibbonItem.IconResourceName = StringLookup.wa(-147101136);
      this.sortRibbonItem.Title = StringLookup.wa(-147126746);
      this.sortRibbonItem.ToolTipText = StringLookup.wa(-147126746);
      this.sortRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnCutModeClick);
      this.bridgeFinderRibbonItem.HotkeyText = StringLookup.wa(-147101069);
      this.bridgeFinderRibbonItem.IconResourceName = StringLookup.wa(-147101077);
      this.bridgeFinderRibbonItem.Title = StringLookup.wa(-147126318);
      this.bridgeFinderRibbonItem.ToolTipText = StringLookup.wa(-147126318);
      this.bridgeFinderRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnBridgeModeClick);
      this.startPointsRibbonItem.HotkeyText = "Ctrl-D";
      this.startPointsRibbonItem.IconResourceName = StringLookup.wa(-147100787);
      this.startPointsRibbonItem.Title = StringLookup.wa(-147101013);
      this.startPointsRibbonItem.ToolTipText = StringLookup.wa(-147101013);
      this.startPointsRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnStartPointModeClick);
      this.viewPage.ButtonOrder = 0;
      this.viewPage.ColorScheme.RibbonItemText.SetColor("Normal", Color.Black, false);
      this.viewPage.HotkeyText = "Ctrl-M";
      this.viewPage.Items.Add(this.viewRibbonPanel);
      this.viewPage.Location = new Point(2, 31);
      this.viewPage.ManualSortIndex = -100;
      this.viewPage.Name = "tabPageMirror";
      this.viewPage.PersistGuid = new Guid("d685bf98-2db0-4b24-aed1-c3c52c016bf8");
      this.viewPage.Size = new Size(724, 99);
      this.viewPage.Text = "Mirror";
      this.viewPage.Activated += new EventHandler(this.OnViewPageActivated);
      this.viewRibbonPanel.ItemName = "Mirror";
      this.viewRibbonPanel.Items.Add(this.cutOrderRibbonItem);
      this.viewRibbonPanel.ManualSortIndex = 50;
      this.viewRibbonPanel.Title = "Mirror";
      this.cutOrderRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.cutOrderRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.cutOrderRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.cutOrderRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(60, 0);
      this.cutOrderRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.cutOrderRibbonItem.HotkeyText = "Ctrl-F";
      this.cutOrderRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_06.ico";
      this.cutOrderRibbonItem.Title = StringLookup.wa(-147101332);
      this.cutOrderRibbonItem.ToolTipText = StringLookup.wa(-147101332);
      this.cutOrderRibbonItem.ItemActivated += (sender, e) =>
      {
        QRibbonItem item = (QRibbonItem) sender;
        if (item == null)
          return;
        if (item.Checked)
        {
          item.Checked = false;
          this.HostGetMethodFive.Invoke(this.MdiParent, new object[1]
          {
            StringLookup.wa(-147126415)
          });
          return;
        }
        item.Checked = true;
        this.HostGetMethodFive.Invoke(this.MdiParent, new object[1]
        {
          StringLookup.wa(-147126439)
        });
      };
      this.pathPage.ButtonOrder = 3;
      this.pathPage.HotkeyText = "Ctrl-M";
      this.pathPage.Items.Add(this.pathRibbonPanel);
      this.pathPage.Items.Add(this.optionsRibbonPanel);
      this.pathPage.Location = new Point(2, 31);
      this.pathPage.ManualSortIndex = 40;
      this.pathPage.Name = "tabPageOptions";
      this.pathPage.PersistGuid = new Guid("a77a044a-0c54-48f1-9b71-6d0fc1359cf6");
      this.pathPage.Size = new Size(724, 99);
      this.pathPage.Text = "Options";
      this.pathPage.Activated += (sender, e) => { };
      this.pathRibbonPanel.ItemName = "Options";
      this.pathRibbonPanel.Items.Add(this.generateRibbonItem);
      this.pathRibbonPanel.Title = "Options";
      this.generateRibbonItem.Configuration.ContentLayoutOrder = "ItemIcon,ItemText";
      this.generateRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.generateRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.generateRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.generateRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(55, 0);
      this.generateRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.generateRibbonItem.HotkeyText = StringLookup.wa(-147101649);
      this.generateRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_01.ico";
      this.generateRibbonItem.Title = StringLookup.wa(-147114171);
      this.generateRibbonItem.ToolTipText = StringLookup.wa(-147114171);
      this.generateRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToShowMachineSettings);
      this.optionsRibbonPanel.IconResourceName = "Art3DPlugin.Resources.icon_02.ico";
      this.optionsRibbonPanel.ItemName = "Plunge";
      this.optionsRibbonPanel.Items.Add(this.leadinRibbonItem);
      this.optionsRibbonPanel.Items.Add(this.leadoutRibbonItem);
      this.optionsRibbonPanel.Title = "Plunge";
      this.leadinRibbonItem.Configuration.ContentLayoutOrder = "ItemIcon,ItemText";
      this.leadinRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.leadinRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.leadinRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.leadinRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(55, 0);
      this.leadinRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.leadinRibbonItem.HotkeyText = "Ctrl-D";
      this.leadinRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_02.ico";
      this.leadinRibbonItem.Title = StringLookup.wa(-147124094);
      this.leadinRibbonItem.ToolTipText = StringLookup.wa(-147124094);
      this.leadinRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnToolDefaultsClick);
      this.leadoutRibbonItem.Configuration.ContentLayoutOrder = "ItemIcon,ItemText";
      this.leadoutRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.leadoutRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.leadoutRibbonItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.leadoutRibbonItem.Configuration.TitleConfiguration.MaximumSize = new Size(55, 0);
      this.leadoutRibbonItem.Configuration.TitleConfiguration.WrapText = true;
      this.leadoutRibbonItem.HotkeyText = StringLookup.wa(-147097949);
      this.leadoutRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_03.ico";
      this.leadoutRibbonItem.Title = StringLookup.wa(-147101442);
      this.leadoutRibbonItem.ToolTipText = StringLookup.wa(-147101442);
      this.leadoutRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnToolChangerClick);
      this.helpPage.ButtonOrder = 2;
      this.helpPage.HotkeyText = "Ctrl-D";
      this.helpPage.Items.Add(this.exportRibbonPanel);
      this.helpPage.Location = new Point(2, 31);
      this.helpPage.ManualSortIndex = 20;
      this.helpPage.Name = "tabPageDrill";
      this.helpPage.PersistGuid = new Guid("40075245-e9c2-4e92-8127-f9da98a14a0f");
      this.helpPage.Size = new Size(724, 99);
      this.helpPage.Text = "Spin/Cutting Tool";
      this.exportRibbonPanel.Icon = (Icon) componentResourceManager.GetObject("framePartialRibbonPanel.Icon");
      this.exportRibbonPanel.IconResourceName = "Art3DPlugin.Resources.icon_06.ico";
      this.exportRibbonPanel.ItemName = "Spin/Cutting Tool";
      this.exportRibbonPanel.Items.Add(this.cutOrderRibbonItem2);
      this.exportRibbonPanel.Items.Add(this.exportItemGroup);
      this.exportRibbonPanel.ManualSortIndex = 5;
      this.exportRibbonPanel.Title = "Spin/Cutting Tool";
      this.cutOrderRibbonItem2.Configuration.Direction = QPartDirection.Vertical;
      this.cutOrderRibbonItem2.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.cutOrderRibbonItem2.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Centered;
      this.cutOrderRibbonItem2.Configuration.TitleConfiguration.MaximumSize = new Size(59, 0);
      this.cutOrderRibbonItem2.Configuration.TitleConfiguration.WrapText = true;
      this.cutOrderRibbonItem2.HotkeyText = StringLookup.wa(-147101649);
      this.cutOrderRibbonItem2.IconResourceName = "Art3DPlugin.Resources.icon_06.ico";
      this.cutOrderRibbonItem2.Title = "Spin/Cutting\r\nTool";
      this.cutOrderRibbonItem2.ToolTipText = "Configure Spin/Cutting Tool";
      this.cutOrderRibbonItem2.ItemActivated += new QCompositeEventHandler(this.ForwardToOnCutOrderDisplayClick);
      this.exportItemGroup.Configuration.MinimumSize = new Size(6, 6);
      this.exportItemGroup.Items.Add(this.exportRibbonItem);
      this.exportItemGroup.Items.Add(this.exportPdfRibbonItem);
      this.exportRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.exportRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.exportRibbonItem.HotkeyText = StringLookup.wa(-147097949);
      this.exportRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_08.ico";
      this.exportRibbonItem.Title = "Configure \r\nClamp";
      this.exportRibbonItem.ToolTipText = "Configure Clamp";
      this.exportRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnCutOrderByColumnsClick);
      this.exportPdfRibbonItem.Configuration.Direction = QPartDirection.Vertical;
      this.exportPdfRibbonItem.Configuration.IconConfiguration.IconSize = new Size(32, 32);
      this.exportPdfRibbonItem.HotkeyText = StringLookup.wa(-147098582);
      this.exportPdfRibbonItem.IconResourceName = "Art3DPlugin.Resources.icon_12a.ico";
      this.exportPdfRibbonItem.Title = "Suspend\r\nAuto";
      this.exportPdfRibbonItem.ToolTipText = "Suspend Updating After Edit";
      this.exportPdfRibbonItem.ItemActivated += new QCompositeEventHandler(this.ForwardToOnCutOrderByRowsClick);
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.ClientSize = new Size(950, 266);
      this.Controls.Add(this.ribbon);
      this.Controls.Add(this.drawToolStrip);
      this.Controls.Add(this.secondToolStrip);
      this.Controls.Add(this.mainMenu);
      this.Controls.Add(this.hostToolStrip);
      this.Enabled = false;
      this.Location = new Point(10000, 10000);
      this.MainMenuStrip = this.mainMenu;
      this.Name = StringLookup.wa(-147100127);
      this.StartPosition = FormStartPosition.Manual;
      this.Text = StringLookup.wa(-147100127);
      this.Load += new EventHandler(this.OnFormLoad);
      this.mainMenu.ResumeLayout(false);
      this.mainMenu.PerformLayout();
      this.hostToolStrip.ResumeLayout(false);
      this.hostToolStrip.PerformLayout();
      this.secondToolStrip.ResumeLayout(false);
      this.secondToolStrip.PerformLayout();
      this.viewContextMenu.ResumeLayout(false);
      this.pathContextMenu.ResumeLayout(false);
      this.drawToolStrip.ResumeLayout(false);
      this.drawToolStrip.PerformLayout();
      ((ISupportInitialize) this.ribbon).EndInit();
      this.ribbon.ResumeLayout(false);
      ((ISupportInitialize) this.homePage).EndInit();
      ((ISupportInitialize) this.viewPage).EndInit();
      ((ISupportInitialize) this.pathPage).EndInit();
      ((ISupportInitialize) this.helpPage).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
