/*
 * Carries no drill settings; the copy constructor only rejects a null source.
 */
using System;
namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	public class DrillParameters
	{
		public DrillParameters()
		{
		}

		public DrillParameters(DrillParameters other)
		{
			if (null == other)
			{
				throw new ArgumentNullException("other");
			}
		}
	}
}
