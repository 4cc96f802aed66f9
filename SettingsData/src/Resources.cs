namespace SettingsData
{
    /// <summary>
    /// Message texts of the template loader and the 1.4.0 tool changer save format.
    /// </summary>
    internal static class Resources
    {
        internal static class Errors
        {
            public const string FailedToLoadTemplates = "The templates could not be loaded: ";
            public const string ErrorSuffix = ".";
            public const string LoadTemplatesFailed = "Loading templates failed";
        }

        internal static class ResourceMessages
        {
            public const string SaveFormat_140_SerializationException = "The tool changer names and values do not match in number.";
            public const string SaveFormat_140_DeserializationException = "The saved tool changer holds no data.";
        }
    }
}
