using System.ComponentModel;
using System.Xml.Serialization;


namespace ArtToolPath
{
    /// <summary>
    /// Indicates the selection type you can change toolpath settings for.
    /// </summary>
    public enum ToolpathSelectionType
    {
        /// <summary>
        /// None is declared first, so it is value zero and the default for unset fields.
        /// </summary>
        [Description("None")]
        None,
        /// <summary>
        /// Its display text is Offset/Centreline, not the member name.
        /// </summary>
        [Description("Offset/Centreline")]
        Normal,
        [Description("Print Head")]
        PrintHead,
        [Description("Fill")]
        Fill,
        [Description("Drill/Pierce")]
        Drill,
        [Description("Thread Mill")]
        ThreadMill
    }
}
