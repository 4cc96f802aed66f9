using System;

namespace ArtGeometry
{
    /// <summary>
    /// A straight segment in z = 0. Its bounds are cached and cleared by the P1/P2 setters.
    /// </summary>
    [Serializable]
    public partial class DLine2D : DSegment2D
    {
        private Bounds _bounds;

        /// <summary>
        /// Returns true if the passed point is on the line
        /// </summary>
        public bool IsOnLine(DPoint2D point)
        {
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }
            // Exact zero test on a cross product, so rounding makes most points computed off the
            // line test false.
            return (this.LocateFn(point) == 0.0);
        }

        /// <summary>
        /// Returns true if the passed point is to the left of the line when
        /// aligned from P1 to P2
        /// </summary>
        public bool IsLeftOfLine(DPoint2D point)
        {
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }
            return (this.LocateFn(point) > 0.0);
        }

        /// <summary>
        /// Same as IsLeftOfLine but includes the result where the points are on the line.
        /// </summary>
        public bool IsLeftOfOrOnLine(DPoint2D point)
        {
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }
            return (this.LocateFn(point) >= 0.0);
        }

        /// <summary>
        /// Returns the displacement  between P1 and P2.
        /// </summary>
        public Vector2D Displacement
        {
            get
            {
                return this.P2.ToVector2D().Minus(this.P1.ToVector2D());
            }
        }

        /// <summary>
        /// Returns the position of line.
        /// </summary>
        public Vector2D Position
        {
            get
            {
                return this.P1.ToVector2D();
            }
        }

        /// <summary>
        /// Default constructor - Initialises P1 and P2.
        /// </summary>
        public DLine2D()
        {

        }

        /// <summary>
        /// Constructs a copy of the given line.
        /// </summary>
        public DLine2D(DLine2D line)
        {
            if (line == null)
            {
                throw new ArgumentNullException("line");
            }
            this.P1 = new DPoint2D(line.P1);
            this.P2 = new DPoint2D(line.P2);
        }

        /// <summary>
        /// Constructs a line from the two specified points.
        /// </summary>
        public DLine2D(DPoint2D point1, DPoint2D point2)
        {
            if (point1 == null)
            {
                throw new ArgumentNullException("point1");
            }
            if (point2 == null)
            {
                throw new ArgumentNullException("point2");
            }
            this.P1 = new DPoint2D(point1);
            this.P2 = new DPoint2D(point2);
        }

        /// <summary>
        /// Constructs a line from the two specified points.
        /// </summary>
        public DLine2D(double x1, double y1, double x2, double y2)
        {
            this.P1 = new DPoint2D(x1, y1);
            this.P2 = new DPoint2D(x2, y2);
        }

        /// <summary>
        /// Gets the bounds of the line
        /// </summary>
        public override Bounds Bounds
        {
            get
            {
                // Cached until P1 or P2 is reassigned. Changing a point's coordinates in place, as
                // Move does, leaves the cache unchanged.
                if (this._bounds == null)
                {
                    this._bounds = new Bounds(Math.Min(this.P1.X, this.P2.X), Math.Min(this.P1.Y, this.P2.Y),
                        0, Math.Max(this.P1.X, this.P2.X), Math.Max(this.P1.Y, this.P2.Y), 0);
                }
                return this._bounds;
            }
        }

        /// <summary>
        /// Returns the relative position of point to a line.
        /// </summary>
        private double LocateFn(DPoint2D point)
        {
            if (point == null)
            {
                throw new ArgumentNullException("point");
            }
            Vector2D dir = this.Displacement;
            Vector2D vec = point.ToVector2D().Minus(this.P1.ToVector2D());
            // Cross product of the direction with the offset from P1. Positive is to the left when
            // facing from P1 to P2; for example the line (0,0)->(1,0) with the point (0,1) gives
            // 1.
            return dir.X * vec.Y - dir.Y * vec.X;
        }

        /// <summary>
        /// Checks that a point which has already been established 
        /// to be on the line is within the length of the line
        /// </summary>
        public bool IsWithinLength(DPoint2D point)
        {
            // Checks that the projection falls between P1 and P2, ends included. It does not check
            // distance from the line.
            Vector2D pt = point.ToVector2D();
            Vector2D v = this.Displacement;
            Vector2D tmp1 = pt.Minus(this.P1.ToVector2D());
            if (tmp1.Dot(v) >= 0.0)
            {
                Vector2D tmp2 = this.P2.ToVector2D();
                return (tmp2.Minus(pt).Dot(v) >= 0.0);
            }
            return false;
        }

        /// <summary>
        /// Start point of the line.
        /// </summary>
        public override DPoint2D P1
        {
            get
            {
                return base.P1;
            }
            set
            {
                this._bounds = null;
                base.P1 = value;
            }

        }

        /// <summary>
        /// End point of the line.
        /// </summary>
        public override DPoint2D P2
        {
            get
            {
                return base.P2;
            }
            set
            {
                this._bounds = null;
                base.P2 = value;
            }
        }

        /// <summary>
        /// Translates the segment by the given values.
        /// </summary>
        public override DSegment2D Translate(double dx, double dy)
        {
            DLine2D out2D = new DLine2D(new DPoint2D(this.P1.X + dx, this.P1.Y + dy), new DPoint2D(this.P2.X + dx, this.P2.Y + dy));
            if (this._bounds != null)
            {
                // Copies the cached bounds shifted by the same offsets, which match bounds
                // computed from the new points.
                out2D._bounds = new Bounds(this._bounds.XMin + dx, this._bounds.YMin + dy, 0.0, this._bounds.XMax + dx, this._bounds.YMax + dy, 0.0);
            }
            return out2D;
        }

        public override Vector2D Tangent1()
        {
            // Points back from P1 away from the line, the reverse of Tangent2. A zero-length line
            // gives a direction that cannot be normalised.
            Vector2D n = this.Displacement;
            return n.Normalized().Negate();
        }

        public override Vector2D Tangent2()
        {
            return this.Displacement.Normalized();
        }

        public override string ToString()
        {
            return this.P1 + "->" + this.P2;
        }
    }

    /// <summary>
    /// Line with heights stored at each end. The inherited 2D members, such as the endpoint tests,
    /// ignore z.
    /// </summary>
    [Serializable]
    public partial class DLine3D : DLine2D
    {
        private double z1;
        private double z2;

        public new Vector3D Displacement
        {
            get
            {
                return this.P23D.ToVector3D().Minus(this.P13D.ToVector3D());
            }
        }

        public new Vector3D Position
        {
            get
            {
                return this.P13D.ToVector3D();
            }
        }

        public override double Z1
        {
            get { return this.z1; }
            set { this.z1 = value; }
        }

        public override double Z2
        {
            get { return this.z2; }
            set { this.z2 = value; }
        }

        public DLine3D()
        {
            // Sets the points through P13D/P23D so the heights are stored alongside X and Y.
            this.P13D = new DPoint3D();
            this.P23D = new DPoint3D();
        }

        public DLine3D(DLine3D other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }
            this.P13D = new DPoint3D(other.P13D);
            this.P23D = new DPoint3D(other.P23D);
        }

        public DLine3D(DPoint3D point1, DPoint3D point2)
        {
            this.P13D = new DPoint3D(point1);
            this.P23D = new DPoint3D(point2);
        }

        /// <summary>
        /// Constructs a line from the two specified points.
        /// </summary>
        public DLine3D(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            this.P13D = new DPoint3D(x1, y1, z1);
            this.P23D = new DPoint3D(x2, y2, z2);
        }

        public override Bounds Bounds
        {
            get
            {
                // Built on every call from the cached 2D bounds, so a change of height is always
                // reflected.
                Bounds q = new Bounds(base.Bounds.XMin, base.Bounds.YMin, 
                    Math.Min(this.Z1, this.Z2), base.Bounds.XMax, base.Bounds.YMax, 
                    Math.Max(this.Z1, this.Z2));

                return q;
            }
        }

        public override string ToString()
        {
            return this.P13D + "->" + this.P23D;
        }

    }
}
