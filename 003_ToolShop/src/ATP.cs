/// <summary>
/// Names by which the host reaches the ATP module (title "SYSARTATP", as Globals.IsATPLoaded has it) and its open method.
/// </summary>
internal static class ATP
{
    public const string ATPSHELL_NAME = "SYSARTATP";
    public const string METHOD_ATPSHELL_USEROPEN = "UserOpen";
}
