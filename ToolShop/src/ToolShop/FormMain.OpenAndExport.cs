/*
 * Opens and imports job files through background parsers for CNC, DXF and ATS/TSNEST input, and
 * tidies the view when each parse finishes. It also sends prompt text to modules by reflection,
 * switches the active module and starts export. OpenJob detaches EnableSaveDatabaseDelegate, turns
 * on multiple undo and attaches SaveChangeRecords, so every database change made while parsing
 * goes into changeRecords. The completion handlers undo that setup: they detach SaveChangeRecords,
 * redraw recorded items with "rap" commands, disable multiple undo and reattach
 * EnableSaveDatabaseDelegate. OpenJobDialog picks the file from a recent entry, the ATP shell or a
 * file dialog, then records it in the recent files list.
 */
using ArtControlLibrary;
using ArtDataSet;
using ArtManagedLibrary;
using ArtMessageBox;
using DataTools;
using IronPython.Hosting;
using IronPython.Runtime.Exceptions;
using Microsoft.Scripting.Hosting;
using Microsoft.Scripting.Utils;
using Qios.DevSuite.Components.Ribbon;
using SettingsData;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;

using System.Collections;
using ArtTouch;


namespace ToolShop
{
	public partial class FormMain: QRibbonForm, IToolShop, IMessageFilter
	{
		#region Event Handlers

		/// <summary>
		/// Shared finish step for CNC and the successful DXF path. It shows the error dialog only
		/// when e is non-null and carries an error, so passing null skips it. It detaches
		/// SaveChangeRecords first so the "rap" commands below are not recorded. Removing a freshly
		/// built delegate works because delegates compare equal by target and method.
		/// </summary>
		private void ProcessCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e != null && e.Error != null)
			{
				ErrorDialog errors = new ErrorDialog(e.Error);
				errors.ShowDialog(this);
			}

			this.ShowProgressBar(false);

			this.datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(SaveChangeRecords);

