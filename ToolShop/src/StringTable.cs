/// <summary>
/// Texts of the host's start-up questions and notices.
/// </summary>
internal static class StringTable
{
    public const string OpenLastUsedJobMessageBoxText = "The last job was not closed. Would you like to open it again?";
    public const string OpenLastUsedJobMessageBoxTitle = "Open last job";
    public const string LoadingMaterialsPleaseWait = "Loading materials, please wait...";
}
