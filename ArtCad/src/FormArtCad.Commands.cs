namespace ArtCad
{
    using System.Windows.Forms;
    using SettingsData;

    /// <summary>
    /// The commands of the art cad form's menus. Each one hands its command to the VeCAD control,
    /// which then asks for its input in the drawing.
    /// </summary>
    public partial class FormArtCad : Form
    {
        #region Commands
        /// <summary>
        /// Starts drawing a ray.
        /// </summary>
        private void OnDrawRay()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_RAY);
        }

        /// <summary>
        /// Starts drawing a construction line.
        /// </summary>
        private void OnDrawXline()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_XLINE);
        }

        /// <summary>
        /// Starts drawing a multiline.
        /// </summary>
        private void OnDrawMline()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_MLINE);
        }

        /// <summary>
        /// Starts drawing a polyline.
        /// </summary>
        private void OnDrawPolyline()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_POLYLINE);
        }

        /// <summary>
        /// Starts drawing a polygon.
        /// </summary>
        private void OnDrawPolygon()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_POLYGON);
        }

        /// <summary>
        /// Starts drawing a rectangle.
        /// </summary>
        private void OnDrawRect()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_RECT);
        }

        /// <summary>
        /// Starts drawing an arc through three points.
        /// </summary>
        private void OnDrawArc3p()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_3P);
        }

        /// <summary>
        /// Starts drawing an arc by start point, centre and end point.
        /// </summary>
        private void OnDrawArcSce()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_SCE);
        }

        /// <summary>
        /// Starts drawing an arc by start point, centre and angle.
        /// </summary>
        private void OnDrawArcSca()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_SCA);
        }

        /// <summary>
        /// Starts drawing an arc by start point, centre and chord length.
        /// </summary>
        private void OnDrawArcScl()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_SCL);
        }

        /// <summary>
        /// Starts drawing an arc by start point, end point and angle.
        /// </summary>
        private void OnDrawArcSea()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_SEA);
        }

        /// <summary>
        /// Starts drawing an arc by start point, end point and direction.
        /// </summary>
        private void OnDrawArcSed()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_SED);
        }

        /// <summary>
        /// Starts drawing an arc by start point, end point and radius.
        /// </summary>
        private void OnDrawArcSer()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_SER);
        }

        /// <summary>
        /// Starts drawing an arc by centre, start point and end point.
        /// </summary>
        private void OnDrawArcCse()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_CSE);
        }

        /// <summary>
        /// Starts drawing an arc by centre, start point and angle.
        /// </summary>
        private void OnDrawArcCsa()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_CSA);
        }

        /// <summary>
        /// Starts drawing an arc by centre, start point and chord length.
        /// </summary>
        private void OnDrawArcCsl()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_CSL);
        }

        /// <summary>
        /// Starts drawing an arc that continues the last line or arc.
        /// </summary>
        private void OnDrawArcContinue()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ARC_CONTINUE);
        }

        /// <summary>
        /// Starts drawing a circle by centre and radius.
        /// </summary>
        private void OnDrawCircCr()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_CIRC_CR);
        }

        /// <summary>
        /// Starts drawing a circle by centre and diameter.
        /// </summary>
        private void OnDrawCircCd()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_CIRC_CD);
        }

        /// <summary>
        /// Starts drawing a circle through two points.
        /// </summary>
        private void OnDrawCirc2p()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_CIRC_2P);
        }

        /// <summary>
        /// Starts drawing a circle through three points.
        /// </summary>
        private void OnDrawCirc3p()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_CIRC_3P);
        }

        /// <summary>
        /// Starts drawing a spline.
        /// </summary>
        private void OnDrawSpline()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_SPLINE);
        }

        /// <summary>
        /// Starts drawing an ellipse.
        /// </summary>
        private void OnDrawEllipse()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_ELLIPSE);
        }

        /// <summary>
        /// Starts placing a point.
        /// </summary>
        private void OnDrawPointSingle()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_POINT);
        }

        /// <summary>
        /// Starts placing multi-line text.
        /// </summary>
        private void OnDrawMtext()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_MTEXT);
        }

        /// <summary>
        /// Starts placing single-line text.
        /// </summary>
        private void OnDrawText()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_TEXT);
        }

        /// <summary>
        /// Starts placing Windows text.
        /// </summary>
        private void OnDrawWintext()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_WINTEXT);
        }

        /// <summary>
        /// Starts hatching an area.
        /// </summary>
        private void OnDrawHatch()
        {
            this.VeCAD.Execute((int)eCOMMAND.DRAW_HATCH);
        }

        /// <summary>
        /// Starts making a block of entities.
        /// </summary>
        private void OnCreateBlock()
        {
            this.VeCAD.Execute((int)eCOMMAND.CREATE_BLOCK);
        }

        /// <summary>
        /// Starts inserting a block.
        /// </summary>
        private void OnInsBlock()
        {
            this.VeCAD.Execute((int)eCOMMAND.INS_BLOCK);
        }

        /// <summary>
        /// Starts defining a block attribute.
        /// </summary>
        private void OnInsAttdef()
        {
            this.VeCAD.Execute((int)eCOMMAND.INS_ATTDEF);
        }

        /// <summary>
        /// Starts a linear dimension.
        /// </summary>
        private void OnDimLinear()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_LINEAR);
        }

        /// <summary>
        /// Starts an aligned dimension.
        /// </summary>
        private void OnDimAligned()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_ALIGNED);
        }

        /// <summary>
        /// Starts an ordinate dimension.
        /// </summary>
        private void OnDimOrdinate()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_ORDINATE);
        }

        /// <summary>
        /// Starts a radius dimension.
        /// </summary>
        private void OnDimRadius()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_RADIUS);
        }

        /// <summary>
        /// Starts a diameter dimension.
        /// </summary>
        private void OnDimDiam()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_DIAM);
        }

        /// <summary>
        /// Starts an angular dimension.
        /// </summary>
        private void OnDimAngular()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_ANGULAR);
        }

        /// <summary>
        /// Starts a leader.
        /// </summary>
        private void OnDimLeader()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_LEADER);
        }

        /// <summary>
        /// Starts a centre mark.
        /// </summary>
        private void OnDimCmark()
        {
            this.VeCAD.Execute((int)eCOMMAND.DIM_CMARK);
        }

        /// <summary>
        /// Opens the dimension styles.
        /// </summary>
        private void OnFmtDimstyle()
        {
            this.VeCAD.Execute((int)eCOMMAND.FMT_DIMSTYLE);
        }

        /// <summary>
        /// Starts inserting an external reference.
        /// </summary>
        private void OnInsXref()
        {
            this.VeCAD.Execute((int)eCOMMAND.INS_XREF);
        }

        /// <summary>
        /// Starts inserting a raster image.
        /// </summary>
        private void OnInsImage()
        {
            this.VeCAD.Execute((int)eCOMMAND.INS_IMAGE);
        }

        /// <summary>
        /// Starts inserting an ArcView shapefile.
        /// </summary>
        private void OnToolInsertAvshp()
        {
            this.VeCAD.Execute((int)eCOMMAND.INS_AVSHP);
        }

        /// <summary>
        /// Opens the external reference manager.
        /// </summary>
        private void OnInsXrefManager()
        {
            this.VeCAD.Execute((int)eCOMMAND.INS_XREF_MANAGER);
        }

        /// <summary>
        /// Opens the image manager.
        /// </summary>
        private void OnInsImageManager()
        {
            this.VeCAD.Execute((int)eCOMMAND.INS_IMAGE_MANAGER);
        }

        /// <summary>
        /// Selects entities by their identifier.
        /// </summary>
        private void OnSelectByhandler()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYHANDLE);
        }

        /// <summary>
        /// Selects entities by their user data.
        /// </summary>
        private void OnSelectBykey()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYKEY);
        }

        /// <summary>
        /// Selects texts by their content.
        /// </summary>
        private void OnSelectBytext()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYTEXT);
        }

        /// <summary>
        /// Selects entities by a point.
        /// </summary>
        private void OnSelectBypoint()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYPOINT);
        }

        /// <summary>
        /// Selects entities by a rectangle.
        /// </summary>
        private void OnSelectByrect()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYRECT);
        }

        /// <summary>
        /// Selects entities by a polygon.
        /// </summary>
        private void OnSelectBypolygon()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYPOLYGON);
        }

        /// <summary>
        /// Selects entities crossed by a polyline.
        /// </summary>
        private void OnSelectBypolyline()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYPOLYLINE);
        }

        /// <summary>
        /// Selects entities within a distance.
        /// </summary>
        private void OnSelectBydist()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYDIST);
        }

        /// <summary>
        /// Selects the entities of a layer.
        /// </summary>
        private void OnSelectBylayer()
        {
            this.VeCAD.Execute((int)eCOMMAND.SELECT_BYLAYER);
        }

        /// <summary>
        /// Starts measuring a distance. The control reports it through its Distance event.
        /// </summary>
        private void OnToolsDistance()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_DISTANCE);
        }

        /// <summary>
        /// Starts measuring a distance along a polyline.
        /// </summary>
        private void OnToolDistalong()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_DISTALONG);
        }

        /// <summary>
        /// Starts measuring an area. The control reports it through its Area event.
        /// </summary>
        private void OnToolsArea()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_AREA);
        }

        /// <summary>
        /// Starts measuring the area around an inner point.
        /// </summary>
        private void OnToolAreaip()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_AREAIP);
        }

        /// <summary>
        /// Starts calibrating the drawing.
        /// </summary>
        private void OnToolCalibrate()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_CALIBRATE);
        }

        /// <summary>
        /// Opens the grid settings.
        /// </summary>
        private void OnToolGrid()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_GRID);
        }

        /// <summary>
        /// Opens the polar tracking settings.
        /// </summary>
        private void OnToolPolar()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_POLAR);
        }

        /// <summary>
        /// Opens the object snap settings.
        /// </summary>
        private void OnSnapDlg()
        {
            this.VeCAD.Execute((int)eCOMMAND.SNAP_DLG);
        }

        /// <summary>
        /// Shows the drawing's information.
        /// </summary>
        private void OnToolDwginfo()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_DWGINFO);
        }

        /// <summary>
        /// Makes a raster image of the drawing.
        /// </summary>
        private void OnToolRasterize()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_RASTERIZE);
        }

        /// <summary>
        /// Opens the drawing options.
        /// </summary>
        private void OnToolsOptions()
        {
            this.VeCAD.Execute((int)eCOMMAND.TOOL_OPTIONS);
        }

        /// <summary>
        /// Shows the drawing control's help.
        /// </summary>
        private void OnHelp()
        {
            this.VeCAD.Execute((int)eCOMMAND.HELP);
        }

        /// <summary>
        /// Switches snapping to end points on or off.
        /// </summary>
        private void OnSnapEndpoint()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.END);
        }

        /// <summary>
        /// Switches snapping to mid points on or off.
        /// </summary>
        private void OnSnapMidpoint()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.MID);
        }

        /// <summary>
        /// Switches snapping to centres on or off.
        /// </summary>
        private void OnSnapCenter()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.CENTER);
        }

        /// <summary>
        /// Switches snapping to nodes on or off.
        /// </summary>
        private void OnSnapPoint()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.POINT);
        }

        /// <summary>
        /// Switches snapping to intersections on or off.
        /// </summary>
        private void OnSnapInter()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.INTER);
        }

        /// <summary>
        /// Switches snapping to perpendiculars on or off.
        /// </summary>
        private void OnSnapPerpend()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.PERP);
        }

        /// <summary>
        /// Switches snapping to tangents on or off.
        /// </summary>
        private void OnSnapTangent()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.TANG);
        }

        /// <summary>
        /// Switches snapping to the nearest point on or off.
        /// </summary>
        private void OnSnapNear()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.NEAR);
        }

        /// <summary>
        /// Switches snapping to grips on or off.
        /// </summary>
        private void OnSnapGrip()
        {
            this.VeCAD.SnapPutMode(this.VeCAD.SnapGetMode() ^ (int)eSNAPMODE.GRIP);
        }

        /// <summary>
        /// Switches every object snap off.
        /// </summary>
        private void OnSnapClear()
        {
            this.VeCAD.SnapPutMode(0);
        }

        /// <summary>
        /// Makes a vector font of a TrueType font.
        /// </summary>
        private void OnToolTtf2vcf()
        {
            this.VeCAD.TTF2VCF();
        }

        /// <summary>
        /// Makes a vector font of an SHX font.
        /// </summary>
        private void OnToolShx2vcf()
        {
            this.VeCAD.SHX2VCF();
        }

        /// <summary>
        /// Lists the vector fonts.
        /// </summary>
        private void OnToolFontlist()
        {
            this.VeCAD.FontsList();
        }

        /// <summary>
        /// Opens the plug-ins.
        /// </summary>
        private void OnToolPlugins()
        {
            this.VeCAD.PlugInsDlg();
        }

        /// <summary>
        /// Shows the next tip from the tips file. The control updates whether tips show at startup
        /// and which tip comes next.
        /// </summary>
        private void OnTipOfTheDay()
        {
            int showOnStartup = this.bShowTipAtStartup ? 1 : 0;
            this.VeCAD.TipOfTheDay(this.Handle.ToInt32(), Globals.GetFullPath(TipsFileName), ref showOnStartup, ref this.tipIndex);
            this.bShowTipAtStartup = showOnStartup != 0;
        }

        /// <summary>
        /// Opens the aerial view (navigator) where it was last.
        /// </summary>
        private void OnViewAview()
        {
            this.VeCAD.NavCreate(this.Handle.ToInt32(), this.navX, this.navY, this.navWidth, this.navHeight, 0);
        }

        #endregion Commands
    }
}
