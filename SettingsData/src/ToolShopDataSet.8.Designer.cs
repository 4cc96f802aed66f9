#pragma warning disable 1591

namespace SettingsData {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ToolShopDataSet : global::System.Data.DataSet {
        public partial class ToolChangerOldRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_15 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_15Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 15\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_15Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_16 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_16Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 16\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_16Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_17 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_17Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 17\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_17Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_18 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_18Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 18\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_18Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_19 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_19Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 19\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_19Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_20 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_20Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 20\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_20Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsClone_numberNull() {
                return this.IsNull(this.tableToolChangerOld.Clone_numberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetClone_numberNull() {
                this[this.tableToolChangerOld.Clone_numberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableToolChangerOld.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableToolChangerOld.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableToolChangerOld.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableToolChangerOld.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGet_FromNull() {
                return this.IsNull(this.tableToolChangerOld.Get_FromColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGet_FromNull() {
                this[this.tableToolChangerOld.Get_FromColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuto_ChangeNull() {
                return this.IsNull(this.tableToolChangerOld.Auto_ChangeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuto_ChangeNull() {
                this[this.tableToolChangerOld.Auto_ChangeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWidthNull() {
                return this.IsNull(this.tableToolChangerOld.WidthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWidthNull() {
                this[this.tableToolChangerOld.WidthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTotal_LengthNull() {
                return this.IsNull(this.tableToolChangerOld.Total_LengthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTotal_LengthNull() {
                this[this.tableToolChangerOld.Total_LengthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_distNull() {
                return this.IsNull(this.tableToolChangerOld.Kerf_distColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_distNull() {
                this[this.tableToolChangerOld.Kerf_distColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_DirectionNull() {
                return this.IsNull(this.tableToolChangerOld.Kerf_DirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_DirectionNull() {
                this[this.tableToolChangerOld.Kerf_DirectionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLength_compNull() {
                return this.IsNull(this.tableToolChangerOld.Length_compColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLength_compNull() {
                this[this.tableToolChangerOld.Length_compColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_DepthNull() {
                return this.IsNull(this.tableToolChangerOld.Max_DepthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_DepthNull() {
                this[this.tableToolChangerOld.Max_DepthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PassNull() {
                return this.IsNull(this.tableToolChangerOld.Max_PassColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PassNull() {
                this[this.tableToolChangerOld.Max_PassColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTeethNull() {
                return this.IsNull(this.tableToolChangerOld.TeethColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTeethNull() {
                this[this.tableToolChangerOld.TeethColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_FeedNull() {
                return this.IsNull(this.tableToolChangerOld.Max_FeedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_FeedNull() {
                this[this.tableToolChangerOld.Max_FeedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_FeedNull() {
                return this.IsNull(this.tableToolChangerOld.Default_FeedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_FeedNull() {
                this[this.tableToolChangerOld.Default_FeedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PlungeNull() {
                return this.IsNull(this.tableToolChangerOld.Max_PlungeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PlungeNull() {
                this[this.tableToolChangerOld.Max_PlungeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_PlungeNull() {
                return this.IsNull(this.tableToolChangerOld.Default_PlungeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_PlungeNull() {
                this[this.tableToolChangerOld.Default_PlungeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDwellNull() {
                return this.IsNull(this.tableToolChangerOld.DwellColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDwellNull() {
                this[this.tableToolChangerOld.DwellColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PowerNull() {
                return this.IsNull(this.tableToolChangerOld.Max_PowerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PowerNull() {
                this[this.tableToolChangerOld.Max_PowerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDef_PowerNull() {
                return this.IsNull(this.tableToolChangerOld.Def_PowerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDef_PowerNull() {
                this[this.tableToolChangerOld.Def_PowerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_ChipNull() {
                return this.IsNull(this.tableToolChangerOld.Max_ChipColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_ChipNull() {
                this[this.tableToolChangerOld.Max_ChipColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_ChipNull() {
                return this.IsNull(this.tableToolChangerOld.Default_ChipColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_ChipNull() {
                this[this.tableToolChangerOld.Default_ChipColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_speedNull() {
                return this.IsNull(this.tableToolChangerOld.AVC_speedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_speedNull() {
                this[this.tableToolChangerOld.AVC_speedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_VoltsNull() {
                return this.IsNull(this.tableToolChangerOld.AVC_VoltsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_VoltsNull() {
                this[this.tableToolChangerOld.AVC_VoltsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_OffNull() {
                return this.IsNull(this.tableToolChangerOld.AVC_OffColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_OffNull() {
                this[this.tableToolChangerOld.AVC_OffColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_Min_RadiusNull() {
                return this.IsNull(this.tableToolChangerOld.AVC_Min_RadiusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_Min_RadiusNull() {
                this[this.tableToolChangerOld.AVC_Min_RadiusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMin_Sense_DistNull() {
                return this.IsNull(this.tableToolChangerOld.Min_Sense_DistColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMin_Sense_DistNull() {
                this[this.tableToolChangerOld.Min_Sense_DistColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSensor_CompNull() {
                return this.IsNull(this.tableToolChangerOld.Sensor_CompColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSensor_CompNull() {
                this[this.tableToolChangerOld.Sensor_CompColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPierce_HeightNull() {
                return this.IsNull(this.tableToolChangerOld.Pierce_HeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPierce_HeightNull() {
                this[this.tableToolChangerOld.Pierce_HeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCut_HeightNull() {
                return this.IsNull(this.tableToolChangerOld.Cut_HeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCut_HeightNull() {
                this[this.tableToolChangerOld.Cut_HeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_backupNull() {
                return this.IsNull(this.tableToolChangerOld.AVC_backupColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_backupNull() {
                this[this.tableToolChangerOld.AVC_backupColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_creepNull() {
                return this.IsNull(this.tableToolChangerOld.AVC_creepColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_creepNull() {
                this[this.tableToolChangerOld.AVC_creepColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_accelNull() {
                return this.IsNull(this.tableToolChangerOld.AVC_accelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_accelNull() {
                this[this.tableToolChangerOld.AVC_accelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitial_Height_SenseNull() {
                return this.IsNull(this.tableToolChangerOld.Initial_Height_SenseColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitial_Height_SenseNull() {
                this[this.tableToolChangerOld.Initial_Height_SenseColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuto_Height_ControlNull() {
                return this.IsNull(this.tableToolChangerOld.Auto_Height_ControlColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuto_Height_ControlNull() {
                this[this.tableToolChangerOld.Auto_Height_ControlColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRelease_Tool_CommandNull() {
                return this.IsNull(this.tableToolChangerOld.Release_Tool_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRelease_Tool_CommandNull() {
                this[this.tableToolChangerOld.Release_Tool_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGrab_Tool_CommandNull() {
                return this.IsNull(this.tableToolChangerOld.Grab_Tool_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGrab_Tool_CommandNull() {
                this[this.tableToolChangerOld.Grab_Tool_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_On_CommandNull() {
                return this.IsNull(this.tableToolChangerOld.Momentary_On_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_On_CommandNull() {
                this[this.tableToolChangerOld.Momentary_On_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_Off_CommandNull() {
                return this.IsNull(this.tableToolChangerOld.Momentary_Off_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_Off_CommandNull() {
                this[this.tableToolChangerOld.Momentary_Off_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_On_DelayNull() {
                return this.IsNull(this.tableToolChangerOld.Momentary_On_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_On_DelayNull() {
                this[this.tableToolChangerOld.Momentary_On_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_Off_DelayNull() {
                return this.IsNull(this.tableToolChangerOld.Momentary_Off_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_Off_DelayNull() {
                this[this.tableToolChangerOld.Momentary_Off_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_On_CommandNull() {
                return this.IsNull(this.tableToolChangerOld.Always_On_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_On_CommandNull() {
                this[this.tableToolChangerOld.Always_On_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_Off_CommandNull() {
                return this.IsNull(this.tableToolChangerOld.Always_Off_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_Off_CommandNull() {
                this[this.tableToolChangerOld.Always_Off_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_On_DelayNull() {
                return this.IsNull(this.tableToolChangerOld.Always_On_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_On_DelayNull() {
                this[this.tableToolChangerOld.Always_On_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_Off_DelayNull() {
                return this.IsNull(this.tableToolChangerOld.Always_Off_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_Off_DelayNull() {
                this[this.tableToolChangerOld.Always_Off_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM1_OffsetNull() {
                return this.IsNull(this.tableToolChangerOld.M1_OffsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM1_OffsetNull() {
                this[this.tableToolChangerOld.M1_OffsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM2_OffsetNull() {
                return this.IsNull(this.tableToolChangerOld.M2_OffsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM2_OffsetNull() {
                this[this.tableToolChangerOld.M2_OffsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM3_OffsetNull() {
                return this.IsNull(this.tableToolChangerOld.M3_OffsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM3_OffsetNull() {
                this[this.tableToolChangerOld.M3_OffsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM4_offsetNull() {
                return this.IsNull(this.tableToolChangerOld.M4_offsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM4_offsetNull() {
                this[this.tableToolChangerOld.M4_offsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM5_offsetNull() {
                return this.IsNull(this.tableToolChangerOld.M5_offsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM5_offsetNull() {
                this[this.tableToolChangerOld.M5_offsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM6_offsetNull() {
                return this.IsNull(this.tableToolChangerOld.M6_offsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM6_offsetNull() {
                this[this.tableToolChangerOld.M6_offsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM7_offsetNull() {
                return this.IsNull(this.tableToolChangerOld.M7_offsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM7_offsetNull() {
                this[this.tableToolChangerOld.M7_offsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM8_offsetNull() {
                return this.IsNull(this.tableToolChangerOld.M8_offsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM8_offsetNull() {
                this[this.tableToolChangerOld.M8_offsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM1PreLoadNull() {
                return this.IsNull(this.tableToolChangerOld.M1PreLoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM1PreLoadNull() {
                this[this.tableToolChangerOld.M1PreLoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM2PreloadNull() {
                return this.IsNull(this.tableToolChangerOld.M2PreloadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM2PreloadNull() {
                this[this.tableToolChangerOld.M2PreloadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM3PreLoadNull() {
                return this.IsNull(this.tableToolChangerOld.M3PreLoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM3PreLoadNull() {
                this[this.tableToolChangerOld.M3PreLoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM4PreLoadNull() {
                return this.IsNull(this.tableToolChangerOld.M4PreLoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM4PreLoadNull() {
                this[this.tableToolChangerOld.M4PreLoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM5PreLoadNull() {
                return this.IsNull(this.tableToolChangerOld.M5PreLoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM5PreLoadNull() {
                this[this.tableToolChangerOld.M5PreLoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM6PreLoadNull() {
                return this.IsNull(this.tableToolChangerOld.M6PreLoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM6PreLoadNull() {
                this[this.tableToolChangerOld.M6PreLoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM7PreLoadNull() {
                return this.IsNull(this.tableToolChangerOld.M7PreLoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM7PreLoadNull() {
                this[this.tableToolChangerOld.M7PreLoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM8PreLoadNull() {
                return this.IsNull(this.tableToolChangerOld.M8PreLoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM8PreLoadNull() {
                this[this.tableToolChangerOld.M8PreLoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM1LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M1LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM1LoadNull() {
                this[this.tableToolChangerOld.M1LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM2LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M2LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM2LoadNull() {
                this[this.tableToolChangerOld.M2LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM3LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M3LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM3LoadNull() {
                this[this.tableToolChangerOld.M3LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM4LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M4LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM4LoadNull() {
                this[this.tableToolChangerOld.M4LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM5LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M5LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM5LoadNull() {
                this[this.tableToolChangerOld.M5LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM6LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M6LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM6LoadNull() {
                this[this.tableToolChangerOld.M6LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM7LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M7LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM7LoadNull() {
                this[this.tableToolChangerOld.M7LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsM8LoadNull() {
                return this.IsNull(this.tableToolChangerOld.M8LoadColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetM8LoadNull() {
                this[this.tableToolChangerOld.M8LoadColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_1Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_1Null() {
                this[this.tableToolChangerOld.Accessory_1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_2Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_2Null() {
                this[this.tableToolChangerOld.Accessory_2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_3Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_3Null() {
                this[this.tableToolChangerOld.Accessory_3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_4Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_4Null() {
                this[this.tableToolChangerOld.Accessory_4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_5Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_5Null() {
                this[this.tableToolChangerOld.Accessory_5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_6Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_6Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_6Null() {
                this[this.tableToolChangerOld.Accessory_6Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_7Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_7Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_7Null() {
                this[this.tableToolChangerOld.Accessory_7Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_8Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_8Column);
            }
        }
    }
}

#pragma warning restore 1591
