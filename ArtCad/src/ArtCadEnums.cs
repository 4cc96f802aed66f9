namespace ArtCad
{
    /// <summary>
    /// Entity types as the VeCAD control reports them (EntityGetType), for exploding.
    /// </summary>
    internal enum ePRIMTYPE
    {
        LINE = 1,
        ARC = 3,
        /// <summary>Single-line vector text.</summary>
        VTEXT = 4,
        /// <summary>Multi-line text.</summary>
        WINTEXT = 5,
        /// <summary>Text that is exploded rather than kept as text.</summary>
        TEXT = 7,
        EWALL = 8,
        ZBAND = 9,
        POINT = 10,
        POLYGON = 11,
        DIMENSION = 12
    }

    /// <summary>
    /// Arc types as the VeCAD control reports them (ArcGetType). An ELLIPSE arc is the general
    /// arc: centre, radius, start angle and included angle; it is kept whole.
    /// </summary>
    internal enum eARCTYPE
    {
        ELLIPSE = 2
    }

    /// <summary>
    /// Entity types as the VeCAD control reports them (EntityGetType), for reading the drawing.
    /// </summary>
    internal enum eGraphicTypeID
    {
        eGTypeID_Line = 1,
        eGTypeID_Arc = 3,
        eGTypeID_Text = 4
    }

    /// <summary>
    /// Object snap modes of the VeCAD control (SnapGetMode/SnapPutMode), one bit each.
    /// </summary>
    internal enum eSNAPMODE
    {
        END = 0x0001,
        MID = 0x0002,
        CENTER = 0x0004,
        POINT = 0x0008,
        INTER = 0x0010,
        NEAR = 0x0020,
        GRIP = 0x0040,
        PERP = 0x0100,
        TANG = 0x0200
    }

    /// <summary>
    /// Command codes handed to the VeCAD control's Execute. 102 (fit the drawing into the window)
    /// is the code the import gives; the codes of the other commands are numbered from 1000.
    /// </summary>
    internal enum eCOMMAND
    {
        ZOOM_EXTENTS = 102,

        DRAW_RAY = 1000,
        DRAW_XLINE,
        DRAW_MLINE,
        DRAW_POLYLINE,
        DRAW_POLYGON,
        DRAW_RECT,
        DRAW_ARC_3P,
        DRAW_ARC_SCE,
        DRAW_ARC_SCA,
        DRAW_ARC_SCL,
        DRAW_ARC_SEA,
        DRAW_ARC_SED,
        DRAW_ARC_SER,
        DRAW_ARC_CSE,
        DRAW_ARC_CSA,
        DRAW_ARC_CSL,
        DRAW_ARC_CONTINUE,
        DRAW_CIRC_CR,
        DRAW_CIRC_CD,
        DRAW_CIRC_2P,
        DRAW_CIRC_3P,
        DRAW_SPLINE,
        DRAW_ELLIPSE,
        DRAW_POINT,
        DRAW_MTEXT,
        DRAW_TEXT,
        DRAW_WINTEXT,
        DRAW_HATCH,
        CREATE_BLOCK,
        INS_BLOCK,
        INS_ATTDEF,
        INS_XREF,
        INS_IMAGE,
        INS_AVSHP,
        INS_XREF_MANAGER,
        INS_IMAGE_MANAGER,
        DIM_LINEAR,
        DIM_ALIGNED,
        DIM_ORDINATE,
        DIM_RADIUS,
        DIM_DIAM,
        DIM_ANGULAR,
        DIM_LEADER,
        DIM_CMARK,
        FMT_DIMSTYLE,
        SELECT_BYHANDLE,
        SELECT_BYKEY,
        SELECT_BYTEXT,
        SELECT_BYPOINT,
        SELECT_BYRECT,
        SELECT_BYPOLYGON,
        SELECT_BYPOLYLINE,
        SELECT_BYDIST,
        SELECT_BYLAYER,
        TOOL_DISTANCE,
        TOOL_DISTALONG,
        TOOL_AREA,
        TOOL_AREAIP,
        TOOL_CALIBRATE,
        TOOL_GRID,
        TOOL_POLAR,
        TOOL_DWGINFO,
        TOOL_RASTERIZE,
        TOOL_OPTIONS,
        SNAP_DLG,
        HELP
    }
}
