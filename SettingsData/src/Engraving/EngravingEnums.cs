namespace SettingsData.Engraving
{
    /// <summary>
    /// Determines what sort of filling we will be doing.
    /// </summary>
    public enum EngravingPattern
    {
        Linear,
        IslandFill
    }


    /// <summary>
    /// The engraving templates that have changed.
    /// </summary>
    public enum EngravingTemplateChangeType
    {
        /// <summary>
        /// None is zero, so a default-initialised value means no change.
        /// </summary>
        None = 0,
        AddTemplate = 1,
        RemoveTemplate = 2,
        ReplaceToolInTemplate = 3,
        UpgradeMainToolInTemplate = 4
    }
}
