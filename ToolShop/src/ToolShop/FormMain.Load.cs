/*
 * Runs the main window's startup and keeps its macro buttons current. FormMain_Load shows a splash
 * window, reads settings and loads licensed modules, objects and menus. It then either hands
 * control to the controller module or merges the ribbons and lays out toolbars from the
 * application configuration. After that it checks driver files, loads master templates and may
 * reopen the last job. Every .macro file in the Macros folder becomes a ribbon button, and a
 * FileSystemWatcher routes each change through SetupMacroButton, which keys buttons by file name
 * without extension. The remaining handlers mirror the global UI-disabled state and the machine
 * name, and the new-job methods clear worksheets, generated vertices and the dataset.
 */
using CaldaRen;
using ArtControlLibrary;
using ArtGeometry;
using ArtManagedLibrary;
using ArtMessageBox;
using DataTools;
using Office2007Renderer;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using SettingsData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ToolShop
{
	/// <summary>
	/// Form for the ToolShop application.
	/// </summary>
	public partial class FormMain : QRibbonForm, IToolShop, IMessageFilter
	{
		#region Event Handlers
		/// <summary>
		/// When forceExit is set or the licensed modules fail to load, control falls through to
		/// Application.Exit; the successful path returns before reaching it.
		/// </summary>
		private void FormMain_Load(object sender, System.EventArgs e)
		{
			WindowState = FormWindowState.Maximized;

			if (File.Exists(CommonPaths.APP_ICON))
			{
				Icon = new Icon(CommonPaths.APP_ICON);
			}

			WindowState = FormWindowState.Maximized;

			// The ribbon, application button, quick launch and all four panels stay hidden while
			// loading; after the splash closes they are shown again according to which path was
			// taken.
			Ribbon.Visible = false;
			ribbonApplicationButton.Visible = false;
			quickLaunch.Visible = false;
			toolStripPanel1.Visible = false;
			toolStripPanel2.Visible = false;
			toolStripPanel3.Visible = false;
			toolStripPanel4.Visible = false;

			// The splash uses an image from disk when that file exists and an embedded bitmap
			// otherwise.
			splashWindow = new QTranslucentWindow();

			if (File.Exists(CommonPaths.SPLASHSCR_IMAGE))
				splashWindow.BackgroundImage = Image.FromFile(CommonPaths.SPLASHSCR_IMAGE);
			else
				splashWindow.BackgroundImage = ImageResources.GetBitmap10();

			splashWindow.Tag = splashWindow.BackgroundImage;
			splashWindow.Owner = this;
			splashWindow.ShowCenteredOnScreen();
			splashWindow.BringToFront();

			// Loading runs on the UI thread, so Application.DoEvents is what lets the splash
			// repaint its new status text.
			SetSplashStatus("Loading licenced modules...");
			Application.DoEvents();

			// The list must exist before AddNewToolbar is called below; the layout step later
			// sorts and joins its contents.
			toolbars = new List<ToolStrip>();
			Cursor = Cursors.WaitCursor;
			MainMenuStrip.Enabled = false;

			ReadGlobalSettings();

			// Both handlers are attached before modules load, so changes raised from here on,
			// including the TriggerMachineInstalled call further down, reach the ribbon enabled
			// state and the machine status label.
			Globals.OnUIDisabledChanged += new EventHandler(Globals_OnUIDisabledChanged);
			MachineConfiguration.MachineInstalled += new EventHandler(MachineConfiguration_MachineInstalled);
			if (!forceExit)
			{
				if (LoadLicencedModules())
				{
					OnDeviceRemovedDisabled = false;
					Application.DoEvents();

					mainObjects = assemblyLoader.LOADLIBRARY(null);
					Application.DoEvents();

					// The panels are emptied here; toolbars registered through AddNewToolbar are
					// joined to a panel later in the layout step.
					toolStripPanel1.Controls.Clear();
					toolStripPanel2.Controls.Clear();
					toolStripPanel3.Controls.Clear();
					toolStripPanel4.Controls.Clear();
					SetSplashStatus("Initialising...");
					AddNewToolbar(customToolbar);
					standardToolbar.Visible = false;
					AddNewToolbar(standardToolbar);
					snapsToolbar.Visible = true;
					// Above 96 DPI the toolbar's current size becomes its minimum, automatic
					// sizing is turned off and the height is set to 28 pixels.
					if (Globals.DPI > 96)
					{
						snapsToolbar.MinimumSize = snapsToolbar.Size;
						snapsToolbar.AutoSize = false;
						snapsToolbar.Height = 28;
					}
					AddNewToolbar(snapsToolbar);


					RibbonMainMenuWindow = new AppRibbonWindow();
					ribbonApplicationButton.CustomChildWindow = RibbonMainMenuWindow;
					OpenAllObjects();
					SetSplashStatus("Opening menus...");
					OpenAllMenus();


					// One renderer instance is shared by the four panels and by every toolbar
					// joined below.
					Office2007Renderer.Office2007Renderer office2007Renderer =
						new Office2007Renderer.Office2007Renderer();

					toolStripPanel1.Renderer = office2007Renderer;
					toolStripPanel2.Renderer = office2007Renderer;
					toolStripPanel3.Renderer = office2007Renderer;
					toolStripPanel4.Renderer = office2007Renderer;

					// In controller mode message boxes and file dialogs switch to touch use and
					// the "ART Controller()" command runs, while ribbon merging and toolbar layout
					// are skipped entirely.
					if (ARTControllerLoaded || Globals.ModuleExists(CommonModuleNames.MODULE_ART_CONTROLLER))
					{
						ARTControllerLoaded = true;

						ArtMessageBox.MessageBoxEx.useTouch = true;
						ArtTouch.DynFileDialog.useTouch = true;

						Execute("ART Controller()");
					}
					else
					{
						// The custom toolbar lookup below reads ribbonItems and their panels'
						// visibility, so merging and sorting come first.
						PerformRibbonMerging();

						SortRibbonParts(Ribbon, true);

						// Load custom toolbar
						Configuration configToolbars = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
						// The section group is null when the configuration has no
						// "ToolbarSettings" group, and that leads to the free-form layout below.
						ConfigurationSectionGroup toolbartsGroup = configToolbars.SectionGroups.Get("ToolbarSettings");

						// The toolbar is only shown if atleast one item exists.
						if (toolbartsGroup != null)
						{
							IEnumerator ienumToolbarSecions = toolbartsGroup.Sections.GetEnumerator();

							bool bFoundCustomToolbar = false;
							List<string> listCustomToolbarItems = new List<string>();

							// A "customToolbar" section supplies the button names. The first
							// section whose ToolStripContainer is 0 nulls the group and stops the
							// scan, so sections after it are not read and a customToolbar section
							// listed later adds no items.
							while (ienumToolbarSecions.MoveNext())
							{
								ToolbarSettingsData toolbarSectionData = (ToolbarSettingsData)ienumToolbarSecions.Current;

								if (toolbarSectionData.SectionInformation.Name == "customToolbar")
								{
									bFoundCustomToolbar = true;
									foreach (ToolbarButton button in toolbarSectionData.ToolbarButtons)
									{
										// Add the button to the list of buttons to create.
										listCustomToolbarItems.Add(button.ButtonName);
									}
								}

								if (toolbarSectionData.ToolStripContainer == 0)
								{
									// We are not using a toolstrip so
									// Clear the toolstripgroup it will now be handled by the dynamically created Ribbonbar.
									toolbartsGroup = null;
									break;
								}
							}

							// Keys are "PanelTitle|ItemTitle" with runs of whitespace collapsed,
							// so panel "Draw  Tools" and item "Line" give "Draw Tools|Line". Only
							// visible items on visible panels are added, the first item wins for a
							// repeated key, and the null "SEPARATOR" entry lets the configuration
							// name separators.
							if (bFoundCustomToolbar && listCustomToolbarItems.Count > 0)
							{
								Dictionary<string, QRibbonItem> allRibbonItems = new Dictionary<string, QRibbonItem>();

								allRibbonItems.Add("SEPARATOR", null);

								foreach (QRibbonItem qribbonItem in ribbonItems)
								{
									if (qribbonItem.RibbonPanel != null && qribbonItem.RibbonPanel.Visible && qribbonItem.Visible)
									{
										string panelTitle = string.Empty;
										panelTitle = qribbonItem.RibbonPanel.Title + "|";

										string panelandControlTitle = panelTitle + qribbonItem.Title;
										//double spaces replaced with single space
										panelandControlTitle = Regex.Replace(panelandControlTitle, @"\s+", " ");

										if (!allRibbonItems.ContainsKey(panelandControlTitle))
										{
											allRibbonItems.Add(panelandControlTitle, qribbonItem);
										}
									}
								}
								ToolStrip customToolstrip = Globals.GetCustomToolbar();
								if (customToolstrip != null)
								{
									customToolstrip.Items.Clear();

									// Configured names are matched exactly as written, with no
									// whitespace collapsing, and names with no matching key are
									// skipped. "SEPARATOR" splits into one part and adds a
									// separator. A two-part name adds a 16x16 button whose tooltip
									// is the text after '|' and whose Tag holds the ribbon item,
									// activated as code on click.
									foreach (string panelAndItemTitle in listCustomToolbarItems)
									{
										if (allRibbonItems.ContainsKey(panelAndItemTitle))
										{
											QRibbonItem item = allRibbonItems[panelAndItemTitle];
											string[] splittext = panelAndItemTitle.Split('|');
											if (splittext.Length == 2)
											{
												// Add the button to custom toolbar using the icon, text,
												// and source ribbon item given in the configuration file
												ToolStripItem ribbonButton = customToolstrip.Items.Add(new Icon(item.Icon, new Size(16, 16)).ToBitmap());
												ribbonButton.ToolTipText = splittext[1].Trim();
												ribbonButton.Tag = item;
												ribbonButton.Click += (senderSub, eSub) =>
												{
													ToolStripItem sourceButton = (ToolStripItem)senderSub;
													if (sourceButton != null)
													{
														QRibbonItem itemSub = (QRibbonItem)sourceButton.Tag;
														if (itemSub != null)
															itemSub.Activate(QCompositeActivationType.Code);
													}
												};
											}
											else if (splittext.Length > 0)
											{
												if (splittext[0] == "SEPARATOR")
												{
													customToolstrip.Items.Add(new ToolStripSeparator());
												}
											}
										}
									}
									// The custom toolbar is only shown when at least one button or
									// separator was added.
									if (customToolstrip.Items.Count > 0)
									{
										if (Globals.DPI > 96)
										{
											customToolstrip.MinimumSize = customToolstrip.Size;
											customToolstrip.AutoSize = false;
											customToolstrip.Height = 28;
										}
										// Show the custom toolbar
										customToolstrip.Visible = true;
									}
								}
							}
						}

						// Arrange toolbars
						Point ptLocation = new Point(0, 0);
						// In free-form layout the toolbars are sorted with TabIndexComparer, and
						// every TabIndex range joins toolStripPanel1 at the origin.
						if (toolbartsGroup == null)
						{
							toolbars.Sort(new TabIndexComparer());

							foreach (ToolStrip toolstrip in toolbars)
							{
								toolstrip.Renderer = office2007Renderer;
								if (toolstrip.TabIndex < 20)
								{
									toolStripPanel1.Join(toolstrip, ptLocation);
								}
								else if (toolstrip.TabIndex > 19 && toolstrip.TabIndex < 30)
								{
									toolStripPanel1.Join(toolstrip, ptLocation);
								}
								else
								{
									toolStripPanel1.Join(toolstrip, ptLocation);
								}
							}
						}
						else
						{
							// The sections are copied into a list so they can be searched by name
							// and sorted.
							List<ConfigurationSection> toolbartsSections = new List<ConfigurationSection>();
							IEnumerator ienumToolbarSecions = toolbartsGroup.Sections.GetEnumerator();
							while (ienumToolbarSecions.MoveNext())
							{
								toolbartsSections.Add((ConfigurationSection)ienumToolbarSecions.Current);
							}

							// If any toolbar has no configuration section with its Name, the whole
							// layout falls back to free form.
							bool bloadFreeForm = false;
							foreach (ToolStrip toolStripSub in toolbars)
							{
								toolStripSub.Renderer = office2007Renderer;
								ConfigurationSection findMe = toolbartsSections.Find(
							(sectionSub) =>
							{
								if (sectionSub.SectionInformation.Name == toolStripSub.Name)
									return true;
								else
									return false;
							});
								if (findMe == null)
								{
									bloadFreeForm = true;
									break;
								}
							}

							if (bloadFreeForm)
							{
								// some new toolbar(s) was/were introduced - just load in free form
								toolbars.Sort(new TabIndexComparer());
								foreach (ToolStrip toolStripSub in toolbars)
								{
									if (toolStripSub.TabIndex < 20)
									{
										toolStripPanel1.Join(toolStripSub, ptLocation);
									}
									else if (toolStripSub.TabIndex > 19 && toolStripSub.TabIndex < 30)
									{
										toolStripPanel1.Join(toolStripSub, ptLocation);
									}
									else
									{
										toolStripPanel1.Join(toolStripSub, ptLocation);
									}
								}
								//END load toolbars in free-form
							}
							else
							{
								// Sections are taken in ToolbarPositionComparer order, and each
								// one's toolbar is found by name. Containers 1 to 3 join at
								// ptLocation, container 4 joins at row 0, and any other value
								// leaves the toolbar unjoined.
								ToolbarPositionComparer sortComparer = new ToolbarPositionComparer();
								toolbartsSections.Sort(sortComparer);

								int containerId = 1;

								int findMeIndex = -1;
								// The predicate reads findMeIndex through the closure, so
								// findMeIndex must be set to the current section index before each
								// Find call.
								Predicate<ToolStrip> predicateSub =
							(sectionSub) =>
							{
								ToolbarSettingsData toolbarSectionData =
									(ToolbarSettingsData)toolbartsSections[findMeIndex];
								return sectionSub.Name == toolbarSectionData.SectionInformation.Name;
							};

								ToolStrip found = null;
								for (int index = 0; index < toolbartsSections.Count; ++index)
								{
									ToolbarSettingsData toolbarSectionData = (ToolbarSettingsData)toolbartsSections[index];
									containerId = toolbarSectionData.ToolStripContainer;

									findMeIndex = index;

									found = toolbars.Find((predicateSub));

									if (found != null)
									{
										switch (containerId)
										{
											case 1:
												toolStripPanel1.Join(found, ptLocation);
												break;
											case 2:
												toolStripPanel1.Join(found, ptLocation);
												break;
											case 3:
												toolStripPanel1.Join(found, ptLocation);
												break;
											case 4:
												toolStripPanel1.Join(found, 0);
												break;
										}
										if (!toolbars.Contains(found))
										{
											toolbars.Add(found);
										}
									}
								}
							}
						}
					}



					// The splash closes only once layout is finished, and then the panels are
					// shown to match the path taken above.
					splashWindow.Close();
					splashWindow = null;

					if (ARTControllerLoaded || Globals.ModuleExists(CommonModuleNames.MODULE_ART_CONTROLLER))
					{
						toolStripPanel1.Visible = true;
						toolStripPanel2.Visible = true;

						// In controller mode every ribbon listed in ribbonsToMerge is hidden, and
						// only the first two panels are shown.
						foreach (QRibbon qRibbonItem in ribbonsToMerge)
						{
							qRibbonItem.Visible = false;
						}
					}
					else
					{
						Ribbon.Visible = true;
						ribbonApplicationButton.Visible = true;
						quickLaunch.Visible = true;
						toolStripPanel1.Visible = true;
					}





					Cursor = Cursors.Default;
					// hook database global function
					SetDBReferences(datasetMain);

					ActivateSelect();

					// Each licence setting is run as a command, in list order, and only when the
					// list is not null.
					if (null != licenceSettings)
					{
						foreach (string command in licenceSettings)
							Execute(command);
					}
					// With the drivers folder present, setup opens when neither driver DLL is in
					// the ToolShop folder and the drivers folder has no file with the searched
					// name; a failed search leaves it closed. Without that folder, setup opens
					// unless both DLLs are present, so a single DLL still opens it.
					string ToolshopDir = Globals.ToolShopDir;
					bool bLaunchDevice = false;
					if (System.IO.Directory.Exists(Globals.DriversDir))
					{
						if (!System.IO.File.Exists(Path.Combine(ToolshopDir, @"ARTStepMotorsUSBDriver.dll"))
							&& !System.IO.File.Exists(Path.Combine(ToolshopDir, @"ARTStepMotorsUSBDriverCore.dll")))
						{
							string[] existingDlls = new string[0];
							try
							{
								existingDlls =
									System.IO.Directory.GetFiles(Globals.DriversDir, "Safran2.dll",
										  System.IO.SearchOption.TopDirectoryOnly);
								if (existingDlls.Length < 1)
								{
									bLaunchDevice = true;
								}
							}
							catch (Exception)
							{
							}
						}
					}
					else
					{
						if (System.IO.File.Exists(Path.Combine(ToolshopDir, @"ARTStepMotorsUSBDriver.dll"))
							&& System.IO.File.Exists(Path.Combine(ToolshopDir, @"ARTStepMotorsUSBDriverCore.dll")))
						{
							bLaunchDevice = false;
						}
						else
						{
							bLaunchDevice = true;
						}
					}
					if (bLaunchDevice)
					{
						Execute("OpenMachineSetup()");
					}
					// Saved data collections are read first, then the machine-installed event is
					// raised, which the handler subscribed above turns into the status label text.
					datasetMain.ReadSavedDataCollections();
					MachineConfiguration.TriggerMachineInstalled();

					if (ARTControllerLoaded)
					{
						Globals.ExecuteMdiParent("SwitchToLook()");
					}

					// Program.appDataDirectory is tested as a file, the saved default job.
					// Answering Yes marks it to be opened at the end of loading, and answering No
					// deletes it. When there is no such file, the virtual dongle is queried if it
					// is operational and the material selection handler runs.
					bool promptuser = false;
					if (System.IO.File.Exists(Program.appDataDirectory))
					{
						if (ArtMessageBox.MessageBoxEx.Show(StringTable.OpenLastUsedJobMessageBoxText,
							StringTable.OpenLastUsedJobMessageBoxTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
						{
							// oepn the default job file.
							promptuser = true;

						}
						else
						{
							// delete the default job file.
							System.IO.File.Delete(Program.appDataDirectory);
						}
					}
					else
					{
						//select look in default material
						if (CaldaRen.LicenceSecurity.VirtualDongleOperational)
							CaldaRen.LicenceSecurity.QueryVirtualDongle("DEMO9", new object[0]);
						selectmaterialToolStripMenuItem_Click(this, null);
					}
					// The wait cursor and mouse capture cover template loading, which shows a
					// progress window when a job will be reopened and status-bar text otherwise.
					Cursor = Cursors.WaitCursor;
					Capture = true;
					if (promptuser)
					{
						IProgressReporter progress = ProgressReporter.Show("Please wait", StringTable.LoadingMaterialsPleaseWait);
						AllTemplates.LoadMasterTemplates();
						progress.Close();
					}
					else
					{
						ShowStatusText(StringTable.LoadingMaterialsPleaseWait);
						AllTemplates.LoadMasterTemplates();
						ShowStatusText(string.Empty);
					}
					MainMenuStrip.Enabled = true;

					MouseCoordinatesVisibility(true);
					Cursor = Cursors.Default;
					Capture = false;
					// Once the postponed flag is cleared, a removal recorded in DeviceWasRemoved
					// is handled now and the flag is reset.
					OnDeviceRemovedPostPoned = false;
					if (DeviceWasRemoved)
					{
						// Don't start on disconnect bubble.
						OnDeviceRemoved();
						DeviceWasRemoved = false;
					}
					RefreshSnapButtons();
					// saveGlobalSettings becomes true only when loading reaches this point.
					saveGlobalSettings = true;

					// The last job is opened only after the templates are loaded and the toolbars
					// are set up.
					if (promptuser)
						OpenJob(ExportFormat.ATS, Program.appDataDirectory, false);

					// BEGIN: Macros
					SetupMacrosToolbar();
					// END: Macros

					MinimizeBox = true;
					return;
				}
			}

			Application.Exit();
		}
		#endregion

		#region Macro
		/// <summary>
		/// Without a Macros folder, or with no .macro files in it, the Macros page button is hidden
		/// and no watcher is created, so a folder that is empty at startup is not watched.
		/// </summary>
		private void SetupMacrosToolbar()
		{
			string macrosdir = Path.Combine(Globals.ToolShopDir, "Macros");
			if (!Directory.Exists(macrosdir))
			{
				this.ribbonPageMacros.ButtonVisible = false;
				return;
			}

			string[] macros = Directory.GetFiles(macrosdir, "*.macro");
			if (macros.Length == 0)
			{
				this.ribbonPageMacros.ButtonVisible = false;
				return;
			}

			foreach (string macro in macros)
			{
				SetupMacroButton(macro);
			}

			// SynchronizingObject marshals watcher events onto the form's thread so the handlers
			// can change the ribbon. Changed and Created share one handler, which rebuilds the
			// button.
			macrosListener = new FileSystemWatcher(macrosdir, "*.macro");
			macrosListener.BeginInit();
			macrosListener.SynchronizingObject = this;
			macrosListener.Changed += new FileSystemEventHandler(macrosListener_Created);
			macrosListener.Created += new FileSystemEventHandler(macrosListener_Created);
			macrosListener.Deleted += new FileSystemEventHandler(macrosListener_Deleted);
			macrosListener.Renamed += new RenamedEventHandler(macrosListener_Renamed);
			macrosListener.NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.LastWrite;
			macrosListener.EndInit();
			macrosListener.EnableRaisingEvents = true;
		}

		/// <summary>
		/// The button under the old name is removed and one is built for the new path;
		/// SetupMacroButton returns without a button if that file does not exist.
		/// </summary>
		void macrosListener_Renamed(object sender, RenamedEventArgs e)
		{
			string filename = Path.GetFileNameWithoutExtension(e.OldFullPath);
			if (macroButtons.ContainsKey(filename))
			{
				// Delete existing item
				macroButtons[filename].ParentCollection.Remove(macroButtons[filename]);
				macroButtons[filename].Dispose();
				macroButtons.Remove(filename);
			}

			SetupMacroButton(e.FullPath);
		}

		/// <summary>
		/// Removal takes the button out of its parent collection, disposes it and drops it from
		/// macroButtons, keyed by the name without extension.
		/// </summary>
		void macrosListener_Deleted(object sender, FileSystemEventArgs e)
		{
			string filename = Path.GetFileNameWithoutExtension(e.FullPath);
			if (macroButtons.ContainsKey(filename))
			{
				// Delete existing item
				macroButtons[filename].ParentCollection.Remove(macroButtons[filename]);
				macroButtons[filename].Dispose();
				macroButtons.Remove(filename);
			}
		}

		void macrosListener_Created(object sender, FileSystemEventArgs e)
		{
			// New macro
			SetupMacroButton(e.FullPath);
		}

		/// <summary>
		/// Any existing button for the same base name is removed first, so repeated calls refresh a
		/// button rather than duplicate it.
		/// </summary>
		private void SetupMacroButton(string filename)
		{
			string filenamenonext = Path.GetFileNameWithoutExtension(filename);
			if (macroButtons.ContainsKey(filenamenonext))
			{
				// Delete existing item
				macroButtons[filenamenonext].ParentCollection.Remove(macroButtons[filenamenonext]);
				macroButtons[filenamenonext].Dispose();
				macroButtons.Remove(filenamenonext);
			}

			if (!File.Exists(filename))
			{
				return;
			}

			// load up the macro and parse its icon and title
			string title = filenamenonext;
			// The start comments are read through PythonScriptHost with case-insensitive keys
			// TITLE, ICON and VISIBLE. The local named visible becomes true when VISIBLE is FALSE
			// or NO, and a true value ends the method without a button. Any exception while
			// reading is ignored, leaving the title as the file name.
			bool visible = false;
			System.Drawing.Icon icon = null;
			try
			{
				foreach (KeyValuePair<string, string> comment in PythonScriptHost.ReadStartComments(filename))
				{
					switch (comment.Key.ToUpper())
					{
						case "TITLE":
							title = comment.Value.Trim();
							break;
						case "ICON":
							string iconFilename = comment.Value.Trim();
							// A missing icon file moves on to the next comment and leaves the icon
							// unset.
							if (!File.Exists(iconFilename))
								continue;
							icon = new Icon(iconFilename);
							break;
						case "VISIBLE":
							string strbool = comment.Value.Trim().ToUpper();
							if (strbool == "FALSE" || strbool == "NO")
								visible = true;
							break;
					}
				}
			}
			catch
			{
			}

			// Found visible=false
			if (visible)
				return;

			// Did not find an icon in the macro file so look for an image with the same prefix
			if (icon == null)
			{
				// The fallback looks for a sibling file with the same base name, trying .ico,
				// .png, .jpg and .bmp in that order, and turns images into icons via GetHicon.
				// With none found, the built-in icon is used below.
				string prefix = Path.Combine(Path.GetDirectoryName(filename), Path.GetFileNameWithoutExtension(filename));
				if (File.Exists(prefix + ".ico"))
				{
					icon = new Icon(prefix + ".ico");
				}
				else if (File.Exists(prefix + ".png"))
				{
					Image image = Image.FromFile(prefix + ".png");
					icon = Icon.FromHandle(((Bitmap)image).GetHicon());
				}
				else if (System.IO.File.Exists(prefix + ".jpg"))
				{
					Image image = Image.FromFile(prefix + ".jpg");
					icon = Icon.FromHandle(((Bitmap)image).GetHicon());
				}
				else if (System.IO.File.Exists(prefix + ".bmp"))
				{
					Image image = Image.FromFile(prefix + ".bmp");
					icon = Icon.FromHandle(((Bitmap)image).GetHicon());
				}
			}

			// Create the new GUI
			QRibbonItem macroItem = new QRibbonItem();
			macroItem.Title = title;
			macroItem.Icon = icon ?? ImageResources.GetIcon17();
			macroItem.Configuration.IconConfiguration.IconSize = new System.Drawing.Size(32, 32);
			macroItem.Configuration.TitleConfiguration.ContentAlignmentHorizontal = QPartAlignment.Center;
			macroItem.Configuration.TitleConfiguration.MaximumSize = new System.Drawing.Size(55, 0);
			macroItem.Configuration.TitleConfiguration.WrapText = true;
			macroItem.ItemActivated += new Qios.DevSuite.Components.QCompositeEventHandler(macroItem_ItemActivated);
			macroItem.Configuration.Direction = QPartDirection.Vertical;
			macroItem.ToolTipText = filename;
			macroItem.ItemName = filenamenonext;

			macroButtons.Add(filenamenonext, macroItem);

			this.ribbonPanelMacros.Items.Add(macroItem);
		}

		/// <summary>
		/// Nothing happens if the file has gone. Pending commands are cancelled and the
		/// manipulation tool reset before the script runs with multiple undo enabled; afterwards
		/// the data is marked modified and the views are regenerated through commands.
		/// </summary>
		void macroItem_ItemActivated(object sender, QCompositeEventArgs e)
		{
			string filename = e.Item.ToolTipText;
			if (!System.IO.File.Exists(filename))
				return;

			Execute(@"CancelPendingCommands()");
			Execute(@"ResetManipulationTool()");
			datasetMain.EnableMutipleUndo();
			PythonScriptHost macory = new PythonScriptHost(datasetMain);
			macory.EvaluateScriptFile(filename);
			datasetMain.DisableMutipleUndo();
			Execute(@"SetDataModified()");
			Execute(@"MarkOffsets()");
			Execute(@"GenerateMultipleLazer3dWindows()");
			Execute(@"View2(8)");
		}
		#endregion

		#region Interface Implementations

		/// <summary>
		/// This gives IToolShop callers the same start-comment reader that macro buttons use.
		/// </summary>
		IEnumerable<KeyValuePair<string, string>> IToolShop.GetMacroComments(string filename)
		{
			return PythonScriptHost.ReadStartComments(filename);
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// The handler may be raised off the UI thread, so it re-posts itself with BeginInvoke. It
		/// does nothing once the form is disposed or has no handle, and otherwise enables the
		/// ribbon, application button, quick launch and all four panels when the UI is not
		/// disabled.
		/// </summary>
		private void Globals_OnUIDisabledChanged(object sender, EventArgs e)
		{
			// Ensures thread safety:
			if (InvokeRequired)
			{
				BeginInvoke(new Action<object, EventArgs>(Globals_OnUIDisabledChanged), sender, e);
				return;
			}

			if (IsHandleCreated && !IsDisposed)
			{
				bool enabled = !Globals.IsUIDisabled;
				ribbonApplicationButton.Enabled = enabled;
				Ribbon.Enabled = enabled;
				quickLaunch.Enabled = enabled;
				toolStripPanel1.Enabled = enabled;
				toolStripPanel2.Enabled = enabled;
				toolStripPanel3.Enabled = enabled;
				toolStripPanel4.Enabled = enabled;
			}
		}

		/// <summary>
		/// When the sender is a MachineConfiguration its Name is shown. Otherwise the name comes
		/// from the "GetActiveMachineName()" command and is shown only when it is a string, leaving
		/// the label unchanged in any other case.
		/// </summary>
		private void MachineConfiguration_MachineInstalled(object sender, EventArgs e)
		{
			MachineConfiguration machine = sender as MachineConfiguration;
			if (machine != null)
			{
				machineToolStripStatusLabel.Visible = true;
				machineToolStripStatusLabel.Text = "Machine: " + machine.Name;
			}
			else
			{
				object currentMachineInformation = Execute("GetActiveMachineName()");
				if (currentMachineInformation is string)
				{
					machineToolStripStatusLabel.Visible = true;
					machineToolStripStatusLabel.Text = "Machine: " + currentMachineInformation.ToString();
				}
			}
		}

		/// <summary>
		/// The active module is deactivated before the open dialog appears.
		/// </summary>
		private void mnuOpen_Click(object sender, System.EventArgs e)
		{
			DeactivateModule();
			OpenJobDialog(false);
		}

		#endregion

		#region New Job

		/// <summary>
		/// With importJob true the current module is only deactivated and the worksheets and
		/// dataset are kept. Otherwise worksheets are deleted using defMaterial, then vertices and
		/// the dataset are cleared, saving is disabled and SaveFileName is reset to null.
		/// </summary>
		public void OpenNewJobInternal(bool importJob, Material defMaterial)
		{
			DeactivateModule();
			if (importJob)
				return;

			// Delete all worksheets
			Globals.DeleteAllWorkSheets(defMaterial);
			// Delete any vertices already generated
			Execute("DeleteAllGeneratedVertices()");
			// Clear the dataset
			datasetMain.Clear();

			// Update the filename on the menustrip
			DisableSave();
			SaveFileName = null;
		}

		/// <summary>
		/// This matches OpenNewJobInternal except that worksheets are deleted without a default
		/// material.
		/// </summary>
		public void OpenNewJob(bool importJob)
		{
			DeactivateModule();
			if (importJob)
				return;

			// Delete all worksheets
			Globals.DeleteAllWorkSheets();
			// Delete any vertices already generated
			Execute("DeleteAllGeneratedVertices()");
			// Clear the dataset
			datasetMain.Clear();

			// Update the filename on the menustrip
			DisableSave();
			SaveFileName = null;
		}

		/// <summary>
		/// Opens a new job with the associated dataset and worksheets.
		/// </summary>
		/// <param name="mode">The mode in which to open the job.</param>
		/// <param name="fileName">The filename of the job.</param>
		private void OpenNewJob(ExportFormat mode, string fileName, bool importJob)
		{
			// Clear the current job
			OpenNewJob(importJob);
			// Open the job indicated by filename
			OpenJob(mode, fileName, importJob);
		}

		#endregion
	}
}
