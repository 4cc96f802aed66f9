namespace ArtToolPath
{
    /// <summary>
    /// Keys the module keeps its progress windows under.
    /// </summary>
    internal static class Constants
    {
        public const string ResetLeadinsReporterKey = "ResetLeadins";
    }
}
