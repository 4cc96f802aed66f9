using System.Globalization;
using System.Resources;

namespace ToolShop
{
    /// <summary>
    /// The host's texts from Resources.resx: open dialog, DXF import notices, and (Strings) the
    /// nest report.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("ToolShop.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        private static string Get(string name)
        {
            return ResourceManager.GetString(name, CultureInfo.CurrentUICulture);
        }

        internal static string AllSupportedFormat { get { return Get("AllSupportedFormat"); } }
        internal static string AtpOpenFilter { get { return Get("AtpOpenFilter"); } }
        internal static string Blocks { get { return Get("Blocks"); } }
        internal static string BlocksNotSupported { get { return Get("BlocksNotSupported"); } }
        internal static string ClickToContinue { get { return Get("ClickToContinue"); } }
        internal static string ConvertToSpline { get { return Get("ConvertToSpline"); } }
        internal static string Count { get { return Get("Count"); } }
        internal static string Errors { get { return Get("Errors"); } }
        internal static string FontsNotSupported { get { return Get("FontsNotSupported"); } }
        internal static string ForBetterAccuracy { get { return Get("ForBetterAccuracy"); } }
        internal static string ImportFileTitle { get { return Get("ImportFileTitle"); } }
        internal static string LoadingLabel { get { return Get("LoadingLabel"); } }
        internal static string MissingFonts { get { return Get("MissingFonts"); } }
        internal static string NoAtpOpenFilter { get { return Get("NoAtpOpenFilter"); } }
        internal static string OpenFileTitle { get { return Get("OpenFileTitle"); } }
        internal static string OpenFilter { get { return Get("OpenFilter"); } }
        internal static string OpenHelpKeywordATP { get { return Get("OpenHelpKeywordATP"); } }
        internal static string OpenHelpKeywordSTD { get { return Get("OpenHelpKeywordSTD"); } }
        internal static string ParsingErrorMessage { get { return Get("ParsingErrorMessage"); } }
        internal static string PolyLinesWithSpline { get { return Get("PolyLinesWithSpline"); } }
        internal static string Warning { get { return Get("Warning"); } }

        /// <summary>Texts of the nest report.</summary>
        internal static class Strings
        {
            internal static string PrintPageLabel { get { return Get("PrintPageLabel"); } }
            internal static string PrintTimeSpanFormat { get { return Get("PrintTimeSpanFormat"); } }
            internal static string ReportDimensionSeparator { get { return Get("ReportDimensionSeparator"); } }
            internal static string ReportLongDate { get { return Get("ReportLongDate"); } }
            internal static string ReportLongDateTime { get { return Get("ReportLongDateTime"); } }
            internal static string ReportNoTool { get { return Get("ReportNoTool"); } }
            internal static string ReportRemnantType { get { return Get("ReportRemnantType"); } }
            internal static string ReportShortDate { get { return Get("ReportShortDate"); } }
            internal static string ReportShortDateTime { get { return Get("ReportShortDateTime"); } }
            internal static string ReportStockType { get { return Get("ReportStockType"); } }
            internal static string ReportToolingHeader { get { return Get("ReportToolingHeader"); } }
            internal static string ReportToolLift { get { return Get("ReportToolLift"); } }
            internal static string ReportXYFeedHeader { get { return Get("ReportXYFeedHeader"); } }
            internal static string ReportXYFeedStats { get { return Get("ReportXYFeedStats"); } }
            internal static string ReportZFeedHeader { get { return Get("ReportZFeedHeader"); } }
            internal static string TimingInfoHeading { get { return Get("TimingInfoHeading"); } }
            internal static string UnknownToolName { get { return Get("UnknownToolName"); } }
        }
    }
}
