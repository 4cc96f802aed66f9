/*
 * Converts enum values to and from display strings for TypeDescriptor-based editing. Each member's
 * text is chosen by first looking in a dictionary from GetCustomisedDescriptionCollection, keyed
 * by field name, then at the field's DescriptionAttribute, and finally using the field name
 * itself. ConvertFrom maps display text back to a field name and lets the base EnumConverter parse
 * it, while ConvertTo does the reverse for string targets. The dictionary is fetched on each call,
 * so a subclass can vary it by context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace CaldaRen.CustomTypeConverters;

public class DescriptiveEnumConverter : EnumConverter
{
    public DescriptiveEnumConverter(Type type)
        : base(type)
    { }

    public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext? context)
    {
        var customizedCollection = GetCustomisedDescriptionCollection(context);

        var values = new List<string>();
        // GetFields also returns the instance value__ field of the enum, so the IsStatic check
        // keeps only the declared members.
        foreach (FieldInfo fi in EnumType.GetFields())
        {
            if (fi.IsStatic && EnumType.IsAssignableFrom(fi.FieldType))
            {
                var value = fi.Name;
                // A custom entry beats the attribute: with a map of "Red" to "Crimson" and
                // [Description("Rosso")] on Red, the list shows "Crimson".
                if (customizedCollection != null && customizedCollection.ContainsKey(value))
                    values.Add(customizedCollection[value]);
                else if (fi.GetCustomAttributes(typeof(DescriptionAttribute), false) is DescriptionAttribute[] attributes &&
                        attributes.Length > 0)
                    values.Add(attributes[0].Description);
                else
                    values.Add(value);
            }
        }
        //return a collection of description strings
        return new TypeConverter.StandardValuesCollection(values);
    }

    public override object ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
    {
        if (value is string stringValue)
        {
            var customizedCollection = GetCustomisedDescriptionCollection(context);
            if (customizedCollection is not null)
            {
                foreach (var kvp in customizedCollection)
                {
                    if (kvp.Value == stringValue)
                    {
                        var names = Enum.GetNames(EnumType);
                        // A matching entry counts only if its key is a real member name; otherwise
                        // the search continues with the attributes.
                        if (Array.Exists(names, name => kvp.Key == name))
                            return base.ConvertFrom(context, culture, kvp.Key);
                    }
                }
            }

            foreach (FieldInfo fi in EnumType.GetFields())
            {
                if (fi.IsStatic && EnumType.IsAssignableFrom(fi.FieldType))
                {
                    if (fi.GetCustomAttributes(typeof(DescriptionAttribute), false) is DescriptionAttribute[] attributes &&
                    attributes.Length > 0 && attributes[0].Description == stringValue)
                        return base.ConvertFrom(context, culture, fi.Name);
                }
            }
        }
        // Text matching no description, such as a member name or a number, is parsed by the base
        // EnumConverter.
        return base.ConvertFrom(context, culture, value);
    }

    public override object ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
    {
        object? result;
        // A non-enum value, such as a description string, is first converted so that the lookups
        // below work on a member name.
        if (EnumType.IsInstanceOfType(value))
            result = value;
        else
            result = ConvertFrom(context, culture, value);

        // This test also holds when the destination type is object.
        if (destinationType.IsAssignableFrom(typeof(string)))
        {
            var customizedCollection = GetCustomisedDescriptionCollection(context);
            if (customizedCollection != null && customizedCollection.ContainsKey(result.ToString()))
                return customizedCollection[result.ToString()];

            // For undefined values or flag combinations, ToString gives no field name, so GetField
            // returns null and the base converter formats the value.
            var fieldInfo = EnumType.GetField(result.ToString());
            if (fieldInfo is not null &&
                fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false) is DescriptionAttribute[] attributes &&
                attributes.Length > 0)
                return attributes[0].Description;
        }

        return base.ConvertTo(context, culture, result, destinationType);
    }

    /// <summary>
    /// Returns null here, so only attributes and names apply; a subclass may supply text keyed by
    /// enum field name.
    /// </summary>
    public virtual Dictionary<string, string>? GetCustomisedDescriptionCollection(ITypeDescriptorContext? context)
    {
        return null;
    }
}
