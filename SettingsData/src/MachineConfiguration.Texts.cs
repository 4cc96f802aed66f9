namespace SettingsData
{
    /// <summary>
    /// Texts of the machine configuration messages, as the other copy of MachineConfiguration
    /// writes them.
    /// </summary>
    internal static class R
    {
        public const string _DriverCouldNotBeSaved_MACHINE_PARAMETER = "machine";
        public const string _DriverCouldNotBeSaved_SAVEPATH_PARAMETER = "savePath";
        public const string _LOAD_FROM_PATH_PARAMETER = "path";
        public const string _DriverCouldNotBeSaved_INTRO_STRING = "Cannot save machine as ";
        public const string _MACHINE_CONFIGURATION_COULD_NOT_LOAD_INTRO_STRING = "Cannot load machine from ";
        public const string _DriverCouldNotBeDeleted_INTRO_STRING = "Cannot delete machine configuration ";
        public const string _DriverCouldNotBeSaved_TITLE = "Machine Settings";
        public const string _EXCEPTION_STRING_TYPE = "(";
        public const string _EXCEPTION_STRING_MESSAGE = ") ";
    }

    internal static class Constants
    {
        /// <summary> The extension of machine configuration files. </summary>
        public const string ART3_MACHINE_FILE_EXTENSION = ".machine";
    }
}
