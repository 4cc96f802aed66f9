/*
 * Converts doubles for the component model the way the framework's Double converter does, except
 * that converting to a string gives a number with three decimal places. Each override looks up the
 * converter registered for Double through TypeDescriptor when it is called and passes its
 * arguments on unchanged, so a different converter registered for Double changes this class as
 * well. The string branch of ConvertTo is the only path that does its own work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Globalization;

namespace CaldaRen.CustomTypeConverters
{
    public class ThreeDigitConverter : TypeConverter
    {
        /// <summary>
        /// Accepts exactly the source types the Double converter accepts, so text read back is
        /// parsed by that converter and not by any three-decimal rule.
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
                // N3 rounds to three decimals, pads shorter values and adds group separators: 2.5
                // becomes "2.500" and 1234.5678 becomes "1,234.568" under an English culture.
                // string.Format without a provider uses the current thread culture, not the
                // culture argument, and a null value gives an empty string.
                return string.Format("{0:N3}",value);
            }
            // Any other target type goes to the Double converter together with the caller's
            // culture.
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
