namespace SettingsData {
    // The members of Strings that Strings.Designer.cs lacks; their texts are in Strings.resx.
    internal partial class Strings {
        /// <summary>
        /// Every getter looks up a key equal to its own name. GetString returns null when the key
        /// is missing, and a null resourceCulture means the current UI culture is used. Nothing is
        /// cached here, so each read performs a fresh lookup.
        /// </summary>
        internal static string ArcVolts {
            get {
                return ResourceManager.GetString("ArcVolts", resourceCulture);
            }
        }

        internal static string ContinuousSpiral {
            get {
                return ResourceManager.GetString("ContinuousSpiral", resourceCulture);
            }
        }

        internal static string CutOutsideMill {
            get {
                return ResourceManager.GetString("CutOutsideMill", resourceCulture);
            }
        }

        internal static string CutWidth {
            get {
                return ResourceManager.GetString("CutWidth", resourceCulture);
            }
        }

        internal static string CycleCategory {
            get {
                return ResourceManager.GetString("CycleCategory", resourceCulture);
            }
        }

        internal static string Depth {
            get {
                return ResourceManager.GetString("Depth", resourceCulture);
            }
        }

        internal static string DepthRelativeToString {
            get {
                return ResourceManager.GetString("DepthRelativeToString", resourceCulture);
            }
        }

        /// <summary>
        /// The Descr_ entries are separate keys from the plain names, e.g. ExactStartLocation.
        /// Renaming one does not rename the other.
        /// </summary>
        internal static string Descr_ExactStartLocation {
            get {
                return ResourceManager.GetString("Descr_ExactStartLocation", resourceCulture);
            }
        }

        internal static string Descr_ExtraSpaces {
            get {
                return ResourceManager.GetString("Descr_ExtraSpaces", resourceCulture);
            }
        }

        internal static string Descr_IsDrillingTool {
            get {
                return ResourceManager.GetString("Descr_IsDrillingTool", resourceCulture);
            }
        }

        internal static string Descr_IsThreadMillingTool {
            get {
                return ResourceManager.GetString("Descr_IsThreadMillingTool", resourceCulture);
            }
        }

        internal static string Descr_LeadOffset {
            get {
                return ResourceManager.GetString("Descr_LeadOffset", resourceCulture);
            }
        }

        internal static string Descr_MaxCornerLength {
            get {
                return ResourceManager.GetString("Descr_MaxCornerLength", resourceCulture);
            }
        }

        internal static string Descr_MaxDepthPerPass {
            get {
                return ResourceManager.GetString("Descr_MaxDepthPerPass", resourceCulture);
            }
        }

        internal static string Descr_MinimumCornerAngle {
            get {
                return ResourceManager.GetString("Descr_MinimumCornerAngle", resourceCulture);
            }
        }

        internal static string Descr_Overburn {
            get {
                return ResourceManager.GetString("Descr_Overburn", resourceCulture);
            }
        }

        internal static string Descr_PrepierceOffset {
            get {
                return ResourceManager.GetString("Descr_PrepierceOffset", resourceCulture);
            }
        }

        internal static string Descr_RedrawHeight {
            get {
                return ResourceManager.GetString("Descr_RedrawHeight", resourceCulture);
            }
        }

        internal static string Descr_TextWidthRatio {
            get {
                return ResourceManager.GetString("Descr_TextWidthRatio", resourceCulture);
            }
        }

        internal static string Descr_ThreadCutInDepthAtBottom {
            get {
                return ResourceManager.GetString("Descr_ThreadCutInDepthAtBottom", resourceCulture);
            }
        }

        internal static string Descr_TrailingOffset {
            get {
                return ResourceManager.GetString("Descr_TrailingOffset", resourceCulture);
            }
        }

        internal static string Descr_VCut {
            get {
                return ResourceManager.GetString("Descr_VCut", resourceCulture);
            }
        }

        internal static string Dwell {
            get {
                return ResourceManager.GetString("Dwell", resourceCulture);
            }
        }

        internal static string ExactStartLocation {
            get {
                return ResourceManager.GetString("ExactStartLocation", resourceCulture);
            }
        }

        internal static string ExtraSpaces {
            get {
                return ResourceManager.GetString("ExtraSpaces", resourceCulture);
            }
        }

        internal static string FinishDepth {
            get {
                return ResourceManager.GetString("FinishDepth", resourceCulture);
            }
        }

        internal static string HasLeadin {
            get {
                return ResourceManager.GetString("HasLeadin", resourceCulture);
            }
        }

