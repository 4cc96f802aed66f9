namespace SettingsData.Toolpathing
{
    public partial class ToolpathingStrategy
    {
        /// <summary>
        /// Joins a tool property's name to its parameter's in nested change notifications.
        /// </summary>
        private const string NestedPropertySeparator = ".";

        /// <summary>
        /// Prefix of the private field behind each property of a generated tool type (see
        /// ToolTypeBuilder.GenerateToolType).
        /// </summary>
        private const string ProtectedSaveprefix = "_";
    }
}
