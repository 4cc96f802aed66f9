/*
 * Holds an optional pierce delay and pierce height for a legacy flame tool; Convert_1_3 reads both
 * into the new tool's defaults.
 */
using System;
using System.ComponentModel;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	public class FlameParameters
	{
		#region Data Members

		private double? pierceDelay;
		private double? pierceHeight;

		#endregion

		#region Extended Properties

		[Category("1. Cutting Settings")]
		[DisplayName("(f) Pierce Delay")]
		[Description("The pause time of the cutter.")]
		[Browsable(true)]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.TwoDigitConverter))]
		public double? PierceDelay
		{
			get { return pierceDelay; }
			// Null stays null, meaning no value is set; a negative is stored as 0, e.g. -1.5
			// becomes 0.
			set { pierceDelay = value.HasValue ? new double?(Math.Max(value.Value, 0)) : null; }
		}

		[Category("1. Cutting Settings")]
		[DisplayName("(g) Pierce Height")]
		[Description("The height of the cutter above the material.")]
		[Browsable(true)]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.ThreeDigitConverter))]
		public double? PierceHeight
		{
			get { return pierceHeight; }
			set { pierceHeight = value.HasValue ? new double?(Math.Max(value.Value, 0)) : null; }
		}

		#endregion

		#region Constructors

		public FlameParameters()
		{
		}

		public FlameParameters(FlameParameters other)
		{
			if (null == other)
			{
				throw new ArgumentNullException("other");
			}

			// Copies through the setters, so the same clamping and null handling apply to the
			// copy.
			PierceDelay = other.PierceDelay;
			PierceHeight = other.PierceHeight;
		}

		#endregion
	}
}
