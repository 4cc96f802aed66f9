/*
 * Models a DXF TRACE entity with up to four corner points, storing each coordinate as a presence
 * flag plus a value. Setters mark a value present and clear the inherited dxfFresh flag. The
 * per-coordinate DXF methods render a present value as a group-code line and a value line.
 * getExtendedDXF writes the corners in order, and Bounds builds an axis-aligned box from three or
 * four corners.
 */
namespace ArtManagedLibrary.OldDXF
{
	using System;
	using System.Windows.Forms;
	using ArtGeometry;

	[System.CLSCompliant(false)]
	public class DXFTrace : DXFEntity
	{
		/// <summary>
		/// The last digit of each code selects the corner: 10 to 13 are the four X values, 20 to 23
		/// the Y values and 30 to 33 the Z values.
		/// </summary>
		public static string X1CODE = " 10";
		public static string X2CODE = " 11";
		public static string X3CODE = " 12";
		public static string X4CODE = " 13";
		public static string Y1CODE = " 20";
		public static string Y2CODE = " 21";
		public static string Y3CODE = " 22";
		public static string Y4CODE = " 23";
		public static string Z1CODE = " 30";
		public static string Z2CODE = " 31";
		public static string Z3CODE = " 32";
		public static string Z4CODE = " 33";

		public static string HEADERCODE = "TRACE";

		/// <summary>
		/// A value read while its flag is false is 0, and Bounds still includes it.
		/// </summary>
		private bool _hasX1;
		private double _X1;
		private bool _hasX2;
		private double _X2;
		private bool _hasX3;
		private double _X3;
		private bool _hasX4;
		private double _X4;
		private bool _hasY1;
		private double _Y1;
		private bool _hasY2;
		private double _Y2;
		private bool _hasY3;
		private double _Y3;
		private bool _hasY4;
		private double _Y4;
		private bool _hasZ1;
		private double _Z1;
		private bool _hasZ2;
		private double _Z2;
		private bool _hasZ3;
		private double _Z3;
		private bool _hasZ4;
		private double _Z4;

		public bool hasX1()
		{
			return this._hasX1;
		}

		public double getX1()
		{
			return this._X1;
		}

		/// <summary>
		/// Setting one coordinate leaves every other flag untouched, so a corner can be only partly
		/// specified.
		/// </summary>
		public void setX1(double val)
		{
			this._hasX1 = true;
			this._X1 = val;
			this.dxfFresh = false;
		}

