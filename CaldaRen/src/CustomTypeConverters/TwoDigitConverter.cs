/*
 * Formats doubles as text with two decimal places and otherwise behaves like the framework's
 * converter for Double. Every override gets the Double converter through TypeDescriptor when it is
 * called and passes its arguments straight through, so a different converter registered for Double
 * changes this class too. ConvertTo with a string target is the only path with its own logic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

namespace CaldaRen.CustomTypeConverters
{
    public class TwoDigitConverter : TypeConverter
    {
        /// <summary>
        /// Text is parsed by the Double converter and not by any two-decimal rule, so input such as
        /// "1.234" keeps all its decimals.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).CanConvertFrom(context, sourceType);
        }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).ConvertFrom(context, culture, value);
        }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // N2 rounds to two decimals, pads shorter values and adds group separators: 2.5
                // becomes "2.50" and 1234.5678 becomes "1,234.57" under an English culture. The
                // current thread culture applies, not the culture parameter, and null yields an
                // empty string.
                return string.Format("{0:N2}",value);
            }
            // Other target types go to the Double converter together with the caller's culture.
            return TypeDescriptor.GetConverter(typeof(Double)).ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Instance creation, properties and standard values are whatever the Double converter
        /// reports.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).CreateInstance(context, propertyValues);
        }
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).GetCreateInstanceSupported(context);
        }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).GetProperties(context, value, attributes);
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).GetPropertiesSupported(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).GetStandardValues(context);
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).GetStandardValuesExclusive(context);
        }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).GetStandardValuesSupported(context);
        }
        public override bool IsValid(ITypeDescriptorContext context, Object value)
        {
            return TypeDescriptor.GetConverter(typeof(Double)).IsValid(context, value);
        }
    }
}
