using System.Globalization;

/// <summary>
/// The program's own texts, kept under numbers. The table behind the numbers is not part of the
/// code base, so each number is given back as its text.
/// </summary>
internal static class StringResources
{
    public static string GetString(int id)
    {
        return id.ToString(CultureInfo.InvariantCulture);
    }
}
