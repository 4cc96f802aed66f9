namespace SettingsData
{
    /// <summary>
    /// The program's hidden strings; the data behind them is not in the code base, so each stands
    /// as its number.
    /// </summary>
    internal static class v
    {
        public static string fo(int id)
        {
            return id.ToString();
        }
    }
}
