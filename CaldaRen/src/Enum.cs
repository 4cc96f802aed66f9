/*
 * Reads the DescriptionAttribute text of an enum value by reflection, and falls back to the
 * value's name when no description is attached.
 */
using System;
using System.Reflection;
using System.ComponentModel;

namespace CaldaRen {
    public static class Enum<T> {
        public static String Description(T value) {
            // value.ToString() must name a declared field of T; otherwise GetField returns null.
            DescriptionAttribute[] attributes = 
                (DescriptionAttribute[]) ((typeof(T).GetField(value.ToString())).GetCustomAttributes(typeof(DescriptionAttribute), false));
            if (attributes.Length > 0)
                return attributes[0].Description;
            else
                return value.ToString();
        }
    }
}
