/*
 * Holds an optional dwell, depth and pass count for a legacy router tool, clamping each value at
 * zero while keeping null as null.
 */
using System;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	public class RouterParameters
	{
		#region Data Members

		private double? dwell;
		private double? depth;
		private int? numPasses;

		#endregion

		#region Extended Properties

		public double? Dwell
		{
			get { return dwell; }
			set { dwell = value.HasValue ? new double?(Math.Max(value.Value, 0)) : null; }
		}

		public double? Depth
		{
			get { return depth; }
			set { depth = value.HasValue ? new double?(Math.Max(value.Value, 0)) : null; }
		}

		public int? NumberOfPasses
		{
			get { return numPasses; }
			// E.g. -3 passes is stored as 0 and null stays null, so zero is reachable but
			// negatives are not.
			set { numPasses = value.HasValue ? new int?(Math.Max(value.Value, 0)) : null; }
		}

		#endregion

		#region Constructors

		public RouterParameters()
		{
		}

		public RouterParameters(RouterParameters other)
		{
			if (null == other)
			{
				throw new ArgumentNullException("other");
			}

			// Copies through the setters, so the clamps also apply here.
			Dwell = other.Dwell;
			Depth = other.Depth;
			NumberOfPasses = other.NumberOfPasses;
		}

		#endregion
	}
}
