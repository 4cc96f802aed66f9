using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using ArtDataSet;
using ArtManagedLibrary;
using ArtMessageBox;
using ArtTouch;
using SettingsData;

namespace ToolShop
{
	/// <summary>
	/// FormMain's constructor, its designer controls and fields, the members the other pieces call
	/// (saving, printing, the message filter, arrow nudging) and the IToolShop members.
	/// </summary>
	public partial class FormMain : QRibbonForm, IToolShop, IMessageFilter
	{
		#region Designer controls

		private global::ArtControlLibrary.ToolStripButtonEx importToolStripButton;
		private global::ArtControlLibrary.ToolStripButtonEx exportToolStripButton;
		private global::ArtControlLibrary.ToolStripButtonEx saveToolStripButton;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private global::System.Windows.Forms.ToolStripMenuItem LicencesToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private global::System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private global::ArtControlLibrary.ToolStripButtonEx newToolStripButton;
		private global::ArtControlLibrary.ToolStripButtonEx openButton;
		private global::System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private global::System.Windows.Forms.ToolStrip standardToolbar;
		private global::ArtControlLibrary.ToolStripButtonEx saveAsToolStripButton;
		private global::ArtControlLibrary.ToolStripButtonEx printToolStripButton;
		private global::ArtControlLibrary.ToolStripButtonEx printPreviewToolStripButton;
		private global::ArtControlLibrary.ToolStripButtonEx printDesignerToolStripButton;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private global::ArtControlLibrary.ToolStripButtonEx undoToolStripButton;
		private global::System.Windows.Forms.ToolStripStatusLabel xCoordinate;
		private global::System.Windows.Forms.ToolStripProgressBar progressBar;
		private global::ArtControlLibrary.ToolStripButtonEx stopBackgroundWorkerToolStripButton;
		private global::System.Windows.Forms.ToolStripStatusLabel statusLabel;
		private global::System.Windows.Forms.ToolStripStatusLabel yCoordinate;
		private global::System.Windows.Forms.TextBox commandPrompt;
		private global::System.Windows.Forms.TextBox prompt;
		private global::System.Windows.Forms.ToolStripStatusLabel zCoordinate;
		private global::System.Windows.Forms.ToolStripPanel toolStripPanel1;
		private global::System.Windows.Forms.ToolStrip snapsToolbar;
		private global::System.Windows.Forms.ToolStripButton snapsEnabledToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToEndPointToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToMidPointToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToCenterToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToGridToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToEdgeToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToIntersectionToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToPerpendicularToolStripButton;
		private global::System.Windows.Forms.ToolStripButton snapToTangentToolStripButton;
		private global::System.Windows.Forms.ToolStrip customToolbar;
		private global::System.Windows.Forms.ToolStripButton toolStripButton1;
		private global::System.Windows.Forms.StatusStrip mainStatusBar;
		private global::System.Windows.Forms.ToolStripStatusLabel sizeToolStripStatusLabel;
		private global::System.Windows.Forms.ToolStripStatusLabel selectedObjectsToolStripStatusLabel;
		private global::System.Windows.Forms.ToolStripStatusLabel machineToolStripStatusLabel;
		private global::System.Windows.Forms.ToolStripPanel toolStripPanel4;
		private global::System.Windows.Forms.ToolStripPanel toolStripPanel3;
		private global::System.Windows.Forms.ToolStripPanel toolStripPanel2;
		private global::System.Windows.Forms.ToolStrip modulesToolbar;
		private global::System.Windows.Forms.ToolStripMenuItem indexToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private global::System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem mnuExport;
		private global::System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private global::System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private global::System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private global::System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem mnuOpen;
		private global::System.Windows.Forms.MenuStrip mainMenu1;
		private global::System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private global::System.Windows.Forms.ToolStripMenuItem mnuRecentFiles;
		private global::System.Windows.Forms.ToolStripMenuItem mnuRecentClear;
		private global::System.Windows.Forms.ToolStripMenuItem menuRecentChange;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator;
		private global::System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private global::System.Windows.Forms.ToolStripMenuItem designSheetsToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem pageSetupToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private global::System.Windows.Forms.ToolStripMenuItem machiningToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
		private global::System.Windows.Forms.ToolStripMenuItem selectmaterialToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private global::System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private global::System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
		private global::System.Windows.Forms.ToolStripMenuItem importPreviousToolLibraryToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private global::System.Windows.Forms.ToolStripMenuItem materiallibraryToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private global::System.Windows.Forms.ToolStripMenuItem layerManagerToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private global::System.Windows.Forms.ToolStripMenuItem otherSettingsToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private global::System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonCaption qRibbonCaption1;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonApplicationButton ribbonApplicationButton;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonLaunchBar quickLaunch;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem qlNew;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem qlOpen;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem qlSave;
		private global::Qios.DevSuite.Components.QCompositeSeparator qCompositeSeparator1;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem qlImport;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem qlExport;
		private global::Qios.DevSuite.Components.QCompositeSeparator qCompositeSeparator2;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem qlUndo;
		private global::Qios.DevSuite.Components.Ribbon.QRibbon Ribbon;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPage ribbonPagePrinting;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel ribbonPanelNestReport;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem mnuPrintNestReport;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItemGroup qRibbonItemGroup1;
		private global::Qios.DevSuite.Components.QCompositeMenuItem mnuPrintPreviewNestReport;
		private global::Qios.DevSuite.Components.QCompositeMenuItem mnuDesignNestReport;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPage ribbonPageOptions;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel rbnPnlPreferences;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem rbnPreferences;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel3;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem rbnMaterialLibrary;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPage ribbonPageHelp;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel7;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem rbnAbout;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem rbnHelpContents;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel8;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem rbnLicences;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPage ribbonPageView;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel rbnPnlMaterial;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem rbnSelectMaterial;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPage ribbonPageMacros;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel ribbonPanelMacros;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonPanel qRibbonPanel1;
		private global::Qios.DevSuite.Components.Ribbon.QRibbonItem qRibbonItem1;

