/*
 * Runs a modal dialog that picks the active machine driver configuration, imports, creates and
 * removes configurations in the drivers directory, and selects the post processor file. On load
 * the form reads the saved machine name, or in communicator mode checks the tool shop directory,
 * then fills the list from MachineConfiguration.GetCurrentMachines. Switching goes through
 * SwitchMachine, which confirms with the user, may save the existing configuration, then loads the
 * chosen one on a BackgroundWorker whose completion handler installs it and saves its name.
 * Imports follow the same path: a FileOk check, a DoWork loader, then a completion handler that
 * saves into the drivers directory. The fields currentMachine and iButtonReply carry state between
 * the click handlers and these worker callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ArtToolPath
{	
	
	public class DynMachineSettings : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.GroupBox machineGroup;
		private System.Windows.Forms.Button removeDriversButton;
		private System.Windows.Forms.Button addDriversButton;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.ListBox machineList;
		private System.Windows.Forms.GroupBox configurationGroup;
		private System.Windows.Forms.TextBox machineNameInput;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button newDriversButton;
		private System.Windows.Forms.Label postProcessorLabel;
		private System.Windows.Forms.Button defaultPostProcessorButton;
		private System.Windows.Forms.TextBox postProcessorInput;
		private System.Windows.Forms.Button setDefaultsButton;
		private System.Windows.Forms.Button savePostProcessorButton;
		private System.Windows.Forms.Button outputOptionsButton;
		private System.Windows.Forms.Label outputsLabel;
		/// <summary>
		/// Names last returned by GetCurrentMachines; replaced on every RefreshMachineList call and
		/// mirrored in machineList.
		/// </summary>
		private string[] machines;
		/// <summary>
		/// Name of the installed configuration; null or empty means none is known. Set on load from
		/// application settings and after a successful switch; a switch to this name is skipped,
		/// and removing it is refused.
		/// </summary>
		private string currentMachine;
		/// <summary>
		/// When true, load skips filling the machine list, and SwitchMachine never saves the
		/// existing configuration before switching.
		/// </summary>
		private bool communicatorMode;
		/// <summary>
		/// Records which closing button was pressed. FormClosing validates the post processor only
		/// for OK, and the switch completion handler closes the form only for OK.
		/// </summary>
		private DialogResult iButtonReply;
		/// <summary>
		/// Folder of the last imported driver file, reused as the next Add Drivers dialog's
		/// starting folder; it is null until the first successful pick.
		/// </summary>
		private string Idirct;
		
		#region Windows Form Designer generated code

		// Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if ((this.components != null))
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the layout and wires every event, including inline handlers for the post
		/// processor buttons, output options, Add Drivers, Set Defaults and FormClosing. The
		/// FormClosing handler keeps the form open while an OK close has no existing
		/// PostProcessorFile.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()] 
		private void InitializeComponent()
		{
            this.okButton = new System.Windows.Forms.Button();
            this.machineGroup = new System.Windows.Forms.GroupBox();
            this.outputsLabel = new System.Windows.Forms.Label();
            this.postProcessorLabel = new System.Windows.Forms.Label();
            this.savePostProcessorButton = new System.Windows.Forms.Button();
            this.defaultPostProcessorButton = new System.Windows.Forms.Button();
            this.outputOptionsButton = new System.Windows.Forms.Button();
            this.newDriversButton = new System.Windows.Forms.Button();
            this.postProcessorInput = new System.Windows.Forms.TextBox();
            this.machineNameInput = new System.Windows.Forms.TextBox();
            this.nameLabel = new System.Windows.Forms.Label();
            this.addDriversButton = new System.Windows.Forms.Button();
            this.removeDriversButton = new System.Windows.Forms.Button();
            this.machineList = new System.Windows.Forms.ListBox();
            this.configurationGroup = new System.Windows.Forms.GroupBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.setDefaultsButton = new System.Windows.Forms.Button();
            this.machineGroup.SuspendLayout();
            this.configurationGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // DK_menu_ok_Button
            // 
            this.okButton.Location = new System.Drawing.Point(139, 299);
            this.okButton.Name = "DK_menu_ok_Button";
            this.okButton.Size = new System.Drawing.Size(80, 22);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "Set and Close";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // DK_menu_Group1
            // 
            this.machineGroup.Controls.Add(this.outputsLabel);
            this.machineGroup.Controls.Add(this.postProcessorLabel);
            this.machineGroup.Controls.Add(this.savePostProcessorButton);
            this.machineGroup.Controls.Add(this.defaultPostProcessorButton);
            this.machineGroup.Controls.Add(this.outputOptionsButton);
            this.machineGroup.Controls.Add(this.newDriversButton);
            this.machineGroup.Controls.Add(this.postProcessorInput);
            this.machineGroup.Controls.Add(this.machineNameInput);
            this.machineGroup.Controls.Add(this.nameLabel);
            this.machineGroup.Location = new System.Drawing.Point(13, 12);
            this.machineGroup.Name = "DK_menu_Group1";
            this.machineGroup.Size = new System.Drawing.Size(508, 104);
            this.machineGroup.TabIndex = 0;
            this.machineGroup.TabStop = false;
            this.machineGroup.Text = " Tool Shop | Drivers Directory ";
            // 
            // Label3
            // 
            this.outputsLabel.AutoSize = true;
            this.outputsLabel.Location = new System.Drawing.Point(24, 78);
            this.outputsLabel.Name = "Label3";
            this.outputsLabel.Size = new System.Drawing.Size(46, 13);
            this.outputsLabel.TabIndex = 7;
            this.outputsLabel.Text = "Outputs";
            // 
            // Label2
            // 
            this.postProcessorLabel.AutoSize = true;
            this.postProcessorLabel.Location = new System.Drawing.Point(10, 50);
            this.postProcessorLabel.Name = "Label2";
            this.postProcessorLabel.Size = new System.Drawing.Size(81, 13);
            this.postProcessorLabel.TabIndex = 3;
            this.postProcessorLabel.Text = "Post Processor";
            // 
            // DK_menu_save_pp_Button
            // 
            this.savePostProcessorButton.Location = new System.Drawing.Point(380, 45);
            this.savePostProcessorButton.Name = "DK_menu_save_pp_Button";
            this.savePostProcessorButton.Size = new System.Drawing.Size(56, 22);
            this.savePostProcessorButton.TabIndex = 5;
            this.savePostProcessorButton.Text = "Save...";
            this.savePostProcessorButton.UseVisualStyleBackColor = true;
            this.savePostProcessorButton.Click += delegate(object sender, EventArgs e)
            {
                if (!string.IsNullOrEmpty(this.postProcessorInput.Text))
                    Path.GetFullPath(this.postProcessorInput.Text);
                if (!File.Exists(global::SettingsData.Globals.PostProcessorFile))
                {
                    ArtMessageBox.MessageBoxEx.Show("Post Processor file is missing:" + Environment.NewLine + global::StringLookup.fl(1654167060), "Save Post Processor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.defaultPostProcessorButton.PerformClick();
                    return;
                }
                string text = CaldaRen.LicenceSecurity.DescrambleSecureCommand("^495=137;341:255;`265n;`301:7{") + "Post Processors" + Path.DirectorySeparatorChar;

			object obj = global::SettingsData.Globals.Execute.Invoke(global::SettingsData.Globals.MdiParent, new object[]
			{
				"Post Processors" + Path.DirectorySeparatorChar + text + this.postProcessorInput.Text
			});

			string text2 = obj as string;
			if (text2 != null)
			{
                global::SettingsData.Globals.PostProcessorFile = text2;
			}
                    this.postProcessorInput.Text = Path.GetFileNameWithoutExtension(global::SettingsData.Globals.PostProcessorFile);
          };
            // 
            // DK_menu_defaut_pp_Button
            // 
            this.defaultPostProcessorButton.Location = new System.Drawing.Point(440, 45);
            this.defaultPostProcessorButton.Name = "DK_menu_defaut_pp_Button";
            this.defaultPostProcessorButton.Size = new System.Drawing.Size(56, 22);
            this.defaultPostProcessorButton.TabIndex = 6;
            this.defaultPostProcessorButton.Text = "Default";
            this.defaultPostProcessorButton.UseVisualStyleBackColor = true;
            this.defaultPostProcessorButton.Click += delegate(object sender, EventArgs e)
            {
                global::SettingsData.Globals.Execute.Invoke(global::SettingsData.Globals.MdiParent, new Object[]
			    {
				"Post Processors\\CymeRo Lathe.ngc"
			    });
                    this.postProcessorInput.Text = Path.GetFileNameWithoutExtension(global::SettingsData.Globals.PostProcessorFile);
            };


            // DK_menu_output_options_Button
            // 
            this.outputOptionsButton.Location = new System.Drawing.Point(97, 73);
            this.outputOptionsButton.Name = "DK_menu_output_options_Button";
            this.outputOptionsButton.Size = new System.Drawing.Size(154, 22);
            this.outputOptionsButton.TabIndex = 8;
            this.outputOptionsButton.Text = "Output Options...";
            this.outputOptionsButton.UseVisualStyleBackColor = true;
            this.outputOptionsButton.Click += delegate(object sender, EventArgs e)
            {
                new DynEditOutputOptions().ShowDialog(this);
            };
            // 
            // DK_menu_new_drivers_Button
            // 
            this.newDriversButton.Location = new System.Drawing.Point(380, 18);
            this.newDriversButton.Name = "DK_menu_new_drivers_Button";
            this.newDriversButton.Size = new System.Drawing.Size(116, 22);
            this.newDriversButton.TabIndex = 2;
            this.newDriversButton.Text = "New Default Drivers...";
            this.newDriversButton.UseVisualStyleBackColor = true;
            this.newDriversButton.Click += new System.EventHandler(this.NewDriversButton_Click);
            // 
            // DK_menu_ppreview_input
            // 
            this.postProcessorInput.BackColor = System.Drawing.SystemColors.Control;
            this.postProcessorInput.Enabled = false;
            this.postProcessorInput.Location = new System.Drawing.Point(97, 47);
            this.postProcessorInput.Name = "DK_menu_ppreview_input";
            this.postProcessorInput.ReadOnly = true;
            this.postProcessorInput.Size = new System.Drawing.Size(275, 20);
            this.postProcessorInput.TabIndex = 4;
            // 
            // DK_menu_machine_ID_input
            // 
            this.machineNameInput.BackColor = System.Drawing.SystemColors.Control;
            this.machineNameInput.Enabled = false;
            this.machineNameInput.Location = new System.Drawing.Point(97, 20);
            this.machineNameInput.Name = "DK_menu_machine_ID_input";
            this.machineNameInput.Size = new System.Drawing.Size(275, 20);
            this.machineNameInput.TabIndex = 1;
            // 
            // Label1
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new System.Drawing.Point(53, 23);
            this.nameLabel.Name = "Label1";
            this.nameLabel.Size = new System.Drawing.Size(38, 13);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name";
            //
            // DK_menu_machine_native_drivers
            //
            this.addDriversButton.Location = new System.Drawing.Point(380, 34);
            this.addDriversButton.Name = "DK_menu_machine_native_drivers";
            this.addDriversButton.Size = new System.Drawing.Size(116, 22);
            this.addDriversButton.TabIndex = 1;
            this.addDriversButton.Text = "Add Drivers...";
            this.addDriversButton.UseVisualStyleBackColor = true;            
            this.addDriversButton.Click += delegate(object sender, EventArgs e)
            {
                using (OpenFileDialog openFileDialog = new OpenFileDialog())
                {
                    openFileDialog.Title = "Add tool shop machine configuration drivers.";
                    openFileDialog.DefaultExt = "dmain";
                    openFileDialog.Filter = "Driver Main files (*.dmain)|*.dmain|All files (*.*)|*.*";
                    openFileDialog.InitialDirectory = this.Idirct;
                    openFileDialog.FileOk += this.AddDriversDialog_FileOk;
                    openFileDialog.RestoreDirectory = true;
                    DialogResult dgr;
                    if ((dgr = openFileDialog.ShowDialog()) == DialogResult.OK)
                    {
                        string directoryName = Path.GetDirectoryName(openFileDialog.FileName);
                        this.Idirct = directoryName;
                        this.Cursor = Cursors.WaitCursor;
                        base.Capture = true;
                        BackgroundWorker backgroundWorker = new BackgroundWorker();
                        backgroundWorker.DoWork += this.AddDriversWorker_DoWork;
                        backgroundWorker.RunWorkerCompleted += this.AddDriversWorker_RunWorkerCompleted;
                        backgroundWorker.RunWorkerAsync(openFileDialog.FileName);
                    }
                }
            };
            //
            // DK_menu_machine_probe_drivers
            //
            this.removeDriversButton.Location = new System.Drawing.Point(380, 62);
            this.removeDriversButton.Name = "DK_menu_machine_probe_drivers";
            this.removeDriversButton.Size = new System.Drawing.Size(116, 22);
            this.removeDriversButton.TabIndex = 2;
            this.removeDriversButton.Text = "Remove Drivers";
            this.removeDriversButton.UseVisualStyleBackColor = true;
            this.removeDriversButton.Click += new System.EventHandler(this.RemoveDriversButton_Click);
            //
            // DK_menu_machine_list
            //
            this.machineList.FormattingEnabled = true;
            this.machineList.Location = new System.Drawing.Point(9, 34);
            this.machineList.Name = "DK_menu_machine_list";
            this.machineList.Size = new System.Drawing.Size(363, 121);
            this.machineList.TabIndex = 0;
            // 
            // DK_menu_Group2
            // 
            this.configurationGroup.Controls.Add(this.machineList);
            this.configurationGroup.Controls.Add(this.removeDriversButton);
            this.configurationGroup.Controls.Add(this.addDriversButton);
            this.configurationGroup.Location = new System.Drawing.Point(13, 122);
            this.configurationGroup.Name = "DK_menu_Group2";
            this.configurationGroup.Size = new System.Drawing.Size(508, 171);
            this.configurationGroup.TabIndex = 1;
            this.configurationGroup.TabStop = false;
            this.configurationGroup.Text = "Machine Configuration";
            // 
            // DK_menu_cancel_Button
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(311, 299);
            this.cancelButton.Name = "DK_menu_cancel_Button";
            this.cancelButton.Size = new System.Drawing.Size(80, 22);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            //
            // DK_menu_reset_default_drivers
            //
            this.setDefaultsButton.Location = new System.Drawing.Point(225, 299);
            this.setDefaultsButton.Name = "DK_menu_reset_default_drivers";
            this.setDefaultsButton.Size = new System.Drawing.Size(80, 22);
            this.setDefaultsButton.TabIndex = 3;
            this.setDefaultsButton.Text = "Set Defaults";
            this.setDefaultsButton.UseVisualStyleBackColor = true;
            this.setDefaultsButton.Click += delegate(object sender, EventArgs e)
            {
                this.SwitchMachine();
            };
            //
            // DK_menu
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(531, 333);
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.configurationGroup);
            this.Controls.Add(this.machineGroup);
            this.Controls.Add(this.setDefaultsButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DK_menu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Machine Settings";
            this.Load += new System.EventHandler(this.DynMachineSettings_Load);
            this.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                e.Cancel = false;
                if (this.iButtonReply == DialogResult.OK)
                {
                    if (!System.IO.File.Exists(global::SettingsData.Globals.PostProcessorFile))
                    {                        
                        ArtMessageBox.MessageBoxEx.Show("You must choose a valid post processor before closing settings. Use the 'Default' choice to select the default location file.", "Post Processor File not valid.");                        
                        this.DialogResult = DialogResult.None;
                        e.Cancel = true;
                    }
                }
            };
            this.machineGroup.ResumeLayout(false);
            this.machineGroup.PerformLayout();
            this.configurationGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// An empty string read from settings counts as no machine, the same as null.
        /// </summary>
        private bool HasCurrentMachine()
        {
            return this.currentMachine != null && this.currentMachine != string.Empty;
        }
        private bool IsCommunicatorMode()
        {
            return this.communicatorMode;
        }

        /// <summary>
        /// Rebuilds the list from the configuration store; called on load and after import,
        /// creation or deletion. If the current machine is listed it is selected again, otherwise
        /// nothing is selected.
        /// </summary>
        private void RefreshMachineList()
        {
            this.machineList.Items.Clear();
            // The Length check below relies on GetCurrentMachines returning an array rather than
            // null.
            this.machines = SettingsData.MachineConfiguration.GetCurrentMachines();
            // The Remove button is enabled only while at least one configuration exists, so an
            // empty store disables it.
            if (this.machines.Length > 0)
            {
                this.machineList.Items.AddRange(this.machines);
                this.removeDriversButton.Enabled = true;
                if (this.HasCurrentMachine() && this.machineList.Items.Contains(this.currentMachine))
                {
                    this.machineList.SelectedIndex = this.machineList.Items.IndexOf(this.currentMachine);
                    return;
                }
            }
            else
            {
                this.removeDriversButton.Enabled = false;
            }
        }
		        
        /// <summary>
        /// Prepares the drivers directory and fills the fields; the post processor name is shown in
        /// both modes.
        /// </summary>
        private void DynMachineSettings_Load(object sender, EventArgs e)
        { 
            // make sure the drivers directory exists ....
            if (!System.IO.Directory.Exists(global::SettingsData.Globals.DriversDir))
                System.IO.Directory.CreateDirectory(global::SettingsData.Globals.DriversDir);

            // Gives a title such as "Machine Configuration  |  <drivers dir>", so the user sees
            // where imports are stored.
            configurationGroup.Text = configurationGroup.Text + "  |  " + global::SettingsData.Globals.DriversDir;


            // Communicator mode disables removing and creating drivers and never calls
            // RefreshMachineList, so the list stays empty.
            if (this.IsCommunicatorMode())
            {
                string toolShopDir = global::SettingsData.Globals.ToolShopDir;
                this.removeDriversButton.Enabled = false;
                this.addDriversButton.Enabled = true;
                this.newDriversButton.Enabled = false;
                this.machineNameInput.Text = string.Empty;
                this.Text = " : CymeRo Communicator";
                // The name box shows "Machine" only when both config files are present; otherwise
                // it stays empty.
                if (System.IO.File.Exists(Path.Combine(toolShopDir, "Drivers.config")) && System.IO.File.Exists(Path.Combine(toolShopDir, "Product.config")))
                {
                    this.machineNameInput.Text = "Machine";
                }
            }
            else
            {
                // Outside communicator mode the last installed machine is restored from persisted
                // settings, with "Machine" as the placeholder when none was saved.
                this.currentMachine = ArtToolPath.Properties.Settings.Default.CurrentMachineConfiguration;
                if (this.HasCurrentMachine())
                {
                    this.machineNameInput.Text = this.currentMachine;
                }
                else
                {
                    this.machineNameInput.Text = "Machine";
                }
                this.RefreshMachineList();
            }
            // Shows only the bare file name; for example, a path ending in "Lathe.ngc" displays as
            // "Lathe".
            this.postProcessorInput.Text = Path.GetFileNameWithoutExtension(global::SettingsData.Globals.PostProcessorFile);
        }
        
        /// <summary>
        /// Runs before the import dialog closes; setting e.Cancel keeps the dialog open so the user
        /// can pick another file.
        /// </summary>
        private void AddDriversDialog_FileOk(object sender, CancelEventArgs e)
        {            
            OpenFileDialog dialog = (OpenFileDialog)sender;

            e.Cancel = false;
            // A file already inside the drivers directory is refused, because the import saves
            // into that same directory. The check is an exact string match, so a path that differs
            // only in case or a trailing separator is not caught.
            if (Path.GetDirectoryName(dialog.FileName) == global::SettingsData.Globals.DriversDir)
            {
                ArtMessageBox.MessageBoxEx.Show("Cannot be used to configure the machine. Drivers in:" + Environment.NewLine + global::SettingsData.Globals.DriversDir, "Invalid drivers");
                e.Cancel = true;

                return;
            }
            
            // The machine name comes from the file's contents, not its file name. The user must
            // confirm before a same-named configuration is replaced.
            string tname=SettingsData.MachineConfiguration.MachineName(dialog.FileName);            
            if (global::SettingsData.MachineConfiguration.Exists(tname))
            { 
                if (ArtMessageBox.MessageBoxEx.Show("Overwrite the existing machine configuration"+" '"+Path.GetFileName(dialog.FileName)+"' in:" + Environment.NewLine + global::SettingsData.Globals.DriversDir + Environment.NewLine + Environment.NewLine + "Continue with import ?", "Confirm overwriting drivers", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    e.Cancel = true;

                    return;
                }
            }
        }
        
        /// <summary>
        /// If SwitchMachine returns true, a load is running and the form stays open until the
        /// completion handler closes it. Otherwise there is nothing to switch, so the post
        /// processor is checked and the form closes with OK.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            if (!this.SwitchMachine())
            {
                if (!File.Exists(global::SettingsData.Globals.PostProcessorFile))
                {
                    ArtMessageBox.MessageBoxEx.Show("You must choose a valid post processor before closing settings. Use the 'Default' choice to select the default location file.", "Post Processor File not valid.");                    
                    // None cancels the close of the modal dialog. iButtonReply is left unchanged,
                    // so a later switch completion will not close the form.
                    this.DialogResult = DialogResult.None;                    
                    return;
                }
                this.DialogResult = DialogResult.OK;
            }
            // A completion handler raised on the UI thread cannot run until this click handler
            // returns, so it always sees OK here.
            this.iButtonReply = DialogResult.OK;
        }
        
        /// <summary>
        /// Records Cancel first so that FormClosing skips the post processor check.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.iButtonReply = DialogResult.Cancel;
            this.DialogResult = DialogResult.Cancel;
            base.Close();
        }
        
        /// <summary>
        /// Returns true only when a background load has started. It returns false when nothing is
        /// selected, the selection is already current, the user declines, or a failed save makes
        /// the user stop.
        /// </summary>
        private bool SwitchMachine()
        {
            if (this.machineList.SelectedItem != null)
            {
                if ((string)this.machineList.SelectedItem != this.currentMachine)
                {
                    bool saveExisting = false;
                    System.Windows.Forms.DialogResult diag_result = System.Windows.Forms.DialogResult.No;
                    string result = string.Empty;
                    string machineName = this.currentMachine;
                    bool loop;

                    // In communicator mode saveExisting stays false, so the existing configuration is
                    // never saved before a switch.
                    if (!this.IsCommunicatorMode())
                    {
                        // With no current name, the user chooses whether to save under a new name.
                        // Yes opens the name input, and cancelling that input asks the question
                        // again. No ends the loop without saving.
                        if (machineName == null || machineName.Length < 1)
                        { 
                            loop = true;
                            while (loop)
                            {
                                if (ArtMessageBox.MessageBoxEx.Show("You have chosen a machine other than the current machine configuration. Would you like to save the existing machine configuration name? Choose Cancel to not save configuration.", "Save existing machine configuration", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    // Show the name chooser ...
                                    MachineNameValidator validator = new MachineNameValidator();
                                    // The validator holds the input so its Validating handler can
                                    // read the typed Value and flag names that already exist.
                                    validator.NameInput = new ArtControlLibrary.DynStringInput();
                                    validator.NameInput.ErrorMessage = "This name already exists:";
                                    validator.NameInput.Text = "Enter New Machine Name";

                                    // Reject entries that are already used ...
                                    validator.NameInput.Validating += validator.ValidateName;
                                    // Show the form ...
                                    validator.NameInput.ShowDialog();


                                    // Only an OK result takes the typed name and marks the
                                    // existing configuration for saving; any other result repeats
                                    // the question.
                                    if (validator.NameInput.DialogResult == System.Windows.Forms.DialogResult.OK)
                                    {
                                        machineName = validator.NameInput.Value;
                                        saveExisting = true;
                                        loop = false;
                                    }
                                    else
                                    {
                                        loop = true;
                                    }
                                }
                                else
                                {
                                    saveExisting = false;
                                    loop = false;
                                }
                            }
                            if (saveExisting)
                            {
                                result = Environment.NewLine + Environment.NewLine + "The existing configuration will be saved under the new name:" + Environment.NewLine + global::SettingsData.MachineConfiguration.MachineFileName(machineName) + Environment.NewLine + Environment.NewLine + "You should probably verify your post processor settings.";
                            }
                        }
                        else
                        {
                            // With a current name there is no question: the existing configuration
                            // is always saved under that same name.
                            saveExisting = true;
                            result = Environment.NewLine + Environment.NewLine + "The existing configuration will be saved under the new name:" + Environment.NewLine + global::SettingsData.MachineConfiguration.MachineFileName(machineName) + Environment.NewLine + Environment.NewLine + "You should probably verify your post processor settings.";
                        }
                    }

                    // The save notice in result is empty unless saving was chosen, so the prompt
                    // is then just the switch question.
                    diag_result = ArtMessageBox.MessageBoxEx.Show("The machine is being switched to '" + (string)this.machineList.SelectedItem + "'. Ok to switch ?" + result, "Switch machine", MessageBoxButtons.YesNo);

                    if (diag_result == System.Windows.Forms.DialogResult.Yes)
                    {
                        if (saveExisting)
                        {
                            // Save the existing configuration ...
                            SettingsData.MachineConfiguration mc1 = SettingsData.MachineConfiguration.LoadFromCurrent(machineName);
                            // If LoadFromCurrent returns null, the save is skipped without a
                            // message and the switch goes ahead.
                            if (mc1!=null)
                            {
                                // If SaveAs fails, the user chooses: No aborts the whole switch,
                                // and Yes carries on without the saved copy.
                                if (!mc1.SaveAs(machineName, global::SettingsData.Globals.DriversDir))
                                {
                                    if (ArtMessageBox.MessageBoxEx.Show("There was an error encountered trying to save the existing configuration as:" + Environment.NewLine + SettingsData.MachineConfiguration.MachineFileName(machineName) + Environment.NewLine + Environment.NewLine + "Continue switching to:" + Environment.NewLine + (string)this.machineList.SelectedItem + "' machine drivers ?", "Error failed to save configuration", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }


                    // The wait cursor and mouse capture show that work is in progress; the form is
                    // disabled so no further click can start a second switch.
                    this.Cursor = Cursors.WaitCursor;
                    base.Capture = true;
                    BackgroundWorker backgroundWorker = new BackgroundWorker();
                    backgroundWorker.DoWork += delegate(object sender, DoWorkEventArgs e)
                    {
                        // The worker thread gets the application's culture before loading, so the
                        // load is parsed the same way as on the UI thread.
                        global::SettingsData.Globals.SetCulture();
                        e.Result = SettingsData.MachineConfiguration.LoadFromNameNoExceptions(e.Argument.ToString());                        
                    };
                    backgroundWorker.RunWorkerCompleted += this.SwitchMachineWorker_RunWorkerCompleted;
                    this.Enabled = false;
                    // The selected name is the worker argument. The failure branch of the
                    // completion handler reads the selection again for its message.
                    backgroundWorker.RunWorkerAsync((string)this.machineList.SelectedItem);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs on the worker thread for an import: sets the culture, then loads straight from the
        /// chosen file path.
        /// </summary>
        private void AddDriversWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            global::SettingsData.Globals.SetCulture();
            e.Result = SettingsData.MachineConfiguration.LoadFromPathNoExceptions(e.Argument.ToString());
        }
        
        /// <summary>
        /// On success the loaded configuration is saved into the drivers directory under its own
        /// name, and the list is refreshed only if that save worked. A null result with no error
        /// just restores the cursor.
        /// </summary>
        private void AddDriversWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result != null)
            {
                SettingsData.MachineConfiguration mc = (SettingsData.MachineConfiguration)e.Result;
                if (mc != null)
                {
                    if (mc.SaveAs(mc.Name, global::SettingsData.Globals.DriversDir))
                    {
                        this.RefreshMachineList();
                    }
                    
                    this.Cursor = Cursors.Default;
                    base.Capture = false;
                }
            }
            else
            {
                if (e.Error != null)
                {
                    // The shown message text is looked up by numeric key; the exception is passed
                    // along with it.
                    global::SettingsData.Globals.ShowErrorFormWithException(global::StringLookup.fl(1654167002), "Invalid drivers", e.Error);
                }
                this.Cursor = Cursors.Default;
                base.Capture = false;
            }
        }
        
        /// <summary>
        /// The form is re-enabled first, so every outcome undoes the disabling done in
        /// SwitchMachine.
        /// </summary>
        private void SwitchMachineWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Enabled = true;
            if (e.Error == null && e.Result != null)
            {
                SettingsData.MachineConfiguration mc = (SettingsData.MachineConfiguration)e.Result;
                if (mc != null)
                {
                    // Installs the configuration before saving its name, so the next load selects
                    // the machine that is actually active.
                    mc.Install();

                    this.machineNameInput.Text = mc.Name;
                    this.currentMachine = mc.Name;

                    ArtToolPath.Properties.Settings.Default.CurrentMachineConfiguration = mc.Name;

                    ArtToolPath.Properties.Settings.Default.Save();

                    this.Cursor = Cursors.Default;
                    base.Capture = false;

                    this.postProcessorInput.Text = Path.GetFileNameWithoutExtension(global::SettingsData.Globals.PostProcessorFile);

					// Closes only when OK started the switch; a switch started by Set Defaults
					// leaves the dialog open.
					if (this.iButtonReply == DialogResult.OK)
					{

						this.DialogResult = DialogResult.OK;
						this.Close();
					}
                }
            }
            else
            {
                if (e.Error != null)
                {
                    global::SettingsData.Globals.ShowErrorFormWithException("Drivers for the machine '" + this.machineList.SelectedItem.ToString() + "' failed to load completely or properly. These drivers are probably not suitable to run this machine. Try loading a different machine driver.", "Switch machine", e.Error);
                }
                this.Cursor = Cursors.Default;
                base.Capture = false;
                // On failure the current machine is selected again, so the list matches the
                // installed configuration rather than the failed choice.
                if (this.machineList.Items.Contains(this.currentMachine))
                {
                    this.machineList.SelectedIndex = this.machineList.Items.IndexOf(this.currentMachine);
                }
            }
        }

        /// <summary>
        /// Saves the active configuration as a new driver file. The default file name is the
        /// current machine plus "_drivers.dmain", for example "Mill_drivers.dmain", or
        /// "DefaultMachine.dmain" when there is no current machine.
        /// </summary>
        private void NewDriversButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = "Create New Machine Drivers (Existing files will be overwritten in this directory)";
                saveFileDialog.DefaultExt = "dmain";
                saveFileDialog.Filter = "Driver Main files (*.dmain)|*.dmain";
                saveFileDialog.InitialDirectory = global::SettingsData.Globals.DriversDir;
                saveFileDialog.FileOk += this.NewDriversDialog_FileOk;
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.FileName = (this.HasCurrentMachine() ? this.currentMachine + "_drivers.dmain" : "DefaultMachine.dmain");
             


                DialogResult dgr;
                if ((dgr = saveFileDialog.ShowDialog()) == DialogResult.OK)
                {
                    string idname = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
                    // The file name without extension becomes the configuration id. The list is
                    // refreshed only when the file lands in the initial folder, which is the
                    // drivers directory.
                    if (SettingsData.MachineConfiguration.SaveCurrentMachineAs(idname, Path.GetDirectoryName(saveFileDialog.FileName)))
                    {
                        if (saveFileDialog.InitialDirectory == Path.GetDirectoryName(saveFileDialog.FileName))
                        {
                            this.RefreshMachineList();
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Asks for overwrite confirmation only for an existing file in the drivers directory; a No
        /// keeps the dialog open.
        /// </summary>
        private void NewDriversDialog_FileOk(object sender, CancelEventArgs e)
        {            
            e.Cancel = false;
            SaveFileDialog dialog = (SaveFileDialog)sender;
            if (dialog.InitialDirectory == Path.GetDirectoryName(dialog.FileName))
            {
                if (File.Exists(dialog.FileName))
                {
                    if (ArtMessageBox.MessageBoxEx.Show("Overwrite the existing machine configuration" + Environment.NewLine + dialog.FileName + Environment.NewLine + Environment.NewLine + "Continue with overwrite ?", "Confirm overwriting drivers", MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }
		#endregion
		
		/// <summary>
		/// Deletes the selected configuration after confirmation and refreshes the list on success.
		/// The current machine cannot be removed.
		/// </summary>
		private void RemoveDriversButton_Click(object sender, EventArgs e)
        {
            if (this.machineList.SelectedItem != null)
            {
                if ((string)this.machineList.SelectedItem != this.currentMachine)
                {
                    if (ArtMessageBox.MessageBoxEx.Show("Removing machine drivers for" + Environment.NewLine + this.machineList.SelectedItem + Environment.NewLine + Environment.NewLine + "Continue ?", "Confirm Remove Machine Drivers", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        if (global::SettingsData.MachineConfiguration.DeleteMachine((string)this.machineList.SelectedItem))
                        {
                            this.RefreshMachineList();
                        }
                    }
                }
                else
                {
                    ArtMessageBox.MessageBoxEx.Show("Remove Machine Drivers : You cannot remove the current machine drivers for '" + this.currentMachine + "'." + Environment.NewLine + Environment.NewLine + "Switch to a different machine first.", "Remove Machine Drivers");
                }

            }
        }

		/// <summary>
		/// Holds the name input so its Validating handler can read the entered value.
		/// </summary>
		private sealed class MachineNameValidator
		{
			public ArtControlLibrary.DynStringInput NameInput;

			public void ValidateName(object sender, CancelEventArgs e)
			{
				// Cancels validation whenever a configuration with the typed name already exists.
				e.Cancel = global::SettingsData.MachineConfiguration.Exists(this.NameInput.Value);
			}
		}

	}

}
