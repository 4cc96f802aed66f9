#pragma warning disable 1591

namespace SettingsData {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ToolShopDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ToolChangerOldRow : global::System.Data.DataRow {
            
            /// <summary>
            /// The row's table, typed so each property can reach its column object (such as
            /// Max_ChipColumn) directly instead of looking it up by name. Every getter and setter
            /// dereferences this field, so if it is null, any property access throws
            /// NullReferenceException rather than StrongTypingException.
            /// </summary>
            private ToolChangerOldDataTable tableToolChangerOld;

            /// <summary>
            /// Max_Chip is a float, which is a value type, so an empty cell cannot come back as
            /// null and the getter throws instead. Code that allows blanks must test the cell
            /// first, for example with this.IsNull(tableToolChangerOld.Max_ChipColumn) inside the
            /// row class.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Max_Chip {
                get {
                    try {
                        // The indexer returns the cell as object in the row's default version.
                        // That is Current normally, and Proposed while an edit begun with
                        // BeginEdit is open. The (float) cast is an unbox, which succeeds only
                        // when the boxed value is exactly a float, so DBNull.Value fails here with
                        // InvalidCastException.
                        return ((float)(this[this.tableToolChangerOld.Max_ChipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The original InvalidCastException is kept as the inner exception, so its
                        // stack stays available. Any cast failure reaches this line, so the DBNull
                        // wording also covers a cell that holds a boxed value of another type,
                        // such as a double, because an unbox needs an exact type match.
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Chip\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    // Boxes the float and passes it to the DataRow indexer. The indexer checks it
                    // against the column and raises the table's ColumnChanging and ColumnChanged
                    // events. Outside an open edit, a row already in the table becomes Modified,
                    // while an Added row stays Added.
                    this[this.tableToolChangerOld.Max_ChipColumn] = value;
                }
            }
            
            /// <summary>
            /// Values pass through float, which holds about seven significant digits. Setting
            /// 1.23456789f reads back as about 1.234568, so an exact equality test against the
            /// original double value fails.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Default_Chip {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Default_ChipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The message uses the column's spaced form ('Default Chip'), while the
                        // property uses an underscore. A log search for the message text leads to
                        // Default_Chip once the space is swapped for an underscore.
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Chip\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Default_ChipColumn] = value;
                }
            }
            
