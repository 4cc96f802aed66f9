/*
 * Models a DXF TEXT entity with fifteen optional values covering position, alignment point, size,
 * string content, style, angles and integer flags. Each value keeps a presence flag; setters mark
 * it present and clear the inherited dxfFresh flag. The per-value DXF methods render a present
 * value as a group-code line followed by a value line. getExtendedDXF concatenates those
 * renderings in a fixed order, and Bounds reports only the insertion point.
 */
namespace ArtManagedLibrary.OldDXF
{
	using System;
	using System.Windows.Forms;
	using ArtGeometry;

	[System.CLSCompliant(false)]
	public class DXFText : DXFEntity
{
		/// <summary>
		/// Codes are padded to three characters, so the one-digit codes 1 and 7 carry two leading
		/// spaces and every group-code line has the same width.
		/// </summary>
		public static string XCODE = " 10";
		public static string YCODE = " 20";
		public static string ZCODE = " 30";
		public static string AlignmentPointXCODE = " 11";
		public static string AlignmentPointYCODE = " 21";
		public static string AlignmentPointZCODE = " 31";
		public static string HeightCODE = " 40";
		public static string TextCODE = "  1";
		public static string TextStyleNameCODE = "  7";
		public static string RelativeXScaleCODE = " 41";
		public static string RotationalAngleCODE = " 50";
		public static string ObliqueAngleCODE = " 51";
		public static string TextGenerationFlagsCODE = " 71";
		public static string HorizontalJustificationCODE = " 72";
		public static string VerticalJustificationCODE = " 73";

		public static string HEADERCODE = "TEXT";

		/// <summary>
		/// Every value has a _has flag; reading a value whose flag is false returns the type
		/// default, which is 0 for numbers and null for the two strings.
		/// </summary>
		private bool _hasX;
		private double _X;
		private bool _hasY;
		private double _Y;
		private bool _hasZ;
		private double _Z;
		private bool _hasAlignmentPointX;
		private double _AlignmentPointX;
		private bool _hasAlignmentPointY;
		private double _AlignmentPointY;
		private bool _hasAlignmentPointZ;
		private double _AlignmentPointZ;
		private bool _hasHeight;
		private double _Height;
		private bool _hasText;
		private string _Text;
		private bool _hasTextStyleName;
		private string _TextStyleName;
		private bool _hasRelativeXScale;
		private double _RelativeXScale;
		private bool _hasRotationalAngle;
		private double _RotationalAngle;
		private bool _hasObliqueAngle;
		private double _ObliqueAngle;
		private bool _hasTextGenerationFlags;
		private int _TextGenerationFlags;
		private bool _hasHorizontalJustification;
		private int _HorizontalJustification;
		private bool _hasVerticalJustification;
		private int _VerticalJustification;

		public bool hasX()
		{
			return this._hasX;
		}

		public double getX()
		{
			return this._X;
		}

		/// <summary>
		/// Setting one coordinate does not touch the others; a point given only X and Y keeps Z
		/// absent and is written without a 30 line.
		/// </summary>
		public void setX(double val)
		{
			this._hasX = true;
			this._X = val;
			this.dxfFresh = false;
		}

