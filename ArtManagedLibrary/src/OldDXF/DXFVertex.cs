/*
 * Holds the data of one DXF VERTEX entity as a set of optional fields, each stored as a value plus
 * a flag that says whether it was ever set. Each setter stores the value, raises its flag and
 * marks the cached DXF text in DXFEntity as stale. When the base getDXF rebuilds that text, it
 * calls getExtendedDXF here, which writes only the fields whose flags are raised. Bounds reports
 * the vertex as a box of zero size at its point.
 */
using System;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
 /// <summary>
 /// Summary description for DXFVertex.
 /// 
 /// A part of the DXFC
 /// </summary>
 [System.CLSCompliant(false)]
 public class DXFVertex : DXFEntity
 {
  // 10 -- X Coord
  public static String XCODE = " 10";
  /// <summary>
  /// Each field is paired with a flag; its DXF writer returns an empty string until the setter has
  /// raised the flag, so unset fields are left out of the output.
  /// </summary>
  private bool _hasX;
  private double _X;

  // 20 -- Y Coord
  public static String YCODE = " 20";
  private bool _hasY;
  private double _Y;

  // 30 -- Z COORD
  public static String ZCODE = " 30";
  private bool _hasZ;
  private double _Z;

  // 42 -- Bulge
  public static String BulgeCODE = " 42";
  private bool _hasBulge;
  private double _Bulge;

  // 50 -- Curve Tangent
  public static String CurveTangentCODE = " 50"; 
  private bool _hasCurveTangent;
  private double _CurveTangent;

  // 40 -- Start Width
  public static String StartWidthCODE = " 40";
  private bool _hasStartWidth;
  private double _StartWidth;
  
  // 41 -- End Width
  public static String EndWidthCODE = " 41";
  private bool _hasEndWidth;
  private double _EndWidth;
  
  // 70 -- Vertex Flag, Bit Coded
  //  1  Extra vertex created by curve-fitting
  //  2  Curve-fit tangent defined for this vertex.  A curve-fit tangent direction of 0 may be omitted from the DXF output, but is significant if this bit is set.
  //  4  Not used
  //  8  Spline vertex created by spline-fitting
  // 16  Spline frame control point
  // 32  3D polyline vertex
  // 64  3D polygon mesh
  //128  Polyface mesh vertex
  public static String FlagCODE = " 70";
  private bool _hasFlag;
  private int _Flag;
  
  /// <summary>
  /// Passed to the base constructor as the header, so the output starts with the "  0" group code
  /// followed by this name.
  /// </summary>
  public static String HEADERCODE = "VERTEX";

  #region setters for the 'has' methods
  public bool hasX() { return _hasX; }
  public double getX() { return _X; }
  /// <summary>
  /// Clearing dxfFresh makes the next getDXF call rebuild its cached string; without it, getDXF
  /// would return text that lacks the new value.
  /// </summary>
  public void setX(double val) { _hasX = true; _X = val; dxfFresh = false; }
  /// <summary>
  /// Writes the group code line, then the value line. For example, setX(1.5) gives " 10\n1.5\n";
  /// the invariant culture keeps the decimal separator a period.
  /// </summary>
  public string getXDXF() { if (!_hasX) return ""; else return XCODE + "\n" + _X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasY() { return _hasY; }
  public double getY() { return _Y; }
  public void setY(double val) { _hasY = true; _Y = val; dxfFresh = false; }
  public string getYDXF() { if (!_hasY) return ""; else return YCODE + "\n" + _Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }
  
  public bool hasZ() { return _hasZ; }
  public double getZ() { return _Z; }
  public void setZ(double val) { _hasZ = true; _Z = val; dxfFresh = false; }
  public string getZDXF() { if (!_hasZ) return ""; else return ZCODE + "\n" + _Z.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }
  
  public bool hasBulge() { return _hasBulge; }
  public double getBulge() { return _Bulge; }
  public void setBulge(double val) { _hasBulge = true; _Bulge = val; dxfFresh = false; }
  public string getBulgeDXF() { if (!_hasBulge) return ""; else return BulgeCODE + "\n" + _Bulge.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }
  
  public bool hasCurveTangent() { return _hasCurveTangent; }
  public double getCurveTangent() { return _CurveTangent; }
  public void setCurveTangent(double val) { _hasCurveTangent = true; _CurveTangent = val; dxfFresh = false; }
  public string getCurveTangentDXF() { if (!_hasCurveTangent) return ""; else return CurveTangentCODE + "\n" + _CurveTangent.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }

  public bool hasStartWidth() { return _hasStartWidth; }
  public double getStartWidth() { return _StartWidth; }
  public void setStartWidth(double val) { _hasStartWidth = true; _StartWidth = val; dxfFresh = false; }
  public string getStartWidthDXF() { if (!_hasStartWidth) return ""; else return StartWidthCODE + "\n" + _StartWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }
  
  public bool hasEndWidth() { return _hasEndWidth; }
  public double getEndWidth() { return _EndWidth; }
  public void setEndWidth(double val) { _hasEndWidth = true; _EndWidth = val; dxfFresh = false; }
  public string getEndWidthDXF() { if (!_hasEndWidth) return ""; else return EndWidthCODE + "\n" + _EndWidth.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n"; }
  
  public bool hasFlag() { return _hasFlag; }
  public int getFlag() { return _Flag; }
  public void setFlag(int val) { _hasFlag = true; _Flag = val; dxfFresh = false; }
  public string getFlagDXF() { if (!_hasFlag) return ""; else return FlagCODE + "\n" + _Flag.ToString() + "\n"; }
  #endregion

  /// <summary>
  /// DXFVertex constructor sets up the has vars.
  /// </summary>
  public DXFVertex() : base (DXFVertex.HEADERCODE)
  {
   // The base constructor has already run defaults() and set the header, so these lines only reset
   // the flags that belong to this class.
   this._hasX = false;
   this._hasY = false;
   this._hasZ = false;
   this._hasBulge = false;
   this._hasCurveTangent = false;
   this._hasStartWidth = false;
   this._hasEndWidth = false;
   this._hasFlag = false;
  }

  #region Bounds
  public override Bounds Bounds
  {
   get
   {
    // An unset X or Y still holds its default of 0, so it is used as 0. Without Z, the box lies in
    // the plane z = 0.
    if (hasZ()) return new Bounds(_X, _Y, _Z, _X, _Y, _Z);
    else return new Bounds(_X, _Y, 0, _X, _Y, 0);
   }
  }
  #endregion

  protected override string getExtendedDXF()
  {
   // Fields are written in this fixed order: X, Y, Z, curve tangent, bulge, start width, end
   // width, flag. The base getDXF places this text after the extrusion groups and before the scale
   // group.
   string[] DXFLines = {
        getXDXF(),
        getYDXF(),
        getZDXF(),
        getCurveTangentDXF(),
        getBulgeDXF(),
        getStartWidthDXF(),
        getEndWidthDXF(),
        getFlagDXF()
                       };
   return DXFLines[0] + DXFLines[1] + DXFLines[2] + DXFLines[3]
       + DXFLines[4] + DXFLines[5] + DXFLines[6] + DXFLines[7];
  }
 }
}
