using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;

namespace SettingsData.Properties
{
    /// <summary>
    /// The user settings that Globals reads and writes; each has its default value.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so access from several threads is serialised. Every
        /// caller shares this one instance through Default.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The handler runs on every Save, before the values are written.
        /// </summary>
        public Settings()
        {
            // Mono stores a user setting that still holds its default value as an empty value,
            // which reads back as an empty text or colour; each is stored with its value instead.
            SettingsSaving += delegate
            {
                // Reading and then writing a value marks it as changed so it is written out. Only
                // user-scoped settings with a DefaultSettingValue are touched. The four
                // StringCollection settings and the two connection strings are left alone.
                foreach (SettingsProperty property in Properties)
                    if (property.DefaultValue != null && property.Attributes[typeof(UserScopedSettingAttribute)] != null)
                        this[property.Name] = this[property.Name];
            };
        }

        /// <summary>
        /// Each key passed to this[...] must equal the property name. Settings are looked up by
        /// that name, so changing one without the other throws SettingsPropertyNotFoundException,
        /// and renaming both leaves stored user values under the old name. The cast must match the
        /// declared type exactly, because the indexer returns the value boxed as that type.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("90")]
        public double ArcAngleGeneralCleanupLimit
        {
            get { return (double)this["ArcAngleGeneralCleanupLimit"]; }
            set { this["ArcAngleGeneralCleanupLimit"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.01")]
        public double ArcCleanupTolerance
        {
            get { return (double)this["ArcCleanupTolerance"]; }
            set { this["ArcCleanupTolerance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AutoMoveLeadin
        {
            get { return (bool)this["AutoMoveLeadin"]; }
            set { this["AutoMoveLeadin"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CheckDrawingsForErrors
        {
            get { return (bool)this["CheckDrawingsForErrors"]; }
            set { this["CheckDrawingsForErrors"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool CleanUpOnImport
        {
            get { return (bool)this["CleanUpOnImport"]; }
            set { this["CleanUpOnImport"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.01")]
        public double CleanupTolerance
        {
            get { return (double)this["CleanupTolerance"]; }
            set { this["CleanupTolerance"] = value; }
        }

        /// <summary>
        /// Colour defaults are named colours converted from text by the Color type converter. A
        /// name it does not know fails when the default is first read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Magenta")]
        public Color ColorBridges
        {
            get { return (Color)this["ColorBridges"]; }
            set { this["ColorBridges"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Cyan")]
        public Color ColorComplexShape
        {
            get { return (Color)this["ColorComplexShape"]; }
            set { this["ColorComplexShape"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Yellow")]
        public Color ColorEditingNode
        {
            get { return (Color)this["ColorEditingNode"]; }
            set { this["ColorEditingNode"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Red")]
        public Color ColorEditingNodeSelected
        {
            get { return (Color)this["ColorEditingNodeSelected"]; }
            set { this["ColorEditingNodeSelected"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Blue")]
        public Color ColorExternalShape
        {
            get { return (Color)this["ColorExternalShape"]; }
            set { this["ColorExternalShape"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("DimGray")]
        public Color ColorGrid
        {
            get { return (Color)this["ColorGrid"]; }
            set { this["ColorGrid"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Green")]
        public Color ColorInternalShape
        {
            get { return (Color)this["ColorInternalShape"]; }
            set { this["ColorInternalShape"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("White")]
        public Color ColorMaterialBounds
        {
            get { return (Color)this["ColorMaterialBounds"]; }
            set { this["ColorMaterialBounds"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Orange")]
        public Color ColorOpenCountour
        {
            // The key keeps this spelling. A changed key would no longer find values already
            // stored.
            get { return (Color)this["ColorOpenCountour"]; }
            set { this["ColorOpenCountour"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Red")]
        public Color ColorSelectedExternalShape
        {
            get { return (Color)this["ColorSelectedExternalShape"]; }
            set { this["ColorSelectedExternalShape"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Red")]
        public Color ColorSelectedInternalShape
        {
            get { return (Color)this["ColorSelectedInternalShape"]; }
            set { this["ColorSelectedInternalShape"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Yellow")]
        public Color ColorSnapPoints
        {
            get { return (Color)this["ColorSnapPoints"]; }
            set { this["ColorSnapPoints"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Lime")]
        public Color ColorToolPath
        {
            get { return (Color)this["ColorToolPath"]; }
            set { this["ColorToolPath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Black")]
        public Color ColorWindowBackground
        {
            get { return (Color)this["ColorWindowBackground"]; }
            set { this["ColorWindowBackground"] = value; }
        }

        /// <summary>
        /// An empty default gives an empty string, not null.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ContactBusinessName
        {
            get { return (string)this["ContactBusinessName"]; }
            set { this["ContactBusinessName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ContactEmailAddress
        {
            get { return (string)this["ContactEmailAddress"]; }
            set { this["ContactEmailAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ContactEmployeeName
        {
            get { return (string)this["ContactEmployeeName"]; }
            set { this["ContactEmployeeName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ContactFaxNumber
        {
            get { return (string)this["ContactFaxNumber"]; }
            set { this["ContactFaxNumber"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ContactPhoneNumber
        {
            get { return (string)this["ContactPhoneNumber"]; }
            set { this["ContactPhoneNumber"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ContactPostalAddress
        {
            get { return (string)this["ContactPostalAddress"]; }
            set { this["ContactPostalAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ContactWebsiteURL
        {
            get { return (string)this["ContactWebsiteURL"]; }
            set { this["ContactWebsiteURL"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double CostCutTimeCorrectionFactor
        {
            get { return (double)this["CostCutTimeCorrectionFactor"]; }
            set { this["CostCutTimeCorrectionFactor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public double CostToolChangeTime
        {
            get { return (double)this["CostToolChangeTime"]; }
            set { this["CostToolChangeTime"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public double CostToolLiftTime
        {
            get { return (double)this["CostToolLiftTime"]; }
            set { this["CostToolLiftTime"] = value; }
        }

        /// <summary>
        /// There is no default, so this reads null until first assigned, and Ordering checks for
        /// that. Entries may be enum names or Description texts.
        /// </summary>
        [UserScopedSetting]
        public StringCollection CutOrderPreference
        {
            get { return (StringCollection)this["CutOrderPreference"]; }
            set { this["CutOrderPreference"] = value; }
        }

        /// <summary>
        /// Plain text, unlike UIUnits, which is converted to UnitType. Nothing here checks this
        /// text against the enum.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Millimeters")]
        public string DXFUnits
        {
            get { return (string)this["DXFUnits"]; }
            set { this["DXFUnits"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public double DefaultDuplicateGap
        {
            get { return (double)this["DefaultDuplicateGap"]; }
            set { this["DefaultDuplicateGap"] = value; }
        }

        /// <summary>
        /// Declared as string, so the default is the text "0".
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public string DefaultLayer
        {
            get { return (string)this["DefaultLayer"]; }
            set { this["DefaultLayer"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5")]
        public double DefaultPlungeStartHeight
        {
            get { return (double)this["DefaultPlungeStartHeight"]; }
            set { this["DefaultPlungeStartHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public double DefaultRedrawHeight
        {
            get { return (double)this["DefaultRedrawHeight"]; }
            set { this["DefaultRedrawHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public double DefaultTravellingHeight
        {
            get { return (double)this["DefaultTravellingHeight"]; }
            set { this["DefaultTravellingHeight"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10000")]
        public double DefaultTravellingSpeed
        {
            get { return (double)this["DefaultTravellingSpeed"]; }
            set { this["DefaultTravellingSpeed"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("5000")]
        public double DefaultVerticalRapidSpeed
        {
            get { return (double)this["DefaultVerticalRapidSpeed"]; }
            set { this["DefaultVerticalRapidSpeed"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DetailedToolChangeDialogs
        {
            get { return (bool)this["DetailedToolChangeDialogs"]; }
            set { this["DetailedToolChangeDialogs"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool DrillCircularShapesOnly
        {
            get { return (bool)this["DrillCircularShapesOnly"]; }
            set { this["DrillCircularShapesOnly"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Force2DImport
        {
            get { return (bool)this["Force2DImport"]; }
            set { this["Force2DImport"] = value; }
        }

        /// <summary>
        /// Declared float, not double like the other sizes, so the cast must stay float.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public float GridSizeX
        {
            get { return (float)this["GridSizeX"]; }
            set { this["GridSizeX"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public float GridSizeY
        {
            get { return (float)this["GridSizeY"]; }
            set { this["GridSizeY"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool HierarchyOnImport
        {
            get { return (bool)this["HierarchyOnImport"]; }
            set { this["HierarchyOnImport"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IgnoreLayersOnDXFImport
        {
            get { return (bool)this["IgnoreLayersOnDXFImport"]; }
            set { this["IgnoreLayersOnDXFImport"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool InverseZooming
        {
            get { return (bool)this["InverseZooming"]; }
            set { this["InverseZooming"] = value; }
        }

        /// <summary>
        /// There is no default, so this reads null until first assigned. Entries not in the current
        /// job are dropped by Ordering.
        /// </summary>
        [UserScopedSetting]
        public StringCollection LayerOrdering
        {
            get { return (StringCollection)this["LayerOrdering"]; }
            set { this["LayerOrdering"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool MergeToDefaultLayer
        {
            get { return (bool)this["MergeToDefaultLayer"]; }
            set { this["MergeToDefaultLayer"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.001")]
        public double MinimumSegmentLength
        {
            get { return (double)this["MinimumSegmentLength"]; }
            set { this["MinimumSegmentLength"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double NudgeDistance
        {
            get { return (double)this["NudgeDistance"]; }
            set { this["NudgeDistance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public double NudgeRotation
        {
            get { return (double)this["NudgeRotation"]; }
            set { this["NudgeRotation"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.003")]
        public double OutputArcThreshold
        {
            get { return (double)this["OutputArcThreshold"]; }
            set { this["OutputArcThreshold"] = value; }
        }

        /// <summary>
        /// There is no default. Ordering turns the null into an empty list.
        /// </summary>
        [UserScopedSetting]
        public StringCollection OutputLayerList
        {
            get { return (StringCollection)this["OutputLayerList"]; }
            set { this["OutputLayerList"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OutputSpecificLayers
        {
            get { return (bool)this["OutputSpecificLayers"]; }
            set { this["OutputSpecificLayers"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool OverrideCutOrder
        {
            get { return (bool)this["OverrideCutOrder"]; }
            set { this["OverrideCutOrder"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("15")]
        public double PolarAngleIncrement
        {
            get { return (double)this["PolarAngleIncrement"]; }
            set { this["PolarAngleIncrement"] = value; }
        }

        /// <summary>
        /// The default includes the leading dot.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue(".nc")]
        public string PostProcessorExportExt
        {
            get { return (string)this["PostProcessorExportExt"]; }
            set { this["PostProcessorExportExt"] = value; }
        }

        /// <summary>
        /// The default is a relative folder path ending in a slash, not a file name.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("External_Drivers/Post_Processors/")]
        public string PostProcessorFile
        {
            get { return (string)this["PostProcessorFile"]; }
            set { this["PostProcessorFile"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool RepositionDXFOnImport
        {
            get { return (bool)this["RepositionDXFOnImport"]; }
            set { this["RepositionDXFOnImport"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowGrid
        {
            get { return (bool)this["ShowGrid"]; }
            set { this["ShowGrid"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SnapToArcCentre
        {
            get { return (bool)this["SnapToArcCentre"]; }
            set { this["SnapToArcCentre"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SnapToEdge
        {
            get { return (bool)this["SnapToEdge"]; }
            set { this["SnapToEdge"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SnapToEndPoint
        {
            get { return (bool)this["SnapToEndPoint"]; }
            set { this["SnapToEndPoint"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SnapToGrid
        {
            get { return (bool)this["SnapToGrid"]; }
            set { this["SnapToGrid"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SnapToIntersection
        {
            get { return (bool)this["SnapToIntersection"]; }
            set { this["SnapToIntersection"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SnapToMidpoint
        {
            get { return (bool)this["SnapToMidpoint"]; }
            set { this["SnapToMidpoint"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SnapToPerpendicular
        {
            get { return (bool)this["SnapToPerpendicular"]; }
            set { this["SnapToPerpendicular"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SnapToTangent
        {
            get { return (bool)this["SnapToTangent"]; }
            set { this["SnapToTangent"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool SnapsEnabled
        {
            get { return (bool)this["SnapsEnabled"]; }
            set { this["SnapsEnabled"] = value; }
        }

        /// <summary>
        /// Tool numbers are held as text. There is no default, and Ordering drops entries that fail
        /// int.Parse.
        /// </summary>
        [UserScopedSetting]
        public StringCollection ToolOrdering
        {
            get { return (StringCollection)this["ToolOrdering"]; }
            set { this["ToolOrdering"] = value; }
        }

        /// <summary>
        /// Application-scoped settings have no setter here. Their values come from the application
        /// configuration, not the per-user file, and Save does not write them.
        /// </summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=ToolShop.mdb")]
        public string ToolShopConnectionString
        {
            get { return (string)this["ToolShopConnectionString"]; }
        }

        /// <summary>
        /// The default is empty.
        /// </summary>
        [ApplicationScopedSetting]
        [SpecialSetting(SpecialSetting.ConnectionString)]
        [DefaultSettingValue("")]
        public string ToolShopConnectionStringServer
        {
            get { return (string)this["ToolShopConnectionStringServer"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0.01")]
        public double ToolpathingTolerance
        {
            get { return (double)this["ToolpathingTolerance"]; }
            set { this["ToolpathingTolerance"] = value; }
        }

        /// <summary>
        /// The default text must match a UnitType member name. Renaming that member makes the
        /// default fail to convert.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Millimeters")]
        public SettingsData.UnitType UIUnits
        {
            get { return (SettingsData.UnitType)this["UIUnits"]; }
            set { this["UIUnits"] = value; }
        }

        /// <summary>
        /// Declared int, so the cast must stay int.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public int UIUnitsDecimals
        {
            get { return (int)this["UIUnitsDecimals"]; }
            set { this["UIUnitsDecimals"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Upgrade2014_09_16Installed_RailCutPathClearance
        {
            get { return (bool)this["Upgrade2014_09_16Installed_RailCutPathClearance"]; }
            set { this["Upgrade2014_09_16Installed_RailCutPathClearance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseSmoothCamera
        {
            get { return (bool)this["UseSmoothCamera"]; }
            set { this["UseSmoothCamera"] = value; }
        }
    }
}
