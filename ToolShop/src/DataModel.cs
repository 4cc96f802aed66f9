/// <summary>
/// File types the host opens.
/// </summary>
internal static class DataModel
{
    /// <summary>
    /// Open-dialog filter entries 2 and 3 (ExportFormat.DXF and ExportFormat.ATS); entry 1 is the
    /// CNC entry built from Resources.OpenFilter and Resources.AllSupportedFormat.
    /// </summary>
    public const string FILE_TYPE_FILTER = "DXF drawings (*.dxf)|*.dxf|ToolShop jobs (*.ats)|*.ats";
}
