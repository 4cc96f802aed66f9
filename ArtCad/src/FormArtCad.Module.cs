namespace ArtCad
{
    using ArtDataSet;
    using SettingsData;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// The art cad module: draws and edits shapes in the VeCAD control and hands them to the
    /// drawing.
    /// </summary>
    public partial class FormArtCad : Form
    {
        #region Fields
        /// <summary>
        /// The tips file shown by Tip of the Day, beside the program.
        /// </summary>
        private const string TipsFileName = "ArtCAD.tip";

        /// <summary>
        /// The drawing the module works on, set by the host through SetDataBase.
        /// </summary>
        private ArtTSDataBase m_pdataSet = new ArtTSDataBase();

        /// <summary>
        /// The host's Execute method.
        /// </summary>
        private MethodInfo _Execute;

        /// <summary>
        /// True when the drawing holds the selected shapes to be replaced on Accept, false when
        /// Accept adds new shapes.
        /// </summary>
        private bool ModifyShapes;

        /// <summary>
        /// Set by Accept and Exit, so closing does not ask whether to accept the parts.
        /// </summary>
        private bool forceClose;

        /// <summary>
        /// The shapes and layers copied into the VeCAD control by the last import.
        /// </summary>
        private List<Entity> toolShopEntities;
        private List<string> toolShopLayers;

        /// <summary>
        /// The text entities found while exploding, exported as texts.
        /// </summary>
        private List<int> artCadTextEntities;

        /// <summary>
        /// The changes the export made to the drawing.
        /// </summary>
        private List<ChangeRecord> changeRecords;

        /// <summary>
        /// The page last selected in the VeCAD control.
        /// </summary>
        private string pageName;

        /// <summary>
        /// The mouse position in the drawing, and where it was at the last timer tick.
        /// </summary>
        private double xMousePos, yMousePos, zMousePos;
        private double xPrevMousePos, yPrevMousePos, zPrevMousePos;

        /// <summary>
        /// Tip of the day and navigator settings, kept between runs.
        /// </summary>
        private bool bShowTipAtStartup;
        private int tipIndex;
        private bool bShowNavigator;
        private int navX, navY, navWidth, navHeight;
        #endregion

        public FormArtCad()
        {
            InitializeComponent();

            toolShopEntities = new List<Entity>();
            toolShopLayers = new List<string>();
            artCadTextEntities = new List<int>();
            changeRecords = null;
            pageName = "";

            bShowTipAtStartup = Properties.Settings.Default.ShowTipAtStartup;
            tipIndex = Properties.Settings.Default.TipIndex;
            bShowNavigator = Properties.Settings.Default.ShowNavigator;
            navX = Properties.Settings.Default.NavigatorLeft;
            navY = Properties.Settings.Default.NavigatorTop;
            navWidth = Properties.Settings.Default.NavigatorWidth;
            navHeight = Properties.Settings.Default.NavigatorHeight;

            GetRefsToExternalFunctions();
        }

        /// <summary>
        /// Resolves the host window's Execute method through reflection.
        /// </summary>
        private void GetRefsToExternalFunctions()
        {
            Type t = SettingsData.Globals.MdiParent.GetType();
            _Execute = t.GetMethod("Execute", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
        }

        #region Global Get/Set method
        public void SetDataBase(ArtTSDataBase db)
        {
            m_pdataSet = db;
        }
        #endregion

        /// <summary>
        /// Collects the changes made to the drawing while the export is listening.
        /// </summary>
        private void SaveChangeRecords(object sender, DatabaseChangedEventArgs e)
        {
            if (changeRecords == null)
            {
                changeRecords = new List<ChangeRecord>();
            }
            changeRecords.Add(e.ChangeRecord);
        }

        /// <summary>
        /// Saves the emptied drawing as the ArtCAD settings file, which the next Create or Modify
        /// opens again (its layers, text styles and snaps), and keeps the tip and navigator
        /// settings.
        /// </summary>
        private void SaveArtCadSettings()
        {
            VeCAD.FileSaveAs(Globals.GetFullPath(Globals.FilenameArtCadSettings));

            Properties.Settings.Default.ShowTipAtStartup = bShowTipAtStartup;
            Properties.Settings.Default.TipIndex = tipIndex;
            Properties.Settings.Default.ShowNavigator = bShowNavigator;
            Properties.Settings.Default.NavigatorLeft = navX;
            Properties.Settings.Default.NavigatorTop = navY;
            Properties.Settings.Default.NavigatorWidth = navWidth;
            Properties.Settings.Default.NavigatorHeight = navHeight;
            Properties.Settings.Default.Save();
        }
    }
}
