/*
 * Declares general settings enums: template categories and their display rows, output ordering,
 * rail cut direction, toolpath grouping and print modes. TemplateCategoryDisplay lays each
 * category out as a block of consecutive values whose ones digit marks the row's role.
 * TemplateCategory repeats only each block's ones-digit-3 value, so the two enums convert by plain
 * integer casts. Description attributes hold the display text for most members.
 */
namespace SettingsData
{
    /// <summary>
    /// Each category block holds a header at ones digit 0, a new item at 1, a default item at 2, an
    /// empty template at 3 that shares its value with the plain category name, a current strategy
    /// at 4 and an empty item at 5; for Drills that is 10 to 15.
    /// </summary>
    public enum TemplateCategoryDisplay
    {
        [System.ComponentModel.Description("None")]
        None = 0,

        #region Drills Category
        [System.ComponentModel.Description("Drilling / Piercing")]
        DrillsCategory = 10,

        [System.ComponentModel.Description("[New Drills...]")]
        DrillsNewItem = 11,

        [System.ComponentModel.Description("[Default Drilling / Piercing]")]
        DrillsDefaultItem = 12,

        [System.ComponentModel.Description("[Empty Template]")]
        DrillsEmptyTemplate = 13,

        /// <summary>
        /// Drills aliases DrillsEmptyTemplate, both 13, and .NET does not promise which name
        /// ToString returns for a shared value, so compare values, not names.
        /// </summary>
        [System.ComponentModel.Description("Drilling / Piercing")]
        Drills = 13,

        [System.ComponentModel.Description("Drilling / Piercing")]
        DrillsCurrentStrategy = 14,

        [System.ComponentModel.Description("")]
        DrillsEmptyItem = 15,
        #endregion

        #region Plasma Or Routing Category
        [System.ComponentModel.Description("Offset")]
        PlasmaOrRoutingCategory = 20,

        [System.ComponentModel.Description("[New Offset...]")]
        PlasmaOrRoutingNewItem = 21,

        [System.ComponentModel.Description("[Default Offset]")]
        PlasmaOrRoutingDefaultItem = 22,

        [System.ComponentModel.Description("[Empty Template]")]
        PlasmaOrRoutingEmptyTemplate = 23,

        [System.ComponentModel.Description("Offset")]
        PlasmaOrRouting = 23,

        [System.ComponentModel.Description("Offset")]
        PlasmaOrRoutingCurrentStrategy = 24,

        [System.ComponentModel.Description("")]
        PlasmaOrRoutingEmptyItem = 25,
        #endregion

        #region Centreline Category
        [System.ComponentModel.Description("Centreline")]
        CentrelineCategory = 30,

        [System.ComponentModel.Description("[New Centreline...]")]
        CentrelineNewItem = 31,

        [System.ComponentModel.Description("[Default Centreline]")]
        CentrelineDefaultItem = 32,

        [System.ComponentModel.Description("[Empty Template]")]
        CentrelineEmptyTemplate = 33,

        [System.ComponentModel.Description("Centreline")]
        Centreline = 33,

        [System.ComponentModel.Description("Centreline")]
        CentrelineCurrentStrategy = 34,

        [System.ComponentModel.Description("")]
        CentrelineEmptyItem = 35,
        #endregion

        #region Fills Category
        [System.ComponentModel.Description("Fills")]
        FillsCategory = 40,

        [System.ComponentModel.Description("[New Fills...]")]
        FillsNewItem = 41,

        [System.ComponentModel.Description("[Default Fills]")]
        FillsDefaultItem = 42,

        [System.ComponentModel.Description("[Empty Template]")]
        FillsEmptyTemplate = 43,

        [System.ComponentModel.Description("Fills")]
        Fills = 43,

        [System.ComponentModel.Description("Fills")]
        FillsCurrentStrategy = 44,

        [System.ComponentModel.Description("")]
        FillsEmptyItem = 45,
        #endregion

        #region Text Category
        [System.ComponentModel.Description("Printing")]
        TextCategory = 50,

        [System.ComponentModel.Description("[New Printing...]")]
        TextNewItem = 51,

        [System.ComponentModel.Description("[Default Printing]")]
        TextDefaultItem = 52,

        [System.ComponentModel.Description("[Empty Template]")]
        TextEmptyTemplate = 53,

        [System.ComponentModel.Description("Printing")]
        Text = 53,

        [System.ComponentModel.Description("Printing")]
        TextCurrentStrategy = 54,

        [System.ComponentModel.Description("")]
        TextEmptyItem = 55,
        #endregion

        #region Nesting Category
        [System.ComponentModel.Description("Nesting")]
        NestingCategory = 60,

        [System.ComponentModel.Description("[New Nesting...]")]
        NestingNewItem = 61,

        [System.ComponentModel.Description("[Default Nesting]")]
        NestingDefaultItem = 62,

        [System.ComponentModel.Description("[Empty Template]")]
        NestingEmptyTemplate = 63,

        [System.ComponentModel.Description("Nesting")]
        Nesting = 63,

        [System.ComponentModel.Description("Nesting")]
        NestingCurrentStrategy = 64,

        [System.ComponentModel.Description("")]
        NestingEmptyItem = 65,
        #endregion

        #region Diamond Cut Category
        /// <summary>
        /// Diamond Cut starts at 80, so integers from 66 to 79 name no member, though casting one
        /// still succeeds and yields an unnamed value.
        /// </summary>
        [System.ComponentModel.Description("Diamond Cut")]
        DiamondCutCategory = 80,

