/*
 * Holds a POINT entity's X, Y and Z coordinates and an orientation value, each paired with a flag
 * that records whether it was set, and renders them as DXF group-code and value line pairs. Each
 * setter stores the value, raises its flag and clears the inherited dxfFresh flag. getExtendedDXF
 * concatenates the fragments in code order 10, 20, 30, 50 and leaves out unset fields. Bounds
 * reports a box of zero size at the point.
 */
using System;
using System.Windows;
using ArtGeometry;

namespace ArtManagedLibrary.OldDXF
{
    /**<summary>Point Primitive. can contain X,Y,Z, part of block def</summary>
    */
    [CLSCompliant(false)]
    public class DXFPoint : DXFEntity
    {
        /// <summary>
        /// Each code has a leading space that fills it to three characters. Codes 10, 20 and 30 are
        /// the coordinates and 50 is the orientation value.
        /// </summary>
        public static string XCODE = " 10";
        public static string YCODE = " 20";
        public static string ZCODE = " 30";
        public static string PdModeOrientationCODE = " 50";
        public static string HEADERCODE = "POINT";

        /// <summary>
        /// A false flag means the matching double keeps its default 0 and is not written to the DXF
        /// output.
        /// </summary>
        private bool _hasX;
        private double _X;
        private bool _hasY;
        private double _Y;
        private bool _hasZ;
        private double _Z;
        private bool _hasPdModeOrientation;
        private double _PdModeOrientation;
        public DXFPoint()
            : base(HEADERCODE)
        {
            this._hasX = false;
            this._hasY = false;
            this._hasZ = false;
            this._hasPdModeOrientation = false;
        }
        // X
        public bool hasX()
        {
            return this._hasX;
        }
        public double getX()
        {
            return this._X;
        }
        public void setX(double val)
        {
            this._hasX = true;
            this._X = val;
            // Clears the inherited dxfFresh flag, as every setter in this class does.
            this.dxfFresh = false;
        }
        public string getXDXF()
        {
            if (this._hasX == false) { return ""; }
            // The invariant culture keeps a period as the decimal separator, so 1.5 is written as
            // '1.5' whatever the system locale.
            return XCODE + "\n" + this._X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
        }
        // Y
        public bool hasY()
        {
            return this._hasY;
        }
        public double getY()
        {
            return this._Y;
        }
        public void setY(double val)
        {
            this._hasY = true;
            this._Y = val;
            this.dxfFresh = false;
        }
        public string getYDXF()
        {
            if (this._hasY == false) { return ""; }
            return YCODE + "\n" + this._Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
        }
        // Z
        public bool hasZ()
        {
            return this._hasZ;
        }
        public double getZ()
        {
            return this._Z;
        }
        public void setZ(double val)
        {
            this._hasZ = true;
            this._Z = val;
            this.dxfFresh = false;
        }
        public string getZDXF()
        {
            if (this._hasZ == false) { return ""; }
            return ZCODE + "\n" + this._Z.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
        }
        // PdModeOrientation
        public bool hasPdModeOrientation()
        {
            return this._hasPdModeOrientation;
        }
        public double getPdModeOrientation()
        {
            return this._PdModeOrientation;
        }
        public void setPdModeOrientation(double val)
        {
            this._hasPdModeOrientation = true;
            this._PdModeOrientation = val;
            this.dxfFresh = false;
        }
        public string getPdModeOrientationDXF()
        {
            if (this._hasPdModeOrientation == false) { return ""; }
            return PdModeOrientationCODE + "\n" + this._PdModeOrientation.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n";
        }
        /**<summary>Gets the bounds.</summary>
		 * <returns>Bounds.</returns>
		 */
        public override Bounds Bounds
        {
            get
            {
                // The minimum and maximum corners coincide, so the box has zero size. An unset X
                // or Y counts as 0; for example, a point with only X = 4 gives the box (4, 0,
                // 0)-(4, 0, 0).
                if (this.hasZ())
                {
                    return new Bounds(
                        this._X,
                        this._Y,
                        this._Z,
                        this._X,
                        this._Y,
                        this._Z);
                }
                // Without a Z value the point sits on the Z = 0 plane.
                return new Bounds(
                    this._X,
                    this._Y,
                    0,
                    this._X,
                    this._Y,
                    0);
            }
        }
        protected override string getExtendedDXF()
        {
            // Each fragment ends in a newline, so concatenation gives alternating code and value
            // lines. With only X = 1 and Y = 2 set, the result is ' 10\n1\n 20\n2\n'.
            return
                // X
                this.getXDXF() +
                // Y
                this.getYDXF() +
                // Z
                this.getZDXF() +
                // PdModeOrientation
                this.getPdModeOrientationDXF();
        }
    }
}
