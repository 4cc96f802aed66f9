/*
 * Declares two enums whose members carry Description texts for display. OutputOrderingEnum is read
 * by the Ordering settings, which match saved strings against either member names or these texts,
 * while TemplateCategory pairs each category root with an item value.
 */
using System.ComponentModel;
using CaldaRen.CustomTypeConverters;

namespace SettingsData
{
    /// <summary>
    /// Defines the order in which object should be output via output ordering.
    /// </summary>
    [TypeConverter(typeof(DescriptiveEnumConverter))]
    public enum OutputOrderingEnum
    {
        /// <summary>
        /// Ordering saves these texts as cut order preferences and matches them back on read, so
        /// editing one moves a saved preference back to its default position.
        /// </summary>
        [Description("Cut Ordering")]
        CutOrder,
        [Description("Tool Number Order")]
        ToolNumber,
        [Description("Shape Order")]
        ShapeNumber
    }

    /// <summary>
    /// Defines the Category root value types of templates available in the application.
    /// </summary>
    [System.Serializable]
    public enum TemplateCategory
    {
        /// <summary>
        /// Each root is a multiple of ten and its item sits one above it, sharing its text, e.g.
        /// Fills = 41 under FillsCategory = 40.
        /// </summary>
        None = 0,
        [Description("Drilling / Piercing")]
        DrillsCategory = 10,
        [Description("Drilling / Piercing")]
        Drills = 11,
        [Description("Offset")]
        PlasmaOrRoutingCategory = 20,
        [Description("Offset")]
        PlasmaOrRouting = 21,
        [Description("Centreline")]
        CentrelineCategory = 30,
        [Description("Centreline")]
        Centreline = 31,
        [Description("Fills")]
        FillsCategory = 40,
        [Description("Fills")]
        Fills = 41,
        [Description("Printing")]
        TextCategory = 50,
        [Description("Printing")]
        Text = 51,
        [Description("Nesting")]
        NestingCategory = 60,
        [Description("Nesting")]
        Nesting = 61,
        [Description("Not Defined")]
        UnknownCategory = 1000,
        [Description("Not Defined")]
        Unknown = 1001
    }
}
