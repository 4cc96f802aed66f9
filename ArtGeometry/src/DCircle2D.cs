using System;

namespace ArtGeometry
{
  /// <summary>
  /// DCircle2D is a circle in two-dimensional space\n
  /// <c>new DCircle2D( 0, 0, 5 );</c>
  /// </summary>
  public partial class DCircle2D
  {
    #region " Construction and Finalisation "

    /// <summary>
    /// Standard constructor
    /// </summary>
    public DCircle2D()
    {
      _centre = new DPoint2D(0.0, 0.0);
      _radius = 0.0;
      // A default circle gets default Bounds rather than bounds computed from its zero centre and
      // radius.
      _bounds = new Bounds();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="centreX">the X coordinate of the centre</param>
    /// <param name="centreY">the Y coordinate of the centre</param>
    /// <param name="radius">the radius</param>
    public DCircle2D(double centreX, double centreY, double radius)
    {
      _centre = new DPoint2D(centreX, centreY);
      _radius = radius;
      // The box spans centre plus or minus the radius in X and Y, with Z fixed at 0. Example:
      // centre (1,2) and radius 3 give X from -2 to 4 and Y from -1 to 5. A negative radius is not
      // rejected and gives min values above max values.
      _bounds = new Bounds(_centre.X - _radius, _centre.Y - _radius, 0.0, _centre.X + _radius, _centre.Y + _radius, 0.0);
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="centre">the position of the circle centre</param>
    /// <param name="radius">the radius</param>
    public DCircle2D(DPoint2D centre, double radius)
    {
      if (centre == null)
      {
        throw new ArgumentNullException("centre");
      }
      // The centre is copied, so changing the caller's point later does not move the circle.
      _centre = new DPoint2D(centre);
      _radius = radius;
      _bounds = new Bounds(_centre.X - _radius, _centre.Y - _radius, 0.0, _centre.X + _radius, _centre.Y + _radius, 0.0);
    }

    /// <summary>
    /// Copy constructor
    /// </summary>
    /// <param name="circle">the circle to copy</param>
    public DCircle2D(DCircle2D circle)
    {
      if (circle == null)
      {
        throw new ArgumentNullException("circle");
      }
      // The centre reference is shared with the source circle rather than copied, while the bounds
      // are copied.
      _centre = circle.Centre;
      _radius = circle.Radius;
      _bounds = new Bounds(circle.Bounds);
    }
    #endregion

    #region " Private Members "
    private DPoint2D _centre;
    private double _radius;
    private Bounds _bounds;
    #endregion

    #region " Public Accessors "

    /// <summary>
    /// The position of the circle centre
    /// </summary>
    public DPoint2D Centre
    {
      get { return _centre; }
    }

    /// <summary>
    /// The circle radius
    /// </summary>
    public double Radius
    {
      get { return _radius; }
    }

    /// <summary>
    /// The bounding box
    /// </summary>
    public Bounds Bounds
    {
      get { return _bounds; }
    }

    #endregion
  }
}
