/*
 * Holds a strongly typed DataTable of tool settings nested in the ToolShopDataSet DataSet. Each
 * row carries an auto-numbered integer ID key, a few text fields capped at 50 characters, many
 * double-valued settings, a short clone number and twenty boolean accessory flags. InitClass
 * builds the 62 columns and the primary key, and InitVars re-reads the same columns by name so the
 * typed column fields point at the right DataColumn objects, as Clone needs. Rows are created
 * through NewRow, which calls NewRowFromBuilder to produce CurrentToolsRow objects.
 * AddCurrentToolsRow fills a row by position and appends it, so its value order must match the
 * column order in InitClass; FindByID looks rows up through the ID key, and the four row-event
 * overrides let the base DataTable events fire first and then re-raise each change as a typed
 * event.
 */
namespace SettingsData {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("ToolShopDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public partial class ToolShopDataSet : global::System.Data.DataSet
    {
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class CurrentToolsDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable
        {
            /// <summary>
            /// Max_ChipColumn and the other column properties return the DataColumn fields that
            /// InitClass creates and InitVars rebinds. Passing one of them to a row's indexer
            /// avoids spelling out column names such as "Max Chip", which contain spaces, and skips
            /// the lookup by name on each access.
            /// </summary>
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

            /// <summary>
            /// AVC speed is a double column like most settings here; InitClass gives it no default
            /// value and leaves it nullable, so a row from NewCurrentToolsRow holds DBNull in it
            /// until a value is assigned.
            /// </summary>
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

            /// <summary>
            /// The eight offset columns sit at positions 29 through 36 of the column order, just
            /// before ID. From M4 on, both the property names and the column names spell "offset"
            /// in lower case, as in "M4 offset", and InitVars looks them up by those exact strings.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M1_OffsetColumn {
                get {
                    return this.columnM1_Offset;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M2_OffsetColumn {
                get {
                    return this.columnM2_Offset;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M3_OffsetColumn {
                get {
                    return this.columnM3_Offset;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M4_offsetColumn {
                get {
                    return this.columnM4_offset;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M5_offsetColumn {
                get {
                    return this.columnM5_offset;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M6_offsetColumn {
                get {
                    return this.columnM6_offset;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M7_offsetColumn {
                get {
                    return this.columnM7_offset;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn M8_offsetColumn {
                get {
                    return this.columnM8_offset;
                }
            }

            /// <summary>
            /// ID is the table's primary key: unique, non-null and auto-incremented, as set at the
            /// end of InitClass. The positional AddCurrentToolsRow overload takes no ID argument,
            /// and FindByID searches on this column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }

            /// <summary>
            /// Clone number is the only column typed as short, so any value stored in it must lie
            /// between -32768 and 32767.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Clone_numberColumn {
                get {
                    return this.columnClone_number;
                }
            }

            /// <summary>
            /// The twenty Accessory columns hold bool flags at positions 39 through 58. They allow
            /// DBNull, so a flag on a row that was never set reads as DBNull rather than false.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_1Column {
                get {
                    return this.columnAccessory_1;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_2Column {
                get {
                    return this.columnAccessory_2;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_3Column {
                get {
                    return this.columnAccessory_3;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_4Column {
                get {
                    return this.columnAccessory_4;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_5Column {
                get {
                    return this.columnAccessory_5;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_6Column {
                get {
                    return this.columnAccessory_6;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_7Column {
                get {
                    return this.columnAccessory_7;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_8Column {
                get {
                    return this.columnAccessory_8;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_9Column {
                get {
                    return this.columnAccessory_9;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_10Column {
                get {
                    return this.columnAccessory_10;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_11Column {
                get {
                    return this.columnAccessory_11;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_12Column {
                get {
                    return this.columnAccessory_12;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_13Column {
                get {
                    return this.columnAccessory_13;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_14Column {
                get {
                    return this.columnAccessory_14;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_15Column {
                get {
                    return this.columnAccessory_15;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_16Column {
                get {
                    return this.columnAccessory_16;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_17Column {
                get {
                    return this.columnAccessory_17;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_18Column {
                get {
                    return this.columnAccessory_18;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_19Column {
                get {
                    return this.columnAccessory_19;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn Accessory_20Column {
                get {
                    return this.columnAccessory_20;
                }
            }

            /// <summary>
            /// The three columns from here on occupy the last positions, 59 to 61, after the
            /// accessory flags. A column added after them needs a matching value appended to the
            /// end of the array in the positional AddCurrentToolsRow overload.
            /// </summary>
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

            /// <summary>
            /// Returns Rows.Count, which still counts rows marked Deleted until AcceptChanges
            /// removes them. A row from NewCurrentToolsRow is not counted until it has been added.
            /// Browsable(false) keeps the property out of property grids.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            /// <summary>
            /// Positional access into Rows, cast to the typed row; an index outside 0 to Count - 1
            /// throws IndexOutOfRangeException. A row in the Deleted state is still returned, and
            /// reading its current values throws DeletedRowInaccessibleException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentToolsRow this[int index] {
                get {
                    return ((CurrentToolsRow)(this.Rows[index]));
                }
            }
            
            /// <summary>
            /// These four events carry the typed row and the DataRowAction. Each is raised by the
            /// matching On... override below, after the base DataTable event of the same kind, and
            /// only when at least one handler is attached.
            /// </summary>
            public event CurrentToolsRowChangeEventHandler CurrentToolsRowChanging;
            
            public event CurrentToolsRowChangeEventHandler CurrentToolsRowChanged;
            
            public event CurrentToolsRowChangeEventHandler CurrentToolsRowDeleting;
            
            public event CurrentToolsRowChangeEventHandler CurrentToolsRowDeleted;
            
            /// <summary>
            /// Appends a row that must come from this table's NewCurrentToolsRow or NewRow.
            /// Rows.Add throws ArgumentException for a row that belongs to another table or has
            /// already been added, and ConstraintException when its ID repeats one already present.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddCurrentToolsRow(CurrentToolsRow row) {
                this.Rows.Add(row);
            }
            
            /// <summary>
            /// Creates a row, fills every column by position from the arguments, appends it and
            /// returns it. The parameter list has no ID; the ID column sits between M8 offset and
            /// Clone number in the column order and is filled by auto-increment.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentToolsRow AddCurrentToolsRow(int Number, string Get_From, string Name, string Type, double Width, double Total_Length, double Kerf_dist, string Kerf_Direction, double Length_comp, string Max_Depth, string Max_Pass, double Teeth, double Max_Feed, double Default_Feed, double Max_Plunge, double Default_Plunge, double Dwell, double Max_Power, double Def_Power, double Max_Chip, double Default_Chip, double AVC_speed, double AVC_Volts, double AVC_Off, double AVC_Min_Radius, double Min_Sense_Dist, double Sensor_Comp, double Pierce_Height, double Cut_Height, double M1_Offset, double M2_Offset, double M3_Offset, double M4_offset, double M5_offset, double M6_offset, double M7_offset, double M8_offset, short Clone_number, bool Accessory_1, bool Accessory_2, bool Accessory_3, bool Accessory_4, bool Accessory_5, bool Accessory_6, bool Accessory_7, bool Accessory_8, bool Accessory_9, bool Accessory_10, bool Accessory_11, bool Accessory_12, bool Accessory_13, bool Accessory_14, bool Accessory_15, bool Accessory_16, bool Accessory_17, bool Accessory_18, bool Accessory_19, bool Accessory_20, double AVC_backup, double AVC_creep, double AVC_accel) {
                // NewRow calls NewRowFromBuilder, so this cast succeeds. NewRow also assigns the
                // next auto-increment ID straight away, so a created row that is never added still
                // uses up one ID value.
                CurrentToolsRow rowCurrentToolsRow = ((CurrentToolsRow)(this.NewRow()));
                // The array has 62 entries, one per column in the exact order InitClass adds them,
                // and index 37 is the ID slot, which holds null. Moving a column in InitClass
                // without moving its value here would put values in the wrong columns or fail with
                // a conversion error.
                object[] columnValuesArray = new object[] {
                        Number,
                        Get_From,
                        Name,
                        Type,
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
                        M1_Offset,
                        M2_Offset,
                        M3_Offset,
                        M4_offset,
                        M5_offset,
                        M6_offset,
                        M7_offset,
                        M8_offset,
                        null,
                        Clone_number,
                        Accessory_1,
                        Accessory_2,
                        Accessory_3,
                        Accessory_4,
                        Accessory_5,
                        Accessory_6,
                        Accessory_7,
                        Accessory_8,
                        Accessory_9,
                        Accessory_10,
                        Accessory_11,
                        Accessory_12,
                        Accessory_13,
                        Accessory_14,
                        Accessory_15,
                        Accessory_16,
                        Accessory_17,
                        Accessory_18,
                        Accessory_19,
                        Accessory_20,
                        AVC_backup,
                        AVC_creep,
                        AVC_accel};
                // ItemArray assigns the values column by column. A null entry means no value is
                // given, so the ID that NewRow generated stays in place. A string longer than 50
                // characters for one of the capped text columns throws ArgumentException here,
                // before the row is added.
                rowCurrentToolsRow.ItemArray = columnValuesArray;
                // Adding checks the primary key and attaches the row in the Added state. It raises
                // the changing and changed events with DataRowAction.Add, so the typed events
                // below see the new row.
                this.Rows.Add(rowCurrentToolsRow);
                return rowCurrentToolsRow;
            }
            
            /// <summary>
            /// Looks up the row whose ID equals the argument, using the primary key that InitClass
            /// sets on ID, and returns null when no row matches. For example, after three rows are
            /// added with the default seed and step, their IDs are 0, 1 and 2: FindByID(1) returns
            /// the second row and FindByID(5) returns null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentToolsRow FindByID(int ID) {
                return ((CurrentToolsRow)(this.Rows.Find(new object[] {
                            ID})));
            }
            
            /// <summary>
            /// Returns the plain Rows enumerator, so foreach over the table yields items typed as
            /// object that must be cast to CurrentToolsRow. Rows in the Deleted state are included.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public virtual global::System.Collections.IEnumerator GetEnumerator() {
                return this.Rows.GetEnumerator();
            }
            
            /// <summary>
            /// base.Clone copies the schema, constraints and primary key but no rows, and creates
            /// the copy through CreateInstance. InitVars then rebinds the copy's column fields to
            /// the copy's own columns, so its typed column properties do not return this table's
            /// DataColumn objects.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                CurrentToolsDataTable cln = ((CurrentToolsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            /// <summary>
            /// The base class calls this whenever it needs a new table of the same kind, as Clone
            /// does, so the copies it makes are CurrentToolsDataTable objects and not plain
            /// DataTable objects.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new CurrentToolsDataTable();
            }
            
            /// <summary>
            /// Rebinds each column field by looking its name up in Columns. The names must match
            /// those given in InitClass, spaces included. Columns returns null for a name that
            /// matches no column, so a mismatch leaves the field null and the matching property
            /// returns null with no error. Unlike InitClass, this method does not depend on the
            /// order of the lines.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnNumber = base.Columns["Number"];
                this.columnGet_From = base.Columns["Get From"];
                this.columnName = base.Columns["Name"];
                this.columnType = base.Columns["Type"];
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
                this.columnM1_Offset = base.Columns["M1 Offset"];
                this.columnM2_Offset = base.Columns["M2 Offset"];
                this.columnM3_Offset = base.Columns["M3 Offset"];
                this.columnM4_offset = base.Columns["M4 offset"];
                this.columnM5_offset = base.Columns["M5 offset"];
                this.columnM6_offset = base.Columns["M6 offset"];
                this.columnM7_offset = base.Columns["M7 offset"];
                this.columnM8_offset = base.Columns["M8 offset"];
                // ID is read at the same point it holds in the column order, but the lookup is by
                // name, so its place here does not matter.
                this.columnID = base.Columns["ID"];
                this.columnClone_number = base.Columns["Clone number"];
                this.columnAccessory_1 = base.Columns["Accessory 1"];
                this.columnAccessory_2 = base.Columns["Accessory 2"];
                this.columnAccessory_3 = base.Columns["Accessory 3"];
                this.columnAccessory_4 = base.Columns["Accessory 4"];
                this.columnAccessory_5 = base.Columns["Accessory 5"];
                this.columnAccessory_6 = base.Columns["Accessory 6"];
                this.columnAccessory_7 = base.Columns["Accessory 7"];
                this.columnAccessory_8 = base.Columns["Accessory 8"];
                this.columnAccessory_9 = base.Columns["Accessory 9"];
                this.columnAccessory_10 = base.Columns["Accessory 10"];
                this.columnAccessory_11 = base.Columns["Accessory 11"];
                this.columnAccessory_12 = base.Columns["Accessory 12"];
                this.columnAccessory_13 = base.Columns["Accessory 13"];
                this.columnAccessory_14 = base.Columns["Accessory 14"];
                this.columnAccessory_15 = base.Columns["Accessory 15"];
                this.columnAccessory_16 = base.Columns["Accessory 16"];
                this.columnAccessory_17 = base.Columns["Accessory 17"];
                this.columnAccessory_18 = base.Columns["Accessory 18"];
                this.columnAccessory_19 = base.Columns["Accessory 19"];
                this.columnAccessory_20 = base.Columns["Accessory 20"];
                this.columnAVC_backup = base.Columns["AVC backup"];
                this.columnAVC_creep = base.Columns["AVC creep"];
                this.columnAVC_accel = base.Columns["AVC accel"];
            }
            
            /// <summary>
            /// Builds the schema. The order in which columns are added fixes their ordinals, and
            /// AddCurrentToolsRow's value array relies on that order. Each column is mapped as an
            /// XML element and has no expression. The key, length caps and ID rules are applied
            /// only after all 62 columns exist.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                // Number is the first column, at position 0. It is an int but, unlike ID, it has
                // no uniqueness rule and may hold DBNull.
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnGet_From = new global::System.Data.DataColumn("Get From", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGet_From);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnType = new global::System.Data.DataColumn("Type", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnType);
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
                // Max Depth and Max Pass are string columns, so they hold text and are capped at
                // 50 characters below, while the neighbouring Width and Teeth are doubles.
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
                this.columnM1_Offset = new global::System.Data.DataColumn("M1 Offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM1_Offset);
                this.columnM2_Offset = new global::System.Data.DataColumn("M2 Offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM2_Offset);
                this.columnM3_Offset = new global::System.Data.DataColumn("M3 Offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM3_Offset);
                this.columnM4_offset = new global::System.Data.DataColumn("M4 offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM4_offset);
                this.columnM5_offset = new global::System.Data.DataColumn("M5 offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM5_offset);
                this.columnM6_offset = new global::System.Data.DataColumn("M6 offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM6_offset);
                this.columnM7_offset = new global::System.Data.DataColumn("M7 offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM7_offset);
                this.columnM8_offset = new global::System.Data.DataColumn("M8 offset", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM8_offset);
                // ID is added at position 37; its key, null and auto-increment rules are applied
                // at the end of this method.
                this.columnID = new global::System.Data.DataColumn("ID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnID);
                // Clone number is the short column at position 38, directly after ID.
                this.columnClone_number = new global::System.Data.DataColumn("Clone number", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnClone_number);
                // The accessory flags take positions 39 through 58, in numeric order from
                // Accessory 1 to Accessory 20.
                this.columnAccessory_1 = new global::System.Data.DataColumn("Accessory 1", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_1);
                this.columnAccessory_2 = new global::System.Data.DataColumn("Accessory 2", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_2);
                this.columnAccessory_3 = new global::System.Data.DataColumn("Accessory 3", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_3);
                this.columnAccessory_4 = new global::System.Data.DataColumn("Accessory 4", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_4);
                this.columnAccessory_5 = new global::System.Data.DataColumn("Accessory 5", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_5);
                this.columnAccessory_6 = new global::System.Data.DataColumn("Accessory 6", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_6);
                this.columnAccessory_7 = new global::System.Data.DataColumn("Accessory 7", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_7);
                this.columnAccessory_8 = new global::System.Data.DataColumn("Accessory 8", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_8);
                this.columnAccessory_9 = new global::System.Data.DataColumn("Accessory 9", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_9);
                this.columnAccessory_10 = new global::System.Data.DataColumn("Accessory 10", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_10);
                this.columnAccessory_11 = new global::System.Data.DataColumn("Accessory 11", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_11);
                this.columnAccessory_12 = new global::System.Data.DataColumn("Accessory 12", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_12);
                this.columnAccessory_13 = new global::System.Data.DataColumn("Accessory 13", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_13);
                this.columnAccessory_14 = new global::System.Data.DataColumn("Accessory 14", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_14);
                this.columnAccessory_15 = new global::System.Data.DataColumn("Accessory 15", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_15);
                this.columnAccessory_16 = new global::System.Data.DataColumn("Accessory 16", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_16);
                this.columnAccessory_17 = new global::System.Data.DataColumn("Accessory 17", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_17);
                this.columnAccessory_18 = new global::System.Data.DataColumn("Accessory 18", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_18);
                this.columnAccessory_19 = new global::System.Data.DataColumn("Accessory 19", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_19);
                this.columnAccessory_20 = new global::System.Data.DataColumn("Accessory 20", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_20);
                this.columnAVC_backup = new global::System.Data.DataColumn("AVC backup", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_backup);
                this.columnAVC_creep = new global::System.Data.DataColumn("AVC creep", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_creep);
                this.columnAVC_accel = new global::System.Data.DataColumn("AVC accel", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_accel);
                // The UniqueConstraint named "Constraint1" is created with isPrimaryKey true,
                // which makes ID the table's primary key; FindByID relies on this through
                // Rows.Find. Adding a row whose ID equals an existing one throws
                // ConstraintException.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnID}, true));
                // The 50-character cap covers six string columns: Get From, Name, Type, Kerf
                // Direction, Max Depth and Max Pass. Assigning a longer string throws
                // ArgumentException. For example, a 50-character Name is accepted and a
                // 51-character one is rejected.
                this.columnGet_From.MaxLength = 50;
                this.columnName.MaxLength = 50;
                this.columnType.MaxLength = 50;
                this.columnKerf_Direction.MaxLength = 50;
                this.columnMax_Depth.MaxLength = 50;
                this.columnMax_Pass.MaxLength = 50;
                // Auto-increment fills ID when a row is created. With the DataColumn default seed
                // of 0 and step of 1, the first three rows created get IDs 0, 1 and 2.
                this.columnID.AutoIncrement = true;
                // ID may never be DBNull. Because auto-increment fills it when a row is created,
                // this rule only fails if code sets ID to DBNull explicitly.
                this.columnID.AllowDBNull = false;
                this.columnID.Unique = true;
            }
            
            /// <summary>
            /// Returns a detached typed row with this table's columns. It becomes part of the table
            /// only after it is passed to AddCurrentToolsRow(row); until then Count and FindByID do
            /// not see it, although it already holds an ID.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CurrentToolsRow NewCurrentToolsRow() {
                return ((CurrentToolsRow)(this.NewRow()));
            }
            
            /// <summary>
            /// The base NewRow calls this to create rows, so every row of this table is a
            /// CurrentToolsRow. The casts in the indexer, NewCurrentToolsRow, AddCurrentToolsRow
            /// and the event overrides rely on this.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new CurrentToolsRow(builder);
            }
            
            /// <summary>
            /// Tells the base class which row class this table uses, so arrays of rows it creates
            /// can hold CurrentToolsRow objects.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(CurrentToolsRow);
            }
            
            /// <summary>
            /// Runs after a row has been added, changed, committed or rolled back; e.Action tells
            /// which. For example, Rows.Add in AddCurrentToolsRow arrives here with
            /// DataRowAction.Add. The base call comes first, so handlers of the untyped RowChanged
            /// event run before the typed ones.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.CurrentToolsRowChanged != null)) {
                    this.CurrentToolsRowChanged(this, new CurrentToolsRowChangeEvent(((CurrentToolsRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs before a proposed change is applied, with the same base-first order. The typed
            /// row passed to handlers still shows the values from before the change.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.CurrentToolsRowChanging != null)) {
                    this.CurrentToolsRowChanging(this, new CurrentToolsRowChangeEvent(((CurrentToolsRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs after Delete has marked the row as Deleted. At this point, reading its current
            /// field values from a handler throws DeletedRowInaccessibleException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.CurrentToolsRowDeleted != null)) {
                    this.CurrentToolsRowDeleted(this, new CurrentToolsRowChangeEvent(((CurrentToolsRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            /// Runs before the row is marked as Deleted, so handlers can still read its field
            /// values here. A new event wrapper is created only when at least one typed handler is
            /// attached.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.CurrentToolsRowDeleting != null)) {
                    this.CurrentToolsRowDeleting(this, new CurrentToolsRowChangeEvent(((CurrentToolsRow)(e.Row)), e.Action));
                }
            }
        }
    }
}

#pragma warning restore 1591
