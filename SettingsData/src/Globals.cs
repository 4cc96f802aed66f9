/*
 * Acts as a static hub for the application's shared state and services. It holds the worksheet and
 * output-option managers and forwards worksheet calls to them. It wraps the
 * Properties.Settings.Default store in typed properties, many of which persist on every set
 * through SaveSettings, which PauseSavingGlobals can throttle. It reaches members of the main
 * form, found by name in Application.OpenForms, through reflection, caching each MethodInfo on
 * first use. It also owns one shared context menu whose first two items are wired in the static
 * constructor, a counted UI-disabled flag with a change event, and the install-directory paths.
 * StartWorkSheetManager and StartOutputOptionsManager must run before the worksheet and output
 * wrappers are used, and the main form must be open before any reflected call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CaldaRen;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Globalization;
using CaldaRen.EventManagers;


namespace SettingsData
{
	/// <summary>
	/// Summary description for Globals.
	/// </summary>
	public static partial class Globals
	{
        // Filenames of local versions of the template and other data stored in the shared XML files.
        public const string FilenameToolChanger = @"ToolChanger.soap";
        /// <summary>
        /// Plain file names with no directory; callers can resolve them against the install folder
        /// through GetFullPath.
        /// </summary>
        public const string FilenameToolDefaults = @"ToolDefaults.soap";
        public const string FilenameToolTypes = @"ToolTypes.soap";
        public const string FilenameLayers = @"Layers.soap";
        public const string FilenameMaterialTemplates = @"MaterialTemplates.soap";
        public const string FilenameMasterTemplatesFile = @"Templates.soap";
        public const string FilenameMachineAccessories = "OutputOptions.soap";

        // These old version files are no longer used, but are referenced during versionup
        
        public const string Filename_Pre_1_6_4_SearchStrategies = @"SearchStrategies.soap";
        /// <summary>
        /// Kept only so that version-upgrade code can find and convert the older files by these
        /// names.
        /// </summary>
        public const string Filename_Pre_1_6_4_ToolpathingTemplates = @"ToolpathingTemplates.soap";
        public const string Filename_Pre_1_4_0_ToolpathingTemplates = @"toolpathconfig.xml";
        public const string Filename_Pre_1_6_4_ToolpathingTemplatesDrill = @"DrillPointTemplates.soap";
        public const string Filename_Pre_1_6_4_ToolpathingTemplatesText = @"TextToolpathingTemplates.soap";
        public const string Filename_Pre_1_6_4_ToolpathingTemplatesFills = @"EngravingTemplates.soap";
        public const string FilenameArtCadSettings = @"ArtCAD.vec";

        #region Constants
        // ATPPropertyProvider constants
        public const string PropertyFileName = "FILENAME";
		public const string PropertyPartName = "PARTNAME";
        public const string PropertyRotationAngle = "ROTATIONANGLE";
        #endregion

        #region Variables
        /// <summary>
        /// Null until StartWorkSheetManager runs; every worksheet wrapper below dereferences it
        /// without a check, so calling one earlier throws NullReferenceException.
        /// </summary>
        public static WorksheetManager WorksheetManager;
        /// <summary>
        /// Created by StartOutputOptionsManager and set back to null by EndOutputOptionsManager, so
        /// it is non-null only between those two calls.
        /// </summary>
        public static OutputOptionsManager OutputOptionsManager;
		/// <summary>
		/// Starts at DateTime.MinValue, so the difference from DateTime.Now is huge and the first
		/// SaveSettings call passes the two-second test even while saving is paused.
		/// </summary>
		private static DateTime sLastSaveTime = DateTime.MinValue;
        /// <summary>
        /// Gate for MergeToDefaultLayer: while it is false, that getter returns false whatever the
        /// stored setting says. It is written only through SpecialLayerHandlingDuringATP and is
        /// never persisted.
        /// </summary>
        private static bool t_MergeToDefaultLayer = false;
        private static bool t_PauseSavingGlobals = false;
        /// <summary>
        /// Public delegate fields rather than events, so any code holding Globals can replace or
        /// invoke the whole handler list directly.
        /// </summary>
        public static EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<Material>> NewMaterial;
        public static EventHandler<CaldaRen.DelegateTypes.ValueChangingEventArgs<KeyValuePair<int, Material>>> MaterialChanging;
        /// <summary>
        /// Lazily filled cache for ToolShopDir; once set it is never recomputed for the life of the
        /// process.
        /// </summary>
        private static string mt_ToolShopDir;
        private static int t_DisplayWorkSheetCount;
        private static double t_DisplayWorkSheetGap;
        private static double mouseWorldXCoordinate;
        private static double mouseWorldYCoordinate;
        private static double mouseWorldZCoordinate;
        /// <summary>
        /// Zero means not yet measured; the DPI getter fills it on first read.
        /// </summary>
        private static float dpi;
        /// <summary>
        /// Cache for GetMdiParentType; it stays null until the main form has been found.
        /// </summary>
        private static Type mt_MdiParentType;
        private static MethodInfo mi_Execute;
        private static MethodInfo mi_ActivateSelect;
        private static Form mp;
        /// <summary>
        /// Created at type initialisation; the static constructor puts Finish at index 0 and Cancel
        /// at index 1, and several members below address those two items by index.
        /// </summary>
        private static ContextMenuStrip cm_contextMenu = new ContextMenuStrip();
        private static Type mi_MainInterface;
        /// <summary>
        /// Caches for the two number formats; each is built once, from the culture current at its
        /// first read.
        /// </summary>
        private static NumberFormatInfo mnf_NumThousands;
        private static NumberFormatInfo mnf_NumNoThousands;
        /// <summary>
        /// The three flags below are plain shared storage; setting them raises no event and
        /// triggers no save.
        /// </summary>
        private static bool m_isManualNesting;
        private static bool m_isSelect;
        private static bool m_isMouseRotation;

        /// <summary>
        /// Pausing does not stop saving outright: SaveSettings still writes when more than two
        /// seconds have passed since the last save. Setting this to false flushes pending changes
        /// at once through SaveSettings.
        /// </summary>
        public static bool PauseSavingGlobals
        {
            get { return t_PauseSavingGlobals; }
            set
            {
                t_PauseSavingGlobals = value;
                if (!value) SaveSettings();
            }
        }
        #endregion

        /// <summary>
        /// The order of the two Add calls fixes Finish at index 0 and Cancel at index 1;
        /// ContextMenu_Opening and the ContextMenuFinish/Cancel properties rely on those positions.
        /// Items added later by AddContextMenuItems are appended after them.
        /// </summary>
        static Globals()
        {
            // Each item's Tag holds the command string that its click handler sends; while a Tag
            // is null, the Opening handler disables that item.
            cm_contextMenu.Items.Add("Finish", null, new EventHandler(AddedItem_Click));
            cm_contextMenu.Items.Add("Cancel", null, new EventHandler(AddedSelectItem_Click));
            cm_contextMenu.Opening += new CancelEventHandler(ContextMenu_Opening);
            // Closed fires however the menu is dismissed, by a click or by clicking away, so the
            // form receives a "SELECT" command on every close.
            cm_contextMenu.Closed += new ToolStripDropDownClosedEventHandler(MdiParent_TI_Closed);
        }

        /// <summary>
        /// Culture fix and perhaps others
        /// </summary>
        public static void SetCulture()
        {
            // Only the calling thread changes; other threads keep their own cultures. With the
            // invariant culture, numbers format and parse with "." as the decimal separator, so
            // "1.5" reads as one and a half.
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        }
        
        public static void Startup()
        { 
            // Startup only resets the working directory to the install folder; the managers are
            // started separately.
            ResetCurrentDirectory();
        }

        /// <summary>
        /// Attempts to load existing region or material or material set data 
        /// from XML files under the user's shop data folder.
        /// </summary>
        /// <returns>Boolean value indicating whether the data loaded correctly.</returns>
        public static bool StartWorkSheetManager()
        {
            // Starts true so that a call made when a manager already exists reports success
            // without reloading anything.
            bool isSuccess = true;

            if (WorksheetManager == null)
            {
                //sheet data will be empty if loading fails or this is the first instantiation of the manager. 
                // its up to the calling method to handle the failure appropriately.
                WorksheetManager = new WorksheetManager(out isSuccess);
            }

            return isSuccess;
        }

        /// <summary>
        /// Releases the manager but leaves the field set, so a later StartWorkSheetManager call
        /// sees it non-null and returns true without creating a new one.
        /// </summary>
        public static void EndWorkSheetManager() { if (WorksheetManager != null) WorksheetManager.Release(); }

        public static void StartOutputOptionsManager()
        { if (OutputOptionsManager == null) OutputOptionsManager = new OutputOptionsManager(OutputOptionsManager.ReadSettings()); }

        public static void EndOutputOptionsManager()
        {
            if(OutputOptionsManager != null)
            {
                // Writes the current options back before dropping the reference, so options
                // changed since start are persisted before the manager goes away.
                OutputOptionsManager.SaveSettings(OutputOptionsManager.GetOptions());
                OutputOptionsManager = null;
            }
        }

        /// <summary>
        /// Delegates entirely to MouseSimulator.RefreshCursor.
        /// </summary>
        public static void RefreshCursor() { MouseSimulator.RefreshCursor(); }
		
        #region Settings
		/// <summary>
		/// Save settings unless saving is paused and the last save
		/// was less than 2 seconds ago.
		/// </summary>
		public static void SaveSettings()
		{
            // With saving not paused, every call saves. With it paused, and a last save at
            // 10:00:00, a call at 10:00:01.5 is 1.5 s later and skipped, while one at 10:00:03 is
            // 3 s later, so it saves and restamps the time. Skipped changes stay in memory until a
            // later save.
            if (!PauseSavingGlobals || (DateTime.Now - sLastSaveTime).TotalSeconds > 2.0)
			{
				sLastSaveTime = DateTime.Now;
				SettingsData.Properties.Settings.Default.Save();
			}
		}
        #endregion

        #region ToolShopInterface Members
       
        /// <summary>
        /// Finds the interface named "IToolShop" on the main form's concrete type and caches it. It
        /// stays null while the form is closed or does not implement that interface, and is looked
        /// up again on the next read.
        /// </summary>
        public static Type MainInterface
        {
           get
           {
              if (mi_MainInterface == null)
              { 
                 // GetMdiParentType returns null while the form is not open; the resulting
                 // NullReferenceException is absorbed by the empty catch, leaving the cache null.
                 try { mi_MainInterface = GetMdiParentType().GetInterface("IToolShop"); }
                 catch { }
              }
              return mi_MainInterface;
           }
        }

		#region Method Refs

		#region ModuleExists
		private static MethodInfo mi_ModuleExists;
		/// <summary>
		/// Each MethodInfo property below follows the same pattern: look up a public instance
		/// method by exact name on MainInterface, cache it, and on any failure leave the cache null
		/// so the next access retries. The public wrappers then invoke the method on MdiParent, so
		/// a failed lookup surfaces there as a NullReferenceException.
		/// </summary>
		private static MethodInfo ModuleExistsMethod
		{
			get
			{
				if (mi_ModuleExists == null)
				{
					// The method searched for is "MainObjects_Contains", not a name matching this
					// property; a rename on the interface leaves this lookup null.
					try { mi_ModuleExists = MainInterface.GetMethod("MainObjects_Contains", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_ModuleExists;
			}
		}
		#endregion

		#region ModuleForm
		private static MethodInfo mi_ModuleForm;
		private static MethodInfo ModuleFormMethod
		{
			get
			{
				if (mi_ModuleForm == null)
				{
					// Resolves "MainObjects_Value", which ModuleForm calls with a module name to
					// get back the matching object.
					try { mi_ModuleForm = MainInterface.GetMethod("MainObjects_Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_ModuleForm;
			}
		}
		#endregion

		#region ShowStatusText
		private static MethodInfo mi_ShowStatusText;
		private static MethodInfo ShowStatusTextMethod
		{
			get
			{
				if (mi_ShowStatusText == null)
				{
					// Used only by ShowStatusText, which marshals the call onto the form's thread.
					try { mi_ShowStatusText = MainInterface.GetMethod("ShowStatusText", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_ShowStatusText;
			}
		}
		#endregion

		#region IsForceExit
		private static MethodInfo mi_IsForceExit;
		private static MethodInfo IsForceExitMethod
		{
			get
			{
				if (mi_IsForceExit == null)
				{
					// The reflected method's result is unboxed to bool in IsForceExit, so it must
					// return a bool.
					try { mi_IsForceExit = MainInterface.GetMethod("IsForceExit", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_IsForceExit;
			}
		}
		#endregion

		#region ShowErrorForm
		private static MethodInfo mi_ShowErrorForm;
		private static MethodInfo ShowErrorFormMethod
		{
			get
			{
				if (mi_ShowErrorForm == null)
				{
					// There are two separate error-form methods: this one takes message and
					// caption, and the next one also takes the exception.
					try { mi_ShowErrorForm = MainInterface.GetMethod("ShowErrorForm", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_ShowErrorForm;
			}
		}
		#endregion

		#region ShowErrorFormWithException
		private static MethodInfo mi_ShowErrorFormWithException;
		private static MethodInfo ShowErrorFormWithExceptionMethod
		{
			get
			{
				if (mi_ShowErrorFormWithException == null)
				{
					try { mi_ShowErrorFormWithException = MainInterface.GetMethod("ShowErrorFormWithException", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_ShowErrorFormWithException;
			}
		}
		#endregion

		#region GetAtsParserBackgroundWorker
		private static MethodInfo mi_GetAtsParserBackgroundWorker;
		/// <summary>
		/// Despite its name this is a MethodInfo property; the public GetATSParserBackgroundWorker
		/// method invokes it and casts the result.
		/// </summary>
		private static MethodInfo GetAtsParserBackgroundWorker
		{
			get
			{
				if (mi_GetAtsParserBackgroundWorker == null)
				{
					try {mi_GetAtsParserBackgroundWorker = MainInterface.GetMethod("GetATSParserBackgroundWorker", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_GetAtsParserBackgroundWorker;
			}
		}
		#endregion

		#region GetJobLayers
		private static MethodInfo mi_GetJobLayers;
		private static MethodInfo GetJobLayersMethod
		{
			get
			{
				if (mi_GetJobLayers == null)
				{
					// GetJobLayers casts the invoked result to IList<string>; a non-null result of
					// another type causes InvalidCastException there.
					try {mi_GetJobLayers = MainInterface.GetMethod("GetJobLayers", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_GetJobLayers;
			}
		}
		#endregion

		#region SetPrintDialogTitle
		private static MethodInfo mi_SetPrintDialogTitle;
		private static MethodInfo SetPrintDialogTitleMethod
		{
			get
			{
				if (mi_SetPrintDialogTitle == null)
				{
					try {mi_SetPrintDialogTitle = MainInterface.GetMethod("SetPrintDialogTitle", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_SetPrintDialogTitle;
			}
		}
		#endregion

		#region SaveToolShopProperties
		private static MethodInfo mi_SaveToolShopProperties;
		private static MethodInfo SaveToolShopPropertiesMethod
		{
			get
			{
				if (mi_SaveToolShopProperties == null)
				{
					try {mi_SaveToolShopProperties = MainInterface.GetMethod("SaveToolShopProperties", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_SaveToolShopProperties;
			}
		}
		#endregion

		#region GetCustomToolbar
		private static MethodInfo mi_GetCustomToolbar;
		private static MethodInfo GetCustomToolbarMethod
		{
			get
			{
				if (mi_GetCustomToolbar == null)
				{
					// The toolbar and tool-strip-panel lookups give callers direct access to
					// main-window controls owned by the form.
					try {mi_GetCustomToolbar = MainInterface.GetMethod("GetCustomToolbar", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_GetCustomToolbar;
			}
		}
		#endregion

		#region GetMainToolStripPanel
		private static MethodInfo mi_GetMainToolStripPanel;
		private static MethodInfo GetMainToolStripPanelMethod
		{
			get
			{
				if (mi_GetMainToolStripPanel == null)
				{
					try {mi_GetMainToolStripPanel = MainInterface.GetMethod("GetMainToolStripPanel", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
					catch {}
				}
				return mi_GetMainToolStripPanel;
			}
		}
		#endregion

		#region ShowSelectionInformation
        private static MethodInfo mi_ShowSelectionInformation;
        private static MethodInfo ShowSelectionInformationMethod
        {
            get
            {
                if (mi_ShowSelectionInformation == null)
                {
                    // The interface member looked up is "ShowSelectionInfo", shorter than the
                    // property and wrapper names.
                    try { mi_ShowSelectionInformation = MainInterface.GetMethod("ShowSelectionInfo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod); }
                    catch { }
                }
                return mi_ShowSelectionInformation;
            }
        }
        #endregion

		#region NestRpt Properties
		/// <summary>
		/// Unlike the cached MethodInfo properties, each NstRpt accessor re-resolves the interface
		/// property by name on every get and set. A missing property or accessor throws
		/// NullReferenceException, and the value is passed straight through with a cast.
		/// </summary>
		public static string NstRptSaveFile
		{
			get
			{
				return (string) MainInterface.GetProperty("NstRptSaveFile").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptSaveFile").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		public static PaperSize NstRptPrintSize
		{
			get
			{
				return (PaperSize) MainInterface.GetProperty("NstRptPrintSize").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptPrintSize").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		public static bool NstRptLandScape
		{
			get
			{
				// Unboxing to bool throws NullReferenceException if the reflected getter returns
				// null; the int and Color properties below behave the same.
				return (bool) MainInterface.GetProperty("NstRptLandScape").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptLandScape").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		public static string NstRptPrinterName
		{
			get
			{
				return (string) MainInterface.GetProperty("NstRptPrinterName").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptPrinterName").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		public static PaperSource NstRptPrintSource
		{
			get
			{
				return (PaperSource) MainInterface.GetProperty("NstRptPrintSource").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptPrintSource").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		public static int NstRptLineWidth
		{
			get
			{
				return (int) MainInterface.GetProperty("NstRptLineWidth").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptLineWidth").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		public static Color NstRptLineColor
		{
			get
			{
				return (Color) MainInterface.GetProperty("NstRptLineColor").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptLineColor").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		public static bool NstRptShowPartFilenames
		{
			get
			{
				return (bool) MainInterface.GetProperty("NstRptShowPartFilenames").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("NstRptShowPartFilenames").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		#endregion

		#region LayerSnapshot Properties
		/// <summary>
		/// Same uncached reflection pattern as the NstRpt properties, reading and writing a
		/// directory string held by the main form.
		/// </summary>
		public static string LayerSnapshotDirectory
		{
			get
			{
				return (string) MainInterface.GetProperty("LayerSnapshotDirectory").GetGetMethod().Invoke(MdiParent, null);
			}
			set
			{
				MainInterface.GetProperty("LayerSnapshotDirectory").GetSetMethod().Invoke(MdiParent, new object[]{value});
			}
		}
		#endregion

		#endregion

		#region Props
		/// <summary>
		/// Every read makes a reflected ModuleExists call, so it throws if the main form is not
		/// open; the module key is a fixed string.
		/// </summary>
		public static bool IsATPLoaded
		{
			get
			{
				return ModuleExists("SYSARTATP");
			}
		}
		/// <summary>
		/// Plain shared flags; nothing happens on set beyond storing the value.
		/// </summary>
		public static bool IsManualNesting
		{
			get{ return m_isManualNesting;}
			set{ m_isManualNesting = value; }
		}
		public static bool IsSelect
		{
			get{ return m_isSelect;}
			set{ m_isSelect = value;}
		}
		public static bool IsMouseRotation
		{
			get{ return m_isMouseRotation;}
			set{ m_isMouseRotation = value;}
		}

		#endregion

		#region Methods

		#region Status Text
		/// <summary>
		/// Control.Invoke runs the delegate on the form's UI thread and blocks the caller until it
		/// finishes, so this can be called from a worker thread. If MdiParent is null it throws
		/// before any marshaling.
		/// </summary>
		public static void ShowStatusText(string statusText)
		{
			MdiParent.Invoke(new ThreadStart(delegate{ShowStatusTextMethod.Invoke(MdiParent, new object[]{statusText});}));
		}
		#endregion

		#region IsForceExit
		public static bool IsForceExit()
		{
			// Invoked directly on the calling thread with no marshaling.
			return (bool) IsForceExitMethod.Invoke(MdiParent, null);
		}
		#endregion

		#region ShowErrorForm
		public static void ShowErrorForm(string message, string caption)
		{
			// The two error-form wrappers do not marshal: called from a worker thread, they run
			// the form's method on that worker thread.
			ShowErrorFormMethod.Invoke(MdiParent, new object[]{message, caption});
		}
		#endregion

		#region ShowErrorFormWithException
		public static void ShowErrorFormWithException(string message, string caption, Exception e)
		{
			ShowErrorFormWithExceptionMethod.Invoke(MdiParent, new object[]{message, caption, e});
		}
		#endregion

		#region GetAtssParserBackgroundWorker
		public static System.ComponentModel.BackgroundWorker GetATSParserBackgroundWorker()
		{
			// Returns the main form's worker object itself, so callers share it rather than
			// receiving a copy.
			return	(System.ComponentModel.BackgroundWorker) GetAtsParserBackgroundWorker.Invoke(MdiParent, null);
		}
		#endregion

		#region GetJobLayers
		public static System.Collections.Generic.IList<string> GetJobLayers()
		{
			return	(System.Collections.Generic.IList<string>) GetJobLayersMethod.Invoke(MdiParent, null);
		}
		#endregion

		#region SetPrintDialogTitle
		public static void SetPrintDialogTitle(string title)
		{
			SetPrintDialogTitleMethod.Invoke(MdiParent, new object[]{title});
		}
		#endregion

		#region SaveToolShopProperties
		public static void SaveToolShopProperties()
		{
			SaveToolShopPropertiesMethod.Invoke(MdiParent, null);
		}
		#endregion

		#region GetCustomToolbar
		public static ToolStrip GetCustomToolbar()
		{
			return (ToolStrip) GetCustomToolbarMethod.Invoke(MdiParent, null);
		}
		#endregion

		#region GetMainToolStripPanel
		public static ToolStripPanel GetMainToolStripPanel()
		{
			return (ToolStripPanel) GetMainToolStripPanelMethod.Invoke(MdiParent, null);
		}
		#endregion

		#region ShowSelectionInformation
        public static void ShowSelectionInformation(double x, double y, double z)
        {
            // Marshaled like ShowStatusText; x, y and z are boxed into the argument array and the
            // call blocks until the UI thread has run it.
            MdiParent.Invoke(new ThreadStart(delegate { ShowSelectionInformationMethod.Invoke(MdiParent, new object[] { x, y, z }); }));
        }

        /// <summary>
        /// Asks the main form whether a module is registered under this name; the result is unboxed
        /// to bool.
        /// </summary>
        public static bool ModuleExists(string moduleName)
        {
           return (bool) ModuleExistsMethod.Invoke(MdiParent, new object[]{moduleName});
        }

        public static object ModuleForm(string moduleName)
        {
           // Returns the raw object registered under the name, or whatever the form's method
           // returns when the name is absent; callers must cast it themselves.
           return ModuleFormMethod.Invoke(MdiParent, new object[]{moduleName});
        }
        #endregion
        #endregion

        #endregion

        #region Form & Assembly Refs and Methods

        /// <summary>
        /// Looks the form up by its Name, "FormMain", in Application.OpenForms. While no such form
        /// is open it returns null and tries again on the next read; once found, the reference is
        /// cached and never refreshed.
        /// </summary>
        public static Form MdiParent
        {
           get
           {
              if (mp == null)
              { 
                 try { mp = Application.OpenForms["FormMain"]; }
                 catch { }
              }
              return mp;
           }
        }

        private static Type GetMdiParentType()
        {
            // Caches the concrete runtime type of the form, not the declared Form type, so methods
            // defined only on the main form class can be found.
            if (mt_MdiParentType == null && MdiParent != null)
            {
                mt_MdiParentType = MdiParent.GetType();
            }
            return mt_MdiParentType;
        }
        
      /// <summary>
      /// Looked up on the concrete form type rather than on MainInterface. No try/catch here, so
      /// reading it before the main form is open throws NullReferenceException from
      /// GetMdiParentType.
      /// </summary>
      public static MethodInfo Execute
		{
			get
			{
				if (mi_Execute == null)
					mi_Execute = GetMdiParentType().GetMethod("Execute", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
				return mi_Execute;
			}
		}

		public static object ExecuteMdiParent(string parameters)
		{
			// Sends one command string to the form's Execute method and returns its result
			// unchanged.
			return Execute.Invoke(MdiParent, new object[] { parameters });
		}
   
      /// <summary>
      /// Appends each argument's ToString() with no separator: command "ZOOM" with args 2 and "x"
      /// sends "ZOOM2x". A null argument throws NullReferenceException before anything is sent.
      /// </summary>
      public static object ExecuteMdiParent(string command, params object[] args)
      {
         foreach (object o in args)
            command += o.ToString();
         return Execute.Invoke(MdiParent, new object[] { command });
      }
        #region InvokeEx
        /// <summary>
        /// Invokes on MdiParent
        /// </summary>
        /// <param name="method">delegate method</param>
        /// <param name="parameters">the method parameters if any</param>
        /// <returns>delegate method return value or null if none</returns>
        public static object InvokeExMdiParent(Delegate method, params object[] parameters)
        {
            // Check if the set active property is called from the UI thread or background thread
            return InvokeEx(MdiParent, method, parameters);
        }

        /// <summary>
        /// Does an Invoke and makes sure the thrown exception is handled in the calling thread
        /// instead of the thread that contains the "target" control 
        /// </summary>
        /// <param name="target">the control calling Invoke</param>
        /// <param name="method">the delegate to execute under Invoke</param>
        /// <param name="parameters">delegate paramater (can be zero)</param>
        /// <returns>The return value of the delegate if any</returns>
        public static object InvokeEx(Control target, Delegate method, params object[] parameters)
        {
            // Written inside the delegate on the UI thread and read here afterwards; Invoke is
            // synchronous, so the value is set before it is returned.
            object retVal = null;

            // Use Invoke to invoke the method on the window thread
            // The hack is to catch all the exceptions and re-throw the ones that matter in 
            // the calling thread so that they can be handled in the calling thread 
            // instaed of the window thread.
            // Otherwise if an exception is not handled here then the application will just crash
            // in the background thread.
            Exception _exception = null;
            // Control.Invoke blocks until the delegate has finished on the thread that owns
            // target, so both retVal and _exception are settled when it returns.
            target.Invoke(new ThreadStart(delegate
            {
                try
                {
                    // Calls through MethodInfo.Invoke rather than calling the delegate, so an
                    // exception thrown by the method arrives wrapped in a
                    // TargetInvocationException whose InnerException holds the original.
                    retVal = method.Method.Invoke(method.Target, parameters);
                }
                catch (Exception e)
                {
                    // Catching here keeps the exception from escaping on the UI thread; it is
                    // stored and then raised on the calling thread below.
                    _exception = e;
                }
            }));

            // Rethrowing here makes the failure surface to the caller of InvokeEx instead of on
            // the target control's thread.
            if (_exception != null)
                throw _exception;

            return retVal;
        }
        #endregion
        #region ShowLayerManager
        /// <summary>
        /// Shows the layer list in ToolShop
        /// </summary>
        /// <param name="showImportOnly">true to show layers with entities on them only</param>
        public static void ShowLayerManager(bool showImportOnly)
		{
            // Builds the command text, for example "SELECT:SHOWLAYERMANAGER 1" when showImportOnly
            // is true and "... 0" when false.
            Execute.Invoke(MdiParent, new object[] { String.Format("SELECT:SHOWLAYERMANAGER {0}", (showImportOnly ? 1 : 0)) });
        }
        #endregion
        
        /// <summary>
        /// Cached like Execute and with the same precondition: the main form must be open, or
        /// GetMdiParentType returns null and the lookup throws.
        /// </summary>
        public static MethodInfo ActivateSelect
        {
           get
           {
              if (mi_ActivateSelect == null)
                 mi_ActivateSelect = GetMdiParentType().GetMethod("ActivateSelect", BindingFlags.Public | BindingFlags.Instance | BindingFlags.InvokeMethod);
              return mi_ActivateSelect;
           }
        }

        #region Assembly Attribute Accessors

        /// <summary>
        /// Taken from the running executable's file name, not from an attribute: "Shop.exe" gives
        /// "Shop".
        /// </summary>
        public static string AssemblyTitle
        {
            get
            {
                return Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            }
        }
        
        /// <summary>
        /// Uses the executing assembly, which is this settings library, so it can differ from
        /// FileVersion, which reads the executable's file version resource.
        /// </summary>
        public static string AssemblyVersion
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }

        /// <summary>
        /// FileVersion comes from the executable's version resource and can be null when that
        /// resource has no file version.
        /// </summary>
        public static string FileVersion
        {
            get
            {
                return FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion;
            }
        }

        public static string AssemblyDescription
        {
            get
            {
                // Get all Description attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                // If there aren't any Description attributes, return an empty string
                if (attributes.Length == 0) 
                    return String.Empty;
                // If there is a Description attribute, return its value
                return ((AssemblyDescriptionAttribute)attributes[0]).Description;
            }
        }

        /// <summary>
        /// When both a particular installer file and installer directory exist on the machine, a
        /// fixed product string is returned and the attribute is not read.
        /// </summary>
        public static string AssemblyProduct
        {
            get
            {
                // Get all Product attributes on this assembly
                if (File.Exists(@"c:\atsinstaller\tcsysteminfo.ini") && Directory.Exists(@"c:\atsinstaller\allmachines\ats2k"))
                    return "Art (obnevo) Version";
                // Fallback path: the product attribute of this library's assembly, or an empty
                // string when there is none.
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                // If there aren't any Product attributes, return an empty string
                if (attributes.Length == 0) 
                    return String.Empty;
                // If there is a Product attribute, return its value
                return ((AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        public static string AssemblyCopyright
        {
            get
            {
                // Get all Copyright attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
                // If there aren't any Copyright attributes, return an empty string
                if (attributes.Length == 0)
                    return String.Empty;
                // If there is a Copyright attribute, return its value
                return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
            }
        }

        public static string AssemblyCompany
        {
            get
            {
                // Get all Company attributes on this assembly
                object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                // If there aren't any Company attributes, return an empty string
                if (attributes.Length == 0)
                    return String.Empty;
                // If there is a Company attribute, return its value
                return ((AssemblyCompanyAttribute)attributes[0]).Company;
            }
        }
        #endregion

        #region MdiParent event handlers
        /// <summary>
        /// Runs on every close of the shared menu, by item click or by dismissal, and sends the
        /// "SELECT" command to the main form.
        /// </summary>
        static void MdiParent_TI_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
			Execute.Invoke(MdiParent, new object[] { "SELECT" });
        }

        /// <summary>
        /// Fixes only items 0 and 1: each is enabled exactly when its Tag holds a command. Items
        /// added later keep whatever Enabled state callers gave them.
        /// </summary>
        static void ContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Enable just menu items with commands
            cm_contextMenu.Items[0].Enabled = (cm_contextMenu.Items[0].Tag != null);
            cm_contextMenu.Items[1].Enabled = (cm_contextMenu.Items[1].Tag != null);
            // Clears any cancel set by an earlier Opening handler, so the menu opens.
            e.Cancel = false;
        }

        /// <summary>
        /// Wired only to the Finish item. It sends the Tag, turned into text by String.Format, as
        /// an Execute command; with a null Tag nothing happens.
        /// </summary>
        static void AddedItem_Click(object sender, EventArgs e)
        {
            if (Execute != null)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                if( item.Tag != null)
                    Execute.Invoke(MdiParent, new object[] { String.Format("{0}",item.Tag) });
            }    
        }

        /// <summary>
        /// Wired only to the Cancel item. Both reflected methods must resolve; then the Tag command
        /// runs first and ActivateSelect second, so the form returns to selection after that
        /// command.
        /// </summary>
        static void AddedSelectItem_Click(object sender, EventArgs e)
        {
            if (Execute != null && ActivateSelect != null)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                if (item.Tag != null)
                {
                    Execute.Invoke(MdiParent, new object[] { String.Format("{0}", item.Tag) });
                    ActivateSelect.Invoke(MdiParent, null);
                }
            }
        }

        /// <summary>
        /// Appends after Finish and Cancel, so indices 0 and 1 keep their meaning for the
        /// properties and the Opening handler.
        /// </summary>
        public static void AddContextMenuItems(ToolStripItem[] items)
        {
            if (items == null)
                throw new ArgumentNullException("ToolStripItem[] items is null");
            cm_contextMenu.Items.AddRange(items);
        }

        /// <summary>
        /// IndexOf returns -1 when menuitem is not in the shared menu, and the indexer then throws
        /// ArgumentOutOfRangeException; an item that is not a ToolStripMenuItem makes the cast
        /// throw InvalidCastException. The two methods below share both cases.
        /// </summary>
        public static void AddDropDownContextMenuItems(ToolStripItem menuitem, ToolStripItem[] items)
        {
            int pos = cm_contextMenu.Items.IndexOf(menuitem);
            ((ToolStripMenuItem)cm_contextMenu.Items[pos]).DropDownItems.AddRange(items);
        }

        public static void AddDropDownContextMenuItem(ToolStripItem menuitem, ToolStripItem item)
        {
            int pos = cm_contextMenu.Items.IndexOf(menuitem);
            ((ToolStripMenuItem)cm_contextMenu.Items[pos]).DropDownItems.Add(item);
        }

        public static void ClearDropDownContextMenuItems(ToolStripItem menuitem)
        {
            int pos = cm_contextMenu.Items.IndexOf(menuitem);
            ((ToolStripMenuItem)cm_contextMenu.Items[pos]).DropDownItems.Clear();
        }

        /// <summary>
        /// Removes each given item from the shared menu; the null check covers only the array, not
        /// its elements.
        /// </summary>
        public static void RemoveContextMenuItems(ToolStripItem[] items)
        {
            if (items == null)
                throw new ArgumentNullException("ToolStripItem[] items is null");
            foreach (ToolStripItem item in items)
                cm_contextMenu.Items.Remove(item);
        }

        public static void ShowContextMenu(Point p)
        {
            // ContextMenuStrip.Show(Point) takes screen coordinates, so callers must convert from
            // client coordinates first.
            cm_contextMenu.Show(p);
        }

        /// <summary>
        /// Index 0 is the Finish item added in the static constructor; these properties read and
        /// write its label.
        /// </summary>
        public static string ContextMenuFinishText
        {
            get
            {
                return cm_contextMenu.Items[0].Text;
            }
            set
            {
                cm_contextMenu.Items[0].Text = value;
            }
        }
        /// <summary>
        /// The command sent when Finish is clicked. Setting it to null also disables Finish the
        /// next time the menu opens.
        /// </summary>
        public static string ContextMenuFinishCommand
        {
            get
            {
                return (string)cm_contextMenu.Items[0].Tag;
            }
            set
            {
                cm_contextMenu.Items[0].Tag = value;
            }
        }

        public static string ContextMenuCancelText
        {
            get
            {
                return cm_contextMenu.Items[1].Text;
            }
            set
            {
                cm_contextMenu.Items[1].Text = value;
            }
        }
        /// <summary>
        /// As for the Finish command: a null value disables Cancel on the next opening, and a
        /// non-null one is executed and then followed by ActivateSelect.
        /// </summary>
        public static string ContextMenuCancelCommand
        {
            get
            {
                return (string)cm_contextMenu.Items[1].Tag;
            }
            set
            {
                cm_contextMenu.Items[1].Tag = value;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the item is not in the menu, since IndexOf gives
        /// -1. For items 0 and 1 the value is overwritten by ContextMenu_Opening whenever the menu
        /// opens.
        /// </summary>
        public static void EnableContextMenuItem(ToolStripItem item, bool IsEnabled)
        {
            int pos = cm_contextMenu.Items.IndexOf(item);
            cm_contextMenu.Items[pos].Enabled = IsEnabled;
        }
        #endregion

        #region Directory Properties and Functions
        /// <summary>
        /// ToolShopDir ends in a separator, so Path.Combine simply appends the file name, as in
        /// ToolShopDir plus "Layers.soap".
        /// </summary>
        public static string GetFullPath(string filename) { return Path.Combine(ToolShopDir, filename); }

        public static string ToolShopDir 
		{get
            {
                // Directory of the entry executable plus one trailing separator, computed once and
                // cached.
                if(mt_ToolShopDir==null) mt_ToolShopDir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)+Path.DirectorySeparatorChar;
                return mt_ToolShopDir;
            }
		}

        /// <summary>
        /// Each subfolder path is rebuilt on every read from the cached ToolShopDir; nothing checks
        /// that the folder exists.
        /// </summary>
        public static string FontsDir {get{ return Path.Combine(ToolShopDir,"Fonts");}}
        public static string DriversDir { get { return Path.Combine(ToolShopDir, "External_Drivers"); } }
        public static string DesignerTemplatesDir { get { return Path.Combine(ToolShopDir, "DesignerTemplates"); } }
        public static string SystemDriversDir { get { return Path.Combine(ToolShopDir, "External_Drivers/Post_Processors"); } }
        public static string UserDir {get{return Path.Combine(ToolShopDir,@"User_Data\VelvotoMay2008");}} 

        /// <summary>
        /// Changes the working directory of the whole process, not just the calling thread, so
        /// relative paths everywhere then resolve against the install folder.
        /// </summary>
        public static void ResetCurrentDirectory()
        {
            Directory.SetCurrentDirectory(ToolShopDir);
            Environment.CurrentDirectory = ToolShopDir;
        }
        #endregion
        #endregion

        #region Worksheet Size, Thickness and Material properties

        #region Display Properties
		/// <summary>
		/// Plain static storage with no save and no notification; the Category, Bindable and
		/// Description attributes only describe the property to designers and property grids.
		/// </summary>
		[Category("Work"),Bindable(true),Description("Display WorkSheet count.")]
		public static int DisplayWorkSheetCount { get { return t_DisplayWorkSheetCount; } set { t_DisplayWorkSheetCount = value; } }

		[Category("Work"),Bindable(true),Description("Display WorkSheet gap.")]
        public static double DisplayWorkSheetGap { get { return t_DisplayWorkSheetGap; } set { t_DisplayWorkSheetGap = value; } }
        #endregion
        
        #region single Worksheet Get/Set
        /// <summary>
        /// Keeps input order and silently skips ids with no material, so the result can be shorter
        /// than the input. A null id list throws NullReferenceException.
        /// </summary>
        public static IList<Material> GetMaterials(IList<int> MaterialIDs)
        {
            IList<Material> mats = new List<Material>();
            Material m;
            foreach (int id in MaterialIDs)
                if((m = GetWorkSheetMaterial(id)) != null)
                    mats.Add(m);
            return mats;
        }

        /// <summary>
        /// Handles only PrintRange.AllPages, every sheet, and CurrentPage, the sheet in WorkSheet;
        /// any other range, such as Selection, returns an empty list.
        /// </summary>
        public static IList<Material> GetMaterials(PrintRange pr)
        {
            IList<Material> mats = new List<Material>();
            Material m;
            if(pr == PrintRange.AllPages)
            {
                foreach (int id in GetWorkSheets())
                    if ((m = GetWorkSheetMaterial(id)) != null)
                        mats.Add(m);
                
            }
            else if(pr == PrintRange.CurrentPage)
            {
                if ((m = GetWorkSheetMaterial(WorkSheet)) != null)
                    mats.Add(m);
            }

            return mats;
        }

        /// <summary>
        /// The index advances only when nothing is removed. For [A remnant, B, C remnant]: i=0
        /// removes A leaving [B, C]; i=0 keeps B and moves to 1; i=1 removes C, leaving [B].
        /// </summary>
        public static IList<Material> GetMaterialsNotRemnant(PrintRange pr)
        {
            IList<Material> mats = GetMaterials(pr);
            for (int i = 0; i < mats.Count;)
                if (mats[i].IsRemnant)
                    mats.RemoveAt(i);
                else i++;
            return mats;
        }

        /// <summary>
        /// Mirror of the loop above, keeping remnants only: for [A remnant, B] it removes B and
        /// returns [A].
        /// </summary>
        public static IList<Material> GetMaterialRemnants(PrintRange pr)
        {
            IList<Material> mats = GetMaterials(pr);
            for (int i = 0; i < mats.Count;)
                if (mats[i].IsRemnant)
                    i++;
                else
                    mats.RemoveAt(i);
            return mats;
        }

        /// <summary>
        /// Ids come out in the same order as the materials given; duplicates are kept.
        /// </summary>
        public static IList<int> GetMaterialIDs(IList<Material> materials)
        {
            IList<int> ids = new List<int>();
            foreach (Material m in materials)
                ids.Add(m.Id);
            return ids;
        }

        /// <summary>
        /// Same as the pair GetMaterials(pr) and GetMaterialIDs(list), in one pass.
        /// </summary>
        public static IList<int> GetMaterialIDs(PrintRange pr)
        {
            IList<int> ids = new List<int>();
            foreach (Material m in GetMaterials(pr))
                ids.Add(m.Id);
            return ids;
        }

        /// <summary>
        /// From here on each worksheet method is a one-line pass-through to WorksheetManager, so
        /// they share its behaviour and all throw NullReferenceException before
        /// StartWorkSheetManager has run.
        /// </summary>
        public static Material GetWorkSheetMaterial()
		{	
			return WorksheetManager.GetWorkSheetMaterial();
		}

        public static IEnumerable<Material> GetWorkSheetMaterials()
        {
            return WorksheetManager.GetWorkSheetMaterials();
        }

		public static Material GetWorkSheetMaterial(int sheetNo)
		{
			return WorksheetManager.GetWorkSheetMaterial(sheetNo);
		}

		public static void SetWorkSheetMaterial(Material material) { WorksheetManager.SetWorkSheetMaterial(material); }

		public static void SetWorkSheetMaterial(int sheetNo, Material material)
		{ WorksheetManager.SetWorkSheetMaterial(sheetNo, material); }

		/// <summary>
		/// Current sheet number; the setter hands the number to the manager, and any range checking
		/// happens there.
		/// </summary>
		[Category("Work"),Bindable(true),Description("Current WorkSheet.")]
		public static int WorkSheet { get { return WorksheetManager.WorkSheet; } set { WorksheetManager.WorkSheet = value; } }

		public static int GetNextWorkSheet(int currentWorkSheet) { return WorksheetManager.GetNextWorkSheet(currentWorkSheet); }

		/// <summary>
		/// The list of unsuitable entries is passed by reference, so the manager sees any changes
		/// the caller makes to it.
		/// </summary>
		public static ToolShopDataSet.MaterialLibraryRow FindNextMaterialLibraryRow(Material material, List<int> notSuitable)
		{ return WorksheetManager.FindNextMaterialLibraryRow(material, notSuitable); }

		/// <summary>
		/// Add a new WorkSheet.
		/// </summary>
		public static void AddWorkSheet() { WorksheetManager.AddWorkSheet(); }

		public static void AddWorkSheet(Material mat) { WorksheetManager.AddWorkSheet(mat); }

		/// <summary>
		/// Add a new WorkSheet with the given number and material.
		/// </summary>
		/// <param name="number">The worksheet number to be added.</param>
		public static void AddWorkSheet(int number, Material material) { WorksheetManager.AddWorkSheet(number, material); }

		/// <summary>
		/// Gets the collection of worksheet numbers in the worksheet manager.
		/// </summary>
		/// <returns>A list of integers that represent current worksheets.</returns>
		public static ICollection<int> GetWorkSheets() { return WorksheetManager.GetWorkSheets(); }

		/// <summary>
		/// Gets the collection of worksheet numbers and names in the worksheet manager.
		/// </summary>
		/// <returns>A Dictionary of integers, string pairs that represent current worksheets and their associated names.</returns>
        public static IEnumerable<KeyValuePair<int, string>> GetWorkSheetEntries() { return WorksheetManager.GetWorkSheetEntries(); }
		#endregion multi Worksheet Get/Set

		#region Load/Save Data
		public static bool IsValidTechnicianPassword(string password) { return true; }

		/// <summary>
		/// The name lookups below are pass-throughs; TryGetWorkSheetNumber follows the Try pattern,
		/// returning false with the number in its out parameter.
		/// </summary>
		public static string GetWorkSheetName(int sheetNumber) { return WorksheetManager.GetWorkSheetName(sheetNumber); }
		
		/// <summary>
		/// Numbers formatted with this show no group separator: 1234567.5 with "N2" gives
		/// "1234567.50" under the invariant culture, while NumThousands gives "1,234,567.50".
		/// </summary>
		public static NumberFormatInfo NumNoThousands
		{
			get
			{
				if (mnf_NumNoThousands == null)
				{
					// A new CultureInfo with user overrides off has a writable NumberFormat,
					// unlike the usually read-only CurrentCulture one, so the separator can be
					// changed. The culture is the one current at the first read; later culture
					// changes are not picked up.
					NumberFormatInfo nfi = new CultureInfo(CultureInfo.CurrentCulture.LCID, false).NumberFormat;
					nfi.NumberGroupSeparator = string.Empty;
					mnf_NumNoThousands = nfi;
				}
				return mnf_NumNoThousands;
			}
		}
		public static NumberFormatInfo NumThousands
		{
			get
			{
				if (mnf_NumThousands == null)
				{
					NumberFormatInfo nfi = new CultureInfo(CultureInfo.CurrentCulture.LCID, false).NumberFormat;
					// Forces "," as the group separator whatever the culture's own separator is.
					nfi.NumberGroupSeparator = ",";
					mnf_NumThousands = nfi; 
				}
				return mnf_NumThousands;
			}
		}

		public static string GetWorkSheetNameWithMaterialInfo(int sheetNumber) { return WorksheetManager.GetWorkSheetNameWithMaterialInfo(sheetNumber); }

        public static bool TryGetWorkSheetNumber(string sheetName, out int sheetNumber) { return WorksheetManager.TryGetWorkSheetNumber(sheetName, out sheetNumber); }

        public static IEnumerable<string> GetWorkSheetNames() { return WorksheetManager.GetWorkSheetNames(); }

		public static IEnumerable<string> GetWorkSheetNamesWithMaterialInfo() { return WorksheetManager.GetWorkSheetNamesWithMaterialInfo(); }

		/// <summary>
		/// Two save-data shapes are offered, the plain type and the _Proto type; the Set methods
		/// return the manager's success flag for either.
		/// </summary>
		public static MaterialSetSaveData_1_5_0 GetWorkSheetSaveData() { return WorksheetManager.GetWorkSheetSaveData(); }
        public static MaterialSetSaveData_1_5_0_Proto GetWorkSheetSaveDataProto() { return WorksheetManager.GetWorkSheetSaveDataProto(); }

		public static bool SetWorkSheetData(MaterialSetSaveData_1_5_0 data) { return WorksheetManager.SetWorkSheetData(data); }
        public static bool SetWorkSheetData(MaterialSetSaveData_1_5_0_Proto data) { return WorksheetManager.SetWorkSheetData(data); }

		/// <summary>
		/// Per-sheet names are built by concatenation: sheet 3 gives "Bridge3", "OpenContour3" and
		/// "StartPoint3".
		/// </summary>
		public static string GetBridgeName(int sheetNumber) { return "Bridge" + sheetNumber; }

		public static string GetOpenContourName(int sheetNumber) { return "OpenContour" + sheetNumber; }
        
        public static string GetStartPointMarkerName(int sheetNumber)
        {
            return "StartPoint" + sheetNumber;
        }
		#endregion Load/Save Data


		/// <summary>
		/// Delete the current WorkSheet.
		/// </summary>
		public static void DeleteWorkSheet() { WorksheetManager.DeleteWorkSheet(); }

		/// <summary>
		/// Delete all WorkSheets and their sizes, classes, and any bridging curves or open contours.
		/// </summary>
		public static void DeleteAllWorkSheets() { WorksheetManager.DeleteAllWorkSheets(); }

		/// <summary>
		/// Delete all WorkSheets.
		/// </summary>
        public static void DeleteAllWorkSheets(Material defMaterial) { WorksheetManager.DeleteAllWorkSheets(defMaterial); }

		#region Wrapper properties for the Worksheet current index Material - may be incomplete

		/// <summary>
		/// Read-only view of the current sheet's material; throws NullReferenceException if the
		/// manager is not started or has no current material.
		/// </summary>
		[Category("Work"),Bindable(true),Description("Work sheet width.")]
        public static double WorkSheetWidth
        {
            get
            {
                return WorksheetManager.GetWorkSheetMaterial().Width;
            }
        }

		[Category("Work"),Bindable(true),Description("Work sheet height.")]
        public static double WorkSheetHeight 
        {
            get
            {
                return WorksheetManager.GetWorkSheetMaterial().Height;
            }
        }

		[Category("Work"),Bindable(true),Description("Work sheet thickness.")]
        public static double WorkSheetThickness
        {
            get
            {
                return WorksheetManager.GetWorkSheetMaterial().Thickness;
            }
        }

		/// <summary>
		/// The getter returns null while the manager is not started, but the setter dereferences
		/// it, so setting before StartWorkSheetManager throws.
		/// </summary>
		[Category("Work"),Bindable(true),Description("Work sheet thickness.")]
        public static Material CurrentMaterial
        {
            get
            {
                return WorksheetManager == null ? null : WorksheetManager.CurrentMaterial;
            }
            set
            {
                WorksheetManager.CurrentMaterial = value;
            }
        }
        #endregion
        #endregion

        #region User Properties and Functions
        #region Current Mouse Position
		/// <summary>
		/// The three coordinate properties are plain storage updated by callers; setting them
		/// raises no event.
		/// </summary>
		[Category("User"), Bindable(false), Description("3D Coordinates")]
        public static double MouseWorldXCoordinate
        {
            get
            {
				return mouseWorldXCoordinate;
            }
            set
            {
                mouseWorldXCoordinate = value;
            }
        }

		[Category("User"), Bindable(false), Description("3D Coordinates")]
		public static double MouseWorldYCoordinate
        {
            get
            {
				return mouseWorldYCoordinate;
            }
            set
            {
				mouseWorldYCoordinate = value;
            }
        }

		[Category("User"), Bindable(false), Description("3D Coordinates")]
        public static double MouseWorldZCoordinate
        {
            get
            {
				return mouseWorldZCoordinate;
            }
            set
            {
				mouseWorldZCoordinate = value;
            }
        }
        #endregion

        /// <summary>
        /// Measured once by creating a hidden Form and reading its Graphics' horizontal DPI; both
        /// are disposed at once. Because zero marks "not measured", the first read must happen on a
        /// thread that can create a form.
        /// </summary>
        [Category("User"), Bindable(false), Description("Display DPI")]
        public static float DPI
        {
            get
            {
                if (dpi == 0)
                {
                    using (Form f = new Form())
                    using (Graphics g = f.CreateGraphics())
                        dpi = g.DpiX;
                }
                return dpi;
            }
        }

        #region Settings

		#region File Input Settings
		/// <summary>
		/// The file input settings below write to the settings store but do not call SaveSettings;
		/// their changes reach disk only when some later SaveSettings call runs.
		/// </summary>
		[Category("User"), Bindable(false), Description("File Input")]
        public static double ArcCleanupTolerance
        {
            get { return SettingsData.Properties.Settings.Default.ArcCleanupTolerance; }
            set { SettingsData.Properties.Settings.Default.ArcCleanupTolerance = value; }
        }

		[Category("User"), Bindable(false), Description("Maximum size arc (in terms of included angle in degrees) to produce from cleanup")]
        [DisplayName("Maximum size arc")]
        public static double ArcAngleGeneralCleanupLimit
        {
            get { return SettingsData.Properties.Settings.Default.ArcAngleGeneralCleanupLimit; }
            set { SettingsData.Properties.Settings.Default.ArcAngleGeneralCleanupLimit = value; }
        }

		[Category("User"), Bindable(false), Description("CleanUp tolerance")]
        public static double CleanUpTolerance
        {
            get { return SettingsData.Properties.Settings.Default.CleanupTolerance; }
            set { SettingsData.Properties.Settings.Default.CleanupTolerance = value; }
        }

		[Category("User"), Bindable(false), Description("Toolpathing tolerance")]
        public static double ToolpathingTolerance
        {
            get { return SettingsData.Properties.Settings.Default.ToolpathingTolerance; }
            set { SettingsData.Properties.Settings.Default.ToolpathingTolerance = value; }
        }

        [Category("User"), Bindable(false), Description("Toolpathing tolerance")]
        public static double DefaultRedrawHeight
        {
            get { return SettingsData.Properties.Settings.Default.DefaultRedrawHeight; }
            // Negative heights are clamped: -5 is stored as 0, while 2.5 is stored unchanged.
            set { SettingsData.Properties.Settings.Default.DefaultRedrawHeight = Math.Max(value,0); }
        }

        [Category("User"), Bindable(false), Description("Minimum segment length for display or output")]
        public static double MinimumSegmentLength
        {
            get { return SettingsData.Properties.Settings.Default.MinimumSegmentLength; }
            set { SettingsData.Properties.Settings.Default.MinimumSegmentLength = value; }
        }

		[Category("User"), Bindable(false), Description("Minimum-length segment to export as an arc. Must be at least 1/10000 inch (so set at 0.003mm).")]
        public static double OutputArcThreshold
        {
            get { return SettingsData.Properties.Settings.Default.OutputArcThreshold; }
            set { SettingsData.Properties.Settings.Default.OutputArcThreshold = value; }
        }

		[Category("User"), Bindable(false), Description("Automatically move leadins")]
        public static bool DrillCircularShapesOnly
        {
            get { return SettingsData.Properties.Settings.Default.DrillCircularShapesOnly; }
            set { SettingsData.Properties.Settings.Default.DrillCircularShapesOnly = value; }
        }

		[Category("User"), Bindable(false), Description("Automatically move leadins")]
        public static bool AutoMoveLeadins
        {
            get { return SettingsData.Properties.Settings.Default.AutoMoveLeadin; }
            set { SettingsData.Properties.Settings.Default.AutoMoveLeadin = value; }
        }

		[Category("User"), Bindable(false), Description("Combine on import")]
        public static bool HierarchyOnImport
        {
            get { return SettingsData.Properties.Settings.Default.HierarchyOnImport; }
            set { SettingsData.Properties.Settings.Default.HierarchyOnImport = value; }
        }

		[Category("User"), Bindable(false), Description("CleanUp on import")]
        public static bool CleanUpOnImport
        {
            get { return SettingsData.Properties.Settings.Default.CleanUpOnImport; }
            set { SettingsData.Properties.Settings.Default.CleanUpOnImport = value; }
        }

		[Category("User"), Bindable(false), Description("Check drawings for errors before toolpahing")]
        public static bool CheckDrawingsForErrors
        {
            get { return SettingsData.Properties.Settings.Default.CheckDrawingsForErrors; }
            set { SettingsData.Properties.Settings.Default.CheckDrawingsForErrors = value; }
        }

		[Category("User"), Bindable(false), Description("Force import to ignore Z levels")]
        public static bool Force2DImport
        {
            get { return SettingsData.Properties.Settings.Default.Force2DImport; }
            set { SettingsData.Properties.Settings.Default.Force2DImport = value; }
        }

		[Category("User"), Bindable(false), Description("Reposition DXF files on import")]
        public static bool RepositionOnImport
        {
            get { return SettingsData.Properties.Settings.Default.RepositionDXFOnImport; }
            set { SettingsData.Properties.Settings.Default.RepositionDXFOnImport = value; }
        }


		[Category("User"), Bindable(false), Description("Ignore layers on DXF import")]
        public static bool IgnoreLayersOnImport
        {
            get { return SettingsData.Properties.Settings.Default.IgnoreLayersOnDXFImport; }
            set { SettingsData.Properties.Settings.Default.IgnoreLayersOnDXFImport = value; }
        }


		[Category("User"), Bindable(false), Description("DXF File units")]
        public static string DXFFileUnits
        {
            get { return SettingsData.Properties.Settings.Default.DXFUnits; }
            set { SettingsData.Properties.Settings.Default.DXFUnits = value; }
        }

		[Category("User"), Bindable(false), Description("Units for the ToolShop Interface")]
        public static UnitType UIUnits
        {
            get { return SettingsData.Properties.Settings.Default.UIUnits; }
            set { SettingsData.Properties.Settings.Default.UIUnits = value; }
        }


		[Category("User"), Bindable(false), Description("Ammount of decimal places used in the ToolShop Interface")]
        public static int UIUnitsDecimals
        {
            get { return SettingsData.Properties.Settings.Default.UIUnitsDecimals; }
            set { SettingsData.Properties.Settings.Default.UIUnitsDecimals = value; }
        }

		/// <summary>
		/// Passes through to Ordering.OuputOrderingPreferences with no copy and no persistence
		/// here.
		/// </summary>
		public static OutputOrderingEnum[] OuputOrdering
		{
			get { return Ordering.OuputOrderingPreferences; }
			set { Ordering.OuputOrderingPreferences = value; }
		}

        static bool t_ListMissingTools = false;
        static SortedDictionary<int, object> t_MissingTools;
        /// <summary>
        /// Setting true always replaces MissingTools with a new empty dictionary, discarding
        /// earlier entries; setting false leaves the last dictionary in place. MissingTools is null
        /// until the first true.
        /// </summary>
        public static bool ListMissingTools { get { return t_ListMissingTools; } set { t_ListMissingTools = value; if (value) t_MissingTools = new SortedDictionary<int, object>(); } }
        public static SortedDictionary<int, object> MissingTools { get { return t_MissingTools; } }

        /// <summary>
        /// One queue is created at type initialisation and shared by every caller of Producer.
        /// </summary>
        private static ProducerConsumerQueue s_PCQueue = new ProducerConsumerQueue();
        [Bindable(false)]
        public static ProducerConsumerQueue Producer{ get { return s_PCQueue; } }
        #endregion

        #region UI Disable and Restore
        /// <summary>
        /// Nesting counter behind IsUIDisabled; isUIDisabled changes only when the count crosses
        /// zero.
        /// </summary>
        static int DisableCount;
        static bool isUIDisabled;
        static EventHandler ev_OnUIDisabledChanged;

        /// <summary>
        /// Subscribing and unsubscribing retry CompareExchange until no other thread replaced the
        /// delegate in between, so concurrent changes don't lose handlers. Each handler receives a
        /// null sender.
        /// </summary>
        public static event EventHandler OnUIDisabledChanged
        {
            add
            {
                EventHandler oldHandler, newHandler, currentHandler;
                currentHandler = ev_OnUIDisabledChanged;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (EventHandler)EventHandler.Combine(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange<EventHandler>(ref ev_OnUIDisabledChanged, newHandler, oldHandler);
                } while ((object)currentHandler != (object)oldHandler);
            }
            remove
            {
                EventHandler oldHandler, newHandler, currentHandler;
                currentHandler = ev_OnUIDisabledChanged;
                do
                {
                    oldHandler = currentHandler;
                    newHandler = (EventHandler)EventHandler.Remove(oldHandler, value);
                    currentHandler = Interlocked.CompareExchange<EventHandler>(ref ev_OnUIDisabledChanged, newHandler, oldHandler);
                } while ((object)currentHandler != (object)oldHandler);
            }
        }

        /// <summary>
        /// Works as a counter: true twice makes the count 2 and fires the event once; one false
        /// leaves 1 and the UI still disabled; a second false reaches 0 and fires again. An extra
        /// false drops the count to -1, so a later true only reaches 0 and the UI stays enabled.
        /// </summary>
        public static bool IsUIDisabled { get { return isUIDisabled; } set { if (value) DisableCount++; else DisableCount--; if (DisableCount > 0 && !isUIDisabled) { isUIDisabled = true; if (ev_OnUIDisabledChanged != null) ev_OnUIDisabledChanged(null, EventArgs.Empty); } else if (DisableCount <= 0 && isUIDisabled) { isUIDisabled = false; if (ev_OnUIDisabledChanged != null) ev_OnUIDisabledChanged(null, EventArgs.Empty); } } }
        #endregion

        #region User Preference Properties
        /// <summary>
        /// A null or empty stored layer name reads as "Mill"; the setter stores whatever it is
        /// given, including empty.
        /// </summary>
        [Bindable(true)]
        public static string DefaultLayer
        {
            get
            {
                if (Properties.Settings.Default.DefaultLayer == null || Properties.Settings.Default.DefaultLayer.Length <= 0)
                    return "Mill";
                return Properties.Settings.Default.DefaultLayer;
			}
            set
            {
                Properties.Settings.Default.DefaultLayer = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// From here each preference setter writes the store and then calls SaveSettings, so the
        /// change is persisted at once unless saving is paused and the last save was under two
        /// seconds ago.
        /// </summary>
        [Bindable(true)]
        public static double DefaultTravellingHeight
        {
            get
            {
                return Properties.Settings.Default.DefaultTravellingHeight;
            }
            set
            {
                Properties.Settings.Default.DefaultTravellingHeight = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double DefaultPlungeStartHeight
        {
            get
            {
                return Properties.Settings.Default.DefaultPlungeStartHeight;
            }
            set
            {
                Properties.Settings.Default.DefaultPlungeStartHeight = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double DefaultTravellingSpeed
        {
            get
            {
                return Properties.Settings.Default.DefaultTravellingSpeed;
            }
            set
            {
                Properties.Settings.Default.DefaultTravellingSpeed = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double DefaultDuplicateGap
        {
            get
            {
                return Properties.Settings.Default.DefaultDuplicateGap;
            }
            set
            {
                Properties.Settings.Default.DefaultDuplicateGap = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double DefaultZRapidSpeed
        {
            get
            {
                return Properties.Settings.Default.DefaultVerticalRapidSpeed;
            }
            set
            {
                Properties.Settings.Default.DefaultVerticalRapidSpeed = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double NudgeDistance
        {
            get
            {
                return Properties.Settings.Default.NudgeDistance;
            }
            set
            {
                Properties.Settings.Default.NudgeDistance = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double NudgeRotation
        {
            get
            {
                return Properties.Settings.Default.NudgeRotation;
            }
            set
            {
                Properties.Settings.Default.NudgeRotation = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool DetailedToolChangeDialogs
        {
            get
            {
                return Properties.Settings.Default.DetailedToolChangeDialogs;
            }
            set
            {
                Properties.Settings.Default.DetailedToolChangeDialogs = value;
                SaveSettings();
            }
        }


        #region Machine Estimate Settings

        /// <summary>
        /// Machine estimate values are stored as given; no range checks are applied here.
        /// </summary>
        [Bindable(true)]
        public static double CostToolChangeTime
        {
            get
            {
                return Properties.Settings.Default.CostToolChangeTime;
            }
            set
            {
                Properties.Settings.Default.CostToolChangeTime = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double CostToolLiftTime
        {
            get
            {
                return Properties.Settings.Default.CostToolLiftTime;
            }
            set
            {
                Properties.Settings.Default.CostToolLiftTime = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static double CostCutTimeCorrectionFactor
        {
            get
            {
                return Properties.Settings.Default.CostCutTimeCorrectionFactor;
            }
            set
            {
                Properties.Settings.Default.CostCutTimeCorrectionFactor = value;
                SaveSettings();
            }
        }

        #endregion

        #region Contact Information

        /// <summary>
        /// Contact fields are free text stored unchanged, each persisted on set like the other
        /// preferences.
        /// </summary>
        [Bindable(true)]
        public static string ContactBusinessName
        {
            get
            {
                return Properties.Settings.Default.ContactBusinessName;
            }
            set
            {
                Properties.Settings.Default.ContactBusinessName = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static string ContactEmployeeName
        {
            get
            {
                return Properties.Settings.Default.ContactEmployeeName;
            }
            set
            {
                Properties.Settings.Default.ContactEmployeeName = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static string ContactEmailAddress
        {
            get
            {
                return Properties.Settings.Default.ContactEmailAddress;
            }
            set
            {
                Properties.Settings.Default.ContactEmailAddress = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static string ContactPhoneNumber
        {
            get
            {
                return Properties.Settings.Default.ContactPhoneNumber;
            }
            set
            {
                Properties.Settings.Default.ContactPhoneNumber = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static string ContactFaxNumber
        {
            get
            {
                return Properties.Settings.Default.ContactFaxNumber;
            }
            set
            {
                Properties.Settings.Default.ContactFaxNumber = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static string ContactPostalAddress
        {
            get
            {
                return Properties.Settings.Default.ContactPostalAddress;
            }
            set
            {
                Properties.Settings.Default.ContactPostalAddress = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static string ContactWebsiteURL
        {
            get
            {
                return Properties.Settings.Default.ContactWebsiteURL;
            }
            set
            {
                Properties.Settings.Default.ContactWebsiteURL = value;
                SaveSettings();
            }
        }

        #endregion

        #region ToolShop Settings

        /// <summary>
        /// Each read first resets the process working directory to the install folder, as a side
        /// effect, before returning the stored string.
        /// </summary>
        [Bindable(true)]
        public static string ToolShopConnectionString_Local { get { ResetCurrentDirectory(); return Properties.Settings.Default.ToolShopConnectionString; } }

        [Bindable(true)]
        public static string ToolShopConnectionString_Server { get { ResetCurrentDirectory(); return Properties.Settings.Default.ToolShopConnectionStringServer; } }

        [Bindable(true)]
        public static Color ColorExternalShape
        {
            get
            {
                return Properties.Settings.Default.ColorExternalShape;
            }
            set
            {
                // Transparent acts as "use default": the setting's declared default value is
                // turned into text and passed to Color.FromName, so a default of "Red" stores
                // Color.Red. The colour setters below all repeat this pattern.
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorExternalShape"].DefaultValue.ToString());
                Properties.Settings.Default.ColorExternalShape = value;
                SaveSettings();
            }
        }


        [Bindable(true)]
        public static Color ColorInternalShape
        {
            get
            {
                return Properties.Settings.Default.ColorInternalShape;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorInternalShape"].DefaultValue.ToString());
                Properties.Settings.Default.ColorInternalShape = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorOpenCountour
        {
            get
            {
                return Properties.Settings.Default.ColorOpenCountour;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorOpenCountour"].DefaultValue.ToString());
                Properties.Settings.Default.ColorOpenCountour = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorComplexShape
        {
            get
            {
                return Properties.Settings.Default.ColorComplexShape;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorComplexShape"].DefaultValue.ToString());
                Properties.Settings.Default.ColorComplexShape = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorSelectedExternalShape
        {
            get
            {
                return Properties.Settings.Default.ColorSelectedExternalShape;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorSelectedExternalShape"].DefaultValue.ToString());
                Properties.Settings.Default.ColorSelectedExternalShape = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorSelectedInternalShape
        {
            get
            {
                return Properties.Settings.Default.ColorSelectedInternalShape;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorSelectedInternalShape"].DefaultValue.ToString());
                Properties.Settings.Default.ColorSelectedInternalShape = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorWindowBackground
        {
            get
            {
                return Properties.Settings.Default.ColorWindowBackground;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorWindowBackground"].DefaultValue.ToString());
                Properties.Settings.Default.ColorWindowBackground = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorMaterialBounds
        {
            get
            {
                return Properties.Settings.Default.ColorMaterialBounds;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorMaterialBounds"].DefaultValue.ToString());
                Properties.Settings.Default.ColorMaterialBounds = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorBridges
        {
            get
            {
                return Properties.Settings.Default.ColorBridges;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorBridges"].DefaultValue.ToString());
                Properties.Settings.Default.ColorBridges = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorToolPath
        {
            get
            {
                return Properties.Settings.Default.ColorToolPath;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorToolPath"].DefaultValue.ToString());
                Properties.Settings.Default.ColorToolPath = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorEditingNode
        {
            get
            {
                return Properties.Settings.Default.ColorEditingNode;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorEditingNode"].DefaultValue.ToString());
                Properties.Settings.Default.ColorEditingNode = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorEditingNodeSelected
        {
            get
            {
                return Properties.Settings.Default.ColorEditingNodeSelected;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorEditingNodeSelected"].DefaultValue.ToString());
                Properties.Settings.Default.ColorEditingNodeSelected = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorGrid
        {
            get
            {
                return Properties.Settings.Default.ColorGrid;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorGrid"].DefaultValue.ToString());
                Properties.Settings.Default.ColorGrid = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static Color ColorSnapPoints
        {
            get
            {
                return Properties.Settings.Default.ColorSnapPoints;
            }
            set
            {
                if (value == Color.Transparent)
                    value = Color.FromName(Properties.Settings.Default.Properties["ColorSnapPoints"].DefaultValue.ToString());
                Properties.Settings.Default.ColorSnapPoints = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// The boolean view and snap switches below are stored and saved on each set; nothing here
        /// checks them against one another.
        /// </summary>
        [Bindable(true)]
        public static bool UseSmoothCamera
        {
            get
            {
                return Properties.Settings.Default.UseSmoothCamera;
            }
            set
            {
                Properties.Settings.Default.UseSmoothCamera = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool InverseZooming
        {
            get
            {
                return Properties.Settings.Default.InverseZooming;
            }
            set
            {
                Properties.Settings.Default.InverseZooming = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool ShowGrid
        {
            get
            {
                return Properties.Settings.Default.ShowGrid;
            }
            set
            {
                Properties.Settings.Default.ShowGrid = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Grid sizes are floats; no check rejects zero or negative sizes.
        /// </summary>
        [Bindable(true)]
        public static float GridSizeX
        {
            get
            {
                return Properties.Settings.Default.GridSizeX;
            }
            set
            {
                Properties.Settings.Default.GridSizeX = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static float GridSizeY
        {
            get
            {
                return Properties.Settings.Default.GridSizeY;
            }
            set
            {
                Properties.Settings.Default.GridSizeY = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapsEnabled
        {
            get
            {
                return Properties.Settings.Default.SnapsEnabled;
            }
            set
            {
                Properties.Settings.Default.SnapsEnabled = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToArcCentre
        {
            get
            {
                return Properties.Settings.Default.SnapToArcCentre;
            }
            set
            {
                Properties.Settings.Default.SnapToArcCentre = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToEdge
        {
            get
            {
                return Properties.Settings.Default.SnapToEdge;
            }
            set
            {
                Properties.Settings.Default.SnapToEdge = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToEndPoint
        {
            get
            {
                return Properties.Settings.Default.SnapToEndPoint;
            }
            set
            {
                Properties.Settings.Default.SnapToEndPoint = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToGrid
        {
            get
            {
                return Properties.Settings.Default.SnapToGrid;
            }
            set
            {
                Properties.Settings.Default.SnapToGrid = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToIntersection
        {
            get
            {
                return Properties.Settings.Default.SnapToIntersection;
            }
            set
            {
                Properties.Settings.Default.SnapToIntersection = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToMidpoint
        {
            get
            {
                return Properties.Settings.Default.SnapToMidpoint;
            }
            set
            {
                Properties.Settings.Default.SnapToMidpoint = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToPerpendicular
        {
            get
            {
                return Properties.Settings.Default.SnapToPerpendicular;
            }
            set
            {
                Properties.Settings.Default.SnapToPerpendicular = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static bool SnapToTangent
        {
            get
            {
                return Properties.Settings.Default.SnapToTangent;
            }
            set
            {
                Properties.Settings.Default.SnapToTangent = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// One of the properties named in MachineSettingsList, so it is included by
        /// GetMachineSettings and can be set through SetMachineSettings.
        /// </summary>
        [Bindable(true)]
        public static double PolarAngleIncrement
        {
            get
            {
                return Properties.Settings.Default.PolarAngleIncrement;
            }
            set
            {
                Properties.Settings.Default.PolarAngleIncrement = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Also listed in MachineSettingsList; the stored value is a plain string, and nothing here
        /// checks that the file exists.
        /// </summary>
        [Bindable(true)]
        public static string PostProcessorFile
        {
            get
            {
                return Properties.Settings.Default.PostProcessorFile;
            }
            set
            {
                Properties.Settings.Default.PostProcessorFile = value;
                SaveSettings();
            }
        }

        [Bindable(true)]
        public static string PostProcessorExportExt
        {
            get
            {
                return Properties.Settings.Default.PostProcessorExportExt;
            }
            set
            {
                Properties.Settings.Default.PostProcessorExportExt = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Returns the stored value only while SpecialLayerHandlingDuringATP is true; otherwise
        /// false. The setter writes the stored value regardless of that gate.
        /// </summary>
        [Bindable(true)]
        public static bool MergeToDefaultLayer { get { if (!t_MergeToDefaultLayer) return false;
            return Properties.Settings.Default.MergeToDefaultLayer; }
            set
            {
                Properties.Settings.Default.MergeToDefaultLayer = value;
                SaveSettings();
            }
		}

        /// <summary>
        /// Memory-only switch that gates MergeToDefaultLayer; it is not saved and resets to false
        /// on each run.
        /// </summary>
        [Bindable(true)]
        public static bool SpecialLayerHandlingDuringATP
        {
            get { return t_MergeToDefaultLayer; }
            set { t_MergeToDefaultLayer = value; }
        }

        #endregion

        /// <summary>
        /// Collects the current value of each name in MachineSettingsList through reflection on
        /// Globals' public static properties; names with no matching property or no getter are
        /// skipped.
        /// </summary>
        public static IDictionary<string, object> GetMachineSettings()
        {
            Dictionary<string, object> o = new Dictionary<string, object>();

            foreach (string settingName in MachineSettingsList)
            {
                PropertyInfo pi = typeof(Globals).GetProperty(settingName);

                if (pi == null || pi.GetGetMethod() == null)
                    continue;

                // A name listed twice would make Add throw ArgumentException, since dictionary
                // keys must be unique.
                o.Add(settingName, pi.GetValue(null, null));
            }

            return o;
        }

        /// <summary>
        /// Applies each entry to the public static property of the same name; unknown names and
        /// read-only properties are skipped. The reflection failures listed below are swallowed per
        /// entry, while an exception thrown inside a setter reaches the caller as
        /// TargetInvocationException.
        /// </summary>
        public static void SetMachineSettings(IDictionary<string, object> settings)
        {
            PropertyInfo pi = null;

            foreach (KeyValuePair<string, object> ioff in settings)
            {
                try
                {
                    // Reuses the previous PropertyInfo when the key matches its name and otherwise
                    // looks it up again.
                    if (pi == null || pi.Name != ioff.Key)
                        pi = typeof(Globals).GetProperty(ioff.Key);

                    if (pi == null || pi.GetSetMethod() == null)
                        continue;

                    // The value must already be of the property's type; for example, a string
                    // given for the double PolarAngleIncrement throws ArgumentException, which is
                    // caught, and the entry is skipped.
                    pi.SetValue(null, ioff.Value, null);
                }
                catch (ArgumentNullException) { }
                catch (AmbiguousMatchException) { }
                catch (MethodAccessException) { }
                catch (ArgumentException) { }
                catch (TargetException) { }
                catch (TargetParameterCountException) { }
            }
        }

        /// <summary>
        /// Names of Globals properties treated as per-machine settings; a name with no matching
        /// public property is skipped on both read and write.
        /// </summary>
        public static string[] MachineSettingsList = new string[] 
        {
            "MaximumToolNumber",
            "PolarAngleIncrement", 
            "PostProcessorExportExt", 
            "PostProcessorFile"
        };

        #endregion
        #endregion
        #endregion
	}
}
