/*
 * Models a DXF POLYLINE as a header entity with optional group values, a list of vertices and a
 * closing sequence-end entity, and turns them into DXF text. Each header setter records that its
 * value is present and clears the entity's dxfFresh flag. getExtendedDXF writes only the present
 * values, as code and value line pairs in a fixed order. DXFPolyline joins the header, vertex and
 * end-marker text into a cached string, which is rebuilt only after reverse or addVertex clear its
 * flag. Its Bounds walks the vertices as a closed ring, treating a bulge as an arc, and tracks Z
 * separately.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
    [System.CLSCompliant(false)]
    public class DXFPolylineEntity : DXFEntity
    {
	/// <summary>
	/// Each group code keeps its leading space and fills three characters on its line. The get…DXF
	/// methods write the code, a newline, the value and a newline.
	/// </summary>
	public static string XCODE = " 10";
	public static string YCODE = " 20";
	public static string ZCODE = " 30";
	public static string MeshMCountCODE = " 71";
	public static string MeshNCountCODE = " 72";
	public static string MDensityCODE = " 73";
	public static string NDensityCODE = " 74";
	public static string DefaultStartWidthCODE = " 40";
	public static string DefaultEndWidthCODE = " 41";
	public static string SmoothingCODE = " 75";
	public static string FlagCODE = " 70";
	public static string VerticiesFlagCODE = " 66";

	public static string HEADERCODE = "POLYLINE";
	
	/// <summary>
	/// Each value is paired with a presence flag, so an unset value is left out of the output
	/// instead of being written as zero.
	/// </summary>
	private bool _hasX;
	private double _X;
	private bool _hasY;
	private double _Y;
	private bool _hasZ;
	private double _Z;
	private bool _hasMeshMCount;
	private double _MeshMCount;
	private bool _hasMeshNCount;
	private double _MeshNCount;
	private bool _hasMDensity;
	private double _MDensity;
	private bool _hasNDensity;
	private double _NDensity;
	private bool _hasDefaultStartWidth;
	private double _DefaultStartWidth;
	private bool _hasDefaultEndWidth;
	private double _DefaultEndWidth;
	private bool _hasSmoothing;
	private double _Smoothing;
	private bool _hasFlag;
	private int _Flag;
	private bool _hasVerticiesFlag;
	private int _VerticiesFlag;

	public DXFPolylineEntity()
	    : base( HEADERCODE )
	{
	    _hasX = false;
	    _hasY = false;
	    _hasZ = false;
	    _hasMeshMCount = false;
	    _hasMeshNCount = false;
	    _hasMDensity = false;
	    _hasNDensity = false;
	    _hasDefaultStartWidth = false;
	    _hasDefaultEndWidth = false;
	    _hasSmoothing = false;
	    _hasFlag = false;
	    _hasVerticiesFlag = false;
	}

	public bool hasX(){ return _hasX; }
	public double getX(){ return _X; }
	/// <summary>
	/// Every setter raises its presence flag and clears dxfFresh; no member lowers a presence flag
	/// again, so a value once set stays in the output.
	/// </summary>
	public void setX(double val){
	    _hasX = true;
	    _X = val;
	    dxfFresh = false;
	}
	public string getXDXF(){
	    if( !_hasX ) return "";
	    // Doubles are written with the invariant culture, so the decimal separator is always a
	    // point.
	    return XCODE + "\n" + _X.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasY(){ return _hasY; }
	public double getY(){ return _Y; }
	public void setY(double val){
	    _hasY = true;
	    _Y = val;
	    dxfFresh = false;
	}
	public string getYDXF(){
	    if( !_hasY ) return "";
	    return YCODE + "\n" + _Y.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasZ(){ return _hasZ; }
	public double getZ(){ return _Z; }
	public void setZ(double val){
	    _hasZ = true;
	    _Z = val;
	    dxfFresh = false;
	}
	public string getZDXF(){
	    if( !_hasZ ) return "";
	    return ZCODE + "\n" + _Z.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasMeshMCount(){ return _hasMeshMCount; }
	public double getMeshMCount(){ return _MeshMCount; }
	public void setMeshMCount(double val){
	    _hasMeshMCount = true;
	    _MeshMCount = val;
	    dxfFresh = false;
	}
	public string getMeshMCountDXF(){
	    if( !_hasMeshMCount ) return "";
	    return MeshMCountCODE + "\n" + _MeshMCount.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasMeshNCount(){ return _hasMeshNCount; }
	public double getMeshNCount(){ return _MeshNCount; }
	public void setMeshNCount(double val){
	    _hasMeshNCount = true;
	    _MeshNCount = val;
	    dxfFresh = false;
	}
	public string getMeshNCountDXF(){
	    if( !_hasMeshNCount ) return "";
	    return MeshNCountCODE + "\n" + _MeshNCount.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasMDensity(){ return _hasMDensity; }
	public double getMDensity(){ return _MDensity; }
	public void setMDensity(double val){
	    _hasMDensity = true;
	    _MDensity = val;
	    dxfFresh = false;
	}
	public string getMDensityDXF(){
	    if( !_hasMDensity ) return "";
	    return MDensityCODE + "\n" + _MDensity.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasNDensity(){ return _hasNDensity; }
	public double getNDensity(){ return _NDensity; }
	public void setNDensity(double val){
	    _hasNDensity = true;
	    _NDensity = val;
	    dxfFresh = false;
	}
	public string getNDensityDXF(){
	    if( !_hasNDensity ) return "";
	    return NDensityCODE + "\n" + _NDensity.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasDefaultStartWidth(){ return _hasDefaultStartWidth; }
	public double getDefaultStartWidth(){ return _DefaultStartWidth; }
	public void setDefaultStartWidth(double val){
	    _hasDefaultStartWidth = true;
	    _DefaultStartWidth = val;
	    dxfFresh = false;
	}
	public string getDefaultStartWidthDXF(){
	    if( !_hasDefaultStartWidth ) return "";
	    return DefaultStartWidthCODE + "\n" + _DefaultStartWidth.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasDefaultEndWidth(){ return _hasDefaultEndWidth; }
	public double getDefaultEndWidth(){ return _DefaultEndWidth; }
	public void setDefaultEndWidth(double val){
	    _hasDefaultEndWidth = true;
	    _DefaultEndWidth = val;
	    dxfFresh = false;
	}
	public string getDefaultEndWidthDXF(){
	    if( !_hasDefaultEndWidth ) return "";
	    return DefaultEndWidthCODE + "\n" + _DefaultEndWidth.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasSmoothing(){ return _hasSmoothing; }
	public double getSmoothing(){ return _Smoothing; }
	public void setSmoothing(double val){
	    _hasSmoothing = true;
	    _Smoothing = val;
	    dxfFresh = false;
	}
	public string getSmoothingDXF(){
	    if( !_hasSmoothing ) return "";
	    return SmoothingCODE + "\n" + _Smoothing.ToString( CultureInfo.InvariantCulture ) + "\n";
	}

	public bool hasFlag(){ return _hasFlag; }
	public int getFlag(){ return _Flag; }
	/// <summary>
	/// The two int values are appended by plain string conversion, not through the invariant
	/// culture used for the doubles.
	/// </summary>
	public void setFlag(int val){
	    _hasFlag = true;
	    _Flag = val;
	    dxfFresh = false;
	}
	public string getFlagDXF(){
	    if( !_hasFlag ) return "";
	    return FlagCODE + "\n" + _Flag + "\n";
	}

	public bool hasVerticiesFlag(){ return _hasVerticiesFlag; }
	public int getVerticiesFlag(){ return _VerticiesFlag; }
	public void setVerticiesFlag(int val){
	    _hasVerticiesFlag = true;
	    _VerticiesFlag = val;
	    dxfFresh = false;
	}
	public string getVerticiesFlagDXF(){
	    if( !_hasVerticiesFlag ) return "";
	    return VerticiesFlagCODE + "\n" + _VerticiesFlag + "\n";
	}

	/// <summary>
	/// A polyline header holds a single point, so the box collapses to that point. A missing Z
	/// gives 0, and a missing X or Y gives the field default of 0.
	/// </summary>
	public override Bounds Bounds {
	    get {
		if( hasZ() )
		    return new Bounds( _X, _Y, _Z, _X, _Y, _Z );
		else
		    return new Bounds( _X, _Y, 0d, _X, _Y, 0d );
	    }
	}

	/// <summary>
	/// The order is fixed, whatever order the setters were called in, and smoothing comes before
	/// the two widths. With only X=1.5 and Flag=1 set, the text is " 10", "1.5", " 70", "1", each
	/// followed by a newline.
	/// </summary>
	override protected string getExtendedDXF() {
	    return
		getXDXF() +
		getYDXF() +
		getZDXF() +
		getMeshMCountDXF() +
		getMeshNCountDXF() +
		getMDensityDXF() +
		getNDensityDXF() +
		getSmoothingDXF() +
		getDefaultStartWidthDXF() +
		getDefaultEndWidthDXF() +
		getFlagDXF()+
		getVerticiesFlagDXF();
	}

    }

    [System.CLSCompliant(false)]
    public class DXFPolyline : DXFOutputType
    {
	/// <summary>
	/// dxfFresh and dxf cache the getDXF output. Only reverse and addVertex clear that cache, so a
	/// later change through addHeader, addSeqEnd, the public fields or the vertex objects shows up
	/// only after one of them runs.
	/// </summary>
	public List<DXFVertex> verticies;
	public DXFSeqEnd seqEnd;
	public DXFPolylineEntity header;
	public bool dxfFresh;
	public string dxf;

	/// <summary>
	/// Keeps the first vertex first, reverses the rest, and negates and moves the bulges. For
	/// bulges 0.5, 0.2, -0.3 on v0, v1, v2, the result is v0 -0.2, v2 -0.5, v1 0.3. With two
	/// vertices the order stays the same, and each takes the other's negated bulge.
	/// </summary>
	public void reverse(){
	    if( verticies.Count <= 1 )
		return;
	    dxfFresh = false;
	    DXFVertex v = verticies[0];
	    // The first vertex's negated bulge is carried forward, and it takes the second vertex's
	    // negated bulge, which covers the closing segment.
	    double newBulge, savedBulge = -v.getBulge();
	    v.setBulge( -verticies[1].getBulge() );
	    List<DXFVertex> newVs = new List<DXFVertex>();
	    newVs.Add( v );
	    // The loop walks the old list backwards from the last vertex to the second. It passes each
	    // vertex the bulge carried from the one before and carries its own negated bulge to the next.
	    for( int i = verticies.Count-1; i > 0; i-- ){
		v = verticies[i];
		newBulge = -v.getBulge();
		v.setBulge( savedBulge );
		savedBulge = newBulge;
		newVs.Add( v );
	    }
	    this.verticies = newVs;
	}

	public void addVertex( DXFVertex v ){
	    verticies.Add( v );
	    dxfFresh = false;
	}

	public void addSeqEnd( DXFSeqEnd s ){
	    seqEnd = s;
	}

	public void addHeader( DXFPolylineEntity h ){
	    header = h;
	}

	/// <summary>
	/// header must be set, because it is dereferenced here.
	/// </summary>
	public string getLayer(){
	    return header.getLayer();
	}

	/// <summary>
	/// header and seqEnd must both be set before the first call. With no vertices, the text is the
	/// header followed directly by the end marker.
	/// </summary>
	virtual public string getDXF() {
	    if( !dxfFresh ){
		dxfFresh = true;
		dxf = header.getDXF();
		for( IEnumerator<DXFVertex> venum = verticies.GetEnumerator(); venum.MoveNext(); ){
		    dxf += venum.Current.getDXF();
		}
		dxf += seqEnd.getDXF();
	    }
	    return dxf;
	}

	public DXFPolyline() {
	    header = null;
	    seqEnd = null;
	    verticies = new List<DXFVertex>();
	    dxfFresh = false;
	    dxf = "";
	}

	public Bounds Bounds {
	    get {
		// An empty polyline gives a zero box at the origin. Otherwise the count is at least one,
		// so the MoveNext below always succeeds.
		if( verticies.Count == 0 )
		    return new Bounds( 0d, 0d, 0d, 0d, 0d, 0d );
		DXFVertex last = verticies[verticies.Count-1];
		IEnumerator<DXFVertex> verts = verticies.GetEnumerator();
		verts.MoveNext();
		DXFVertex first = verts.Current;
		Bounds ret;
		// The first segment taken is the closing one, from the last vertex to the first. The
		// arriving vertex's bulge chooses between an arc and a line. With one vertex, this segment
		// runs from the vertex to itself.
		if( first.hasBulge() ) {
		    ret = new DArc2D( new DPoint2D(last.getX(), last.getY()),
				      new DPoint2D(first.getX(), first.getY()),
				      first.getBulge() ).Bounds;
		} else ret = new DLine2D( new DPoint2D(last.getX(), last.getY()),
					  new DPoint2D(first.getX(), first.getY()) ).Bounds;
		// Z is kept apart from the 2D box. Only vertices that have a Z count, and if none has one,
		// both Z limits stay 0.
		bool hasZ = first.hasZ();
		double min3d = 0d, max3d = 0d;
		if( hasZ )
		    min3d = max3d = first.getZ();
		// Each pass moves the pair on by one, so the previous vertex becomes the start of the next
		// segment, and each segment's box is merged into ret through Combine.
		for( ; verts.MoveNext(); ){
		    last = first;
		    first = verts.Current;
		    if( first.hasBulge() ) {
			ret = ret.Combine( new DArc2D( new DPoint2D(last.getX(), last.getY()), 
						       new DPoint2D(first.getX(), first.getY()),
						       first.getBulge() ).Bounds );
		    } else ret = ret.Combine( new DLine2D(new DPoint2D(last.getX(), last.getY()),
							  new DPoint2D(first.getX(), first.getY())).Bounds );
		    if( first.hasZ() ){
			if( hasZ ) {
			    min3d = Math.Min( min3d, first.getZ() );
			    max3d = Math.Max( max3d, first.getZ() );
			} else {
			    // The first vertex with a Z starts the range. For Z values 5 and 2 on later
			    // vertices, the limits become 5..5 and then 2..5.
			    min3d = max3d = first.getZ();
			    hasZ = true;
			}
		    }
		}
		// The X and Y limits come from the merged segment boxes, and the Z limits from the
		// separate range.
		return new Bounds( ret.XMin, ret.YMin, min3d, ret.XMax, ret.YMax, max3d );
	    }
	}
    }
}
