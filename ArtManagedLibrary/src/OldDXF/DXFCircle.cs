/*
 * Holds a CIRCLE entity's centre and radius, each paired with a flag that records whether it was
 * ever set, and turns them into DXF group-code and value line pairs. Each setter stores the value,
 * raises its flag and clears the inherited dxfFresh flag. getExtendedDXF joins the per-field
 * fragments in group-code order 10, 20, 30, 40 and skips unset fields. Bounds derives an
 * axis-aligned box from the centre and radius.
 */
using System;
using System.Globalization;
using System.Windows;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
    /**<summary>Circle Primitive. can contain radius, part of block def</summary>
    */
    [CLSCompliant(false)]
    public class DXFCircle : DXFEntity
    {
        /// <summary>
        /// Each group code has a leading space that pads it to three characters. Code 40 carries
        /// the radius, and 10, 20 and 30 carry the centre X, Y and Z.
        /// </summary>
        public static string RadiusCODE = " 40";
        public static string CentreXCODE = " 10";
        public static string CentreYCODE = " 20";
        public static string CentreZCODE = " 30";
        public static string HEADERCODE = "CIRCLE";

        /// <summary>
        /// Each has-flag tells an unset value apart from an explicit zero. The matching double
        /// stays at its default 0 until its setter runs.
        /// </summary>
        private bool _hasRadius;
        private double _Radius;
        private bool _hasCentreX;
        private double _CentreX;
        private bool _hasCentreY;
        private double _CentreY;
        private bool _hasCentreZ;
        private double _CentreZ;

        // radius
        public bool hasRadius()
        {
            return this._hasRadius;
        }
        public double getRadius()
        {
            return this._Radius;
        }
        public void setRadius(double val)
        {
            this._hasRadius = true;
            this._Radius = val;
            // Every setter in this class clears the inherited dxfFresh flag after changing a
            // value.
            this.dxfFresh = false;
        }
        public string getRadiusDXF()
        {
            // An unset radius gives an empty string, so the field is left out of the output rather
            // than written as 0.
            if (this._hasRadius == false) { return ""; }
            // ToString uses the invariant culture, so the decimal separator is always a period.
            return RadiusCODE + "\n" + this._Radius.ToString(CultureInfo.InvariantCulture) + "\n";
        }
        // CentreX
        public bool hasCentreX()
        {
            return this._hasCentreX;
        }
        public double getCentreX()
        {
            return this._CentreX;
        }
        public void setCentreX(double val)
        {
            this._hasCentreX = true;
            this._CentreX = val;
            this.dxfFresh = false;
        }
        public string getCentreXDXF()
        {
            if (this._hasCentreX == false) { return ""; }
            return CentreXCODE + "\n" + this._CentreX.ToString(CultureInfo.InvariantCulture) + "\n";
        }
        // CentreY
        public bool hasCentreY()
        {
            return this._hasCentreY;
        }
        public double getCentreY()
        {
            return this._CentreY;
        }
        public void setCentreY(double val)
        {
            this._hasCentreY = true;
            this._CentreY = val;
            this.dxfFresh = false;
        }
        public string getCentreYDXF()
        {
            if (this._hasCentreY == false) { return ""; }
            return CentreYCODE + "\n" + this._CentreY.ToString(CultureInfo.InvariantCulture) + "\n";
        }
        // CentreZ
        public bool hasCentreZ()
        {
            return this._hasCentreZ;
        }
        public double getCentreZ()
        {
            return this._CentreZ;
        }
        public void setCentreZ(double val)
        {
            this._hasCentreZ = true;
            this._CentreZ = val;
            this.dxfFresh = false;
        }
        public string getCentreZDXF()
        {
            if (this._hasCentreZ == false) { return ""; }
            return CentreZCODE + "\n" + this._CentreZ.ToString(CultureInfo.InvariantCulture) + "\n";
        }

        /**<summary>Gets the bounds.</summary>
		 * <returns>Bounds.</returns>
		 */
        public override Bounds Bounds
        {
            get
            {
                // The box is square in X and Y, with a half-width equal to the radius. For centre
                // (5, 2) and radius 3 it runs from (2, -1) to (8, 5). Unset fields count as 0, so
                // a circle with no radius collapses to its centre.
                if (this.hasCentreZ()) {
                    return new Bounds(
                        this._CentreX - this._Radius,
                        this._CentreY - this._Radius,
                        this._CentreZ,
                        this._CentreX + this._Radius,
                        this._CentreY + this._Radius,
                        this._CentreZ);
                } 
                // Without a Z value the box lies flat on the Z = 0 plane.
                return new Bounds(
                    this._CentreX - this._Radius,
                    this._CentreY - this._Radius,
                    0,
                    this._CentreX + this._Radius,
                    this._CentreY + this._Radius,
                    0);
            }
        }
        /// <summary>
        /// Passes CIRCLE as the entity header. All four flags start false, so a new circle emits
        /// none of its own group codes.
        /// </summary>
        public DXFCircle()
            : base(HEADERCODE)
        {
            this._hasRadius = false;
            this._hasCentreX = false;
            this._hasCentreY = false;
            this._hasCentreZ = false;
        }
        protected override string getExtendedDXF()
        {
            // The centre comes before the radius, matching ascending group codes. Each fragment
            // already ends in a newline, so plain concatenation gives alternating code and value
            // lines, e.g. ' 10\n5\n 20\n2\n 40\n3\n' when Z is unset.
            return
                // CentreX
                this.getCentreXDXF() +
                // CentreY
                this.getCentreYDXF() +
                // CentreZ
                this.getCentreZDXF() +
                // Radius
                this.getRadiusDXF();
        }
    }
}
