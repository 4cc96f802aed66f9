using System.Configuration;

namespace ToolShop.Properties
{
    /// <summary>
    /// The host's user settings: recent files, dialog folders and formats, export choices and the
    /// nest report's printer settings. Each has its default value.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so access to it is locked. Every caller shares this one
        /// object through Default.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each accessor's key must equal its property name, because ApplicationSettingsBase finds
        /// the setting by that name. An unknown key throws at runtime.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ApplicationVersion
        {
            get { return (string)this["ApplicationVersion"]; }
            set { this["ApplicationVersion"] = value; }
        }

        /// <summary>
        /// No DefaultSettingValue is declared, unlike most settings here. Code that reads it before
        /// any value is saved must allow for that.
        /// </summary>
        [UserScopedSetting]
        public System.Collections.Specialized.StringCollection RecentFiles
        {
            get { return (System.Collections.Specialized.StringCollection)this["RecentFiles"]; }
            set { this["RecentFiles"] = value; }
        }

        /// <summary>
        /// Defaults to 10.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int RecentCount
        {
            // The unboxing cast needs the stored value to be an int, which the declared property
            // type ensures.
            get { return (int)this["RecentCount"]; }
            set { this["RecentCount"] = value; }
        }

        /// <summary>
        /// The format settings are plain integers whose meaning comes from the code that reads
        /// them. Open defaults to 1, import to 2, export to 1.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int OpenFileFormat
        {
            get { return (int)this["OpenFileFormat"]; }
            set { this["OpenFileFormat"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int ImportFileFormat
        {
            get { return (int)this["ImportFileFormat"]; }
            set { this["ImportFileFormat"] = value; }
        }

        /// <summary>
        /// Open, import and export each keep their own folder, so choosing one dialog's folder does
        /// not move the others.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string OpenDocumentDirectory
        {
            get { return (string)this["OpenDocumentDirectory"]; }
            set { this["OpenDocumentDirectory"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ImportDocumentDirectory
        {
            get { return (string)this["ImportDocumentDirectory"]; }
            set { this["ImportDocumentDirectory"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ExportDocumentDirectory
        {
            get { return (string)this["ExportDocumentDirectory"]; }
            set { this["ExportDocumentDirectory"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int ExportFileFormat
        {
            get { return (int)this["ExportFileFormat"]; }
            set { this["ExportFileFormat"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int ExportMode
        {
            get { return (int)this["ExportMode"]; }
            set { this["ExportMode"] = value; }
        }

        /// <summary>
        /// Every export switch defaults to False until the user saves another choice.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExportPreviewOutput
        {
            get { return (bool)this["ExportPreviewOutput"]; }
            set { this["ExportPreviewOutput"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExportPrintNestLabels
        {
            get { return (bool)this["ExportPrintNestLabels"]; }
            set { this["ExportPrintNestLabels"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExportPrintNestReport
        {
            get { return (bool)this["ExportPrintNestReport"]; }
            set { this["ExportPrintNestReport"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExportPrintPartLabels
        {
            get { return (bool)this["ExportPrintPartLabels"]; }
            set { this["ExportPrintPartLabels"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExportPrintRemnantLabels
        {
            get { return (bool)this["ExportPrintRemnantLabels"]; }
            set { this["ExportPrintRemnantLabels"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ExportPrintPreview
        {
            get { return (bool)this["ExportPrintPreview"]; }
            set { this["ExportPrintPreview"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AddRemnantsToLibrary
        {
            get { return (bool)this["AddRemnantsToLibrary"]; }
            set { this["AddRemnantsToLibrary"] = value; }
        }

        /// <summary>
        /// The names are used as stored keys exactly as spelled. Renaming this setting or the
        /// message below drops values already saved under the old name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool NotifySupressImportAts
        {
            get { return (bool)this["NotifySupressImportAts"]; }
            set { this["NotifySupressImportAts"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("The imported job keeps its own worksheets and materials.")]
        public string NotifySupressionImportAtsMesage
        {
            get { return (string)this["NotifySupressionImportAtsMesage"]; }
            set { this["NotifySupressionImportAtsMesage"] = value; }
        }

        /// <summary>
        /// The NstRpt* settings are the nest report's printer and page choices, the same fields
        /// PrintingSettings holds for one report.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string NstRptSaveFile
        {
            get { return (string)this["NstRptSaveFile"]; }
            set { this["NstRptSaveFile"] = value; }
        }

        /// <summary>
        /// Paper size, paper source and margins declare no default value; the other NstRpt settings
        /// do.
        /// </summary>
        [UserScopedSetting]
        public System.Drawing.Printing.PaperSize NstRptPrintSize
        {
            get { return (System.Drawing.Printing.PaperSize)this["NstRptPrintSize"]; }
            set { this["NstRptPrintSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool NstRptLandScape
        {
            get { return (bool)this["NstRptLandScape"]; }
            set { this["NstRptLandScape"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string NstRptPrinterName
        {
            get { return (string)this["NstRptPrinterName"]; }
            set { this["NstRptPrinterName"] = value; }
        }

        [UserScopedSetting]
        public System.Drawing.Printing.PaperSource NstRptPrintSource
        {
            get { return (System.Drawing.Printing.PaperSource)this["NstRptPrintSource"]; }
            set { this["NstRptPrintSource"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int NstRptLineWidth
        {
            get { return (int)this["NstRptLineWidth"]; }
            set { this["NstRptLineWidth"] = value; }
        }

        /// <summary>
        /// "Black" is turned into a Color by its type converter, so the default must be a name or
        /// value that converter accepts.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Black")]
        public System.Drawing.Color NstRptLineColor
        {
            get { return (System.Drawing.Color)this["NstRptLineColor"]; }
            set { this["NstRptLineColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool NstRptShowPartFilenames
        {
            get { return (bool)this["NstRptShowPartFilenames"]; }
            set { this["NstRptShowPartFilenames"] = value; }
        }

        [UserScopedSetting]
        public System.Drawing.Printing.Margins NstRptMargins
        {
            get { return (System.Drawing.Printing.Margins)this["NstRptMargins"]; }
            set { this["NstRptMargins"] = value; }
        }
    }
}