		#endregion

		#region Constants

		private const string QMakeCAMHelpFile = "ToolShop.chm";
		private const string QSharpTTipsKeyword = "Nest report";
		private const string QSharpTMatListKeyword = "Material list";
		private const string QPrintDesignerCommand = "nestReportDesigner";
		public const string ATGXITHelpFile = "ToolShop.chm";

		// File extensions, upper case as the open code compares them.
		private const string S_SharpT = ".#T";
		private const string S_Shpt = ".SHPT";
		private const string S_Ats = ".ATS";
		private const string S_Dxf = ".DXF";
		private const string S_TsNest = ".TSNEST";
		private const string S_Atp = ".ATP";
		private const string S_Prt = ".PRT";
		private const string S_Pta = ".PTA";
		private const string S_Npr = ".NPR";
		private const string S_DXT = ".DXT";

		internal const string sNestReport = "Nest Report";
		internal const string sPrintError = "The report could not be printed.";
		private const string sSharptPrintPreviewCaption = "Nest Report Preview";
		private const string sSharptPrintPreviewCaptionMatList = "Material List Preview";
		private const string strWouldYouLikeToAppend = "Would you like to add the file to the current job? Choose No to open it as a new job.";
		private const string strJob = "Job";
		private const string strRecentCount = "Number of recent files";
		private const string strRecentFiles = "Recent Files";
		private const string strConfirmRecentClear = "Clear the list of recent files?";

		/// <summary>Parameter types of the print preview's ShowDialog (the overload without owner).</summary>
		private static readonly Type[] Defin = Type.EmptyTypes;

		#endregion

		#region Fields

		private Form mainWindow;
		private OrderedDictionary mainObjects;
		private object mainActiveModule;
		private AssemblyLoader assemblyLoader;
		private ArtTSDataBase datasetMain;
		private ATSParser atsParser;
		private UndoManager undoManager;
		private Hashtable setDBMethods;
		private List<ChangeRecord> changeRecords;
		private bool forceExit;
		private bool saveGlobalSettings;
		private bool statusUpdatesEnabled = true;
		private List<string> licenceSettings;

