using System.Globalization;

/// <summary>
/// The module's own texts, kept under numbers or keys. The table behind them is not part of the
/// code base, so each number or key is given back as its text.
/// </summary>
internal static class StringLookup
{
    public static string wa(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    public static string fl(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    public static string Get(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }

    public static string Get(string key)
    {
        return key;
    }
}
