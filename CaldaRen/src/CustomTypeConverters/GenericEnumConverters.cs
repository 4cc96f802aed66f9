using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace CaldaRen.CustomTypeConverters
{
    /// <summary>
    /// The typed form of DescriptiveEnumConverter: display texts come from a dictionary keyed by
    /// the enum's values, and only the values it holds are offered.
    /// </summary>
    public class DescriptiveEnumConverter<T> : TypedDescriptionBridge<T> where T : struct
    {
        public new virtual Dictionary<T, string> GetCustomisedDescriptionCollection(ITypeDescriptorContext context)
        {
            return null;
        }

        internal override Dictionary<T, string> TypedDescriptions(ITypeDescriptorContext context)
        {
            return GetCustomisedDescriptionCollection(context);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            Dictionary<T, string> descriptions = GetCustomisedDescriptionCollection(context);
            if (descriptions == null)
                return base.GetStandardValues(context);
            return new StandardValuesCollection(new List<string>(descriptions.Values));
        }
    }

    /// <summary>
    /// Joins the typed description dictionary to DescriptiveEnumConverter's, keyed by name.
    /// </summary>
    public abstract class TypedDescriptionBridge<T> : DescriptiveEnumConverter where T : struct
    {
        protected TypedDescriptionBridge() : base(typeof(T)) { }

        internal abstract Dictionary<T, string> TypedDescriptions(ITypeDescriptorContext context);

        public override Dictionary<string, string> GetCustomisedDescriptionCollection(ITypeDescriptorContext context)
        {
            Dictionary<T, string> typed = TypedDescriptions(context);
            if (typed == null)
                return null;
            Dictionary<string, string> byName = new Dictionary<string, string>();
            foreach (KeyValuePair<T, string> pair in typed)
                byName[pair.Key.ToString()] = pair.Value;
            return byName;
        }
    }

    /// <summary>
    /// Describes every value of the enum by its DescriptionAttribute, or by its name where it has
    /// none, in declaration order.
    /// </summary>
    public class DescriptionAttributeEnumConverter<T> : DescriptiveEnumConverter<T> where T : struct
    {
        public override Dictionary<T, string> GetCustomisedDescriptionCollection(ITypeDescriptorContext context)
        {
            Dictionary<T, string> descriptions = new Dictionary<T, string>();
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                T value = (T)field.GetValue(null);
                if (descriptions.ContainsKey(value))
                    continue;
                DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                descriptions.Add(value, attributes.Length > 0 ? attributes[0].Description : field.Name);
            }
            return descriptions;
        }
    }
}