		/// <summary>
		/// For X = 1.5 this returns the lines " 10" and "1.5", each ending in a newline; an unset X
		/// returns an empty string.
		/// </summary>
		public string   getXDXF()
		{
			if (!this._hasX)
				return "";
			return XCODE + "\n" + this._X.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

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

		public string   getYDXF()
		{
			if (!this._hasY)
				return "";
			return YCODE + "\n" + this._Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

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

		public string   getZDXF()
		{
			if (!this._hasZ)
				return "";
			return ZCODE + "\n" + this._Z.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasAlignmentPointX()
		{
			return this._hasAlignmentPointX;
		}

		public double getAlignmentPointX()
		{
			return this._AlignmentPointX;
		}

		/// <summary>
		/// The alignment point is stored and written separately from the insertion point, and
		/// setting it never moves X, Y or Z.
		/// </summary>
		public void setAlignmentPointX(double val)
		{
			this._hasAlignmentPointX = true;
			this._AlignmentPointX = val;
			this.dxfFresh = false;
		}

		public string   getAlignmentPointXDXF()
		{
			if (!this._hasAlignmentPointX)
				return "";
			return AlignmentPointXCODE + "\n" + this._AlignmentPointX.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasAlignmentPointY()
		{
			return this._hasAlignmentPointY;
		}

		public double getAlignmentPointY()
		{
			return this._AlignmentPointY;
		}

		public void setAlignmentPointY(double val)
		{
			this._hasAlignmentPointY = true;
			this._AlignmentPointY = val;
			this.dxfFresh = false;
		}

		public string   getAlignmentPointYDXF()
		{
			if (!this._hasAlignmentPointY)
				return "";
			return AlignmentPointYCODE + "\n" + this._AlignmentPointY.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasAlignmentPointZ()
		{
			return this._hasAlignmentPointZ;
		}

		public double getAlignmentPointZ()
		{
			return this._AlignmentPointZ;
		}

		public void setAlignmentPointZ(double val)
		{
			this._hasAlignmentPointZ = true;
			this._AlignmentPointZ = val;
			this.dxfFresh = false;
		}

		public string   getAlignmentPointZDXF()
		{
			if (!this._hasAlignmentPointZ)
				return "";
			return AlignmentPointZCODE + "\n" + this._AlignmentPointZ.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasHeight()
		{
			return this._hasHeight;
		}

		public double getHeight()
		{
			return this._Height;
		}

		/// <summary>
		/// Height is stored as given, including zero or negative values.
		/// </summary>
		public void setHeight(double val)
		{
			this._hasHeight = true;
			this._Height = val;
			this.dxfFresh = false;
		}

		public string   getHeightDXF()
		{
			if (!this._hasHeight)
				return "";
			return HeightCODE + "\n" + this._Height.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasText()
		{
			return this._hasText;
		}

		public string getText()
		{
			return this._Text;
		}

		/// <summary>
		/// A null val still sets the flag; getTextDXF then writes the code followed by an empty
		/// line, because concatenating null yields an empty string.
		/// </summary>
		public void setText(string val)
		{
			this._hasText = true;
			this._Text = val;
			this.dxfFresh = false;
		}

		public string   getTextDXF()
		{
			if (!this._hasText)
				return "";
			// The string is written exactly as given, so a newline inside it would spread the
			// value over more than one output line.
			return TextCODE + "\n" + this._Text + "\n" ;
		}

		public bool hasTextStyleName()
		{
			return this._hasTextStyleName;
		}

		public string getTextStyleName()
		{
			return this._TextStyleName;
		}

		public void setTextStyleName(string val)
		{
			this._hasTextStyleName = true;
			this._TextStyleName = val;
			this.dxfFresh = false;
		}

		public string   getTextStyleNameDXF()
		{
			if (!this._hasTextStyleName)
				return "";
			// Like the text value, the style name is copied verbatim, without trimming or
			// escaping.
			return TextStyleNameCODE + "\n" + this._TextStyleName + "\n" ;
		}

		public bool hasRelativeXScale()
		{
			return this._hasRelativeXScale;
		}

		public double getRelativeXScale()
		{
			return this._RelativeXScale;
		}

		public void setRelativeXScale(double val)
		{
			this._hasRelativeXScale = true;
			this._RelativeXScale = val;
			this.dxfFresh = false;
		}

		public string   getRelativeXScaleDXF()
		{
			if (!this._hasRelativeXScale)
				return "";
			return RelativeXScaleCODE + "\n" + this._RelativeXScale.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasRotationalAngle()
		{
			return this._hasRotationalAngle;
		}

		public double getRotationalAngle()
		{
			return this._RotationalAngle;
		}

		/// <summary>
		/// Angles are stored as passed, with no normalization to a range, so 370 is written as 370.
		/// </summary>
		public void setRotationalAngle(double val)
		{
			this._hasRotationalAngle = true;
			this._RotationalAngle = val;
			this.dxfFresh = false;
		}

		public string   getRotationalAngleDXF()
		{
			if (!this._hasRotationalAngle)
				return "";
			return RotationalAngleCODE + "\n" + this._RotationalAngle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasObliqueAngle()
		{
			return this._hasObliqueAngle;
		}

		public double getObliqueAngle()
		{
			return this._ObliqueAngle;
		}

		public void setObliqueAngle(double val)
		{
			this._hasObliqueAngle = true;
			this._ObliqueAngle = val;
			this.dxfFresh = false;
		}

		public string   getObliqueAngleDXF()
		{
			if (!this._hasObliqueAngle)
				return "";
			return ObliqueAngleCODE + "\n" + this._ObliqueAngle.ToString(System.Globalization.CultureInfo.InvariantCulture) + "\n" ;
		}

		public bool hasTextGenerationFlags()
		{
			return this._hasTextGenerationFlags;
		}

		public int getTextGenerationFlags()
		{
			return this._TextGenerationFlags;
		}

		/// <summary>
		/// The value is stored as given; nothing here limits it to particular bits.
		/// </summary>
		public void setTextGenerationFlags(int val)
		{
			this._hasTextGenerationFlags = true;
			this._TextGenerationFlags = val;
			this.dxfFresh = false;
		}

		public string   getTextGenerationFlagsDXF()
		{
			if (!this._hasTextGenerationFlags)
				return "";
			// Integer values use plain ToString, so 2 is written as the line "2", with no decimal
			// point.
			return TextGenerationFlagsCODE + "\n" + this._TextGenerationFlags.ToString() + "\n" ;
		}

		public bool hasHorizontalJustification()
		{
			return this._hasHorizontalJustification;
		}

		public int getHorizontalJustification()
		{
			return this._HorizontalJustification;
		}

		/// <summary>
		/// Any integer is accepted; nothing here restricts justification to a set of allowed codes.
		/// </summary>
		public void setHorizontalJustification(int val)
		{
			this._hasHorizontalJustification = true;
			this._HorizontalJustification = val;
			this.dxfFresh = false;
		}

		public string   getHorizontalJustificationDXF()
		{
			if (!this._hasHorizontalJustification)
				return "";
			return HorizontalJustificationCODE + "\n" + this._HorizontalJustification.ToString() + "\n" ;
		}

		public bool hasVerticalJustification()
		{
			return this._hasVerticalJustification;
		}

		public int getVerticalJustification()
		{
			return this._VerticalJustification;
		}

		public void setVerticalJustification(int val)
		{
			this._hasVerticalJustification = true;
			this._VerticalJustification = val;
			this.dxfFresh = false;
		}

		public string   getVerticalJustificationDXF()
		{
			if (!this._hasVerticalJustification)
				return "";
			return VerticalJustificationCODE + "\n" + this._VerticalJustification.ToString() + "\n" ;
		}

		/// <summary>
		/// Bounds reads _X, _Y and _Z directly, so an unset X or Y counts as 0.
		/// </summary>
		public override Bounds Bounds
		{
			get
			{
				// The box collapses to the insertion point, so height, scale, rotation and the
				// alignment point never widen it. Example: X=3, Y=7 with no Z gives min and max
				// both (3,7,0).
				if (this.hasZ())
					return new Bounds(_X, _Y, _Z, _X, _Y, _Z);
				else
					return new Bounds(_X, _Y, 0, _X, _Y, 0);
			}
		}

		/// <summary>
		/// All presence flags start false, so a new text entity renders no values until setters are
		/// called.
		/// </summary>
		public DXFText():
		base(HEADERCODE)
		{

			this._hasX = false;
			this._hasY = false;
			this._hasZ = false;
			this._hasAlignmentPointX = false;
			this._hasAlignmentPointY = false;
			this._hasAlignmentPointZ = false;
			this._hasHeight = false;
			this._hasText = false;
			this._hasTextStyleName = false;
			this._hasRelativeXScale = false;
			this._hasRotationalAngle = false;
			this._hasObliqueAngle = false;
			this._hasTextGenerationFlags = false;
			this._hasHorizontalJustification = false;
			this._hasVerticalJustification = false;
		}

		protected override string   getExtendedDXF()
		{
			string res;

			// Output starts with the string and the insertion point, then height and style, then
			// the alignment point, scale, angles and flags; unset items are skipped without
			// leaving blank lines.
			res = getTextDXF()
				+ getXDXF()
				+ getYDXF()
				+ getZDXF()
				+ getHeightDXF()
				+ getTextStyleNameDXF()
				+ getAlignmentPointXDXF()
				+ getAlignmentPointYDXF()
				+ getAlignmentPointZDXF()
				+ getRelativeXScaleDXF()
				+ getRotationalAngleDXF()
				+ getObliqueAngleDXF()
				+ getTextGenerationFlagsDXF()
				+ getHorizontalJustificationDXF()
				+ getVerticalJustificationDXF();

			return res;
		}

	}
}