		private List<ToolStrip> toolbars;
		private readonly List<QRibbon> ribbonsToMerge = new List<QRibbon>();
		private readonly List<QRibbonItem> ribbonItems = new List<QRibbonItem>();
		private static Func<Control, int> ControlOrderSelector;
		private static Func<IQPart, int> PartOrderSelector;
		private AppRibbonWindow RibbonMainMenuWindow;
		private QTranslucentWindow splashWindow;
		private bool ARTControllerLoaded;

		private readonly Dictionary<string, QRibbonItem> macroButtons = new Dictionary<string, QRibbonItem>();
		private FileSystemWatcher macrosListener;

		private DongleLicenceForm programLicences;
		private InfoDialog programAbout;
		private SheetPrintDocument activePrintDocument;
		private DateTime previousPaintEvent = DateTime.MinValue;
		private string layerSnapshotDirectory;

		private bool OnDeviceRemovedDisabled = true;
		private bool OnDeviceRemovedPostPoned = true;
		private bool DeviceWasRemoved;

		private string saveFileName;
		private event EventHandler SaveFileNameEventHandler;

		// Arrow-key nudging: a key held down repeats, faster each time, from AutoRepeatInterval
		// milliseconds down to a tenth of it.
		private readonly Timer _RepeatTimer = new Timer();
		private const int AutoRepeatDelay = 400;
		private const int AutoRepeatInterval = 100;
		private const float AutoRepeatDecay = 0.9f;
		private DateTime keyDownStarted;
		private Keys KeyData;

		#endregion

		public FormMain()
		{
			InitializeComponent();
			InitializeUserVariables();
			_RepeatTimer.Tick += new EventHandler(_RepeatTimer_Tick);
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// The job's file name; setting it updates the caption.
		/// </summary>
		public string SaveFileName
		{
			get { return saveFileName; }
			set
			{
				saveFileName = value;
				if (SaveFileNameEventHandler != null)
				{
					SaveFileNameEventHandler(this, EventArgs.Empty);
				}
			}
		}

		#region Modules

		/// <summary>
		/// Hands the job's database to every module that has a public SetDataBase method, and to the
		/// undo manager.
		/// </summary>
		public void SetDBReferences(ArtTSDataBase database)
		{
			MacroHelpers.m_pDatSet = database;
			if (setDBMethods == null)
			{
				return;
			}
			foreach (DictionaryEntry entry in setDBMethods)
			{
				((MethodInfo)entry.Value).Invoke(entry.Key, new object[] { database });
			}
		}

		#endregion

		#region Save state

		public void EnableSave()
		{
			saveToolStripButton.Enabled = true;
			saveToolStripMenuItem.Enabled = true;
			qlSave.Enabled = true;
			if (RibbonMainMenuWindow != null)
			{
				RibbonMainMenuWindow.saveFileItem.Enabled = true;
			}
		}

		public void DisableSave()
		{
			saveToolStripButton.Enabled = false;
			saveToolStripMenuItem.Enabled = false;
			qlSave.Enabled = false;
			if (RibbonMainMenuWindow != null)
			{
				RibbonMainMenuWindow.saveFileItem.Enabled = false;
			}
		}

		public void EnableSaveAsInvoke()
		{
			saveAsToolStripButton.Enabled = true;
			saveAsToolStripMenuItem.Enabled = true;
			if (RibbonMainMenuWindow != null)
			{
				RibbonMainMenuWindow.addItem.Enabled = true;
			}
		}

		#endregion

		#region Save job

		/// <summary>
		/// Saves the job under its file name, or asks for one when it has none.
		/// </summary>
		private DialogResult SaveToolShopFile()
		{
			if (SaveFileName == null)
			{
				return SaveToolShopFileAs();
			}
			DeactivateModule();
			datasetMain.Save(SaveFileName);
			DisableSave();
			return DialogResult.OK;
		}

		private DialogResult SaveToolShopFileAs()
		{
			SaveFileDialogTouch saveDialog = new SaveFileDialogTouch();
			saveDialog.Title = saveAsToolStripMenuItem.Text;
			saveDialog.Filter = DataModel.FILE_TYPE_FILTER;
			saveDialog.FilterIndex = 2;
			saveDialog.DefaultExt = S_Ats.ToLower();
			saveDialog.InitialDirectory = Properties.Settings.Default.OpenDocumentDirectory;
			saveDialog.FileName = SaveFileName == null ? string.Empty : Path.GetFileName(SaveFileName);
			DialogResult result = saveDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				SaveFileName = saveDialog.FileName;
				SaveToolShopFile();
				if (Properties.Settings.Default.RecentFiles == null)
				{
					Properties.Settings.Default.RecentFiles = new StringCollection();
				}
				Properties.Settings.Default.RecentFiles.Remove(SaveFileName);
				Properties.Settings.Default.RecentFiles.Insert(0, SaveFileName);
				Properties.Settings.Default.OpenDocumentDirectory = Path.GetDirectoryName(SaveFileName);
				Properties.Settings.Default.Save();
			}
			saveDialog.Dispose();
			return result;
		}

