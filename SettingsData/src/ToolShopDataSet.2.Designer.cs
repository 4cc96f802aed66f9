#pragma warning disable 1591

namespace SettingsData {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ToolShopDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class ToolTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            public event ToolTypeRowChangeEventHandler ToolTypeRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddToolTypeRow(ToolShopDataSet.ToolTypeRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolShopDataSet.ToolTypeRow AddToolTypeRow(string TypeID, string TYPE, string Width, string Total_Length, string Kerf_dist, string Kerf_Direction, string Length_comp, string Max_Depth, string Max_Pass, string Teeth, string Max_Feed, string Default_Feed, string Max_Plunge, string Default_Plunge, string Dwell, string Max_Power, string Def_Power, string Max_Chip, string Default_Chip, string AVC_speed, string AVC_Volts, string AVC_Off, string AVC_Min_Radius, string Min_Sense_Dist, string Sensor_Comp, string Pierce_Height, string Cut_Height, string AVC_backup, string AVC_creep, string AVC_accel, string Initial_Height_Sense, string Auto_Height_Control) {
                ToolShopDataSet.ToolTypeRow rowToolTypeRow = ((ToolShopDataSet.ToolTypeRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        TypeID,
                        TYPE,
                        Width,
                        Total_Length,
                        Kerf_dist,
                        Kerf_Direction,
                        Length_comp,
                        Max_Depth,
                        Max_Pass,
                        Teeth,
                        Max_Feed,
                        Default_Feed,
                        Max_Plunge,
                        Default_Plunge,
                        Dwell,
                        Max_Power,
                        Def_Power,
                        Max_Chip,
                        Default_Chip,
                        AVC_speed,
                        AVC_Volts,
                        AVC_Off,
                        AVC_Min_Radius,
                        Min_Sense_Dist,
                        Sensor_Comp,
                        Pierce_Height,
                        Cut_Height,
                        AVC_backup,
                        AVC_creep,
                        AVC_accel,
                        Initial_Height_Sense,
                        Auto_Height_Control};
                rowToolTypeRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowToolTypeRow);
                return rowToolTypeRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolShopDataSet.ToolTypeRow FindByTYPE(string TYPE) {
                return ((ToolShopDataSet.ToolTypeRow)(this.Rows.Find(new object[] {
                            TYPE})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                ToolShopDataSet.ToolTypeDataTable cln = ((ToolShopDataSet.ToolTypeDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new ToolTypeDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnTypeID = base.Columns["TypeID"];
                this.columnTYPE = base.Columns["TYPE"];
                this.columnWidth = base.Columns["Width"];
                this.columnTotal_Length = base.Columns["Total Length"];
                this.columnKerf_dist = base.Columns["Kerf dist"];
                this.columnKerf_Direction = base.Columns["Kerf Direction"];
                this.columnLength_comp = base.Columns["Length comp"];
                this.columnMax_Depth = base.Columns["Max Depth"];
                this.columnMax_Pass = base.Columns["Max Pass"];
                this.columnTeeth = base.Columns["Teeth"];
                this.columnMax_Feed = base.Columns["Max Feed"];
                this.columnDefault_Feed = base.Columns["Default Feed"];
                this.columnMax_Plunge = base.Columns["Max Plunge"];
                this.columnDefault_Plunge = base.Columns["Default Plunge"];
                this.columnDwell = base.Columns["Dwell"];
                this.columnMax_Power = base.Columns["Max Power"];
                this.columnDef_Power = base.Columns["Def Power"];
                this.columnMax_Chip = base.Columns["Max Chip"];
                this.columnDefault_Chip = base.Columns["Default Chip"];
                this.columnAVC_speed = base.Columns["AVC speed"];
                this.columnAVC_Volts = base.Columns["AVC Volts"];
                this.columnAVC_Off = base.Columns["AVC Off"];
                this.columnAVC_Min_Radius = base.Columns["AVC Min Radius"];
                this.columnMin_Sense_Dist = base.Columns["Min Sense Dist"];
                this.columnSensor_Comp = base.Columns["Sensor Comp"];
                this.columnPierce_Height = base.Columns["Pierce Height"];
                this.columnCut_Height = base.Columns["Cut Height"];
                this.columnAVC_backup = base.Columns["AVC backup"];
                this.columnAVC_creep = base.Columns["AVC creep"];
                this.columnAVC_accel = base.Columns["AVC accel"];
                this.columnInitial_Height_Sense = base.Columns["Initial Height Sense"];
                this.columnAuto_Height_Control = base.Columns["Auto Height Control"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnTypeID = new global::System.Data.DataColumn("TypeID", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTypeID);
                this.columnTYPE = new global::System.Data.DataColumn("TYPE", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTYPE);
                this.columnWidth = new global::System.Data.DataColumn("Width", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWidth);
                this.columnTotal_Length = new global::System.Data.DataColumn("Total Length", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotal_Length);
                this.columnKerf_dist = new global::System.Data.DataColumn("Kerf dist", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKerf_dist);
                this.columnKerf_Direction = new global::System.Data.DataColumn("Kerf Direction", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKerf_Direction);
                this.columnLength_comp = new global::System.Data.DataColumn("Length comp", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLength_comp);
                this.columnMax_Depth = new global::System.Data.DataColumn("Max Depth", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Depth);
                this.columnMax_Pass = new global::System.Data.DataColumn("Max Pass", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Pass);
                this.columnTeeth = new global::System.Data.DataColumn("Teeth", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTeeth);
                this.columnMax_Feed = new global::System.Data.DataColumn("Max Feed", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Feed);
                this.columnDefault_Feed = new global::System.Data.DataColumn("Default Feed", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Feed);
                this.columnMax_Plunge = new global::System.Data.DataColumn("Max Plunge", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Plunge);
                this.columnDefault_Plunge = new global::System.Data.DataColumn("Default Plunge", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Plunge);
                this.columnDwell = new global::System.Data.DataColumn("Dwell", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDwell);
                this.columnMax_Power = new global::System.Data.DataColumn("Max Power", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Power);
                this.columnDef_Power = new global::System.Data.DataColumn("Def Power", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDef_Power);
                this.columnMax_Chip = new global::System.Data.DataColumn("Max Chip", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Chip);
                this.columnDefault_Chip = new global::System.Data.DataColumn("Default Chip", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Chip);
                this.columnAVC_speed = new global::System.Data.DataColumn("AVC speed", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_speed);
                this.columnAVC_Volts = new global::System.Data.DataColumn("AVC Volts", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Volts);
                this.columnAVC_Off = new global::System.Data.DataColumn("AVC Off", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Off);
                this.columnAVC_Min_Radius = new global::System.Data.DataColumn("AVC Min Radius", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Min_Radius);
                this.columnMin_Sense_Dist = new global::System.Data.DataColumn("Min Sense Dist", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMin_Sense_Dist);
                this.columnSensor_Comp = new global::System.Data.DataColumn("Sensor Comp", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSensor_Comp);
                this.columnPierce_Height = new global::System.Data.DataColumn("Pierce Height", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPierce_Height);
                this.columnCut_Height = new global::System.Data.DataColumn("Cut Height", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCut_Height);
                this.columnAVC_backup = new global::System.Data.DataColumn("AVC backup", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_backup);
                this.columnAVC_creep = new global::System.Data.DataColumn("AVC creep", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_creep);
                this.columnAVC_accel = new global::System.Data.DataColumn("AVC accel", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_accel);
                this.columnInitial_Height_Sense = new global::System.Data.DataColumn("Initial Height Sense", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitial_Height_Sense);
                this.columnAuto_Height_Control = new global::System.Data.DataColumn("Auto Height Control", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuto_Height_Control);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnTYPE}, true));
                this.columnTypeID.MaxLength = 50;
                this.columnTYPE.AllowDBNull = false;
                this.columnTYPE.Unique = true;
                this.columnTYPE.MaxLength = 50;
                this.columnWidth.MaxLength = 50;
                this.columnTotal_Length.MaxLength = 50;
                this.columnKerf_dist.MaxLength = 50;
                this.columnKerf_Direction.MaxLength = 50;
                this.columnLength_comp.MaxLength = 50;
                this.columnMax_Depth.MaxLength = 50;
                this.columnMax_Pass.MaxLength = 50;
                this.columnTeeth.MaxLength = 50;
                this.columnMax_Feed.MaxLength = 50;
                this.columnDefault_Feed.MaxLength = 50;
                this.columnMax_Plunge.MaxLength = 50;
                this.columnDefault_Plunge.MaxLength = 50;
                this.columnDwell.MaxLength = 50;
                this.columnMax_Power.MaxLength = 50;
                this.columnDef_Power.MaxLength = 50;
                this.columnMax_Chip.MaxLength = 50;
                this.columnDefault_Chip.MaxLength = 50;
                this.columnAVC_speed.MaxLength = 50;
                this.columnAVC_Volts.MaxLength = 50;
                this.columnAVC_Off.MaxLength = 50;
                this.columnAVC_Min_Radius.MaxLength = 50;
                this.columnMin_Sense_Dist.MaxLength = 50;
                this.columnSensor_Comp.MaxLength = 50;
                this.columnPierce_Height.MaxLength = 50;
                this.columnCut_Height.MaxLength = 50;
                this.columnAVC_backup.MaxLength = 50;
                this.columnAVC_creep.MaxLength = 50;
                this.columnAVC_accel.MaxLength = 50;
                this.columnInitial_Height_Sense.MaxLength = 50;
                this.columnAuto_Height_Control.MaxLength = 50;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolShopDataSet.ToolTypeRow NewToolTypeRow() {
                return ((ToolShopDataSet.ToolTypeRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ToolTypeRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(ToolTypeRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ToolTypeRowChanged != null)) {
                    this.ToolTypeRowChanged(this, new ToolTypeRowChangeEvent(((ToolTypeRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ToolTypeRowChanging != null)) {
                    this.ToolTypeRowChanging(this, new ToolTypeRowChangeEvent(((ToolTypeRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ToolTypeRowDeleted != null)) {
                    this.ToolTypeRowDeleted(this, new ToolTypeRowChangeEvent(((ToolTypeRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ToolTypeRowDeleting != null)) {
                    this.ToolTypeRowDeleting(this, new ToolTypeRowChangeEvent(((ToolTypeRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveToolTypeRow(ToolShopDataSet.ToolTypeRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                ToolShopDataSet ds = new ToolShopDataSet();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ToolTypeDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class AccessoriesRow : global::System.Data.DataRow {
            private AccessoriesDataTable tableAccessories;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal AccessoriesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableAccessories = ((AccessoriesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Number {
                get {
                    try {
                        return ((short)(this[this.tableAccessories.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableAccessories.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Default_State {
                get {
                    try {
                        return ((short)(this[this.tableAccessories.Default_StateColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default State\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Default_StateColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Momentary_On_Command {
                get {
                    try {
                        return ((string)(this[this.tableAccessories.Momentary_On_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary On Command\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Momentary_On_CommandColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Momentary_Off_Command {
                get {
                    try {
                        return ((string)(this[this.tableAccessories.Momentary_Off_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary Off Command\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Momentary_Off_CommandColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Momentary_On_Delay {
                get {
                    try {
                        return ((double)(this[this.tableAccessories.Momentary_On_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary On Delay\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Momentary_On_DelayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Momentary_Off_Delay {
                get {
                    try {
                        return ((double)(this[this.tableAccessories.Momentary_Off_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary Off Delay\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Momentary_Off_DelayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Always_On_command {
                get {
                    try {
                        return ((string)(this[this.tableAccessories.Always_On_commandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always On command\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Always_On_commandColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Always_Off_command {
                get {
                    try {
                        return ((string)(this[this.tableAccessories.Always_Off_commandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always Off command\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Always_Off_commandColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Always_On_Delay {
                get {
                    try {
                        return ((double)(this[this.tableAccessories.Always_On_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always On Delay\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Always_On_DelayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Always_Off_Delay {
                get {
                    try {
                        return ((double)(this[this.tableAccessories.Always_Off_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always Off Delay\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Always_Off_DelayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Power_command {
                get {
                    try {
                        return ((string)(this[this.tableAccessories.Power_commandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Power command\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Power_commandColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Output_Status_bit {
                get {
                    try {
                        return ((short)(this[this.tableAccessories.Output_Status_bitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Output Status bit\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Output_Status_bitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Trigger_status_bit {
                get {
                    try {
                        return ((short)(this[this.tableAccessories.Trigger_status_bitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Trigger status bit\' in table \'Accessories\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableAccessories.Trigger_status_bitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableAccessories.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableAccessories.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableAccessories.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableAccessories.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_StateNull() {
                return this.IsNull(this.tableAccessories.Default_StateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_StateNull() {
                this[this.tableAccessories.Default_StateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_On_CommandNull() {
                return this.IsNull(this.tableAccessories.Momentary_On_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_On_CommandNull() {
                this[this.tableAccessories.Momentary_On_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_Off_CommandNull() {
                return this.IsNull(this.tableAccessories.Momentary_Off_CommandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_Off_CommandNull() {
                this[this.tableAccessories.Momentary_Off_CommandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_On_DelayNull() {
                return this.IsNull(this.tableAccessories.Momentary_On_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_On_DelayNull() {
                this[this.tableAccessories.Momentary_On_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMomentary_Off_DelayNull() {
                return this.IsNull(this.tableAccessories.Momentary_Off_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMomentary_Off_DelayNull() {
                this[this.tableAccessories.Momentary_Off_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_On_commandNull() {
                return this.IsNull(this.tableAccessories.Always_On_commandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_On_commandNull() {
                this[this.tableAccessories.Always_On_commandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_Off_commandNull() {
                return this.IsNull(this.tableAccessories.Always_Off_commandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_Off_commandNull() {
                this[this.tableAccessories.Always_Off_commandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_On_DelayNull() {
                return this.IsNull(this.tableAccessories.Always_On_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_On_DelayNull() {
                this[this.tableAccessories.Always_On_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAlways_Off_DelayNull() {
                return this.IsNull(this.tableAccessories.Always_Off_DelayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAlways_Off_DelayNull() {
                this[this.tableAccessories.Always_Off_DelayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPower_commandNull() {
                return this.IsNull(this.tableAccessories.Power_commandColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPower_commandNull() {
                this[this.tableAccessories.Power_commandColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOutput_Status_bitNull() {
                return this.IsNull(this.tableAccessories.Output_Status_bitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOutput_Status_bitNull() {
                this[this.tableAccessories.Output_Status_bitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTrigger_status_bitNull() {
                return this.IsNull(this.tableAccessories.Trigger_status_bitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTrigger_status_bitNull() {
                this[this.tableAccessories.Trigger_status_bitColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ContractRow : global::System.Data.DataRow {
            private ContractDataTable tableContract;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ContractRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableContract = ((ContractDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CustomerID {
                get {
                    try {
                        return ((int)(this[this.tableContract.CustomerIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CustomerID\' in table \'Contract\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableContract.CustomerIDColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
