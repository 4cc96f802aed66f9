/*
 * Defines measurement units with British-spelt Description text. Values follow declaration order,
 * Millimeters 0 to Feet 5, so only appending keeps existing values.
 */
using CaldaRen.CustomTypeConverters;
using System;
using System.ComponentModel;

namespace SettingsData
{
    /// <summary>
    /// Represents the options for units of measurement.
    /// </summary>
    [Serializable]
    public enum UnitType
    {
        [Description("Millimetres")]
        Millimeters,

        [Description("Centimetres")]
        Centimeters,

        [Description("Metres")]
        Meters,

        [Description("Microinches")]
        Microinches,

        [Description("Inches")]
        Inches,

        [Description("Feet")]
        Feet
    }
}