        internal static string HasLeadout {
            get {
                return ResourceManager.GetString("HasLeadout", resourceCulture);
            }
        }

        internal static string IsDrillingTool {
            get {
                return ResourceManager.GetString("IsDrillingTool", resourceCulture);
            }
        }

        internal static string IsThreadMillingTool {
            get {
                return ResourceManager.GetString("IsThreadMillingTool", resourceCulture);
            }
        }

        internal static string LeadingOffset {
            get {
                return ResourceManager.GetString("LeadingOffset", resourceCulture);
            }
        }

        internal static string MaxCornerLength {
            get {
                return ResourceManager.GetString("MaxCornerLength", resourceCulture);
            }
        }

        internal static string MaxDepthPerPass {
            get {
                return ResourceManager.GetString("MaxDepthPerPass", resourceCulture);
            }
        }

        /// <summary>
        /// The _DisplayName key is separate from MaxDepthPerPass, so both must exist in the resx
        /// for both getters to return text.
        /// </summary>
        internal static string MaxDepthPerPass_DisplayName {
            get {
                return ResourceManager.GetString("MaxDepthPerPass_DisplayName", resourceCulture);
            }
        }

        internal static string MaxZFeedRate {
            get {
                return ResourceManager.GetString("MaxZFeedRate", resourceCulture);
            }
        }

        internal static string MinimumCornerAngle {
            get {
                return ResourceManager.GetString("MinimumCornerAngle", resourceCulture);
            }
        }

        internal static string NumberOfPasses {
            get {
                return ResourceManager.GetString("NumberOfPasses", resourceCulture);
            }
        }

        internal static string Overburn {
            get {
                return ResourceManager.GetString("Overburn", resourceCulture);
            }
        }

        internal static string PierceDelay {
            get {
                return ResourceManager.GetString("PierceDelay", resourceCulture);
            }
        }

        internal static string PierceHeight {
            get {
                return ResourceManager.GetString("PierceHeight", resourceCulture);
            }
        }

        internal static string PrepierceOffset {
            get {
                return ResourceManager.GetString("PrepierceOffset", resourceCulture);
            }
        }

        /// <summary>
        /// The three PrinterText keys are looked up independently. A missing one gives null for
        /// that getter alone.
        /// </summary>
        internal static string PrinterText_Code {
            get {
                return ResourceManager.GetString("PrinterText_Code", resourceCulture);
            }
        }

        internal static string PrinterText_Description {
            get {
                return ResourceManager.GetString("PrinterText_Description", resourceCulture);
            }
        }

        internal static string PrinterText_Name {
            get {
                return ResourceManager.GetString("PrinterText_Name", resourceCulture);
            }
        }

        internal static string PropertyWrapper_Inlay_Category {
            get {
                return ResourceManager.GetString("PropertyWrapper_Inlay_Category", resourceCulture);
            }
        }

        internal static string RampLeadin {
            get {
                return ResourceManager.GetString("RampLeadin", resourceCulture);
            }
        }

        internal static string RedrawHeight {
            get {
                return ResourceManager.GetString("RedrawHeight", resourceCulture);
            }
        }

        internal static string ReverseDirection {
            get {
                return ResourceManager.GetString("ReverseDirection", resourceCulture);
            }
        }

        internal static string SharpCorners {
            get {
                return ResourceManager.GetString("SharpCorners", resourceCulture);
            }
        }

        internal static string SpindleSpeed {
            get {
                return ResourceManager.GetString("SpindleSpeed", resourceCulture);
            }
        }

        internal static string SpindleSpeed_DisplayName {
            get {
                return ResourceManager.GetString("SpindleSpeed_DisplayName", resourceCulture);
            }
        }

        internal static string StartCategory {
            get {
                return ResourceManager.GetString("StartCategory", resourceCulture);
            }
        }

        internal static string StartCutCategory {
            get {
                return ResourceManager.GetString("StartCutCategory", resourceCulture);
            }
        }

        internal static string StartDepth {
            get {
                return ResourceManager.GetString("StartDepth", resourceCulture);
            }
        }

        internal static string TextWidthRatio {
            get {
                return ResourceManager.GetString("TextWidthRatio", resourceCulture);
            }
        }

        internal static string TextWidthRatio_DisplayName {
            get {
                return ResourceManager.GetString("TextWidthRatio_DisplayName", resourceCulture);
            }
        }

        internal static string ThreadCutInDepthAtBottom {
            get {
                return ResourceManager.GetString("ThreadCutInDepthAtBottom", resourceCulture);
            }
        }

