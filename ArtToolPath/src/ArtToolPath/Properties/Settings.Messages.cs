namespace ArtToolPath.Properties {

    /// <summary>
    /// Texts of the module's messages and the command run after toolpaths change, kept as
    /// application settings.
    /// </summary>
    internal sealed partial class Settings {

        /// <summary>
        /// Application scope makes this setting read-only at run time. The property has no setter,
        /// and the value comes from the application's config file, falling back to the default in
        /// the attribute when no entry exists.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ToolShop:CALCMACHININGTIME")]
        public string CalcMachiningTime {
            get {
                // The indexer key must match the property name exactly. ApplicationSettingsBase
                // looks settings up by that name and throws SettingsPropertyNotFoundException when
                // none is found. The cast expects the stored value to be a string.
                return ((string)(this["CalcMachiningTime"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ArtToolPath.chm")]
        public string DynamoCommandHelpFile {
            get {
                return ((string)(this["DynamoCommandHelpFile"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Toolpaths of different types cannot be compared.")]
        public string ExceptionIllegalToolPathTypeComparison {
            get {
                return ((string)(this["ExceptionIllegalToolPathTypeComparison"]));
            }
        }

        /// <summary>
        /// The exception text and the info text for a too-large inlay chamfer are separate
        /// settings, so changing one leaves the other as it was.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Inlay chamfer too large")]
        public string ExceptionInlayChamferTooLarge {
            get {
                return ((string)(this["ExceptionInlayChamferTooLarge"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("The inlay chamfer radius is too large for the tool.")]
        public string InfoInlayChamferTooLarge {
            get {
                return ((string)(this["InfoInlayChamferTooLarge"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Edit Thread Milling")]
        public string FormReThreadmillTitle {
            get {
                return ((string)(this["FormReThreadmillTitle"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Edit Text Toolpaths")]
        public string FormTextToolPathDialog {
            get {
                return ((string)(this["FormTextToolPathDialog"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Do you want to continue?")]
        public string MessageContinueQuestion {
            get {
                return ((string)(this["MessageContinueQuestion"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("There are no toolpaths in the selection.")]
        public string MessageInvalidToolPathSelection {
            get {
                return ((string)(this["MessageInvalidToolPathSelection"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Processing toolpaths...")]
        public string MessageProcessingToolPaths {
            get {
                return ((string)(this["MessageProcessingToolPaths"]));
            }
        }

        /// <summary>
        /// The default text ends with a space, which is part of the value. Trimming it changes any
        /// message built by appending text after it.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Recalculating the toolpaths overwrites their properties. ")]
        public string MessageRecalculatingWillOverwriteProperties {
            get {
                return ((string)(this["MessageRecalculatingWillOverwriteProperties"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Diamond Cut")]
        public string ProgressDiamondTitle {
            get {
                return ((string)(this["ProgressDiamondTitle"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Please wait while the fills are made again.")]
        public string ProgressReengraveDescription {
            get {
                return ((string)(this["ProgressReengraveDescription"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Fills")]
        public string ProgressReengraveTitle {
            get {
                return ((string)(this["ProgressReengraveTitle"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Toolpathing")]
        public string ProgressToolPathing {
            get {
                return ((string)(this["ProgressToolPathing"]));
            }
        }

        /// <summary>
        /// A new message needs both attributes and an indexer key equal to its own property name,
        /// following the pattern used throughout this class.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Warning")]
        public string WarningDialogTitle {
            get {
                return ((string)(this["WarningDialogTitle"]));
            }
        }
    }
}
