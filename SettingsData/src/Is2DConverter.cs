using System;
using System.ComponentModel;
using System.Globalization;

namespace SettingsData
{
    /// <summary>
    /// Shows a bridge's Is2D flag as "2D" or "3D".
    /// </summary>
    public class Is2DConverter : BooleanConverter
    {
        /// <summary>
        /// Only bool values become text: true shows as "2D" and false as "3D". Other values and
        /// target types go to BooleanConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
                return (bool)value ? "2D" : "3D";
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            // Matches only the exact, case-sensitive texts "2D" and "3D". Anything else is handled
            // by BooleanConverter.
            if (text == "2D")
                return true;
            if (text == "3D")
                return false;
            return base.ConvertFrom(context, culture, value);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The order sets the list order: "2D" comes first, then "3D".
            return new StandardValuesCollection(new bool[] { true, false });
        }
    }
}
