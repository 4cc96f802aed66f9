using System;
using System.Collections.Generic;
using System.Linq;

namespace ArtGeometry
{
  /// <summary>
  /// The maximum and minumum values of a volume of space
  /// </summary>
  [Serializable()]
  public partial class Bounds
  {
    private double _minx;
    private double _miny;
    private double _minz;
    private double _maxx;
    private double _maxy;
    private double _maxz;

    /// <summary>
    /// The minimum X value
    /// </summary>
    public double XMin
    {
      get { return _minx; }
    }

    /// <summary>
    /// The minimum Y value
    /// </summary>
    public double YMin
    {
      get { return _miny; }
    }

    /// <summary>
    /// The minimum Z value
    /// </summary>
    public double ZMin
    {
      get { return _minz; }
    }

    /// <summary>
    /// The maximum X value
    /// </summary>
    public double XMax
    {
      get { return _maxx; }
    }

    /// <summary>
    /// The maximum Y value
    /// </summary>
    public double YMax
    {
      get { return _maxy; }
    }

    /// <summary>
    /// The maximum Z value
    /// </summary>
    public double ZMax
    {
      get { return _maxz; }
    }

    /// <summary>
    /// The difference between the X points
    /// </summary>
    public double Width
    {
      // Width and Height can be negative if a min value exceeds its max. Default Bounds are all
      // zero, so Area is 0.
      get { return _maxx - _minx; }
    }

    /// <summary>
    /// The height between the Y points
    /// </summary>
    public double Height
    {
      get { return _maxy - _miny; }
    }

    /// <summary>
    /// The area between the XY points
    /// </summary>
    public double Area
    {
      get { return Width * Height; }
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public Bounds()
      : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="minx">the minimum X value</param>
    /// <param name="miny">the minimum Y value</param>
    /// <param name="minz">the minimum Z value</param>
    /// <param name="maxx">the maximum X value</param>
    /// <param name="maxy">the maximum Y value</param>
    /// <param name="maxz">the maximum Z value</param>
    public Bounds(
      double minx, double miny, double minz,
      double maxx, double maxy, double maxz)
      : base()
    {
      _minx = minx;
      _miny = miny;
      _minz = minz;
      _maxx = maxx;
      _maxy = maxy;
      _maxz = maxz;
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="bounds">the bounds to copy</param>
    public Bounds(Bounds bounds)
      : base()
    {
      if (bounds == null)
      {
        throw new ArgumentNullException("bounds");
      }
      _minx = bounds._minx;
      _maxx = bounds._maxx;
      _miny = bounds._miny;
      _maxy = bounds._maxy;
      _minz = bounds._minz;
      _maxz = bounds._maxz;
    }

    /// <summary>
    /// Constructor from a rectangle
    /// </summary>
    /// <param name="rectangle">the rectangle</param>
    /// <param name="minz">the minimum Z value</param>
    /// <param name="maxz">the maximum Z value</param>
    public Bounds(DRectangle rectangle, double minz, double maxz)
      : base()
    {
      if (rectangle == null)
      {
        throw new ArgumentNullException("rectangle");
      }
      // Min and Max make this constructor order-independent. Example: a rectangle with X1=5 and
      // X2=1 gives XMin 1 and XMax 5.
      _minx = Math.Min(rectangle.X1, rectangle.X2);
      _maxx = Math.Max(rectangle.X1, rectangle.X2);
      _miny = Math.Min(rectangle.Y1, rectangle.Y2);
      _maxy = Math.Max(rectangle.Y1, rectangle.Y2);
      _minz = minz;
      _maxz = maxz;
    }

    /// <summary>
    /// Constructor from a rectangle - assuming both z values are zero
    /// </summary>
    /// <param name="rectangle">the rectangle</param>
    public Bounds(DRectangle rectangle)
      : base()
    {
      if (rectangle == null)
      {
        throw new ArgumentNullException("rectangle");
      }
      // Like the overload that takes Z limits, Min and Max make this constructor order-independent.
      _minx = Math.Min(rectangle.X1, rectangle.X2);
      _maxx = Math.Max(rectangle.X1, rectangle.X2);
      _miny = Math.Min(rectangle.Y1, rectangle.Y2);
      _maxy = Math.Max(rectangle.Y1, rectangle.Y2);
      _minz = 0.0;
      _maxz = 0.0;
    }

    /// <summary>
    /// Combines two bounds to make one bounding box
    /// </summary>
    /// <param name="bounds">the bounds to combine</param>
    /// <returns>the new combined bounds</returns>
    public Bounds Combine(Bounds bounds)
    {
      if (bounds == null)
      {
        throw new ArgumentNullException("bounds");
      }
      double xmin = Math.Min(_minx, bounds._minx);
      double xmax = Math.Max(_maxx, bounds._maxx);
      double ymin = Math.Min(_miny, bounds._miny);
      double ymax = Math.Max(_maxy, bounds._maxy);
      // Z is combined as well, so mixing flat boxes with Z of 0 and 3D boxes stretches the Z range
      // to include 0.
      double zmin = Math.Min(_minz, bounds._minz);
      double zmax = Math.Max(_maxz, bounds._maxz);
      return new Bounds(xmin, ymin, zmin, xmax, ymax, zmax);
    }

    /// <summary>
    /// Determines whether two bounds intersect in two dimensions
    /// </summary>
    /// <param name="other">the other bounding box</param>
    /// <returns>true if they intersect in two dimensions</returns>
    public bool Intersects2D(Bounds other)
    {
      if (other == null)
      {
        throw new ArgumentNullException("other");
      }
      // Touching edges count as intersecting because the tests use <=. Z is ignored.
      return (_minx <= other._maxx) && (other._minx <= _maxx) &&
        (_miny <= other._maxy) && (other._miny <= _maxy);
    }

    /// <summary>
    /// Gets the bounds of a collection of segments
    /// </summary>
    /// <param name="collection">the collection</param>
    /// <returns>the bounds enclosing the collection</returns>
    public static Bounds GetBounds(IEnumerable<DSegment2D> collection)
    {
      if (collection == null)
      {
        // Both a null collection and an empty one return null rather than empty bounds, so callers
        // must check for null.
        return null;
      }
      IEnumerator<DSegment2D> enumerator = collection.GetEnumerator();
      if (!enumerator.MoveNext())
      {
        return null;
      }
      // The first segment's Bounds object is returned as is when there is only one segment. With
      // more segments, Combine builds a new object each time, so the inputs are never changed.
      Bounds bounds = enumerator.Current.Bounds;
      while (enumerator.MoveNext())
      {
        bounds = bounds.Combine(enumerator.Current.Bounds);
      }
      return bounds;
    }
  }
}