		/// <summary>
		/// For X1 = 2.5 this returns the lines " 10" and "2.5", each followed by a newline; an
		/// unset X1 gives an empty string.
		/// </summary>
		public string   getX1DXF()
		{
			if (!this._hasX1)
				return "";
			return X1CODE + "\n" + this._X1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasX2()
		{
			return this._hasX2;
		}

		public double getX2()
		{
			return this._X2;
		}

		public void setX2(double val)
		{
			this._hasX2 = true;
			this._X2 = val;
			this.dxfFresh = false;
		}

		public string   getX2DXF()
		{
			if (!this._hasX2)
				return "";
			return X2CODE + "\n" + this._X2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasX3()
		{
			return this._hasX3;
		}

		public double getX3()
		{
			return this._X3;
		}

		public void setX3(double val)
		{
			this._hasX3 = true;
			this._X3 = val;
			this.dxfFresh = false;
		}

		public string   getX3DXF()
		{
			if (!this._hasX3)
				return "";
			return X3CODE + "\n" + this._X3.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasX4()
		{
			return this._hasX4;
		}

		public double getX4()
		{
			return this._X4;
		}

		/// <summary>
		/// Setting X4 switches Bounds to four corners even when Y4 was never set, in which case Y4
		/// counts as 0.
		/// </summary>
		public void setX4(double val)
		{
			this._hasX4 = true;
			this._X4 = val;
			this.dxfFresh = false;
		}

		public string   getX4DXF()
		{
			if (!this._hasX4)
				return "";
			return X4CODE + "\n" + this._X4.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasY1()
		{
			return this._hasY1;
		}

		public double getY1()
		{
			return this._Y1;
		}

		public void setY1(double val)
		{
			this._hasY1 = true;
			this._Y1 = val;
			this.dxfFresh = false;
		}

		public string   getY1DXF()
		{
			if (!this._hasY1)
				return "";
			return Y1CODE + "\n" + this._Y1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasY2()
		{
			return this._hasY2;
		}

		public double getY2()
		{
			return this._Y2;
		}

		public void setY2(double val)
		{
			this._hasY2 = true;
			this._Y2 = val;
			this.dxfFresh = false;
		}

		public string   getY2DXF()
		{
			if (!this._hasY2)
				return "";
			return Y2CODE + "\n" + this._Y2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasY3()
		{
			return this._hasY3;
		}

		public double getY3()
		{
			return this._Y3;
		}

		public void setY3(double val)
		{
			this._hasY3 = true;
			this._Y3 = val;
			this.dxfFresh = false;
		}

		public string   getY3DXF()
		{
			if (!this._hasY3)
				return "";
			return Y3CODE + "\n" + this._Y3.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasY4()
		{
			return this._hasY4;
		}

		public double getY4()
		{
			return this._Y4;
		}

		public void setY4(double val)
		{
			this._hasY4 = true;
			this._Y4 = val;
			this.dxfFresh = false;
		}

		public string   getY4DXF()
		{
			if (!this._hasY4)
				return "";
			return Y4CODE + "\n" + this._Y4.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasZ1()
		{
			return this._hasZ1;
		}

		public double getZ1()
		{
			return this._Z1;
		}

		/// <summary>
		/// Setting Z1 makes Bounds take Z from all the corners in use, reading any unset Z2, Z3 or
		/// Z4 as 0.
		/// </summary>
		public void setZ1(double val)
		{
			this._hasZ1 = true;
			this._Z1 = val;
			this.dxfFresh = false;
		}

		public string   getZ1DXF()
		{
			if (!this._hasZ1)
				return "";
			return Z1CODE + "\n" + this._Z1.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasZ2()
		{
			return this._hasZ2;
		}

		public double getZ2()
		{
			return this._Z2;
		}

		public void setZ2(double val)
		{
			this._hasZ2 = true;
			this._Z2 = val;
			this.dxfFresh = false;
		}

		public string   getZ2DXF()
		{
			if (!this._hasZ2)
				return "";
			return Z2CODE + "\n" + this._Z2.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasZ3()
		{
			return this._hasZ3;
		}

		public double getZ3()
		{
			return this._Z3;
		}

		public void setZ3(double val)
		{
			this._hasZ3 = true;
			this._Z3 = val;
			this.dxfFresh = false;
		}

		public string   getZ3DXF()
		{
			if (!this._hasZ3)
				return "";
			return Z3CODE + "\n" + this._Z3.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasZ4()
		{
			return this._hasZ4;
		}

		public double getZ4()
		{
			return this._Z4;
		}

		public void setZ4(double val)
		{
			this._hasZ4 = true;
			this._Z4 = val;
			this.dxfFresh = false;
		}

		public string   getZ4DXF()
		{
			if (!this._hasZ4)
				return "";
			return Z4CODE + "\n" + this._Z4.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public override Bounds Bounds 
		{
			get 
			{
				double minX;
				double minY;
				double minZ;
				double maxX;
				double maxY;
				double maxZ;
				// Only X4's flag decides whether the fourth corner is included; Y4 and Z4 follow
				// that choice even if they are unset.
				if (this.hasX4())
				{
					// Example: X values 0, 4, 4, 0 and Y values 0, 0, 2, 2 give minX 0, maxX 4,
					// minY 0 and maxY 2.
					minX = Math.Min(Math.Min(_X1, _X2), Math.Min(_X3, _X4));
					minY = Math.Min(Math.Min(_Y1, _Y2), Math.Min(_Y3, _Y4));
					maxX = Math.Max(Math.Max(_X1, _X2), Math.Max(_X3, _X4));
					maxY = Math.Max(Math.Max(_Y1, _Y2), Math.Max(_Y3, _Y4));
					// Only Z1's flag decides whether Z enters the box; without it the box lies
					// flat at Z 0.
					if (this.hasZ1())
					{
						minZ = Math.Min(Math.Min(_Z1, _Z2), Math.Min(_Z3, _Z4));
						maxZ = Math.Max(Math.Max(_Z1, _Z2), Math.Max(_Z3, _Z4));
					}
					else
					{
						minZ = 0;
						maxZ = 0;
					}
				}
				else
				{
					// In the three-corner case the fourth corner is ignored, so X1 to X3 of 1, 5
					// and 3 give minX 1 and maxX 5.
					minX = Math.Min(Math.Min(_X1, _X2), _X3);
					minY = Math.Min(Math.Min(_Y1, _Y2), _Y3);
					maxX = Math.Max(Math.Max(_X1, _X2), _X3);
					maxY = Math.Max(Math.Max(_Y1, _Y2), _Y3);
					if (this.hasZ1())
					{
						minZ = Math.Min(Math.Min(_Z1, _Z2), _Z3);
						maxZ = Math.Max(Math.Max(_Z1, _Z2), _Z3);
					}
					else
					{
						minZ = 0;
						maxZ = 0;
					}
				}
				return new ArtGeometry.Bounds(minX, minY, minZ, maxX, maxY, maxZ);
			}
		}

		/// <summary>
		/// All twelve flags start false, so a new trace renders nothing and its Bounds is the zero
		/// box at the origin.
		/// </summary>
		public DXFTrace():
		base(HEADERCODE)
		{

			this._hasX1 = false;
			this._hasX2 = false;
			this._hasX3 = false;
			this._hasX4 = false;
			this._hasY1 = false;
			this._hasY2 = false;
			this._hasY3 = false;
			this._hasY4 = false;
			this._hasZ1 = false;
			this._hasZ2 = false;
			this._hasZ3 = false;
			this._hasZ4 = false;
		}

		protected override string   getExtendedDXF()
		{
			string res;

			// Each corner is written as X, Y, Z before the next corner starts; absent values are
			// skipped, so a flat four-corner trace writes eight code/value pairs.
			res = getX1DXF()
				+ getY1DXF()
				+ getZ1DXF()
				+ getX2DXF()
				+ getY2DXF()
				+ getZ2DXF()
				+ getX3DXF()
				+ getY3DXF()
				+ getZ3DXF()
				+ getX4DXF()
				+ getY4DXF()
				+ getZ4DXF();

			return res;
		}
	}
}