            /// <summary>
            /// The DebuggerNonUserCode attribute on each accessor makes a debugger with Just My
            /// Code turned on step over it. Stepping into AVC_speed therefore lands back in the
            /// calling code.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float AVC_speed {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.AVC_speedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // StrongTypingException derives from DataException, so a handler written
                        // for DataException also catches this.
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC speed\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    // On a row whose RowState is Deleted, this write throws
                    // DeletedRowInaccessibleException, and so does a read through the getter. That
                    // exception is not an InvalidCastException, so it passes through the catch
                    // unchanged.
                    this[this.tableToolChangerOld.AVC_speedColumn] = value;
                }
            }
            
            /// <summary>
            /// AVC_Volts follows the same float pattern as Max_Chip; only the column object and the
            /// message text differ. If the column's DataType changes, the property type and the
            /// cast here must change with it, or every read raises StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float AVC_Volts {
                get {
                    try {
                        // A row made by NewRow but not yet added is Detached, yet it still has a
                        // record, so this read works. It returns the column's DefaultValue, which
                        // is DBNull unless the column sets another default; in the DBNull case the
                        // catch below fires.
                        return ((float)(this[this.tableToolChangerOld.AVC_VoltsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Volts\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    // While BeginEdit is open, this write goes only into the Proposed version. The
                    // column change events fire at the write, but the row's Current value and its
                    // RowState change only at EndEdit, and CancelEdit discards the write.
                    this[this.tableToolChangerOld.AVC_VoltsColumn] = value;
                }
            }
            
            /// <summary>
            /// Reading changes neither RowState nor anything else and raises no events; only the
            /// setter does. Polling these getters in a loop therefore leaves the owning DataSet's
            /// HasChanges result as it was.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float AVC_Off {
                get {
                    try {
                        // The column object picks the cell, not the column's name. Renaming the
                        // DataColumn through its ColumnName does not break this lookup, though the
                        // message text below would no longer match the column's name.
                        return ((float)(this[this.tableToolChangerOld.AVC_OffColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Off\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.AVC_OffColumn] = value;
                }
            }
            
            /// <summary>
            /// No range check is made on this or any other numeric property here. Negative values,
            /// zero, NaN and infinities are stored as given unless the column itself adds a
            /// constraint.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float AVC_Min_Radius {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.AVC_Min_RadiusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The catch rethrows at once and leaves the row untouched. After the
                        // exception the cell is still DBNull, and a write through the setter is
                        // what gives it a value.
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Min Radius\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.AVC_Min_RadiusColumn] = value;
                }
            }
            
            /// <summary>
            /// Each getter catches only InvalidCastException. Other failures from the indexer, such
            /// as a null table field or a deleted row, surface unchanged, so a caller that catches
            /// only StrongTypingException will not see them.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Min_Sense_Dist {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Min_Sense_DistColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Min Sense Dist\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Min_Sense_DistColumn] = value;
                }
            }
            
            /// <summary>
            /// DataRow and DataTable are safe for concurrent reads only. Writing these properties
            /// from several threads at once, or while another thread reads the table, needs locking
            /// by the caller.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Sensor_Comp {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Sensor_CompColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Sensor Comp\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Sensor_CompColumn] = value;
                }
            }
            
            /// <summary>
            /// Pierce_Height and Cut_Height are separate cells. Nothing here relates one to the
            /// other, so any required order or gap between them must be enforced by the caller.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Pierce_Height {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Pierce_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Pierce Height\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    // Each setter writes one cell. Setting Pierce_Height and then Cut_Height
                    // outside an edit raises two separate RowChanged notifications, and the row is
                    // already Modified after the first.
                    this[this.tableToolChangerOld.Pierce_HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Cut_Height {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Cut_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Cut Height\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Cut_HeightColumn] = value;
                }
            }
            
            /// <summary>
            /// AVC_backup, AVC_creep and AVC_accel use a lower-case second word, while AVC_Volts
            /// and AVC_Off do not. C# identifiers are case-sensitive, so references must match each
            /// spelling exactly.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float AVC_backup {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.AVC_backupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC backup\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.AVC_backupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float AVC_creep {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.AVC_creepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC creep\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                // Before AcceptChanges runs, RejectChanges on the row restores AVC_creep to its
                // Original value. If the row was Added, RejectChanges removes it from the table
                // instead.
                set {
                    this[this.tableToolChangerOld.AVC_creepColumn] = value;
                }
            }
            
            /// <summary>
            /// This property always reads the default version. The value as last accepted is
            /// available from the base indexer with DataRowVersion.Original, for example
            /// this[tableToolChangerOld.AVC_accelColumn, DataRowVersion.Original], provided the row
            /// has that version.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float AVC_accel {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.AVC_accelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC accel\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.AVC_accelColumn] = value;
                }
            }
            
            /// <summary>
            /// For a Boolean cell, the unbox to bool fails on DBNull, so an empty cell is not read
            /// as false; it raises StrongTypingException instead. Code that wants false as a
            /// default must test the cell for null first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Initial_Height_Sense {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Initial_Height_SenseColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Initial Height Sense\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Initial_Height_SenseColumn] = value;
                }
            }
            
            /// <summary>
            /// Worked case: on a loaded row where this cell is empty, reading Auto_Height_Control
            /// throws. After Auto_Height_Control = true, the DBNull is replaced and later reads
            /// return true.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Auto_Height_Control {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Auto_Height_ControlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Auto Height Control\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    // Assigning false stores a real false, which is different from an empty cell.
                    // Afterwards IsNull on this column returns false and the getter returns false
                    // without throwing.
                    this[this.tableToolChangerOld.Auto_Height_ControlColumn] = value;
                }
            }
            
            /// <summary>
            /// For a string cell, text of zero length is a valid value and is returned as stored.
            /// An unset cell holds DBNull, though, so it throws rather than returning null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Release_Tool_Command {
                get {
                    try {
                        // The (string) cast is a reference conversion, not an unbox. DBNull is
                        // still not a string, so the cast throws InvalidCastException and reaches
                        // the catch below.
                        return ((string)(this[this.tableToolChangerOld.Release_Tool_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Release Tool Command\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    // The text is stored as given; nothing here trims it or checks its content.
                    // The DataRow indexer still enforces any MaxLength set on the column and
                    // rejects longer text.
                    this[this.tableToolChangerOld.Release_Tool_CommandColumn] = value;
                }
            }
            
            /// <summary>
            /// Release_Tool_Command and Grab_Tool_Command are separate cells, and writing one never
            /// touches the other. Wrapping both writes in one BeginEdit/EndEdit pair makes
            /// RowChanged fire once, at EndEdit, for the pair.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Grab_Tool_Command {
                get {
                    try {
                        return ((string)(this[this.tableToolChangerOld.Grab_Tool_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Grab Tool Command\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Grab_Tool_CommandColumn] = value;
                }
            }
            
            /// <summary>
            /// Momentary_On_Command holds text and Momentary_On_Delay holds a float. Nothing here
            /// parses the text or ties the delay to it, and this code does not fix the delay's
            /// unit.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Momentary_On_Command {
                get {
                    try {
                        return ((string)(this[this.tableToolChangerOld.Momentary_On_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary On Command\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Momentary_On_CommandColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Momentary_Off_Command {
                get {
                    try {
                        return ((string)(this[this.tableToolChangerOld.Momentary_Off_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary Off Command\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Momentary_Off_CommandColumn] = value;
                }
            }
            
            /// <summary>
            /// Delays are floats, so the precision note on Default_Chip applies. A delay set to
            /// 0.1f reads back as the float nearest 0.1, which is about 0.100000001 when widened to
            /// double.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Momentary_On_Delay {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Momentary_On_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary On Delay\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Momentary_On_DelayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Momentary_Off_Delay {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Momentary_Off_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Momentary Off Delay\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Momentary_Off_DelayColumn] = value;
                }
            }
            
            /// <summary>
            /// Always_On_Command and Always_Off_Command mirror the Momentary pair cell for cell.
            /// Nothing in these accessors stops both the On and the Off cells from holding values
            /// at the same time.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Always_On_Command {
                get {
                    try {
                        return ((string)(this[this.tableToolChangerOld.Always_On_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always On Command\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Always_On_CommandColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Always_Off_Command {
                get {
                    try {
                        return ((string)(this[this.tableToolChangerOld.Always_Off_CommandColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always Off Command\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Always_Off_CommandColumn] = value;
                }
            }
            
            /// <summary>
            /// Always_On_Delay and Always_Off_Delay are read and written without reference to the
            /// command text cells, so clearing a command leaves its delay as it was.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Always_On_Delay {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Always_On_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always On Delay\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Always_On_DelayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float Always_Off_Delay {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.Always_Off_DelayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Always Off Delay\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Always_Off_DelayColumn] = value;
                }
            }
            
            /// <summary>
            /// M1_Offset through M8_offset are eight separate float cells, not an array. Code that
            /// works by number must map 1 to M1_Offset, 2 to M2_Offset and so on by hand.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M1_Offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M1_OffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M1 Offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M1_OffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M2_Offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M2_OffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M2 Offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M2_OffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M3_Offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M3_OffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M3 Offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M3_OffsetColumn] = value;
                }
            }
            
            /// <summary>
            /// From here on the offset properties use a lower-case o (M4_offset to M8_offset), and
            /// their message texts match. Both identifier lookups and text searches must use that
            /// casing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M4_offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M4_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M4 offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M4_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M5_offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M5_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M5 offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M5_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M6_offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M6_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M6 offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M6_offsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M7_offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M7_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M7 offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M7_offsetColumn] = value;
                }
            }
            
            /// <summary>
            /// M8_offset is the last float offset; the next sixteen properties use double.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public float M8_offset {
                get {
                    try {
                        return ((float)(this[this.tableToolChangerOld.M8_offsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M8 offset\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M8_offsetColumn] = value;
                }
            }
            
            /// <summary>
            /// The PreLoad and Load groups are double, so the unbox here needs a boxed
            /// System.Double. A float stored in one of these columns makes the getter throw
            /// StrongTypingException even though a value is present. Double keeps about 15 to 16
            /// significant digits, so 1.23456789 reads back unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M1PreLoad {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M1PreLoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M1PreLoad\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M1PreLoadColumn] = value;
                }
            }
            
            /// <summary>
            /// This property is spelled M2Preload with a lower-case l, unlike M1PreLoad and
            /// M3PreLoad. Its message text uses the same spelling, so a case-sensitive search for
            /// 'M2PreLoad' finds neither.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M2Preload {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M2PreloadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M2Preload\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M2PreloadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M3PreLoad {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M3PreLoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M3PreLoad\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M3PreLoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M4PreLoad {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M4PreLoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M4PreLoad\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M4PreLoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M5PreLoad {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M5PreLoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M5PreLoad\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M5PreLoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M6PreLoad {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M6PreLoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M6PreLoad\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M6PreLoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M7PreLoad {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M7PreLoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M7PreLoad\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M7PreLoadColumn] = value;
                }
            }
            
            /// <summary>
            /// Reading all eight PreLoad values in turn means eight separate indexer calls, each of
            /// which can throw. One empty cell stops such a loop at that property unless each read
            /// is guarded.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M8PreLoad {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M8PreLoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M8PreLoad\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M8PreLoadColumn] = value;
                }
            }
            
            /// <summary>
            /// M1Load through M8Load share their numbers with the PreLoad cells, but nothing links
            /// them. Each property reads and writes only its own column, so keeping a PreLoad and
            /// its Load consistent is up to the caller.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M1Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M1LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M1Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M1LoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M2Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M2LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M2Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M2LoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M3Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M3LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M3Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M3LoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M4Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M4LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M4Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M4LoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M5Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M5LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M5Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M5LoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M6Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M6LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M6Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M6LoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M7Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M7LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M7Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M7LoadColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double M8Load {
                get {
                    try {
                        return ((double)(this[this.tableToolChangerOld.M8LoadColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'M8Load\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.M8LoadColumn] = value;
                }
            }
            
            /// <summary>
            /// Accessory_1 through Accessory_14 are fourteen separate bool cells. A flag that was
            /// never set throws on read rather than returning false, which matters when a row from
            /// NewRow has only some flags set before being read back.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_1 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 1\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_2 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 2\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_2Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_3 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 3\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_4 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_4Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 4\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_4Column] = value;
                }
            }
            
            /// <summary>
            /// A write that the DataRow rejects, such as one to a read-only column or one it cannot
            /// store, leaves the previous value in place. The exception comes out of the setter
            /// unwrapped, because only the getters have a try/catch.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_5 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 5\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_6 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_6Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 6\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_6Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_7 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_7Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 7\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_7Column] = value;
                }
            }
            
            /// <summary>
            /// Writes to these flags go through the same indexer as every other property. The
            /// DataSet's HasChanges and GetChanges therefore pick them up like any other edit.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_8 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_8Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 8\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_8Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_9 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_9Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 9\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_9Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_10 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_10Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 10\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_10Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_11 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_11Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 11\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_11Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_12 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_12Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 12\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_12Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_13 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_13Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 13\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolChangerOld.Accessory_13Column] = value;
                }
            }
            
            /// <summary>
            /// Once all cells are written, AcceptChanges on the row or the table makes the new
            /// values Current and sets the row to Unchanged. After that, RejectChanges has nothing
            /// earlier to restore.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_14 {
                get {
                    try {
                        return ((bool)(this[this.tableToolChangerOld.Accessory_14Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 14\' in table \'ToolChangerOld\' is DBNull.", e);
                    }
                }
                set {
                    // Like every setter here, this one returns nothing and does not report whether
                    // the value actually changed. A caller that needs to know must read the getter
                    // before writing and compare.
                    this[this.tableToolChangerOld.Accessory_14Column] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
