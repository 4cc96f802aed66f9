namespace ArtToolPath.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double DefaultBridgeLength {
            get {
                return ((double)(this["DefaultBridgeLength"]));
            }
            set {
                this["DefaultBridgeLength"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.Point Loc {
            get {
                return ((global::System.Drawing.Point)(this["Loc"]));
            }
            set {
                this["Loc"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("513, 300")]
        public global::System.Drawing.Size SizeSetting {
            get {
                return ((global::System.Drawing.Size)(this["SizeSetting"]));
            }
            set {
                this["SizeSetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double DefaultBridgeSlope {
            get {
                return ((double)(this["DefaultBridgeSlope"]));
            }
            set {
                this["DefaultBridgeSlope"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double DefaultBridgeHeight {
            get {
                return ((double)(this["DefaultBridgeHeight"]));
            }
            set {
                this["DefaultBridgeHeight"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string CurrentMachineConfiguration {
            get {
                return ((string)(this["CurrentMachineConfiguration"]));
            }
            set {
                this["CurrentMachineConfiguration"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Not all selected toolpaths have the same settings. Some settings will be overw" +
            "ritten.")]
        public string WarningToolpathsHaveDifferentSettings {
            get {
                return ((string)(this["WarningToolpathsHaveDifferentSettings"]));
            }
            set {
                this["WarningToolpathsHaveDifferentSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Some toolpaths have links. Links will be removed and may need to be re-added.")]
        public string WarningToolpathsAreLinked {
            get {
                return ((string)(this["WarningToolpathsAreLinked"]));
            }
            set {
                this["WarningToolpathsAreLinked"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("513, 300")]
        public global::System.Drawing.Size EngravingFormSizeSetting {
            get {
                return ((global::System.Drawing.Size)(this["EngravingFormSizeSetting"]));
            }
            set {
                this["EngravingFormSizeSetting"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DefaultIsBridge2D {
            get {
                return ((bool)(this["DefaultIsBridge2D"]));
            }
            set {
                this["DefaultIsBridge2D"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CutOrderColumnCount {
            get {
                return ((int)(this["CutOrderColumnCount"]));
            }
            set {
                this["CutOrderColumnCount"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int CutOrderRowCount {
            get {
                return ((int)(this["CutOrderRowCount"]));
            }
            set {
                this["CutOrderRowCount"] = value;
            }
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
