/*
 * Maps booleans to the words "Reverse" (true) and "Forward" (false) for type-descriptor based
 * display and editing, handing any other input to BooleanConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using SettingsData.Toolpathing.SaveFileTypes;

namespace SettingsData.Toolpathing
{
    public class ReverseDirectionConverter :BooleanConverter
    {

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Both string and bool are claimed, so a bool passed to ConvertFrom is accepted
            // unchanged rather than rejected.
            if (sourceType == typeof(string) || sourceType == typeof(bool))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string) || destinationType == typeof(bool))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Null input yields null instead of reaching the base converter.
            if (value == null)
                return null;
            
            if (value.GetType() == typeof(string))
            {
                string data = value as string;
                switch (data)
                {
                    // Matching is exact and case-sensitive. "reverse" or "True" falls through to
                    // BooleanConverter, which parses ordinary boolean text.
                    case "Reverse": return true;
                    case "Forward": return false;
                }
            }
            else if (value.GetType() == typeof(bool))
                return value;

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {

            if (value == null)
                return null;

            // Only string output is special-cased. A request for bool, or a value that is neither
            // true nor false, goes to the base converter.
            if (destinationType == typeof(string))
            {
                if (value.Equals(true))
                    return "Reverse";
                else if (value.Equals(false))
                    return "Forward";
            }
            
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
