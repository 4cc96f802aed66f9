namespace SettingsData
{
    /// <summary>
    /// Which display member of a template category TemplateCategories asks for.
    /// </summary>
    internal enum templateCategory
    {
        Display,
        New,
        Default,
        Empty
    }
}
