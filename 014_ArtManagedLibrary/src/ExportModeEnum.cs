namespace ArtManagedLibrary
{
    /// <summary>
    /// Export scope, widening from the current selection to the current sheet to every sheet.
    /// </summary>
    public enum ExportModeEnum
    {
        Selection,
        CurrentSheet,
        AllSheets
    }
}
