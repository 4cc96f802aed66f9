using ArtDataSet;
using ArtGeometry;

namespace ArtToolPath
{
    /// <summary>
    /// Used by tool path segment enumeration inside shape class shapedata., each segment outputs one of these
    /// </summary>
    public class ArrowArcAngle
    {
        /// <summary>
        /// Plain data holder. Setters store values as given with no range check, so angles keep the
        /// caller's unit and sign. Centre reads and writes the arc point field.
        /// </summary>
        private DPoint2D m_ArcPoint;
        private double m_ArcStartAngle;
        private double m_ArcIncludedAngle;

        /// <summary>
        /// Gets or sets the arc point.
        /// </summary>
        /// <value>The arc point.</value>
        public DPoint2D Centre
        {
            get { return m_ArcPoint; }
            set { m_ArcPoint = value; }
        }

        /// <summary>
        /// Gets or sets the arc start angle.
        /// </summary>
        /// <value>The arc start angle.</value>
        public double StartAngle
        {
            get { return m_ArcStartAngle; }
            set { m_ArcStartAngle = value; }
        }

        /// <summary>
        /// Gets or sets the arc included angle.
        /// </summary>
        /// <value>The arc included angle.</value>
        public double IncludedAngle
        {
            get { return m_ArcIncludedAngle; }
            set { m_ArcIncludedAngle = value; }
        }
    }

}
