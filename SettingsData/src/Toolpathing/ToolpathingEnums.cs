#region Using Directives

using System;
using System.ComponentModel;
using CaldaRen.CustomTypeConverters;

#endregion

namespace SettingsData.Toolpathing
{
	/// <summary>
	/// ZRapidFeed equals ZFeed | XYRapidFeed and XYFeed is zero, so these values do not combine as
	/// independent flags.
	/// </summary>
	[Flags]
	public enum FeedTypes
	{
		XYFeed = 0,
		ZFeed = 1,
		XYRapidFeed = 2,
		ZRapidFeed = 3
	}

    public enum LeadinType
    {
        None = 0,
        Straight = 1,
        Arc = 2
    }
    

    /// <summary>
    /// Contains the various types of locations in the NC code list that custom Config calls can be outputted to.
    /// </summary>
    [System.Serializable]
    [TypeConverter(typeof(DescriptiveEnumConverter))]
    public enum SequenceLocations
    {

        /// <summary>
        /// None is zero implicitly; the remaining values are numbered explicitly.
        /// </summary>
        [Description("Not directly outputted to NC Code")]
        None,
        [Description("Before any objects are cut")]
        JobStart = 1,
        [Description("At the moment that the tool is changing")]
        NewTool = 2,
        [Description("Before a non-cutting movement")]
        WhileTravelling = 3,
        [Description("Before a cutting movement")]
        StartCut = 4,
        [Description("After a cutting movement")]
        EndCut = 5,
        [Description("After all objects have been cut")]
        JobEnd = 6,
        [Description("After the tool has changed")]
        AfterToolChanged = 7
    }


    /// <summary>
    /// The kinds of change made to the tool changers.
    /// </summary>
    public enum ToolChangerChangeType
    {
        None = 0,
        Add = 1,
        Remove = 2,
        Replace = 3
    }


	public enum ToolpathingTemplateChangeType
	{
		None = 0,
		AddTemplate = 1,
		RemoveTemplate = 2,
		ReplaceMainToolInTemplate = 3,
		ReplacePPToolInTemplate = 4,
		RemovePPToolInTemplate = 5,
		UpgradeMainToolInTemplate = 6,
		UpgradePPToolInTemplate = 7
	}


	/// <summary>
	/// Defines the type of ToolParameter values to expect/use.
	/// </summary>
	[System.Serializable]
	public enum ParameterTypes
	{
		Text,
		Integer,
		FloatingPoint,
		Boolean,
		/// <summary>
		/// None has no typed default fields in the property grid provider.
		/// </summary>
		None
	}


	public enum ToolpathOffset
	{
		Left,
		Centre,
		Right
	}
}
