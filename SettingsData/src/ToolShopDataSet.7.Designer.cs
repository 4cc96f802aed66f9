#pragma warning disable 1591

namespace SettingsData {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ToolShopDataSet : global::System.Data.DataSet
    {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class StrategyRow : global::System.Data.DataRow
        {
            
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_13
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_13Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 13\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_13Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_14
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_14Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 14\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_14Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_15
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_15Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 15\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_15Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_16
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_16Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 16\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_16Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_17
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_17Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 17\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_17Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_18
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_18Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 18\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_18Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_19
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_19Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 19\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_19Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_20
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableStrategy.Accessory_20Column]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 20\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableStrategy.Accessory_20Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStrategyNameNull()
            {
                return this.IsNull(this.tableStrategy.StrategyNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStrategyNameNull()
            {
                this[this.tableStrategy.StrategyNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialIDNull()
            {
                return this.IsNull(this.tableStrategy.MaterialIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialIDNull()
            {
                this[this.tableStrategy.MaterialIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull()
            {
                return this.IsNull(this.tableStrategy.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull()
            {
                this[this.tableStrategy.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull()
            {
                return this.IsNull(this.tableStrategy.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull()
            {
                this[this.tableStrategy.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull()
            {
                return this.IsNull(this.tableStrategy.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull()
            {
                this[this.tableStrategy.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWidthNull()
            {
                return this.IsNull(this.tableStrategy.WidthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWidthNull()
            {
                this[this.tableStrategy.WidthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_DirectionNull()
            {
                return this.IsNull(this.tableStrategy.Kerf_DirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_DirectionNull()
            {
                this[this.tableStrategy.Kerf_DirectionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_FeedNull()
            {
                return this.IsNull(this.tableStrategy.Default_FeedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_FeedNull()
            {
                this[this.tableStrategy.Default_FeedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_PlungeNull()
            {
                return this.IsNull(this.tableStrategy.Default_PlungeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_PlungeNull()
            {
                this[this.tableStrategy.Default_PlungeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDwellNull()
            {
                return this.IsNull(this.tableStrategy.DwellColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDwellNull()
            {
                this[this.tableStrategy.DwellColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDef_PowerNull()
            {
                return this.IsNull(this.tableStrategy.Def_PowerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDef_PowerNull()
            {
                this[this.tableStrategy.Def_PowerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_ChipNull()
            {
                return this.IsNull(this.tableStrategy.Default_ChipColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_ChipNull()
            {
                this[this.tableStrategy.Default_ChipColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_speedNull()
            {
                return this.IsNull(this.tableStrategy.AVC_speedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_speedNull()
            {
                this[this.tableStrategy.AVC_speedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_VoltsNull()
            {
                return this.IsNull(this.tableStrategy.AVC_VoltsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_VoltsNull()
            {
                this[this.tableStrategy.AVC_VoltsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_OffNull()
            {
                return this.IsNull(this.tableStrategy.AVC_OffColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_OffNull()
            {
                this[this.tableStrategy.AVC_OffColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_Min_RadiusNull()
            {
                return this.IsNull(this.tableStrategy.AVC_Min_RadiusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_Min_RadiusNull()
            {
                this[this.tableStrategy.AVC_Min_RadiusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMin_Sense_DistNull()
            {
                return this.IsNull(this.tableStrategy.Min_Sense_DistColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMin_Sense_DistNull()
            {
                this[this.tableStrategy.Min_Sense_DistColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSensor_CompNull()
            {
                return this.IsNull(this.tableStrategy.Sensor_CompColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSensor_CompNull()
            {
                this[this.tableStrategy.Sensor_CompColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPierce_HeightNull()
            {
                return this.IsNull(this.tableStrategy.Pierce_HeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPierce_HeightNull()
            {
                this[this.tableStrategy.Pierce_HeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCut_HeightNull()
            {
                return this.IsNull(this.tableStrategy.Cut_HeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCut_HeightNull()
            {
                this[this.tableStrategy.Cut_HeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_backupNull()
            {
                return this.IsNull(this.tableStrategy.AVC_backupColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_backupNull()
            {
                this[this.tableStrategy.AVC_backupColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_creepNull()
            {
                return this.IsNull(this.tableStrategy.AVC_creepColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_creepNull()
            {
                this[this.tableStrategy.AVC_creepColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_accelNull()
            {
                return this.IsNull(this.tableStrategy.AVC_accelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_accelNull()
            {
                this[this.tableStrategy.AVC_accelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitial_Height_SenseNull()
            {
                return this.IsNull(this.tableStrategy.Initial_Height_SenseColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitial_Height_SenseNull()
            {
                this[this.tableStrategy.Initial_Height_SenseColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAuto_Height_ControlNull()
            {
                return this.IsNull(this.tableStrategy.Auto_Height_ControlColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAuto_Height_ControlNull()
            {
                this[this.tableStrategy.Auto_Height_ControlColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_1Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_1Null()
            {
                this[this.tableStrategy.Accessory_1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_2Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_2Null()
            {
                this[this.tableStrategy.Accessory_2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_3Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_3Null()
            {
                this[this.tableStrategy.Accessory_3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_4Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_4Null()
            {
                this[this.tableStrategy.Accessory_4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_5Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_5Null()
            {
                this[this.tableStrategy.Accessory_5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_6Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_6Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_6Null()
            {
                this[this.tableStrategy.Accessory_6Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_7Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_7Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_7Null()
            {
                this[this.tableStrategy.Accessory_7Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_8Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_8Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_8Null()
            {
                this[this.tableStrategy.Accessory_8Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_9Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_9Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_9Null()
            {
                this[this.tableStrategy.Accessory_9Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_10Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_10Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_10Null()
            {
                this[this.tableStrategy.Accessory_10Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_11Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_11Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_11Null()
            {
                this[this.tableStrategy.Accessory_11Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_12Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_12Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_12Null()
            {
                this[this.tableStrategy.Accessory_12Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_13Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_13Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_13Null()
            {
                this[this.tableStrategy.Accessory_13Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_14Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_14Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_14Null()
            {
                this[this.tableStrategy.Accessory_14Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_15Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_15Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_15Null()
            {
                this[this.tableStrategy.Accessory_15Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_16Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_16Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_16Null()
            {
                this[this.tableStrategy.Accessory_16Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_17Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_17Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_17Null()
            {
                this[this.tableStrategy.Accessory_17Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_18Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_18Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_18Null()
            {
                this[this.tableStrategy.Accessory_18Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_19Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_19Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_19Null()
            {
                this[this.tableStrategy.Accessory_19Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_20Null()
            {
                return this.IsNull(this.tableStrategy.Accessory_20Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_20Null()
            {
                this[this.tableStrategy.Accessory_20Column] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ToolChangerRow : global::System.Data.DataRow
        {
            
            private ToolChangerDataTable tableToolChanger;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToolChangerRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tableToolChanger = ((ToolChangerDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number
            {
                get
                {
                    return ((int)(this[this.tableToolChanger.NumberColumn]));
                }
                set
                {
                    this[this.tableToolChanger.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableToolChanger.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ToolChanger\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChanger.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull()
            {
                return this.IsNull(this.tableToolChanger.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull()
            {
                this[this.tableToolChanger.NameColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ToolChangerOldRow : global::System.Data.DataRow
        {
            
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToolChangerOldRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb)
            {
                this.tableToolChangerOld = ((ToolChangerOldDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number
            {
                get
                {
                    return ((int)(this[this.tableToolChangerOld.NumberColumn]));
                }
                set
                {
                    this[this.tableToolChangerOld.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Clone_number
            {
                get
                {
                    try
                    {
                        return ((short)(this[this.tableToolChangerOld.Clone_numberColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Clone number\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Clone_numberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableToolChangerOld.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Type
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableToolChangerOld.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Get_From
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableToolChangerOld.Get_FromColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Get From\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Get_FromColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Auto_Change
            {
                get
                {
                    try
                    {
                        return ((bool)(this[this.tableToolChangerOld.Auto_ChangeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Auto Change\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Auto_ChangeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Width
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.WidthColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Width\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.WidthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Total_Length
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Total_LengthColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Total Length\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Total_LengthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Kerf_dist
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Kerf_distColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kerf dist\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Kerf_distColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kerf_Direction
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableToolChangerOld.Kerf_DirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kerf Direction\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Kerf_DirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Length_comp
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Length_compColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Length comp\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Length_compColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Depth
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableToolChangerOld.Max_DepthColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Depth\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Max_DepthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Pass
            {
                get
                {
                    try
                    {
                        return ((string)(this[this.tableToolChangerOld.Max_PassColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Pass\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Max_PassColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Teeth
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.TeethColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Teeth\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.TeethColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Max_Feed
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Max_FeedColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Feed\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Max_FeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Default_Feed
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Default_FeedColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Feed\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Default_FeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Max_Plunge
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Max_PlungeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Plunge\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Max_PlungeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Default_Plunge
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Default_PlungeColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Plunge\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Default_PlungeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Dwell
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.DwellColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Dwell\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.DwellColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Max_Power
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Max_PowerColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Power\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Max_PowerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Def_Power
            {
                get
                {
                    try
                    {
                        return ((float)(this[this.tableToolChangerOld.Def_PowerColumn]));
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Def Power\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set
                {
                    this[this.tableToolChangerOld.Def_PowerColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
