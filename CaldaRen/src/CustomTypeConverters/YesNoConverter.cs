/*
 * Converts between bool and the exact words "Yes" and "No" by extending the framework's
 * BooleanConverter. String and bool are accepted as both source and target types. Any value this
 * class doesn't recognise is handed to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace CaldaRen.CustomTypeConverters
{
    public class YesNoConverter : BooleanConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            if (sourceType == typeof(bool))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            if (destinationType == typeof(bool))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // Null becomes null rather than false, here and in ConvertTo.
            if (value == null)
            {
                return null;
            }
            if (value.GetType() == typeof(string))
            {
                // The match is case-sensitive, so "yes" or "True" fall through to
                // BooleanConverter's own text parsing.
                switch ((string)value)
                {
                    case "Yes": return true;
                    case "No": return false;
                }
            }
            if (value.GetType() == typeof(bool))
            {
                return value;
            }
            return base.ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (value == null)
            {
                return null;
            }
            if (destinationType == typeof(string))
            {
                // Accepts either a bool or a word that is already converted, so "Yes" converted to
                // string stays "Yes". Anything else, such as "maybe", drops through to the base
                // converter.
                if (value.Equals(true) || value.Equals("Yes")) { return "Yes"; }
                if (value.Equals(false) || value.Equals("No")) { return "No"; }
            }
            if (destinationType == typeof(bool))
            {
                // Uses the same mapping toward bool, so "No" gives false and true stays true.
                if (value.Equals(true) || value.Equals("Yes")) { return true; }
                if (value.Equals(false) || value.Equals("No")) { return false; }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
