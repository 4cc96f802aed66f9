namespace SettingsData
{
    /// <summary>
    /// The needed quantity that MaterialLibrary.Find takes: All asks for every matching sheet,
    /// counted stock or not.
    /// </summary>
    public static class CurrencyOptions
    {
        public const int All = 0;
    }
}
