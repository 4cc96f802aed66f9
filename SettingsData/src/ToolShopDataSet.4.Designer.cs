namespace SettingsData {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ToolShopDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class CurrentToolsRow : global::System.Data.DataRow {
            
                    
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Width {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.WidthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Width\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.WidthColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Total_Length {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Total_LengthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Total Length\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Total_LengthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Kerf_dist {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Kerf_distColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kerf dist\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Kerf_distColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kerf_Direction {
                get {
                    try {
                        return ((string)(this[this.tableCurrentTools.Kerf_DirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kerf Direction\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Kerf_DirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Length_comp {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Length_compColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Length comp\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Length_compColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Depth {
                get {
                    try {
                        return ((string)(this[this.tableCurrentTools.Max_DepthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Depth\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Max_DepthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Pass {
                get {
                    try {
                        return ((string)(this[this.tableCurrentTools.Max_PassColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Pass\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Max_PassColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Teeth {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.TeethColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Teeth\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.TeethColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Feed {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Max_FeedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Feed\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Max_FeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Feed {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Default_FeedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Feed\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Default_FeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Plunge {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Max_PlungeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Plunge\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Max_PlungeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Plunge {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Default_PlungeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Plunge\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Default_PlungeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Dwell {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.DwellColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Dwell\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.DwellColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Power {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Max_PowerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Power\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Max_PowerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Def_Power {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Def_PowerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Def Power\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Def_PowerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Chip {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Max_ChipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Chip\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Max_ChipColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Chip {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Default_ChipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Chip\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Default_ChipColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_speed {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.AVC_speedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC speed\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.AVC_speedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Volts {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.AVC_VoltsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Volts\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.AVC_VoltsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Off {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.AVC_OffColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Off\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.AVC_OffColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Min_Radius {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.AVC_Min_RadiusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Min Radius\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.AVC_Min_RadiusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Min_Sense_Dist {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Min_Sense_DistColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Min Sense Dist\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Min_Sense_DistColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Sensor_Comp {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Sensor_CompColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Sensor Comp\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Sensor_CompColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Pierce_Height {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Pierce_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Pierce Height\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Pierce_HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Cut_Height {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.Cut_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Cut Height\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Cut_HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M1_Offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M1_OffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M1 Offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M1_OffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M2_Offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M2_OffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M2 Offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M2_OffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M3_Offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M3_OffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M3 Offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M3_OffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M4_offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M4_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M4 offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M4_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M5_offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M5_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M5 offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M5_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M6_offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M6_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M6 offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M6_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M7_offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M7_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M7 offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M7_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M8_offset {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.M8_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M8 offset\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.M8_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableCurrentTools.IDColumn]));
                }
                set {
                    this[this.tableCurrentTools.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Clone_number {
                get {
                    try {
                        return ((short)(this[this.tableCurrentTools.Clone_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Clone number\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Clone_numberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_1 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 1\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_2 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 2\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_3 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 3\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_4 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_4Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 4\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_4Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_5 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 5\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_6 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_6Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 6\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_6Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_7 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_7Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 7\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_7Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_8 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_8Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 8\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_8Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_9 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_9Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 9\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_9Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_10 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_10Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 10\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_10Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_11 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_11Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 11\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_11Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_12 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_12Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 12\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_12Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_13 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_13Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 13\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_13Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_14 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_14Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 14\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_14Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_15 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_15Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 15\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_15Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_16 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_16Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 16\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_16Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_17 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_17Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 17\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_17Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_18 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_18Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 18\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_18Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_19 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_19Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 19\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_19Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_20 {
                get {
                    try {
                        return ((bool)(this[this.tableCurrentTools.Accessory_20Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 20\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.Accessory_20Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_backup {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.AVC_backupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC backup\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.AVC_backupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_creep {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.AVC_creepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC creep\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.AVC_creepColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_accel {
                get {
                    try {
                        return ((double)(this[this.tableCurrentTools.AVC_accelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC accel\' in table \'CurrentTools\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCurrentTools.AVC_accelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableCurrentTools.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableCurrentTools.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGet_FromNull() {
                return this.IsNull(this.tableCurrentTools.Get_FromColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGet_FromNull() {
                this[this.tableCurrentTools.Get_FromColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableCurrentTools.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableCurrentTools.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableCurrentTools.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableCurrentTools.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWidthNull() {
                return this.IsNull(this.tableCurrentTools.WidthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWidthNull() {
                this[this.tableCurrentTools.WidthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTotal_LengthNull() {
                return this.IsNull(this.tableCurrentTools.Total_LengthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTotal_LengthNull() {
                this[this.tableCurrentTools.Total_LengthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_distNull() {
                return this.IsNull(this.tableCurrentTools.Kerf_distColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_distNull() {
                this[this.tableCurrentTools.Kerf_distColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_DirectionNull() {
                return this.IsNull(this.tableCurrentTools.Kerf_DirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_DirectionNull() {
                this[this.tableCurrentTools.Kerf_DirectionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLength_compNull() {
                return this.IsNull(this.tableCurrentTools.Length_compColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLength_compNull() {
                this[this.tableCurrentTools.Length_compColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_DepthNull() {
                return this.IsNull(this.tableCurrentTools.Max_DepthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_DepthNull() {
                this[this.tableCurrentTools.Max_DepthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PassNull() {
                return this.IsNull(this.tableCurrentTools.Max_PassColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PassNull() {
                this[this.tableCurrentTools.Max_PassColumn] = global::System.Convert.DBNull;
            }
        }
    }
}
#pragma warning restore 1591
