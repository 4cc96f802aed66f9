/*
 * Holds a legacy plasma tool's arc voltage and optional pierce delay and height, each kept at zero
 * or above. Convert_1_3 maps them onto the PierceDelay, PierceHeight and ArcVolts tool parameters.
 */
using System;
using System.ComponentModel;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	public class PlasmaParameters
	{
		#region Data Members

		private double? pierceDelay;
		private double? pierceHeight;
		private double _volts;

		#endregion

		#region Extended Properties

		[Category("1. Cutting Settings")]
		[DisplayName("(e) Arc Volts")]
		[Browsable(true)]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.TwoDigitConverter))]
		public double Volts
		{
			get { return _volts; }
			// Volts is not nullable, so it starts at 0, and a negative such as -40 is stored as 0.
			set { _volts = Math.Max(value, 0); }
		}

		[Category("1. Cutting Settings")]
		[DisplayName("(f) Pierce Delay")]
		[Description("The pause time of the cutter.")]
		[Browsable(true)]
		[TypeConverter(typeof(CaldaRen.CustomTypeConverters.TwoDigitConverter))]
		public double? PierceDelay
		{
			get { return pierceDelay; }
			// Null is kept as null; a value is clamped at 0, as for PierceHeight below.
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

		public PlasmaParameters()
		{
		}

		public PlasmaParameters(PlasmaParameters other)
		{
			if (null == other)
			{
				throw new ArgumentNullException("other");
			}

			// Copies through the setters, so the clamps apply to the copy as well.
			PierceDelay = other.PierceDelay;
			PierceHeight = other.PierceHeight;
			Volts = other.Volts;
		}

		#endregion
	}
}
