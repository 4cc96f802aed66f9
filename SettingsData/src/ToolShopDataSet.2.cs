/*
 * Defines strongly typed tables inside the tool-settings DataSet. ToolLibraryDataTable holds one
 * row per tool, keyed by a unique, non-null Name. ToolTypeDataTable holds a similar set of
 * measurement, feed, power and height columns, with TypeID and TYPE in place of the library's
 * name, type and mounting flags. Each table keeps its DataColumn objects in private fields:
 * InitClass fills them while creating the columns, and InitVars refills them by column name after
 * Clone or deserialization. For ToolLibrary, rows come from NewRow, which routes through
 * NewRowFromBuilder, and enter the table through Rows.Add, where the Name rules are checked. Row
 * change and delete notifications run the base DataTable handling first and then raise typed
 * events. GetTypedTableSchema describes a table to XML serialization and adds the dataset schema
 * to the caller's set unless an equal-looking one is already there.
 */
namespace SettingsData {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ToolShopDataSet : global::System.Data.DataSet {
        public partial class ToolLibraryDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// Each column property returns the field last bound by InitClass or InitVars and does
            /// no lookup by name, so it is only as current as the most recent of those two calls on
            /// this instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Cut_HeightColumn {
                get {
                    return this.columnCut_Height;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_backupColumn {
                get {
                    return this.columnAVC_backup;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_creepColumn {
                get {
                    return this.columnAVC_creep;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_accelColumn {
                get {
                    return this.columnAVC_accel;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Initial_Height_SenseColumn {
                get {
                    return this.columnInitial_Height_Sense;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Auto_Height_ControlColumn {
                get {
                    return this.columnAuto_Height_Control;
                }
            }
            
            /// <summary>
            /// Mirrors Rows.Count, which still counts rows marked Deleted until AcceptChanges
            /// removes them. Browsable(false) keeps the property out of designer property grids.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row this table creates a
            /// ToolLibraryRow. Indexing uses row position in Rows, not the Name key, so an index
            /// outside 0 to Count-1 throws.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolLibraryRow this[int index] {
                get {
                    return ((ToolLibraryRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// Handlers of these events get the row already cast to ToolLibraryRow plus the
            /// DataRowAction from the base arguments, for example Add after a row is added. They
            /// run after the base DataTable's own event of the same phase.
            /// </summary>
            public event ToolLibraryRowChangeEventHandler ToolLibraryRowChanging;
            
            public event ToolLibraryRowChangeEventHandler ToolLibraryRowChanged;
            
            public event ToolLibraryRowChangeEventHandler ToolLibraryRowDeleting;
            
            public event ToolLibraryRowChangeEventHandler ToolLibraryRowDeleted;
            
            /// <summary>
            /// The row must be a detached row made by this table. Rows.Add enforces the Name rules
            /// set in InitClass, so a null or duplicate Name throws and the row stays out of the
            /// table.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddToolLibraryRow(ToolLibraryRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Takes one argument per column, 37 in all, in the exact order InitClass adds the
            /// columns: from Name through Auto Height Control. Max_Depth and Max_Pass are strings,
            /// not numbers. Reordering columns in InitClass without changing this array would put
            /// values into the wrong columns or fail type conversion.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolLibraryRow AddToolLibraryRow(string Name, string Type, bool Manual, bool Rack, bool Rotary, bool Fixed, bool Multi_Drill, double Width, double Total_Length, double Kerf_dist, string Kerf_Direction, double Length_comp, string Max_Depth, string Max_Pass, double Teeth, double Max_Feed, double Default_Feed, double Max_Plunge, double Default_Plunge, double Dwell, double Max_Power, double Def_Power, double Max_Chip, double Default_Chip, double AVC_speed, double AVC_Volts, double AVC_Off, double AVC_Min_Radius, double Min_Sense_Dist, double Sensor_Comp, double Pierce_Height, double Cut_Height, double AVC_backup, double AVC_creep, double AVC_accel, bool Initial_Height_Sense, bool Auto_Height_Control) {
                // NewRow goes through NewRowFromBuilder, so the cast succeeds. The new row is
                // detached, and each column has no default value, so it starts as DBNull until the
                // array below replaces it.
                ToolLibraryRow rowToolLibraryRow = ((ToolLibraryRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        Name,
                        Type,
                        Manual,
                        Rack,
                        Rotary,
                        Fixed,
                        Multi_Drill,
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
                // ItemArray assigns by position: element 0 goes to Name, element 6 to Multi Drill,
                // element 36 to Auto Height Control. Each value is converted to its column's type,
                // and string values are limited by the MaxLength of 50 set in InitClass.
                rowToolLibraryRow.ItemArray = columnValuesArray;
                // Name's null and uniqueness rules are checked only here. A duplicate Name throws,
                // the row is not added, and nothing is returned.
                this.Rows.Add(rowToolLibraryRow);
                return rowToolLibraryRow;
            }
            
            /// <summary>
            /// Rows.Find searches the primary key, which InitClass makes the Name column through
            /// Constraint1. It returns null when no row has that Name. Matching follows the table's
            /// CaseSensitive setting, so with it false, "Drill" and "DRILL" find the same row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolLibraryRow FindByName(string Name) {
                return ((ToolLibraryRow)(this.Rows.Find(new object[] {
                            Name})));
            }
            
            /// <summary>
            /// Enumerates Rows directly, so foreach yields every row as object, including rows in
            /// the Deleted state, and callers must cast to ToolLibraryRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone copies the column schema and constraints but no rows. It builds the copy
            /// through CreateInstance, so the cast succeeds. InitVars then rebinds the copy's
            /// column fields to its own columns by name; without it, the typed column properties
            /// would not point at the copy's columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                ToolLibraryDataTable cln = ((ToolLibraryDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// Base cloning and copying call this to create the empty instance, which is why Clone
            /// can cast the result back to ToolLibraryDataTable.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new ToolLibraryDataTable();
            }
            
            /// <summary>
            /// Binds each field by the column's display name, where spaces replace the underscores
            /// of the field name, for example columnMulti_Drill takes "Multi Drill". The string
            /// indexer of Columns returns null for an unknown name, so a name changed in InitClass
            /// but not here leaves the field null instead of throwing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnName = base.Columns["Name"];
                this.columnType = base.Columns["Type"];
                this.columnManual = base.Columns["Manual"];
                this.columnRack = base.Columns["Rack"];
                this.columnRotary = base.Columns["Rotary"];
                this.columnFixed = base.Columns["Fixed"];
                this.columnMulti_Drill = base.Columns["Multi Drill"];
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
            
            /// <summary>
            /// Creates the 37 columns one by one and adds each to Columns in the order that
            /// AddToolLibraryRow's value array depends on. MappingType.Element makes every column
            /// serialize as a child XML element. The constraints and limits follow only after all
            /// columns exist.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnType = new global::System.Data.DataColumn("Type", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnType);
                this.columnManual = new global::System.Data.DataColumn("Manual", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnManual);
                this.columnRack = new global::System.Data.DataColumn("Rack", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRack);
                this.columnRotary = new global::System.Data.DataColumn("Rotary", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRotary);
                this.columnFixed = new global::System.Data.DataColumn("Fixed", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFixed);
                this.columnMulti_Drill = new global::System.Data.DataColumn("Multi Drill", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMulti_Drill);
                this.columnWidth = new global::System.Data.DataColumn("Width", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWidth);
                this.columnTotal_Length = new global::System.Data.DataColumn("Total Length", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotal_Length);
                this.columnKerf_dist = new global::System.Data.DataColumn("Kerf dist", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKerf_dist);
                this.columnKerf_Direction = new global::System.Data.DataColumn("Kerf Direction", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKerf_Direction);
                this.columnLength_comp = new global::System.Data.DataColumn("Length comp", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLength_comp);
                this.columnMax_Depth = new global::System.Data.DataColumn("Max Depth", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Depth);
                this.columnMax_Pass = new global::System.Data.DataColumn("Max Pass", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Pass);
                this.columnTeeth = new global::System.Data.DataColumn("Teeth", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTeeth);
                this.columnMax_Feed = new global::System.Data.DataColumn("Max Feed", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Feed);
                this.columnDefault_Feed = new global::System.Data.DataColumn("Default Feed", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Feed);
                this.columnMax_Plunge = new global::System.Data.DataColumn("Max Plunge", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Plunge);
                this.columnDefault_Plunge = new global::System.Data.DataColumn("Default Plunge", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Plunge);
                this.columnDwell = new global::System.Data.DataColumn("Dwell", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDwell);
                this.columnMax_Power = new global::System.Data.DataColumn("Max Power", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Power);
                this.columnDef_Power = new global::System.Data.DataColumn("Def Power", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDef_Power);
                this.columnMax_Chip = new global::System.Data.DataColumn("Max Chip", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Chip);
                this.columnDefault_Chip = new global::System.Data.DataColumn("Default Chip", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Chip);
                this.columnAVC_speed = new global::System.Data.DataColumn("AVC speed", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_speed);
                this.columnAVC_Volts = new global::System.Data.DataColumn("AVC Volts", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Volts);
                this.columnAVC_Off = new global::System.Data.DataColumn("AVC Off", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Off);
                this.columnAVC_Min_Radius = new global::System.Data.DataColumn("AVC Min Radius", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Min_Radius);
                this.columnMin_Sense_Dist = new global::System.Data.DataColumn("Min Sense Dist", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMin_Sense_Dist);
                this.columnSensor_Comp = new global::System.Data.DataColumn("Sensor Comp", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSensor_Comp);
                this.columnPierce_Height = new global::System.Data.DataColumn("Pierce Height", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPierce_Height);
                this.columnCut_Height = new global::System.Data.DataColumn("Cut Height", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCut_Height);
                this.columnAVC_backup = new global::System.Data.DataColumn("AVC backup", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_backup);
                this.columnAVC_creep = new global::System.Data.DataColumn("AVC creep", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_creep);
                this.columnAVC_accel = new global::System.Data.DataColumn("AVC accel", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_accel);
                this.columnInitial_Height_Sense = new global::System.Data.DataColumn("Initial Height Sense", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitial_Height_Sense);
                this.columnAuto_Height_Control = new global::System.Data.DataColumn("Auto Height Control", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuto_Height_Control);
                // The final true marks this unique constraint as the primary key. That makes Name
                // the key Rows.Find searches in FindByName, and makes a second row with an
                // existing Name fail when added.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnName}, true));
                // A row with a null or DBNull Name cannot enter the table. Combined with the key
                // constraint, each added row has a distinct, present Name.
                this.columnName.AllowDBNull = false;
                this.columnName.Unique = true;
                // MaxLength applies only to string columns. The five string columns (Name, Type,
                // Kerf Direction, Max Depth and Max Pass) each get a 50-character limit. The
                // double and bool columns have none.
                this.columnName.MaxLength = 50;
                this.columnType.MaxLength = 50;
                this.columnKerf_Direction.MaxLength = 50;
                this.columnMax_Depth.MaxLength = 50;
                this.columnMax_Pass.MaxLength = 50;
            }
            
            /// <summary>
            /// The returned row belongs to this table's schema but stays detached: it is invisible
            /// to Count, FindByName and enumeration until passed to AddToolLibraryRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolLibraryRow NewToolLibraryRow() {
                return ((ToolLibraryRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base DataTable calls this whenever it needs a new row object, for NewRow as well
            /// as when loading data. Returning ToolLibraryRow here is what makes every cast to
            /// ToolLibraryRow in this class succeed.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new ToolLibraryRow(builder);
            }
            
            /// <summary>
            /// Tells the base DataTable which row type this table produces, so row arrays it
            /// creates are typed as ToolLibraryRow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(ToolLibraryRow);
            }
            
            /// <summary>
            /// The base call runs first, so handlers of the plain RowChanged event see the change
            /// before ToolLibraryRowChanged handlers do. The typed event is raised only when at
            /// least one handler is attached.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ToolLibraryRowChanged != null)) {
                    this.ToolLibraryRowChanged(this, new ToolLibraryRowChangeEvent(((ToolLibraryRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs before a change is committed. It follows the same order as OnRowChanged: base
            /// event first, then the typed event with the cast row and its pending action.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ToolLibraryRowChanging != null)) {
                    this.ToolLibraryRowChanging(this, new ToolLibraryRowChangeEvent(((ToolLibraryRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised after a row has been deleted. The base call comes first here too, and the row
            /// passed along is the same object that was deleted.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ToolLibraryRowDeleted != null)) {
                    this.ToolLibraryRowDeleted(this, new ToolLibraryRowChangeEvent(((ToolLibraryRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Raised before a deletion takes effect, after the base RowDeleting event, so typed
            /// handlers still see the row as it was.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ToolLibraryRowDeleting != null)) {
                    this.ToolLibraryRowDeleting(this, new ToolLibraryRowChangeEvent(((ToolLibraryRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Rows.Remove deletes the row and takes it out of the collection at once, unlike
            /// DataRow.Delete, which only marks it Deleted until AcceptChanges. A removed row
            /// therefore leaves no pending deletion behind. The deleting and deleted events still
            /// fire.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveToolLibraryRow(ToolLibraryRow row) {
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// Builds the XML schema type for this table. It is a sequence of any number of
            /// elements from the XML Schema namespace, followed by at least one element from the
            /// diffgram namespace, plus fixed namespace and tableTypeName attributes. As a side
            /// effect, it makes sure the caller's schema set holds the whole dataset's schema.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                // A fresh dataset instance is created just to read its Namespace and its
                // serializable schema. No data from any existing dataset is involved.
                ToolShopDataSet ds = new ToolShopDataSet();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                // MinOccurs 0 with MaxOccurs of decimal.MaxValue lets the schema part appear any
                // number of times, including not at all.
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                // MaxOccurs is left at its default of 1, so the diffgram part must appear exactly
                // once.
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                // Fixing the attribute to the dataset's Namespace ties the table type to the
                // namespace of the schema added to the set below.
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ToolLibraryDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // When no schema in the set has this target namespace, the comparison is skipped
                // and the dataset schema is added straight away.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        // The dataset schema is serialized once into s1. Each candidate from the
                        // set is then serialized into s2, and the two streams are compared.
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            // Truncating s2 before each write matters: if a 900-byte candidate
                            // were followed by an 800-byte one, the second would leave 100 stale
                            // bytes and the length check would compare 900 against s1.
                            s2.SetLength(0);
                            schema.Write(s2);
                            // Streams of different lengths are skipped without reading any bytes.
                            // Only equal-length candidates go on to the byte loop.
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                // Each pass checks that s1 is not at its end and then reads one
                                // byte from each stream. Both positions advance together until
                                // s1's position reaches its length or a pair of bytes differs.
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    // The empty body is intended: all the work is in the loop
                                    // condition, where ReadByte moves both streams forward.
                                    ;
                                }
                                // Reaching s1's end counts as a match. The type is returned at
                                // once, and the dataset schema is not added to the set a second
                                // time.
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        // The finally block closes both memory streams on every exit, including
                        // the early return from inside the loop.
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                // This is reached when the namespace was absent from the set or no candidate
                // counted as a match. In either case the dataset schema is added before the type
                // is returned.
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ToolTypeDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            /// <summary>
            /// One private field per column, set when the table's columns are created or rebound.
            /// Compared with ToolLibrary, this table has TypeID and TYPE instead of Name, Type and
            /// the five mounting flags, and shares the columns from Width through Auto Height
            /// Control.
            /// </summary>
            private global::System.Data.DataColumn columnTypeID;
            
            private global::System.Data.DataColumn columnTYPE;
            
            private global::System.Data.DataColumn columnWidth;
            
            private global::System.Data.DataColumn columnTotal_Length;
            
            private global::System.Data.DataColumn columnKerf_dist;
            
            private global::System.Data.DataColumn columnKerf_Direction;
            
            private global::System.Data.DataColumn columnLength_comp;
            
            private global::System.Data.DataColumn columnMax_Depth;
            
            private global::System.Data.DataColumn columnMax_Pass;
            
            private global::System.Data.DataColumn columnTeeth;
            
            private global::System.Data.DataColumn columnMax_Feed;
            
            private global::System.Data.DataColumn columnDefault_Feed;
            
            private global::System.Data.DataColumn columnMax_Plunge;
            
            private global::System.Data.DataColumn columnDefault_Plunge;
            
            private global::System.Data.DataColumn columnDwell;
            
            private global::System.Data.DataColumn columnMax_Power;
            
            private global::System.Data.DataColumn columnDef_Power;
            
            private global::System.Data.DataColumn columnMax_Chip;
            
            private global::System.Data.DataColumn columnDefault_Chip;
            
            private global::System.Data.DataColumn columnAVC_speed;
            
            private global::System.Data.DataColumn columnAVC_Volts;
            
            private global::System.Data.DataColumn columnAVC_Off;
            
            private global::System.Data.DataColumn columnAVC_Min_Radius;
            
            private global::System.Data.DataColumn columnMin_Sense_Dist;
            
            private global::System.Data.DataColumn columnSensor_Comp;
            
            private global::System.Data.DataColumn columnPierce_Height;
            
            private global::System.Data.DataColumn columnCut_Height;
            
            private global::System.Data.DataColumn columnAVC_backup;
            
            private global::System.Data.DataColumn columnAVC_creep;
            
            private global::System.Data.DataColumn columnAVC_accel;
            
            private global::System.Data.DataColumn columnInitial_Height_Sense;
            
            private global::System.Data.DataColumn columnAuto_Height_Control;
            
            /// <summary>
            /// Sets the table name before building columns. BeginInit and EndInit bracket
            /// InitClass, so the table is marked as initializing while its columns and constraints
            /// are being set up, and EndInit completes that setup afterwards.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolTypeDataTable() {
                this.TableName = "ToolType";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            /// <summary>
            /// Copies only table-level settings from an existing table, not columns or rows. It
            /// reads table.DataSet, so the source must belong to a DataSet. CaseSensitive, Locale
            /// and Namespace are set only when the source's value differs from its dataset's, so
            /// inherited values stay inherited. Locale is compared by culture name, so "en-US"
            /// against "en-US" copies nothing. Prefix and MinimumCapacity are copied
            /// unconditionally.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToolTypeDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            /// <summary>
            /// The base constructor rebuilds the columns and data from the serialized form.
            /// InitClass is not called, so no duplicate columns appear; InitVars then binds the
            /// fields to the restored columns by name.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected ToolTypeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            /// <summary>
            /// The TypeID and TYPE column properties are the ones that ToolLibraryDataTable has no
            /// counterpart for. The rest match its properties name for name.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TypeIDColumn {
                get {
                    return this.columnTypeID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TYPEColumn {
                get {
                    return this.columnTYPE;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn WidthColumn {
                get {
                    return this.columnWidth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Total_LengthColumn {
                get {
                    return this.columnTotal_Length;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Kerf_distColumn {
                get {
                    return this.columnKerf_dist;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Kerf_DirectionColumn {
                get {
                    return this.columnKerf_Direction;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Length_compColumn {
                get {
                    return this.columnLength_comp;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Max_DepthColumn {
                get {
                    return this.columnMax_Depth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Max_PassColumn {
                get {
                    return this.columnMax_Pass;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TeethColumn {
                get {
                    return this.columnTeeth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Max_FeedColumn {
                get {
                    return this.columnMax_Feed;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Default_FeedColumn {
                get {
                    return this.columnDefault_Feed;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Max_PlungeColumn {
                get {
                    return this.columnMax_Plunge;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Default_PlungeColumn {
                get {
                    return this.columnDefault_Plunge;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DwellColumn {
                get {
                    return this.columnDwell;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Max_PowerColumn {
                get {
                    return this.columnMax_Power;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Def_PowerColumn {
                get {
                    return this.columnDef_Power;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Max_ChipColumn {
                get {
                    return this.columnMax_Chip;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Default_ChipColumn {
                get {
                    return this.columnDefault_Chip;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_speedColumn {
                get {
                    return this.columnAVC_speed;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_VoltsColumn {
                get {
                    return this.columnAVC_Volts;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_OffColumn {
                get {
                    return this.columnAVC_Off;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_Min_RadiusColumn {
                get {
                    return this.columnAVC_Min_Radius;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Min_Sense_DistColumn {
                get {
                    return this.columnMin_Sense_Dist;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Sensor_CompColumn {
                get {
                    return this.columnSensor_Comp;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Pierce_HeightColumn {
                get {
                    return this.columnPierce_Height;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Cut_HeightColumn {
                get {
                    return this.columnCut_Height;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_backupColumn {
                get {
                    return this.columnAVC_backup;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_creepColumn {
                get {
                    return this.columnAVC_creep;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AVC_accelColumn {
                get {
                    return this.columnAVC_accel;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Initial_Height_SenseColumn {
                get {
                    return this.columnInitial_Height_Sense;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Auto_Height_ControlColumn {
                get {
                    return this.columnAuto_Height_Control;
                }
            }
            
            /// <summary>
            /// Like ToolLibrary's Count, this includes rows marked Deleted that have not yet been
            /// accepted.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// The cast requires every row in Rows to be a ToolTypeRow. A row of another type makes
            /// the indexer throw an InvalidCastException instead of returning.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolTypeRow this[int index] {
                get {
                    return ((ToolTypeRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// The typed row events for this table follow the same pattern as the ToolLibrary
            /// events: handlers of ToolTypeRowChangeEventHandler are invoked only when the event is
            /// raised with at least one subscriber attached.
            /// </summary>
            public event ToolTypeRowChangeEventHandler ToolTypeRowChanging;
            
            public event ToolTypeRowChangeEventHandler ToolTypeRowChanged;
            
            public event ToolTypeRowChangeEventHandler ToolTypeRowDeleting;
        }
    }
}
#pragma warning restore 1591
