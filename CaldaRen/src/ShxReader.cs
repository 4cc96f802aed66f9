/*
 * Value types used for SHX reading: point pairs in double and in 16-bit form, a character-set code
 * numbered 1 to 3, and a code/length/offset hash entry. The hash entry is not CLS-compliant
 * because its fields are unsigned.
 */
using System;
using System.Windows.Forms;

using ArtGeometry;

namespace CaldaRen {
	#region TYPEDEFS

	public struct CPOINT {
		public double				x;
		public double				y;
	}

	public struct CHARVER
	{
	    public Int16				x;
	    public Int16				y;
	}

	public enum ECharSet
	{
		SBCS = 1,
		DBCS = 2,
		Unicode = 3
	}

	[CLSCompliant(false)]
	public struct BIG_HASH
	{
	    public ushort				Code;
	    public ushort				Len;
	    public uint					Offset;
	}
	#endregion
}
