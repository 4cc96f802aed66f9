using System;
using System.Linq;
using System.Dynamic;

namespace ArtGeometry
{
  /// <summary>
  /// A point in 2 dimensions
  /// </summary>
  [Serializable()]
  public class DPoint2D
  {
    private double _x;
    private double _y;

    /// <summary>
    /// Determine whether a point is within a certain distance of supplied point\n
    /// <c>if ( pt1.IsWithinDistance ( pt2, 0.5 ) ) { ... }</c>
    /// </summary>
    /// <param name="other">another point</param>
    /// <param name="tolerance">the tolerance</param>
    /// <returns>true if the point is within the tolerance</returns>
    public bool IsWithinDistance(DPoint2D other, double tolerance)
    {
      if (other == null)
      {
        throw new ArgumentNullException("other");
      }
      // Squared comparison, as in the 3D version. Example: offsets (3,4) give 25, which is within
      // a tolerance of 5.
      double ddx = _x - other._x;
      double ddy = _y - other._y;
      return ((ddx * ddx + ddy * ddy) <= tolerance * tolerance);
    }

    /// <summary>
    /// Overloaded == operator\n
    /// <c>if (pt1 == pt2) { ... }</c>
    /// </summary>
    /// <param name="point1">the first 2D point</param>
    /// <param name="point2">the second 2D point</param>
    /// <returns>true if the points are the same</returns>
    public static bool operator ==(DPoint2D point1, DPoint2D point2)
    {
      // Reference equality first covers both null and the same instance. The later null checks
      // have to use ReferenceEquals, because == here would recurse into this operator.
      if (object.ReferenceEquals(point1, point2))
      {
        return true;
      }
      if (object.ReferenceEquals(point1, null))
      {
        return false;
      }
      if (object.ReferenceEquals(point2, null))
      {
        return false;
      }
      return (point1._x == point2._x) && (point1._y == point2._y);
    }

    /// <summary>
    /// Determine if another object is equal to this (see == operator)\n
    /// <c>if (pt1.Equals(pt2)) { ... }</c>
    /// </summary>
    /// <param name="obj">the other object</param>
    /// <returns>true if the objects are equal</returns>
    public override bool Equals(object obj)
    {
      DPoint2D point = obj as DPoint2D;
      if (object.ReferenceEquals(point, null))
      {
        return false;
      }
      // Equals delegates to the == operator so the two always agree.
      return this == point;
    }

    /// <summary>
    /// Gets a hash code
    /// </summary>
    /// <returns>a hash code for this point</returns>
    public override int GetHashCode()
    {
      return ((_x == 0.0 ? 0.0 : _x).ToString() + "," + (_y == 0.0 ? 0.0 : _y).ToString()).GetHashCode();
    }

    /// <summary>
    /// Overloaded != operator\n
    /// <c>if (pt1 != pt2) { ... }</c>
    /// </summary>
    /// <param name="point1">the first 2D point</param>
    /// <param name="point2">the second 2D point</param>
    /// <returns>true if the points are different</returns>
    public static bool operator !=(DPoint2D point1, DPoint2D point2)
    {
      return !(point1 == point2);
    }

    /// <summary>
    /// Gets the distance between two points\n
    /// <c>double dist = DPoint2D.Distance(pt1, pt2);</c>
    /// </summary>
    /// <param name="point1">a 2D point</param>
    /// <param name="point2">a 2D point</param>
    /// <returns>the distance between point1 and point2</returns>
    public static double Distance(DPoint2D point1, DPoint2D point2)
    {
      if (point1 == null)
      {
        throw new ArgumentNullException("point1");
      }
      if (point2 == null)
      {
        throw new ArgumentNullException("point2");
      }
      Vector2D vector1 = point1.ToVector2D();
      return (vector1.Minus(point2.ToVector2D())).Length;
    }


    /// <summary>
    /// Overloaded '/' operator\n
    /// <c>DPoint2D midpt = pt1 / pt2;</c>
    /// </summary>
    /// <param name="point1">the first 2D point</param>
    /// <param name="point2">the second 2D point</param>
    /// <returns>the mid-point between the two points</returns>
    public static DPoint2D operator /(DPoint2D point1, DPoint2D point2)
    {
      if (object.ReferenceEquals(point1, null))
      {
        throw new ArgumentNullException("point1");
      }
      if (object.ReferenceEquals(point2, null))
      {
        throw new ArgumentNullException("point2");
      }
      // The '/' operator returns the midpoint and does not divide. Example: (0,0) / (4,2) gives
      // (2,1).
      return new DPoint2D(
        (point1._x + point2._x) / 2.0,
        (point1._y + point2._y) / 2.0);
    }

    /// <summary>
    /// Calculates the mid-point between two points\n
    /// <c>DPoint2D midpt = DPoint2D.Divide(pt1, pt2);</c>
    /// </summary>
    /// <param name="point1">the first 2D point</param>
    /// <param name="point2">the second 2D point</param>
    /// <returns>the mid-point between the two points</returns>
    public static DPoint2D Divide(DPoint2D point1, DPoint2D point2)
    {
      return point1 / point2;
    }

