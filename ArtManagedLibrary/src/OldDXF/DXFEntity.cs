using System;

namespace ArtManagedLibrary.OldDXF
{
 /// <summary>
 /// Summary description for DXFEntity.
 /// 
 /// A part of the DXFC (written 12/21/05)
 /// </summary>
 [System.CLSCompliant(false)]
 public abstract class DXFEntity : DXFOutputType
 {
  // Entity fields common to all entities"; for documentation see <URL:http://www.autodesk.com/techpubs/autocad/acad2000/dxf/common_entity_fields.htm

  //  48 -- Linetype scale (optional)
  //    This value must be greater than zero.
  public static String ScaleCODE = " 48";
  private bool _hasScale;
  private double _Scale;

  //   6 -- Linetype name (present if not BYLAYER). The special name BYBLOCK indicates a floating linetype (optional).
  public static string LinetypeNameCODE = "  6";
  private bool _hasLinetypeName;
  private string _LinetypeName;

  //  38 -- Present only if elevation is not 0.
  public static String ElevationCODE = " 38";
  private bool _hasElevation;
  private double _Elevation;

  //  39 -- Present only if thickness is not 0 (optional).
  public static String ThicknessCODE = " 39";
  private bool _hasThickness;
  private double _Thickness;

  //  62 -- Color number (present if not BYLAYER); zero indicates the BYBLOCK (optional); 
  //        negative values indicate that the layer is off
  public static string ColorCODE = " 62";
  private bool _hasColor;
  private int _Color;

  //  67 -- AutoCAD or model space (optional).
  //           Entity is in model space.
  //        1Entity is in paper space (optional; default = 0).
  public static String SpaceTypeCODE = " 67";
  private bool _hasSpaceType;
  private int _SpaceType;

  // 210 -- X value of extrusion direction (optional; default = 0).
  public static String ExtrusionXCODE = "210";
  private bool _hasExtrusionX;
  private double _ExtrusionX;

  // 220 -- Y value of extrusion direction (optional; default = 0).
  public static String ExtrusionYCODE = "220";
  private bool _hasExtrusionY;
  private double _ExtrusionY;

  // 230 -- Z value of extrusion direction (optional; default = 0).
  public static String ExtrusionZCODE = "230";
  private bool _hasExtrusionZ;
  private double _ExtrusionZ;

  //   0 -- Entity type
  public static String HeaderCODE = "  0";
  private bool _hasHeader;
  private string _Header;

  //   5  -- Entity handle (optional)
  public static String HandleCODE = "  5";
  private bool _hasHandle;
  private string _Handle;

  //   8  -- Layer name
  public static String LayerCODE = "  8";
  private bool _hasLayer;
  private string _Layer;

