/*
 * Lets the user pick, import, save and delete machine driver configurations, and shows the current
 * driver and post processor. On load it either sets up an empty "new configuration" state or reads
 * the saved current configuration name and fills the list from
 * MachineConfiguration.GetCurrentMachines. Switching drivers goes through performUpdateCurrent,
 * which may first save the current configuration under a name, then loads the chosen one on a
 * BackgroundWorker, installs it and stores its name in Settings. Importing a driver file also
 * loads on a worker and saves a copy into Globals.DriversDir. The dresult field records whether OK
 * was pressed, so the worker's completion and the FormClosing check know whether the dialog should
 * close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ArtControlLibrary;
using ArtMessageBox;
using SettingsData;
using ArtToolPath.Properties;
using CaldaRen;

namespace ArtToolPath
{
	/// <summary>
	/// Dynamics machine settings dialog.
	/// </summary>
	public class DynMachineSettings : Form
	{
		#region Dialog data
		/// <summary>
		/// Names last read from MachineConfiguration.GetCurrentMachines; the list box is rebuilt
		/// from this on every GetDrivers call.
		/// </summary>
		private string[] drivers;
		/// <summary>
		/// Name of the active configuration, taken from Settings on load and replaced after a
		/// successful switch; null or empty means none.
		/// </summary>
		private string driver;
		/// <summary>
		/// When true, Load skips reading Settings and never fills the driver list.
		/// </summary>
		private bool nomachine;
		/// <summary>
		/// The outcome the user chose, kept apart from Form.DialogResult because the OK handler may
		/// reset DialogResult to None while a switch is still running.
		/// </summary>
		private DialogResult dresult;
		/// <summary>
		/// Folder of the last imported driver file, used as the next open dialog's starting folder;
		/// null until the first import.
		/// </summary>
		private string machinedir;
		#endregion // Dialog data

		/// <summary>
		/// Leaves nomachine false, so Load reads the saved current configuration and lists the
		/// drivers.
		/// </summary>
		public DynMachineSettings()
		{
			InitializeComponent();
		}

		/// <summary>
		/// With nomachine, the dialog is for the case that no machine is configured yet.
		/// </summary>
		public DynMachineSettings(bool nomachine) : this()
		{
			this.nomachine = nomachine;
		}

		#region Local methods

		/// <summary>
		/// Get a value that indicate whether driver is valid.
		/// </summary>
		/// <returns>Returns true if valid, otherwise false.</returns>
		private bool hasDriver()
		{
			// A null or empty name both count as no driver, e.g. before any configuration has been
			// saved in Settings.
			if (driver == null || driver == string.Empty)
				return false;
			return true;
		}

		/// <summary>
		/// Get a value that indicate whether the ToolShop has no machine configured.
		/// </summary>
		/// <returns>Returns true if no machine is configured, otherwise false.</returns>
		private bool noMachine()
		{
			return nomachine;
		}

		/// <summary>
		/// Get a list of all available drivers in ToolShop and fill the list box with them.
		/// </summary>
		private void GetDrivers()
		{
			// Clearing first keeps deleted or renamed drivers from staying in the list.
			driversListBox.Items.Clear();
			// Get a list of valid drivers
			drivers = MachineConfiguration.GetCurrentMachines();
			// With no drivers the save button is disabled; otherwise the current driver is
			// reselected only if it still appears in the new list.
			if (drivers.Length > 0)
			{
				driversListBox.Items.AddRange(drivers);
				saveDriverButton.Enabled = true;
				if (hasDriver() && driversListBox.Items.Contains(driver))
					driversListBox.SelectedIndex = driversListBox.Items.IndexOf(driver);
			}
			else
				saveDriverButton.Enabled = false;
		}
	
		/// <summary>
		/// On load, initializes controls with values.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DynMachineSettings_Load(object sender, EventArgs e) 
		{
			// Check for the folder DriversDir and create if not exist
			if (!Directory.Exists(Globals.DriversDir))
				Directory.CreateDirectory(Globals.DriversDir);

			// Update the group box label with driver path
			driversGroupBox.Text += " " + Globals.DriversDir;

			// If no machine;
			if (noMachine())
			{
				// In this state the driver list stays empty and only the copy button is enabled,
				// so a configuration must be imported first.
				string driverDir = Globals.ToolShopDir;
				saveDriverButton.Enabled = false;
				driverCopyButton.Enabled = true;
				showPostProcessorButton.Enabled = false;
				driverTextBox.Text = string.Empty;
				Text = "Create new driver configuration";
				// The default name is shown only when both of these files exist in the ToolShop
				// folder; otherwise the text box stays empty.
				if (File.Exists(Path.Combine(driverDir, "0-NOTOOL.mdb0")) &&
						File.Exists(Path.Combine(driverDir, "0-NOTOOL.mdb1")))
				{
					driverTextBox.Text = Resources.DynMachineDefault;
				}
			}
			else
			{
				// An empty saved name falls back to the default text, but driver itself stays
				// empty, so hasDriver stays false.
				driver = Settings.Default.CurrentMachineConfiguration;
				if (hasDriver())
					driverTextBox.Text = driver;
				else
					driverTextBox.Text = Resources.DynMachineDefault;

				GetDrivers();
			}

			// Only the file name without its extension is shown, e.g. a path ending in "post.exe"
			// shows "post".
			postProcessorTextBox.Text = Path.GetFileNameWithoutExtension(Globals.PostProcessorFile);
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
			// Deletion needs a selection, refuses the active driver, and asks for confirmation;
			// the list is rebuilt only when DeleteMachine reports success.
			if (driversListBox.SelectedItem == null)
				return;

			// Can't delete the current driver
			if ((string)driversListBox.SelectedItem == driver)
			{
				MessageBoxEx.Show(Resources.DynMachineErrorDeleteCurrentMachine1 + driver + Resources.DynMachineErrorDeleteCurrentMachine2, Resources.DynMachineMessageBoxCaption);
				return;
			}
			if (MessageBoxEx.Show(Resources.DynMachineDeleteQuestion1 +
				Environment.NewLine + (string)driversListBox.SelectedItem + 
				Resources.DynMachineDeleteQuestion2, Resources.DynMachineMessageBoxCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				if (MachineConfiguration.DeleteMachine((string)driversListBox.SelectedItem))
					GetDrivers();
			}
		}

		/// <summary>
		/// Runs on the worker thread; culture is per thread, so it is set here before the file at
		/// the path in e.Argument is read.
		/// </summary>
		private void UpdateCurrent_DoWork(object sender, DoWorkEventArgs e)
		{
			Globals.SetCulture();
			e.Result = MachineConfiguration.LoadFromPathNoExceptions(e.Argument.ToString());
		}

		/// <summary>
		/// Runs back on the UI thread. Error is checked before Result because reading Result after
		/// a failure throws. The loaded configuration is saved into the drivers folder under its
		/// own name, and the list is refreshed on success.
		/// </summary>
		private void UpdateCurrent_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Add the current so that you can save as this in the driver directory
			if (e.Error == null && e.Result != null)
			{
				MachineConfiguration mc = (MachineConfiguration)e.Result;
				if (mc != null)
				{
					if (mc.SaveAs(mc.Name, Globals.DriversDir))
						GetDrivers();
					Cursor = Cursors.Default;
					Capture = false;
				}
			}
			else
			{
				// A null Result with no error shows nothing; either way the wait cursor and mouse
				// capture are released.
				if (e.Error != null)
					Globals.ShowErrorFormWithException(Resources.DynMachineErrorReadCurrentFailed, Resources.DynMachineMessageBoxCaption, e.Error);
				Cursor = Cursors.Default;
				Capture = false;
			}
		}

		private void DynMachineSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is blocked only after OK, when not cancelled, and while the post processor
			// file is missing; the form then stays open with DialogResult None.
			e.Cancel = false;
			if (dresult == DialogResult.OK && DialogResult != DialogResult.Cancel
				&& !File.Exists(Globals.PostProcessorFile))
			{
				MessageBoxEx.Show(Resources.DynMachineErrorPostProcessorIsMissing, Resources.DynMachineOpenPostProcessorDialogCaption);
				DialogResult = DialogResult.None;
				e.Cancel = true;
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{	// OK pressed
			// When performUpdateCurrent returns true a switch is running on a worker, so the
			// dialog stays open and the worker's completion closes it.
			if (!performUpdateCurrent())
			{
				// No changes to current driver, set DialogResult to OK if there's a valid postprocessor?
				if (!File.Exists(Globals.PostProcessorFile))
				{
					MessageBoxEx.Show(Resources.DynMachineErrorPostProcessorIsMissing, Resources.DynMachineOpenPostProcessorDialogCaption);
					// None keeps the modal dialog open so the user can set up a post processor.
					DialogResult = DialogResult.None;
				}
				else
					DialogResult = DialogResult.OK;
			}
			// Set after the call but before the worker's completion runs on the UI thread, so that
			// completion sees OK and closes the dialog.
			dresult = DialogResult.OK;
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			// Setting dresult first lets FormClosing skip the missing post processor check.
			dresult = DialogResult.Cancel;
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Returns true only when a load of the selected driver has started; returns false when
		/// nothing new is selected, the user declines, or saving the current driver fails and the
		/// user chooses to stop.
		/// </summary>
		private bool performUpdateCurrent()
		{
			// Check the diver selected
			if (driversListBox.SelectedItem != null && (string)driversListBox.SelectedItem != driver)
			{
				// Ask about changes to ToolShop values
				bool saveCurrent = false;
				// saveCurrent and driverFile stay false and empty when no machine is configured,
				// so nothing is saved before the switch.
				DialogResult answer = DialogResult.No;
				string driverFile = string.Empty;
				string currentDriver = driver;

				if (!noMachine())
				{  // Driver defined, save changes?
					if (currentDriver == null || currentDriver.Length < 1)
					{	// No driver selected, need a name
						// Prompt for a new name
						bool enteringName = true;

						// Yes opens a name input whose validation rejects names that already
						// exist; cancelling it asks again, and No ends the loop without saving.
						while (enteringName)
						{
							if (MessageBoxEx.Show(Resources.DynMachineMessageNewConfigurationDriverName, Resources.DynMachineMessageNewConfigurationDriverName2, MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								DynStringInput si = new DynStringInput();
								si.ErrorMessage = Resources.DynMachineUniqueConfigurationName;
								si.Text = Resources.DynMachineDefaultConfigurationName;
								si.Validating += delegate(object sao, CancelEventArgs dea)
								{
									DynStringInput txt = (DynStringInput)sao;
									dea.Cancel = MachineConfiguration.Exists(txt.Value);
								};
								si.ShowDialog();
								if (si.DialogResult == DialogResult.OK)
								{
									currentDriver = si.Value;
									saveCurrent = true;
									enteringName = false;
								}
								else
									enteringName = true;
							}
							else
							{
								saveCurrent = false;
								enteringName = false;
							}
						}

						// driverFile adds a note about the file being saved to the confirmation
						// text, e.g. two line breaks followed by the message and
						// MachineFileName(currentDriver).
						if (saveCurrent)
							driverFile = Environment.NewLine + Environment.NewLine +
								Resources.DynMachineSkipNewConfigurationSaveMessage1 +
								MachineConfiguration.MachineFileName(currentDriver) +
								Resources.DynMachineSkipNewConfigurationSaveMessage2;
					}
					else
					{	// Driver selected
						saveCurrent = true;
						driverFile = Environment.NewLine + Environment.NewLine +
							Resources.DynMachineSkipNewConfigurationSaveMessage1 +
							MachineConfiguration.MachineFileName(currentDriver) +
							Resources.DynMachineSkipNewConfigurationSaveMessage2;
					}
				}

				answer = MessageBoxEx.Show(Resources.DynMachineAboutToChangeDriver1 + (string)driversListBox.SelectedItem + Resources.DynMachineAboutToChangeDriver2 + driverFile, Resources.DynMachineMessageBoxCaption, MessageBoxButtons.YesNo);
				if (answer == DialogResult.Yes)
				{	// Save changed
					if (saveCurrent)
					{	// Save the current driver first
						// A null configuration skips saving without a prompt; a failed save asks
						// whether to switch anyway.
						MachineConfiguration mc = MachineConfiguration.LoadFromCurrent(currentDriver);
						if (mc != null && !mc.SaveAs(currentDriver, Globals.DriversDir))
						{
							if (MessageBoxEx.Show(Resources.DynMachineErrorSaveCurrentFailed1 +
								MachineConfiguration.MachineFileName(currentDriver) + Environment.NewLine +
								Environment.NewLine + Resources.DynMachineErrorSaveCurrentFailed2 +
								(string)driversListBox.SelectedItem + Resources.DynMachineErrorSaveCurrentFailed3,
								Resources.DynMachineMessageBoxCaption, MessageBoxButtons.YesNo) == DialogResult.No)
									return false;
						}
					}
					// Load new selection asynchronous
					Cursor = Cursors.WaitCursor;
					// Capture together with Enabled = false below keeps input away from the form
					// until the worker finishes.
					Capture = true;
					BackgroundWorker bw = new BackgroundWorker();
					bw.DoWork += delegate (object sa, DoWorkEventArgs e)
					{
						Globals.SetCulture();
						// Loads by configuration name, not by path as in the import worker.
						e.Result = MachineConfiguration.LoadFromNameNoExceptions(e.Argument.ToString());
					};

					bw.RunWorkerCompleted += delegate(object sa, RunWorkerCompletedEventArgs e)
					{
						// Re-enabled first so both the success and the failure branches leave the
						// form usable.
						Enabled = true;
						if (e.Error == null && e.Result != null)
						{
							MachineConfiguration mc = (MachineConfiguration)e.Result;
							if (mc != null)
							{
								// After installing, the new name goes to the text box, the driver
								// field and Settings, and Settings are saved so the choice
								// outlasts this dialog.
								mc.Install();
								driverTextBox.Text = mc.Name;
								driver = mc.Name;
								Settings.Default.CurrentMachineConfiguration = mc.Name;
								Settings.Default.Save();
								Cursor = Cursors.Default;
								Capture = false;
								postProcessorTextBox.Text = Path.GetFileNameWithoutExtension(Globals.PostProcessorFile);
								// If this operation was from OK, re-dispatch the click event DialogResult is both OK and cancel for cancel
								// Use the dresult variable for actual dialogs result.
								if (dresult == DialogResult.OK)
								{
									DialogResult = DialogResult.OK;
									Close();
								}
							}
						}
						else
						{
							// On failure the selection returns to the current driver, so a later
							// OK or Apply does not retry the failed one right away.
							if (e.Error != null)
								Globals.ShowErrorFormWithException(Resources.DynMachineErrorTurningMachineFailed1 + driversListBox.SelectedItem.ToString() + Resources.DynMachineErrorTurningMachineFailed2, Resources.DynMachineMessageBoxCaption, e.Error);
							Cursor = Cursors.Default;
							Capture = false;
							// Reset back to current
							if (driversListBox.Items.Contains(driver))
								driversListBox.SelectedIndex = driversListBox.Items.IndexOf(driver);
						}
					};
					// Block the dialog while updating
					Enabled = false;
					// The name is passed as the worker argument because the selection could change
					// before DoWork reads it.
					bw.RunWorkerAsync((string)driversListBox.SelectedItem);
					return true;
				}
			}
			return false;
		}

		#endregion
		/// <summary>
		/// Add driver click handler. 
		/// Initiate browsing for new driver configuration files (*.mdb0), then make a call to add and load driver.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		#region Form events
		private void driverCopyButton_Click(object sender, EventArgs e)
		{
			// Picking a file from the drivers folder itself is refused; a file whose machine name
			// already exists needs confirmation to replace it.
			DialogResult dr;
			using (OpenFileDialog fd = new OpenFileDialog())
			{
				fd.Title = Resources.DynMachineOpenMachineDriverDialogCaption;
				fd.DefaultExt = Resources.DynMachineMachineDriverDefaultExtension;
				fd.Filter = Resources.DynMachineMachineDriverFilters;
				fd.InitialDirectory = machinedir;
				// If file already exist within the m/c configuration folder, give warning?
				fd.FileOk += delegate (object oa, CancelEventArgs ea)
					{
						OpenFileDialog od = (OpenFileDialog)oa;
						ea.Cancel = false;
						// Check the machine folder
						if (Path.GetDirectoryName(od.FileName) == Globals.DriversDir)
						{
							MessageBoxEx.Show(Resources.DynMachineErrorSameDirectoryOpenFileMessage + Globals.DriversDir, Resources.DynMachineMessageBoxCaption);
							ea.Cancel = true;
						}
						else
						{
							// Check for machine as separate name
							if (MachineConfiguration.Exists(MachineConfiguration.MachineName(od.FileName)))
							{
								if (MessageBoxEx.Show(Resources.DynMachineOpenMachineDriverToReplaceMessage1 + Path.GetFileName(od.FileName) +
									Resources.DynMachineOpenMachineDriverToReplaceMessage2 +
									Globals.DriversDir + Environment.NewLine + Environment.NewLine +
									Resources.DynMachineOpenMachineDriverToReplaceMessage3, Resources.DynMachineMessageBoxCaption, MessageBoxButtons.YesNo) == DialogResult.No)
									ea.Cancel = true;
							}
						}
					};
				// RestoreDirectory puts the process working directory back after the dialog
				// closes.
				fd.RestoreDirectory = true;
				dr = fd.ShowDialog();
				if (dr == DialogResult.OK)
				{
					// Get the dir you are in
					machinedir = Path.GetDirectoryName(fd.FileName);

					Cursor = Cursors.WaitCursor;
					Capture = true;

					BackgroundWorker bw = new BackgroundWorker();
					bw.DoWork += new DoWorkEventHandler(UpdateCurrent_DoWork);
					bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdateCurrent_RunWorkerCompleted);

					// The chosen path goes to UpdateCurrent_DoWork, and
					// UpdateCurrent_RunWorkerCompleted saves the copy and releases the cursor.
					bw.RunWorkerAsync(fd.FileName);
				}
			}
		}

		private void SaveDriverButton_Click(object sender, EventArgs e)
		{	// Save machine file AS menu item
			// The overwrite prompt is shown only when saving into the drivers folder; elsewhere
			// the dialog's own handling applies.
			DialogResult dr;

			using (SaveFileDialog sd = new SaveFileDialog())
			{
				sd.Title = Resources.DynMachineSaveMachineDriverDialogCaption;
				sd.DefaultExt = Resources.DynMachineMachineDriverDefaultExtension;
				sd.Filter = Resources.DynMachineMachineDriverFilters;
				sd.InitialDirectory = Globals.DriversDir;
				// Check for O/W prompt
				sd.FileOk += delegate (object s, CancelEventArgs ca)
					{
						ca.Cancel = false;
						SaveFileDialog sfd = (SaveFileDialog)s;
						if (sfd.InitialDirectory == Path.GetDirectoryName(sfd.FileName))
						{
							if (File.Exists(sfd.FileName) &&
							MessageBoxEx.Show(Resources.FileExists1 + Environment.NewLine + sfd.FileName +
								Resources.FileExists2, Resources.DynMachineDefaultConfigurationName, MessageBoxButtons.YesNo) == DialogResult.No)
								ca.Cancel = true;
						}
					};
				sd.RestoreDirectory = true;			
				// The suggested name is the current driver plus the default extension, or the
				// default name when there is no driver.
				if (hasDriver())
					sd.FileName = driver + Resources.DynMachineMachineDriverDefaultExtension;
				else
					sd.FileName = Resources.DynMachineMachineDriverDefaultName;

				dr = sd.ShowDialog();
				// The list is rebuilt only when the file was saved into the drivers folder the
				// dialog started in.
				if (dr == DialogResult.OK)
				{
					// Save and add to list. Saving on machine as would save current as well
					if (MachineConfiguration.SaveCurrentMachineAs(Path.GetFileNameWithoutExtension(sd.FileName), Path.GetDirectoryName(sd.FileName)))
					{
						// Only get the drivers if we workin inside the same directory
						if (sd.InitialDirectory == Path.GetDirectoryName(sd.FileName))
							GetDrivers();
					}
				}
			}
		}

		/// <summary>
		/// Shown modally with this form as owner.
		/// </summary>
		private void viewButton_Click(object sender, EventArgs e)
		{
			DynEditOutputOptions eph = new DynEditOutputOptions();
			eph.ShowDialog(this);
		}

		/// <summary>
		/// Opens the help file's keyword index; Handled stops the request from going on to the
		/// parent form.
		/// </summary>
		private void showHelp_Click(object sender, HelpEventArgs e)
		{
			Help.ShowHelp(this,  Settings.Default.DynamoCommandHelpFile, HelpNavigator.KeywordIndex, "Driver Machine Help");
			e.Handled = true;
		} // End showHelp_Click

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#region VS generated code
		/// <summary>
		/// Only disposed when not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.GroupBox currentGroupBox;
		private System.Windows.Forms.Label driverLabel;
		private System.Windows.Forms.ListBox driversListBox;
		private System.Windows.Forms.GroupBox driversGroupBox;
		private System.Windows.Forms.TextBox driverTextBox;
		private System.Windows.Forms.Button driverCopyButton;
		private System.Windows.Forms.Button saveDriverButton;
		private System.Windows.Forms.Label postProcessorLabel;
		private System.Windows.Forms.Button postProcessorCopyButton;
		private System.Windows.Forms.Button postProcessorClearButton;
		private System.Windows.Forms.Button showPostProcessorButton;
		private System.Windows.Forms.TextBox postProcessorTextBox;
		private System.Windows.Forms.Button viewButton;
		private System.Windows.Forms.Label label1;
		private Button cancelButton;
		/// <summary>
		/// Its click handler runs performUpdateCurrent and ignores the result, so Apply does not
		/// set DialogResult.
		/// </summary>
		private Button applyButton;

		/// <summary>
		/// Besides layout, it wires inline handlers. The post processor Copy and Clear buttons send
		/// commands through Globals.Execute on Globals.MdiParent and refresh the text box from
		/// Globals.PostProcessorFile; Copy runs Clear when that file is missing. OK is the accept
		/// button, and Cancel is both the cancel button and sets DialogResult Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			okButton = new System.Windows.Forms.Button();
			currentGroupBox = new System.Windows.Forms.GroupBox();
			postProcessorLabel = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			postProcessorCopyButton = new System.Windows.Forms.Button();
			postProcessorClearButton = new System.Windows.Forms.Button();
			viewButton = new System.Windows.Forms.Button();
			showPostProcessorButton = new System.Windows.Forms.Button();
			postProcessorTextBox = new System.Windows.Forms.TextBox();
			driverTextBox = new System.Windows.Forms.TextBox();
			driverLabel = new System.Windows.Forms.Label();
			driverCopyButton = new System.Windows.Forms.Button();
			saveDriverButton = new System.Windows.Forms.Button();
			driversListBox = new System.Windows.Forms.ListBox();
			driversGroupBox = new System.Windows.Forms.GroupBox();
			cancelButton = new System.Windows.Forms.Button();
			applyButton = new System.Windows.Forms.Button();
			currentGroupBox.SuspendLayout();
			driversGroupBox.SuspendLayout();
			SuspendLayout();
			okButton.Location = new System.Drawing.Point(139, 299);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(80, 22);
			okButton.TabIndex = 2;
			okButton.Text = "&OK";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += okButton_Click;
			currentGroupBox.Controls.Add(postProcessorLabel);
			currentGroupBox.Controls.Add(label1);
			currentGroupBox.Controls.Add(postProcessorCopyButton);
			currentGroupBox.Controls.Add(postProcessorClearButton);
			currentGroupBox.Controls.Add(viewButton);
			currentGroupBox.Controls.Add(showPostProcessorButton);
			currentGroupBox.Controls.Add(postProcessorTextBox);
			currentGroupBox.Controls.Add(driverTextBox);
			currentGroupBox.Controls.Add(driverLabel);
			currentGroupBox.Location = new System.Drawing.Point(13, 12);
			currentGroupBox.Name = "currentGroupBox";
			currentGroupBox.Size = new System.Drawing.Size(508, 104);
			currentGroupBox.TabIndex = 0;
			currentGroupBox.TabStop = false;
			currentGroupBox.Text = "Current Driver";
			postProcessorLabel.AutoSize = true;
			postProcessorLabel.Location = new System.Drawing.Point(24, 78);
			postProcessorLabel.Name = "postProcessorLabel";
			postProcessorLabel.Size = new System.Drawing.Size(46, 13);
			postProcessorLabel.TabIndex = 7;
			postProcessorLabel.Text = "NCExec";
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(10, 50);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(81, 13);
			label1.TabIndex = 3;
			label1.Text = "Post Processor:";
			postProcessorCopyButton.Location = new System.Drawing.Point(380, 45);
			postProcessorCopyButton.Name = "postProcessorCopyButton";
			postProcessorCopyButton.Size = new System.Drawing.Size(56, 22);
			postProcessorCopyButton.TabIndex = 5;
			postProcessorCopyButton.Text = "Copy...";
			postProcessorCopyButton.UseVisualStyleBackColor = true;
			postProcessorCopyButton.Click += delegate(object sender, EventArgs e)
			{	// Copy file?
				string sf = string.IsNullOrEmpty(postProcessorTextBox.Text) ? null : Path.GetFullPath(postProcessorTextBox.Text);
				if (File.Exists(Globals.PostProcessorFile))
				{
					string msg = LicenceSecurity.DescrambleSecureCommand(" OEXEC ") + " ";
					object r;
					r = Globals.Execute.Invoke(Globals.MdiParent, new object[] { " OEXEC " + msg + postProcessorTextBox.Text });
					if (r is string)
						Globals.PostProcessorFile = r as string;
					postProcessorTextBox.Text = Path.GetFileNameWithoutExtension(Globals.PostProcessorFile);
				}
				else
				{
					MessageBoxEx.Show(Resources.DynMachineErrorPostProcessorError + Environment.NewLine + Resources.DynMachineErrorPostProcessorError2, Resources.DynMachineOpenPostProcessorDialogCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					postProcessorClearButton.PerformClick();
				}
			};
			postProcessorClearButton.Location = new System.Drawing.Point(440, 45);
			postProcessorClearButton.Name = "postProcessorClearButton";
			postProcessorClearButton.Size = new System.Drawing.Size(56, 22);
			postProcessorClearButton.TabIndex = 6;
			postProcessorClearButton.Text = "Clear";
			postProcessorClearButton.UseVisualStyleBackColor = true;
			postProcessorClearButton.Click += delegate(object sender, EventArgs e)
			{	// Clear POST Processor
				object r = Globals.Execute.Invoke(Globals.MdiParent, new object[] { " OEXEC CLEAR" });
				postProcessorTextBox.Text = Path.GetFileNameWithoutExtension(Globals.PostProcessorFile);
			};

			viewButton.Location = new System.Drawing.Point(97, 73);
			viewButton.Name = "viewButton";
			viewButton.Size = new System.Drawing.Size(154, 22);
			viewButton.TabIndex = 8;
			viewButton.Text = "&View output options...";
			viewButton.UseVisualStyleBackColor = true;
			viewButton.Click += viewButton_Click;
			
			showPostProcessorButton.Location = new System.Drawing.Point(380, 18);
			showPostProcessorButton.Name = "showPostProcessorButton";
			showPostProcessorButton.Size = new System.Drawing.Size(116, 22);
			showPostProcessorButton.TabIndex = 2;
			showPostProcessorButton.Text = "Show...";
			showPostProcessorButton.UseVisualStyleBackColor = true;
			showPostProcessorButton.Click += new System.EventHandler(SaveDriverButton_Click);
			
			postProcessorTextBox.BackColor = System.Drawing.SystemColors.Control;
			postProcessorTextBox.Enabled = false;
			postProcessorTextBox.Location = new System.Drawing.Point(97, 47);
			postProcessorTextBox.Name = "postProcessorTextBox";
			postProcessorTextBox.ReadOnly = true;
			postProcessorTextBox.Size = new System.Drawing.Size(275, 20);
			postProcessorTextBox.TabIndex = 4;
			
			driverTextBox.BackColor = System.Drawing.SystemColors.Control;
			driverTextBox.Enabled = false;
			driverTextBox.Location = new System.Drawing.Point(97, 20);
			driverTextBox.Name = "driverTextBox";
			driverTextBox.Size = new System.Drawing.Size(275, 20);
			driverTextBox.TabIndex = 1;
			
			driverLabel.AutoSize = true;
			driverLabel.Location = new System.Drawing.Point(53, 23);
			driverLabel.Name = "driverLabel";
			driverLabel.Size = new System.Drawing.Size(38, 13);
			driverLabel.TabIndex = 0;
			driverLabel.Text = "Driver:";
			driverCopyButton.Location = new System.Drawing.Point(380, 34);
			driverCopyButton.Name = "driverCopyButton";
			driverCopyButton.Size = new System.Drawing.Size(116, 22);
			driverCopyButton.TabIndex = 1;
			driverCopyButton.Text = "Copy current...";
			driverCopyButton.UseVisualStyleBackColor = true;
			driverCopyButton.Click += new System.EventHandler(driverCopyButton_Click);
			
			saveDriverButton.Location = new System.Drawing.Point(380, 62);
			saveDriverButton.Name = "saveDriverButton";
			saveDriverButton.Size = new System.Drawing.Size(116, 22);
			saveDriverButton.TabIndex = 2;
			saveDriverButton.Text = "Save current as...";
			saveDriverButton.UseVisualStyleBackColor = true;
			saveDriverButton.Click += new System.EventHandler(SaveDriverButton_Click);
			
			driversListBox.FormattingEnabled = true;
			driversListBox.Location = new System.Drawing.Point(9, 34);
			driversListBox.Name = "driversListBox";
			driversListBox.Size = new System.Drawing.Size(363, 121);
			driversListBox.TabIndex = 0;
			
			driversGroupBox.Controls.Add(driversListBox);
			driversGroupBox.Controls.Add(saveDriverButton);
			driversGroupBox.Controls.Add(driverCopyButton);
			driversGroupBox.Location = new System.Drawing.Point(13, 122);
			driversGroupBox.Name = "driversGroupBox";
			driversGroupBox.Size = new System.Drawing.Size(508, 171);
			driversGroupBox.TabIndex = 1;
			driversGroupBox.TabStop = false;
			driversGroupBox.Text = "Drivers";
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new System.Drawing.Point(311, 299);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(80, 22);
			cancelButton.TabIndex = 4;
			cancelButton.Text = "Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new System.EventHandler(cancelButton_Click);
			applyButton.Location = new System.Drawing.Point(225, 299);
			applyButton.Name = "applyButton";
			applyButton.Size = new System.Drawing.Size(80, 22);
			applyButton.TabIndex = 3;
			applyButton.Text = "Apply";
			applyButton.UseVisualStyleBackColor = true;
			applyButton.Click += delegate(object sender, EventArgs e)
			{	// Apply the selected driver
				performUpdateCurrent();
			};
			AcceptButton = okButton;
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScaleMode = AutoScaleMode.Dpi;
			AutoSize = true;
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(531, 333);
			ControlBox = false;
			Controls.Add(cancelButton);
			Controls.Add(driversGroupBox);
			Controls.Add(currentGroupBox);
			Controls.Add(applyButton);
			Controls.Add(okButton);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DynMachineSettings";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Machine Settings";
			FormClosing += new System.Windows.Forms.FormClosingEventHandler(DynMachineSettings_FormClosing);
			Load += new System.EventHandler(DynMachineSettings_Load);
			HelpRequested += new HelpEventHandler(showHelp_Click);
			currentGroupBox.ResumeLayout(false);
			currentGroupBox.PerformLayout();
			driversGroupBox.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion
	}
}
