/*
 * Models a DXF LINE entity as two endpoints, storing each of the six coordinates with a flag that
 * records whether it was ever set. Each setter marks its value present and clears the inherited
 * dxfFresh flag. Each get...DXF method renders a present value as a group-code line followed by a
 * value line, or returns an empty string when the value is absent. getExtendedDXF joins those
 * pieces in point order, and Bounds derives an axis-aligned box from the stored endpoints.
 */
namespace ArtManagedLibrary.OldDXF
{
	using System;
	using System.Windows.Forms;
	
	using ArtManagedLibrary.OldDXF;
	using ArtGeometry;

	[System.CLSCompliant(false)]
	public class DXFLine : DXFEntity
	{
		/// <summary>
		/// Group codes are padded with leading spaces to three characters; 10, 20 and 30 belong to
		/// the first endpoint and 11, 21 and 31 to the second.
		/// </summary>
		public static string X1CODE = " 10";
		public static string X2CODE = " 11";
		public static string Y1CODE = " 20";
		public static string Y2CODE = " 21";
		public static string Z1CODE = " 30";
		public static string Z2CODE = " 31";

		public static string HEADERCODE = "LINE";

		/// <summary>
		/// Each _has flag pairs with the value below it; the getters return the value even when its
		/// flag is false, and the value is then the default 0.
		/// </summary>
		private bool _hasX1;
		private double _X1;
		private bool _hasX2;
		private double _X2;
		private bool _hasY1;
		private double _Y1;
		private bool _hasY2;
		private double _Y2;
		private bool _hasZ1;
		private double _Z1;
		private bool _hasZ2;
		private double _Z2;

		public bool hasX1()
		{
			return this._hasX1;
		}

		public double getX1()
		{
			return this._X1;
		}

		/// <summary>
		/// Setting one coordinate leaves the others untouched, so an endpoint can be only partly
		/// specified and its missing parts are simply not written.
		/// </summary>
		public void setX1(double val)
		{
			this._hasX1 = true;
			this._X1 = val;
			this.dxfFresh = false;
		}

		/// <summary>
		/// For X1 = 2.5 this returns the lines " 10" and "2.5", each ending in a newline; an unset
		/// X1 contributes nothing.
		/// </summary>
		public string   getX1DXF()
		{
			if (!this._hasX1)
				return "";
			// ToString uses the invariant culture, so the decimal separator is always a period
			// whatever the machine's settings.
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

		public bool hasZ1()
		{
			return this._hasZ1;
		}

		public double getZ1()
		{
			return this._Z1;
		}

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

		public override Bounds Bounds 
		{
			get 
			{
				// Only Z1's flag chooses the 3-D box, so an unset Z2 then counts as 0. Example:
				// X1=5, X2=2, Y1=1, Y2=4 with no Z gives min (2,1,0) and max (5,4,0).
				if (this.hasZ1())
					return new Bounds(
						Math.Min(_X1, _X2),
						Math.Min(_Y1, _Y2),
						Math.Min(_Z1, _Z2),
						Math.Max(_X1, _X2),
						Math.Max(_Y1, _Y2),
						Math.Max(_Z1, _Z2));
				else
					return new Bounds(
						Math.Min(_X1, _X2),
						Math.Min(_Y1, _Y2),
						0,
						Math.Max(_X1, _X2),
						Math.Max(_Y1, _Y2),
						0);
			}
		}

		/// <summary>
		/// All flags start false, so a new line renders no coordinates and its Bounds is the zero
		/// box at the origin until setters are called.
		/// </summary>
		public DXFLine():
		base(HEADERCODE)
		{

			this._hasX1 = false;
			this._hasX2 = false;
			this._hasY1 = false;
			this._hasY2 = false;
			this._hasZ1 = false;
			this._hasZ2 = false;
		}

		protected override string   getExtendedDXF()
		{
			string res;

			// Emits X1, Y1, Z1 and then X2, Y2, Z2, skipping unset values, so a flat line writes
			// only four code/value pairs.
			res = getX1DXF()
				+ getY1DXF()
				+ getZ1DXF()
				+ getX2DXF()
				+ getY2DXF()
				+ getZ2DXF();

			return res;
		}
	}
}
