namespace ArtCad
{
    using ArtDataSet;
    using ArtGeometry;
    using AxVECAD_OCXLib;
    using DataTools;
    using SettingsData;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// The art cad form class.
    /// </summary>
    /// <seealso cref="T:System.Windows.Forms.Form"/>
    public partial class FormArtCad : Form
    {
        #region Class Members
        /// <summary>
        /// Handles the click event of the rayToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void rayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawRay();
        }

        /// <summary>
        /// Handles the click event of the constructionLineToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void constructionLineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawXline();
        }

        /// <summary>
        /// Handles the click event of the multilineToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void multilineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawMline();
        }

        /// <summary>
        /// Handles the click event of the polylineToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void polylineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawPolyline();
        }

        /// <summary>
        /// Handles the click event of the polygonToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void polygonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawPolygon();
        }

        /// <summary>
        /// Handles the click event of the rectangleToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void rectangleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawRect();
        }

        /// <summary>
        /// Handles the click event of the arc3PointsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void arc3PointsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArc3p();
        }

        /// <summary>
        /// Handles the click event of the startCenterEndToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void startCenterEndToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcSce();
        }

        /// <summary>
        /// Handles the click event of the startCenterAngleToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void startCenterAngleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcSca();
        }

        /// <summary>
        /// Handles the click event of the startCenterLengthToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void startCenterLengthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcScl();
        }

        /// <summary>
        /// Handles the click event of the startEndAngleToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void startEndAngleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcSea();
        }

        /// <summary>
        /// Handles the click event of the startEndDirectionToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void startEndDirectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcSed();
        }

        /// <summary>
        /// Handles the click event of the startEndRadiusToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void startEndRadiusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcSer();
        }

        /// <summary>
        /// Handles the click event of the centerStartEndToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void centerStartEndToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcCse();
        }

        /// <summary>
        /// Handles the click event of the centerStartAngleToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void centerStartAngleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcCsa();
        }

        /// <summary>
        /// Handles the click event of the centerStartLengthToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void centerStartLengthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcCsl();
        }

        /// <summary>
        /// Handles the click event of the continueToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void continueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawArcContinue();
        }

        /// <summary>
        /// Handles the click event of the centreRadiusToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void centreRadiusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawCircCr();
        }

        /// <summary>
        /// Handles the click event of the centreDiameterToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void centreDiameterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawCircCd();
        }

        /// <summary>
        /// Handles the click event of the pointsToolStripMenuItem1 control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void pointsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.OnDrawCirc2p();
        }

        /// <summary>
        /// Handles the click event of the pointsToolStripMenuItem2 control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void pointsToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            this.OnDrawCirc3p();
        }

        /// <summary>
        /// Handles the click event of the splineToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void splineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawSpline();
        }

        /// <summary>
        /// Handles the click event of the ellipseToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void ellipseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawEllipse();
        }

        /// <summary>
        /// Handles the click event of the pointToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void pointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawPointSingle();
        }

        /// <summary>
        /// Handles the click event of the multilineTextToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void multilineTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawMtext();
        }

        /// <summary>
        /// Handles the click event of the singleLineTextToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void singleLineTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawText();
        }

        /// <summary>
        /// Handles the click event of the windowsTextToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void windowsTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawWintext();
        }

        /// <summary>
        /// Handles the click event of the hatchToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void hatchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDrawHatch();
        }

        /// <summary>
        /// Handles the click event of the createBlockToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void createBlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnCreateBlock();
        }

        /// <summary>
        /// Handles the click event of the insertBlockToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void insertBlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnInsBlock();
        }

        /// <summary>
        /// Handles the click event of the defineAttributesToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void defineAttributesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnInsAttdef();
        }

        /// <summary>
        /// Handles the click event of the linearToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void linearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimLinear();
        }

        /// <summary>
        /// Handles the click event of the alignedToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void alignedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimAligned();
        }

        /// <summary>
        /// Handles the click event of the ordinateToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void ordinateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimOrdinate();
        }

        /// <summary>
        /// Handles the click event of the radiusToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void radiusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimRadius();
        }

        /// <summary>
        /// Handles the click event of the diameterToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void diameterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimDiam();
        }

        /// <summary>
        /// Handles the click event of the angularToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void angularToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimAngular();
        }

        /// <summary>
        /// Handles the click event of the leaderToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void leaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimLeader();
        }

        /// <summary>
        /// Handles the click event of the centreMarkToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void centreMarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnDimCmark();
        }

        /// <summary>
        /// Handles the click event of the stylesToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void stylesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnFmtDimstyle();
        }

        /// <summary>
        /// Handles the click event of the blockToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void blockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Runs the same command as insertBlockToolStripMenuItem.
            this.OnInsBlock();
        }

        /// <summary>
        /// Handles the click event of the externalReferenceToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void externalReferenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnInsXref();
        }

        /// <summary>
        /// Handles the click event of the rasterImageToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void rasterImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnInsImage();
        }

        /// <summary>
        /// Handles the click event of the arcViewShapefileToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void arcViewShapefileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolInsertAvshp();
        }

        /// <summary>
        /// Handles the click event of the xrefManagerInsertToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void xrefManagerInsertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnInsXrefManager();
        }

        /// <summary>
        /// Handles the click event of the imageManagerInsertToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void imageManagerInsertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnInsImageManager();
        }

        /// <summary>
        /// Handles the click event of the byIdentifierToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byIdentifierToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectByhandler();
        }

        /// <summary>
        /// Handles the click event of the byUserDataToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byUserDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectBykey();
        }

        /// <summary>
        /// Handles the click event of the byTextToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectBytext();
        }

        /// <summary>
        /// Handles the click event of the byPointToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectBypoint();
        }

        /// <summary>
        /// Handles the click event of the byRectangleToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byRectangleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectByrect();
        }

        /// <summary>
        /// Handles the click event of the byPolygonToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byPolygonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectBypolygon();
        }

        /// <summary>
        /// Handles the click event of the byPolylineToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byPolylineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectBypolyline();
        }

        /// <summary>
        /// Handles the click event of the byDistanceToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void byDistanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectBydist();
        }

        /// <summary>
        /// Handles the click event of the currentLayerToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void currentLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSelectBylayer();
        }

        /// <summary>
        /// Handles the click event of the distanceToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void distanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolsDistance();
        }

        /// <summary>
        /// Handles the click event of the distanceAlongPolylineToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void distanceAlongPolylineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolDistalong();
        }

        /// <summary>
        /// Handles the click event of the areaToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void areaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolsArea();
        }

        /// <summary>
        /// Handles the click event of the areaByInnerPointToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void areaByInnerPointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolAreaip();
        }

        /// <summary>
        /// Handles the click event of the calibrateToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void calibrateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolCalibrate();
        }

        /// <summary>
        /// Handles the click event of the gridToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void gridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolGrid();
        }

        /// <summary>
        /// Handles the click event of the polarTrackingToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void polarTrackingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolPolar();
        }

        /// <summary>
        /// Handles the click event of the settingsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapDlg();
        }

        /// <summary>
        /// Handles the click event of the clearAllToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapClear();
        }

        /// <summary>
        /// Handles the click event of the toEndpointToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toEndpointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapEndpoint();
        }

        /// <summary>
        /// Handles the click event of the toMidpointToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toMidpointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapMidpoint();
        }

        /// <summary>
        /// Handles the click event of the toCentreToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toCentreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapCenter();
        }

        /// <summary>
        /// Handles the click event of the toNodeToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toNodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapPoint();
        }

        /// <summary>
        /// Handles the click event of the toIntersectionToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toIntersectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapInter();
        }

        /// <summary>
        /// Handles the click event of the toPerpendicularToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toPerpendicularToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapPerpend();
        }

        /// <summary>
        /// Handles the click event of the toTangentToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toTangentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapTangent();
        }

        /// <summary>
        /// Handles the click event of the toNearestToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toNearestToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapNear();
        }

        /// <summary>
        /// Handles the click event of the toGripToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void toGripToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnSnapGrip();
        }

        /// <summary>
        /// Handles the click event of the convertTTFToVCFToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void convertTTFToVCFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolTtf2vcf();
        }

        /// <summary>
        /// Handles the click event of the convertSHXToVCFToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void convertSHXToVCFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolShx2vcf();
        }

        /// <summary>
        /// Handles the click event of the installedArtCADFontsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void installedArtCADFontsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolFontlist();
        }

        /// <summary>
        /// Handles the click event of the draToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void draToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolDwginfo();
        }

        /// <summary>
        /// Handles the click event of the makeRasterToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void makeRasterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolRasterize();
        }

        /// <summary>
        /// Handles the click event of the optionsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolsOptions();
        }

        /// <summary>
        /// Handles the click event of the plugInsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void plugInsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnToolPlugins();
        }

        /// <summary>
        /// Handles the click event of the contentsToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.OnHelp();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the drawtbToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void drawtbToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The toolbar's visibility follows the menu check state.
            this.drawToolStrip.Visible = this.drawtbToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Handles the click event of the createShapesToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void createShapesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ModifyShapes is false here, so Accept exports the drawing as new shapes rather than
            // replacing the selection.
            this.ModifyShapes = false;
            this.VeCAD.FileOpen(Globals.GetFullPath("ArtCAD.vec"));
            this.ShowDialog();
        }

        /// <summary>
        /// Handles the click event of the modifyShapesToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void modifyShapesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Modifying needs a host data set with at least one selected item. Otherwise only a
            // message box is shown and the form is never opened.
            if (this.m_pdataSet != null && this.m_pdataSet.SelectedCount > 0)
            {
                // A selection that isn't valid for the ArtCAD operation is only continued after
                // the user agrees to lose the hierarchy. Answering No leaves without opening the
                // form.
                if (!this.m_pdataSet.IsSelectionValidForOperation(EntityOperationType.ArtCAD))
                {
                    DialogResult dialogResult = MessageBox.Show(
                       "Proceeding to modify shapes will remove hierarchy." + Environment.NewLine + Environment.NewLine +
                       "Are you sure you want to continue?", "ToolShop",
                       MessageBoxButtons.YesNo,
                       MessageBoxIcon.Question);

                    if (dialogResult == DialogResult.No)
                    {
                        return;
                    }
                    else
                    {
                        Type formMapType = Globals.MdiParent.GetType();

                        // Execute is looked up by reflection on the MDI parent's runtime type. If
                        // that type has no public instance Execute, the hierarchy command is not
                        // sent, but the modify still goes ahead.
                        MethodInfo mi = formMapType.GetMethod(
                            "Execute",
                             BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

                        if (mi != null)
                        {
                            mi.Invoke(Globals.MdiParent, new object[] { "TRANSFORM:REMOVEHIERARCHY\r\n" });
                        }
                    }
                }

                // ModifyShapes must be set before the form is shown, because Accept passes it to
                // ExportShapesToToolShop. The template file is opened before the import, since the
                // import then clears its layers and adds the selected shapes. ShowDialog comes
                // last and blocks until the form closes.
                this.ModifyShapes = true;
                this.VeCAD.FileOpen(Globals.GetFullPath("ArtCAD.vec"));
                this.ImportShapesFromToolShop();
                this.ShowDialog();
            }
            else
            {
                MessageBox.Show("No items selected!", "Modify shapes", MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the modifyToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void modifyToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The edit toolbar's visibility follows the menu check state.
            this.editToolStrip.Visible = this.modifyToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Handles the Resize event of the commandToolStrip control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void commandToolStrip_Resize(object sender, EventArgs e)
        {
            // Keeps the VeCAD command window filling the command strip from its top-left corner.
            this.VeCAD.CWResize(0, 0, this.commandToolStrip.Width, this.commandToolStrip.Height);
        }

        /// <summary>
        /// Handles the OnMouseMoveEvent event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_MouseMoveEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_MouseMoveEvent(object sender, _DVecadEvents_MouseMoveEvent e)
        {
            // The position is only stored here. Showing it is left to mouseCoordinateUpdateTimer,
            // which is switched on at the first move and not switched off in this handler.
            if (!this.mouseCoordinateUpdateTimer.Enabled)
                this.mouseCoordinateUpdateTimer.Enabled = true;
            this.xMousePos = e.xdwg;
            this.yMousePos = e.ydwg;
            this.zMousePos = e.zdwg;
        }

        /// <summary>
        /// Handles the OnMouseDblClk event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_MouseDblClkEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_MouseDblClk(object sender, _DVecadEvents_MouseDblClkEvent e)
        {
        }

        /// <summary>
        /// Handles the OnRegenEvent event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_RegenEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_RegenEvent(object sender, _DVecadEvents_RegenEvent e)
        {
            switch (e.step)
            {
                // ProgressBar.Value throws if set outside Minimum..Maximum, so the range is reset
                // to 0..100 before e.percent values arrive. DoEvents lets the status bar repaint
                // during the regeneration, but it also lets other queued input be handled in the
                // middle of it.
                case 0: //Regen start
                    {
                        this.mainStatusLabel0.Text = "Regeneration...";
                        this.mainStatusProgressBar.Minimum = 0;
                        this.mainStatusProgressBar.Maximum = 100;
                        this.mainStatusProgressBar.Value = 0;
                        this.mainStatusProgressBar.Visible = true;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    break;
                case 1: //Regen step
                    {
                        // e.percent has to stay within 0..100, or the assignment throws.
                        this.mainStatusProgressBar.Value = e.percent;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    break;
                case 2: //Regen end
                    {
                        this.mainStatusProgressBar.Visible = false;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the OnLoadSave event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_LoadSaveEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_LoadSave(object sender, _DVecadEvents_LoadSaveEvent e)
        {
            switch (e.step)
            {
                case 0: //Load/Save operation start
                    {
                        // mode 0 means loading. Any other mode is reported as saving.
                        this.mainStatusLabel0.Text = e.mode == 0 ? "Loading..." : "Saving...";
                        this.mainStatusProgressBar.Minimum = 0;
                        this.mainStatusProgressBar.Maximum = 100;
                        this.mainStatusProgressBar.Value = 0;
                        this.mainStatusProgressBar.Visible = true;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    break;
                case 1: //Load/Save operation step
                    {
                        // As with regeneration, e.percent has to stay within 0..100.
                        this.mainStatusProgressBar.Value = e.percent;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    break;
                case 2: //Load/Save operation end
                    {
                        this.mainStatusProgressBar.Visible = false;
                        System.Windows.Forms.Application.DoEvents();

                        //If file saved, add it to the recent files list
                        if (e.mode == 1)
                        {
                            // The name is read after the save has ended, so it is the name the
                            // file was saved under.
                            string fileName = this.VeCAD.GetFileName();
                            this.VeCAD.RecentAdd(fileName);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the OnDistance event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_DistanceEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_Distance(object sender, _DVecadEvents_DistanceEvent e)
        {
            string outstr = "";
            // Any step not listed leaves outstr empty, which clears the label.
            switch (e.step)
            {
                case 0: //Start using Distance Tool
                    outstr = "Measure Distance";
                    break;
                // Button presses and mouse moves share one format with three decimals. For
                // example, from (0,0) to (3,4) it shows "Distance: 5.000   dX=3.000  dY=4.000".
                case 1: //Each time a mouse button is pressed
                case 2: //Each time the mouse is moved
                    outstr = string.Format("Distance: {0:F3}   dX={1:F3}  dY={2:F3} ", e.dist, e.x2 - e.x1, e.y2 - e.y1);
                    break;
                case 3: //Use of Distance ended
                    outstr = "";
                    break;
            }
            // The measurement text uses mainStatusLabel2, the same label the prompt handler writes
            // to, so either one replaces what the other showed.
            this.mainStatusLabel2.Text = outstr;
            Application.DoEvents();
        }

        /// <summary>
        /// Handles the OnArea event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_AreaEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_Area(object sender, _DVecadEvents_AreaEvent e)
        {
            string outstr = "";
            // Steps not listed here, such as 2, fall through with outstr empty and clear the
            // label.
            switch (e.step)
            {
                case 0: //Start using Area Tool
                    outstr = "Measure Area";
                    break;
                case 1: //Each time a mouse button is pressed
                    // The last and total areas are shown with three decimals, for example 12.5 and
                    // 40 show as "12.500" and "40.000".
                    outstr = string.Format("Area: Last: {0:F3}  Total: {1:F3}         ", e.areaLast, e.areaTotal);
                    break;
                case 3: //Use of Area ended
                    outstr = "";
                    break;
            }
            this.mainStatusLabel2.Text = outstr;
            Application.DoEvents();
        }

        /// <summary>
        /// Handles the OnPrompt event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_PromptEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_Prompt(object sender, _DVecadEvents_PromptEvent e)
        {
            // Prompts overwrite whatever the distance or area tools last showed.
            this.mainStatusLabel2.Text = e.text;
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Handles the OnSelPage event of the VeCAD control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="_DVecadEvents_SelPageEvent"/> instance containing the event data.
        /// </param>
        private void VeCAD_SelPage(object sender, _DVecadEvents_SelPageEvent e)
        {
            //Selecting a page 
            this.pageName = string.Copy(e.pageName);
        }

        /// <summary>
        /// Handles the Click event of the acceptToolStripButton control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void acceptToolStripButton_Click(object sender, EventArgs e)
        {
            // With no entities in the drawing nothing is exported, and the form still closes.
            if (this.VeCAD.CountEntities() > 0)
            {
                this.ExportShapesToToolShop(this.ModifyShapes);
            }
            // forceClose is set before Close() so that anything reading it during closing already
            // sees true.
            this.forceClose = true;
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the exitToolStripButton control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void exitToolStripButton_Click(object sender, EventArgs e)
        {
            // Leaves without exporting. forceClose is set first, the same way as in Accept.
            this.forceClose = true;
            this.Close();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the objectSnaptbToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// The <see cref="EventArgs"/> instance containing the event data.
        /// </param>
        private void objectSnaptbToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // The snap toolbar's visibility follows the menu check state.
            this.snapToolStrip.Visible = this.objectSnaptbToolStripMenuItem.Checked;
        }

        /// <summary>
        /// Import shapes from tool shop.
        /// </summary>
        private void ImportShapesFromToolShop()
        {
            // Both tracking lists are cleared so they describe only the shapes imported in this
            // call.
            this.toolShopEntities.Clear();
            this.toolShopLayers.Clear();

            this.VeCAD.Purge(1);
            int layer = this.VeCAD.GetFirstLayer();
            while (layer != 0)
            {
                this.VeCAD.DeleteLayer(layer);
                layer = this.VeCAD.GetNextLayer(layer);
            }
            this.VeCAD.Purge(3);
            this.VeCAD.Execute(102);

            string layerName = "";
            int ID = 0;

            foreach (Entity shape in this.m_pdataSet.Selection)
            {
                // A null or empty layer name on the host shape falls back to Globals.DefaultLayer,
                // so every imported entity lands on a named layer.
                if (shape.Layer != null && shape.Layer.Length > 0)
                {
                    layerName = shape.Layer;
                }
                else
                {
                    layerName = Globals.DefaultLayer;
                }

                layer = this.VeCAD.GetLayerByName(layerName);
                // GetLayerByName returns 0 when no layer has that name. Only a newly created layer
                // copies Locked and Visible from the host's LayerSet. A layer the host doesn't
                // list keeps the settings AddLayer gave it.
                if (layer == 0)//layer is missing in VeCAD
                {
                    layer = this.VeCAD.AddLayer(layerName, 7, 0, -3);

                    if (this.m_pdataSet.LayerSet.ContainsKey(layerName))
                    {
                        this.VeCAD.LayerPutLock(layer, this.m_pdataSet.LayerSet[layerName].Locked ? 1 : 0);
                        this.VeCAD.LayerPutVisible(layer, this.m_pdataSet.LayerSet[layerName].Visible ? 1 : 0);
                    }
                }
                // Entities are assigned to a layer by its ID, not by the handle held in layer.
                ID = this.VeCAD.LayerGetID(layer);

                if (typeof(SimpleText).IsInstanceOfType(shape))//Text
                {
                    #region Text
                    bool fBold = false, fItalic = false, fUnderline = false;
                    string styleString = "";
                    SimpleText createText = (SimpleText)shape;

                    string webName = createText.FontName;
                    #region generate style name
                    // The style suffix is always built in the order B, I, U, so the same flags
                    // always give the same style and font file name. For example, FontName "Arial"
                    // with Bold and Italic gives webName "Arial BI" and font file "Arial BI.vcf".
                    // Other FontStyle flags don't change the name.
                    if ((createText.FontStyle & System.Drawing.FontStyle.Bold) == System.Drawing.FontStyle.Bold)
                    {
                        fBold = true;
                        styleString += "B";
                    }
                    if ((createText.FontStyle & System.Drawing.FontStyle.Italic) == System.Drawing.FontStyle.Italic)
                    {
                        fItalic = true;
                        styleString += "I";
                    }
                    if ((createText.FontStyle & System.Drawing.FontStyle.Underline) == System.Drawing.FontStyle.Underline)
                    {
                        fUnderline = true;
                        styleString += "U";
                    }
                    if (styleString.Length > 0)
                    {
                        webName = webName + " " + styleString;
                    }
                    #endregion

                    // Text is always placed at Z 0. Angle and height are applied to the entity
                    // before any style is attached.
                    int textEntity = this.VeCAD.AddText(createText.Text,
                                                        createText.BaseLocation.X, createText.BaseLocation.Y,
                                                        0.0);
                    this.VeCAD.TextPutAngle(textEntity, createText.Angle);
                    this.VeCAD.TextPutHeight(textEntity, createText.Height);

                    this.VeCAD.EntityPutLayerID(textEntity, ID);

                    // An existing style with the shape's ArtCadStyleID is reused, but its bold,
                    // italic, underline, height, font and oblique settings are overwritten from
                    // this shape. The other branch is taken when the ID is 0 or VeCAD has no style
                    // with that ID.
                    if (createText.ArtCadStyleID != 0 && this.VeCAD.GetTStyleByID(createText.ArtCadStyleID) != 0)
                    {
                        int style = this.VeCAD.GetTStyleByID(createText.ArtCadStyleID);

                        this.VeCAD.TStylePutBold(style, fBold ? 1 : 0);
                        this.VeCAD.TStylePutItalic(style, fItalic ? 1 : 0);
                        this.VeCAD.TStylePutUnderline(style, fUnderline ? 1 : 0);
                        this.VeCAD.TStylePutHeight(style, createText.Height);
                        this.VeCAD.TStylePutFont(style, webName + ".vcf");
                        this.VeCAD.TStylePutTTFName(style, createText.FontName);
                        this.VeCAD.TStylePutOblique(style, createText.ObliqueAngle);

                        this.VeCAD.TextPutStyleID(textEntity, createText.ArtCadStyleID);
                    }
                    else
                    {
                        // A style is only looked up or created when the TrueType-to-VCF conversion
                        // under webName succeeds. If it fails, the text keeps whatever style
                        // AddText gave it.
                        if (this.VeCAD.SaveTTF2VCF(createText.FontName,
                                                    fBold, fItalic, fUnderline,
                                                    webName))
                        {
                            // Looking the style up by name first means shapes with the same font
                            // and flags share one style instead of adding a copy each time.
                            int style = this.VeCAD.GetTStyleByName(webName);
                            if (style == 0)
                            {
                                style = this.VeCAD.AddTStyle(webName, webName + ".vcf");
                            }

                            // AddTStyle may return 0, in which case the text is left without this
                            // style.
                            if (style != 0)
                            {
                                this.VeCAD.TStylePutBold(style, fBold ? 1 : 0);
                                this.VeCAD.TStylePutItalic(style, fItalic ? 1 : 0);
                                this.VeCAD.TStylePutUnderline(style, fUnderline ? 1 : 0);
                                this.VeCAD.TStylePutHeight(style, createText.Height);
                                this.VeCAD.TStylePutOblique(style, createText.ObliqueAngle);
                                this.VeCAD.TStylePutFont(style, webName + ".vcf");
                                this.VeCAD.TStylePutTTFName(style, createText.FontName);

                                // TextPutStyleID expects a style ID, so the handle is converted
                                // with TStyleGetID first.
                                this.VeCAD.TextPutStyleID(textEntity, this.VeCAD.TStyleGetID(style));
                            }
                        }
                    }

                    #endregion
                }
                else//Line, Arc
                {
                    int entity = 0;
                    // Only line and arc segments are added. Any other segment type is skipped
                    // without notice, and the shape is still recorded below.
                    foreach (DSegment2D seg in shape.Segments)
                    {
                        if (seg is DLine2D || seg is DLine3D)
                        {
                            // Both 2D and 3D lines are read through DLine2D, taking height from Z1
                            // and Z2.
                            DLine2D line = (DLine2D)seg;
                            entity = this.VeCAD.AddLine(line.P1.X, line.P1.Y, line.Z1, line.P2.X, line.P2.Y, line.Z2);
                            this.VeCAD.EntityPutLayerID(entity, ID);
                        }
                        else if (seg is DArc2D || seg is DArc3D)
                        {
                            DArc2D arc = (DArc2D)seg;
                            // The arc is built from centre, radius, start angle and included
                            // angle, all in degrees. Z1 gives its height.
                            entity = this.VeCAD.AddArc(arc.Centre.X, arc.Centre.Y, arc.Z1, arc.Radius, arc.StartAngleInDegrees, arc.IncludedAngleInDegrees);
                            this.VeCAD.EntityPutLayerID(entity, ID);
                        }
                    }
                }

                // Every selected shape is recorded, even one that added no entity, and each layer
                // name is recorded only once.
                this.toolShopEntities.Add(shape);
                if (!this.toolShopLayers.Contains(layerName))
                {
                    this.toolShopLayers.Add(layerName);
                }
            }

            this.VeCAD.Update();
            this.VeCAD.Execute(102);
        }

        /// <summary>
        /// Explodes the shapes.
        /// </summary>
        private void ExplodeShapes()
        {
            this.VeCAD.SelectEntity(0, 1);
            int ptr = this.VeCAD.SelGetFirstPtr();
            int ID = 0;
            int type = 0;

            List<int> IDs = new List<int>();

            while (ptr != 0)
            {
                ID = this.VeCAD.GetEntityByPtr(ptr);
                type = this.VeCAD.EntityGetType(ID);

                // Lines are left as they are. Ellipse-type arcs are also kept, while other arcs
                // fall through to IDs and get exploded. VTEXT and WINTEXT entities are kept whole
                // and remembered in artCadTextEntities, with no duplicate IDs.
                if (type == (int)ePRIMTYPE.LINE) //LINE
                {
                    ptr = this.VeCAD.SelGetNextPtr(ptr);
                    continue;
                }
                else if (type == (int)ePRIMTYPE.ARC) //ARC
                {
                    if (this.VeCAD.ArcGetType(ID) == (int)eARCTYPE.ELLIPSE)
                    {
                        ptr = this.VeCAD.SelGetNextPtr(ptr);
                        continue;
                    }
                }
                else if ((type == (int)ePRIMTYPE.VTEXT) || (type == (int)ePRIMTYPE.WINTEXT)) //MTEXT
                {
                    if (!artCadTextEntities.Contains(ID))
                    {
                        artCadTextEntities.Add(ID);
                    }

                    ptr = this.VeCAD.SelGetNextPtr(ptr);
                    continue;
                }

                IDs.Add(ID);
                ptr = this.VeCAD.SelGetNextPtr(ptr);
            }

            // Explosion is deferred to this second loop because each pass clears and resets the
            // selection. Doing it inside the walk above would change the selection that ptr is
            // stepping through. Each entity is isolated, exploded on its own, and then the
            // original is erased so only its pieces remain.
            foreach (int entityID in IDs)
            {
                this.VeCAD.SelClear();
                this.VeCAD.SelectEntity(entityID, 1);
                this.VeCAD.SelExplode();
                this.VeCAD.EntityErase(entityID, 1);
            }
        }

        /// <summary>
        /// Determines whether [is exploding needed].
        /// </summary>
        /// <returns><c>true</c> if [is exploding needed]; otherwise, <c>false</c>.</returns>
        private bool IsExplodingNeeded()
        {
            // Returns true at the first entity whose type needs exploding, so the walk stops
            // early. Lines, ellipse-type arcs, VTEXT/WINTEXT and any type not tested below are
            // passed over. If none of the tested types is found, the result is false.
            this.VeCAD.SelectEntity(0, 1);
            int ptr = this.VeCAD.SelGetFirstPtr();
            int ID = 0;
            int type = 0;

            while (ptr != 0)
            {
                ID = this.VeCAD.GetEntityByPtr(ptr);
                type = this.VeCAD.EntityGetType(ID);

                if (type == (int)ePRIMTYPE.TEXT) //TEXT
                {
                    return true;
                }
                else if (type == (int)ePRIMTYPE.ARC) //ARC
                {
                    if (this.VeCAD.ArcGetType(ID) != (int)eARCTYPE.ELLIPSE)
                    {
                        return true;
                    }
                }
                else if ((type == (int)ePRIMTYPE.VTEXT) || (type == (int)ePRIMTYPE.WINTEXT)) //MTEXT
                {
                    ptr = this.VeCAD.SelGetNextPtr(ptr);
                    continue;
                }
                else if (type == (int)ePRIMTYPE.EWALL) //EWALL
                {
                    return true;
                }
                else if (type == (int)ePRIMTYPE.ZBAND) //ZBAND
                {
                    return true;
                }
                else if (type == (int)ePRIMTYPE.POINT) //POINT
                {
                    return true;
                }
                else if (type == (int)ePRIMTYPE.POLYGON) //POLYGON
                {
                    return true;
                }
                else if (type == (int)ePRIMTYPE.DIMENSION) //DIMENSION
                {
                    return true;
                }

                ptr = this.VeCAD.SelGetNextPtr(ptr);
            }

            return false;
        }

        /// <summary>
        /// Creates the ellipse.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="z">The z.</param>
        /// <param name="Rh">Horizontal Radius.</param>
        /// <param name="Rv">Vertical Radius.</param>
        /// <param name="Angle">The angle.</param>
        /// <returns></returns>
        public List<DSegment2D> CreateEllipse(double x, double y, double z, double Rh, double Rv, double Angle)
        {
            int verNum = 0;
            List<DSegment2D> retList = new List<DSegment2D>();
            double x1 = 0, y1 = 0, z1 = 0, x2 = 0, y2 = 0, z2 = 0;
            int ID = this.VeCAD.AddEllipse(x, y, z, Rh, Rv, Angle);
            int entity = 0;
            int number = 0;
            int firstID = 0;

            // The exploded pieces get consecutive IDs starting at firstID, and number is how many
            // there are. Only the ellipse itself is erased. The exploded polyline pieces stay in
            // the drawing.
            this.VeCAD.EntityExplode(ID, ref number, ref firstID);//Explode the created ellipse
            this.VeCAD.EntityErase(ID, 1);//Delete the created ellipse

            // Returns an empty list when the explode reports zero pieces.
            for (int i = 0; i < number; i++)
            {
                entity = this.VeCAD.GetEntityByID(firstID + i);
                // GetEntityByID gives 0 for an ID it cannot resolve, and such IDs are skipped.
                if (entity != 0)//PLine
                {
                    //get number of vertexes
                    int number_of_vertices = this.VeCAD.PlineGetNumVers(entity);
                    // isFirst restarts for each polyline, so the first vertex of a polyline only
                    // seeds x1..z1 and no line joins two separate polylines. Each polyline with n
                    // vertices adds n - 1 lines, for example 5 vertices give 4 DLine3D segments.
                    bool isFirst = true;

                    for (int j = 0; j < number_of_vertices; j++)
                    {
                        //Get the entity's vertex by the index
                        this.VeCAD.PlineGetVer(entity, verNum, ref x2, ref y2, ref z2);
                        verNum++;
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            //Code to add new entity of type line and add to retList                    
                            retList.Add(new DLine3D(x1, y1, z1,
                                                    x2, y2, z2));
                        }
                        x1 = x2;
                        y1 = y2;
                        z1 = z2;
                    }
                }
            }

            return retList;
        }

        #endregion Class Members
    }
}
