using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;

namespace SettingsData
{
	/// <summary>
	/// Defines a type converter between millimetres and display units.
	/// </summary>
	public class ConvertToUnits : TypeConverter
	{
        /// <summary>
        /// When set, this replaces Globals.UIUnits for this converter only. Null means follow the
        /// global units.
        /// </summary>
        public UnitType? ConverterUnits = null;
        /// <summary>
		/// Answers whether the converter can convert from a specific
		/// type.
		/// </summary>
		/// <param name="context">The context of the type.</param>
		/// <param name="sourceType">The type of the source.</param>
		/// <returns>
		/// true if the converter can convert from the specified type; otherwise, false.
		/// </returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
			{
				return true;
			}

			return base.CanConvertFrom(context, sourceType);
		}

        /// <summary>
        /// The entered text is read in display units and stored in millimetres, then cast to the
        /// property's type. context.PropertyDescriptor must be present. For an int property,
        /// Convert rounds half to even, so 2.5 becomes 2.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            UnitType mode = ConverterUnits != null ? (UnitType)ConverterUnits : Globals.UIUnits;
            Double result = Convert.ToDouble(Units.toMM(value,mode));
            return Convert.ChangeType(result,context.PropertyDescriptor.PropertyType);
        }

        /// <summary>
        /// Method for converting a value to a string.
        /// </summary>
        /// <param name="context">Formatter, usable for serializing an object.</param>
        /// <param name="culture">The culture to store.</param>
        /// <param name="value">The value to store in a string.</param>
        /// <param name="destinationType">The type of the object to convert to.</param>
        /// <returns>The object represented as a string.</returns>
        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            // Only double, float and int give a formatted string. Every other case, including
            // non-string targets, returns Units.fromMM of the raw value.
            UnitType mode = ConverterUnits.HasValue ? (UnitType)ConverterUnits : Globals.UIUnits;
            if (destinationType == typeof(string))
            {
                if (value is double)
                {
                    return Units.GetNumberString((double)value, mode);
                }
                else if (value is float)
                {
                    return Units.GetNumberString((float)value, mode);
                }
                else if (value is int)
                {
                    return Units.GetNumberString((int)value, mode);
                }
            }
            return Units.fromMM(value, mode);
        }

    }
}
