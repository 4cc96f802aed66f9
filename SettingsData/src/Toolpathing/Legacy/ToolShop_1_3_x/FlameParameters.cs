using System;
using System.ComponentModel;
using CaldaRen.CustomTypeConverters;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	/// <summary>
	/// Flame pierce settings: each value is either null, meaning unset, or non-negative.
	/// </summary>
	public class FlameParameters
	{
		private double? pierceDelay;
		private double? pierceHeight;

		/// <summary>
		/// The pause between the touching off of a cutter and
		/// the start of a cut.
		/// </summary>
		[TypeConverter(typeof(TwoDigitConverter))]
		[Browsable(true)]
		[Description(@"The pause time of the cutter.")]
		[DisplayName(@"(f) Pierce Delay")]
		[Category(@"1. Cutting Settings")]
		public double? PierceDelay
		{
			get { return pierceDelay; }
			// Null is kept as unset. A negative delay is clamped, so setting -1.5 stores 0.
			set { pierceDelay = value == null ? (double?)null : Math.Max(value.Value, 0); }
		}

		/// <summary>
		/// The height of the cutter above the material.
		/// </summary>
		[TypeConverter(typeof(ConvertToUnits))]
		[Browsable(true)]
		[Description(@"The height of the cutter above the material.")]
		[DisplayName(@"(g) Pierce Height")]
		[Category(@"1. Cutting Settings")]
		public double? PierceHeight
		{
			get { return pierceHeight; }
			set { pierceHeight = value == null ? (double?)null : Math.Max(value.Value, 0); }
		}
	}
}
