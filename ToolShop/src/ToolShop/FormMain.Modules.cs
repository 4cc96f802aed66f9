/*
 * Loads module assemblies from the ToolShop directory according to the licence entries read from
 * the dongle, then prepares the loaded module objects and routes text commands to them.
 * LoadLicencedModules checks each licence entry against the current dongle serial and asks
 * assemblyLoader to load the matching assembly, returning false at the first required load that
 * fails. OpenAllObjects walks mainObjects, makes qualifying forms MDI children of mainWindow, and
 * records every form's public SetDataBase method, plus a new UndoManager's, in setDBMethods.
 * Execute dispatches TOOLSHOP commands to dialogs, menu actions, undo and script evaluation, and
 * hands any other text to the prompt.
 */
using Qios.DevSuite.Components.Ribbon;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CaldaRen;
using ArtManagedLibrary;
using ArtMessageBox;
using DataTools;
using SettingsData;
using ToolShop.Properties;

namespace ToolShop
{
	public partial class FormMain : QRibbonForm, IToolShop, IMessageFilter
	{
		/// <summary>
		/// Returns false when no licence dictionary is read, when the base licence key is absent or
		/// fails validation (both cases show a message box), or as soon as a required assembly
		/// fails to load. Otherwise the result is the outcome of loading SimUtils.dll, which comes
		/// last.
		/// </summary>
		private bool LoadLicencedModules()
		{
			Dictionary<string, string> dictionary = this.CheckIfDonglePresent(true);
			bool flag;
			if (dictionary == null)
			{
				flag = false;
				return flag;
			}
			flag = false;
			if (dictionary.ContainsKey("ART.TOOLSHOP.ART0D08CC3A6082166E"))
			{
				bool flag2 = LicenceSecurity.IsValidDongleLicence(LicenceSecurity.CurrentDongleSerial, dictionary["ART.TOOLSHOP.ART0D08CC3A6082166E"]);
				bool result;
				if (flag2)
				{
					this.SetSplashStatus("Loading Settings");
					string text = Globals.ToolShopDir;
					// Appends a backslash when the directory lacks one, so that file names can be
					// concatenated directly onto it.
					if (text[text.Length - 1] != '\\')
					{
						text += "\\";
					}
					// DoEvents between loads lets the form and splash status repaint during a
					// long, blocking load sequence.
					Application.DoEvents();
					// Optional customer assembly, tried only when its licence key is present. A
					// failed load aborts the method only if the file actually exists in the
					// directory, so a missing optional file is tolerated.
					if (dictionary.ContainsKey("ART.TOOLSHOP.ART7FC38CE47B3959E7") && !File.Exists("ToolShopCustomer.dll"))
					{
						bool flag3 = flag;
						flag = this.assemblyLoader.LoadAssembly(text + "ToolShopCustomer.dll");
						if (!flag)
						{
							if (File.Exists(text + "ToolShopCustomer.dll"))
							{
								result = flag;
								return result;
							}
							if (flag3)
							{
								flag = true;
							}
						}
					}
					Application.DoEvents();
					// Once the base licence is valid, the three core assemblies load
					// unconditionally, and any failure returns false immediately.
					flag = this.assemblyLoader.LoadAssembly(text + "ArtTollShopToolBox.dll");
					if (!flag)
					{
						result = flag;
						return result;
					}
					Application.DoEvents();
					flag = this.assemblyLoader.LoadAssembly(text + "ArtTollShopTurning.dll");
					if (!flag)
					{
						result = flag;
						return result;
					}
					Application.DoEvents();
					flag = this.assemblyLoader.LoadAssembly(text + "ArtTollShopCutting.dll");
					if (!flag)
					{
						result = flag;
						return result;
					}
					// Collects, one per line, the licence keys that are present but fail
					// validation. It stays null when every entry validates, which suppresses the
					// message box further down.
					string text2 = null;
					// Drilling and milling each depend on their own licence entry. An absent entry
					// is skipped silently, while an entry that fails validation is listed in text2
					// rather than loaded.
					if (dictionary.ContainsKey("ART.TOOLSHOP.DRILLING"))
					{
						bool flag4 = LicenceSecurity.IsValidDongleLicence(LicenceSecurity.CurrentDongleSerial, dictionary["ART.TOOLSHOP.DRILLING"]);
						if (flag4)
						{
							flag = this.assemblyLoader.LoadAssembly(text + "ArtTollShopDrilling.dll");
							if (!flag)
							{
								result = flag;
								return result;
							}
							Application.DoEvents();
						}
						else
						{
							text2 = text2 + "ART.TOOLSHOP.DRILLING" + Environment.NewLine;
						}
					}
					if (dictionary.ContainsKey("ART.TOOLSHOP.MILLING"))
					{
						bool flag5 = LicenceSecurity.IsValidDongleLicence(LicenceSecurity.CurrentDongleSerial, dictionary["ART.TOOLSHOP.MILLING"]);
						if (flag5)
						{
							flag = this.assemblyLoader.LoadAssembly(text + "ArtTollShopMilling.dll");
							if (!flag)
							{
								result = flag;
								return result;
							}
							Application.DoEvents();
						}
						else
						{
							text2 = text2 + "ART.TOOLSHOP.MILLING" + Environment.NewLine;
						}
					}
					// Loaded only when its key is present and the customer key is absent, so this
					// assembly and the customer assembly act as alternatives.
					if (dictionary.ContainsKey("ART.TOOLSHOP.ART5C2E93662B9932BE") && !dictionary.ContainsKey("ART.TOOLSHOP.ART7FC38CE47B3959E7"))
					{
						bool flag6 = flag;
						flag = this.assemblyLoader.LoadAssembly(text + "ArtTollShopCustom.dll");
						if (!flag)
						{
							if (File.Exists(text + "ArtTollShopCustom.dll"))
							{
								result = flag;
								return result;
							}
							if (flag6)
							{
								flag = true;
							}
						}
						Application.DoEvents();
					}
					// One licence key covers two assemblies. Each uses the same missing-file
					// tolerance as the other optional loads.
					if (dictionary.ContainsKey("ART.TOOLSHOP.ART9E1DA7701C6FA6E5"))
					{
						bool flag7 = flag;
						flag = this.assemblyLoader.LoadAssembly(text + "ArtToolShopCustomALLARIA.dll");
						if (!flag)
						{
							if (File.Exists(text + "ArtToolShopCustomALLARIA.dll"))
							{
								result = flag;
								return result;
							}
							if (flag7)
							{
								flag = true;
							}
						}
						flag = this.assemblyLoader.LoadAssembly(text + "ArtToolShopCustomElsavexALLARIA.dll");
						if (!flag)
						{
							if (File.Exists(text + "ArtToolShopCustomElsavexALLARIA.dll"))
							{
								result = flag;
								return result;
							}
							if (flag7)
							{
								flag = true;
							}
						}
						Application.DoEvents();
					}
					// Every key not handled above is treated generically. An invalid key is
					// listed. A valid key containing ".Settings" is only recorded in
					// licenceSettings, which is created on first use. Any other valid key is used
					// as a file name, so a key "X.dll" loads the directory plus "X.dll". The order
					// follows the dictionary's enumeration.
					foreach (string text3 in dictionary.Keys)
					{
						if (!(text3 == "ART.TOOLSHOP.DRILLING") && !(text3 == "ART.TOOLSHOP.MILLING") && !(text3 == "ART.TOOLSHOP.ART0D08CC3A6082166E") && !(text3 == "ART.TOOLSHOP.ART5C2E93662B9932BE") && !(text3 == "ART.TOOLSHOP.ART9E1DA7701C6FA6E5") && !(text3 == "ART.TOOLSHOP.ART7FC38CE47B3959E7"))
						{
							bool flag8 = LicenceSecurity.IsValidDongleLicence(LicenceSecurity.CurrentDongleSerial, dictionary[text3]);
							if (!flag8)
							{
								text2 = text2 + text3 + Environment.NewLine;
							}
							else if (text3.Contains(".Settings"))
							{
								if (this.licenceSettings == null)
								{
									this.licenceSettings = new List<string>();
								}
								this.licenceSettings.Add(text3);
							}
							else
							{
								flag = this.assemblyLoader.LoadAssembly(text + text3);
								if (!flag)
								{
									result = flag;
									return result;
								}
								Application.DoEvents();
							}
						}
					}
					if (text2 != null)
					{
						MessageBoxEx.Show("The following module(s) are licenced for use on this Toolshop System, but have not been loaded because the installation files are missing." + Environment.NewLine + text2 + Environment.NewLine + "Please contact Art Technical support, or your local sales agent to obtain a new installation disk for this software.", "Toolshop Licensing", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
					Application.DoEvents();
					flag = this.assemblyLoader.LoadAssembly(text + "SimUtils.dll");
					result = flag;
					return result;
				}
				// The base licence key exists but does not validate against the current dongle
				// serial.
				flag = false;
				MessageBoxEx.Show("Incorrect Dongle Inserted, or Dongle Service has not been installed." + "Have you installed the Dongle Drivers? (C:\\Program Files\\Sentinel Dongle\\SenDrv.exe) and\"Run as an Administrator\"" + Environment.NewLine, "Toolshop Licensing", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				result = flag;
				return result;
			}
			else
			{
				// The base licence key is not in the dictionary at all.
				flag = false;
				MessageBoxEx.Show("You have not inserted a valid Dongle into your computer", "Toolshop Licensing", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			return flag;
		}

		/// <summary>
		/// Find the given method on the module registered under the given name
		/// </summary>
		/// <param name="moduleName">Module name, compared case-insensitively</param>
		/// <param name="methodName">Method string name</param>
		/// <param name="flags">Binding flags used for the lookup</param>
		/// <returns>MethodInfo for the specific method or null if none found</returns>
		public MethodInfo GetModuleFunction(string moduleName, string methodName, BindingFlags flags)
		{
			// Scans every entry because keys are matched case-insensitively by upper-casing both
			// sides; the first matching key decides the result. Null comes back when no key
			// matches, and type.GetMethod can also return null when the method is absent or the
			// flags exclude it.
			IDictionaryEnumerator enumerator = this.mainObjects.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (string.Compare(moduleName.ToUpper(), ((string)enumerator.Key).ToUpper()) == 0)
				{
					Type type = enumerator.Value.GetType();
					if (type != null)
					{
						return type.GetMethod(methodName, flags);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Find the specific module window object associated with a 
		/// given name
		/// </summary>
		/// <param name="moduleName">String name of window name to find</param>
		/// <returns>A valid form or null if not found</returns>
		public Form GetModuleWindow(string moduleName)
		{
			// Matches keys the same way as GetModuleFunction. The value is cast to Form, so a
			// matching entry that is not a Form throws InvalidCastException instead of returning
			// null.
			IDictionaryEnumerator enumerator = this.mainObjects.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (string.Compare(moduleName.ToUpper(), ((string)enumerator.Key).ToUpper()) == 0)
				{
					return (Form)enumerator.Value;
				}
			}
			return null;
		}

		/// <summary>
		/// Does nothing when mainObjects is null. On each run it replaces setDBMethods and creates
		/// a fresh UndoManager.
		/// </summary>
		private void OpenAllObjects()
		{
			if (this.mainObjects != null)
			{
				this.setDBMethods = new Hashtable();
				IDictionaryEnumerator enumerator = this.mainObjects.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Type type = enumerator.Value.GetType();
					Type typeFromHandle = typeof(Form);
					// ArtCAD shows itself as a modal dialog, which an MDI child cannot be.
					if (string.Compare(enumerator.Key.ToString(), 0, "Art", 0, 3, true) != 0 && enumerator.Key.ToString() != "SYSARTCAD")
					{
						// Only objects whose immediate base type is Form, compared by full name,
						// become MDI children. A class deriving from another Form subclass is left
						// alone here.
						if (type.BaseType.FullName == typeFromHandle.FullName)
						{
							Application.DoEvents();
							((Form)enumerator.Value).MdiParent = this.mainWindow;
							// A disabled form is shown and then hidden at once, so it is attached
							// to the MDI parent but stays invisible.
							if (!((Form)enumerator.Value).Enabled)
							{
								((Form)enumerator.Value).Show();
								((Form)enumerator.Value).Hide();
							}
							else
							{
								((Form)enumerator.Value).Show();
							}
						}
					}
					// Unlike the MDI step, this applies to every Form-derived object whatever its
					// key. setDBMethods maps each object instance to its SetDataBase MethodInfo.
					if (typeFromHandle.IsAssignableFrom(type))
					{
						MethodInfo method = type.GetMethod("SetDataBase", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
						if (method != null)
						{
							this.setDBMethods.Add(enumerator.Value, method);
						}
					}
				}
				// The undo manager is registered alongside the forms, so it receives the same
				// SetDataBase calls through setDBMethods.
				this.undoManager = new UndoManager();
				this.undoManager.SetWorksheetManager(Globals.WorksheetManager);
				MethodInfo method2 = typeof(UndoManager).GetMethod("SetDataBase", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod);
				
				if (method2 != null)
				{
					this.setDBMethods.Add(this.undoManager, method2);
				}
			}
		}
		/// <summary>
		/// Unchecks every modules-toolbar button whose Tag differs from mainActiveModule. The cast
		/// assumes every item is a ToolStripButton; any other item type throws
		/// InvalidCastException.
		/// </summary>
		private void blankModulesToolbar()
		{
			IEnumerator enumerator = this.modulesToolbar.Items.GetEnumerator();
			while (enumerator.MoveNext())
			{
				ToolStripButton toolStripButton = (ToolStripButton)enumerator.Current;
				if (!this.mainActiveModule.Equals(toolStripButton.Tag))
				{
					toolStripButton.Checked = false;
				}
			}
		}

		public void ShowCommandInfo(string msg)
		{
			// Text is appended as given, with no separator or newline added.
			this.commandPrompt.AppendText(msg);
		}

		/// <summary>
		/// A null message returns null. A message containing TOOLSHOP in any case is split by
		/// Methods.ProcessCommand, and the command is upper-cased and trimmed before matching. An
		/// unrecognised command returns null; some recognised ones also leave the result null.
		/// </summary>
		public object Execute(string msg)
		{
			object result = null;
			if (msg != null)
			{
				if (msg.ToUpper().Contains("TOOLSHOP"))
				{
					string module;
					string command;
					string[] args;
					Methods.ProcessCommand(msg, out module, out command, out args);
					command = command.ToUpper();
					command = command.Trim();
					switch (command)
					{
					case "ARTEXIT":
						this.ExportJob(true);
						break;
					case "ARTEXIT2":
						this.ExportJob2(true, true);
						break;
					case "ARTANCHORMATERIALSELECT":
					{
						bool addingSheet;
						// ElementAtOrDefault yields null when no argument exists, and TryParse
						// then leaves addingSheet false.
						bool.TryParse(args.ElementAtOrDefault(0), out addingSheet);
						result = this.SelectMaterial(addingSheet);
						break;
					}
					case "ARTANCHORMATERIALSELECTEX":
					{
						bool addingSheet;
						bool.TryParse(args.ElementAtOrDefault(0), out addingSheet);
						result = this.ShowSelectMaterial(addingSheet);
						break;
					}
					case "ARTANCHORMATERIALSHOW":
					{
						MaterialLibraryForm materialLibraryForm = new MaterialLibraryForm();
						materialLibraryForm.TopMost = true;
						DialogResult dialogResult = materialLibraryForm.ShowDialog();
						materialLibraryForm.Dispose();
						// The boxed DialogResult becomes the return value, so callers can tell how
						// the dialog was closed.
						result = dialogResult;
						break;
					}
					case "ARTANCHORTOOLSELECT":
					{
						MaterialTemplatesForm materialTemplatesForm = new MaterialTemplatesForm(this.datasetMain);
						materialTemplatesForm.TopMost = true;
						materialTemplatesForm.ShowDialog();
						materialTemplatesForm.Dispose();
						break;
					}
					case "ARTANCHORNEW":
						this.newToolStripMenuItem.PerformClick();
						break;
					case "ARTANCHOROPEN":
						this.mnuOpen_Click(this, null);
						break;
					case "ARTANCHORSAVEAS":
						this.SaveToolShopFileAs();
						break;
					case "ARTANCHORSAVE":
						this.saveToolStripMenuItem.PerformClick();
						break;
					case "ARTANCHORIMPORT":
						this.importToolStripMenuItem.PerformClick();
						break;
					case "ARTANCHOREXPORT":
						this.exportToolStripButton.PerformClick();
						break;
					// These three commands use undoManager, which is only assigned by
					// OpenAllObjects when mainObjects is non-null.
					case "ARTTOOLSHOPLIST":
						this.undoManager.Undo();
						break;
					case "ARTTOOLSHOPLIST2":
						this.undoManager.EnableMutipleUndo();
						break;
					case "ARTTOOLSHOPLIST3":
						this.undoManager.DisableMutipleUndo();
						break;
					case "ARTTOOLSHOPSETTINGSEDIT":
					{
						// Loads the turning assembly by path and builds its settings form with the
						// dataset and PrintMode.ExportAndBackup. Constructor errors are not caught
						// here, unlike the view command.
						Assembly assembly = Assembly.LoadFile(Globals.GetFullPath("ArtTollShopTurning.dll"));
						Type type = assembly.GetType("ArtTollShopTurning.ArtTSToolShopSettings");
						object[] constructorArgs = new object[2];
						constructorArgs[0] = this.datasetMain;
						constructorArgs[1] = PrintMode.ExportAndBackup;
						Form form = (Form)Activator.CreateInstance(type, constructorArgs);
						form.ShowDialog();
						form.Dispose();
						break;
					}
					case "ARTTOOLSHOPSETTINGSVIEW":
					{
						Assembly assembly2 = Assembly.LoadFile(Globals.GetFullPath("ArtTollShopTurning.dll"));
						Type type2 = assembly2.GetType("ArtTollShopTurning.ArtTSToolShopSettings");
						Form form2 = null;
						// Activator.CreateInstance wraps a constructor exception in
						// TargetInvocationException, which is why the inner message is preferred
						// when one exists.
						try
						{
							form2 = (Form)Activator.CreateInstance(type2, new object[]
							{
								this.datasetMain,
								PrintMode.ExportOnly
							});
						}
						catch (Exception ex)
						{
							string errorMessage = ex.Message;
							if (ex.InnerException != null)
							{
								errorMessage = ex.InnerException.Message;
							}
							MessageBoxEx.Show(string.Concat(new string[]
							{
								string.Format("This version of the module does not allow the option: '{0}'", Enum<PrintMode>.Description(PrintMode.ExportOnly)),
								Environment.NewLine,
								Environment.NewLine,
								errorMessage
							}), "Toolshop Licensing", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							form2 = null;
						}
						if (form2 == null || form2.IsDisposed)
						{
							break;
						}
						form2.ShowDialog();
						form2.Dispose();
						break;
					}
					case "ARTTOOLSHOPLOGIN":
					{
						PostProcessorPickerForm postProcessorPickerForm = new PostProcessorPickerForm();
						postProcessorPickerForm.ShowDialog();
						break;
					}
					case "ARTPOSTPROCESSORSETTINGSEDIT":
					{
						string postProcessorFile = Globals.PostProcessorFile;
						// The first argument naming an existing file replaces the default
						// post-processor file; with no such argument, Globals.PostProcessorFile is
						// used.
						foreach (string candidate in args)
						{
							if (File.Exists(candidate))
							{
								postProcessorFile = candidate;
								break;
							}
						}
						PostProcessorSettings postProcessorSettings = PostProcessorSettings.FromFile(postProcessorFile);
						PostProcessorForm postProcessorWindow = new PostProcessorForm(postProcessorSettings, this.datasetMain);
						postProcessorWindow.ShowDialog(this);
						// After the dialog closes, the export extension is taken from the settings
						// object the dialog edited. The returned path comes from the form's
						// OriginalSettings rather than from the file that was passed in.
						Globals.PostProcessorExportExt = postProcessorSettings.OutputFileExt;
						postProcessorFile = postProcessorWindow.OriginalSettings.OpenedFileName;
						result = postProcessorFile;
						break;
					}
					case "ARTANCHOROPENDLG":
						result = Settings.Default.OpenDocumentDirectory;
						break;
					case "ARTANCHOROPENFILE":
					{
						if (args.Length > 0)
						{
							// Arguments are joined back together with semicolons into one path, so
							// {"a","b"} becomes "a;b". The script runs only if that path exists,
							// and its evaluation result is returned.
							string scriptFile = string.Join(";", args);
							if (File.Exists(scriptFile))
							{
								PythonScriptHost pythonScriptHost = new PythonScriptHost(this.datasetMain);
								result = pythonScriptHost.EvaluateScriptFile(scriptFile);
							}
						}
						break;
					}
					}
				}
				else
				{
					// Any non-command text replaces the prompt's text, and whatever is stored in
					// the prompt's Tag is returned.
					this.prompt.Text = msg;
					result = this.prompt.Tag;
				}
			}
			return result;
		}

		public void AddModulesToolbarButton(ToolStrip buttonToolStrip)
		{
			if (buttonToolStrip != null)
			{
				// Merges the given strip's items into modulesToolbar; a null strip is ignored.
				ToolStripManager.Merge(buttonToolStrip, this.modulesToolbar);
			}
		}

		public void AddNewToolbar(ToolStrip toolbar)
		{
			// Skips a toolbar that is already in the list, so no entry appears twice.
			if (!this.toolbars.Contains(toolbar))
			{
				this.toolbars.Add(toolbar);
			}
		}

		public void RemoveToolbar(ToolStrip toolbar)
		{
			if (this.toolbars.Contains(toolbar))
			{
				this.toolbars.Remove(toolbar);
			}
		}

		/// <summary>
		/// Returns the live list rather than a copy, so callers' changes affect this form's list;
		/// null is returned when none exists.
		/// </summary>
		public List<ToolStrip> GetToolbars()
		{
			List<ToolStrip> result;
			if (this.toolbars != null)
			{
				result = this.toolbars;
			}
			else
			{
				result = null;
			}
			return result;
		}

		public void MergeRibbon(QRibbon ribbon)
		{
			// Only queues the ribbon for merging. The same ribbon can be added more than once.
			this.ribbonsToMerge.Add(ribbon);
		}
	}
}
