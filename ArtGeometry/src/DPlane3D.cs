using System;

namespace ArtGeometry
{
  /// <summary>
  /// A plane represented as a normal and a reference point
  /// </summary>
  public class DPlane3D
  {
    private Vector3D _norm;

    /// <summary>
    /// The normal of the plane
    /// </summary>
    public Vector3D Norm
    {
      get { return _norm; }
      set { _norm = value; }
    }

    private Vector3D _ref;

    /// <summary>
    /// A reference point within the plane
    /// </summary>
    public Vector3D Ref
    {
      get { return _ref; }
      set { _ref = value; }
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public DPlane3D()
    {
      // The default plane uses Vector3D.I as its normal and a default-constructed vector as its
      // reference point.
      _norm = Vector3D.I;
      _ref = new Vector3D();
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="other">the plane to copy</param>
    public DPlane3D(DPlane3D other)
    {
      if (other == null)
      {
        throw new ArgumentNullException("other");
      }
      // Copies both vectors so the new plane does not share them with the source plane.
      _norm = new Vector3D(other._norm);
      _ref = new Vector3D(other._ref);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="norm">the normal</param>
    /// <param name="ref">the reference</param>
    public DPlane3D(Vector3D norm, Vector3D @ref)
    {
      _norm = new Vector3D(norm);
      _ref = new Vector3D(@ref);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="point1">the first point in the plane</param>
    /// <param name="point2">the second point in the plane, used as the reference</param>
    /// <param name="point3">the third point in the plane</param>
    public DPlane3D(Vector3D point1, Vector3D point2, Vector3D point3)
    {
      // The normal is (p3 - p2) x (p1 - p2), so swapping p1 and p3 flips which side counts as
      // above. It is not normalised, and collinear points give a zero normal, for which both side
      // tests return false.
      _norm = point3.Minus(point2).Cross(point1.Minus(point2));
      _ref = new Vector3D(point2);
    }

    /// <summary>
    /// Determines whether a point is above this plane
    /// </summary>
    /// <param name="point">the point to test</param>
    /// <returns>true if the point is above the plane</returns>
    public bool IsAbovePlane(Vector3D point)
    {
      // The sign of the dot product of (point - ref) and the normal picks the side. A point on the
      // plane, where the product is 0, is neither above nor below.
      return (point.Minus(_ref).Dot(_norm) > 0.0);
    }

    /// <summary>
    /// Determines whether a point is above this plane
    /// </summary>
    /// <param name="point">the point to test</param>
    /// <returns>true if the point is above the plane</returns>
    public bool IsAbovePlane(DPoint3D point)
    {
      // The cast picks the DPoint3D == overload, which handles a null operand without calling a
      // member on it.
      if (point == null)
      {
        throw new ArgumentNullException("point");
      }
      return IsAbovePlane(point.ToVector3D());
    }

    /// <summary>
    /// Determines whether a point is below this plane
    /// </summary>
    /// <param name="point">the point to test</param>
    /// <returns>true if the point is below the plane</returns>
    public bool IsBelowPlane(Vector3D point)
    {
      return (point.Minus(_ref).Dot(_norm) < 0.0);
    }

    /// <summary>
    /// Determines whether a point is below this plane
    /// </summary>
    /// <param name="point">the point to test</param>
    /// <returns>true if the point is below the plane</returns>
    public bool IsBelowPlane(DPoint3D point)
    {
      if (point == null)
      {
        throw new ArgumentNullException("point");
      }
      return IsBelowPlane(point.ToVector3D());
    }
  }
}
