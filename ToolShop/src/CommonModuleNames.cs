/// <summary>
/// Titles under which the host finds particular modules.
/// </summary>
internal static class CommonModuleNames
{
    /// <summary>The touch-screen controller module.</summary>
    public const string MODULE_ART_CONTROLLER = "ARTCONTROLLER";
}
