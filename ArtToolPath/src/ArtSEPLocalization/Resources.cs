namespace ArtSEPLocalization.Properties
{
    /// <summary>
    /// Texts shared by the program's modules: menu words, dialog titles, help file and keywords, display commands.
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
                    resourceMan = new global::System.Resources.ResourceManager("ArtSEPLocalization.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string HelpFile
        {
            get { return ResourceManager.GetString("HelpFile", resourceCulture); }
        }

        internal static string MaterialComboBoxNone
        {
            get { return ResourceManager.GetString("MaterialComboBoxNone", resourceCulture); }
        }

        internal static string LayerComboBoxNone
        {
            get { return ResourceManager.GetString("LayerComboBoxNone", resourceCulture); }
        }

        internal static string LayerComboBoxAll
        {
            get { return ResourceManager.GetString("LayerComboBoxAll", resourceCulture); }
        }

        internal static string CommandDisplayMouseClick
        {
            get { return ResourceManager.GetString("CommandDisplayMouseClick", resourceCulture); }
        }

        internal static string GetToolChangerCommandLine
        {
            get { return ResourceManager.GetString("GetToolChangerCommandLine", resourceCulture); }
        }

        internal static string TitleToolPath
        {
            get { return ResourceManager.GetString("TitleToolPath", resourceCulture); }
        }

        internal static string ToolpathingToolChangerNotFoundText
        {
            get { return ResourceManager.GetString("ToolpathingToolChangerNotFoundText", resourceCulture); }
        }

        internal static string TemplateLayerMenuString
        {
            get { return ResourceManager.GetString("TemplateLayerMenuString", resourceCulture); }
        }

        internal static string SaveGeneratedPattern
        {
            get { return ResourceManager.GetString("SaveGeneratedPattern", resourceCulture); }
        }

        internal static string MenuFileFinish
        {
            get { return ResourceManager.GetString("MenuFileFinish", resourceCulture); }
        }

        internal static string MenuEditCancel
        {
            get { return ResourceManager.GetString("MenuEditCancel", resourceCulture); }
        }

        internal static string HelpToolpathingProperties
        {
            get { return ResourceManager.GetString("HelpToolpathingProperties", resourceCulture); }
        }

        internal static string HelpToolpathingTextProperties
        {
            get { return ResourceManager.GetString("HelpToolpathingTextProperties", resourceCulture); }
        }

        internal static string HelpToolpathingDrillProperties
        {
            get { return ResourceManager.GetString("HelpToolpathingDrillProperties", resourceCulture); }
        }

        internal static string HelpToolpathingCentrelineProperties
        {
            get { return ResourceManager.GetString("HelpToolpathingCentrelineProperties", resourceCulture); }
        }

        internal static string HelpToolpathingThreadMillingProperties
        {
            get { return ResourceManager.GetString("HelpToolpathingThreadMillingProperties", resourceCulture); }
        }

        internal static string HelpToolpathingPiercingPlasmaProperties
        {
            get { return ResourceManager.GetString("HelpToolpathingPiercingPlasmaProperties", resourceCulture); }
        }

        internal static string HelpToolpathingPiercingLaserProperties
        {
            get { return ResourceManager.GetString("HelpToolpathingPiercingLaserProperties", resourceCulture); }
        }

        internal static string CommandUpdateDrillPoints
        {
            get { return ResourceManager.GetString("CommandUpdateDrillPoints", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditDrillTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditDrillTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditDrillPointToolpath
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditDrillPointToolpath", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditCentrelineEngraveTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditCentrelineEngraveTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditCentrelineEngraveToolpath
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditCentrelineEngraveToolpath", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditTextTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditTextTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditTextToolpath
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditTextToolpath", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditThreadMillTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditThreadMillTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditThreadMillToolpath
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditThreadMillToolpath", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditPiercingTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditPiercingTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleEditPiercingToolpath
        {
            get { return ResourceManager.GetString("TemplateDialogTitleEditPiercingToolpath", resourceCulture); }
        }

        internal static string TemplateDialogTitleNewDrillTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleNewDrillTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleNewCentrelineEngraveTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleNewCentrelineEngraveTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleNewTextTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleNewTextTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleNewThreadMillTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleNewThreadMillTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleNewPiercingTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleNewPiercingTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleDrillTemplatePickTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleDrillTemplatePickTemplate", resourceCulture); }
        }

        internal static string MachiningPropertiesDialogTitleAddCircledDrillPoints
        {
            get { return ResourceManager.GetString("MachiningPropertiesDialogTitleAddCircledDrillPoints", resourceCulture); }
        }

        internal static string TemplateDialogTitleCentrelineEngravePickTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleCentrelineEngravePickTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleTextTemplatePickTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleTextTemplatePickTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitleThreadMillingTemplatePickTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitleThreadMillingTemplatePickTemplate", resourceCulture); }
        }

        internal static string TemplateDialogTitlePiercingTemplatePickTemplate
        {
            get { return ResourceManager.GetString("TemplateDialogTitlePiercingTemplatePickTemplate", resourceCulture); }
        }
    }
}