  #region Basic 'Has' functions
  public bool hasScale() { return _hasScale; }
  public double getScale() { return _Scale; }
  public void setScale(double val) { _hasScale = true; _Scale = val; dxfFresh = false; }
  /// <summary>
  /// Decimal numbers are written with the invariant culture, so the separator is always a
  /// period.
  /// </summary>
  public string getScaleDXF() { if (!_hasScale) return ""; else return ScaleCODE + "\n" + _Scale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasLinetypeName() { return _hasLinetypeName; }
  public string getLinetypeName() { return _LinetypeName; }
  public void setLinetypeName(string val) { _hasLinetypeName = true; _LinetypeName = val; dxfFresh = false; }
  public string getLinetypeNameDXF() { if (!_hasLinetypeName) return ""; else return LinetypeNameCODE + "\n" + _LinetypeName + "\n"; }

  public bool hasElevation() { return _hasElevation; }
  public double getElevation() { return _Elevation; }
  public void setElevation(double val) { _hasElevation = true; _Elevation = val; dxfFresh = false; }
  public string getElevationDXF() { if (!_hasElevation) return ""; else return ElevationCODE + "\n" + _Elevation.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasThickness() { return _hasThickness; }
  public double getThickness() { return _Thickness; }
  public void setThickness(double val) { _hasThickness = true; _Thickness = val; dxfFresh = false; }
  public string getThicknessDXF() { if (!_hasThickness) return ""; else return ThicknessCODE + "\n" + _Thickness.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasColor() { return _hasColor; }
  public int getColor() { return _Color; }
  public void setColor(int val) { _hasColor = true; _Color = val; dxfFresh = false; }
  public string getColorDXF() { if (!_hasColor) return ""; else return ColorCODE + "\n" + _Color.ToString() + "\n"; }

  public bool hasSpaceType() { return _hasSpaceType; }
  public int getSpaceType() { return _SpaceType; }
  public void setSpaceType(int val) { _hasSpaceType = true; _SpaceType = val; dxfFresh = false; }
  public string getSpaceTypeDXF() { if (!_hasSpaceType) return ""; else return SpaceTypeCODE + "\n" + _SpaceType.ToString() + "\n"; }

  public bool hasExtrusionX() { return _hasExtrusionX; }
  public double getExtrusionX() { return _ExtrusionX; }
  public void setExtrusionX(double val) { _hasExtrusionX = true; _ExtrusionX = val; dxfFresh = false; }
  public string getExtrusionXDXF() { if (!_hasExtrusionX) return ""; else return ExtrusionXCODE + "\n" + _ExtrusionX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasExtrusionY() { return _hasExtrusionY; }
  public double getExtrusionY() { return _ExtrusionY; }
  public void setExtrusionY(double val) { _hasExtrusionY = true; _ExtrusionY = val; dxfFresh = false; }
  public string getExtrusionYDXF() { if (!_hasExtrusionY) return ""; else return ExtrusionYCODE + "\n" + _ExtrusionY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasExtrusionZ() { return _hasExtrusionZ; }
  public double getExtrusionZ() { return _ExtrusionZ; }
  public void setExtrusionZ(double val) { _hasExtrusionZ = true; _ExtrusionZ = val; dxfFresh = false; }
  public string getExtrusionZDXF() { if (!_hasExtrusionZ) return ""; else return ExtrusionZCODE + "\n" + _ExtrusionZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasHandle() { return _hasHandle; }
  public string getHandle() { return _Handle; }
  public void setHandle(string val) { _hasHandle = true; _Handle = val; dxfFresh = false; }
  public string getHandleDXF() { if (!_hasHandle) return ""; else return HandleCODE + "\n" + _Handle + "\n"; }

  public bool hasHeader() { return _hasHeader; }
  public string getHeader() { return _Header; }
  public void setHeader(string val) { _hasHeader = true; _Header = val; dxfFresh = false; }
  public string getHeaderDXF() { if (!_hasHeader) return ""; else return HeaderCODE + "\n" + _Header + "\n"; }

  public bool hasLayer() { return _hasLayer; }
  public string getLayer() { return _Layer; }
  public void setLayer(string val) { _hasLayer = true; _Layer = val; dxfFresh = false; }
  public string getLayerDXF() { if (!_hasLayer) return ""; else return LayerCODE + "\n" + _Layer + "\n"; }
  #endregion

  #region Field Setup & Constructor
  /// <summary>
  /// Each subclass supplies its extents. Values that are not set count as 0.
  /// </summary>
  public abstract ArtGeometry.Bounds Bounds
  {
   get;
  }

  private void defaults()
  {
   this._hasScale = false;
   this._hasLinetypeName = false;
   this._hasElevation = false;
   this._hasThickness = false;
   this._hasColor = false;
   this._hasSpaceType = false;
   this._hasExtrusionX = false;
   this._hasExtrusionY = false;
   this._hasExtrusionZ = false;
   this._hasHeader = false;
   this._hasHandle = false;
   this._hasLayer = false;
   dxfFresh = false;
   // The text is cleared so that getDXF builds it again on first use.
   dxf = ""; dxf = null;
  }

  /// <summary>
  /// Set false by every setter, so that getDXF rebuilds the cached text only after a change.
  /// </summary>
  protected bool dxfFresh;
  protected string dxf;

  /// <summary>
  /// Default constructor.  Just inits the 'has' vals to false.
  /// </summary>
  protected DXFEntity()
  {
   // data values
   // header values
   defaults();
  }

  /// <summary>
  /// Init only the header of the object to s
  /// </summary>
  /// <param name="s">Data for the header of your new object.</param>
  protected DXFEntity(string s)
  {
   // data values
   // header values
   defaults();
   this.setHeader(s);
  }
  #endregion

  /// <summary>
  /// Subclasses add their own group-code pairs here. They go after the common fields and before the
  /// linetype scale.
  /// </summary>
  protected virtual string getExtendedDXF() { return ""; }

  /// <summary>
  /// Spits out a big string that represents the dxf stream for this object.
  /// </summary>
  /// <returns>A string that represents the dxf stream for this object.</returns>
  public string getDXF()
  {
   if (!dxfFresh)
   {
    string[] buggyDXF = {
                         getHeaderDXF(),
                         getHandleDXF(),
                         getLayerDXF(),
                         getLinetypeNameDXF(),
                         getElevationDXF(),
                         getThicknessDXF(),
                         getColorDXF(),
                         getSpaceTypeDXF(),
                         getExtrusionXDXF(),
                         getExtrusionYDXF(),
                         getExtrusionZDXF(),
                         getExtendedDXF(),
                         getScaleDXF()
                        };

    // The order of this concatenation is the order of the groups in the output. Moving an entry
    // changes the file layout.
    dxf = buggyDXF[0] + buggyDXF[1] + buggyDXF[2] + buggyDXF[3] + buggyDXF[4]
        + buggyDXF[5] + buggyDXF[6] + buggyDXF[7] + buggyDXF[8] + buggyDXF[9]
        + buggyDXF[10] + buggyDXF[11] + buggyDXF[12];
    dxfFresh = true;
   }

   return dxf;
  }
 }
}
