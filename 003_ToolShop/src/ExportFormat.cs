/// <summary>
/// Members start at 1, so default(ExportFormat), which is 0, is not a named format.
/// </summary>
public enum ExportFormat
{
    CNC = 1,
    DXF = 2,
    ATS = 3,
    DXT = 4,
    TSNEST = 5
}
