/// <summary>
/// Names by which the host reaches the ATP module (title "SYSARTATP", as Globals.IsATPLoaded has it) and its open method (FormDalveRen.ATPStart: it shows the open dialog and imports DXF files itself).
/// </summary>
internal static class ATP
{
    public const string ATPSHELL_NAME = "SYSARTATP";
    public const string METHOD_ATPSHELL_USEROPEN = "ATPStart";
}
