namespace ArtToolPath.Properties
{
    /// <summary>
    /// Texts of the toolpath module (machine settings dialog, progress messages).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("ArtToolPath.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string DynMachineDefault
        {
            get { return ResourceManager.GetString("DynMachineDefault", resourceCulture); }
        }

        internal static string DynMachineMessageBoxCaption
        {
            get { return ResourceManager.GetString("DynMachineMessageBoxCaption", resourceCulture); }
        }

        internal static string DynMachineErrorDeleteCurrentMachine1
        {
            get { return ResourceManager.GetString("DynMachineErrorDeleteCurrentMachine1", resourceCulture); }
        }

        internal static string DynMachineErrorDeleteCurrentMachine2
        {
            get { return ResourceManager.GetString("DynMachineErrorDeleteCurrentMachine2", resourceCulture); }
        }

        internal static string DynMachineDeleteQuestion1
        {
            get { return ResourceManager.GetString("DynMachineDeleteQuestion1", resourceCulture); }
        }

        internal static string DynMachineDeleteQuestion2
        {
            get { return ResourceManager.GetString("DynMachineDeleteQuestion2", resourceCulture); }
        }

        internal static string DynMachineErrorReadCurrentFailed
        {
            get { return ResourceManager.GetString("DynMachineErrorReadCurrentFailed", resourceCulture); }
        }

        internal static string DynMachineErrorPostProcessorIsMissing
        {
            get { return ResourceManager.GetString("DynMachineErrorPostProcessorIsMissing", resourceCulture); }
        }

        internal static string DynMachineOpenPostProcessorDialogCaption
        {
            get { return ResourceManager.GetString("DynMachineOpenPostProcessorDialogCaption", resourceCulture); }
        }

        internal static string DynMachineMessageNewConfigurationDriverName
        {
            get { return ResourceManager.GetString("DynMachineMessageNewConfigurationDriverName", resourceCulture); }
        }

        internal static string DynMachineMessageNewConfigurationDriverName2
        {
            get { return ResourceManager.GetString("DynMachineMessageNewConfigurationDriverName2", resourceCulture); }
        }

        internal static string DynMachineUniqueConfigurationName
        {
            get { return ResourceManager.GetString("DynMachineUniqueConfigurationName", resourceCulture); }
        }

        internal static string DynMachineDefaultConfigurationName
        {
            get { return ResourceManager.GetString("DynMachineDefaultConfigurationName", resourceCulture); }
        }

        internal static string DynMachineSkipNewConfigurationSaveMessage1
        {
            get { return ResourceManager.GetString("DynMachineSkipNewConfigurationSaveMessage1", resourceCulture); }
        }

        internal static string DynMachineSkipNewConfigurationSaveMessage2
        {
            get { return ResourceManager.GetString("DynMachineSkipNewConfigurationSaveMessage2", resourceCulture); }
        }

        internal static string DynMachineAboutToChangeDriver1
        {
            get { return ResourceManager.GetString("DynMachineAboutToChangeDriver1", resourceCulture); }
        }

        internal static string DynMachineAboutToChangeDriver2
        {
            get { return ResourceManager.GetString("DynMachineAboutToChangeDriver2", resourceCulture); }
        }

        internal static string DynMachineErrorSaveCurrentFailed1
        {
            get { return ResourceManager.GetString("DynMachineErrorSaveCurrentFailed1", resourceCulture); }
        }

        internal static string DynMachineErrorSaveCurrentFailed2
        {
            get { return ResourceManager.GetString("DynMachineErrorSaveCurrentFailed2", resourceCulture); }
        }

        internal static string DynMachineErrorSaveCurrentFailed3
        {
            get { return ResourceManager.GetString("DynMachineErrorSaveCurrentFailed3", resourceCulture); }
        }

        internal static string DynMachineErrorTurningMachineFailed1
        {
            get { return ResourceManager.GetString("DynMachineErrorTurningMachineFailed1", resourceCulture); }
        }

        internal static string DynMachineErrorTurningMachineFailed2
        {
            get { return ResourceManager.GetString("DynMachineErrorTurningMachineFailed2", resourceCulture); }
        }

        internal static string DynMachineOpenMachineDriverDialogCaption
        {
            get { return ResourceManager.GetString("DynMachineOpenMachineDriverDialogCaption", resourceCulture); }
        }

        internal static string DynMachineMachineDriverDefaultExtension
        {
            get { return ResourceManager.GetString("DynMachineMachineDriverDefaultExtension", resourceCulture); }
        }

        internal static string DynMachineMachineDriverFilters
        {
            get { return ResourceManager.GetString("DynMachineMachineDriverFilters", resourceCulture); }
        }

        internal static string DynMachineErrorSameDirectoryOpenFileMessage
        {
            get { return ResourceManager.GetString("DynMachineErrorSameDirectoryOpenFileMessage", resourceCulture); }
        }

        internal static string DynMachineOpenMachineDriverToReplaceMessage1
        {
            get { return ResourceManager.GetString("DynMachineOpenMachineDriverToReplaceMessage1", resourceCulture); }
        }

        internal static string DynMachineOpenMachineDriverToReplaceMessage2
        {
            get { return ResourceManager.GetString("DynMachineOpenMachineDriverToReplaceMessage2", resourceCulture); }
        }

        internal static string DynMachineOpenMachineDriverToReplaceMessage3
        {
            get { return ResourceManager.GetString("DynMachineOpenMachineDriverToReplaceMessage3", resourceCulture); }
        }

        internal static string DynMachineSaveMachineDriverDialogCaption
        {
            get { return ResourceManager.GetString("DynMachineSaveMachineDriverDialogCaption", resourceCulture); }
        }

        internal static string DynMachineMachineDriverDefaultName
        {
            get { return ResourceManager.GetString("DynMachineMachineDriverDefaultName", resourceCulture); }
        }

        internal static string DynMachineErrorPostProcessorError
        {
            get { return ResourceManager.GetString("DynMachineErrorPostProcessorError", resourceCulture); }
        }

        internal static string DynMachineErrorPostProcessorError2
        {
            get { return ResourceManager.GetString("DynMachineErrorPostProcessorError2", resourceCulture); }
        }

        internal static string FileExists1
        {
            get { return ResourceManager.GetString("FileExists1", resourceCulture); }
        }

        internal static string FileExists2
        {
            get { return ResourceManager.GetString("FileExists2", resourceCulture); }
        }

        internal static string DoneOutOf
        {
            get { return ResourceManager.GetString("DoneOutOf", resourceCulture); }
        }

        internal static string IDS_OPERATION_PROCESSING
        {
            get { return ResourceManager.GetString("IDS_OPERATION_PROCESSING", resourceCulture); }
        }

        internal static string IDS_CLEARING_SEGMENT_SETTINGS
        {
            get { return ResourceManager.GetString("IDS_CLEARING_SEGMENT_SETTINGS", resourceCulture); }
        }

        internal static string IDS_DIVIDER
        {
            get { return ResourceManager.GetString("IDS_DIVIDER", resourceCulture); }
        }

        internal static string IDS_DOT_INFO
        {
            get { return ResourceManager.GetString("IDS_DOT_INFO", resourceCulture); }
        }

        internal static string IDS_APPLYING_TEMPLATE_PAREN
        {
            get { return ResourceManager.GetString("IDS_APPLYING_TEMPLATE_PAREN", resourceCulture); }
        }

        internal static string IDS_CLEARING_SEGMENT_SETTINGS_PAREN
        {
            get { return ResourceManager.GetString("IDS_CLEARING_SEGMENT_SETTINGS_PAREN", resourceCulture); }
        }
    }
}
