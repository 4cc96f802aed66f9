/*
 * Supplies type converters for property editing: ToolNameConverter offers the names of the tool
 * changer rows in the shared settings dataset as a fixed choice list, and
 * ToolpathingStrategyConverter shows a strategy as a one-line summary while still letting it
 * expand into its properties.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Collections.Generic;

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
			List<string> toolnames = new List<string>();
			// Until the settings access is initialized, the list stays empty, so the editor offers
			// no names.
			if ( DBSettingsAccess.Initialized)
			{
				foreach (SettingsData.ToolShopDataSet.ToolChangerRow tcr in DBSettingsAccess.ToolShopDataSet.ToolChanger.Rows)
				{
					toolnames.Add(tcr.Name);
				}
			}
			return new TypeConverter.StandardValuesCollection(toolnames);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// Exclusive means only the listed names can be chosen, and typed free text is not
			// accepted.
			return true;
		}
	}

	public class ToolpathingStrategyConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(ToolpathingStrategy))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(
			ITypeDescriptorContext context,
			CultureInfo culture,
			object value,
			Type destinationType)
		{
			if (destinationType == typeof(string) &&
				typeof(ToolpathingStrategy).IsInstanceOfType(value))
			{
				ToolpathingStrategy toolpathingStrategy = (ToolpathingStrategy)value;
				// Example: tool 3, width 0.5 and feed 100 give "Tool Number = 3, Cut Width = 0.5,
				// XYFeedRate = 100".
				return "Tool Number = " + toolpathingStrategy.ToolNumber +
					", Cut Width = " + toolpathingStrategy.CutWidth +
					", XYFeedRate = " + toolpathingStrategy.XYFeedRate;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
