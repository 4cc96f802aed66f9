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
        public partial class MaterialLibraryRow : global::System.Data.DataRow {
            
            private MaterialLibraryDataTable tableMaterialLibrary;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal MaterialLibraryRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableMaterialLibrary = ((MaterialLibraryDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaterialID {
                get {
                    return ((int)(this[this.tableMaterialLibrary.MaterialIDColumn]));
                }
                set {
                    this[this.tableMaterialLibrary.MaterialIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MaterialName {
                get {
                    try {
                        return ((string)(this[this.tableMaterialLibrary.MaterialNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialName\' in table \'MaterialLibrary\' is" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaterialLibrary.MaterialNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double MaterialWidth {
                get {
                    try {
                        return ((double)(this[this.tableMaterialLibrary.MaterialWidthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialWidth\' in table \'MaterialLibrary\' is" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaterialLibrary.MaterialWidthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double MaterialHeight {
                get {
                    try {
                        return ((double)(this[this.tableMaterialLibrary.MaterialHeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialHeight\' in table \'MaterialLibrary\' is " +
                                "DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaterialLibrary.MaterialHeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double MaterialThickness {
                get {
                    try {
                        return ((double)(this[this.tableMaterialLibrary.MaterialThicknessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialThickness\' in table \'MaterialLibrary\' i" +
                                "s DBNull.", e);
                    }
                }
                set {
                    this[this.tableMaterialLibrary.MaterialThicknessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int TextureID {
                get {
                    try {
                        return ((int)(this[this.tableMaterialLibrary.TextureIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TextureID\' in table \'MaterialLibrary\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.tableMaterialLibrary.TextureIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialNameNull() {
                return this.IsNull(this.tableMaterialLibrary.MaterialNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialNameNull() {
                this[this.tableMaterialLibrary.MaterialNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialWidthNull() {
                return this.IsNull(this.tableMaterialLibrary.MaterialWidthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialWidthNull() {
                this[this.tableMaterialLibrary.MaterialWidthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialHeightNull() {
                return this.IsNull(this.tableMaterialLibrary.MaterialHeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialHeightNull() {
                this[this.tableMaterialLibrary.MaterialHeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialThicknessNull() {
                return this.IsNull(this.tableMaterialLibrary.MaterialThicknessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialThicknessNull() {
                this[this.tableMaterialLibrary.MaterialThicknessColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTextureIDNull() {
                return this.IsNull(this.tableMaterialLibrary.TextureIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTextureIDNull() {
                this[this.tableMaterialLibrary.TextureIDColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class McodesRow : global::System.Data.DataRow {
            
            private McodesDataTable tableMcodes;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal McodesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableMcodes = ((McodesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Mcode {
                get {
                    try {
                        return ((short)(this[this.tableMcodes.McodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Mcode\' in table \'Mcodes\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMcodes.McodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Accessory {
                get {
                    try {
                        return ((string)(this[this.tableMcodes.AccessoryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory\' in table \'Mcodes\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMcodes.AccessoryColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Action {
                get {
                    try {
                        return ((short)(this[this.tableMcodes.ActionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Action\' in table \'Mcodes\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableMcodes.ActionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMcodeNull() {
                return this.IsNull(this.tableMcodes.McodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMcodeNull() {
                this[this.tableMcodes.McodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAccessoryNull() {
                return this.IsNull(this.tableMcodes.AccessoryColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAccessoryNull() {
                this[this.tableMcodes.AccessoryColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsActionNull() {
                return this.IsNull(this.tableMcodes.ActionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetActionNull() {
                this[this.tableMcodes.ActionColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class SheetsRow : global::System.Data.DataRow {
            
            private SheetsDataTable tableSheets;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal SheetsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableSheets = ((SheetsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SheetNumber {
                get {
                    return ((int)(this[this.tableSheets.SheetNumberColumn]));
                }
                set {
                    this[this.tableSheets.SheetNumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CustomerID {
                get {
                    try {
                        return ((int)(this[this.tableSheets.CustomerIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CustomerID\' in table \'Sheets\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSheets.CustomerIDColumn] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ContractID {
                get {
                    try {
                        return ((int)(this[this.tableSheets.ContractIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ContractID\' in table \'Sheets\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSheets.ContractIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaterialID {
                get {
                    try {
                        return ((int)(this[this.tableSheets.MaterialIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialID\' in table \'Sheets\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSheets.MaterialIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double MaterialWidth {
                get {
                    try {
                        return ((double)(this[this.tableSheets.MaterialWidthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialWidth\' in table \'Sheets\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSheets.MaterialWidthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double MaterialHeight {
                get {
                    try {
                        return ((double)(this[this.tableSheets.MaterialHeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialHeight\' in table \'Sheets\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSheets.MaterialHeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double MaterialThickness {
                get {
                    try {
                        return ((double)(this[this.tableSheets.MaterialThicknessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialThickness\' in table \'Sheets\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableSheets.MaterialThicknessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCustomerIDNull() {
                return this.IsNull(this.tableSheets.CustomerIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCustomerIDNull() {
                this[this.tableSheets.CustomerIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsContractIDNull() {
                return this.IsNull(this.tableSheets.ContractIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetContractIDNull() {
                this[this.tableSheets.ContractIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialIDNull() {
                return this.IsNull(this.tableSheets.MaterialIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialIDNull() {
                this[this.tableSheets.MaterialIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialWidthNull() {
                return this.IsNull(this.tableSheets.MaterialWidthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialWidthNull() {
                this[this.tableSheets.MaterialWidthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialHeightNull() {
                return this.IsNull(this.tableSheets.MaterialHeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialHeightNull() {
                this[this.tableSheets.MaterialHeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaterialThicknessNull() {
                return this.IsNull(this.tableSheets.MaterialThicknessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaterialThicknessNull() {
                this[this.tableSheets.MaterialThicknessColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class StrategyRow : global::System.Data.DataRow {
            
            private StrategyDataTable tableStrategy;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal StrategyRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableStrategy = ((StrategyDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string StrategyName {
                get {
                    try {
                        return ((string)(this[this.tableStrategy.StrategyNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StrategyName\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.StrategyNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int MaterialID {
                get {
                    try {
                        return ((int)(this[this.tableStrategy.MaterialIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MaterialID\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.MaterialIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableStrategy.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableStrategy.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Type {
                get {
                    try {
                        return ((string)(this[this.tableStrategy.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Type\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Width {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.WidthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Width\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.WidthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Kerf_Direction {
                get {
                    try {
                        return ((string)(this[this.tableStrategy.Kerf_DirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Kerf Direction\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Kerf_DirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Feed {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Default_FeedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Feed\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Default_FeedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Plunge {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Default_PlungeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Plunge\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Default_PlungeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Dwell {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.DwellColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Dwell\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.DwellColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Def_Power {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Def_PowerColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Def Power\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Def_PowerColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Default_Chip {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Default_ChipColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default Chip\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Default_ChipColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_speed {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.AVC_speedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC speed\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.AVC_speedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Volts {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.AVC_VoltsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Volts\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.AVC_VoltsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Off {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.AVC_OffColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Off\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.AVC_OffColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_Min_Radius {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.AVC_Min_RadiusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC Min Radius\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.AVC_Min_RadiusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Min_Sense_Dist {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Min_Sense_DistColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Min Sense Dist\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Min_Sense_DistColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Sensor_Comp {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Sensor_CompColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Sensor Comp\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Sensor_CompColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Pierce_Height {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Pierce_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Pierce Height\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Pierce_HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Cut_Height {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.Cut_HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Cut Height\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Cut_HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_backup {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.AVC_backupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC backup\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.AVC_backupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_creep {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.AVC_creepColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC creep\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.AVC_creepColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double AVC_accel {
                get {
                    try {
                        return ((double)(this[this.tableStrategy.AVC_accelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AVC accel\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.AVC_accelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Initial_Height_Sense {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Initial_Height_SenseColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Initial Height Sense\' in table \'Strategy\' is DB" +
                                "Null.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Initial_Height_SenseColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Auto_Height_Control {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Auto_Height_ControlColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Auto Height Control\' in table \'Strategy\' is DBNu" +
                                "ll.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Auto_Height_ControlColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_1 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 1\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_2 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_2Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 2\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_2Column] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_3 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_3Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 3\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_3Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_4 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_4Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 4\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_4Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_5 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_5Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 5\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_5Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_6 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_6Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 6\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_6Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_7 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_7Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 7\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_7Column] = value;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_8 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_8Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 8\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_8Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_9 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_9Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 9\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_9Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_10 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_10Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 10\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_10Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_11 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_11Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 11\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_11Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Accessory_12 {
                get {
                    try {
                        return ((bool)(this[this.tableStrategy.Accessory_12Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Accessory 12\' in table \'Strategy\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableStrategy.Accessory_12Column] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
