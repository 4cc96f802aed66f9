/// <summary>
/// Names by which the host reaches the ATP module (title "ATP") and its open method.
/// </summary>
internal static class ATP
{
    public const string ATPSHELL_NAME = "ATP";
    public const string METHOD_ATPSHELL_USEROPEN = "UserOpen";
}
