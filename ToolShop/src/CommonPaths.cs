using System.IO;
using SettingsData;

/// <summary>
/// Files the host looks for beside the program.
/// </summary>
internal static class CommonPaths
{
    public static string APP_ICON
    {
        get { return Path.Combine(Globals.ToolShopDir, "ToolShop.ico"); }
    }

    public static string SPLASHSCR_IMAGE
    {
        get { return Path.Combine(Globals.ToolShopDir, "Splash.png"); }
    }
}