        [System.ComponentModel.Description("[New Diamond Cut...]")]
        DiamondCutNewItem = 81,

        [System.ComponentModel.Description("[Default Diamond Cut]")]
        DiamondCutDefaultItem = 82,

        [System.ComponentModel.Description("[Empty Template]")]
        DiamondCutEmptyTemplate = 83,

        [System.ComponentModel.Description("Diamond Cut")]
        DiamondCut = 83,

        [System.ComponentModel.Description("Diamond Cut")]
        DiamondCutCurrentStrategy = 84,

        [System.ComponentModel.Description("")]
        DiamondCutEmptyItem = 85,
        #endregion

        #region Thread Milling
        /// <summary>
        /// Thread Milling uses base 100, giving 100 to 105, with ThreadMilling and its empty
        /// template both at 103.
        /// </summary>
        [System.ComponentModel.Description("Thread Milling")]
        ThreadMillingCategory = 100,

        [System.ComponentModel.Description("[New Thread Milling...]")]
        ThreadMillingNewItem = 101,

        [System.ComponentModel.Description("[Default Thread Milling]")]
        ThreadMillingDefaultItem = 102,

        [System.ComponentModel.Description("[Empty Template]")]
        ThreadMillingEmptyTemplate = 103,

        [System.ComponentModel.Description("Thread Milling")]
        ThreadMilling = 103,

        [System.ComponentModel.Description("Thread Milling")]
        ThreadMillingCurrentStrategy = 104,

        [System.ComponentModel.Description("")]
        ThreadMillingEmptyItem = 105,
        #endregion

        #region Unknown Category
        /// <summary>
        /// The Unknown block has only three rows, 1000 to 1002, with no new, default,
        /// empty-template or current-strategy entries; Unknown at 1001 is the value
        /// TemplateCategory.Unknown casts to.
        /// </summary>
        [System.ComponentModel.Description("Not Defined")]
        UnknownCategory = 1000,

        [System.ComponentModel.Description("Not Defined")]
        Unknown = 1001,

        [System.ComponentModel.Description("")]
        UnknownEmptyItem = 1002
        #endregion
    }

    /// <summary>
    /// Each member equals the same-named TemplateCategoryDisplay member; Fills is 43 in both, so
    /// casting TemplateCategory.Fills gives value 43, while a display value such as 44 casts back
    /// to an undefined TemplateCategory.
    /// </summary>
    [System.Serializable]
    public enum TemplateCategory
    {
        Drills = 13,

        PlasmaOrRouting = 23,

        Centreline = 33,

        Fills = 43,

        Text = 53,

        Nesting = 63,

        DiamondCut = 83,

        ThreadMilling = 103,

        Unknown = 1001,
    }
        
    /// <summary>
    /// Describes how the objects will be order cut, before post processing occurs.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(CaldaRen.CustomTypeConverters.DescriptionAttributeEnumConverter<OutputOrderingEnum>))]
    public enum OutputOrderingEnum
    {
        /// <summary>
        /// Values follow declaration order, CutOrder 0 through Layer 3, so inserting a member
        /// shifts every later value.
        /// </summary>
        [System.ComponentModel.Description("Cut Ordering")]
        CutOrder,

        [System.ComponentModel.Description("Tool Number Order")]
        ToolNumber,

        [System.ComponentModel.Description("Shape Order")]
        ShapeNumber,

        [System.ComponentModel.Description("Layer Order")]
        Layer
    };

    /// <summary>
    /// Values are explicit, 0 to 5, so members can be reordered without renumbering; the three
    /// T-Cut members take 3, 4 and 5.
    /// </summary>
    public enum RailCutDirection
    {
        [System.ComponentModel.Description("Vertical")]
        Vertical = 0,
        [System.ComponentModel.Description("Horizontal")]
        Horizontal = 1,
        [System.ComponentModel.Description("L-Cut")]
        LCut = 2,
        [System.ComponentModel.Description("T-Cut (vertical)")]
        TCut = 3,
        [System.ComponentModel.Description("T-Cut (horizontal)")]
        TCutHorizontal = 4,
        [System.ComponentModel.Description("T-Cut (maximum remnant size)")]
        TCutPreferential = 5
    }

    /// <summary>
    /// ByTemplate is 0 and ByLayer 1, so a default-initialised field of this type reads ByTemplate.
    /// </summary>
    public enum ToolpathByOptions
    {
        ByTemplate,
        ByLayer
    }

    /// <summary>
    /// Values are implicit: the five designer modes take 0 to 4, nest 5, Frame 6, ReportPrint 7,
    /// NestingPrint 8, ExportOnly 9 and ExportAndBackup 10. Adding a member anywhere but the end
    /// renumbers those after it.
    /// </summary>
    public enum PrintMode
    {
        [System.ComponentModel.Description("Part Label Designer")]
        PartLabels,

        [System.ComponentModel.Description("Nest Report Designer")]
        NestReport,

        [System.ComponentModel.Description("Sheet Label Designer")]
        SheetLabels,

        [System.ComponentModel.Description("Remnant Label Designer")]
        RemnantLabels,

        [System.ComponentModel.Description("Nest Label Designer")]
        NestLabels,

        // Modes the host (003) prints and exports with.
        nest,
        /// <summary>
        /// Frame, ReportPrint and NestingPrint, like nest, carry no Description attribute, unlike
        /// the designer and export modes.
        /// </summary>
        Frame,
        ReportPrint,
        NestingPrint,

        [System.ComponentModel.Description("Export only")]
        ExportOnly,

        [System.ComponentModel.Description("Export and backup")]
        ExportAndBackup
    }
}
