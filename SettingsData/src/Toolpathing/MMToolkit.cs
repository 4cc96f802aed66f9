namespace SettingsData.Toolpathing
{
    /// <summary>
    /// Error texts of the lead-in comparison.
    /// </summary>
    internal static class MMToolkit
    {
        public const string UnknownCuttingModeError = "Unknown lead-in type.";
    }
}