		private void saveToolStripButton_Click(object sender, EventArgs e)
		{
			SaveToolShopFile();
		}

		private void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveToolShopFile();
		}

		private void saveAsToolStripButton_Click(object sender, EventArgs e)
		{
			SaveToolShopFileAs();
		}

		private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveToolShopFileAs();
		}

		/// <summary>
		/// Lists the tools the loaded job uses that the tool changer does not have.
		/// </summary>
		private void CheckToolpathValidity()
		{
			if (Globals.MissingTools == null || Globals.MissingTools.Count == 0)
			{
				return;
			}
			string tools = string.Join(Environment.NewLine, Globals.MissingTools.Select(kv => kv.Key + ": " + kv.Value));
			MessageBoxEx.Show("The job uses tools that are not in the tool changer:" + Environment.NewLine + tools,
				Globals.AssemblyProduct, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Hands a tool library of an earlier version to the toolpath module to import.
		/// </summary>
		private void ImportOldToolLibrary(string fileName)
		{
			Execute("TOOLPATH:IMPORTOLDTOOLLIBRARY " + fileName);
		}

		#endregion

		#region Printing

		private PrintingSettings NestReportPrintingSettings()
		{
			PrintingSettings settings = new PrintingSettings();
			settings.PrintSize = NstRptPrintSize;
			settings.PrintLandscape = NstRptLandScape;
			settings.PrinterName = NstRptPrinterName;
			settings.PrintSource = NstRptPrintSource;
			settings.LayoutFilePath = NstRptSaveFile;
			return settings;
		}

		/// <summary>
		/// The report needs a layout file: the one chosen, else the default one of the mode. A bare
		/// file name is looked for beside the program.
		/// </summary>
		private bool nestReportFileExists(PrintingSettings psett, string defaultLayout, PrintMode mode)
		{
			if (string.IsNullOrEmpty(psett.LayoutFilePath))
			{
				psett.LayoutFilePath = defaultLayout;
			}
			string path = Path.GetDirectoryName(psett.LayoutFilePath).Length > 0 ? psett.LayoutFilePath : Globals.GetFullPath(psett.LayoutFilePath);
			if (File.Exists(path))
			{
				return true;
			}
			MessageBoxEx.Show(sPrintError + Environment.NewLine + Environment.NewLine + path, sNestReport, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		private void printNestReport()
		{
			PrintingSettings settings = NestReportPrintingSettings();
			if (!nestReportFileExists(settings, StringResources.GetString(1984241264), PrintMode.nest))
			{
				return;
			}
			using (PrintDialog dialog = new PrintDialog())
			{
				SheetPrintDocument document = new SheetPrintDocument(this, settings, null, PrintMode.nest);
				document.SetDatabase(datasetMain);
				dialog.Document = document;
				dialog.AllowSomePages = true;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						document.Print();
					}
					catch (InvalidPrinterException ex)
					{
						MessageBoxEx.Show(sPrintError + Environment.NewLine + Environment.NewLine + ex.Message, sNestReport, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		private void printToolStripButton_Click(object sender, EventArgs e)
		{
			printNestReport();
		}

		private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
		{
			showNestReportPrintPreview(NestReportPrintingSettings(), PrintRange.AllPages, PrintMode.nest);
		}

		private void stopBackgroundWorkerToolStripButton_Click(object sender, EventArgs e)
		{
			BackgroundWorker worker = GetATSParserBackgroundWorker();
			if (worker != null && worker.WorkerSupportsCancellation)
			{
				worker.CancelAsync();
			}
		}

		private void otherSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SettingsForm settings = new SettingsForm(ribbonItems);
			settings.ShowDialog(this);
			settings.Dispose();
		}

		#endregion

		#region Dongle

		/// <summary>
		/// The dongle was pulled out: once start-up is over, look for it again (the wait dialog lets
		/// the user put it back or leave); during start-up it is noted and handled at the end.
		/// </summary>
		private void OnDeviceRemoved()
		{
			if (OnDeviceRemovedDisabled)
			{
				return;
			}
			if (OnDeviceRemovedPostPoned)
			{
				DeviceWasRemoved = true;
				return;
			}
			OnDeviceRemovedDisabled = true;
			CheckDongleOnStartup();
			OnDeviceRemovedDisabled = false;
		}

		#endregion

		#region Arrow keys

		private bool IsNest
		{
			get { return Globals.IsManualNesting; }
		}

		private bool IsArrowKeyRotation
		{
			get { return (ModifierKeys & Keys.Control) == Keys.Control; }
		}

		/// <summary>
		/// Arrow keys pressed while a drawing window has the focus move (or, with Ctrl, rotate) the
		/// selection; held down they repeat.
		/// </summary>
		public bool PreFilterMessage(ref Message m)
		{
			const int WM_KEYDOWN = 0x100;
			const int WM_KEYUP = 0x101;
			if (m.Msg != WM_KEYDOWN && m.Msg != WM_KEYUP)
			{
				return false;
			}
			Keys key = (Keys)(int)m.WParam & Keys.KeyCode;
			if (key != Keys.Left && key != Keys.Right && key != Keys.Up && key != Keys.Down)
			{
				return false;
			}
			if (ActiveForm != this || ActiveMdiChild == null || !ActiveMdiChild.ContainsFocus || ActiveMdiChild.ActiveControl is TextBoxBase)
			{
				return false;
			}
			if (m.Msg == WM_KEYUP)
			{
				_RepeatTimer.Stop();
				return true;
			}
			if (!_RepeatTimer.Enabled)
			{
				// The first step is taken at once, the repeats after AutoRepeatDelay.
				KeyData = key;
				keyDownStarted = DateTime.MinValue;
				_RepeatTimer.Interval = AutoRepeatDelay;
				_RepeatTimer_Tick(this, EventArgs.Empty);
				_RepeatTimer.Start();
			}
			return true;
		}

		private void ArrowMoveSelection(Keys key, bool large)
		{
			double step = Globals.NudgeDistance * (large ? 10 : 1);
			double dx = key == Keys.Left ? -step : (key == Keys.Right ? step : 0);
			double dy = key == Keys.Down ? -step : (key == Keys.Up ? step : 0);
			Execute(string.Format(CultureInfo.InvariantCulture, "TRANSFORM:MOVE {0},{1},0", dx, dy));
		}

		private void ArrowRotateSelection(Keys key)
		{
			if (key != Keys.Left && key != Keys.Right || datasetMain.SelectedCount == 0)
			{
				return;
			}
			double angle = key == Keys.Left ? Globals.NudgeRotation : -Globals.NudgeRotation;
			double xMin = double.MaxValue, yMin = double.MaxValue, xMax = double.MinValue, yMax = double.MinValue;
			foreach (Entity entity in datasetMain.Selection)
			{
				xMin = Math.Min(xMin, entity.Bounds.XMin);
				yMin = Math.Min(yMin, entity.Bounds.YMin);
				xMax = Math.Max(xMax, entity.Bounds.XMax);
				yMax = Math.Max(yMax, entity.Bounds.YMax);
			}
			Execute(string.Format(CultureInfo.InvariantCulture, "TRANSFORM:ROTATE {0},{1},{2}", (xMin + xMax) / 2, (yMin + yMax) / 2, angle));
		}

		private void ArrowNestToDirection(Keys key, bool large)
		{
			InvokeNestingModule("ArrowNestToDirection", new object[] { key, large });
		}

		private void ArrowNestToRotation(Keys key)
		{
			InvokeNestingModule("ArrowNestToRotation", new object[] { key });
		}

		/// <summary>
		/// In manual nesting the nesting module moves the nest itself.
		/// </summary>
		private void InvokeNestingModule(string methodName, object[] args)
		{
			MethodInfo method = GetModuleFunction("NESTING", methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			if (method != null)
			{
				method.Invoke(GetModuleWindow("NESTING"), args);
			}
		}

		#endregion

		#region IToolShop

		public bool MainObjects_Contains(string name)
		{
			return mainObjects != null && mainObjects.Contains(name);
		}

		public object MainObjects_Value(string key)
		{
			return mainObjects == null ? null : mainObjects[key];
		}

		public void ShowSelectionInfo(double x, double y, double z)
		{
			sizeToolStripStatusLabel.Text = Units.GetString(x) + " x " + Units.GetString(y) + " x " + Units.GetString(z);
		}

		public bool IsForceExit()
		{
			return forceExit;
		}

		public void ShowErrorForm(string message, string caption)
		{
			MessageBoxEx.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public void ShowErrorFormWithException(string message, string caption, Exception e)
		{
			MessageBoxEx.Show(message + Environment.NewLine + Environment.NewLine + e.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public string NstRptSaveFile
		{
			get { return Properties.Settings.Default.NstRptSaveFile; }
			set { Properties.Settings.Default.NstRptSaveFile = value; }
		}

		public PaperSize NstRptPrintSize
		{
			get { return Properties.Settings.Default.NstRptPrintSize; }
			set { Properties.Settings.Default.NstRptPrintSize = value; }
		}

		public bool NstRptLandScape
		{
			get { return Properties.Settings.Default.NstRptLandScape; }
			set { Properties.Settings.Default.NstRptLandScape = value; }
		}

		public string NstRptPrinterName
		{
			get { return Properties.Settings.Default.NstRptPrinterName; }
			set { Properties.Settings.Default.NstRptPrinterName = value; }
		}

		public PaperSource NstRptPrintSource
		{
			get { return Properties.Settings.Default.NstRptPrintSource; }
			set { Properties.Settings.Default.NstRptPrintSource = value; }
		}

		public int NstRptLineWidth
		{
			get { return Properties.Settings.Default.NstRptLineWidth; }
			set { Properties.Settings.Default.NstRptLineWidth = value; }
		}

		public Color NstRptLineColor
		{
			get { return Properties.Settings.Default.NstRptLineColor; }
			set { Properties.Settings.Default.NstRptLineColor = value; }
		}

		public bool NstRptShowPartFilenames
		{
			get { return Properties.Settings.Default.NstRptShowPartFilenames; }
			set { Properties.Settings.Default.NstRptShowPartFilenames = value; }
		}

		public void SaveToolShopProperties()
		{
			Properties.Settings.Default.Save();
		}

		public BackgroundWorker GetATSParserBackgroundWorker()
		{
			return atsParser == null ? null : atsParser.BackgroundWorker;
		}

		public IList<string> GetJobLayers()
		{
			return datasetMain.LayersImported == null ? new List<string>() : new List<string>(datasetMain.LayersImported.Keys);
		}

		public void SetPrintDialogTitle(string title)
		{
			PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().LastOrDefault();
			if (preview != null)
			{
				preview.Text = title;
			}
		}

		public ToolStrip GetCustomToolbar()
		{
			return customToolbar;
		}

		public ToolStripPanel GetMainToolStripPanel()
		{
			return toolStripPanel1;
		}

		public string LayerSnapshotDirectory
		{
			get { return layerSnapshotDirectory; }
			set { layerSnapshotDirectory = value; }
		}

		public UndoManager GetUndoManager()
		{
			return undoManager;
		}

		#endregion
	}
}
