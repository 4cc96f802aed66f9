using System;
using System.ComponentModel;
using CaldaRen.CustomTypeConverters;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	/// <summary>
	/// Plasma cutting settings: Volts is never negative, and each pierce value is null or
	/// non-negative.
	/// </summary>
	public class PlasmaParameters
	{
		private double? pierceDelay;
		private double? pierceHeight;
		private double volts;

		/// <summary>
		/// Volts to specify for plasma cutters. This way, the
		/// program can recall the exact conditions that it was cut under.
		/// </summary>
		[TypeConverter(typeof(TwoDigitConverter))]
		[Browsable(true)]
		[DisplayName(@"(e) Arc Volts")]
		[Category(@"1. Cutting Settings")]
		public double Volts
		{
			get { return volts; }
			// Volts is not nullable, so it starts at 0 and has no unset state. A value of -12 is
			// stored as 0.
			set { volts = Math.Max(value, 0); }
		}

		/// <summary>
		/// The pause time of the cutter.
		/// </summary>
		[TypeConverter(typeof(TwoDigitConverter))]
		[Browsable(true)]
		[Description(@"The pause time of the cutter.")]
		[DisplayName(@"(f) Pierce Delay")]
		[Category(@"1. Cutting Settings")]
		public double? PierceDelay
		{
			get { return pierceDelay; }
			// Null stays null. A negative delay such as -0.5 is stored as 0.
			set { pierceDelay = value == null ? (double?)null : Math.Max(value.Value, 0); }
		}

		/// <summary>
		/// The height of the cutter above the material.
		/// </summary>
		[TypeConverter(typeof(ConvertToUnits))]
		[Browsable(true)]
		[DisplayName(@"(g) Pierce Height")]
		[Description(@"The height of the cutter above the material.")]
		[Category(@"1. Cutting Settings")]
		public double? PierceHeight
		{
			get { return pierceHeight; }
			set { pierceHeight = value == null ? (double?)null : Math.Max(value.Value, 0); }
		}
	}
}
