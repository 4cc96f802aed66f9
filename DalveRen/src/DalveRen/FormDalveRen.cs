/*
 * Imports one or more DXF files into the shared data set and drives a host MDI window that it
 * reaches only through reflection and text commands. ATPStart shows the open dialog, and its
 * FileOk handler collects per-file copy counts and import options. On OK it prepares the host view
 * and starts a BackgroundWorker. For each file, DoWork parses it, selects the entities it added
 * through DataChanged change records, and passes them to ProcessCurrentSelection for cleanup,
 * toolpathing, grouping, repositioning and copying. After the last file it runs optional nesting,
 * start-point and cut-order passes. RunWorkerCompleted restores the view, re-enables saving and
 * reports entities that were skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using ArtDataSet;
using CaldaRen.Dxf;
using ArtGeometry;
using ArtManagedLibrary;
using DataTools;

namespace DalveRen
{
	public partial class FormDalveRen : Form
	{
		/// <summary>
		/// Data set that every import step reads and writes; SetDataBase replaces this default
		/// instance.
		/// </summary>
		private ArtTSDataBase m_pdataSet = new ArtTSDataBase();

		/// <summary>
		/// Handles resolved by name and invoked with SettingsData.Globals.MdiParent as the target.
		/// The host must expose each one as a public instance method, because GetMethod yields null
		/// otherwise.
		/// </summary>
		private MethodInfo _ShowCommandInfo;
		private MethodInfo _Execute;
		private MethodInfo _GetModuleFunction;
		private MethodInfo _GetModuleWindow;
		private MethodInfo _ActivateModule;
		private MethodInfo _OpenNewJob;
		private MethodInfo _UpdateProgressBar;
		private MethodInfo _ShowProgressBar;
		private MethodInfo _ShowStatusText;
		private MethodInfo _EnableSaveAsInvoke;
		private MethodInfo _EnableSave;
		private MethodInfo _AddEnableSaveDatabaseDelegate;
		private MethodInfo _RemoveEnableSaveDatabaseDelegate;

		private MethodInfo _SetDBReferences;

		/// <summary>
		/// Fallback function name that Execute uses when a command names no function or names a
		/// mouse event.
		/// </summary>
		private String activeFunction;
		private List<String> @params;

		private BackgroundWorker backgroundWorker;
		private DxfReader m_pDXFReader;
		private DXFParserManaged dxfParserManaged;

		/// <summary>
		/// Null while nothing has been recorded. SaveChangeRecords creates it on the first change,
		/// and each reader sets it back to null after consuming it, so records never carry over
		/// from one file to the next.
		/// </summary>
		private List<ChangeRecord> changeRecords;

		private bool repositionOnImport;

		/// <summary>
		/// Keys are file paths and values are copy counts. Insertion order is kept, so files are
		/// processed and stacked in the order the dialog returned them.
		/// </summary>
		private OrderedDictionary dxfs;

		private bool nestOnImport;
		private string nestingTemplate;

		/// <summary>
		/// Entities gathered across all files for the final pass after the last file; ATPStart
		/// creates a new list for each import.
		/// </summary>
		private List<Entity> allImportedEntities;

		private bool importJob;

		/// <summary>
		/// Lets progress be reported only when the whole-number percentage rises, so repeated
		/// values are not sent to the host.
		/// </summary>
		private int highestPercentageReached;

		private int processedCount;
		private int totalCount;

		#region ATP Global Variables
		/// <summary>
		/// Options copied from the quantity form in openDialog_FileOk and read later on the worker
		/// thread.
		/// </summary>
		DynOtherSettings dOtherSettings;
		private bool ignoreLayers;
		private bool enableATP;
		private bool group;
		private bool applyToolpath;
		private bool cutOrder;
		private string cutOrderMode;
		private bool moveStartpoints;
		private string moveStartpointsMode;
		private bool outputNC;
		#endregion

		public FormDalveRen()
		{
			InitializeComponent();

			@params = new List<string>();
			activeFunction = "";

			backgroundWorker = null;
			m_pDXFReader = null;
			dxfParserManaged = null;

			// SettingsData.Globals.MdiParent must already be set before this form is constructed,
			// since the lookups read its runtime type.
			GetRefsToExternalFunctions();

			dOtherSettings = null;
		}

		private void GetRefsToExternalFunctions()
		{
			Type t = SettingsData.Globals.MdiParent.GetType();
			_ShowCommandInfo = t.GetMethod("ShowCommandInfo", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_Execute = t.GetMethod("Execute", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_GetModuleFunction = t.GetMethod("GetModuleFunction", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_GetModuleWindow = t.GetMethod("GetModuleWindow", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_ActivateModule = t.GetMethod("ActivateModule", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

			// Looked up on the MainInterface type rather than on t, yet invoked on MdiParent, so
			// MdiParent must be an instance of that type.
			_OpenNewJob = SettingsData.Globals.MainInterface.GetMethod("OpenNewJob", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_UpdateProgressBar = t.GetMethod("UpdateProgressBar", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_ShowProgressBar = t.GetMethod("ShowProgressBar", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_ShowStatusText = t.GetMethod("ShowStatusText", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_EnableSaveAsInvoke = t.GetMethod("EnableSaveAsInvoke", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_EnableSave = t.GetMethod("EnableSave", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

			_AddEnableSaveDatabaseDelegate = t.GetMethod("AddEnableSaveDatabaseDelegate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
			_RemoveEnableSaveDatabaseDelegate = t.GetMethod("RemoveEnableSaveDatabaseDelegate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);

			_SetDBReferences = t.GetMethod("SetDBReferences", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
		}

		#region Public Methods
		#region Global Get/Set method
		public void SetDataBase(ArtTSDataBase db)
		{
			m_pdataSet = db;
		}
		#endregion

		/// <summary>
		/// Returns the dialog result right away; when the DXF filter was used, the import keeps
		/// running on the worker after this method returns. The FileOk handler fills dxfs and the
		/// options before ShowDialog returns.
		/// </summary>
		public DialogResult ATPStart(OpenFileDialog dlg, bool import)
		{
			importJob = import;

			dlg.Multiselect = true;
			dlg.FileOk += new CancelEventHandler(openDialog_FileOk);

			DialogResult dgrTemp = dlg.ShowDialog();

			// Filter index 2 is the only one that starts an import here; for other filters the
			// result is only handed back to the caller.
			if (dgrTemp == DialogResult.OK && dlg.FilterIndex == 2)
			{
				//reset the ignore layers option
				if (ignoreLayers) 
				{
					m_pdataSet.LayersImported = null;
				}

				// A fresh parser is needed for each run because DoWork calls FillDataSet on this
				// instance, so it must exist before parseDXFInput starts the worker.
				dxfParserManaged = new DXFParserManaged(m_pdataSet, SettingsData.Globals.MdiParent);

				_OpenNewJob.Invoke(SettingsData.Globals.MdiParent, new object[] { import });
				allImportedEntities = new List<Entity>();

				_RemoveEnableSaveDatabaseDelegate.Invoke(SettingsData.Globals.MdiParent, null);
				_ShowStatusText.Invoke(SettingsData.Globals.MdiParent, new object[] { "Loading file  '" + " " + "'..." });
				_ShowProgressBar.Invoke(SettingsData.Globals.MdiParent, new object[] { true });

				// Cursor and mouse capture are restored in RunWorkerCompleted.
				SettingsData.Globals.MdiParent.ActiveMdiChild.Cursor = Cursors.WaitCursor;
				SettingsData.Globals.MdiParent.ActiveMdiChild.Capture = true;

				// The matching SuspendUpdateOff and FreezeCameraOff commands are sent only from
				// RunWorkerCompleted, so the view stays frozen until the worker finishes.
				SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "View:SuspendUpdateOn\r\n" });
                SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "View:FreezeCameraOn\r\n" });

				parseDXFInput(dxfs);
			}

			return dgrTemp;
		}

		/// <summary>
		/// Creates a new settings panel and moves its checkbox and group box onto the given tab
		/// page, keeping the panel in dOtherSettings.
		/// </summary>
		public void ATPOtherSettingsStart(TabPage targetPage)
		{
			dOtherSettings = new DynOtherSettings();
			targetPage.Controls.Add(dOtherSettings.enableATPcheckBox);
			targetPage.Controls.Add(dOtherSettings.atpGroupBox);
		}
		#endregion

		#region DXF Methods
		/// <summary>
		/// Runs while the dialog is still open, and setting e.Cancel keeps it open. For the DXF
		/// filter, each selected file starts with one copy before DynQuantityForm lets the user
		/// change the counts and options.
		/// </summary>
		private void openDialog_FileOk(object sender, CancelEventArgs e)
		{
			OpenFileDialog dlg = (OpenFileDialog)sender;

			if (dlg.FilterIndex == 2)
			{
				dxfs = new OrderedDictionary();

				foreach (string fileName in dlg.FileNames)
				{
					dxfs.Add(fileName, 1);
				}

				DynQuantityForm templateForm = new DynQuantityForm(dxfs, m_pdataSet);
				DialogResult result = templateForm.ShowDialog();
				if (result == DialogResult.OK)
				{
					dxfs = templateForm.DxfImportSettings;
					repositionOnImport = templateForm.repositionOnImportCheckBox.Checked;
					nestOnImport = templateForm.nestCheckBox.Checked;
					// An empty name is stored when no nesting template is chosen.
					nestingTemplate = (templateForm.nestingTemplateComboBox.SelectedItem == null ? "" : templateForm.nestingTemplateComboBox.SelectedItem.ToString());

					#region ATP Value Assignments
					ignoreLayers = templateForm.ignoreLayersCheckBox.Checked;
					enableATP = templateForm.enableATPCheckBox.Checked;
					group = templateForm.groupCheckBox.Checked;
					applyToolpath = templateForm.toolpathCheckBox.Checked;

					cutOrder = templateForm.cutOrderCheckBox.Checked;
					// When no mode is chosen, the global ATP default is used, and the same applies
					// to the start-point mode below.
					cutOrderMode = (templateForm.cutOrderComboBox.SelectedItem == null ? SettingsData.Globals_ATP.CutOrderMode : templateForm.cutOrderComboBox.SelectedItem.ToString());

					moveStartpoints = templateForm.moveStartpointsCheckBox.Checked;
					moveStartpointsMode = (templateForm.moveStartPointsModeComboBox.SelectedItem == null ? SettingsData.Globals_ATP.MoveStartPointsMode : templateForm.moveStartPointsModeComboBox.SelectedItem.ToString());

					outputNC = templateForm.outputNCFileCheckBox.Checked;
					#endregion
				}
				else
				{
					e.Cancel = true;
				}
			}
			else
			{
				// Other filters accept only a single file; importJob only selects the wording of
				// the message.
				if (dlg.FileNames.Length > 1)
				{
					string importOpen = (importJob ? "import" : "open");
					MessageBox.Show(String.Format("Multiple file {0} is only available for DXF files.", importOpen), "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.None);

					e.Cancel = true;
				}
			}
		}
		#endregion

		public void Execute(string cmd)
		{
			if (cmd.Length > 0)
			{
				string szTag = "";
				string szFunction = "";

				string[] szaParameters;
				DataTools.Methods.ProcessCommand(cmd, out szTag, out szFunction, out szaParameters);
				
				for (int i = 0; i < szaParameters.Length; i++)
				{
					@params.Add(szaParameters[i]);
				}

				szFunction = szFunction.ToUpper();
				szFunction = szFunction.Trim();

				if (szFunction.Length == 0)
				{
					szFunction = activeFunction;
				}

				// Mouse events carry no function of their own and are routed to the active
				// function.
				if (string.Compare(szFunction, "MOUSEDOWN") == 0)
				{
					szFunction = activeFunction;
				}
				else if (string.Compare(szFunction, "MOUSEUP") == 0)
				{
					szFunction = activeFunction;
				}
				else if (string.Compare(szFunction, "MOUSEMOVE") == 0)
				{
					szFunction = activeFunction;
				}

				if (string.Compare(szFunction, "REFRESHSELECTION") == 0)
				{
					@params.Clear();
				}
				else if (string.Compare(szFunction, "ENTITYID") == 0)
				{
					@params.Clear();
				}
				else if (string.Compare(szFunction, "CANCEL") == 0)
				{
					activeFunction = "";
					@params.Clear();
				}
				else
				{
					@params.Clear();
				}
			}
		}

		#region DXF Conversion Methods
		/// <summary>
		/// Creates the worker on first use and attaches handlers before each start.
		/// RunWorkerCompleted detaches them so a reused worker does not fire each handler twice.
		/// RunWorkerAsync throws if the worker is still busy.
		/// </summary>
		private void parseDXFInput(OrderedDictionary dxfList)
		{
			if (backgroundWorker == null)
			{
				backgroundWorker = new BackgroundWorker();
			}

			if (backgroundWorker != null)
			{
				backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
				backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
				backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);
				backgroundWorker.WorkerReportsProgress = true;
				backgroundWorker.RunWorkerAsync(dxfList);
			}
		}

		/// <summary>
		/// Runs on a background thread, and host UI calls that touch controls are marshalled with
		/// MdiParent.Invoke. For each file it clears the selection, parses the file and selects the
		/// entities it added. It then processes them and advances the vertical offset for the next
		/// file. Spline and block counts are summed into the returned ATPResult.
		/// </summary>
		private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			int selectedCount = 0;
			int polylineWithSplineCount = 0;
			
			bool showPolylineWithSplineNotification = false;

			int blockCount = 0;
			bool showBlockNotification = false;

			OrderedDictionary dxfList = (OrderedDictionary)e.Argument;

			IDictionaryEnumerator listEnumerator = dxfList.GetEnumerator();

			string dxfFileName = "";
			int numberOfCopies = 1;
			double nextY = 0.0;

			int percentage = 0;
			highestPercentageReached = 0;
			totalCount = dxfList.Count;
			processedCount = 0;
			
			while (listEnumerator.MoveNext())
			{
				m_pdataSet.UnSelectAll();
				m_pdataSet.EnableMutipleUndo();
				// Subscribed so that every entity FillDataSet adds is recorded; it is unsubscribed
				// right after the fill.
				m_pdataSet.DataChanged += new EventHandler<ArtDataSet.DatabaseChangedEventArgs>(SaveChangeRecords);

				dxfFileName = listEnumerator.Entry.Key.ToString();
				// Copy count as set in the quantity form.
				numberOfCopies = Convert.ToInt32(listEnumerator.Entry.Value);

				// Control.Invoke is synchronous, so the lambda reads the current file name before
				// the loop moves on.
				SettingsData.Globals.MdiParent.Invoke(new ThreadStart(() => _ShowStatusText.Invoke(SettingsData.Globals.MdiParent, new object[] { "Loading file  '" + dxfFileName + "'..." })));
				
				#region Calculate Percentage
				processedCount++;
				// With three files the reported values are 33, 66 and 100, since 2/3*100 = 66.67
				// truncates to 66.
				percentage = (int)(processedCount / Convert.ToDouble(totalCount) * 100.0);

				if (percentage > highestPercentageReached)
				{
					highestPercentageReached = percentage;
					backgroundWorker.ReportProgress(highestPercentageReached);
					Application.DoEvents();
				}
				#endregion

				m_pDXFReader = new CaldaRen.Dxf.DxfReader(dxfFileName);

				if (m_pDXFReader != null)
				{
					// Leaves the reader without a worker of its own; progress comes only from this
					// loop.
					m_pDXFReader.BackgroundWorker = null;
					m_pDXFReader.ParseDxfInput();

					dxfParserManaged.FillDataSet(m_pDXFReader);
					// Counts are summed only from files that raise the notice, and once a flag is
					// true it stays true. For example, files reporting 2 and 3 spline polylines
					// give a total of 5.
					if (dxfParserManaged.PolylineWithSplineShowNotification)
					{
						polylineWithSplineCount += dxfParserManaged.PolylineWithSplineCount;

						if (!showPolylineWithSplineNotification)
						{
							showPolylineWithSplineNotification = dxfParserManaged.PolylineWithSplineShowNotification;
						}
					}
					if (dxfParserManaged.BlockNotification)
					{
						blockCount += dxfParserManaged.BlockCount;

						if (!showBlockNotification)
						{
							showBlockNotification = dxfParserManaged.BlockNotification;
						}
					}

					//unsubscribe db changes
					m_pdataSet.DataChanged -= new EventHandler<ArtDataSet.DatabaseChangedEventArgs>(SaveChangeRecords);

					//if records exist
					if (changeRecords != null)
					{
						//for each changed records
						foreach (ChangeRecord cRecord in changeRecords)
						{
							//for the ADDED record
							if (cRecord.Type == ChangeType.ADDED)
							{
								//set the back ground importing worksheet active
								m_pdataSet.SetSheetNumber(cRecord.Entity, SettingsData.Globals.WorkSheet);
								// Only the entities this file added are moved to the current
								// worksheet and selected, so ProcessCurrentSelection works on this
								// file alone.
								m_pdataSet.SelectItem(cRecord.Entity.EntityID);
							}
						}

						// The list is cleared after use so that the copies recorded later in
						// ProcessCurrentSelection start from an empty list.
						SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Select:RefreshSelection\r\n" });
						changeRecords = null;
					}
					//end records changes

					ProcessCurrentSelection(numberOfCopies, 0.0, nextY, (selectedCount == 0));

					#region Separation between each file to be imported
					// Stacks files vertically with a gap of 5. A selection 20 high moves the next
					// file up by 25. No offset is added after the last file, because the check is
					// selectedCount < Count - 1.
					if (dxfList.Count > 1)
					{ 
						if (selectedCount < dxfList.Count - 1)
						{
							ArtGeometry.Bounds bounds = DataTools.Methods.GetBounds(m_pdataSet.Selection);

							if (bounds != null)
							{
								nextY += (5 + (bounds.YMax - bounds.YMin));
							}
						}
					}
					#endregion

					// Counts files read so far, which makes it the index of the next file and lets
					// the final pass below run once, after the last file.
					selectedCount++;
				}

				m_pdataSet.DisableMutipleUndo();
				// Final pass after the last file. With ATP enabled it reselects everything
				// imported, optionally nests it, and runs the per-sheet start-point and cut-order
				// commands.
				if (selectedCount == dxfList.Count)
				{
					//Perform toolpathing functions

					#region ATP Variables
					if (enableATP)
					{
						m_pdataSet.EnableMutipleUndo();
						foreach (Entity en in allImportedEntities)
						{
							m_pdataSet.SelectItem(en);
						}

						if (nestOnImport)
						{
							SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { String.Format("Nesting:NestSelectionByUsingTemplate {0}\n", nestingTemplate) });
						}
						if (moveStartpoints || cutOrder)
						{
							int currentSheetNumber = SettingsData.Globals.WorkSheet;

							// Each sheet is made current and fully selected before each command.
							// The original worksheet is restored after the loop.
							foreach (int sheetNumber in SettingsData.Globals.GetWorkSheets())
							{
								if (moveStartpoints)
								{
									m_pdataSet.UnSelectAll();
									SettingsData.Globals.WorkSheet = sheetNumber;
									m_pdataSet.SelectAllOnSheet(sheetNumber);
									SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { String.Format("ToolPath:ResetLeadinDirections {0}\n", moveStartpointsMode) });
								}
								if (cutOrder)
								{
									m_pdataSet.UnSelectAll();
									SettingsData.Globals.WorkSheet = sheetNumber;
									m_pdataSet.SelectAllOnSheet(sheetNumber);

									// The mode is compared exactly, so any value other than
									// "Columns" or "Rows" sends no cut-order command.
									if (cutOrderMode == "Columns")
									{
										SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { String.Format("ToolPath:CutOrderColumns {0}\n", "50") });
									}
									else if (cutOrderMode == "Rows")
									{
										SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { String.Format("ToolPath:CutOrderRows {0}\n", 50) });
									}
								}
							}

							SettingsData.Globals.WorkSheet = currentSheetNumber;
						}

						m_pdataSet.DisableMutipleUndo();

						// Copies the stored attributes from LayersLibrary onto the matching layers
						// of the data set; layers with no library entry are left as they are.
						foreach (KeyValuePair<string, Layer> l in m_pdataSet.LayerSetDictionary)
						{
							if (m_pdataSet.LayersLibrary.ContainsKey(l.Key))
							{
								l.Value.Hierarchy = m_pdataSet.LayersLibrary[l.Key].Hierarchy;
								l.Value.Import = m_pdataSet.LayersLibrary[l.Key].Import;
								l.Value.InvertShapes = m_pdataSet.LayersLibrary[l.Key].InvertShapes;
								l.Value.Locked = m_pdataSet.LayersLibrary[l.Key].Locked;
								l.Value.ToolpathingTemplate = m_pdataSet.LayersLibrary[l.Key].ToolpathingTemplate;
								l.Value.Visible = m_pdataSet.LayersLibrary[l.Key].Visible;
							}
						}
					}
					#endregion

					// Hands the finished data set to the host once, whether or not ATP ran.
					_SetDBReferences.Invoke(SettingsData.Globals.MdiParent, new object[] { m_pdataSet });
				}
			}

			// return value
			e.Result = new ATPResult(polylineWithSplineCount, showPolylineWithSplineNotification, blockCount, showBlockNotification);
		}

		/// <summary>
		/// Raised on the thread that started the worker, which is the UI thread here, and forwards
		/// the percentage to the host's progress bar.
		/// </summary>
		private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			_UpdateProgressBar.Invoke(SettingsData.Globals.MdiParent, new object[] { e.ProgressPercentage });
		}

		/// <summary>
		/// Appends each change as it happens. It is subscribed only around FillDataSet and
		/// CopyArrayWithGap, so the list holds just those changes.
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
		/// With ATP enabled, each unlocked imported layer in the selection is isolated and cleaned
		/// up, arranged, inverted or toolpathed according to that layer's flags. The collected
		/// entities are then grouped, recorded, moved and copied. Without ATP the global options
		/// are applied to the whole selection. isFirstProcessed becomes the True/False argument of
		/// the template command.
		/// </summary>
		private void ProcessCurrentSelection(int numberOfCopies, double startX, double startY, bool isFirstProcessed)
		{
			SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Select:RefreshSelection\r\n" });

			#region Changed for ATP

			string cmd;

			if (enableATP)
			{
				// A snapshot is needed because UnSelectAll and SelectAllOnLayer change Selection
				// inside the loop.
				List<Entity> allSelection = new List<Entity>(m_pdataSet.Selection);
				List<Entity> entitiesToGroup = null;

				//list of all the layers in the selection
				foreach (string layerKey in m_pdataSet.SelectionLayers)
				{
					//check to see if the key for the layer exists in the dictionary
					if (m_pdataSet.LayersImported.ContainsKey(layerKey))
					{
						//get the object
						Layer layer = m_pdataSet.LayersImported[layerKey];

						//if the layer is valid
						if (layer != null && !layer.Locked)
						{
							m_pdataSet.UnSelectAll();
							m_pdataSet.SelectAllOnLayer(allSelection, layer.Name);

							// Layers with no entities from this file are skipped.
							if (m_pdataSet.Selection.Count > 0)
							{
								if (SettingsData.Globals.CleanUpOnImport)
								{
									SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Transform:SimpleCleanup\n" });
								}

								if (layer.Hierarchy)
								{
									SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Transform:ArrangeHierarchy\n" });
								}

								if (layer.InvertShapes)
								{
									SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Select:InvertShapes\n" });
								}

								if (applyToolpath && layer.ToolpathingTemplate != null && layer.ToolpathingTemplate.Length > 0)
								{
									// For template T1 on the first file this builds
									// "Toolpath:ToolpathSelectionByUsingTemplate T1,True\n".
									cmd = "Toolpath:ToolpathSelectionByUsingTemplate " + layer.ToolpathingTemplate + "," + (isFirstProcessed ? bool.TrueString : bool.FalseString) + "\n";

									SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { cmd });
								}

								if (entitiesToGroup != null)
								{
									entitiesToGroup.AddRange(new List<Entity>(m_pdataSet.Selection));
								}
								else
								{
									entitiesToGroup = new List<Entity>(m_pdataSet.Selection);
								}
							}
						}
					}
				}
				//end selection

				if (entitiesToGroup != null)
				{
					// Reached only when at least one unlocked imported layer had entities;
					// otherwise this path moves and copies nothing for the file.
					m_pdataSet.UnSelectAll();
					foreach (Entity e in entitiesToGroup)
					{
						m_pdataSet.SelectItem(e);
					}

					if (m_pdataSet.Selection.Count > 0)
					{
						if (group)
						{
							SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Transform:Group\n" });
						}

						allImportedEntities.AddRange(new List<Entity>(m_pdataSet.Selection));
					}

					// MoveTo and CopyArrayWithGap run with multiple undo disabled, and it is
					// enabled again afterwards, back to the state DoWork set for the file.
					m_pdataSet.DisableMutipleUndo();
					cmd = "";

					if (repositionOnImport)
					{
						// InvariantCulture keeps '.' as the decimal mark regardless of locale.
						// With startY = 25.5 the command is "Transform:MoveTo 0,25.5,0,7\r\n".
						cmd = "Transform:MoveTo " + startX.ToString(CultureInfo.InvariantCulture) + "," + startY.ToString(CultureInfo.InvariantCulture) + "," + 0.ToString();
						cmd += "," + 7.ToString() + "\r\n";

						SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { cmd });
					}

					// Records the copies that the array command creates, so they are added to
					// allImportedEntities below.
					m_pdataSet.DataChanged += new EventHandler<DatabaseChangedEventArgs>(SaveChangeRecords);

					cmd = "Transform:CopyArrayWithGap " + 5.ToString() + "," + 5.ToString() + "," + 0.ToString();
					// The copy count is the fourth argument; 3 copies gives
					// "Transform:CopyArrayWithGap 5,5,0,3,1,0\r\n".
					cmd += "," + numberOfCopies.ToString() + "," + 1.ToString() + "," + 0.ToString() + "\r\n";

					SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { cmd });

					m_pdataSet.EnableMutipleUndo();

					m_pdataSet.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(SaveChangeRecords);
					//if records exist
					if (changeRecords != null)
					{
						//for each changed records
						foreach (ChangeRecord cRecord in changeRecords)
						{
							//get entities created then group them to be ATP for each row of DXF
							if (cRecord.Type == ChangeType.ADDED)
							{
								allImportedEntities.Add(cRecord.Entity);
							}
						}
						changeRecords = null;
					}
					//end records changes

				}
			}
			else
			{
				// Without ATP, the global cleanup and hierarchy options are used instead of the
				// per-layer flags.
				if (SettingsData.Globals.CleanUpOnImport)
				{
					SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Transform:SimpleCleanup\n" });
				}
				if (SettingsData.Globals.HierarchyOnImport)
				{
					SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Transform:ArrangeHierarchy\n" });
				}

				m_pdataSet.DisableMutipleUndo();
				cmd = "";

				if (repositionOnImport)
				{
					cmd = "Transform:MoveTo " + startX.ToString(CultureInfo.InvariantCulture) + "," + startY.ToString(CultureInfo.InvariantCulture) + "," + 0.ToString();
					cmd += "," + 7.ToString() + "\r\n";

					SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { cmd });
				}

				cmd = "Transform:CopyArrayWithGap " + 5.ToString() + "," + 5.ToString() + "," + 0.ToString();
				cmd += "," + numberOfCopies.ToString() + "," + 1.ToString() + "," + 0.ToString() + "\r\n";

				SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { cmd });

				m_pdataSet.EnableMutipleUndo();
			}
			#endregion
		}

		/// <summary>
		/// Runs after DoWork returns or throws. NC output is requested only when there was no
		/// error. The view commands undo those sent in ATPStart, saving is re-enabled, and the
		/// handlers are detached. The cursor and capture are then restored before the error or
		/// notice is shown.
		/// </summary>
		private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			#region ATP Methods
			if (e.Error == null && outputNC)
			{
				SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "System:OutputNC\n" });
			}
			#endregion

			m_pdataSet.ResetUndo();

			SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "View:NewDrawingLoaded\r\n" });
			SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "View:SuspendUpdateOff\r\n" });
			SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "View:FreezeCameraOff\r\n" });

			//move to center view of screen
			SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "View:ZoomExtents\r\n" });

			SettingsData.Globals.Execute.Invoke(SettingsData.Globals.MdiParent, new object[] { "Select:UpdateSheetCombobox\r\n" });

			// Runs EnableSaveAsInvoke on the UI thread whether or not this handler is already on
			// it.
			if (SettingsData.Globals.MdiParent.InvokeRequired)
			{
				SettingsData.Globals.MdiParent.Invoke(new ThreadStart(() => _EnableSaveAsInvoke.Invoke(SettingsData.Globals.MdiParent, null)));
			}
			else
			{
				_EnableSaveAsInvoke.Invoke(SettingsData.Globals.MdiParent, null);
			}

			_EnableSave.Invoke(SettingsData.Globals.MdiParent, null);
			_AddEnableSaveDatabaseDelegate.Invoke(SettingsData.Globals.MdiParent, null);

			// Removing a handler that is not attached has no effect, so this is harmless when
			// DoWork already unsubscribed.
			m_pdataSet.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(SaveChangeRecords);

			//reset and clear the layersImported
			m_pdataSet.LayersImported = null;

			if (backgroundWorker != null)
			{
				// Detached so the next parseDXFInput call, which attaches them again, does not
				// leave duplicates on a reused worker.
				backgroundWorker.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWork);
				backgroundWorker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
				backgroundWorker.ProgressChanged -= new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);
			}

			_ShowProgressBar.Invoke(SettingsData.Globals.MdiParent, new object[] { false });
			SettingsData.Globals.MdiParent.ActiveMdiChild.Capture = false;
			SettingsData.Globals.MdiParent.ActiveMdiChild.Cursor = Cursors.Default;
			Application.DoEvents();

			// e.Result is read only when there was no error, since reading it after a failure
			// would throw.
			if (e.Error != null)
			{
				MessageBox.Show(SettingsData.Globals.MdiParent, "An error occurred when loading drawing(s)." + Environment.NewLine +
				  "Details:" + Environment.NewLine + Environment.NewLine + e.Error.ToString(),
				  "ToolShop");
			}
			else
			{
				if (e.Result != null && (e.Result is ATPResult))
				{
					ATPResult result = (ATPResult)e.Result;

					if (result != null)
					{
						// One or both sections are shown, with a blank line between them when both
						// apply.
						if (result.PolylineWithSplineShowNotification || result.BlockNotification)
						{
							string message = "";

							if (result.PolylineWithSplineShowNotification)
							{
								message += "ToolShop was unable to process polylines with spline-fit verticies." + Environment.NewLine +
                                        "(" + result.PolylineWithSplineCount.ToString() + " entities were not imported)" + Environment.NewLine + Environment.NewLine +
                                        "Tip: Try saving the DXF file using 'DXF Release 12 (ASCII)' or older." + Environment.NewLine +
                                        "This will convert polyline splines to traditional polylines in some CAD programs.";

								if (result.BlockNotification)
								{
									message += Environment.NewLine + Environment.NewLine;
								}
							}

							if (result.BlockNotification)
							{
								message += "ToolShop was unable to process block entities." + Environment.NewLine +
                                        "(" + result.BlockCount.ToString() + " entities were not imported)" + Environment.NewLine + Environment.NewLine +
                                        "Tip: Explode block entities before saving them to DXF file.";
							}

							MessageBox.Show(SettingsData.Globals.MdiParent, message, "ToolShop");
						}					
					}

				}
			}
		}
		#endregion
	}
}
