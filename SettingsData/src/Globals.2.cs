using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.IO;

using EventManagers = CaldaRen.EventManagers;
using DelegateFunctions = CaldaRen.DelegateTypes.DelegateFunctions;


namespace SettingsData
{
    /// <summary>
    /// A class of public static members available across the entire application.
    /// </summary>
    public static class Globals
    {
        # region Constants and Variables
        
        #region Machine Settings Filenames
        public const string FilenameToolChanger = "ToolChanger.soap";
        #endregion

        #region File Settings Filenames
        public const string FilenameToolDefaults = "ToolDefaults.soap";
        public const string FilenameToolTypes = "ToolTypes.soap";
        public const string FilenameLayers = "Layers.soap";
        public const string FilenameMasterTemplatesFile = "Templates.soap";
        public const string Filename_Pre_1_6_4_SearchStrategies = "SearchStrategies.soap";

               
        #region Previous Toolpathing Template files
        /// <summary>
        /// The old single file containing all toolpathing templates.
        /// For files prior to 1.6.4
        /// </summary>
        public const string Filename_Pre_1_6_4_ToolpathingTemplates = "ToolpathingTemplates.soap";
        /// <summary>
        /// The oldest single file containing all toolpathing templates.
        /// For files prior to 1.4.0
        /// </summary>
        public const string Filename_Pre_1_4_0_ToolpathingTemplates = "toolpathconfig.xml";
        /// <summary>
        /// The name of the file containing the drill toolpath templates.
        /// </summary>
        public const string Filename_Pre_1_6_4_ToolpathingTemplatesDrill = "DrillPointTemplates.soap";
        /// <summary>
        /// The name of the file containing the text toolpath templates.
        /// </summary>
        public const string Filename_Pre_1_6_4_ToolpathingTemplatesText = "TextToolpathingTemplates.soap";
        /// <summary>
        /// The name of the file containing the fill toolpath templates.
        /// </summary>
        public const string Filename_Pre_1_6_4_ToolpathingTemplatesFills = "EngravingTemplates.soap";
        #endregion
        #endregion

        #region ArtCAD settings
        public const string FilenameArtCadSettings = "ArtCAD.vec";
        #endregion


        #region Events (Singletons)
        /// <summary>
        /// Event handler for changes to the work sheet material.
        /// </summary>
        public static EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<Material>> NewMaterial;
        public static EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<KeyValuePair<int, Material>>> MaterialChanging;
        #endregion

        #region Variables
        private static bool m_listMissingTools = false;
        private static SortedDictionary<int, object> m_MissingTools;
        #endregion

        #region Singletons
        /// <summary>
        /// The local dictionary of sheets.
        /// </summary>
        private static CaldaRen.LinkedListDictionary<int, Material> m_sheets = new CaldaRen.LinkedListDictionary<int, Material>();
        /// <summary>
        /// The sheet count.
        /// </summary>
        private static int m_displayWorkSheetCount = 0;
        /// <summary>
        /// The sheet gap.
        /// </summary>
        private static double m_displayWorkSheetGap = 0.0;
        /// <summary>
        /// The mouse position X in 3D space.
        /// </summary>
        private static double m_mouseWorldX = 0.0;
        /// <summary>
        /// The mouse position Y in 3D space.
        /// </summary>
        private static double m_mouseWorldY = 0.0;
        /// <summary>
        /// The mouse position Z in 3D space.
        /// </summary>
        private static double m_mouseWorldZ = 0.0;
        /// <summary>
        /// The form type which is the main interface.
        /// </summary>
        private static Type m_mdiParentType = null;
        /// <summary>
        /// The Execute method on the main form.
        /// </summary>
        private static MethodInfo _Execute = null;
        /// <summary>
        /// The ActivateSelect method on the main form.
        /// </summary>
        private static MethodInfo _ActivateSelect = null;
        /// <summary>
        /// The main form.
        /// </summary>
        private static Form m_mdiParent = null;
        /// <summary>
        /// A context menu strip for context operations.
        /// </summary>
        private static ContextMenuStrip MainContextMenuStrip = new ContextMenuStrip();
        #endregion

        /// <summary>
        /// Private static variable to hold main interface type.
        /// </summary>
        private static Type m_mainInterface = null;

        #endregion

        #region Properties
        /// <summary>
        /// The Main Interface Type
        /// </summary>
        public static Type MainInterface
        {
            get
            {
                // This is resolved once, from the main form's type. If the form is not open yet,
                // MdiParentType is null and the call throws. The catch swallows that, leaving null
                // to be retried on the next read.
                if (m_mainInterface == null)
                {
                    try
                    {
                        m_mainInterface = MdiParentType.GetInterface("IToolShop");
                    }
                    catch
                    {
                    }
                }
                return m_mainInterface;
            }
        }

