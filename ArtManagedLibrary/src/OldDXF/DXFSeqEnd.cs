using System;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
 /// <summary>
 /// Summary description for DXFSeqEnd.
 /// 
 /// A part of the DXFC (written 12/22/05)
 /// </summary>
 [System.CLSCompliant(false)]
 public class DXFSeqEnd : DXFEntity
 {
  public static String HEADERCODE = "SEQEND";

  #region Bounds
  /// <summary>
  /// Returns a bounds with no volume;  The origin, basically.
  /// If I do it like this, it might break for some things, but it will prevent
  /// someone from finding the bounds for the whole section and having to evaluate
  /// a couple million points.
  /// </summary>
  public override ArtGeometry.Bounds Bounds
  {
   // Returns an empty bounds at the origin, so this entity never widens the extents of a drawing.
   get { return new Bounds(0, 0, 0, 0, 0, 0); }
  }
  #endregion

  /// <summary>
  /// Seqend has nothing special to do, but write the end sequence string.
  /// </summary>
  public DXFSeqEnd() : base (DXFSeqEnd.HEADERCODE)
  {
   // Nothing
  }

  protected override string getExtendedDXF() { return ""; }
 }
}