			// changeRecords stays null when parsing made no change, because SaveChangeRecords
			// creates it on the first record. Resetting it to null makes the next open start with
			// an empty list.
			if (changeRecords != null)
			{
				foreach (ChangeRecord record in changeRecords)
				{
					if (record.Type == ChangeType.DrawItem)
					{
						this.datasetMain.SetSheetNumber(record.Entity, Globals.WorkSheet);

						this.Execute("rap " + record.Entity.EntityID + "; ");
					}
				}

				this.Execute("unselectall;");

				changeRecords = null;
			}
		}

		/// <summary>
		/// Errors reach ProcessCompleted through e, so a failed CNC parse still shows the error
		/// dialog and then runs the same cleanup as a good one.
		/// </summary>
		private void CNCParsingCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			this.ProcessCompleted(sender, e);

			datasetMain.DisableMutipleUndo();

			Execute("unselectall;");
			Execute("clspf");
			Execute("hidewindow disgld all");

			Execute("redraw;");
			
			// Save As is enabled through Invoke when this runs off the UI thread, and called
			// directly otherwise.
			if (this.InvokeRequired)
			{
				this.Invoke(new ThreadStart(EnableSaveAsInvoke));
			}
			else
			{
				this.EnableSaveAsInvoke();
			}

			this.EnableSave();

			// Reattaches the handler that OpenJob detached, so later user edits enable Save again.
			this.datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);

			this.ActiveMdiChild.Capture = false;
			this.ActiveMdiChild.Cursor = Cursors.Default;

			this.Execute("hideobjs irnode;");
			this.Execute("setstatus modelgeom;");
		}

		private void DXFParsingCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Success needs both no error and a true Result; any other outcome takes the failure
			// branch further down.
			if (e.Error == null && (bool)e.Result)
			{
				// Passes null because the error is already known to be null, which skips the error
				// dialog check.
				this.ProcessCompleted(sender, null);

				if (Globals.CleanUpOnImport)
				{
					Execute("clearpss;");
				}

				if (Globals.HierarchyOnImport)
				{
					Execute("hierarchy all;");
				}

				datasetMain.DisableMutipleUndo();

				if (Globals.RepositionOnImport)
				{
					// Only the first format argument is used, so this yields "moveto 0 0 -0;" and
					// the extra arguments are ignored. Together with the next line the command
					// becomes "moveto 0 0 -0;setstage 7;".
					string command = string.Format(CultureInfo.InvariantCulture, "moveto 0 0 -{0};", 0d, 0d, 0);
					command += string.Format(CultureInfo.InvariantCulture, "setstage {0};", 7);
					this.Execute(command);
				}

				this.Execute("unselectall;");
				this.Execute("clspf");
				this.Execute("hidewindow disgld all");

				this.Execute("redraw;");

				this.ActiveMdiChild.Capture = false;
				this.ActiveMdiChild.Cursor = Cursors.Default;

				if (this.InvokeRequired)
				{
					this.Invoke(new ThreadStart(EnableSaveAsInvoke));
				}
				else
				{
					this.EnableSaveAsInvoke();
				}

				this.EnableSave();

				this.datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);

				// The cast holds because OpenJob subscribes this handler only to a
				// DXFParserManaged's ParsingCompleted event.
				DXFParserManaged dxfParser = (DXFParserManaged)sender;
				if (dxfParser.PolylineWithSplineShowNotification || dxfParser.BlockNotification || dxfParser.FontMissingNotification)
				{
					// Each notice is a "·" bullet section. The blank-line separator is added only
					// when a later section follows, so the message never ends with empty lines.
					string s = string.Empty;

					if (dxfParser.PolylineWithSplineShowNotification)
					{
						s = s + Environment.NewLine + "·" + Resources.PolyLinesWithSpline + Environment.NewLine + Resources.Count + ": "
							+ dxfParser.PolylineWithSplineCount.ToString() + ".";

						s = s + Environment.NewLine + Environment.NewLine + Resources.ConvertToSpline + Environment.NewLine +
							Resources.ForBetterAccuracy + Environment.NewLine + Resources.ClickToContinue;

						if (dxfParser.BlockNotification || dxfParser.FontMissingNotification)
						{
							s = s + Environment.NewLine + Environment.NewLine;
						}
					}

					if (dxfParser.BlockNotification)
					{
						s = s + Environment.NewLine + "·" + Resources.Blocks + Environment.NewLine + Resources.Count + ": "
							+ dxfParser.BlockCount.ToString() + ".";
						s = s + Environment.NewLine + Environment.NewLine + Resources.BlocksNotSupported;

						if (dxfParser.FontMissingNotification)
						{
							s = s + Environment.NewLine + Environment.NewLine;
						}
					}

					if (dxfParser.FontMissingNotification)
					{
						string fontErrors = string.Empty;
						// Puts a newline before the first font and between fonts, with none after
						// the last. For ["A","B"] this gives "\nA\nB"; an empty list adds nothing.
						for (int i = 0; i < dxfParser.FontErrorList.Count; i++)
						{
							if (i == 0)
							{
								fontErrors += Environment.NewLine;
							}
							fontErrors += dxfParser.FontErrorList[i];
							if (i + 1 < dxfParser.FontErrorList.Count)
							{
								fontErrors += Environment.NewLine;
							}
						}

						s = s + Environment.NewLine + "·" + Resources.MissingFonts + fontErrors 
							+ Environment.NewLine + Resources.Count + ": "
							+ dxfParser.FontMissingCount.ToString() + ".";

						s = s + Environment.NewLine + Environment.NewLine + Resources.FontsNotSupported;
					}

					MessageBoxEx.Show(Globals.MdiParent, s, Resources.Warning);
				}
			}
			else
			{
				// Failure path: it reverses OpenJob's setup like ProcessCompleted does, but does
				// not replay change records. The error form appears only when an exception exists,
				// so a false Result with no error shows nothing.
				this.ShowProgressBar(false);
				this.datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);
				this.datasetMain.DisableMutipleUndo();
				this.ActiveMdiChild.Capture = false;
				this.ActiveMdiChild.Cursor = Cursors.Default;

				this.datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(this.SaveChangeRecords);

				this.Execute("unselectall;");
				this.Execute("redraw;");

				if (e.Error != null)
				{
					Globals.ShowErrorFormWithException(Resources.ParsingErrorMessage, Resources.Errors, e.Error);
				}
			}

			this.Execute("hideobjs irnode;");

			// The machine-installed trigger fires only under the same success test used at the
			// top.
			if (e.Error == null && (bool)e.Result)
			{
				MachineConfiguration.TriggerMachineInstalled();
			}
			this.Execute("setstatus modelgeom;");
		}

		/// <summary>
		/// Handles both ATS opening and TSNEST input, since OpenJob wires both to this handler,
		/// with e.Result carrying the ATSParserParam given to the parser.
		/// </summary>
		private void ATSParsingCompleted(object sender, RunWorkerCompletedEventArgs e)
		{

			if (e.Error == null && !e.Cancelled)
			{
				ATSParserParam param = (ATSParserParam)e.Result;
				// When the parsed path equals Program.appDataDirectory, that path is deleted and
				// neither SaveFileName nor the import notice is touched.
				if (param.FileName == Program.appDataDirectory)
				{
					File.Delete(Program.appDataDirectory);
				}
				else
				{
					// A plain open makes the parsed file the save target. An import leaves
					// SaveFileName unchanged and shows the suppressible notice until the user
					// chooses to suppress it.
					if (param.ImportJob == false)
					{
						SaveFileName = param.FileName;
					}
					else if (!Properties.Settings.Default.NotifySupressImportAts &&
						DynNotifySupressionDialog.Show(Properties.Settings.Default.NotifySupressionImportAtsMesage, Resources.ImportFileTitle))
					{
						Properties.Settings.Default.NotifySupressImportAts = true;
					}
				}

				// The worksheet is reset to 1 before replay, so the sheet tests below compare
				// against sheet 1.
				Globals.WorkSheet = 1;
				datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);
				this.datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(this.SaveChangeRecords);

				if (changeRecords != null)
				{
					// On import every drawn entity is moved to sheet 1 and redrawn. On open,
					// entities keep their sheet and only those already on sheet 1 are redrawn.
					if (param.ImportJob)
					{
						foreach (ChangeRecord record in changeRecords)
						{
							if (record.Type == ChangeType.DrawItem)
							{
								this.datasetMain.SetSheetNumber(record.Entity, Globals.WorkSheet);

								this.Execute("rap " + record.Entity.EntityID + "; ");
							}
						}
						this.Execute("unselectall;");
					}
					else
					{
						foreach (ChangeRecord record in changeRecords)
						{
							if (record.Type == ChangeType.DrawItem)
							{
								if (record.Entity.SheetNumber == Globals.WorkSheet)
								{
									this.Execute("rap " + record.Entity.EntityID + "; ");
								}
							}
						}
						this.Execute("unselectall;");
					}
					changeRecords = null;
				}

				// Toolpaths are checked after the records are replayed and before multiple undo is
				// turned off and the view is fitted.
				CheckToolpathValidity();

				datasetMain.DisableMutipleUndo();

				this.Execute("fitz;");
				this.Execute("unselectall;");
				this.Execute("clspf");
				this.Execute("hidewindow disgld all");

				this.Execute("redraw;");

				Execute("setstage;");

				this.EnableSaveAsInvoke();
			}
			else
			{
				this.ShowProgressBar(false);

				this.datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);
				this.datasetMain.DisableMutipleUndo();

				this.datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(this.SaveChangeRecords);

				this.Execute("unselectall;");
				this.Execute("redraw;");
			}

			// Runs for both outcomes; atsParser is cleared so the form drops the parser instance
			// set in OpenJob.
			this.ShowProgressBar(false);

			this.ActiveMdiChild.Capture = false;
			this.ActiveMdiChild.Cursor = Cursors.Default;

			this.Execute("hideobjs irnode;");
			atsParser = null;

			if (e.Error == null && !e.Cancelled)
			{
				MachineConfiguration.TriggerMachineInstalled();
			}
		    this.Execute("setstatus ats");
		}        

		/// <summary>
		/// Shared progress sink for every parser type that OpenJob starts.
		/// </summary>
		private void ParsingProgress(object sender, ProgressChangedEventArgs e)
		{
			this.UpdateProgressBar(e.ProgressPercentage);
		}

		/// <summary>
		/// Order matters: EnableSaveDatabaseDelegate is detached first so changes made by parsing
		/// do not mark the job as edited, and SaveChangeRecords is attached before any parser runs
		/// so every change is captured. The cursor is captured until a completion handler, or a
		/// false start result, releases it.
		/// </summary>
		private void OpenJob(ExportFormat mode, string fileName, bool importJob)
		{
			this.datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);
			this.ShowStatusText(string.Format(CultureInfo.InvariantCulture, Resources.LoadingLabel, fileName));
			this.ShowProgressBar(true);
			this.ActiveMdiChild.Cursor = Cursors.WaitCursor;
			this.ActiveMdiChild.Capture = true;

			this.datasetMain.UnSelectAll();
			this.datasetMain.EnableMutipleUndo();

			this.datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.SaveChangeRecords);

			switch (mode)
			{
				case ExportFormat.CNC:
					CNCParser cnc = new CNCParser(this.datasetMain);
					cnc.progressChanged += new ProgressChangedEventHandler(this.ParsingProgress);
					cnc.runWorkerCompleted += new RunWorkerCompletedEventHandler(this.CNCParsingCompleted);
					this.Execute("unselectall;");
					// A false start result means the completion handler is not relied on, so the
					// state set above is restored here. On true, "grcell off;" is sent and the
					// handler does the rest.
					if (cnc.ParseCNCInput(fileName))
					{
						this.Execute("grcell off;");
					}
					else
					{
						this.ShowProgressBar(false);
						this.datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);
						this.datasetMain.DisableMutipleUndo();
						this.ActiveMdiChild.Capture = false;
						this.ActiveMdiChild.Cursor = Cursors.Default;
						this.datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(this.SaveChangeRecords);
						this.Execute("redraw;");
					}
					break;
				case ExportFormat.DXF:
					DXFParserManaged dxf = new DXFParserManaged(this.datasetMain, this);
					dxf.ProgressChanged += new ProgressChangedEventHandler(this.ParsingProgress);
					dxf.ParsingCompleted += new RunWorkerCompletedEventHandler(this.DXFParsingCompleted);
					Execute("unselectall;");

					if (dxf.parseDXFInput(fileName, null))
					{
						Execute("grcell off;");
					}
					else
					{
						this.ShowProgressBar(false);
						this.datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(this.EnableSaveDatabaseDelegate);
						this.datasetMain.DisableMutipleUndo();
						this.ActiveMdiChild.Capture = false;
						this.ActiveMdiChild.Cursor = Cursors.Default;
						this.datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(this.SaveChangeRecords);
						this.Execute("redraw;");
					}
					break;
				// ATS and TSNEST follow the same path through ATSParser. ParseATSInput's result is
				// not checked, so all cleanup is left to ATSParsingCompleted. A mode with no case
				// here starts no parser.
				case ExportFormat.ATS:
					Execute("unselectall;");
					atsParser = new ATSParser(datasetMain);
					atsParser.progressChanged += new ProgressChangedEventHandler(ParsingProgress);
					atsParser.runWorkerCompleted += new RunWorkerCompletedEventHandler(ATSParsingCompleted);
					atsParser.ParseATSInput(fileName, importJob);
					break;
				case ExportFormat.TSNEST:
					this.Execute("unselectall;");
					atsParser = new ATSParser(this.datasetMain);
					atsParser.progressChanged += new ProgressChangedEventHandler(this.ParsingProgress);
					atsParser.runWorkerCompleted += new RunWorkerCompletedEventHandler(this.ATSParsingCompleted);
					atsParser.ParseATSInput(fileName, importJob);

					break;
			}
		}
		
		/// <summary>
		/// Creates the list on the first change and appends each record in arrival order, so the
		/// completion handlers replay changes in the order they happened.
		/// </summary>
		private void SaveChangeRecords(object sender, DatabaseChangedEventArgs e)
		{
			if (changeRecords == null)
			{
				changeRecords = new List<ChangeRecord>();
			}
			changeRecords.Add(e.ChangeRecord);
		}

		#region Open Job
		/// <summary>
		/// Non-recent overload; the format and file name arguments are ignored when
		/// IsFromRecentFileList is false.
		/// </summary>
		private void OpenJobDialog(bool importJob)
		{
			OpenJobDialog(importJob,false, 0, null);
		}

		private void OpenJobDialog(bool importJob, 
			bool IsFromRecentFileList, ExportFormat recentFilterIndex, string recentFileName)
		{
			// Only a plain open replaces the current job, so only it asks CheckSavedState, which
			// can cancel the whole open. Imports and recent-file opens skip this check.
			if (!importJob && !IsFromRecentFileList)
			{
				CancelEventArgs cea = new CancelEventArgs(false);
				CheckSavedState(this, cea);

				if (cea.Cancel)
				{
					return;
				}
			}

			datasetMain.LayersImported = null;

			// Open and import keep separate remembered filter indexes and folders, and
			// openDialog_FileOk writes them back.
			int filterIndex = Properties.Settings.Default.OpenFileFormat;
			if (importJob)
			{
				filterIndex = Properties.Settings.Default.ImportFileFormat;
			}

			string filter = Resources.OpenFilter + Resources.AllSupportedFormat + "|" + DataModel.FILE_TYPE_FILTER;

            #region Touch
            var openDialog = new OpenFileDialogTouch();
            if (ARTControllerLoaded)
            {
                Execute("original_Film;");
            }
            #endregion
            if (importJob)
			{
				openDialog.InitialDirectory = Properties.Settings.Default.ImportDocumentDirectory;
			}
			else
			{
				openDialog.InitialDirectory = Properties.Settings.Default.OpenDocumentDirectory;
			}

			openDialog.Filter = filter;

			openDialog.FilterIndex = filterIndex;
			openDialog.RestoreDirectory = true;
			openDialog.FileOk += new CancelEventHandler(openDialog_FileOk);
			openDialog.Tag = importJob;

			openDialog.HelpRequested += new HelpEventHandler(openDialog_HelpRequested);
			openDialog.ShowHelp = true;
			openDialog.Title = importJob ? Resources.ImportFileTitle : Resources.OpenFileTitle;

			// Starts as Abort so that a missing ATP shell, or a missing method, leads to the
			// fallback below.
			DialogResult result = DialogResult.Abort;
	
			if (Globals.IsATPLoaded)
			{
				openDialog.Filter +=  Resources.AtpOpenFilter;
                #region Touch
                if (!IsFromRecentFileList)
				{
					object newModuleForm = Globals.ModuleForm(ATP.ATPSHELL_NAME);
					if (newModuleForm != null)
					{
						Type type = newModuleForm.GetType();
						MethodInfo m = type.GetMethod(ATP.METHOD_ATPSHELL_USEROPEN, 
							BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public);
						if (m != null)
						{
							// The ATP shell's public instance method runs the wrapped dialog
							// itself and returns its DialogResult.
							result = (DialogResult)m.Invoke(newModuleForm, new object[] { openDialog.Dialog, importJob });
						}
					}
				}
                #endregion
            }
            else
			{
				openDialog.Filter += Resources.NoAtpOpenFilter;
            }

            //'result' is 'Abort' if ATP not loaded or if open cancelled from ATP Invoke. 
            if ((IsFromRecentFileList && result == DialogResult.OK && 
				openDialog.FilterIndex != (int)ExportFormat.DXT) || (!IsFromRecentFileList && result == DialogResult.OK && 
				openDialog.FilterIndex != (int)ExportFormat.TSNEST && openDialog.FilterIndex != (int)ExportFormat.DXT &&
				openDialog.FilterIndex != (int)ExportFormat.DXF))
			{
				// Reached only after the ATP shell returned OK. For a non-recent open, the job
				// opens here unless the chosen filter is TSNEST, DXT or DXF.
				if (IsFromRecentFileList)
				{
					filterIndex = (int)recentFilterIndex;
                    OpenNewJob(recentFilterIndex, recentFileName, importJob);
                }
				else
				{
					filterIndex = openDialog.FilterIndex;
                    // The filter index is cast straight to ExportFormat, so the filter entries
                    // must stay in the same order as the enum values.
                    OpenNewJob((ExportFormat)filterIndex, openDialog.FileName, importJob);
                }
            }

			// Abort means the ATP shell did not handle the open. A recent entry then opens with
			// its stored format, and otherwise the standard dialog is shown over the active form.
			if (result == DialogResult.Abort)
			{
				if (IsFromRecentFileList)
				{
					result = DialogResult.OK;
					filterIndex = (int)recentFilterIndex;
                    OpenNewJob(recentFilterIndex, recentFileName, importJob);
                }
				else
				{
					result = openDialog.ShowDialog(Form.ActiveForm);
					if (result == DialogResult.OK)
					{
						filterIndex = openDialog.FilterIndex;
                        OpenNewJob((ExportFormat)filterIndex, openDialog.FileName, importJob);
                    }
				}
			}

			// The name is put first in the recent list. Existing entries with the same name are
			// removed.
			if (result == DialogResult.OK)
			{
				if (Properties.Settings.Default.RecentFiles == null)
				{
					Properties.Settings.Default.RecentFiles = new StringCollection();
				}
				string recentName = IsFromRecentFileList ? recentFileName : openDialog.FileName;
				// Remove drops only the first match, so the loop clears every duplicate. For
				// example, [a, b, a] becomes [b], then inserting a gives [a, b].
				while (Properties.Settings.Default.RecentFiles.Contains(recentName))
				{
					Properties.Settings.Default.RecentFiles.Remove(recentName);
				}
				Properties.Settings.Default.RecentFiles.Insert(0, recentName);
				Properties.Settings.Default.Save();
			}
			// The dialog is disposed on every path that reaches the end, whether or not a file was
			// chosen.
			openDialog.Dispose();
		}

		/// <summary>
		/// Chooses the ATP or standard help keyword from the same flag OpenJobDialog uses. Setting
		/// Handled stops any further handling of the help request.
		/// </summary>
		private void openDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			if (Globals.IsATPLoaded)
			{
				Help.ShowHelp(sender as Control,
					FormMain.ATGXITHelpFile, HelpNavigator.KeywordIndex,
					Resources.OpenHelpKeywordATP);
			}
			else
			{
				Help.ShowHelp(sender as Control,
					FormMain.ATGXITHelpFile, HelpNavigator.KeywordIndex,
					Resources.OpenHelpKeywordSTD);
			}

			hlpevent.Handled = true;
		}

		/// <summary>
		/// Tag holds the importJob flag set in OpenJobDialog. The chosen filter and folder go into
		/// the matching import or open settings, and the Save call in OpenJobDialog writes them to
		/// disk.
		/// </summary>
		private void openDialog_FileOk(object sender, CancelEventArgs e)
		{
            #region Touch
            var openDialog = sender as OpenFileDialogTouch;
            #endregion
            if (openDialog != null)
			{
				if (openDialog.Tag is bool)
				{
					if ((bool)openDialog.Tag)
					{
						Properties.Settings.Default.ImportFileFormat = openDialog.FilterIndex;
						Properties.Settings.Default.ImportDocumentDirectory = Path.GetDirectoryName(openDialog.FileName);
					}
					else
					{
						Properties.Settings.Default.OpenFileFormat = openDialog.FilterIndex;
						Properties.Settings.Default.OpenDocumentDirectory = Path.GetDirectoryName(openDialog.FileName);
                    }
				}
			}
		}

		/// <summary>
		/// Stops the active module before the open dialog appears.
		/// </summary>
		void openButton_Click(object sender, EventArgs e)
		{

			this.DeactivateModule();
			this.OpenJobDialog(false);
		}

		#endregion

		#endregion

		/// <summary>
		/// Clearing the text at the end raises TextChanged again, but an empty prompt fails the
		/// length test, so the handler does not loop. The uppercased, trimmed command word selects
		/// a registered object in mainObjects; any other word goes to the active module.
		/// </summary>
		private void prompt_TextChanged(object sender, EventArgs e)
		{
			if (prompt.Text.Length > 1 && mainObjects != null)
			{
				string command;
				string param;
				string[] options;
				Methods.ProcessCommand(prompt.Text, out command, out param, out options);

				if (command != null)
				{
					command = command.ToUpper();
					command = command.Trim();

					object destObject = mainActiveModule;

					if (mainObjects.Contains(command))
					{
						destObject = mainObjects[command];
					}

					object[] invokeargs = new object[] { prompt.Text };

					Type t = destObject.GetType();

					// Any target exposing a public Execute(string) receives the full prompt text.
					// Its return value is kept in prompt.Tag.
					MethodInfo m = t.GetMethod("Execute", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public);
					if (m != null)
					{
						try
						{
							prompt.Tag = m.Invoke(destObject, invokeargs);
						}
						catch (TargetInvocationException)
						{
							throw;
						}
					}
				}

				prompt.Text = string.Empty;
			}
		}
	    

		/// <summary>
		/// A button's Tag is the module object itself. Nothing happens when the Tag is null or
		/// already active; otherwise the old module's public Stop runs first, if it has one.
		/// </summary>
		public void ActivateModule(ToolStripButton modulebtn)
		{
			if ((modulebtn.Tag != null) && (modulebtn.Tag != mainActiveModule))
			{
				if (mainActiveModule != null)
				{
					MethodInfo m = mainActiveModule.GetType().GetMethod("Stop", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public);
					if (m != null)
					{
						object[] invokeargs = new object[0];
						m.Invoke(mainActiveModule, invokeargs);
					}
				}

				mainActiveModule = modulebtn.Tag;

				this.blankModulesToolbar();

				// Every control in toolStripPanel1 is cast to ToolStrip. A strip is shown only
				// when its Tag equals the new module and the clicked button is not yet checked.
				IEnumerator i = this.toolStripPanel1.Controls.GetEnumerator();
				while (i.MoveNext())
				{
					ToolStrip ToolstripToDisplay = (ToolStrip)i.Current;
					if (ToolstripToDisplay.Tag != null && mainActiveModule.Equals(ToolstripToDisplay.Tag)
						&& !modulebtn.Checked)
					{
						ToolstripToDisplay.Visible = true;
					}
				}
			}
		}

		/// <summary>
		/// ActivateSelect runs only when the module exposes a public Stop method.
		/// </summary>
		public void DeactivateModule()
		{
			if (mainActiveModule != null)
			{
				MethodInfo m = mainActiveModule.GetType().GetMethod("Stop", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public);
				if (m != null)
				{
					object[] invokeargs = new object[0];
					m.Invoke(mainActiveModule, invokeargs);

					ActivateSelect();
				}
			}
		}

		private void modulesToolbar_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ToolStripButton modulebtn = (ToolStripButton)e.ClickedItem;
			this.ActivateModule(modulebtn);
		}

		/// <summary>
		/// Does nothing in touch mode. Otherwise it looks up the item named "btnSelectMode" and
		/// activates it. Because the button is checked before ActivateModule runs, ActivateModule's
		/// visibility loop shows no tool strip for it.
		/// </summary>
		public void ActivateSelect()
		{
            if (MessageBoxEx.useTouch)
                return;

			IEnumerator it = this.modulesToolbar.Items.GetEnumerator();
			while (it.MoveNext())
			{
				ToolStripItem item = (ToolStripItem)it.Current;
				if (string.Compare(item.Name, "btnSelectMode") == 0)
				{
					ToolStripButton modulebtn = (ToolStripButton)item;
					if (!modulebtn.Checked)
					{
						modulebtn.Checked = true;
					}
					this.ActivateModule(modulebtn);
					return;
				}
			}
		}

		#region Export
		/// <summary>
		/// Menu export passes false as the export-machine flag.
		/// </summary>
		private void mnuExport_Click(object sender, EventArgs e)
		{
			this.ExportJob(false);
		}

		/// <summary>
		/// Forwards the flag to ExportJob2, with false as its second argument.
		/// </summary>
		public void ExportJob(bool exportmachine)
		{
            ExportJob2(exportmachine, false);
		}
        #endregion //end export region
    }
}
