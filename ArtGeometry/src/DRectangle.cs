using System;
using System.Linq;

namespace ArtGeometry
{
  /// <summary>
  /// A rectangle where all the points are doubles
  /// </summary>
  public class DRectangle
  {
    /// <summary>
    /// Combines this rectangle with another into a larger one
    /// </summary>
    /// <param name="rectangle">the rectangle to combine</param>
    /// <returns>the new rectangle</returns>
    public DRectangle Combine(DRectangle rectangle)
    {
      if (rectangle == null)
      {
        throw new ArgumentNullException("rectangle");
      }
      // The result is always a new rectangle, so neither input is changed. The min of the two
      // lower corners and the max of the two upper corners only enclose both when each rectangle
      // keeps X1 <= X2 and Y1 <= Y2, which this constructor path never checks.
      DRectangle result = new DRectangle();
      // Example: combining (0,0)-(2,2) with (1,-1)-(3,1) gives (0,-1)-(3,2).
      result._x1 = Math.Min(_x1, rectangle._x1);
      result._y1 = Math.Min(_y1, rectangle._y1);
      result._x2 = Math.Max(_x2, rectangle._x2);
      result._y2 = Math.Max(_y2, rectangle._y2);
      return result;
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public DRectangle()
      : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="x1">the lower x left coordinate</param>
    /// <param name="y1">the lower y left coordinate</param>
    /// <param name="x2">the upper x right coordinate</param>
    /// <param name="y2">the upper y right coordinate</param>
    public DRectangle(double x1, double y1, double x2, double y2)
      : base()
    {
      // Unlike the point constructor, these values are stored unchecked, so X1 may exceed X2 here.
      _x1 = x1;
      _y1 = y1;
      _x2 = x2;
      _y2 = y2;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="point1">the lower left coordinates</param>
    /// <param name="point2">the upper right coordinates</param>
    public DRectangle(DPoint2D point1, DPoint2D point2)
      : base()
    {
      if (point1 == null)
      {
        throw new ArgumentNullException("point1");
      }
      if (point2 == null)
      {
        throw new ArgumentNullException("point2");
      }
      // Equal coordinates are accepted, so a zero-width or zero-height rectangle is valid. Both
      // order failures name point1 as the bad argument.
      if (point1.X > point2.X)
      {
        throw new ArgumentException("point1.X should be less than or equal to point2.X", "point1");
      }
      if (point1.Y > point2.Y)
      {
        throw new ArgumentException("point1.Y should be less than or equal to point2.Y", "point1");
      }
      _x1 = point1.X;
      _x2 = point2.X;
      _y1 = point1.Y;
      _y2 = point2.Y;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="rectangle">the other rectangle</param>
    public DRectangle(DRectangle rectangle)
    {
      if (rectangle == null)
      {
        throw new ArgumentNullException("rectangle");
      }
      // Doubles are copied by value, so later changes to either rectangle do not affect the other.
      _x1 = rectangle._x1;
      _x2 = rectangle._x2;
      _y1 = rectangle._y1;
      _y2 = rectangle._y2;
    }

    private double _x1;

    /// <summary>
    /// The lower left X coordinate
    /// </summary>
    public double X1
    {
      get { return _x1; }
      // The setters do not keep X1 <= X2 or Y1 <= Y2, so the ordering checked by the point
      // constructor can be broken after construction.
      set { _x1 = value; }
    }

    private double _y1;

    /// <summary>
    /// The lower left Y coordinate
    /// </summary>
    public double Y1
    {
      get { return _y1; }
      set { _y1 = value; }
    }

    private double _x2;

    /// <summary>
    /// The upper right X coordinate
    /// </summary>
    public double X2
    {
      get { return _x2; }
      set { _x2 = value; }
    }

    private double _y2;

    /// <summary>
    /// The upper right Y coordinate
    /// </summary>
    public double Y2
    {
      get { return _y2; }
      set { _y2 = value; }
    }
  }
}
