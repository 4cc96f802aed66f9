/*
 * Int32 converter for tool numbers that shows each number as "number: tool name" from the
 * engraving tool changer and reads the number back from such text. The constructor takes one
 * snapshot of the tool changer to supply the drop-down keys. ConvertTo and the name lookups fetch
 * the changer again on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using CaldaRen;
using SettingsData.Toolpathing;

namespace SettingsData.Engraving
{
	internal class ToolNumberConverter : System.ComponentModel.Int32Converter
	{
		private IDictionary<int, ToolChangerType> toolChanger;

		#region Standard Values Support

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ArrayList toolStrings = new ArrayList();
			ArrayList toolNumbers = new ArrayList();
			// Keys come from the snapshot and are sorted ascending; names come from a fresh
			// GetEngravingToolChanger call.
			foreach (int key in toolChanger.Keys)
			{
				toolNumbers.Add(key);
			}
			toolNumbers.Sort();
			foreach (int tool in toolNumbers)
			{
				// For example, key 3 becomes "3: " followed by that tool's name.
				toolStrings.Add(tool + ": " + EngravingStrategy.GetEngravingToolChanger()[tool].ToolName);
			}

			return new StandardValuesCollection(toolStrings);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			// The drop-down values are exclusive, so free text outside the list is not offered.
			return true;
		}
		#endregion

		#region Convert Support
		
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string)) return true;
			if (sourceType == typeof(int)) return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(string)) return true;
			if (destinationType == typeof(int)) return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value == null) return null;
			if (value.GetType() == typeof(string))
			{
				string justDigits = "";
				// Only leading digits are read, so "12: name" gives 12. Text that starts with a
				// non-digit, or is empty, gives null. A digit run beyond the Int32 range makes
				// Int32.Parse throw.
				foreach(char c in ((string)value).ToCharArray())
				{
					if (!char.IsDigit(c))
					{
						break;
					}
					justDigits += c.ToString();
				}
				if (justDigits.Length <= 0) return null;
				return Int32.Parse(justDigits);
			}
			if (value.GetType() == typeof(int)) return value;
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			if (value == null) return null;
			// Strings are returned unchanged.
			if (value.GetType() == typeof(string)) return value;
			if (value.GetType() == typeof(int))
			{
				IDictionary<int, ToolChangerType> toolChanger = EngravingStrategy.GetEngravingToolChanger();
				// A number that is not in the tool changer is shown bare, so 7 gives "7".
				if (toolChanger.ContainsKey((int)value)) return value.ToString() + ": " + toolChanger[(int)value].ToolName;
				return value.ToString();
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion

		public ToolNumberConverter() : base()
		{
			toolChanger = EngravingStrategy.GetEngravingToolChanger();
		}
	}
}