        internal static string ThreadCutInDepthAtTop {
            get {
                return ResourceManager.GetString("ThreadCutInDepthAtTop", resourceCulture);
            }
        }

        internal static string ThreadHasTaper {
            get {
                return ResourceManager.GetString("ThreadHasTaper", resourceCulture);
            }
        }

        internal static string ThreadIsRightHanded {
            get {
                return ResourceManager.GetString("ThreadIsRightHanded", resourceCulture);
            }
        }

        internal static string ThreadPitch {
            get {
                return ResourceManager.GetString("ThreadPitch", resourceCulture);
            }
        }

        internal static string ThreadTaperAngle {
            get {
                return ResourceManager.GetString("ThreadTaperAngle", resourceCulture);
            }
        }

        internal static string ToolChangerArgumentName {
            get {
                return ResourceManager.GetString("ToolChangerArgumentName", resourceCulture);
            }
        }

        internal static string ToolChangerPositionIDArgumentName {
            get {
                return ResourceManager.GetString("ToolChangerPositionIDArgumentName", resourceCulture);
            }
        }

        /// <summary>
        /// This is message text for an exception, read at the moment it is thrown, in the culture
        /// current at that time.
        /// </summary>
        internal static string ToolChangerPositionInUseException {
            get {
                return ResourceManager.GetString("ToolChangerPositionInUseException", resourceCulture);
            }
        }

        internal static string ToolChangerTypeError {
            get {
                return ResourceManager.GetString("ToolChangerTypeError", resourceCulture);
            }
        }

        /// <summary>
        /// Although the name suggests a path, this is still a localized resource string, looked up
        /// per culture like the rest.
        /// </summary>
        internal static string ToolChangerXmlPath {
            get {
                return ResourceManager.GetString("ToolChangerXmlPath", resourceCulture);
            }
        }

        internal static string ToolName {
            get {
                return ResourceManager.GetString("ToolName", resourceCulture);
            }
        }

        internal static string ToolNumber {
            get {
                return ResourceManager.GetString("ToolNumber", resourceCulture);
            }
        }

        /// <summary>
        /// Long keys such as this one must match the resx name character for character, or the
        /// getter returns null.
        /// </summary>
        internal static string ToolpathingDialog_ParameterCategory_ThreadMilling {
            get {
                return ResourceManager.GetString("ToolpathingDialog_ParameterCategory_ThreadMilling", resourceCulture);
            }
        }

        internal static string ToolpathingDialog_ParameterCategory_ThreadMilling_PreparationSpeedChangeDisplayName {
            get {
                return ResourceManager.GetString("ToolpathingDialog_ParameterCategory_ThreadMilling_PreparationSpeedChangeDisplayName", resourceCulture);
            }
        }

        internal static string ToolpathingParameters_Category_Preparation {
            get {
                return ResourceManager.GetString("ToolpathingParameters_Category_Preparation", resourceCulture);
            }
        }

        internal static string ToolpathingParameters_Inlay {
            get {
                return ResourceManager.GetString("ToolpathingParameters_Inlay", resourceCulture);
            }
        }

        internal static string ToolpathingParameters_ThreadCleanUp {
            get {
                return ResourceManager.GetString("ToolpathingParameters_ThreadCleanUp", resourceCulture);
            }
        }

        internal static string TopToBottom {
            get {
                return ResourceManager.GetString("TopToBottom", resourceCulture);
            }
        }

        internal static string TrailingOffset {
            get {
                return ResourceManager.GetString("TrailingOffset", resourceCulture);
            }
        }

        internal static string VCut {
            get {
                return ResourceManager.GetString("VCut", resourceCulture);
            }
        }

        internal static string VCut_DisplayName {
            get {
                return ResourceManager.GetString("VCut_DisplayName", resourceCulture);
            }
        }

        internal static string XOffset {
            get {
                return ResourceManager.GetString("XOffset", resourceCulture);
            }
        }

        internal static string XYFeedRate {
            get {
                return ResourceManager.GetString("XYFeedRate", resourceCulture);
            }
        }

        internal static string YOffset {
            get {
                return ResourceManager.GetString("YOffset", resourceCulture);
            }
        }

        internal static string ZFeedRate {
            get {
                return ResourceManager.GetString("ZFeedRate", resourceCulture);
            }
        }

        internal static string ZOffset {
            get {
                return ResourceManager.GetString("ZOffset", resourceCulture);
            }
        }

    }
}
