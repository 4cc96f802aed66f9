/*
 * Gives the ToolName property a fixed drop-down list. Conversion passes strings through unchanged.
 * The list offers the names from ToolDefaults.GetDefaults(), sorted, then an empty entry. Because
 * the values are exclusive, only listed names can be chosen.
 */
namespace SettingsData.Toolpathing {
	using System;
	using System.Collections.Generic;
	using System.Collections;
	using System.ComponentModel;
	using System.Globalization;

	public class ToolChangerTypeToolNameTypeConverter : TypeConverter {
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
			if (sourceType==typeof(string)) {
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			if (destinationType==typeof(string)) {
				return true;
			}

			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			if (value.GetType()==typeof(string)) {
				return (string) value;
			}

			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
			// A null value returns null instead of going to the base converter.
			if (value==null) {
				return null;
			}

			if (value.GetType()==typeof(string) && destinationType==typeof(string)) {
				return (string) value;
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
			return true;
		}

		/// <summary>
		/// The empty string is added after sorting so it always comes last. For example, keys
		/// "Punch" and "Drill" give "Drill", "Punch", "".
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
			List<string> names=new List<string>();
			IDictionary<string, ToolDefaults> defaults=ToolDefaults.GetDefaults();

			names.AddRange(defaults.Keys);

			names.Sort();
			names.Add(string.Empty);

			return new TypeConverter.StandardValuesCollection(names);
		}
	}
}
