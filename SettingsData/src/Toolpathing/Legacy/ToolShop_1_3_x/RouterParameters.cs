using System;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	/// <summary>
	/// Router settings: each value is null, meaning unset, or non-negative.
	/// </summary>
	public class RouterParameters
	{
		private double? dwell;
		private double? depth;
		private int? numberOfPasses;

		/// <summary>
		/// The time to cool off between each pass.
		/// </summary>
		public double? Dwell
		{
			get { return dwell; }
			set { dwell = value == null ? (double?)null : Math.Max(value.Value, 0); }
		}

		/// <summary>
		/// Depth to reach by the time cutting is completed.
		/// </summary>
		public double? Depth
		{
			get { return depth; }
			set { depth = value == null ? (double?)null : Math.Max(value.Value, 0); }
		}

		/// <summary>
		/// How many passes of the whole cut to do
		/// before the cut depth is reached.
		/// If this number is less than 2, the cut is just
		/// done with one pass - no optimizations are made at
		/// this level.
		/// </summary>
		public int? NumberOfPasses
		{
			get { return numberOfPasses; }
			// Only negatives are lifted, so -3 becomes 0. Values of 0 and 1 are stored as given,
			// and the single-pass rule is not applied here.
			set { numberOfPasses = value == null ? (int?)null : Math.Max(value.Value, 0); }
		}
	}
}
