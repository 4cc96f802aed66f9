namespace ArtCad
{
    partial class FormArtCad
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.drawMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.constructionLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multilineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polylineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polygonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arc3PointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startCenterEndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startCenterAngleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startCenterLengthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startEndAngleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startEndDirectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startEndRadiusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centerStartEndToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centerStartAngleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centerStartLengthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centreRadiusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centreDiameterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pointsToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.splineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ellipseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.multilineTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.singleLineTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowsTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blocksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createBlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertBlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defineAttributesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dimensionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.linearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ordinateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.radiusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diameterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.angularToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centreMarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.stylesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.blockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.externalReferenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rasterImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.arcViewShapefileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.xrefManagerInsertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageManagerInsertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byIdentifierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byUserDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byTextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byRectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byPolygonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byPolylineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.byDistanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.currentLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.distanceAlongPolylineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.areaByInnerPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.calibrateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.gridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polarTrackingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.objectSnapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toEndpointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toMidpointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toCentreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toIntersectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toPerpendicularToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toTangentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toNearestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toGripToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertTTFToVCFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertSHXToVCFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installedArtCADFontsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.draToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.makeRasterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.plugInsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolbarsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.drawtbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.objectSnaptbToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.objectPropertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dimensionStyleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commandLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tipOfTheDayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.polylineToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.rectangleToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.arcToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.circleToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ellipseToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.splineToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.textToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.hatchToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapEndToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapMidToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapCentreToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapInterToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapPerpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapTangentToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapNearToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapGripToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.snapClearToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.dimLinearToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.dimAlignedToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.dimRadiusToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.dimDiameterToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.dimAngularToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.dimStyleToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.artCadMainMenu = new System.Windows.Forms.MenuStrip();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.artCadSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.createShapesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modifyShapesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cadMenuStrip = new System.Windows.Forms.MenuStrip();
            this.drawToolStrip = new System.Windows.Forms.ToolStrip();
            this.editToolStrip = new System.Windows.Forms.ToolStrip();
            this.snapToolStrip = new System.Windows.Forms.ToolStrip();
            this.objectPropertiesToolStrip = new System.Windows.Forms.ToolStrip();
            this.dimensionToolStrip = new System.Windows.Forms.ToolStrip();
            this.commandToolStrip = new System.Windows.Forms.ToolStrip();
            this.acceptToolStrip = new System.Windows.Forms.ToolStrip();
            this.acceptToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.exitToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.mainStatusLabel0 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainStatusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.mainStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mouseCoordinateUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.VeCAD = new AxVECAD_OCXLib.AxVecad();
            this.artCadMainMenu.SuspendLayout();
            this.cadMenuStrip.SuspendLayout();
            this.mainStatusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // artCadMainMenu: the Edit menu entries merged into the host's main menu
            //
            this.artCadMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMenuItem});
            this.artCadMainMenu.Name = "artCadMainMenu";
            this.artCadMainMenu.Visible = false;
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.artCadSeparator,
            this.createShapesToolStripMenuItem,
            this.modifyShapesToolStripMenuItem});
            this.editMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.editMenuItem.Name = "editMenuItem";
            this.editMenuItem.Text = "&Edit";
            this.artCadSeparator.MergeAction = System.Windows.Forms.MergeAction.Append;
            this.artCadSeparator.Name = "artCadSeparator";
            this.createShapesToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Append;
            this.createShapesToolStripMenuItem.Name = "createShapesToolStripMenuItem";
            this.createShapesToolStripMenuItem.Text = "&Create Shapes...";
            this.createShapesToolStripMenuItem.Click += new System.EventHandler(this.createShapesToolStripMenuItem_Click);
            this.modifyShapesToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Append;
            this.modifyShapesToolStripMenuItem.Name = "modifyShapesToolStripMenuItem";
            this.modifyShapesToolStripMenuItem.Text = "&Modify Shapes...";
            this.modifyShapesToolStripMenuItem.Click += new System.EventHandler(this.modifyShapesToolStripMenuItem_Click);
            //
            // cadMenuStrip
            //
            this.cadMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.drawMenuItem,
            this.dimensionMenuItem,
            this.insertMenuItem,
            this.selectMenuItem,
            this.toolsMenuItem,
            this.viewMenuItem,
            this.helpMenuItem});
            this.cadMenuStrip.Name = "cadMenuStrip";
            this.rayToolStripMenuItem.Name = "rayToolStripMenuItem";
            this.rayToolStripMenuItem.Text = "&Ray";
            this.constructionLineToolStripMenuItem.Name = "constructionLineToolStripMenuItem";
            this.constructionLineToolStripMenuItem.Text = "&Construction Line";
            this.multilineToolStripMenuItem.Name = "multilineToolStripMenuItem";
            this.multilineToolStripMenuItem.Text = "&Multiline";
            this.polylineToolStripMenuItem.Name = "polylineToolStripMenuItem";
            this.polylineToolStripMenuItem.Text = "&Polyline";
            this.polygonToolStripMenuItem.Name = "polygonToolStripMenuItem";
            this.polygonToolStripMenuItem.Text = "Pol&ygon";
            this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
            this.rectangleToolStripMenuItem.Text = "Rec&tangle";
            this.arc3PointsToolStripMenuItem.Name = "arc3PointsToolStripMenuItem";
            this.arc3PointsToolStripMenuItem.Text = "&3 Points";
            this.startCenterEndToolStripMenuItem.Name = "startCenterEndToolStripMenuItem";
            this.startCenterEndToolStripMenuItem.Text = "&Start, Center, End";
            this.startCenterAngleToolStripMenuItem.Name = "startCenterAngleToolStripMenuItem";
            this.startCenterAngleToolStripMenuItem.Text = "Start, Center, &Angle";
            this.startCenterLengthToolStripMenuItem.Name = "startCenterLengthToolStripMenuItem";
            this.startCenterLengthToolStripMenuItem.Text = "Start, Center, &Length";
            this.startEndAngleToolStripMenuItem.Name = "startEndAngleToolStripMenuItem";
            this.startEndAngleToolStripMenuItem.Text = "Start, E&nd, Angle";
            this.startEndDirectionToolStripMenuItem.Name = "startEndDirectionToolStripMenuItem";
            this.startEndDirectionToolStripMenuItem.Text = "Start, End, &Direction";
            this.startEndRadiusToolStripMenuItem.Name = "startEndRadiusToolStripMenuItem";
            this.startEndRadiusToolStripMenuItem.Text = "Start, End, &Radius";
            this.centerStartEndToolStripMenuItem.Name = "centerStartEndToolStripMenuItem";
            this.centerStartEndToolStripMenuItem.Text = "&Center, Start, End";
            this.centerStartAngleToolStripMenuItem.Name = "centerStartAngleToolStripMenuItem";
            this.centerStartAngleToolStripMenuItem.Text = "Center, Start, An&gle";
            this.centerStartLengthToolStripMenuItem.Name = "centerStartLengthToolStripMenuItem";
            this.centerStartLengthToolStripMenuItem.Text = "Center, Start, Len&gth";
            this.continueToolStripMenuItem.Name = "continueToolStripMenuItem";
            this.continueToolStripMenuItem.Text = "C&ontinue";
            this.arcToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.arc3PointsToolStripMenuItem,
            this.startCenterEndToolStripMenuItem,
            this.startCenterAngleToolStripMenuItem,
            this.startCenterLengthToolStripMenuItem,
            this.startEndAngleToolStripMenuItem,
            this.startEndDirectionToolStripMenuItem,
            this.startEndRadiusToolStripMenuItem,
            this.centerStartEndToolStripMenuItem,
            this.centerStartAngleToolStripMenuItem,
            this.centerStartLengthToolStripMenuItem,
            this.continueToolStripMenuItem});
            this.arcToolStripMenuItem.Name = "arcToolStripMenuItem";
            this.arcToolStripMenuItem.Text = "&Arc";
            this.centreRadiusToolStripMenuItem.Name = "centreRadiusToolStripMenuItem";
            this.centreRadiusToolStripMenuItem.Text = "Centre, &Radius";
            this.centreDiameterToolStripMenuItem.Name = "centreDiameterToolStripMenuItem";
            this.centreDiameterToolStripMenuItem.Text = "Centre, &Diameter";
            this.pointsToolStripMenuItem1.Name = "pointsToolStripMenuItem1";
            this.pointsToolStripMenuItem1.Text = "&2 Points";
            this.pointsToolStripMenuItem2.Name = "pointsToolStripMenuItem2";
            this.pointsToolStripMenuItem2.Text = "&3 Points";
            this.circleToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.centreRadiusToolStripMenuItem,
            this.centreDiameterToolStripMenuItem,
            this.pointsToolStripMenuItem1,
            this.pointsToolStripMenuItem2});
            this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
            this.circleToolStripMenuItem.Text = "&Circle";
            this.splineToolStripMenuItem.Name = "splineToolStripMenuItem";
            this.splineToolStripMenuItem.Text = "&Spline";
            this.ellipseToolStripMenuItem.Name = "ellipseToolStripMenuItem";
            this.ellipseToolStripMenuItem.Text = "&Ellipse";
            this.pointToolStripMenuItem.Name = "pointToolStripMenuItem";
            this.pointToolStripMenuItem.Text = "P&oint";
            this.multilineTextToolStripMenuItem.Name = "multilineTextToolStripMenuItem";
            this.multilineTextToolStripMenuItem.Text = "&Multiline Text";
            this.singleLineTextToolStripMenuItem.Name = "singleLineTextToolStripMenuItem";
            this.singleLineTextToolStripMenuItem.Text = "&Single Line Text";
            this.windowsTextToolStripMenuItem.Name = "windowsTextToolStripMenuItem";
            this.windowsTextToolStripMenuItem.Text = "&Windows Text";
            this.textToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.multilineTextToolStripMenuItem,
            this.singleLineTextToolStripMenuItem,
            this.windowsTextToolStripMenuItem});
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Text = "Te&xt";
            this.hatchToolStripMenuItem.Name = "hatchToolStripMenuItem";
            this.hatchToolStripMenuItem.Text = "&Hatch...";
            this.createBlockToolStripMenuItem.Name = "createBlockToolStripMenuItem";
            this.createBlockToolStripMenuItem.Text = "&Create...";
            this.insertBlockToolStripMenuItem.Name = "insertBlockToolStripMenuItem";
            this.insertBlockToolStripMenuItem.Text = "&Insert...";
            this.defineAttributesToolStripMenuItem.Name = "defineAttributesToolStripMenuItem";
            this.defineAttributesToolStripMenuItem.Text = "&Define Attributes...";
            this.blocksToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createBlockToolStripMenuItem,
            this.insertBlockToolStripMenuItem,
            this.defineAttributesToolStripMenuItem});
            this.blocksToolStripMenuItem.Name = "blocksToolStripMenuItem";
            this.blocksToolStripMenuItem.Text = "&Block";
            this.drawMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rayToolStripMenuItem,
            this.constructionLineToolStripMenuItem,
            this.multilineToolStripMenuItem,
            this.polylineToolStripMenuItem,
            this.polygonToolStripMenuItem,
            this.rectangleToolStripMenuItem,
            this.arcToolStripMenuItem,
            this.circleToolStripMenuItem,
            this.splineToolStripMenuItem,
            this.ellipseToolStripMenuItem,
            this.pointToolStripMenuItem,
            this.textToolStripMenuItem,
            this.hatchToolStripMenuItem,
            this.blocksToolStripMenuItem});
            this.drawMenuItem.Name = "drawMenuItem";
            this.drawMenuItem.Text = "&Draw";
            this.linearToolStripMenuItem.Name = "linearToolStripMenuItem";
            this.linearToolStripMenuItem.Text = "&Linear";
            this.alignedToolStripMenuItem.Name = "alignedToolStripMenuItem";
            this.alignedToolStripMenuItem.Text = "&Aligned";
            this.ordinateToolStripMenuItem.Name = "ordinateToolStripMenuItem";
            this.ordinateToolStripMenuItem.Text = "&Ordinate";
            this.radiusToolStripMenuItem.Name = "radiusToolStripMenuItem";
            this.radiusToolStripMenuItem.Text = "&Radius";
            this.diameterToolStripMenuItem.Name = "diameterToolStripMenuItem";
            this.diameterToolStripMenuItem.Text = "&Diameter";
            this.angularToolStripMenuItem.Name = "angularToolStripMenuItem";
            this.angularToolStripMenuItem.Text = "A&ngular";
            this.leaderToolStripMenuItem.Name = "leaderToolStripMenuItem";
            this.leaderToolStripMenuItem.Text = "L&eader";
            this.centreMarkToolStripMenuItem.Name = "centreMarkToolStripMenuItem";
            this.centreMarkToolStripMenuItem.Text = "&Centre Mark";
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.stylesToolStripMenuItem.Name = "stylesToolStripMenuItem";
            this.stylesToolStripMenuItem.Text = "&Styles...";
            this.dimensionMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.linearToolStripMenuItem,
            this.alignedToolStripMenuItem,
            this.ordinateToolStripMenuItem,
            this.radiusToolStripMenuItem,
            this.diameterToolStripMenuItem,
            this.angularToolStripMenuItem,
            this.leaderToolStripMenuItem,
            this.centreMarkToolStripMenuItem,
            this.toolStripSeparator1,
            this.stylesToolStripMenuItem});
            this.dimensionMenuItem.Name = "dimensionMenuItem";
            this.dimensionMenuItem.Text = "Di&mension";
            this.blockToolStripMenuItem.Name = "blockToolStripMenuItem";
            this.blockToolStripMenuItem.Text = "&Block...";
            this.externalReferenceToolStripMenuItem.Name = "externalReferenceToolStripMenuItem";
            this.externalReferenceToolStripMenuItem.Text = "E&xternal Reference...";
            this.rasterImageToolStripMenuItem.Name = "rasterImageToolStripMenuItem";
            this.rasterImageToolStripMenuItem.Text = "&Raster Image...";
            this.arcViewShapefileToolStripMenuItem.Name = "arcViewShapefileToolStripMenuItem";
            this.arcViewShapefileToolStripMenuItem.Text = "&ArcView Shapefile...";
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.xrefManagerInsertToolStripMenuItem.Name = "xrefManagerInsertToolStripMenuItem";
            this.xrefManagerInsertToolStripMenuItem.Text = "Xref &Manager...";
            this.imageManagerInsertToolStripMenuItem.Name = "imageManagerInsertToolStripMenuItem";
            this.imageManagerInsertToolStripMenuItem.Text = "&Image Manager...";
            this.insertMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.blockToolStripMenuItem,
            this.externalReferenceToolStripMenuItem,
            this.rasterImageToolStripMenuItem,
            this.arcViewShapefileToolStripMenuItem,
            this.toolStripSeparator2,
            this.xrefManagerInsertToolStripMenuItem,
            this.imageManagerInsertToolStripMenuItem});
            this.insertMenuItem.Name = "insertMenuItem";
            this.insertMenuItem.Text = "&Insert";
            this.byIdentifierToolStripMenuItem.Name = "byIdentifierToolStripMenuItem";
            this.byIdentifierToolStripMenuItem.Text = "By &Identifier...";
            this.byUserDataToolStripMenuItem.Name = "byUserDataToolStripMenuItem";
            this.byUserDataToolStripMenuItem.Text = "By &User Data...";
            this.byTextToolStripMenuItem.Name = "byTextToolStripMenuItem";
            this.byTextToolStripMenuItem.Text = "By &Text...";
            this.byPointToolStripMenuItem.Name = "byPointToolStripMenuItem";
            this.byPointToolStripMenuItem.Text = "By &Point";
            this.byRectangleToolStripMenuItem.Name = "byRectangleToolStripMenuItem";
            this.byRectangleToolStripMenuItem.Text = "By &Rectangle";
            this.byPolygonToolStripMenuItem.Name = "byPolygonToolStripMenuItem";
            this.byPolygonToolStripMenuItem.Text = "By P&olygon";
            this.byPolylineToolStripMenuItem.Name = "byPolylineToolStripMenuItem";
            this.byPolylineToolStripMenuItem.Text = "By Po&lyline";
            this.byDistanceToolStripMenuItem.Name = "byDistanceToolStripMenuItem";
            this.byDistanceToolStripMenuItem.Text = "By &Distance";
            this.currentLayerToolStripMenuItem.Name = "currentLayerToolStripMenuItem";
            this.currentLayerToolStripMenuItem.Text = "&Current Layer";
            this.selectMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.byIdentifierToolStripMenuItem,
            this.byUserDataToolStripMenuItem,
            this.byTextToolStripMenuItem,
            this.byPointToolStripMenuItem,
            this.byRectangleToolStripMenuItem,
            this.byPolygonToolStripMenuItem,
            this.byPolylineToolStripMenuItem,
            this.byDistanceToolStripMenuItem,
            this.currentLayerToolStripMenuItem});
            this.selectMenuItem.Name = "selectMenuItem";
            this.selectMenuItem.Text = "&Select";
            this.distanceToolStripMenuItem.Name = "distanceToolStripMenuItem";
            this.distanceToolStripMenuItem.Text = "&Distance";
            this.distanceAlongPolylineToolStripMenuItem.Name = "distanceAlongPolylineToolStripMenuItem";
            this.distanceAlongPolylineToolStripMenuItem.Text = "Distance Along &Polyline";
            this.areaToolStripMenuItem.Name = "areaToolStripMenuItem";
            this.areaToolStripMenuItem.Text = "&Area";
            this.areaByInnerPointToolStripMenuItem.Name = "areaByInnerPointToolStripMenuItem";
            this.areaByInnerPointToolStripMenuItem.Text = "Area by &Inner Point";
            this.calibrateToolStripMenuItem.Name = "calibrateToolStripMenuItem";
            this.calibrateToolStripMenuItem.Text = "&Calibrate";
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.gridToolStripMenuItem.Name = "gridToolStripMenuItem";
            this.gridToolStripMenuItem.Text = "&Grid...";
            this.polarTrackingToolStripMenuItem.Name = "polarTrackingToolStripMenuItem";
            this.polarTrackingToolStripMenuItem.Text = "P&olar Tracking...";
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "&Settings...";
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Text = "&Clear All";
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toEndpointToolStripMenuItem.Name = "toEndpointToolStripMenuItem";
            this.toEndpointToolStripMenuItem.Text = "To &Endpoint";
            this.toMidpointToolStripMenuItem.Name = "toMidpointToolStripMenuItem";
            this.toMidpointToolStripMenuItem.Text = "To &Midpoint";
            this.toCentreToolStripMenuItem.Name = "toCentreToolStripMenuItem";
            this.toCentreToolStripMenuItem.Text = "To &Centre";
            this.toNodeToolStripMenuItem.Name = "toNodeToolStripMenuItem";
            this.toNodeToolStripMenuItem.Text = "To &Node";
            this.toIntersectionToolStripMenuItem.Name = "toIntersectionToolStripMenuItem";
            this.toIntersectionToolStripMenuItem.Text = "To &Intersection";
            this.toPerpendicularToolStripMenuItem.Name = "toPerpendicularToolStripMenuItem";
            this.toPerpendicularToolStripMenuItem.Text = "To &Perpendicular";
            this.toTangentToolStripMenuItem.Name = "toTangentToolStripMenuItem";
            this.toTangentToolStripMenuItem.Text = "To &Tangent";
            this.toNearestToolStripMenuItem.Name = "toNearestToolStripMenuItem";
            this.toNearestToolStripMenuItem.Text = "To Ne&arest";
            this.toGripToolStripMenuItem.Name = "toGripToolStripMenuItem";
            this.toGripToolStripMenuItem.Text = "To &Grip";
            this.objectSnapToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.clearAllToolStripMenuItem,
            this.toolStripSeparator4,
            this.toEndpointToolStripMenuItem,
            this.toMidpointToolStripMenuItem,
            this.toCentreToolStripMenuItem,
            this.toNodeToolStripMenuItem,
            this.toIntersectionToolStripMenuItem,
            this.toPerpendicularToolStripMenuItem,
            this.toTangentToolStripMenuItem,
            this.toNearestToolStripMenuItem,
            this.toGripToolStripMenuItem});
            this.objectSnapToolStripMenuItem.Name = "objectSnapToolStripMenuItem";
            this.objectSnapToolStripMenuItem.Text = "Object &Snap";
            this.convertTTFToVCFToolStripMenuItem.Name = "convertTTFToVCFToolStripMenuItem";
            this.convertTTFToVCFToolStripMenuItem.Text = "Convert &TTF to VCF...";
            this.convertSHXToVCFToolStripMenuItem.Name = "convertSHXToVCFToolStripMenuItem";
            this.convertSHXToVCFToolStripMenuItem.Text = "Convert &SHX to VCF...";
            this.installedArtCADFontsToolStripMenuItem.Name = "installedArtCADFontsToolStripMenuItem";
            this.installedArtCADFontsToolStripMenuItem.Text = "&Installed ArtCAD Fonts...";
            this.fontsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertTTFToVCFToolStripMenuItem,
            this.convertSHXToVCFToolStripMenuItem,
            this.installedArtCADFontsToolStripMenuItem});
            this.fontsToolStripMenuItem.Name = "fontsToolStripMenuItem";
            this.fontsToolStripMenuItem.Text = "&Fonts";
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.draToolStripMenuItem.Name = "draToolStripMenuItem";
            this.draToolStripMenuItem.Text = "Drawing &Information...";
            this.makeRasterToolStripMenuItem.Name = "makeRasterToolStripMenuItem";
            this.makeRasterToolStripMenuItem.Text = "Make &Raster...";
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "O&ptions...";
            this.plugInsToolStripMenuItem.Name = "plugInsToolStripMenuItem";
            this.plugInsToolStripMenuItem.Text = "Pl&ug-ins...";
            this.toolsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.distanceToolStripMenuItem,
            this.distanceAlongPolylineToolStripMenuItem,
            this.areaToolStripMenuItem,
            this.areaByInnerPointToolStripMenuItem,
            this.calibrateToolStripMenuItem,
            this.toolStripSeparator3,
            this.gridToolStripMenuItem,
            this.polarTrackingToolStripMenuItem,
            this.objectSnapToolStripMenuItem,
            this.fontsToolStripMenuItem,
            this.toolStripSeparator5,
            this.draToolStripMenuItem,
            this.makeRasterToolStripMenuItem,
            this.toolStripSeparator6,
            this.optionsToolStripMenuItem,
            this.plugInsToolStripMenuItem});
            this.toolsMenuItem.Name = "toolsMenuItem";
            this.toolsMenuItem.Text = "&Tools";
            this.drawtbToolStripMenuItem.Name = "drawtbToolStripMenuItem";
            this.drawtbToolStripMenuItem.Text = "&Draw";
            this.drawtbToolStripMenuItem.Checked = true;
            this.drawtbToolStripMenuItem.CheckOnClick = true;
            this.drawtbToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.modifyToolStripMenuItem.Name = "modifyToolStripMenuItem";
            this.modifyToolStripMenuItem.Text = "&Modify";
            this.modifyToolStripMenuItem.Checked = true;
            this.modifyToolStripMenuItem.CheckOnClick = true;
            this.modifyToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.objectSnaptbToolStripMenuItem.Name = "objectSnaptbToolStripMenuItem";
            this.objectSnaptbToolStripMenuItem.Text = "Object &Snap";
            this.objectSnaptbToolStripMenuItem.Checked = true;
            this.objectSnaptbToolStripMenuItem.CheckOnClick = true;
            this.objectSnaptbToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.objectPropertiesToolStripMenuItem.Name = "objectPropertiesToolStripMenuItem";
            this.objectPropertiesToolStripMenuItem.Text = "Object &Properties";
            this.objectPropertiesToolStripMenuItem.Checked = true;
            this.objectPropertiesToolStripMenuItem.CheckOnClick = true;
            this.objectPropertiesToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.dimensionStyleToolStripMenuItem.Name = "dimensionStyleToolStripMenuItem";
            this.dimensionStyleToolStripMenuItem.Text = "D&imension";
            this.dimensionStyleToolStripMenuItem.Checked = true;
            this.dimensionStyleToolStripMenuItem.CheckOnClick = true;
            this.dimensionStyleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.commandLineToolStripMenuItem.Name = "commandLineToolStripMenuItem";
            this.commandLineToolStripMenuItem.Text = "&Command Line";
            this.commandLineToolStripMenuItem.Checked = true;
            this.commandLineToolStripMenuItem.CheckOnClick = true;
            this.commandLineToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolbarsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.drawtbToolStripMenuItem,
            this.modifyToolStripMenuItem,
            this.objectSnaptbToolStripMenuItem,
            this.objectPropertiesToolStripMenuItem,
            this.dimensionStyleToolStripMenuItem,
            this.commandLineToolStripMenuItem});
            this.toolbarsToolStripMenuItem.Name = "toolbarsToolStripMenuItem";
            this.toolbarsToolStripMenuItem.Text = "&Toolbars";
            this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolbarsToolStripMenuItem});
            this.viewMenuItem.Name = "viewMenuItem";
            this.viewMenuItem.Text = "&View";
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Text = "&Contents";
            this.tipOfTheDayToolStripMenuItem.Name = "tipOfTheDayToolStripMenuItem";
            this.tipOfTheDayToolStripMenuItem.Text = "&Tip of the Day...";
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.tipOfTheDayToolStripMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Text = "&Help";
            //
            // toolbars
            //
            this.drawToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.polylineToolStripButton,
            this.rectangleToolStripButton,
            this.arcToolStripButton,
            this.circleToolStripButton,
            this.ellipseToolStripButton,
            this.splineToolStripButton,
            this.textToolStripButton,
            this.hatchToolStripButton});
            this.drawToolStrip.Name = "drawToolStrip";
            this.editToolStrip.Name = "editToolStrip";
            this.snapToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.snapEndToolStripButton,
            this.snapMidToolStripButton,
            this.snapCentreToolStripButton,
            this.snapNodeToolStripButton,
            this.snapInterToolStripButton,
            this.snapPerpToolStripButton,
            this.snapTangentToolStripButton,
            this.snapNearToolStripButton,
            this.snapGripToolStripButton,
            this.snapClearToolStripButton});
            this.snapToolStrip.Name = "snapToolStrip";
            this.objectPropertiesToolStrip.Name = "objectPropertiesToolStrip";
            this.dimensionToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dimLinearToolStripButton,
            this.dimAlignedToolStripButton,
            this.dimRadiusToolStripButton,
            this.dimDiameterToolStripButton,
            this.dimAngularToolStripButton,
            this.dimStyleToolStripButton});
            this.dimensionToolStrip.Name = "dimensionToolStrip";
            this.polylineToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.polylineToolStripButton.Name = "polylineToolStripButton";
            this.polylineToolStripButton.Text = "Polyline";
            this.rectangleToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.rectangleToolStripButton.Name = "rectangleToolStripButton";
            this.rectangleToolStripButton.Text = "Rectangle";
            this.arcToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.arcToolStripButton.Name = "arcToolStripButton";
            this.arcToolStripButton.Text = "Arc";
            this.circleToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.circleToolStripButton.Name = "circleToolStripButton";
            this.circleToolStripButton.Text = "Circle";
            this.ellipseToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ellipseToolStripButton.Name = "ellipseToolStripButton";
            this.ellipseToolStripButton.Text = "Ellipse";
            this.splineToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.splineToolStripButton.Name = "splineToolStripButton";
            this.splineToolStripButton.Text = "Spline";
            this.textToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.textToolStripButton.Name = "textToolStripButton";
            this.textToolStripButton.Text = "Text";
            this.hatchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.hatchToolStripButton.Name = "hatchToolStripButton";
            this.hatchToolStripButton.Text = "Hatch";
            this.snapEndToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapEndToolStripButton.Name = "snapEndToolStripButton";
            this.snapEndToolStripButton.Text = "End";
            this.snapMidToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapMidToolStripButton.Name = "snapMidToolStripButton";
            this.snapMidToolStripButton.Text = "Mid";
            this.snapCentreToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapCentreToolStripButton.Name = "snapCentreToolStripButton";
            this.snapCentreToolStripButton.Text = "Centre";
            this.snapNodeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapNodeToolStripButton.Name = "snapNodeToolStripButton";
            this.snapNodeToolStripButton.Text = "Node";
            this.snapInterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapInterToolStripButton.Name = "snapInterToolStripButton";
            this.snapInterToolStripButton.Text = "Int";
            this.snapPerpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapPerpToolStripButton.Name = "snapPerpToolStripButton";
            this.snapPerpToolStripButton.Text = "Perp";
            this.snapTangentToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapTangentToolStripButton.Name = "snapTangentToolStripButton";
            this.snapTangentToolStripButton.Text = "Tan";
            this.snapNearToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapNearToolStripButton.Name = "snapNearToolStripButton";
            this.snapNearToolStripButton.Text = "Near";
            this.snapGripToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapGripToolStripButton.Name = "snapGripToolStripButton";
            this.snapGripToolStripButton.Text = "Grip";
            this.snapClearToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.snapClearToolStripButton.Name = "snapClearToolStripButton";
            this.snapClearToolStripButton.Text = "None";
            this.dimLinearToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dimLinearToolStripButton.Name = "dimLinearToolStripButton";
            this.dimLinearToolStripButton.Text = "Linear";
            this.dimAlignedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dimAlignedToolStripButton.Name = "dimAlignedToolStripButton";
            this.dimAlignedToolStripButton.Text = "Aligned";
            this.dimRadiusToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dimRadiusToolStripButton.Name = "dimRadiusToolStripButton";
            this.dimRadiusToolStripButton.Text = "Radius";
            this.dimDiameterToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dimDiameterToolStripButton.Name = "dimDiameterToolStripButton";
            this.dimDiameterToolStripButton.Text = "Diameter";
            this.dimAngularToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dimAngularToolStripButton.Name = "dimAngularToolStripButton";
            this.dimAngularToolStripButton.Text = "Angular";
            this.dimStyleToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.dimStyleToolStripButton.Name = "dimStyleToolStripButton";
            this.dimStyleToolStripButton.Text = "Styles";
            this.commandToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.commandToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.commandToolStrip.MinimumSize = new System.Drawing.Size(0, 60);
            this.commandToolStrip.Name = "commandToolStrip";
            this.commandToolStrip.Resize += new System.EventHandler(this.commandToolStrip_Resize);
            this.acceptToolStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.acceptToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.acceptToolStripButton,
            this.exitToolStripButton});
            this.acceptToolStrip.Name = "acceptToolStrip";
            this.acceptToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.acceptToolStripButton.Name = "acceptToolStripButton";
            this.acceptToolStripButton.Text = "&Accept";
            this.acceptToolStripButton.Click += new System.EventHandler(this.acceptToolStripButton_Click);
            this.exitToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.exitToolStripButton.Name = "exitToolStripButton";
            this.exitToolStripButton.Text = "E&xit";
            this.exitToolStripButton.Click += new System.EventHandler(this.exitToolStripButton_Click);
            //
            // mainStatusStrip
            //
            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mainStatusLabel0,
            this.mainStatusProgressBar,
            this.mainStatusLabel2});
            this.mainStatusStrip.Name = "mainStatusStrip";
            this.mainStatusLabel0.AutoSize = false;
            this.mainStatusLabel0.Name = "mainStatusLabel0";
            this.mainStatusLabel0.Size = new System.Drawing.Size(220, 17);
            this.mainStatusLabel0.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mainStatusProgressBar.Name = "mainStatusProgressBar";
            this.mainStatusProgressBar.Size = new System.Drawing.Size(150, 16);
            this.mainStatusProgressBar.Visible = false;
            this.mainStatusLabel2.Name = "mainStatusLabel2";
            this.mainStatusLabel2.Spring = true;
            this.mainStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // mouseCoordinateUpdateTimer
            //
            this.mouseCoordinateUpdateTimer.Interval = 100;
            this.mouseCoordinateUpdateTimer.Tick += new System.EventHandler(this.mouseCoordinateUpdateTimer_Tick);
            //
            // VeCAD
            //
            this.VeCAD.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VeCAD.Name = "VeCAD";
            this.VeCAD.RegenEvent += new AxVECAD_OCXLib._DVecadEvents_RegenEventHandler(this.VeCAD_RegenEvent);
            this.VeCAD.LoadSave += new AxVECAD_OCXLib._DVecadEvents_LoadSaveEventHandler(this.VeCAD_LoadSave);
            this.VeCAD.Distance += new AxVECAD_OCXLib._DVecadEvents_DistanceEventHandler(this.VeCAD_Distance);
            this.VeCAD.Area += new AxVECAD_OCXLib._DVecadEvents_AreaEventHandler(this.VeCAD_Area);
            this.VeCAD.Prompt += new AxVECAD_OCXLib._DVecadEvents_PromptEventHandler(this.VeCAD_Prompt);
            this.VeCAD.SelPage += new AxVECAD_OCXLib._DVecadEvents_SelPageEventHandler(this.VeCAD_SelPage);
            this.VeCAD.MouseMoveEvent += new AxVECAD_OCXLib._DVecadEvents_MouseMoveEventHandler(this.VeCAD_MouseMoveEvent);
            this.VeCAD.MouseDblClk += new AxVECAD_OCXLib._DVecadEvents_MouseDblClkEventHandler(this.VeCAD_MouseDblClk);
            //
            // FormArtCad: the VeCAD control fills what the bars leave; the main menu comes first,
            // where an MDI parent looks for a child's menu
            //
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.artCadMainMenu);
            this.Controls.Add(this.VeCAD);
            this.Controls.Add(this.commandToolStrip);
            this.Controls.Add(this.acceptToolStrip);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.dimensionToolStrip);
            this.Controls.Add(this.objectPropertiesToolStrip);
            this.Controls.Add(this.snapToolStrip);
            this.Controls.Add(this.editToolStrip);
            this.Controls.Add(this.drawToolStrip);
            this.Controls.Add(this.cadMenuStrip);
            this.MainMenuStrip = this.artCadMainMenu;
            this.Name = "FormArtCad";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ArtCAD";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormArtCad_FormClosing);
            this.Shown += new System.EventHandler(this.FormArtCad_Shown);
            this.rayToolStripMenuItem.Click += new System.EventHandler(this.rayToolStripMenuItem_Click);
            this.constructionLineToolStripMenuItem.Click += new System.EventHandler(this.constructionLineToolStripMenuItem_Click);
            this.multilineToolStripMenuItem.Click += new System.EventHandler(this.multilineToolStripMenuItem_Click);
            this.polylineToolStripMenuItem.Click += new System.EventHandler(this.polylineToolStripMenuItem_Click);
            this.polygonToolStripMenuItem.Click += new System.EventHandler(this.polygonToolStripMenuItem_Click);
            this.rectangleToolStripMenuItem.Click += new System.EventHandler(this.rectangleToolStripMenuItem_Click);
            this.arc3PointsToolStripMenuItem.Click += new System.EventHandler(this.arc3PointsToolStripMenuItem_Click);
            this.startCenterEndToolStripMenuItem.Click += new System.EventHandler(this.startCenterEndToolStripMenuItem_Click);
            this.startCenterAngleToolStripMenuItem.Click += new System.EventHandler(this.startCenterAngleToolStripMenuItem_Click);
            this.startCenterLengthToolStripMenuItem.Click += new System.EventHandler(this.startCenterLengthToolStripMenuItem_Click);
            this.startEndAngleToolStripMenuItem.Click += new System.EventHandler(this.startEndAngleToolStripMenuItem_Click);
            this.startEndDirectionToolStripMenuItem.Click += new System.EventHandler(this.startEndDirectionToolStripMenuItem_Click);
            this.startEndRadiusToolStripMenuItem.Click += new System.EventHandler(this.startEndRadiusToolStripMenuItem_Click);
            this.centerStartEndToolStripMenuItem.Click += new System.EventHandler(this.centerStartEndToolStripMenuItem_Click);
            this.centerStartAngleToolStripMenuItem.Click += new System.EventHandler(this.centerStartAngleToolStripMenuItem_Click);
            this.centerStartLengthToolStripMenuItem.Click += new System.EventHandler(this.centerStartLengthToolStripMenuItem_Click);
            this.continueToolStripMenuItem.Click += new System.EventHandler(this.continueToolStripMenuItem_Click);
            this.centreRadiusToolStripMenuItem.Click += new System.EventHandler(this.centreRadiusToolStripMenuItem_Click);
            this.centreDiameterToolStripMenuItem.Click += new System.EventHandler(this.centreDiameterToolStripMenuItem_Click);
            this.pointsToolStripMenuItem1.Click += new System.EventHandler(this.pointsToolStripMenuItem1_Click);
            this.pointsToolStripMenuItem2.Click += new System.EventHandler(this.pointsToolStripMenuItem2_Click);
            this.splineToolStripMenuItem.Click += new System.EventHandler(this.splineToolStripMenuItem_Click);
            this.ellipseToolStripMenuItem.Click += new System.EventHandler(this.ellipseToolStripMenuItem_Click);
            this.pointToolStripMenuItem.Click += new System.EventHandler(this.pointToolStripMenuItem_Click);
            this.multilineTextToolStripMenuItem.Click += new System.EventHandler(this.multilineTextToolStripMenuItem_Click);
            this.singleLineTextToolStripMenuItem.Click += new System.EventHandler(this.singleLineTextToolStripMenuItem_Click);
            this.windowsTextToolStripMenuItem.Click += new System.EventHandler(this.windowsTextToolStripMenuItem_Click);
            this.hatchToolStripMenuItem.Click += new System.EventHandler(this.hatchToolStripMenuItem_Click);
            this.createBlockToolStripMenuItem.Click += new System.EventHandler(this.createBlockToolStripMenuItem_Click);
            this.insertBlockToolStripMenuItem.Click += new System.EventHandler(this.insertBlockToolStripMenuItem_Click);
            this.defineAttributesToolStripMenuItem.Click += new System.EventHandler(this.defineAttributesToolStripMenuItem_Click);
            this.linearToolStripMenuItem.Click += new System.EventHandler(this.linearToolStripMenuItem_Click);
            this.alignedToolStripMenuItem.Click += new System.EventHandler(this.alignedToolStripMenuItem_Click);
            this.ordinateToolStripMenuItem.Click += new System.EventHandler(this.ordinateToolStripMenuItem_Click);
            this.radiusToolStripMenuItem.Click += new System.EventHandler(this.radiusToolStripMenuItem_Click);
            this.diameterToolStripMenuItem.Click += new System.EventHandler(this.diameterToolStripMenuItem_Click);
            this.angularToolStripMenuItem.Click += new System.EventHandler(this.angularToolStripMenuItem_Click);
            this.leaderToolStripMenuItem.Click += new System.EventHandler(this.leaderToolStripMenuItem_Click);
            this.centreMarkToolStripMenuItem.Click += new System.EventHandler(this.centreMarkToolStripMenuItem_Click);
            this.stylesToolStripMenuItem.Click += new System.EventHandler(this.stylesToolStripMenuItem_Click);
            this.blockToolStripMenuItem.Click += new System.EventHandler(this.blockToolStripMenuItem_Click);
            this.externalReferenceToolStripMenuItem.Click += new System.EventHandler(this.externalReferenceToolStripMenuItem_Click);
            this.rasterImageToolStripMenuItem.Click += new System.EventHandler(this.rasterImageToolStripMenuItem_Click);
            this.arcViewShapefileToolStripMenuItem.Click += new System.EventHandler(this.arcViewShapefileToolStripMenuItem_Click);
            this.xrefManagerInsertToolStripMenuItem.Click += new System.EventHandler(this.xrefManagerInsertToolStripMenuItem_Click);
            this.imageManagerInsertToolStripMenuItem.Click += new System.EventHandler(this.imageManagerInsertToolStripMenuItem_Click);
            this.byIdentifierToolStripMenuItem.Click += new System.EventHandler(this.byIdentifierToolStripMenuItem_Click);
            this.byUserDataToolStripMenuItem.Click += new System.EventHandler(this.byUserDataToolStripMenuItem_Click);
            this.byTextToolStripMenuItem.Click += new System.EventHandler(this.byTextToolStripMenuItem_Click);
            this.byPointToolStripMenuItem.Click += new System.EventHandler(this.byPointToolStripMenuItem_Click);
            this.byRectangleToolStripMenuItem.Click += new System.EventHandler(this.byRectangleToolStripMenuItem_Click);
            this.byPolygonToolStripMenuItem.Click += new System.EventHandler(this.byPolygonToolStripMenuItem_Click);
            this.byPolylineToolStripMenuItem.Click += new System.EventHandler(this.byPolylineToolStripMenuItem_Click);
            this.byDistanceToolStripMenuItem.Click += new System.EventHandler(this.byDistanceToolStripMenuItem_Click);
            this.currentLayerToolStripMenuItem.Click += new System.EventHandler(this.currentLayerToolStripMenuItem_Click);
            this.distanceToolStripMenuItem.Click += new System.EventHandler(this.distanceToolStripMenuItem_Click);
            this.distanceAlongPolylineToolStripMenuItem.Click += new System.EventHandler(this.distanceAlongPolylineToolStripMenuItem_Click);
            this.areaToolStripMenuItem.Click += new System.EventHandler(this.areaToolStripMenuItem_Click);
            this.areaByInnerPointToolStripMenuItem.Click += new System.EventHandler(this.areaByInnerPointToolStripMenuItem_Click);
            this.calibrateToolStripMenuItem.Click += new System.EventHandler(this.calibrateToolStripMenuItem_Click);
            this.gridToolStripMenuItem.Click += new System.EventHandler(this.gridToolStripMenuItem_Click);
            this.polarTrackingToolStripMenuItem.Click += new System.EventHandler(this.polarTrackingToolStripMenuItem_Click);
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            this.clearAllToolStripMenuItem.Click += new System.EventHandler(this.clearAllToolStripMenuItem_Click);
            this.toEndpointToolStripMenuItem.Click += new System.EventHandler(this.toEndpointToolStripMenuItem_Click);
            this.toMidpointToolStripMenuItem.Click += new System.EventHandler(this.toMidpointToolStripMenuItem_Click);
            this.toCentreToolStripMenuItem.Click += new System.EventHandler(this.toCentreToolStripMenuItem_Click);
            this.toNodeToolStripMenuItem.Click += new System.EventHandler(this.toNodeToolStripMenuItem_Click);
            this.toIntersectionToolStripMenuItem.Click += new System.EventHandler(this.toIntersectionToolStripMenuItem_Click);
            this.toPerpendicularToolStripMenuItem.Click += new System.EventHandler(this.toPerpendicularToolStripMenuItem_Click);
            this.toTangentToolStripMenuItem.Click += new System.EventHandler(this.toTangentToolStripMenuItem_Click);
            this.toNearestToolStripMenuItem.Click += new System.EventHandler(this.toNearestToolStripMenuItem_Click);
            this.toGripToolStripMenuItem.Click += new System.EventHandler(this.toGripToolStripMenuItem_Click);
            this.convertTTFToVCFToolStripMenuItem.Click += new System.EventHandler(this.convertTTFToVCFToolStripMenuItem_Click);
            this.convertSHXToVCFToolStripMenuItem.Click += new System.EventHandler(this.convertSHXToVCFToolStripMenuItem_Click);
            this.installedArtCADFontsToolStripMenuItem.Click += new System.EventHandler(this.installedArtCADFontsToolStripMenuItem_Click);
            this.draToolStripMenuItem.Click += new System.EventHandler(this.draToolStripMenuItem_Click);
            this.makeRasterToolStripMenuItem.Click += new System.EventHandler(this.makeRasterToolStripMenuItem_Click);
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            this.plugInsToolStripMenuItem.Click += new System.EventHandler(this.plugInsToolStripMenuItem_Click);
            this.drawtbToolStripMenuItem.CheckedChanged += new System.EventHandler(this.drawtbToolStripMenuItem_CheckedChanged);
            this.modifyToolStripMenuItem.CheckedChanged += new System.EventHandler(this.modifyToolStripMenuItem_CheckedChanged);
            this.objectSnaptbToolStripMenuItem.CheckedChanged += new System.EventHandler(this.objectSnaptbToolStripMenuItem_CheckedChanged);
            this.objectPropertiesToolStripMenuItem.CheckedChanged += new System.EventHandler(this.objectPropertiesToolStripMenuItem_CheckedChanged);
            this.dimensionStyleToolStripMenuItem.CheckedChanged += new System.EventHandler(this.dimensionToolStripMenuItem_CheckedChanged);
            this.commandLineToolStripMenuItem.CheckedChanged += new System.EventHandler(this.commandLineToolStripMenuItem_CheckedChanged);
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            this.tipOfTheDayToolStripMenuItem.Click += new System.EventHandler(this.tipOfTheDayToolStripMenuItem_Click);
            this.polylineToolStripButton.Click += new System.EventHandler(this.polylineToolStripMenuItem_Click);
            this.rectangleToolStripButton.Click += new System.EventHandler(this.rectangleToolStripMenuItem_Click);
            this.arcToolStripButton.Click += new System.EventHandler(this.arc3PointsToolStripMenuItem_Click);
            this.circleToolStripButton.Click += new System.EventHandler(this.centreRadiusToolStripMenuItem_Click);
            this.ellipseToolStripButton.Click += new System.EventHandler(this.ellipseToolStripMenuItem_Click);
            this.splineToolStripButton.Click += new System.EventHandler(this.splineToolStripMenuItem_Click);
            this.textToolStripButton.Click += new System.EventHandler(this.singleLineTextToolStripMenuItem_Click);
            this.hatchToolStripButton.Click += new System.EventHandler(this.hatchToolStripMenuItem_Click);
            this.snapEndToolStripButton.Click += new System.EventHandler(this.toEndpointToolStripMenuItem_Click);
            this.snapMidToolStripButton.Click += new System.EventHandler(this.toMidpointToolStripMenuItem_Click);
            this.snapCentreToolStripButton.Click += new System.EventHandler(this.toCentreToolStripMenuItem_Click);
            this.snapNodeToolStripButton.Click += new System.EventHandler(this.toNodeToolStripMenuItem_Click);
            this.snapInterToolStripButton.Click += new System.EventHandler(this.toIntersectionToolStripMenuItem_Click);
            this.snapPerpToolStripButton.Click += new System.EventHandler(this.toPerpendicularToolStripMenuItem_Click);
            this.snapTangentToolStripButton.Click += new System.EventHandler(this.toTangentToolStripMenuItem_Click);
            this.snapNearToolStripButton.Click += new System.EventHandler(this.toNearestToolStripMenuItem_Click);
            this.snapGripToolStripButton.Click += new System.EventHandler(this.toGripToolStripMenuItem_Click);
            this.snapClearToolStripButton.Click += new System.EventHandler(this.clearAllToolStripMenuItem_Click);
            this.dimLinearToolStripButton.Click += new System.EventHandler(this.linearToolStripMenuItem_Click);
            this.dimAlignedToolStripButton.Click += new System.EventHandler(this.alignedToolStripMenuItem_Click);
            this.dimRadiusToolStripButton.Click += new System.EventHandler(this.radiusToolStripMenuItem_Click);
            this.dimDiameterToolStripButton.Click += new System.EventHandler(this.diameterToolStripMenuItem_Click);
            this.dimAngularToolStripButton.Click += new System.EventHandler(this.angularToolStripMenuItem_Click);
            this.dimStyleToolStripButton.Click += new System.EventHandler(this.stylesToolStripMenuItem_Click);
            this.artCadMainMenu.ResumeLayout(false);
            this.artCadMainMenu.PerformLayout();
            this.cadMenuStrip.ResumeLayout(false);
            this.cadMenuStrip.PerformLayout();
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip artCadMainMenu;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripSeparator artCadSeparator;
        private System.Windows.Forms.ToolStripMenuItem createShapesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyShapesToolStripMenuItem;
        private System.Windows.Forms.MenuStrip cadMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem drawMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem constructionLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multilineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem polylineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem polygonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rectangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arcToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arc3PointsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startCenterEndToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startCenterAngleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startCenterLengthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startEndAngleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startEndDirectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startEndRadiusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centerStartEndToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centerStartAngleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centerStartLengthToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centreRadiusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centreDiameterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointsToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pointsToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem splineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ellipseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem multilineTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem singleLineTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem windowsTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem hatchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blocksToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createBlockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertBlockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defineAttributesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dimensionMenuItem;
        private System.Windows.Forms.ToolStripMenuItem linearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ordinateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem radiusToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem diameterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem angularToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leaderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centreMarkToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem stylesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertMenuItem;
        private System.Windows.Forms.ToolStripMenuItem blockToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem externalReferenceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rasterImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem arcViewShapefileToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem xrefManagerInsertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imageManagerInsertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byIdentifierToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byUserDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byTextToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byPointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byRectangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byPolygonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byPolylineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byDistanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem currentLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem distanceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem distanceAlongPolylineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem areaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem areaByInnerPointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem calibrateToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem gridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem polarTrackingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem objectSnapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem toEndpointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toMidpointToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toCentreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toNodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toIntersectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toPerpendicularToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toTangentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toNearestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toGripToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertTTFToVCFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertSHXToVCFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installedArtCADFontsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem draToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem makeRasterToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem plugInsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolbarsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem drawtbToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem modifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem objectSnaptbToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem objectPropertiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dimensionStyleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commandLineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tipOfTheDayToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton polylineToolStripButton;
        private System.Windows.Forms.ToolStripButton rectangleToolStripButton;
        private System.Windows.Forms.ToolStripButton arcToolStripButton;
        private System.Windows.Forms.ToolStripButton circleToolStripButton;
        private System.Windows.Forms.ToolStripButton ellipseToolStripButton;
        private System.Windows.Forms.ToolStripButton splineToolStripButton;
        private System.Windows.Forms.ToolStripButton textToolStripButton;
        private System.Windows.Forms.ToolStripButton hatchToolStripButton;
        private System.Windows.Forms.ToolStripButton snapEndToolStripButton;
        private System.Windows.Forms.ToolStripButton snapMidToolStripButton;
        private System.Windows.Forms.ToolStripButton snapCentreToolStripButton;
        private System.Windows.Forms.ToolStripButton snapNodeToolStripButton;
        private System.Windows.Forms.ToolStripButton snapInterToolStripButton;
        private System.Windows.Forms.ToolStripButton snapPerpToolStripButton;
        private System.Windows.Forms.ToolStripButton snapTangentToolStripButton;
        private System.Windows.Forms.ToolStripButton snapNearToolStripButton;
        private System.Windows.Forms.ToolStripButton snapGripToolStripButton;
        private System.Windows.Forms.ToolStripButton snapClearToolStripButton;
        private System.Windows.Forms.ToolStripButton dimLinearToolStripButton;
        private System.Windows.Forms.ToolStripButton dimAlignedToolStripButton;
        private System.Windows.Forms.ToolStripButton dimRadiusToolStripButton;
        private System.Windows.Forms.ToolStripButton dimDiameterToolStripButton;
        private System.Windows.Forms.ToolStripButton dimAngularToolStripButton;
        private System.Windows.Forms.ToolStripButton dimStyleToolStripButton;
        private System.Windows.Forms.ToolStrip drawToolStrip;
        private System.Windows.Forms.ToolStrip editToolStrip;
        private System.Windows.Forms.ToolStrip snapToolStrip;
        private System.Windows.Forms.ToolStrip objectPropertiesToolStrip;
        private System.Windows.Forms.ToolStrip dimensionToolStrip;
        private System.Windows.Forms.ToolStrip commandToolStrip;
        private System.Windows.Forms.ToolStrip acceptToolStrip;
        private System.Windows.Forms.ToolStripButton acceptToolStripButton;
        private System.Windows.Forms.ToolStripButton exitToolStripButton;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel mainStatusLabel0;
        private System.Windows.Forms.ToolStripProgressBar mainStatusProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel mainStatusLabel2;
        private System.Windows.Forms.Timer mouseCoordinateUpdateTimer;
        private AxVECAD_OCXLib.AxVecad VeCAD;
    }
}
