/*
 * Gives the property grid a fixed drop-down of tool changer names read from the open 1.3.x
 * database; the list is empty when Initialized is false.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	public class ToolNameConverter : StringConverter
	{
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			List<string> names = new List<string>();
			if (DBSettingsAccess.Initialized)
			{
				foreach (ToolShopDataSet.ToolChangerRow row in DBSettingsAccess.ToolShopDataSet.ToolChanger.Rows)
				{
					names.Add(row.Name);
				}
			}
			return new TypeConverter.StandardValuesCollection(names);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive, so a value must be chosen from the listed names.
			return true;
		}
	}
}
