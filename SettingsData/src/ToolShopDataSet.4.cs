/*
 * Provides typed access to the cells of two row classes inside ToolShopDataSet. ToolLibraryRow
 * exposes each column of its owning ToolLibraryDataTable as a string, bool or double property, and
 * ToolChangerOldRow gets null checks and null setters for its Accessory_8 to Accessory_20 columns.
 * Every read and write goes through the standard DataRow indexer, keyed by a DataColumn object
 * taken from the owning table, so System.Data handles row state, original and current versions,
 * and column events. Most getters cast the boxed cell value and report a failed cast as a
 * StrongTypingException. Callers that may meet an empty cell should call the matching IsXNull
 * method before reading, and should use SetXNull to empty a cell, because the bool and double
 * setters cannot hold null.
 */
namespace SettingsData {
    
    
    public partial class ToolShopDataSet : global::System.Data.DataSet {

        public partial class ToolChangerOldRow : global::System.Data.DataRow {

            /// <summary>
            /// Writes Convert.DBNull, which is the same object as DBNull.Value, into the
            /// Accessory_8 cell through the row indexer. The change is tracked like any other edit:
            /// an Unchanged row becomes Modified, and the Original version keeps the old value
            /// until AcceptChanges. The DebuggerNonUserCode attribute on this and every accessor
            /// below makes the debugger step over these bodies by default.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_8Null() {
                this[this.tableToolChangerOld.Accessory_8Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Passes the column object to DataRow.IsNull rather than a column name, so no lookup
            /// by name happens. It returns true only for DBNull. A stored zero or empty string
            /// counts as a present value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_9Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_9Column);
            }
            
