namespace SettingsData
{
    public static partial class Globals
    {
        // The names the template loader and the worksheet cache use for the files named above.
        public const string TemplateFile = FilenameMasterTemplatesFile;
        public const string DrillFile = Filename_Pre_1_6_4_ToolpathingTemplatesDrill;
        public const string FillFile = Filename_Pre_1_6_4_ToolpathingTemplatesFills;
        public const string NestingFile = Filename_Pre_1_6_4_SearchStrategies;
        public const string TextFile = Filename_Pre_1_6_4_ToolpathingTemplatesText;
        public const string ToolPathingFile = Filename_Pre_1_6_4_ToolpathingTemplates;
        public const string OldTemplateFile = Filename_Pre_1_4_0_ToolpathingTemplates;
        public const string MaterialCacheFilename = WorksheetCacheFile.WorksheetCacheFileName;
    }
}
