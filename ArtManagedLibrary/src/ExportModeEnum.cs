namespace ArtManagedLibrary
{
    /// <summary>
    /// Export scope, widening from the current selection to the current sheet to every sheet.
    /// The callers' other names for each scope stand for the same value.
    /// </summary>
    public enum ExportModeEnum
    {
        Selection,
        CurrentSheet,
        AllSheets,
        SelectionOnly = Selection, SelectedObjects = Selection, ExportSelection = Selection, Selected = Selection,
        CurrentWorksheet = CurrentSheet, UseWorkSheet = CurrentSheet, Current = CurrentSheet,
        AllWorksheets = AllSheets, ExportAll = AllSheets, All = AllSheets
    }
}
