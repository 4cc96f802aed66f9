namespace SettingsData.Toolpathing.SaveFileTypes
{
    /// <summary>
    /// Marks the saved forms of ToolTypes.soap (1.4.0 and 1.6.5).
    /// </summary>
    public interface IToolTypesSaveFormat
    {
    }
}
