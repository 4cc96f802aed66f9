/// <summary>
/// Formats start at 1, as open-dialog filter indexes do; None (0) is no format.
/// </summary>
public enum ExportFormat
{
    None = 0,
    CNC = 1,
    DXF = 2,
    ATS = 3,
    DXT = 4,
    TSNEST = 5
}
