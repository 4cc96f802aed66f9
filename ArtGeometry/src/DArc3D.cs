/*
 * Extends the 2D arc with one constant height. Every plane computation is inherited, Z1 and Z2
 * both report Height, and the bounds take the inherited XY box with Height as both Z limits. Each
 * constructor forwards to the matching DArc2D constructor and then stores the height.
 */
using System;

namespace ArtGeometry
{
    [Serializable]
    public class DArc3D : DArc2D
    {
        /// <summary>
        /// Single Z value for the whole arc; the parameterless constructor leaves it at 0.
        /// </summary>
        private double _height;

        public DArc3D(DPoint2D point1, DPoint2D point2, double bulge, double height)
            : base(point1, point2, bulge)
        {
            this.Height = height;
        }

        public DArc3D(DPoint2D centre, double radius, double startAngleRadians, double endAngleRadians, bool counterclockwise, double height)
            : base(centre, radius, startAngleRadians, endAngleRadians, counterclockwise)
        {
            this.Height = height;
        }

        public DArc3D(DPoint2D centre, DPoint2D point1, DPoint2D point2, bool counterclockwise, double height)
            : base(centre, point1, point2, counterclockwise)
        {
            this.Height = height;
        }

        public DArc3D(DPoint2D centre, double radius, double startAngleRadians, double inclAngleRadians, double height)
            : base(centre, radius, startAngleRadians, inclAngleRadians)
        {
            this.Height = height;
        }

        public DArc3D(DArc2D arc, double height)
            : base(arc)
        {
            this.Height = height;
        }

        public DArc3D(DArc3D arc)
            : base(arc)
        {
            if (arc == null)
            {
                throw new ArgumentNullException("arc");
            }
            this.Height = arc.Height;
        }

        public DArc3D()
            : base()
        {
        }


        public double Height
        {
            get { return _height; }
            set { _height = value; }
        }

        #region DSegment3D
        public override double Z1
        {
            get { return Height; }
            // Z1 writes the shared height, while Z2 writes are ignored, so setting Z2 alone never
            // changes the arc.
            set { Height = value; }
        }

        public override double Z2
        {
            get { return Height; }
            set { }// assume uniform height throughout the arc
        }
        #endregion

        public override Bounds Bounds
        {
            get
            {
                // XY limits come from the cached 2D bounds and both Z limits are Height; a new
                // Bounds is built on every call rather than cached.
                Bounds b = new Bounds(base.Bounds.XMin, base.Bounds.YMin, Height,
                                  base.Bounds.XMax, base.Bounds.YMax, Height);
                return b;
            }
        }
    }
}
