using System;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
    /**<summary>Arc Primitive: a circle record with start and end angles in degrees, counterclockwise.</summary>
    */
    [CLSCompliant(false)]
    public class DXFArc : DXFCircle
    {
        public static string StartAngleCODE = " 50";
        public static string EndAngleCODE = " 51";
        /// <summary>
        /// The "new" hides the circle's HEADERCODE, so DXFCircle's constructor still passes
        /// "CIRCLE" to the base, and this class must set its own header afterwards.
        /// </summary>
        public static new string HEADERCODE = "ARC";

        private bool _hasStartAngle;
        private double _StartAngle;
        private bool _hasEndAngle;
        private double _EndAngle;

        public DXFArc()
        {
            // This runs after the circle constructor has set the header to CIRCLE and replaces it
            // with ARC. Moving this call before the base constructor would leave the entity named
            // CIRCLE.
            this.setHeader(HEADERCODE);
            this._hasStartAngle = false;
            this._hasEndAngle = false;
        }
        // StartAngle
        public bool hasStartAngle()
        {
            return this._hasStartAngle;
        }
        public double getStartAngle()
        {
            return this._StartAngle;
        }
        public void setStartAngle(double val)
        {
            this._hasStartAngle = true;
            this._StartAngle = val;
            this.dxfFresh = false;
        }
        public string getStartAngleDXF()
        {
            if (this._hasStartAngle == false) { return ""; }
            return StartAngleCODE + "\n" + this._StartAngle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
        }
        // EndAngle
        public bool hasEndAngle()
        {
            return this._hasEndAngle;
        }
        public double getEndAngle()
        {
            return this._EndAngle;
        }
        public void setEndAngle(double val)
        {
            this._hasEndAngle = true;
            this._EndAngle = val;
            this.dxfFresh = false;
        }
        public string getEndAngleDXF()
        {
            if (this._hasEndAngle == false) { return ""; }
            return EndAngleCODE + "\n" + this._EndAngle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
        }

        /**<summary>Gets the bounds of the swept part of the circle, flat at the centre height.</summary>
		 * <returns>Bounds.</returns>
		 */
        public override Bounds Bounds
        {
            get
            {
                // The angles are stored in degrees but passed as radians. Example: 90 degrees
                // gives about 1.5708. An unset angle reads as zero.
                double start = this._StartAngle * Math.PI / 180.0;
                double end = this._EndAngle * Math.PI / 180.0;
                Bounds b = new DArc2D(new DPoint2D(this.getCentreX(), this.getCentreY()), this.getRadius(), start, end, true).Bounds;
                // Only X and Y come from the arc. Z is the centre height on both corners, which is
                // zero when no Z was set.
                return new Bounds(b.XMin, b.YMin, this.getCentreZ(), b.XMax, b.YMax, this.getCentreZ());
            }
        }

        /// <summary>
        /// The circle's groups (centre, radius) come first, then the start and end angles.
        /// </summary>
        protected override string getExtendedDXF()
        {
            return base.getExtendedDXF() + this.getStartAngleDXF() + this.getEndAngleDXF();
        }
    }
}
