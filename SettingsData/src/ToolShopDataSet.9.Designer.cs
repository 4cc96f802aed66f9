using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
namespace SettingsData {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ToolShopDataSet : DataSet {
        public partial class ToolLibraryRow : DataRow {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_OffNull() {
                return this.IsNull(this.tableToolLibrary.AVC_OffColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_OffNull() {
                this[this.tableToolLibrary.AVC_OffColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_Min_RadiusNull() {
                return this.IsNull(this.tableToolLibrary.AVC_Min_RadiusColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_Min_RadiusNull() {
                this[this.tableToolLibrary.AVC_Min_RadiusColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMin_Sense_DistNull() {
                return this.IsNull(this.tableToolLibrary.Min_Sense_DistColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMin_Sense_DistNull() {
                this[this.tableToolLibrary.Min_Sense_DistColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSensor_CompNull() {
                return this.IsNull(this.tableToolLibrary.Sensor_CompColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSensor_CompNull() {
                this[this.tableToolLibrary.Sensor_CompColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPierce_HeightNull() {
                return this.IsNull(this.tableToolLibrary.Pierce_HeightColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPierce_HeightNull() {
                this[this.tableToolLibrary.Pierce_HeightColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCut_HeightNull() {
                return this.IsNull(this.tableToolLibrary.Cut_HeightColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCut_HeightNull() {
                this[this.tableToolLibrary.Cut_HeightColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_backupNull() {
                return this.IsNull(this.tableToolLibrary.AVC_backupColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_backupNull() {
                this[this.tableToolLibrary.AVC_backupColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_creepNull() {
                return this.IsNull(this.tableToolLibrary.AVC_creepColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_creepNull() {
                this[this.tableToolLibrary.AVC_creepColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_accelNull() {
                return this.IsNull(this.tableToolLibrary.AVC_accelColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_accelNull() {
                this[this.tableToolLibrary.AVC_accelColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitial_Height_SenseNull() {
                return this.IsNull(this.tableToolLibrary.Initial_Height_SenseColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitial_Height_SenseNull() {
                this[this.tableToolLibrary.Initial_Height_SenseColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuto_Height_ControlNull() {
                return this.IsNull(this.tableToolLibrary.Auto_Height_ControlColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuto_Height_ControlNull() {
                this[this.tableToolLibrary.Auto_Height_ControlColumn] = System.Convert.DBNull;
            }
        }
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ToolTypeRow : DataRow {
            private ToolTypeDataTable tableToolType;
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToolTypeRow(DataRowBuilder rb) : 
                    base(rb) {
                this.tableToolType = ((ToolTypeDataTable)(this.Table));
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TypeID {
                get {
                    try {
                        return ((string)(this[this.tableToolType.TypeIDColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'TypeID\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.TypeIDColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string TYPE {
                get {
                    return ((string)(this[this.tableToolType.TYPEColumn]));
                }
                set {
                    this[this.tableToolType.TYPEColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Width {
                get {
                    try {
                        return ((string)(this[this.tableToolType.WidthColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Width\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.WidthColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Total_Length {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Total_LengthColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Total Length\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Total_LengthColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kerf_dist {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Kerf_distColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Kerf dist\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Kerf_distColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kerf_Direction {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Kerf_DirectionColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Kerf Direction\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Kerf_DirectionColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Length_comp {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Length_compColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Length comp\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Length_compColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Depth {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Max_DepthColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Max Depth\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Max_DepthColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Pass {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Max_PassColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Max Pass\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Max_PassColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Teeth {
                get {
                    try {
                        return ((string)(this[this.tableToolType.TeethColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Teeth\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.TeethColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Feed {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Max_FeedColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Max Feed\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Max_FeedColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Default_Feed {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Default_FeedColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Default Feed\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Default_FeedColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Plunge {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Max_PlungeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Max Plunge\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Max_PlungeColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Default_Plunge {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Default_PlungeColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Default Plunge\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Default_PlungeColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Dwell {
                get {
                    try {
                        return ((string)(this[this.tableToolType.DwellColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Dwell\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.DwellColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Power {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Max_PowerColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Max Power\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Max_PowerColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Def_Power {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Def_PowerColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Def Power\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Def_PowerColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Chip {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Max_ChipColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Max Chip\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Max_ChipColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Default_Chip {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Default_ChipColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Default Chip\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Default_ChipColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVC_speed {
                get {
                    try {
                        return ((string)(this[this.tableToolType.AVC_speedColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AVC speed\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.AVC_speedColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVC_Volts {
                get {
                    try {
                        return ((string)(this[this.tableToolType.AVC_VoltsColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AVC Volts\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.AVC_VoltsColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVC_Off {
                get {
                    try {
                        return ((string)(this[this.tableToolType.AVC_OffColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AVC Off\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.AVC_OffColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVC_Min_Radius {
                get {
                    try {
                        return ((string)(this[this.tableToolType.AVC_Min_RadiusColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AVC Min Radius\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.AVC_Min_RadiusColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Min_Sense_Dist {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Min_Sense_DistColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Min Sense Dist\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Min_Sense_DistColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Sensor_Comp {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Sensor_CompColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Sensor Comp\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Sensor_CompColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Pierce_Height {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Pierce_HeightColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Pierce Height\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Pierce_HeightColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Cut_Height {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Cut_HeightColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Cut Height\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Cut_HeightColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVC_backup {
                get {
                    try {
                        return ((string)(this[this.tableToolType.AVC_backupColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AVC backup\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.AVC_backupColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVC_creep {
                get {
                    try {
                        return ((string)(this[this.tableToolType.AVC_creepColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AVC creep\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.AVC_creepColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AVC_accel {
                get {
                    try {
                        return ((string)(this[this.tableToolType.AVC_accelColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'AVC accel\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.AVC_accelColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Initial_Height_Sense {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Initial_Height_SenseColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Initial Height Sense\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Initial_Height_SenseColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Auto_Height_Control {
                get {
                    try {
                        return ((string)(this[this.tableToolType.Auto_Height_ControlColumn]));
                    }
                    catch (InvalidCastException e) {
                        throw new StrongTypingException("The value for column \'Auto Height Control\' in table \'ToolType\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolType.Auto_Height_ControlColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeIDNull() {
                return this.IsNull(this.tableToolType.TypeIDColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeIDNull() {
                this[this.tableToolType.TypeIDColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWidthNull() {
                return this.IsNull(this.tableToolType.WidthColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWidthNull() {
                this[this.tableToolType.WidthColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTotal_LengthNull() {
                return this.IsNull(this.tableToolType.Total_LengthColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTotal_LengthNull() {
                this[this.tableToolType.Total_LengthColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_distNull() {
                return this.IsNull(this.tableToolType.Kerf_distColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_distNull() {
                this[this.tableToolType.Kerf_distColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_DirectionNull() {
                return this.IsNull(this.tableToolType.Kerf_DirectionColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_DirectionNull() {
                this[this.tableToolType.Kerf_DirectionColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLength_compNull() {
                return this.IsNull(this.tableToolType.Length_compColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLength_compNull() {
                this[this.tableToolType.Length_compColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_DepthNull() {
                return this.IsNull(this.tableToolType.Max_DepthColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_DepthNull() {
                this[this.tableToolType.Max_DepthColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PassNull() {
                return this.IsNull(this.tableToolType.Max_PassColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PassNull() {
                this[this.tableToolType.Max_PassColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTeethNull() {
                return this.IsNull(this.tableToolType.TeethColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTeethNull() {
                this[this.tableToolType.TeethColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_FeedNull() {
                return this.IsNull(this.tableToolType.Max_FeedColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_FeedNull() {
                this[this.tableToolType.Max_FeedColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_FeedNull() {
                return this.IsNull(this.tableToolType.Default_FeedColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_FeedNull() {
                this[this.tableToolType.Default_FeedColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PlungeNull() {
                return this.IsNull(this.tableToolType.Max_PlungeColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PlungeNull() {
                this[this.tableToolType.Max_PlungeColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_PlungeNull() {
                return this.IsNull(this.tableToolType.Default_PlungeColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_PlungeNull() {
                this[this.tableToolType.Default_PlungeColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDwellNull() {
                return this.IsNull(this.tableToolType.DwellColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDwellNull() {
                this[this.tableToolType.DwellColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PowerNull() {
                return this.IsNull(this.tableToolType.Max_PowerColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PowerNull() {
                this[this.tableToolType.Max_PowerColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDef_PowerNull() {
                return this.IsNull(this.tableToolType.Def_PowerColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDef_PowerNull() {
                this[this.tableToolType.Def_PowerColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_ChipNull() {
                return this.IsNull(this.tableToolType.Max_ChipColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_ChipNull() {
                this[this.tableToolType.Max_ChipColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_ChipNull() {
                return this.IsNull(this.tableToolType.Default_ChipColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_ChipNull() {
                this[this.tableToolType.Default_ChipColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_speedNull() {
                return this.IsNull(this.tableToolType.AVC_speedColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_speedNull() {
                this[this.tableToolType.AVC_speedColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_VoltsNull() {
                return this.IsNull(this.tableToolType.AVC_VoltsColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_VoltsNull() {
                this[this.tableToolType.AVC_VoltsColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_OffNull() {
                return this.IsNull(this.tableToolType.AVC_OffColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_OffNull() {
                this[this.tableToolType.AVC_OffColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_Min_RadiusNull() {
                return this.IsNull(this.tableToolType.AVC_Min_RadiusColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_Min_RadiusNull() {
                this[this.tableToolType.AVC_Min_RadiusColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMin_Sense_DistNull() {
                return this.IsNull(this.tableToolType.Min_Sense_DistColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMin_Sense_DistNull() {
                this[this.tableToolType.Min_Sense_DistColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSensor_CompNull() {
                return this.IsNull(this.tableToolType.Sensor_CompColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSensor_CompNull() {
                this[this.tableToolType.Sensor_CompColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPierce_HeightNull() {
                return this.IsNull(this.tableToolType.Pierce_HeightColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPierce_HeightNull() {
                this[this.tableToolType.Pierce_HeightColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCut_HeightNull() {
                return this.IsNull(this.tableToolType.Cut_HeightColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCut_HeightNull() {
                this[this.tableToolType.Cut_HeightColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_backupNull() {
                return this.IsNull(this.tableToolType.AVC_backupColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_backupNull() {
                this[this.tableToolType.AVC_backupColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_creepNull() {
                return this.IsNull(this.tableToolType.AVC_creepColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_creepNull() {
                this[this.tableToolType.AVC_creepColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_accelNull() {
                return this.IsNull(this.tableToolType.AVC_accelColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_accelNull() {
                this[this.tableToolType.AVC_accelColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitial_Height_SenseNull() {
                return this.IsNull(this.tableToolType.Initial_Height_SenseColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitial_Height_SenseNull() {
                this[this.tableToolType.Initial_Height_SenseColumn] = System.Convert.DBNull;
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuto_Height_ControlNull() {
                return this.IsNull(this.tableToolType.Auto_Height_ControlColumn);
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuto_Height_ControlNull() {
                this[this.tableToolType.Auto_Height_ControlColumn] = System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AccessoriesRowChangeEvent : EventArgs {
            private AccessoriesRow eventRow;
            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AccessoriesRowChangeEvent(AccessoriesRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public AccessoriesRow Row {
                get {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action {
                get {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        ///Row event argument class
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ContractRowChangeEvent : EventArgs {
            private ContractRow eventRow;
            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ContractRowChangeEvent(ContractRow row, DataRowAction action) {
                this.eventRow = row;
                this.eventAction = action;
            }
        }
    }
}
