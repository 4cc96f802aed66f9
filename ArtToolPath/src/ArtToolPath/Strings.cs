namespace ArtToolPath
{
    /// <summary>
    /// Texts of the toolpath form's messages and prompts.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Caption for the information prompts below.
        /// </summary>
        public const string Information_Caption = "Information";
        public const string Info_ThreadMillListBreaksLinks = "Thread milling the selection removes the links of the selected shapes. Continue?";
        public const string Invalid_NoTextSelected = "No text is selected.";
        public const string Overwrite_ExitingTextToolpaths = "Some of the selected text already has toolpaths. Overwrite them?";
        public const string Generate_Toolpathes_No_Entites = "There are no shapes selected to toolpath.";
        public const string Remove_Toolpaths_No_Entities = "There are no shapes selected to remove toolpaths from.";
        public const string Show_Toolpath_Process_No_Work_Sheets = "There is nothing on the work sheet.";
        /// <summary>
        /// Caption for the prompts asking for the number of columns or rows.
        /// </summary>
        public const string CutOrder_Caption = "Cut Order";
        public const string CutOrder_EnterColumnCountForCutOrder = "Number of columns:";
        public const string CutOrder_EnterRowCountForCutOrder = "Number of rows:";
        // Hidden texts: their number is their text.
        public const string S_8912844 = "8912844";
        public const string S_8912845 = "8912845";
        public const string S_8912846 = "8912846";
    }

    /// <summary>
    /// Messages of the toolpath builders.
    /// </summary>
    internal static class ToolpathingMessages
    {
        /// <summary>
        /// Shown when a tool has no maximum corner length set, so sharp corners cannot be cut with
        /// it.
        /// </summary>
        public const string SharpCornersIsNotSupported = "Sharp corners are not supported by this tool: it has no maximum corner length.";
    }
}
