/*
 * Defines engraving enums for engraving type, template change kinds, corner shapes and fill
 * patterns. Description attributes supply display text, such as Fill for Ordinary.
 */
using System.ComponentModel;
using SettingsData;

namespace SettingsData.Engraving
{
    public enum EngravingType
    {
        // THIS CANNOT BE CHANGED - IS USED IN LEGACY INTERNAL APPS (eg since 29.03.4). Edit EngravingType_Proto instead.

        None = 0,

        /// <summary>
        /// None and Ordinary both equal 0, so a stored 0 may print as either name;
        /// EngravingType_Proto keeps the same values without None.
        /// </summary>
        [Description("Fill")]
        Ordinary = 0, // Ordinary

        [Description("Diamond Cut")]
        DiamondCut = 1, // DiamondEngraving
    }

    public enum EngravingType_Proto
    {
        [Description("Fill")]
        Ordinary = 0, // General

        [Description("Diamond Cut")]
        DiamondCut = 1, // DiamondEngraving
    }

    public enum EngravingTemplateChangeType
    {
        None = 0,
        /// <summary>
        /// These are sequential codes, not bit flags: 3 is its own kind, not AddTemplate combined
        /// with RemoveTemplate.
        /// </summary>
        AddTemplate = 0x00000001,
        RemoveTemplate = 0x00000002,
        ReplaceToolInTemplate = 0x00000003,
        UpgradeToolInTemplate = 0x00000004
    }

    public enum CornerType
    {
        Sharp,
        Clipped,
        Round
    }

    public enum EngravingPattern
    {
        [Description("Hatch Fill")]
        Linear,

        [Description("Island Fill")]
        IslandFill
    }
}
