using System.Drawing.Printing;

/// <summary>
/// Printer and page choices of one kind of report, and the layout (*.pat) it is drawn with.
/// </summary>
public sealed class PrintingSettings
{
    public PaperSize PrintSize;
    public bool PrintLandscape;
    public string PrinterName;
    public PaperSource PrintSource;
    public string LayoutFilePath;
}
