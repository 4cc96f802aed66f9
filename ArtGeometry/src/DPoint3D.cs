using System;
using System.Linq;
using System.Dynamic;

namespace ArtGeometry
{
  /// <summary>
  /// A point in 3-dimensional space
  /// </summary>
  public class DPoint3D
  {
    private double _x;
    private double _y;
    private double _z;

    #region Converters
    /// <summary>
    /// Converts a 3D point into a vector from the origin to the point\n
    /// <c>Vector3D v = point.ToVector3D();</c>
    /// </summary>
    /// <returns>the vector from the origin to this point</returns>
    public Vector3D ToVector3D()
    {
      return new Vector3D(X, Y, Z);
    }

    /// <summary>
    /// Converts itself to a 2D point by omitting the Z part \n
    /// <c>DPoint2D pt = pt3.ToDPoint2D();</c>
    /// </summary>
    /// <returns>this without the Z part</returns>
    public DPoint2D ToDPoint2D()
    {
      return new DPoint2D(_x, _y);
    }
    #endregion

    #region " Public Properties "
    /// <summary>
    /// The X coordinate\n
    /// <c>pt.X += 5;</c>\n
    /// <c>double x = pt.X;</c>
    /// </summary>
    public double X
    {
      get { return _x; }
      set { _x = value; }
    }

    /// <summary>
    /// The Y coordinate\n
    /// <c>pt.Y += 7.2;</c>\n
    /// <c>double t = pt.Y;</c>
    /// </summary>
    public double Y
    {
      get { return _y; }
      set { _y = value; }
    }

    /// <summary>
    /// The Z coordinate\n
    /// <c>pt.Z += 6.1;</c>\n
    /// <c>double r = pt.Z;</c>
    /// </summary>
    public double Z
    {
      get { return _z; }
      set { _z = value; }
    }

    #endregion

    #region " Construction and Finalisation "
    /// <summary>
    /// Standard constructor
    /// </summary>
    public DPoint3D()
    {
    }


    /// <summary>
    /// Constructor for 3D point\n
    /// <c>DPoint3D pt = new DPoint3D (2.5, 4.9, 7.1);</c>
    /// </summary>
    /// <param name="x">the X coordinate</param>
    /// <param name="y">the Y coordinate</param>
    /// <param name="z">the Z coordinate</param>
    public DPoint3D(double x, double y, double z)
    {
      _x = x;
      _y = y;
      _z = z;
    }

    /// <summary>
    /// Constructor - converts a vector from the origin to a point\n
    /// <c>DPoint3D pt = new DPoint3D (v);</c>
    /// </summary>
    /// <param name="vector">the vector</param>
    public DPoint3D(Vector3D vector)
      : this(vector.X, vector.Y, vector.Z)
    {
    }

    /// <summary>
    /// Copy constructor\n
    /// <c>DPoint3D pt1 = new DPoint3D (pt2);</c>
    /// </summary>
    /// <param name="other">the other 3D point</param>
    public DPoint3D(DPoint3D other)
    {
      if (object.ReferenceEquals(other, null))
      {
        throw new ArgumentNullException("other");
      }
      _x = other.X;
      _y = other.Y;
      _z = other.Z;
    }
    #endregion

    #region " Public Methods "

    /// <summary>
    /// Determine whether a point is within a certain distance of supplied point\n
    /// <c>if ( pt1.IsWithinDistance ( pt2, 0.5 ) ) { ... }</c>
    /// </summary>
    /// <param name="point">the point to test</param>
    /// <param name="tolerance">the tolerance</param>
    /// <returns>true if the point is within the tolerance</returns>
    public bool IsWithinDistance(DPoint3D point, double tolerance)
    {
      if (point == null)
      {
        throw new ArgumentNullException("point");
      }
      // Compares squared distances to avoid a square root. Example: offsets (1,2,2) give 9, which
      // is within a tolerance of 3. Because the tolerance is squared, a negative tolerance behaves
      // like its absolute value.
      double ddx = X - point.X;
      double ddy = Y - point.Y;
      double ddz = Z - point.Z;
      return ((ddx * ddx + ddy * ddy + ddz * ddz) <= tolerance * tolerance);
    }

    /// <summary>
    /// Gets the distance between two points\n
    /// <c>double dist = DPoint3D.Distance(pt1, pt2);</c>
    /// </summary>
    /// <param name="point1">a 3D point</param>
    /// <param name="point2">a 3D point</param>
    /// <returns>the distance between point1 and point2</returns>
    public static double Distance(DPoint3D point1, DPoint3D point2)
    {
      if (point1 == null)
      {
        throw new ArgumentNullException("point1");
      }
      if (point2 == null)
      {
        throw new ArgumentNullException("point2");
      }
      Vector3D vector1 = point1.ToVector3D();
      return (vector1.Minus(point2.ToVector3D())).Length;
    }


    #endregion


    #region " Object overrides "
    /// <summary>
    /// Converts to string form for debugging purpose\n
    /// <c>string s = pt.ToString();</c>
    /// </summary>
    /// <returns>string representation</returns>
    public override string ToString()
    {
      // F2 rounds to two decimals, so points that differ by less than that can print the same even
      // though Equals treats them as different.
      return string.Format("({0:F2}, {1:F2}, {2:F2})", X, Y, Z);
    }

    /// <summary>
    /// Gets a hash code\n
    /// <c>int hash = pt.GetHashcode();</c>
    /// </summary>
    /// <returns>a hash code for this point</returns>
    public override int GetHashCode()
    {
      // The hash comes from the default ToString of each coordinate, so it matches Equals only
      // while equal doubles format identically. 0.0 and -0.0 compare equal with == but format
      // differently, so they can hash differently.
      return (_x.ToString() + "," + _y.ToString() + "," + _z.ToString()).GetHashCode();
    }

    /// <summary>
    /// Determines whether this point is equal to the other (by object)\n
    /// <c>if (pt1.Equals (pt2)) { ... }</c>
    /// </summary>
    /// <param name="obj">the other 3D point</param>
    /// <returns>true if obj is a DPoint3D and is the same point</returns>
    public override bool Equals(object obj)
    {
      DPoint3D point = obj as DPoint3D;
      if (point == null)
      {
        return false;
      }
      else
      {
        // Exact double comparison with no tolerance; use IsWithinDistance for approximate
        // matching. NaN coordinates never compare equal, not even with themselves.
        return ((point._x == _x) && (point._y == _y) && (point._z == _z));
      }
    }

    /// <summary>
    /// Overloaded == operator\n
    /// <c>if (pt1 == pt2) { ... }</c>
    /// </summary>
    /// <param name="p1">the first 3D point</param>
    /// <param name="p2">the second 3D point</param>
    /// <returns>true if the points are the same</returns>
    public static bool operator ==(DPoint3D p1, DPoint3D p2)
    {
      // Exactly one null gives false, and two nulls give true. Null is tested with ReferenceEquals
      // because using == here would call this operator again.
      if (object.ReferenceEquals(p1, null) ^ object.ReferenceEquals(p2, null))
      {
        return false;
      }
      if (object.ReferenceEquals(p1, null))
      {
        return true;
      }
      else
      {
        return p1.Equals(p2);
      }
    }

    /// <summary>
    /// Overloaded != operator\n
    /// <c>if (pt1 != pt2) { ... }</c>
    /// </summary>
    /// <param name="p1">the first 3D point</param>
    /// <param name="p2">the second 3D point</param>
    /// <returns>true if the points are different</returns>
    public static bool operator !=(DPoint3D p1, DPoint3D p2)
    {
      return !(p1 == p2);
    }
    #endregion
  }
}