            /// <summary>
            /// If the column does not allow DBNull, the indexer assignment throws
            /// NoNullAllowedException and nothing is stored. Otherwise IsAccessory_9Null returns
            /// true after this call.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_9Null() {
                this[this.tableToolChangerOld.Accessory_9Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Each accessory number has its own Is/Set pair bound to one column object. Nothing
            /// here loops over the numbers, so code that handles every slot has to call each pair
            /// by name.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_10Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_10Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_10Null() {
                this[this.tableToolChangerOld.Accessory_10Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Checks the row's default version. For a row in the Deleted state, DataRow.IsNull
            /// without a version argument throws DeletedRowInaccessibleException, so check RowState
            /// first when deleted rows may be present.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_11Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_11Column);
            }
            
            /// <summary>
            /// Inside a BeginEdit/EndEdit block, this write is held in the proposed version until
            /// EndEdit, and CancelEdit restores the earlier value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_11Null() {
                this[this.tableToolChangerOld.Accessory_11Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_12Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_12Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_12Null() {
                this[this.tableToolChangerOld.Accessory_12Column] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// This check is cheap to repeat. Read the Accessory_13 cell through the indexer only
            /// after this returns false if the caller needs a non-null value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_13Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_13Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_13Null() {
                this[this.tableToolChangerOld.Accessory_13Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_14Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_14Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_14Null() {
                this[this.tableToolChangerOld.Accessory_14Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_15Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_15Column);
            }
            
            /// <summary>
            /// Like the other setters, this replaces whatever the cell held. No old value is
            /// returned, so a caller that needs it must read the cell first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_15Null() {
                this[this.tableToolChangerOld.Accessory_15Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_16Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_16Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_16Null() {
                this[this.tableToolChangerOld.Accessory_16Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_17Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_17Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_17Null() {
                // Clearing one accessory slot does not affect the numbered slots before or after
                // it. Each call touches a single column.
                this[this.tableToolChangerOld.Accessory_17Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_18Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_18Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_18Null() {
                this[this.tableToolChangerOld.Accessory_18Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_19Null() {
                return this.IsNull(this.tableToolChangerOld.Accessory_19Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_19Null() {
                this[this.tableToolChangerOld.Accessory_19Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessory_20Null() {
                // Accessory_20 is the last slot in this row class. Checking it works the same way
                // as the lower numbers.
                return this.IsNull(this.tableToolChangerOld.Accessory_20Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessory_20Null() {
                // Writes DBNull to the Accessory_20 cell in the same tracked way as the
                // lower-numbered setters.
                this[this.tableToolChangerOld.Accessory_20Column] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ToolLibraryRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Typed reference to the owning table, set once in the constructor. Every accessor
            /// below takes its DataColumn objects from this field, so each accessor works with one
            /// fixed set of columns.
            /// </summary>
            private ToolLibraryDataTable tableToolLibrary;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToolLibraryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                // Casts the base Table to ToolLibraryDataTable. If the builder belonged to a table
                // of another type, this throws InvalidCastException, so a row is tied to a
                // ToolLibrary table from the start. DataRowBuilder instances are supplied only by
                // System.Data, which means outside code creates these rows through their table
                // rather than with new.
                this.tableToolLibrary = ((ToolLibraryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    // Unlike the other getters, this one has no catch. An empty Name cell
                    // therefore surfaces as a plain InvalidCastException from the string cast, not
                    // as a StrongTypingException, and a handler written for StrongTypingException
                    // will not catch it.
                    return ((string)(this[this.tableToolLibrary.NameColumn]));
                }
                set {
                    // Stores the string through the indexer. On an Unchanged row this moves
                    // RowState to Modified, and the ColumnChanging and ColumnChanged events fire
                    // on the table.
                    this[this.tableToolLibrary.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Type {
                get {
                    try {
                        // DBNull is not a string, so the cast throws InvalidCastException when the
                        // cell is empty. The catch below rethrows it as a StrongTypingException
                        // and keeps the original as InnerException.
                        return ((string)(this[this.tableToolLibrary.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The catch handles any InvalidCastException, but its message always
                        // blames DBNull. This relies on the column holding either strings or
                        // DBNull.
                        throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    // System.Data converts the incoming value to the column's data type. If the
                    // conversion fails, an ArgumentException is thrown and the cell is left
                    // unchanged.
                    this[this.tableToolLibrary.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Manual {
                get {
                    try {
                        // Unboxing to bool works only if the stored object is a boxed bool. DBNull
                        // fails the unbox and is reported as a StrongTypingException. As a result,
                        // false and an empty cell are different states, and only IsManualNull
                        // tells them apart.
                        return ((bool)(this[this.tableToolLibrary.ManualColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Manual\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.ManualColumn] = value;
                }
            }
            
            /// <summary>
            /// Rack, Rotary, Fixed, Multi_Drill and Manual are separate bool columns. This class
            /// keeps no rule between them, so any mix of true and false values can be stored on one
            /// row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Rack {
                get {
                    try {
                        return ((bool)(this[this.tableToolLibrary.RackColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Rack\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    // Setting Rack to true does not clear Manual, Rotary or Fixed. Any rule that
                    // only one of these may be set must be kept by the caller.
                    this[this.tableToolLibrary.RackColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Rotary {
                get {
                    try {
                        return ((bool)(this[this.tableToolLibrary.RotaryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Rotary\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    // A bool setter cannot store an empty value. Use SetRotaryNull to make the
                    // cell DBNull again.
                    this[this.tableToolLibrary.RotaryColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Fixed {
                get {
                    try {
                        // Fails in the same way as the other bool getters when the cell is DBNull.
                        // Call IsFixedNull first if the flag may be unset.
                        return ((bool)(this[this.tableToolLibrary.FixedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Fixed\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.FixedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Multi_Drill {
                get {
                    try {
                        return ((bool)(this[this.tableToolLibrary.Multi_DrillColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        // The message spells the column 'Multi Drill', with a space, while the
                        // property name uses an underscore. A log search by property name will not
                        // find this text. The same applies to every multi-word column below.
                        throw new global::System.Data.StrongTypingException("The value for column \'Multi Drill\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Multi_DrillColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Width {
                get {
                    try {
                        // The unbox succeeds only if the stored object is a boxed double. For
                        // example, after SetWidthNull, IsWidthNull returns true and Width throws
                        // StrongTypingException with an InvalidCastException inside it. After
                        // Width = 12.5, IsWidthNull returns false and Width returns 12.5.
                        return ((double)(this[this.tableToolLibrary.WidthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Width\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    // Stores the double as given. This class applies no range or sign check, so
                    // zero, negative values, NaN and infinity are all passed to the column
                    // unchanged.
                    this[this.tableToolLibrary.WidthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Total_Length {
                get {
                    try {
                        // Reading this property never changes the row. RowState stays the same
                        // however often Total_Length is read.
                        return ((double)(this[this.tableToolLibrary.Total_LengthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Total Length\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    // Writing the value the cell already holds still goes through the indexer, so
                    // column events fire for it.
                    this[this.tableToolLibrary.Total_LengthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Kerf_dist {
                get {
                    try {
                        // Kerf_dist is a plain double with no link to Kerf_Direction. Clearing one
                        // cell leaves the other as it was.
                        return ((double)(this[this.tableToolLibrary.Kerf_distColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kerf dist\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Kerf_distColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kerf_Direction {
                get {
                    try {
                        // Kerf_Direction is returned as free text. This class checks it against no
                        // fixed set of values, so any string, including an empty one, round-trips
                        // unchanged.
                        return ((string)(this[this.tableToolLibrary.Kerf_DirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kerf Direction\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Kerf_DirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Length_comp {
                get {
                    try {
                        // Length_comp follows the same read path as the other double getters: it
                        // unboxes to double, and an empty cell becomes a StrongTypingException.
                        return ((double)(this[this.tableToolLibrary.Length_compColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Length comp\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Length_compColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Depth {
                get {
                    try {
                        // Max_Depth is stored and returned as a string, while nearby limits such
                        // as Max_Feed are doubles. A caller that needs a number must parse the
                        // text itself, and this getter does not check the text in any way.
                        return ((string)(this[this.tableToolLibrary.Max_DepthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Depth\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Max_DepthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Max_Pass {
                get {
                    try {
                        // Max_Pass is text as well, like Max_Depth. The getter returns exactly
                        // what was stored, with no trimming or number check.
                        return ((string)(this[this.tableToolLibrary.Max_PassColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Pass\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Max_PassColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Teeth {
                get {
                    try {
                        // Teeth is a double, so fractional values are kept exactly. A caller that
                        // needs a whole count has to round or truncate the value itself.
                        return ((double)(this[this.tableToolLibrary.TeethColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Teeth\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.TeethColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Feed {
                get {
                    try {
                        // Max_Feed and Default_Feed are separate cells, and each setter writes
                        // only its own. This class does not enforce Default_Feed <= Max_Feed; for
                        // example, Max_Feed = 100 followed by Default_Feed = 150 stores both
                        // values.
                        return ((double)(this[this.tableToolLibrary.Max_FeedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Feed\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Max_FeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Feed {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.Default_FeedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Feed\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    // Writes only the default feed cell. Any comparison with Max_Feed must be done
                    // by the caller before or after this assignment.
                    this[this.tableToolLibrary.Default_FeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Plunge {
                get {
                    try {
                        // Max_Plunge and Default_Plunge are a separate pair from the feed pair,
                        // and neither value is checked against the other here.
                        return ((double)(this[this.tableToolLibrary.Max_PlungeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Plunge\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Max_PlungeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Plunge {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.Default_PlungeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Plunge\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Default_PlungeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Dwell {
                get {
                    try {
                        // Dwell is a single double. When it is empty, reading it throws rather
                        // than returning zero, so code that wants a default must check IsDwellNull
                        // and supply its own.
                        return ((double)(this[this.tableToolLibrary.DwellColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Dwell\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.DwellColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Power {
                get {
                    try {
                        // Max_Power and Def_Power follow the same pattern as the feed and plunge
                        // pairs: they are separate cells and neither limits the other in this
                        // class.
                        return ((double)(this[this.tableToolLibrary.Max_PowerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Power\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Max_PowerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Def_Power {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.Def_PowerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Def Power\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    // This writes the cell even when Max_Power is DBNull. The two columns do not
                    // depend on each other here.
                    this[this.tableToolLibrary.Def_PowerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Max_Chip {
                get {
                    try {
                        // Max_Chip and Default_Chip are separate doubles. As with the other max
                        // and default pairs, the default is not checked against the maximum.
                        return ((double)(this[this.tableToolLibrary.Max_ChipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Max Chip\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Max_ChipColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Chip {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.Default_ChipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Chip\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Default_ChipColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_speed {
                get {
                    try {
                        // AVC_speed, AVC_Volts, AVC_Off, AVC_Min_Radius, AVC_backup, AVC_creep and
                        // AVC_accel are each a separate double column. Each read can fail on its
                        // own, so check every cell that may be empty before reading it.
                        return ((double)(this[this.tableToolLibrary.AVC_speedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC speed\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.AVC_speedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Volts {
                get {
                    try {
                        // Reading AVC_Volts does not depend on the Auto_Height_Control flag. The
                        // value comes back whatever that bool holds.
                        return ((double)(this[this.tableToolLibrary.AVC_VoltsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Volts\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.AVC_VoltsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Off {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.AVC_OffColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Off\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.AVC_OffColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Min_Radius {
                get {
                    try {
                        // A value of zero here is a real stored number. Only DBNull makes this
                        // getter throw.
                        return ((double)(this[this.tableToolLibrary.AVC_Min_RadiusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Min Radius\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.AVC_Min_RadiusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Min_Sense_Dist {
                get {
                    try {
                        // Min_Sense_Dist and Sensor_Comp are separate cells with no rule linking
                        // them in this class.
                        return ((double)(this[this.tableToolLibrary.Min_Sense_DistColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Min Sense Dist\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Min_Sense_DistColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Sensor_Comp {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.Sensor_CompColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Sensor Comp\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Sensor_CompColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Pierce_Height {
                get {
                    try {
                        // Pierce_Height and Cut_Height are stored on their own. Nothing here
                        // requires one to be above or below the other.
                        return ((double)(this[this.tableToolLibrary.Pierce_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Pierce Height\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Pierce_HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Cut_Height {
                get {
                    try {
                        // If this cell is empty, the read throws StrongTypingException even when
                        // Pierce_Height holds a value, because each getter checks only its own
                        // column.
                        return ((double)(this[this.tableToolLibrary.Cut_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Cut Height\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Cut_HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_backup {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.AVC_backupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC backup\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.AVC_backupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_creep {
                get {
                    try {
                        // AVC_creep and AVC_accel are two more separate double columns. A write to
                        // one leaves the other unchanged.
                        return ((double)(this[this.tableToolLibrary.AVC_creepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC creep\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.AVC_creepColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_accel {
                get {
                    try {
                        return ((double)(this[this.tableToolLibrary.AVC_accelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC accel\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.AVC_accelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Initial_Height_Sense {
                get {
                    try {
                        // Initial_Height_Sense is a separate bool. Setting it to true does not
                        // fill in or clear any of the AVC or height values.
                        return ((bool)(this[this.tableToolLibrary.Initial_Height_SenseColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Initial Height Sense\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Initial_Height_SenseColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Auto_Height_Control {
                get {
                    try {
                        // Auto_Height_Control is separate from the AVC number cells, so turning it
                        // off leaves their stored values in place.
                        return ((bool)(this[this.tableToolLibrary.Auto_Height_ControlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Auto Height Control\' in table \'ToolLibrary\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableToolLibrary.Auto_Height_ControlColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                // Read Type only after this returns false. Otherwise the getter throws
                // StrongTypingException for an empty cell.
                return this.IsNull(this.tableToolLibrary.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                // After this call, Type reads throw until a string is assigned again. The change
                // is tracked, so RejectChanges on the row brings back the previous value.
                this[this.tableToolLibrary.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsManualNull() {
                // This is the only way to tell an unset Manual flag from false, because the bool
                // getter cannot return a third state.
                return this.IsNull(this.tableToolLibrary.ManualColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetManualNull() {
                this[this.tableToolLibrary.ManualColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRackNull() {
                return this.IsNull(this.tableToolLibrary.RackColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRackNull() {
                // Makes the Rack flag empty. Later reads of Rack throw until true or false is
                // assigned.
                this[this.tableToolLibrary.RackColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRotaryNull() {
                return this.IsNull(this.tableToolLibrary.RotaryColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRotaryNull() {
                this[this.tableToolLibrary.RotaryColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFixedNull() {
                return this.IsNull(this.tableToolLibrary.FixedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFixedNull() {
                this[this.tableToolLibrary.FixedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMulti_DrillNull() {
                return this.IsNull(this.tableToolLibrary.Multi_DrillColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMulti_DrillNull() {
                this[this.tableToolLibrary.Multi_DrillColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWidthNull() {
                // Width is one of the columns the worked example on the Width getter relies on.
                // True here means the getter would throw.
                return this.IsNull(this.tableToolLibrary.WidthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWidthNull() {
                this[this.tableToolLibrary.WidthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTotal_LengthNull() {
                return this.IsNull(this.tableToolLibrary.Total_LengthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTotal_LengthNull() {
                // If Total_Length does not allow nulls, this throws NoNullAllowedException and the
                // stored length stays as it was.
                this[this.tableToolLibrary.Total_LengthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_distNull() {
                return this.IsNull(this.tableToolLibrary.Kerf_distColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_distNull() {
                this[this.tableToolLibrary.Kerf_distColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKerf_DirectionNull() {
                // Kerf_Direction is a string column, so an empty string is a present value. Only
                // DBNull makes this return true.
                return this.IsNull(this.tableToolLibrary.Kerf_DirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKerf_DirectionNull() {
                this[this.tableToolLibrary.Kerf_DirectionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLength_compNull() {
                return this.IsNull(this.tableToolLibrary.Length_compColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLength_compNull() {
                this[this.tableToolLibrary.Length_compColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_DepthNull() {
                // Max_Depth can be empty as DBNull, which this reports, or hold text that is blank
                // or not a number, which this does not detect.
                return this.IsNull(this.tableToolLibrary.Max_DepthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_DepthNull() {
                this[this.tableToolLibrary.Max_DepthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PassNull() {
                return this.IsNull(this.tableToolLibrary.Max_PassColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PassNull() {
                this[this.tableToolLibrary.Max_PassColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTeethNull() {
                // Check this before reading Teeth so that an empty cell is not mistaken for an
                // error in the caller.
                return this.IsNull(this.tableToolLibrary.TeethColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTeethNull() {
                this[this.tableToolLibrary.TeethColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_FeedNull() {
                return this.IsNull(this.tableToolLibrary.Max_FeedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_FeedNull() {
                this[this.tableToolLibrary.Max_FeedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_FeedNull() {
                // Clearing Default_Feed through its setter leaves Max_Feed as it is, because each
                // setter writes only its own column.
                return this.IsNull(this.tableToolLibrary.Default_FeedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_FeedNull() {
                this[this.tableToolLibrary.Default_FeedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PlungeNull() {
                return this.IsNull(this.tableToolLibrary.Max_PlungeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PlungeNull() {
                this[this.tableToolLibrary.Max_PlungeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_PlungeNull() {
                return this.IsNull(this.tableToolLibrary.Default_PlungeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_PlungeNull() {
                this[this.tableToolLibrary.Default_PlungeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDwellNull() {
                // Once Dwell has been cleared, only assigning a double brings back a value. No
                // default is filled in by this class.
                return this.IsNull(this.tableToolLibrary.DwellColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDwellNull() {
                this[this.tableToolLibrary.DwellColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_PowerNull() {
                return this.IsNull(this.tableToolLibrary.Max_PowerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_PowerNull() {
                this[this.tableToolLibrary.Max_PowerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDef_PowerNull() {
                // Def_Power can be empty while Max_Power holds a value. Each column is checked on
                // its own.
                return this.IsNull(this.tableToolLibrary.Def_PowerColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDef_PowerNull() {
                this[this.tableToolLibrary.Def_PowerColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMax_ChipNull() {
                return this.IsNull(this.tableToolLibrary.Max_ChipColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMax_ChipNull() {
                // Uses the same tracked DBNull write as the other SetXNull methods, so the change
                // can be reverted until AcceptChanges runs.
                this[this.tableToolLibrary.Max_ChipColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefault_ChipNull() {
                return this.IsNull(this.tableToolLibrary.Default_ChipColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefault_ChipNull() {
                this[this.tableToolLibrary.Default_ChipColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_speedNull() {
                // AVC_speed uses the same null check as the other AVC columns: true means the
                // getter would throw StrongTypingException.
                return this.IsNull(this.tableToolLibrary.AVC_speedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_speedNull() {
                this[this.tableToolLibrary.AVC_speedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAVC_VoltsNull() {
                // Reports whether AVC_Volts holds DBNull. It gives the same answer whatever
                // Auto_Height_Control holds.
                return this.IsNull(this.tableToolLibrary.AVC_VoltsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAVC_VoltsNull() {
                // Writes DBNull to the AVC_Volts cell. Like every SetXNull method here, it throws
                // NoNullAllowedException instead if the column does not allow nulls.
                this[this.tableToolLibrary.AVC_VoltsColumn] = global::System.Convert.DBNull;
            }
        }
    }
}
#pragma warning restore 1591
