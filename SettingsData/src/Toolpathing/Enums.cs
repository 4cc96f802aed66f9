using System;
using System.Linq;
using CaldaRen.CustomTypeConverters;
using System.ComponentModel;

namespace SettingsData.Toolpathing
{
    /// <summary>
    /// Represents the types of feeds that are available.
    /// </summary>
    [Flags]
    public enum FeedTypes
    {
        /// <summary>
        /// The xy feed.
        /// </summary>
        XYFeed = 0x0000,

        /// <summary>
        /// The Z feed.
        /// </summary>
        ZFeed = 0x0001,

        /// <summary>
        /// The xy rapid feed.
        /// </summary>
        XYRapidFeed = 0x0002,

        /// <summary>
        /// The Z rapid feed.
        /// </summary>
        ZRapidFeed = 0x0003
    }

    /// <summary>
    /// Describes the parameter type.
    /// </summary>
    [Serializable]
    public enum ParameterTypes
    {
        /// <summary>
        /// String (text) type.
        /// </summary>
        Text,

        /// <summary>
        /// Integer type.
        /// </summary>
        Integer,

        /// <summary>
        /// Floating point type.
        /// </summary>
        FloatingPoint,

        /// <summary>
        /// Boolean (true/false) type.
        /// </summary>
        Boolean,

        /// <summary>
        /// No specific type.
        /// </summary>
        None
    }

    /// <summary>
    /// Represents the type of leadin that should be created on a V-Cut.
    /// </summary>
    public enum LeadinType
    {
        None = 0,
        Straight = 1,
        Arc = 2,
        [Description("Follow-the-Side")]
        FollowTheSide = 3
    }

    /// <summary>
    /// Dictates what the offset should be, relative to the tangent.
    /// </summary>
    public enum ToolpathOffset
    {
        /// <summary>
        /// Represents an offset to the left of the tangent.
        /// </summary>
        Left = 0,

        /// <summary>
        /// Represents no offset (exactly centred on the tangent).
        /// </summary>
        Centre = 1,

        /// <summary>
        /// Represents an offset to the right of the tangent.
        /// </summary>
        Right = 2
    }

    /// <summary>
    /// Specifies how to ramp from start to end depth.
    /// </summary>
    public enum RampingOptions
    {
        /// <summary>
        /// Each pass down will be ramped independently, so after 3 passes (of 1000mm each), consists of 3 individual ramping passes.
        /// </summary>
        SeparatePasses = 0,

        /// <summary>
        /// An entire perimeter will be ramped down from pass to pass, so after 3 passes, (also of 1000mm each), consists of 1 ramping pass: 3000mm.
        /// </summary>
        RampDownFromPassToPass = 1,

        /// <summary>
        /// Draws a complete spiral with no internal connections between rows, but an entire row will cut down to the depth before moving
        /// to the next row. Rows are connected by a straight line.
        /// </summary>
        CompleteSpiral = 2
    }

    /// <summary>
    /// Values count up rather than using separate bits: 3 means replacing the main tool, not adding
    /// plus removing.
    /// </summary>
    public enum ToolpathingTemplateChangeType
    {
        None = 0,
        AddTemplate = 0x00000001,
        RemoveTemplate = 0x00000002,
        ReplaceMainToolInTemplate = 0x00000003,
        ReplacePPToolInTemplate = 0x00000004,
        RemovePPToolInTemplate = 0x00000005,
        UpgradeMainToolInTemplate = 0x00000006,
        UpgradePPToolInTemplate = 0x00000007,
    }

    /// <summary>
    /// Values 0 to 7 number the points where sequences are inserted, and the converter shows their
    /// descriptions. The numbers do not follow job order: AfterToolChanged, 7, happens mid-job yet
    /// comes after JobEnd, 6.
    /// </summary>
    [TypeConverter(typeof(DescriptionAttributeEnumConverter<SequenceLocations>))]
    [Serializable()]
    public enum SequenceLocations
    {
        [Description("Not directly outputted to NC Code")]
        None = 0x00,

        [Description("Before any objects are cut")]
        JobStart = 0x01,

        [Description("At the moment that the tool is changing")]
        NewTool = 0x02,

        [Description("Before a non-cutting movement")]
        WhileTravelling = 0x03,

        [Description("Before a cutting movement")]
        StartCut = 0x04,

        [Description("After a cutting movement")]
        EndCut = 0x05,

        [Description("After all objects have been cut")]
        JobEnd = 0x06,

        [Description("After the tool has changed")]
        AfterToolChanged = 0x07
    }

    public enum ToolChangerChangeType
    {
        None = 0,
        /// <summary>
        /// Add, Remove and Replace take 1, 2 and 3 after None.
        /// </summary>
        Add,
        Remove,
        Replace
    }
}

namespace ArtToolPath
{
    /// <summary>
    /// Cardinal points take 1 to 4 and diagonals 5 to 8, so adding 1 does not rotate to the next
    /// compass point.
    /// </summary>
    public enum LeadinResetDirs
    {
        None = 0,
        N = 1,
        S = 2,
        E = 3,
        W = 4,
        NE = 5,
        NW = 6,
        SE = 7,
        SW = 8
    }
}