        private static MethodInfo _MainObjectsContains = null;
        /// <summary>
        /// Access to the MainObjects_Contains member.
        /// </summary>
        private static MethodInfo MainObjects_Contains
        {
            get
            {
                // The method is looked up on the interface type and later invoked on the main
                // form, which implements it. If MainInterface is still null, the lookup throws,
                // the exception is swallowed, and this stays null. Callers then fail with
                // NullReferenceException at Invoke.
                if (_MainObjectsContains == null)
                {
                    try
                    {
                        _MainObjectsContains = MainInterface.GetMethod("MainObjects_Contains", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
                    }
                    catch
                    {
                    }
                }
                return _MainObjectsContains;
            }
        }

        private static MethodInfo _MainObjectsValue = null;
        /// <summary>
        /// Access to the MainObjects_Value member.
        /// </summary>
        private static MethodInfo MainObjects_Value
        {
            get
            {
                if (_MainObjectsValue == null)
                {
                    try
                    {
                        _MainObjectsValue = MainInterface.GetMethod("MainObjects_Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
                    }
                    catch
                    {
                    }
                }
                return _MainObjectsValue;
            }
        }
        
        private static MethodInfo _ShowSelectionProperties = null;
        /// <summary>
        /// Access to the ShowSelectionInfo member.
        /// </summary>
        private static MethodInfo ShowSelectionProperties
        {
            get
            {
                if (_ShowSelectionProperties == null)
                {
                    try
                    {
                        // The method name looked up is "ShowSelectionInfo". It must accept exactly
                        // three doubles, matching the array built in ShowSelectionInformation.
                        _ShowSelectionProperties = MainInterface.GetMethod("ShowSelectionInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
                    }
                    catch
                    {
                    }
                }
                return _ShowSelectionProperties;
            }
        }

        private static MethodInfo _ShowStatusMessage = null;
        /// <summary>
        /// Access to the ShowStatusMessage member.
        /// </summary>
        private static MethodInfo ShowStatusMessage
        {
            get
            {
                if (_ShowStatusMessage == null)
                {
                    try
                    {
                        // The method name looked up is "ShowStatusText", not the name of this
                        // property.
                        _ShowStatusMessage = MainInterface.GetMethod("ShowStatusText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
                    }
                    catch
                    {
                    }
                }
                return _ShowStatusMessage;
            }
        }
        
        public static bool IsATPLoaded
        {
            get
            {
                // This goes through the main form by reflection, so it throws if read before that
                // form is open.
                return ModuleExists("SYSARTATP");
            }
        }
        #endregion

        #region Settings Commands
        /// <summary>
        /// Refresh the cursor.
        /// </summary>
        public static void RefreshCursor()
        {
            EventManagers.MouseSimulator.RefreshCursor();
        }

        /// <summary>
        /// Save the user settings.
        /// </summary>
        public static void SaveSettings()
        {
            SettingsData.Properties.Settings.Default.Save();
        }

        #region Misc
        /// <summary>
        /// Displays a given message on the status panel.
        /// </summary>
        /// <param name="statusText">Text to display.</param>
        public static void ShowStatusText(string statusText)
        {
            // Control.Invoke runs the delegate on the main form's UI thread and blocks until it
            // finishes, so this may be called from worker threads. Called on the UI thread, it
            // runs directly. The main form must already be open, because MdiParent is dereferenced
            // here.
            MdiParent.Invoke((ThreadStart)delegate()
            {
                ShowStatusMessage.Invoke(MdiParent, new object[]{statusText});
            });
        }

        /// <summary>
        /// Shows a message corresponding to the currently selected feature, including its ID, Number, Color, LType, Layer.
        /// </summary>
        /// <param name="x">X-Coordinate for selected feature</param>
        /// <param name="y">Y-Coordinate for selected feature</param>
        /// <param name="z">Z-Coordinate for selected feature</param>
        public static void ShowSelectionInformation(double x, double y, double z)
        {
            MdiParent.Invoke((ThreadStart)delegate()
            {
                ShowSelectionProperties.Invoke(MdiParent, new object[] { x, y, z });
            });
        }

        /// <summary>
        /// Determine whether a module has been loaded.
        /// </summary>
        /// <param name="moduleName">Module name.</param>
        /// <returns>True if the module is loaded, false o/w.</returns>
        public static bool ModuleExists(string moduleName)
        {
            // The unboxing cast requires the invoked method to return a bool. A null MethodInfo or
            // a null main form throws here rather than returning false.
            return (bool) MainObjects_Contains.Invoke(MdiParent, new object[] { moduleName });
        }

        /// <summary>
        /// Retrieve the form associated with a module.
        /// </summary>
        /// <param name="moduleName">Module name.</param>
        /// <returns>The module form.</returns>
        public static object ModuleForm(string moduleName)
        {
            return MainObjects_Value.Invoke(MdiParent, new object[] { moduleName });
        }
        #endregion

        #region Execute and ActivateSelect Properties
        /// <summary>
        /// Reference to the main application form.
        /// </summary>
        public static Form MdiParent
        {
            get
            {
                if (m_mdiParent == null)
                {
                    try
                    {
                        // OpenForms is looked up by the form's Name property, which gives null
                        // while no form named "FormMain" is open. Null is not cached, so the
                        // lookup is retried on the next call. Once a form is found, that reference
                        // is kept for the rest of the process.
                        m_mdiParent = Application.OpenForms["FormMain"];
                    }
                    catch
                    {
                    }
                }
                return m_mdiParent;
            }
        }

        /// <summary>
        /// Reference to the main application form type.
        /// </summary>
        private static Type MdiParentType
        {
            get
            {
                // MdiParent is checked first, so this returns null rather than throwing when the
                // main form is not open.
                if (m_mdiParentType == null && MdiParent != null)
                {
                    m_mdiParentType = MdiParent.GetType();
                }
                return m_mdiParentType;
            }
        }

        /// <summary>
        /// Reference to Execute method on the main application form.
        /// </summary>
        public static MethodInfo Execute
        {
            get
            {
                if (_Execute == null)
                {
                    // Unlike the interface lookups, this has no try/catch. Reading it before the
                    // main form exists throws NullReferenceException, because MdiParentType is
                    // null.
                    _Execute = MdiParentType.GetMethod("Execute", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);

                }
                return _Execute;
            }
        }

        /// <summary>
        /// Reference to ActivateSelect method on the main application form.
        /// </summary>
        public static MethodInfo ActivateSelect
        {
            get
            {
                if (_ActivateSelect == null)
                {
                    _ActivateSelect = MdiParentType.GetMethod("ActivateSelect", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
                }
                return _ActivateSelect;
            }
        }
        #endregion


        #region Assembly attributes
        /// <summary>
        /// Gets the assembly's Product name.
        /// </summary>
        public static string AssemblyProduct
        {
            get
            {
                // GetExecutingAssembly is the assembly that contains Globals, so these properties
                // describe this settings library. They give "" when the attribute is absent.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }
        /// <summary>
        /// Gets the assembly's Version.
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyVersionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyVersionAttribute)attributes[0]).Version;
            }
        }
        /// <summary>
        /// Gets the assembly's File Version.
        /// </summary>
        public static string AssemblyFileVersion
        {
            get
            {
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
                if (attributes.Length == 0)
                {
                    return "";
                }
                return ((AssemblyFileVersionAttribute)attributes[0]).Version;
            }
        }
        #endregion


        #region Routines
        /// <summary>
        /// Show the layer manager.
        /// </summary>
        /// <param name="showImportOnly">Show the import layer only.</param>
        public static void ShowLayerManager(bool showImportOnly)
        {
            // The flag is sent as 1 or 0, giving the command "SELECT:SHOWLAYERMANAGER 1\n" when
            // only the import layer is to be shown.
            int showImport = showImportOnly ? 1 : 0;
            Execute.Invoke(MdiParent, new object[] { string.Format("SELECT:SHOWLAYERMANAGER {0}\n", showImport) });
        }
        #endregion
        #endregion

        #region context menu

        /// <summary>
        /// The order of the two Add calls fixes Finish at index 0 and Cancel at index 1. The
        /// Opening handler and the ContextMenuFinish/Cancel Text and Command properties all address
        /// the items by those indices, so both must stay first. Items added later through
        /// AddContextMenuItems are appended after them.
        /// </summary>
        static Globals()
        {
            MainContextMenuStrip.Items.Add("Finish", null, FinishToolStripMenuItem_Click);
            MainContextMenuStrip.Items.Add("Cancel", null, CancelToolStripMenuItem_Click);
            MainContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(MainContextMenuStrip_Opening);
            MainContextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(MainContextMenuStrip_Closed);
        }

        static void MainContextMenuStrip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // This runs however the menu closed, whether or not an item was clicked, so the
            // display is redrawn after every close.
            Execute.Invoke(MdiParent, new object[] {
                "VIEW:UPDATEDISPLAY\n"
            });
        }

        static void MainContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // An item is enabled only when a command string has been stored in its Tag. A menu
            // with no Finish or Cancel command therefore still opens, with those items greyed out.
            MainContextMenuStrip.Items[0].Enabled = (MainContextMenuStrip.Items[0].Tag != null);
            MainContextMenuStrip.Items[1].Enabled = (MainContextMenuStrip.Items[1].Tag != null);
            e.Cancel = false;
        }

        static void FinishToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Execute != null)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                if (menuItem.Tag != null)
                {
                    // The Tag is converted to text and terminated with CR LF before being sent as
                    // a command.
                    Execute.Invoke(MdiParent, new object[] { menuItem.Tag + "\r\n" });
                }
            }
        }

        static void CancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if ((Execute != null) && (ActivateSelect != null))
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                if (menuItem.Tag != null)
                {
                    // The cancel command runs first, then the main form is returned to selection.
                    // Neither step runs unless both methods resolved and a command is set.
                    Execute.Invoke(MdiParent, new object[] { menuItem.Tag + "\r\n" });
                    ActivateSelect.Invoke(MdiParent, null);
                }
            }
        }

        /// <summary>
        /// Add a set of ToolStripItems to the context menu items list.
        /// </summary>
        /// <param name="items">A list of items to add to the menu items list.</param>
        public static void AddContextMenuItems(ToolStripItem[] items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            MainContextMenuStrip.Items.AddRange(items);
        }

        /// <summary>
        /// Add a list of items to the the list of dropdown items of a ToolStripMenuItem.
        /// </summary>
        /// <param name="menuitem">Target ToolStripMenuItem.</param>
        /// <param name="items">The list of items to add to the dropdown items list.</param>
        public static void AddDropDownContextMenuItems(ToolStripItem menuitem, ToolStripItem[] items)
        {
            // IndexOf gives -1 when menuitem is not in the strip, so the indexer throws
            // ArgumentOutOfRangeException. The cast throws InvalidCastException if the item is not
            // a ToolStripMenuItem.
            int index = MainContextMenuStrip.Items.IndexOf(menuitem);
            ((ToolStripMenuItem)MainContextMenuStrip.Items[index]).DropDownItems.AddRange(items);
        }

        /// <summary>
        /// Add an item to the list of dropdown items of a ToolStripMenuItem.
        /// </summary>
        /// <param name="menuitem">Target ToolStripMenuItem.</param>
        /// <param name="item">Target ToolStripItem to add to the dropdown items list.</param>
        public static void AddDropDownContextMenuItem(ToolStripItem menuitem, ToolStripItem item)
        {
            // Same preconditions as AddDropDownContextMenuItems: the item must be in the strip and
            // must be a ToolStripMenuItem.
            int index = MainContextMenuStrip.Items.IndexOf(menuitem);
            ((ToolStripMenuItem)MainContextMenuStrip.Items[index]).DropDownItems.Add(item);
        }

        /// <summary>
        /// Remove all the dropdown items of a ToolStripMenuItem.
        /// </summary>
        /// <param name="menuitem">Target ToolStripMenuItem.</param>
        public static void ClearDropDownContextMenuItems(ToolStripItem menuitem)
        {
            // Same preconditions as AddDropDownContextMenuItems: the item must be in the strip and
            // must be a ToolStripMenuItem.
            int index = MainContextMenuStrip.Items.IndexOf(menuitem);
            ((ToolStripMenuItem)MainContextMenuStrip.Items[index]).DropDownItems.Clear();
        }

        /// <summary>
        /// Remove a set of ToolStripItems from the context menu items list.
        /// </summary>
        /// <param name="items">The set of items to remove.</param>
        public static void RemoveContextMenuItems(ToolStripItem[] items)
        {
            if (items == null)
            {
                throw new ArgumentNullException("items");
            }
            foreach (ToolStripItem item in items)
            {
                MainContextMenuStrip.Items.Remove(item);
            }
        }

        /// <summary>
        /// Show the context menu at the given point.
        /// </summary>
        /// <param name="p">Point at which to show the context menu.</param>
        public static void ShowContextMenu(Point p)
        {
            MainContextMenuStrip.Show(p);
        }

        /// <summary>
        /// Gets/Sets the Text to use for the Finish menu item.
        /// </summary>
        public static string ContextMenuFinishText
        {
            get
            {
                return MainContextMenuStrip.Items[0].Text;
            }
            set
            {
                MainContextMenuStrip.Items[0].Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the command to run when the Finish menu item is clicked.
        /// </summary>
        public static string ContextMenuFinishCommand
        {
            get
            {
                return (string)MainContextMenuStrip.Items[0].Tag;
            }
            set
            {
                MainContextMenuStrip.Items[0].Tag = value;
            }
        }

        /// <summary>
        /// Gets/Sets the Text to use for the Cancel menu item.
        /// </summary>
        public static string ContextMenuCancelText
        {
            get
            {
                return MainContextMenuStrip.Items[1].Text;
            }
            set
            {
                MainContextMenuStrip.Items[1].Text = value;
            }
        }

        /// <summary>
        /// Gets/Sets the command to run when the Cancel menu item is clicked.
        /// </summary>
        public static string ContextMenuCancelCommand
        {
            get
            {
                return (string)MainContextMenuStrip.Items[1].Tag;
            }
            set
            {
                MainContextMenuStrip.Items[1].Tag = value;
            }
        }

        /// <summary>
        /// Enable the menu item in the context menu.
        /// </summary>
        /// <param name="item">Menu Item to enable/disable.</param>
        /// <param name="IsEnabled">Enable or diable the menu item.</param>
        public static void EnableContextMenuItem(ToolStripItem item, bool IsEnabled)
        {
            // IndexOf gives -1 for an item not in the strip, which makes the indexer throw.
            int index = MainContextMenuStrip.Items.IndexOf(item);
            MainContextMenuStrip.Items[index].Enabled = IsEnabled;
        }
        #endregion

        #region Path Information
        /// <summary>
        /// Path.Combine puts the file under the executable's folder, so "Layers.soap" becomes
        /// StartupPath\Layers.soap. A filename that is already rooted is returned unchanged.
        /// </summary>
        public static string GetFullPath(string filename)
        {
            return Path.Combine(ToolShopDir, filename);
        }

        public static string ToolShopDir
        {
            get
            {
                return Application.StartupPath;
            }
        }

        public static string FontsDir
        {
            get
            {
                return Path.Combine(ToolShopDir, "Fonts");
            }
        }

        public static string DriversDir
        {
            get
            {
                return Path.Combine(ToolShopDir, "Drivers");
            }
        }

        public static string SystemDriversDir
        {
            get
            {
                return Path.Combine(ToolShopDir, "System");
            }
        }

        public static void ResetCurrentDirectory()
        {
            // This restores the working directory to the executable's folder, which relative paths
            // elsewhere may rely on after file dialogs or other code change it.
            Directory.SetCurrentDirectory(ToolShopDir);
        }
        #endregion

        #region Work Sheet
        #region Accessors
        /// <summary>
        /// ToolShopWorkSheet: Display WorkSheet count.
        /// </summary>
        [Description("Display WorkSheet count.")]
        [Category("Work")]
        [Bindable(true)]
        public static int DisplayWorkSheetCount
        {
            // This is stored independently and is not kept in step with the number of sheets in
            // m_sheets.
            get { return m_displayWorkSheetCount; }
            set { m_displayWorkSheetCount = value; }
        }

        /// <summary>
        /// ToolShopWorkSheet: Display WorkSheet gap.
        /// </summary>
        [Description("Display WorkSheet gap.")]
        [Category("Work")]
        [Bindable(true)]
        public static double DisplayWorkSheetGap
        {
            get { return m_displayWorkSheetGap; }
            set { m_displayWorkSheetGap = value; }
        }

        public static Material GetWorkSheetMaterial()
        {
            // This returns null when no sheet exists. WorkSheetWidth, WorkSheetHeight and
            // WorkSheetThickness dereference this result, so they throw in that state.
            if (m_sheets == null || m_sheets.Count <= 0)
            {
                return null;
            }
            return m_sheets.CurrentValue;
        }

        public static Material GetWorkSheetMaterial(int sheetNo)
        {
            if ((m_sheets == null) || (!m_sheets.ContainsKey(sheetNo)))
            {
                throw new ArgumentException("Sheet no. does not exist", "sheetNo");
            }
            return m_sheets[sheetNo];
        }

        public static void SetWorkSheetMaterial(Material material)
        {
            if (material == null)
            {
                throw new ArgumentNullException("material");
            }
            if (m_sheets == null)
            {
                m_sheets = new CaldaRen.LinkedListDictionary<int, Material>();
            }
            // The first sheet created this way is always numbered 1. Once any sheet exists, only
            // the current sheet's material is replaced.
            if (m_sheets.Count < 1)
            {
                m_sheets.Add(1, material);
            }
            else if (m_sheets.Count > 0)
            {
                m_sheets.CurrentValue = material;
            }
        }

        public static void SetWorkSheetMaterial(int sheetNo, Material material)
        {
            // The sheet number is checked before the material, so an unknown number with a null
            // material reports the sheet number.
            if ((m_sheets == null) || (!m_sheets.ContainsKey(sheetNo)))
            {
                throw new ArgumentException("Sheet no. does not exist", "sheetNo");
            }
            if (material == null)
            {
                throw new ArgumentNullException("material");
            }
            m_sheets[sheetNo] = material;
        }

        /// <summary>
        /// ToolShopWorkSheet: Current WorkSheet.
        /// </summary>
        [Category("Work")]
        [Bindable(true)]
        [Description("Current WorkSheet.")]
        public static int WorkSheet
        {
            get
            {
                return m_sheets.CurrentKey;
            }
            set
            {
                // Numbers below 1 are always rejected. Unknown numbers are rejected only when
                // sheets exist, so with an empty dictionary any positive value reaches
                // SetCurrentEntry.
                if ((value < 1) || (m_sheets != null && m_sheets.Count > 0 && !m_sheets.ContainsKey(value)))
                {
                    throw new ArgumentException("invalid worksheet index", "value");
                }
                m_sheets.SetCurrentEntry(value);
            }
        }

        public static int GetNextWorkSheet(int currentWorkSheet)
        {
            // This returns the first key, in the order Keys enumerates, that is greater than the
            // argument. When none is greater, the argument itself is returned, with no wrap-around
            // to the first sheet.
            foreach (int key in m_sheets.Keys)
            {
                if (key > currentWorkSheet)
                {
                    return key;
                }
            }
            return currentWorkSheet;
        }
        #endregion

        #region Methods
        public static void AddWorkSheet()
        {
            // The new number is one more than the highest existing number, so gaps are never
            // refilled. For example, keys {1, 2, 5} give 6, and no keys give 1.
            int newIndex = 1;
            foreach (int number in m_sheets.Keys)
            {
                if (number >= newIndex)
                {
                    newIndex = number + 1;
                }
            }
            // The new sheet receives the current sheet's material, or null when no sheet exists.
            // It then becomes the current sheet.
            m_sheets.Add(newIndex, GetWorkSheetMaterial());
            m_sheets.SetCurrentEntry(newIndex);
        }
        /// <summary>
        /// This overload leaves the current sheet unchanged and does not check material for null. A
        /// duplicate number throws.
        /// </summary>
        public static void AddWorkSheet(int number, Material material)
        {
            if (m_sheets.ContainsKey(number))
            {
                throw new ArgumentException("Sheet already exists!", "number");
            }
            m_sheets.Add(number, material);
        }

        public static ICollection<int> GetWorkSheets()
        {
            return m_sheets.Keys;
        }

        /// <summary>
        /// Get a collection of key-value pairs representing the work sheets. The value is a string of the form 'Sheet {n}'.
        /// </summary>
        /// <returns>
        /// An enumerable collection of key-value pairs.
        /// </returns>
        public static IEnumerable<KeyValuePair<int, string>> GetWorkSheetEntries()
        {
            return DelegateFunctions.Map<int, KeyValuePair<int, string>>(GetWorkSheets(), (int sheetNumber) =>
            {
                return new KeyValuePair<int, string>(sheetNumber, GetWorkSheetName(sheetNumber));
            });
        }

        /// <summary>
        /// Get a collection of all work sheet names. A name is of the form 'Sheet {n}'.
        /// </summary>
        /// <returns>
        /// An enumerable collection of work sheet names.
        /// </returns>
        public static IEnumerable<string> GetWorkSheetNames()
        {
            return DelegateFunctions.Map<int, string>(GetWorkSheets(), delegate(int sheetNumber)
            {
                return GetWorkSheetName(sheetNumber);
            });
        }

        /// <summary>
        /// Get a saveable instance of a MaterialSetSaveData object based on the current work sheet data.
        /// </summary>
        /// <returns>
        /// A MaterialSetSaveData object.
        /// The CurrentKey of the MaterialSetSaveData object is set to the current work sheet.
        /// </returns>
        public static MaterialSetSaveData_1_5_0 GetWorkSheetSaveData()
        {
            return new MaterialSetSaveData_1_5_0(m_sheets);
        }

        public static void SetWorkSheetData(MaterialSetSaveData_1_5_0 data)
        {
            // Sheets in data are added or overwritten, but existing sheets missing from data are
            // kept. The current sheet is not changed.
            foreach (KeyValuePair<int, Material> entry in data.SavedData)
            {
                if (!GetWorkSheets().Contains(entry.Key))
                {
                    AddWorkSheet(entry.Key, entry.Value);
                }
                else if (!m_sheets[entry.Key].Equals(entry.Value))
                {
                    m_sheets[entry.Key] = entry.Value;
                }
            }
        }

        public static bool IsValidTechnicianPassword(string password)
        {
            return true;
        }

        /// <summary>
        /// Generate a name for a given sheet number.
        /// </summary>
        /// <param name="sheetNumber">Number of the sheet whose name is to be determined.</param>
        /// <returns>A name of the form 'Sheet {n}'.</returns>
        public static string GetWorkSheetName(int sheetNumber)
        {
            return "Sheet " + sheetNumber;
        }

        /// <summary>
        /// Try to determine the index of a work sheet from its name.
        /// </summary>
        /// <param name="sheetName">Name of the sheet whose index should be found.</param>
        /// <param name="sheetNumber">Out. Output the derived sheet number.</param>
        /// <returns>True if name was of the correct form, false o/w.</returns>
        public static bool TryGetWorkSheetNumber(string sheetName, out int sheetNumber)
        {
            // Skipping six characters strips the "Sheet " prefix that GetWorkSheetName adds, so
            // "Sheet 12" gives 12. The prefix text itself is not checked, so any six characters
            // followed by a number parse. Names of six characters or fewer give false and 0.
            if ((sheetName != null) && (sheetName.Length > 6))
            {
                return Int32.TryParse(sheetName.Substring(6), out sheetNumber);
            }
            sheetNumber = 0;
            return false;
        }

        public static string GetBridgeName(int sheetNumber)
        {
            return "Bridge " + sheetNumber;
        }

        public static string GetOpenContourName(int sheetNumber)
        {
            return "OpenContour " + sheetNumber;
        }

        public static string GetStartPointMarkerName(int sheetNumber)
        {
            return "StartPointMarker " + sheetNumber;
        }

        public static void DeleteWorkSheet()
        {
            m_sheets.RemoveCurrentEntry();
        }

        public static void DeleteAllWorkSheets()
        {
            // Sheet 1 is the only one kept, and it becomes the current sheet.
            foreach (int number in m_sheets.Keys)
            {
                if (number != 1)
                {
                    m_sheets.Remove(number);
                }
            }
            m_sheets.SetCurrentEntry(1);
        }

        /// <summary>
        /// ToolShopWorkSheet: Work sheet width.
        /// </summary>
        [Bindable(true)]
        [Category("Work")]
        [Description("Work sheet width.")]
        public static double WorkSheetWidth
        {
            get { return GetWorkSheetMaterial().Width; }
        }
        
        /// <summary>
        /// ToolShopWorkSheet: Work sheet height.
        /// </summary>
        [Description("Work sheet height.")]
        [Category("Work")]
        [Bindable(true)]
        public static double WorkSheetHeight
        {
            get { return GetWorkSheetMaterial().Height; }
        }

        /// <summary>
        /// ToolShopWorkSheet: Work sheet thickness.
        /// </summary>
        [Category("Work")]
        [Description("Work sheet thickness.")]
        [Bindable(true)]
        public static double WorkSheetThickness
        {
            get { return GetWorkSheetMaterial().Thickness; }
        }

        /// <summary>
        /// ToolShopWorkSheet: Current work sheet material.
        /// </summary>
        [Description("Work sheet thickness.")]
        [Category("Work")]
        [Bindable(true)]
        public static Material CurrentMaterial
        {
            get
            {
                // This returns null when no sheet exists.
                if (m_sheets.Count > 0)
                {
                    return m_sheets.CurrentValue;
                }
                return null;
            }
            set
            {
                // Setting goes through SetWorkSheetMaterial, so null throws ArgumentNullException,
                // and the first assignment creates sheet 1.
                SetWorkSheetMaterial(value);
            }
        }
        #endregion
        #endregion

        #region User

        [Description("3D Coordinates")]
        [Bindable(false)]
        [Category("User")]
        public static double MouseWorldXCoordinate
        {
            get
            {
                return m_mouseWorldX;
            }
            set
            {
                m_mouseWorldX = value;
            }
        }

        [Description("3D Coordinates")]
        [Bindable(false)]
        [Category("User")]
        public static double MouseWorldYCoordinate
        {
            get
            {
                return m_mouseWorldY;
            }
            set
            {
                m_mouseWorldY = value;
            }
        }

        [Description("3D Coordinates")]
        [Bindable(false)]
        [Category("User")]
        public static double MouseWorldZCoordinate
        {
            get
            {
                return m_mouseWorldZ;
            }
            set
            {
                m_mouseWorldZ = value;
            }
        }

        #region File Input
        /// <summary>
        /// ToolShopUser: ArcCleanupTolerance.
        /// 
        /// <para>File Input</para>
        /// </summary>
        [Description("File Input")]
        [Bindable(false)]
        [Category("User")]
        public static double ArcCleanupTolerance
        {
            get
            {
                // The setters in this region change only the in-memory settings. They are
                // persisted when SaveSettings is called.
                return SettingsData.Properties.Settings.Default.ArcCleanupTolerance;
            }
            set
            {
                SettingsData.Properties.Settings.Default.ArcCleanupTolerance = value;
            }
        }
        
        /// <summary>
        /// ToolShopUser: CleanUp tolerance.
        /// </summary>
        [Category("User")]
        [Description("CleanUp tolerance")]
        [Bindable(false)]
        public static double CleanUpTolerance
        {
            get
            {
                return SettingsData.Properties.Settings.Default.CleanupTolerance;
            }
            set
            {
                SettingsData.Properties.Settings.Default.CleanupTolerance = value;

            }
        }

        /// <summary>
        /// ToolShopUser: HierarchyOnImport.
        /// </summary>
        [Category("User")]
        [Description("Hierarchy on import")]
        [Bindable(false)]
        public static bool HierarchyOnImport
        {
            get
            {
                return SettingsData.Properties.Settings.Default.HierarchyOnImport;
            }
            set
            {
                SettingsData.Properties.Settings.Default.HierarchyOnImport = value;
            }
        }
        
        /// <summary>
        /// ToolShopUser: CleanUp on import.
        /// </summary>
        [Category("User")]
        [Description("CleanUp on import")]
        [Bindable(false)]
        public static bool CleanUpOnImport
        {
            get
            {
                return SettingsData.Properties.Settings.Default.CleanUpOnImport;
            }
            set
            {
                SettingsData.Properties.Settings.Default.CleanUpOnImport = value;
            }
        }

        /// <summary>
        /// ToolShopUser: Force 2D import to ignore Z levels.
        /// </summary>
        [Category("User")]
        [Description("Force import to ignore Z levels")]
        [Bindable(false)]
        public static bool Force2DImport
        {
            get
            {
                return SettingsData.Properties.Settings.Default.Force2DImport;
            }
            set
            {
                SettingsData.Properties.Settings.Default.Force2DImport = value;
            }
        }
        
        /// <summary>
        /// ToolShopUser: Reposition DXF files on import.
        /// </summary>
        [Bindable(false)]
        [Category("User")]
        [Description("Reposition DXF files on import")]
        public static bool RepositionOnImport
        {
            get
            {
                return SettingsData.Properties.Settings.Default.RepositionDXFOnImport;
            }
            set
            {
                SettingsData.Properties.Settings.Default.RepositionDXFOnImport = value;
            }
        }

        /// <summary>
        /// ToolShopUser: Ignore layer info in DXF import.
        /// </summary>
        [Bindable(false)]
        [Description("Ignore layers on DXF import")]
        [Category("User")]
        public static bool IgnoreLayersOnImport
        {
            get
            {
                return SettingsData.Properties.Settings.Default.IgnoreLayersOnDXFImport;
            }
            set
            {
                SettingsData.Properties.Settings.Default.IgnoreLayersOnDXFImport = value;
            }
        }

        /// <summary>
        /// ToolShopUser: DXF file units.
        /// </summary>
        [Category("User")]
        [Description("DXF File units")]
        [Bindable(false)]
        public static string DXFFileUnits
        {
            get
            {
                return SettingsData.Properties.Settings.Default.DXFUnits;
            }
            set
            {
                SettingsData.Properties.Settings.Default.DXFUnits = value;
            }
        }
        #endregion

        #region Ordering
        public static OutputOrderingEnum[] OuputOrdering
        {
            get
            {
                return Ordering.OuputOrderingPreferences;
            }
            set
            {
                Ordering.OuputOrderingPreferences = value;
            }
        } 
        #endregion
        #endregion

        #region Event Singleton variables

        public static bool ListMissingTools
        {
            get
            {
                return m_listMissingTools;
            }
            set
            {
                m_listMissingTools = value;
                // Setting true replaces the dictionary with a new empty one, discarding any
                // entries collected earlier. Setting false keeps the old dictionary. MissingTools
                // is null until this is first set to true.
                if (value)
                {
                    m_MissingTools = new SortedDictionary<int, Object>();
                }

            }
        }

        public static SortedDictionary<int, Object> MissingTools
        {

            get
            {
                return m_MissingTools;
            }
        }

        #endregion

        #region setting properties
        #region Output
        #region New Layer
        [Bindable(true)]
        public static string DefaultLayer
        {
            get
            {
                // A null or empty stored value reads as "0". The setter stores the raw value, so
                // assigning "" reads back as "0".
                if (SettingsData.Properties.Settings.Default.DefaultLayer == null ||
                    SettingsData.Properties.Settings.Default.DefaultLayer.Length <= 0)
                {
                    return "0";
                }
                return SettingsData.Properties.Settings.Default.DefaultLayer;
            }
            set
            {
                // Unlike the File Input settings, this and the other properties in this region
                // save the settings immediately on every assignment.
                SettingsData.Properties.Settings.Default.DefaultLayer = value;
                SettingsData.Properties.Settings.Default.Save();
            }
        }
        #endregion

        #region New Speed and Height
        [Bindable(true)]
        public static double DefaultTravellingHeight
        {
            get
            {
                return SettingsData.Properties.Settings.Default.DefaultTravellingHeight;
            }
            set
            {
                SettingsData.Properties.Settings.Default.DefaultTravellingHeight = value;
                SettingsData.Properties.Settings.Default.Save();
            }
        }
        [Bindable(true)]
        public static double DefaultTravellingSpeed
        {
            get
            {
                return SettingsData.Properties.Settings.Default.DefaultTravellingSpeed;
            }
            set
            {
                SettingsData.Properties.Settings.Default.DefaultTravellingSpeed = value;
                SettingsData.Properties.Settings.Default.Save();
            }
        }
        #endregion
        #endregion

        #region User
        [Bindable(true)]
        public static Boolean DetailedToolChangeDialogs
        {
            get
            {
                return SettingsData.Properties.Settings.Default.DetailedToolChangeDialogs;
            }
            set
            {
                SettingsData.Properties.Settings.Default.DetailedToolChangeDialogs = value;
                SettingsData.Properties.Settings.Default.Save();
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Each name must match a public static property of Globals exactly, because the names are
        /// resolved by reflection. If a property is renamed, its setting is silently dropped from
        /// GetMachineSettings and ignored by SetMachineSettings.
        /// </summary>
        public static string[] MachineSettingsList = new string[] { "DefaultTravellingHeight", "DefaultTravellingSpeed" };
      
        public static IDictionary<string, object> GetMachineSettings()
        {
            Dictionary<string, object> results = new Dictionary<string,object>();

            foreach (String setting in MachineSettingsList)
            {
                // Type.GetProperty with no binding flags finds public static properties, which is
                // how these static members are found. Names with no matching property or no getter
                // are skipped.
                PropertyInfo property = typeof(SettingsData.Globals).GetProperty(setting);
                if (property != null)
                {
                    if (property.GetGetMethod() != null)
                    {
                        results.Add(setting, property.GetValue(null, null));
                    }
                }
            }
            return results;
        }

        public static void SetMachineSettings(IDictionary<string, object> settings)
        {
            foreach (KeyValuePair<String, object> pair in settings)
            {
                try
                {
                    // Any key naming a public property of Globals that has a setter is applied,
                    // not only the names in MachineSettingsList. A value of the wrong type makes
                    // SetValue throw ArgumentException, which is caught below, so that entry is
                    // silently skipped. An exception thrown inside the setter itself arrives
                    // wrapped in TargetInvocationException, which is not caught and propagates.
                    PropertyInfo property = typeof(SettingsData.Globals).GetProperty(pair.Key);
                        if (property != null)
                        {
                            if (property.GetSetMethod() != null)
                            {
                                property.SetValue(null, pair.Value, null);
                            }
                        }
                    }
                catch (ArgumentNullException)
                {
                }
                catch (AmbiguousMatchException)
                {
                }
                catch (MethodAccessException)
                {
                }
                catch (ArgumentException)
                {
                }
                catch (TargetException)
                {
                }
                catch (TargetParameterCountException)
                {
                }
             }
        }



      }
}