    /// <summary>
    /// Angle where start, middle and end points are supplied\n
    /// <c>double angle = DPoint2D.AngleRadians(pt1, pt2, pt3);</c>
    /// </summary>
    /// <param name="start">start point</param>
    /// <param name="middle">middle point</param>
    /// <param name="end">end point</param>
    /// <returns>double angle in the range 0 --> 2*PI radians</returns>
    public static double AngleRadians(DPoint2D start, DPoint2D middle, DPoint2D end)
    {
      if (start == null)
      {
        throw new ArgumentNullException("start");
      }
      if (middle == null)
      {
        throw new ArgumentNullException("middle");
      }
      if (end == null)
      {
        throw new ArgumentNullException("end");
      }
      // The result is the counter-clockwise turn from the start direction to the end direction
      // around the middle point. The Atan2 difference lies in (-2π, 2π), and the loops wrap it
      // into [0, 2π). Example: start (1,0), middle (0,0), end (0,1) give π/2, and swapping start
      // and end gives 3π/2. If either end point equals the middle point, Atan2(0,0) is 0, so no
      // error is raised.
      double result = Math.Atan2(end._y - middle._y, end._x - middle._x)
        - Math.Atan2(start._y - middle._y, start._x - middle._x);
      while (result >= 2.0 * Math.PI)
      {
        result -= 2.0 * Math.PI;
      }
      while (result < 0)
      {
        result += 2.0 * Math.PI;
      }
      return result;
    }

    /// <summary>
    /// Angle where start, middle and end vectors are supplied
    /// </summary>
    /// <param name="start">start vector</param>
    /// <param name="middle">middle vector</param>
    /// <param name="end">end vector</param>
    /// <returns>double angle in the range 0 --> 2*PI radians</returns>
    public static double AngleRadians(Vector2D start, Vector2D middle, Vector2D end)
    {
      // The same wrapping as the point overload, with no null checks on the vectors.
      double result = Math.Atan2(end.Y - middle.Y, end.X - middle.X)
        - Math.Atan2(start.Y - middle.Y, start.X - middle.X);
      while (result >= 2.0 * Math.PI)
      {
        result -= 2.0 * Math.PI;
      }
      while (result < 0)
      {
        result += 2.0 * Math.PI;
      }
      return result;
    }

    /// <summary>
    /// Converts a point to a vector\n
    /// <c>Vector2D vec = pt.ToVector2D();</c>
    /// </summary>
    /// <returns>the vector from the origin to this point</returns>
    public Vector2D ToVector2D()
    {
      return new Vector2D(_x, _y);
    }

    #region " Public Members "
    /// <summary>
    /// The double X coordinate\n
    /// <c>double x = pt.X;</c>
    /// </summary>
    public double X
    {
      get { return _x; }
      set { _x = value; }
    }

    /// <summary>
    /// The double Y coordinate\n
    /// <c>double y = pt.Y;</c>
    /// </summary>
    public double Y
    {
      get { return _y; }
      set { _y = value; }
    }
    #endregion

    #region " Construction and Finalisation "
    /// <summary>
    /// Standard constructor
    /// </summary>
    public DPoint2D()
    {
    }

    /// <summary>
    /// A convenient constructor - allows e.g.\n
    /// <c>DPoint2D pt = new DPoint2D (3.2, 4.8);</c>
    /// </summary>
    /// <param name="x">the x double coordinate</param>
    /// <param name="y">the y double coordinate</param>
    public DPoint2D(double x, double y)
    {
      _x = x;
      _y = y;
    }

    /// <summary>
    /// Copy constructor\n
    /// <c>DPoint2D pt2 = new DPoint2D (pt1);</c>
    /// </summary>
    /// <param name="point">a 2D point</param>
    public DPoint2D(DPoint2D point)
    {
      if (point == null)
      {
        throw new ArgumentNullException("point");
      }
      _x = point._x;
      _y = point._y;
    }

    /// <summary>
    /// Converts a vector to a point
    /// </summary>
    /// <param name="vector">the vector from the origin to the point</param>
    public DPoint2D(Vector2D vector)
    {
      _x = vector.X;
      _y = vector.Y;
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
      return string.Format("({0:F2}, {1:F2})", X, Y);
    }
    #endregion

    #region " Static "
    /// <summary>
    /// Mirrors a 2D point by negating its Y coordinate\n
    /// <c>DPoint2D pt1 = DPoint2D.MirrorY(pt2);</c>
    /// </summary>
    /// <param name="point">the point whose Y coordinate is negated</param>
    /// <returns>the mirrored point</returns>
    public static DPoint2D MirrorY(DPoint2D point)
    {
      // Negates only Y, reflecting the point across the X axis.
      return new DPoint2D(point.X, -point.Y);
    }
    #endregion
  }
}
