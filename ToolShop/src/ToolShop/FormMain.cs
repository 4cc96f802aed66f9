/*
 * Main form logic that sets up shared state, keeps the title bar and save button in step with the
 * open file and dataset, and drives keyboard auto-repeat for moving or rotating the selection or
 * nest. It also stores settings and toolbar layout in the exe configuration. ReadGlobalSettings
 * loads those settings with fallback defaults, checks the material database and work sheet
 * manager, and picks the current material; it reports fatal problems through the shared forceExit
 * flag rather than by throwing. CheckIfDonglePresent finds dongles and asks GetLicence to match
 * licence files in the application directory against each serial. At startup it falls back to a
 * virtual dongle and an online trial activation, calling itself again after each change.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using ArtTouch;
using ArtDataSet;
using ArtManagedLibrary;
using ArtControlLibrary;
using CaldaRen;
using ArtGeometry;
using System.Collections.Generic;
using System.Drawing.Imaging;
using ArtMessageBox;
using SettingsData;

namespace ToolShop
{
	public partial class FormMain : QRibbonForm, IToolShop, IMessageFilter
    {
        /// <summary>
        /// Serial used when no dongle vendor is found at startup; GetLicence skips the licence
        /// dialog when this serial has no licences.
        /// </summary>
        private const int VirtualDongleSerial = 1291940249;

        #region UserVariables

        /// <summary>
        /// Sets up the form's shared fields and subscribes EnableSaveDatabaseDelegate to the new
        /// dataset, so a later AddEnableSaveDatabaseDelegate without a prior Remove would subscribe
        /// it a second time.
        /// </summary>
        private void InitializeUserVariables()
		{
			mainWindow = this;		//The Main Form
			mainObjects = null;
			mainActiveModule = this; //Points to the active child

			atsParser = null;

			//Load up all DLL functions 
			assemblyLoader = new AssemblyLoader(mainWindow);
			datasetMain= new ArtTSDataBase();
            datasetMain.DataChanged += EnableSaveDatabaseDelegate;

            // SaveFileNameChanged rebuilds the title bar each time this event fires.
            SaveFileNameEventHandler += SaveFileNameChanged;

			forceExit = false;
        }

        #endregion UserVariables

        /// <summary>
        /// delegate for auto repeating scroll pad
        /// </summary>
        private void _RepeatTimer_Tick(object sender, EventArgs e)
        {
            // A tick acts only once the key has been held longer than 10 ms since keyDownStarted.
            if ((DateTime.Now - keyDownStarted).TotalMilliseconds > 10)
            {
                // Each tick shortens the interval by AutoRepeatDecay but never below a tenth of
                // AutoRepeatInterval; e.g. with an interval and AutoRepeatInterval of 500 and a
                // decay of 0.8, ticks come at 400, 320, 256 and so on, down to a floor of 50.
                _RepeatTimer.Interval = (int)Math.Max(AutoRepeatInterval * 0.1f, _RepeatTimer.Interval * AutoRepeatDecay);
                // Nest mode sends the held key to the nest handlers, otherwise to the selection
                // handlers; IsArrowKeyRotation picks rotation over movement in both cases.
                if (IsNest)
                {
                    if (IsArrowKeyRotation)
                    {
                        ArrowNestToRotation(KeyData);
                    }
                    else
                    {
                        // The test is for Shift alone; Shift held together with Ctrl or Alt takes
                        // the false branch.
                        if (ModifierKeys == Keys.Shift)
                        {
                            ArrowNestToDirection(KeyData, true);
                        }
                        else
                        {
                            ArrowNestToDirection(KeyData, false);
                        }
                    }
                }
                else
                {
                    if (IsArrowKeyRotation)
                    {
                        ArrowRotateSelection(KeyData);
                    }
                    else
                    {
                        if (ModifierKeys == Keys.Shift)
                        {
                            ArrowMoveSelection(KeyData, true);
                        }
                        else
                        {
                            ArrowMoveSelection(KeyData, false);
                        }
                    }
                }
            }
        }

        private void SaveFileNameChanged(object sender, EventArgs e)
        {
            // A null or empty name leaves only the product name; e.g. a name of Part1 gives the
            // product name, then " - Part1 .Shp".
            if (SaveFileName != null && SaveFileName.Length > 0)
            {
                this.Text = Globals.AssemblyProduct + " - " + SaveFileName + " .Shp";
            }
            else
            {
                this.Text = Globals.AssemblyProduct;
            }
        }

        /// <summary>
        /// Pairs with RemoveEnableSaveDatabaseDelegate; event handlers can be added more than once,
        /// so two Adds without a Remove run the handler twice per change.
        /// </summary>
        public void AddEnableSaveDatabaseDelegate()
        {
            datasetMain.DataChanged += EnableSaveDatabaseDelegate;
        }

        /// <summary>
        /// Removes the delegate - used to keep the menus synced when one control also has a delegate
        /// and one does not.
        /// </summary>
        public void RemoveEnableSaveDatabaseDelegate()
        {
            datasetMain.DataChanged -= EnableSaveDatabaseDelegate;
        }

        /// <summary>
        /// Enables saving on the first dataset change whose type is not NO_PROPERTY; while the save
        /// button is already enabled, further changes are ignored.
        /// </summary>
        private void EnableSaveDatabaseDelegate(object sender, DatabaseChangedEventArgs e)
        {
            if (!saveToolStripButton.Enabled)
            {
                if (e.ChangeRecord.Type != ChangeType.NO_PROPERTY)
                {
                    EnableSave();
                }
            }
        }

        /// <summary>
        /// Merges the main menu strip of each loaded object whose direct base type is Form into
        /// this form's menu, skipping the entry keyed MenuObjMain, compared without regard to case.
        /// </summary>
        private void OpenAllMenus()
        {
            // mainObjects must be filled before this runs; InitializeUserVariables leaves it null.
            IDictionaryEnumerator mainObjectEnumerator = this.mainObjects.GetEnumerator();

            while (mainObjectEnumerator.MoveNext())
            {
                if (string.Compare(mainObjectEnumerator.Key.ToString(), "MenuObjMain", true) != 0)
                {
                    Type t1 = mainObjectEnumerator.Value.GetType();
                    Type t2 = typeof(Form);
                    // Only the immediate base type is compared, so an object deriving from Form
                    // through another class is not merged.
                    if (t1.BaseType.FullName == t2.FullName)
                    {
                        if (((Form)mainObjectEnumerator.Value).MainMenuStrip != null)
                        {
                            ToolStripManager.Merge(((Form)mainObjectEnumerator.Value).MainMenuStrip, base.MainMenuStrip);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current material id, work sheet display count and gap, the size of sheet 1
        /// and the toolbar layout to the exe configuration; ReadGlobalSettings reads the same keys
        /// back.
        /// </summary>
        private void SaveGlobalSettings()
        {
            try
            {
                System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);

                // Each key is removed before it is added again, so it ends up holding only the new
                // value.
                config.AppSettings.Settings.Remove("InitMaterialId");
                config.AppSettings.Settings.Remove("OpenSheetDisplayCount");
                config.AppSettings.Settings.Remove("OpenSheetGap");
                config.AppSettings.Settings.Remove("SheetWidth");
                config.AppSettings.Settings.Remove("SheetHeight");
                config.AppSettings.Settings.Remove("SheetThickness");
                // ReportUser and ReportTicketNumber are removed here and not written back.
                config.AppSettings.Settings.Remove("ReportUser");
                config.AppSettings.Settings.Remove("ReportTicketNumber");

                // With no current material, InitMaterialId stays absent and ReadGlobalSettings
                // falls back to id 0.
                if (Globals.CurrentMaterial != null)
                {
                    config.AppSettings.Settings.Add("InitMaterialId", Globals.CurrentMaterial.Id.ToString());
                }
                int currentWSCount = Globals.DisplayWorkSheetCount;
                config.AppSettings.Settings.Add("OpenSheetDisplayCount", currentWSCount.ToString());

                double currentWSGap = Globals.DisplayWorkSheetGap;
                config.AppSettings.Settings.Add("OpenSheetGap", currentWSGap.ToString());

                // Sheet size is saved only from work sheet 1 and only when that sheet exists;
                // ReadGlobalSettings applies the width and height to the current material.
                if (Globals.GetWorkSheets().Contains(1))
                {
                    double width = Globals.GetWorkSheetMaterial(1).Width;
                    double height = Globals.GetWorkSheetMaterial(1).Height;
                    double thickness = Globals.GetWorkSheetMaterial(1).Thickness;

                    config.AppSettings.Settings.Add("SheetWidth", width.ToString());
                    config.AppSettings.Settings.Add("SheetHeight", height.ToString());
                    config.AppSettings.Settings.Add("SheetThickness", thickness.ToString());
                }

                // The Toolbars group is replaced on each save, so toolbars that no longer exist
                // leave no stale sections.
                System.Configuration.ConfigurationSectionGroup togglebarGroup1 = new System.Configuration.ConfigurationSectionGroup();
                config.SectionGroups.Remove("Toolbars");
                config.SectionGroups.Add("Toolbars", togglebarGroup1);

                foreach (ToolStrip toolStrip in this.toolbars)
                {
                    ToolbarSettingsData tooldata = new ToolbarSettingsData();

                    tooldata.Location = toolStrip.Location;

                    // Only the ribbon toolbar records its buttons: separators become a dashed
                    // marker, and other items are named from the panel and item titles of the
                    // QRibbonItem in their Tag.
                    if (toolStrip.Name == "toolBarRibbon")
                    {
                        foreach (ToolStripItem item in toolStrip.Items)
                        {
                            if (item.GetType() == typeof(ToolStripSeparator))
                            {
                                string buttonText = "--------------------";
                                tooldata.ToolbarButtons.Add(new ToolbarButton(buttonText));
                            }
                            else if (item.Tag != null)
                            {
                                QRibbonItem qItem = (QRibbonItem)item.Tag;

                                if (qItem != null)
                                {
                                    string buttonText = qItem.RibbonPanel.Title + ":";
                                    // CR, LF and ampersands each become a space; e.g. panel Edit
                                    // with title Cut, CR, LF, &Copy gives "Edit:Cut", three
                                    // spaces, then "Copy".
                                    string combinedText = System.Text.RegularExpressions.Regex.Replace(buttonText + qItem.Title, @"(\r|\n|\r\n|&)", " ");

                                    tooldata.ToolbarButtons.Add(new ToolbarButton(combinedText));
                                }
                            }
                        }
                    }

                    // Containers 1 to 4 map to toolStripPanel1 to toolStripPanel4; a toolbar
                    // docked anywhere else keeps the default value of ToolbarSettingsData.
                    if (toolStrip.Parent == this.toolStripPanel1)
                    {
                        tooldata.ToolStripContainer = 1;
                    }
                    else if (toolStrip.Parent == this.toolStripPanel2)
                    {
                        tooldata.ToolStripContainer = 2;
                    }
                    else if (toolStrip.Parent == this.toolStripPanel3)
                    {
                        tooldata.ToolStripContainer = 3;
                    }
                    else if (toolStrip.Parent == this.toolStripPanel4)
                    {
                        tooldata.ToolStripContainer = 4;
                    }

                    togglebarGroup1.Sections.Remove(toolStrip.Name);
                    togglebarGroup1.Sections.Add(toolStrip.Name, tooldata);
                }

                try
                {
                    // Modified mode writes only changed sections; an InvalidOperationException is
                    // reported here and does not reach the outer catch.
                    config.Save(System.Configuration.ConfigurationSaveMode.Modified);
                }
                catch (InvalidOperationException)
                {
                    MessageBoxEx.Show("Only changed parameter can be saved in the config file",
                        " Toggle Bar Position");
                }
            }
            catch (System.Configuration.ConfigurationErrorsException cee)
            {
                // Errors opening or changing the configuration abandon the whole save with a
                // single message.
                MessageBoxEx.Show("Global user settings cannot be saved. " + Environment.NewLine + Environment.NewLine +
                    cee.BareMessage, " Error saving config file");
            }
        }

        /// <summary>
        /// Loads startup settings and prepares the globals. Callers must check forceExit
        /// afterwards, because an unreadable user settings file, a failed database check or a
        /// failed work sheet manager start all return early through it.
        /// </summary>
        private void ReadGlobalSettings()
        {
            int materialId;
            Double width, height, thickness;
            int displayCount;
            double wsGap;
            Boolean rptUser;
            int rptTicketNumber;

            try
            {
                // Reading a user setting forces the settings file to load
                bool versionChanged = Properties.Settings.Default.ApplicationVersion != Globals.FileVersion;
            }
            catch (System.Configuration.ConfigurationErrorsException cee)
            {
                MessageBoxEx.Show("Error loading settings. Settings will default to the original values",
                    " Settings File", MessageBoxButtons.OK);

                // The inner exception carries the path of the unreadable user settings file; that
                // file is deleted and a restart is requested, and any failure there is ignored.
                string filename = ((System.Configuration.ConfigurationErrorsException)
                    (cee.InnerException)).Filename;
                if (File.Exists(filename))
                {
                    try
                    {
                        File.Delete(filename);
                        Application.Restart();

                    }
                    catch (Exception)
                    {
                    }

                    // The settings are read again; a second failure sets forceExit and ends
                    // startup.
                    try
                    {
                        bool versionChanged = Properties.Settings.Default.ApplicationVersion != Globals.FileVersion;
                    }
                    catch (System.Configuration.ConfigurationErrorsException reloadError)
                    {
                        MessageBoxEx.Show("Error loading settings. Settings will default to the original values" + 
                            Environment.NewLine + Environment.NewLine + reloadError.Message, 
                            " Settings File", MessageBoxButtons.OK);
                        forceExit = true;
                        return;
                    }
                }
            }

            // IsDatabaseOK sets forceExit through its out parameter; this method returns only when
            // the call returns false and forceExit is also set.
            bool suppressDatabaseRequest = MaterialLibrary.IsDatabaseOK(out forceExit);
            if (!suppressDatabaseRequest && forceExit)
            {
                return;
            }

            // When the stored version differs from the file version, settings from the earlier
            // version are upgraded and the stamp is updated, so this runs once per new version.
            if (Properties.Settings.Default.ApplicationVersion != Globals.FileVersion)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.ApplicationVersion = Globals.FileVersion;
            }

            //Initialize Work Sheet
            if (!Globals.StartWorkSheetManager())
            {
                forceExit = true;
                return;
            }
            // The output options manager starts only after the work sheet manager has started.
            Globals.StartOutputOptionsManager();
            try
            {
                System.Configuration.Configuration config =
                    System.Configuration.ConfigurationManager.OpenExeConfiguration(
                    System.Configuration.ConfigurationUserLevel.None);

                // Missing keys get defaults in the in-memory configuration only, so every parse
                // below finds a value; nothing here saves them.
                if (config.AppSettings.Settings["InitMaterialId"] == null)
                {
                    config.AppSettings.Settings.Add("InitMaterialId", "0");
                }

                if (config.AppSettings.Settings["OpenSheetDisplayCount"] == null)
                {
                    config.AppSettings.Settings.Add("OpenSheetDisplayCount", "1");
                }

                if (config.AppSettings.Settings["OpenSheetGap"] == null)
                {
                    config.AppSettings.Settings.Add("OpenSheetGap", "100");
                }

                if (config.AppSettings.Settings["SheetWidth"] == null)
                {
                    config.AppSettings.Settings.Add("SheetWidth", "2440");
                }

                if (config.AppSettings.Settings["SheetHeight"] == null)
                {
                    config.AppSettings.Settings.Add("SheetHeight", "1220");
                }

                if (config.AppSettings.Settings["SheetThickness"] == null)
                {
                    config.AppSettings.Settings.Add("SheetThickness", "1");
                }

                if (config.AppSettings.Settings["ReportUser"] == null)
                {
                    config.AppSettings.Settings.Add("ReportUser", false.ToString());
                }

                if (config.AppSettings.Settings["ReportTicketNumber"] == null)
                {
                    config.AppSettings.Settings.Add("ReportTicketNumber", "0");
                }

                try
                {
                    // Each value is parsed on its own, so one malformed entry falls back only to
                    // its own default; e.g. a SheetWidth of abc gives 2440 while the height and
                    // thickness keep their stored values.
                    materialId = Convert.ToInt32(config.AppSettings.Settings["InitMaterialId"].Value);
                }
                catch (System.FormatException)
                {
                    materialId = 0;
                }
                try
                {
                    displayCount = Convert.ToInt32(config.AppSettings.Settings["OpenSheetDisplayCount"].Value);
                    // Counts below 1 are raised to 1; e.g. 0 or -3 gives 1.
                    if (displayCount < 1)
                    {
                        displayCount = 1;
                    }
                }
                catch (System.FormatException)
                {
                    displayCount = 1;
                }
                try
                {
                    wsGap = Convert.ToDouble(config.AppSettings.Settings["OpenSheetGap"].Value);
                }
                catch (System.FormatException)
                {
                    wsGap = 100.00;
                }
                try
                {
                    width = Convert.ToDouble(config.AppSettings.Settings["SheetWidth"].Value);
                }
                catch (System.FormatException)
                {
                    width = 2440.00;
                }
                try
                {
                    height = Convert.ToDouble(config.AppSettings.Settings["SheetHeight"].Value);
                }
                catch (System.FormatException)
                {
                    height = 1220.00;
                }
                try
                {
                    thickness = Convert.ToDouble(config.AppSettings.Settings["SheetThickness"].Value);
                }
                catch (System.FormatException)
                {
                    thickness = 1.0;
                }
                try
                {
                    rptUser = Convert.ToBoolean(config.AppSettings.Settings["ReportUser"].Value);
                }
                catch (System.FormatException)
                {
                    rptUser = false;
                }
                // The ticket number is read only when ReportUser parses as true.
                if (rptUser)
                {
                    try
                    {
                        rptTicketNumber = Convert.ToInt32(config.AppSettings.Settings["ReportTicketNumber"].Value);
                    }
                    catch (System.FormatException)
                    {
                    }
                }
            }
            catch (System.Configuration.ConfigurationErrorsException cee)
            {
                // A configuration error resets every value to the same defaults that are used for
                // missing keys.
                materialId = 0;
                displayCount = 1;
                wsGap = 100.00;
                width = 2440.00;
                height = 1220.00;
                thickness = 1.0;
                rptUser = false;

                MessageBoxEx.Show("Global user settings cannot be loaded.  Settings will default to the original values" + 
                    Environment.NewLine + Environment.NewLine + cee.BareMessage, " Error loading config file");
            }

            // The current material is the row with the saved id; failing that, the first row
            // marked DefaultSheetSize; failing that, the first row.
            ToolShopDataSet.MaterialLibraryRow currentMat = null;
            if (MaterialLibrary.Count > 0)
            {
                currentMat = MaterialLibrary.FindByMaterialID(materialId);

                if (currentMat == null)
                {
                    ToolShopDataSet.MaterialLibraryRow[] mats = MaterialLibrary.GetRows();
                    if (mats != null && mats.Length > 0)
                    {
                        currentMat = mats[0];
                        if (!currentMat.DefaultSheetSize)
                        {
                            foreach (ToolShopDataSet.MaterialLibraryRow m in mats)
                            {
                                if (m.DefaultSheetSize)
                                {
                                    currentMat = m;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // With no usable material, three default materials are created from the loaded sheet
            // size, and the first becomes current.
            if (currentMat == null)
            {
                currentMat = MaterialLibrary.Add("Stainless Steel", width, height, thickness, true, false, true, false, 0, string.Empty);
                MaterialLibrary.Add("Mild Steel", width, height, thickness, true, false, true, false, 0, string.Empty);
                MaterialLibrary.Add("Aluminum", width, height, thickness, true, false, true, false, 0, string.Empty);
            }

            if (currentMat != null)
            {
                Globals.CurrentMaterial = new Material(currentMat);

                // The saved width and height are applied between SuspendUndoListeners and
                // UnsuspendUndoListeners; the two calls must stay paired so that listening
                // resumes.
                Globals.CurrentMaterial.SuspendUndoListeners();
                Globals.CurrentMaterial.Width = width;
                Globals.CurrentMaterial.Height = height;
                Globals.CurrentMaterial.UnsuspendUndoListeners();
            }
            // The display count and gap are applied even when no material was set.
            Globals.DisplayWorkSheetCount = displayCount;
            Globals.DisplayWorkSheetGap = wsGap;
        }

        /// <summary>
        /// Scans every .slc file in the application directory for a PC licence entry valid for the
        /// given serial. On a match it stores the file, serial and serial list in LicenceSecurity
        /// and reads that dongle's licences into lics. Returns true when lics is not empty.
        /// </summary>
        private bool GetLicence(int dongleSerial, IDictionary<int, int> dongleSerialList, out Dictionary<string, string> lics)
        {
            string licenseDir = Globals.ToolShopDir;
            // A trailing backslash is added so the directory can be used as a path prefix.
            if (licenseDir[licenseDir.Length - 1] != '\\')
            {
                licenseDir += '\\';
            }
            string[] licFiles = Directory.GetFiles(licenseDir, "*.slc");
            lics = new Dictionary<string, string>();
            // The loop repeats only when the licence dialog returns OK, rescanning for files it
            // may have added; every other path reaches the break below.
            while (true)
            {
                try
                {
                    foreach (string licFile in licFiles)
                    {
                        if (File.Exists(licFile))
                        {
                            //Read the PC License file
                            Dictionary<string, string> pcLics = LicenceSecurity.ReadPCLicence(licFile);
                            foreach (KeyValuePair<string, string> kvp in pcLics)
                            {
                                if (LicenceSecurity.IsValidLicence(dongleSerial, kvp.Value))
                                {
                                    LicenceSecurity.CurrentLicenseFile = licFile;
                                    LicenceSecurity.CurrentDongleSerial = dongleSerial;
                                    LicenceSecurity.CurrentDongleSerialList = dongleSerialList;

                                    lics = LicenceSecurity.ReadDongleLicences(dongleSerial);
                                    // This break leaves only the loop over entries, so later files
                                    // are still scanned, and a later match replaces lics.
                                    break;
                                }
                            }
                        }
                    }
                    // Because && binds tighter than ||, the dialog shows when lics is null, or
                    // when it is empty and the serial is not the virtual one; an empty result for
                    // the virtual serial returns false without a prompt.
                    if (lics == null || lics.Count <= 0 && dongleSerial != VirtualDongleSerial)
                    {
                        programLicences = new DongleLicenceForm(dongleSerial, dongleSerialList);
                        using (programLicences)
                        {
                            // The dialog shows the machine id derived from this dongle serial.
                            programLicences.DescriptionBox.Text = LicenceSecurity.GetMachineIdHex(dongleSerial);
                            if (programLicences.ShowDialog(this) == DialogResult.OK)
                            {
                                licFiles = Directory.GetFiles(licenseDir, "*.slc");
                                programLicences.Dispose();
                                programLicences = null;
                                continue;
                            }
                        }
                    }
                }
                catch (InvalidDataException ex)
                {
                    // A corrupt licence file shows a message and ends the search with whatever
                    // lics holds at that point.
                    MessageBoxEx.Show("License file is invalid/corrupt - Please Uninstall Toolshop and re-install." +
                        Environment.NewLine + ex.Message, " License Check", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                break;
            }
            if (lics.Count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the licences of the first detected dongle that matches a licence file, or null
        /// when none matches or the startup fallback fails.
        /// </summary>
        public Dictionary<string, string> CheckIfDonglePresent(bool isStartUp)
        {
            Dictionary<string, string> lics = new Dictionary<string, string>();
            int dongleManufacturer;
            string message;
            IDictionary<int, int> donglelist;
            if (LicenceSecurity.GetDongles(out donglelist, out dongleManufacturer, out message))
            {
                foreach (KeyValuePair<int, int> kvp in donglelist)
                {
                    if (this.GetLicence(kvp.Key, donglelist, out lics))
                    {
                        return lics;
                    }
                }
                // Dongles were found, but none had a matching licence.
                lics = null;
            }
            else
            {
                // Without dongles, the fallback runs only at startup; otherwise the result is
                // null.
                if (isStartUp)
                {
                    if (dongleManufacturer == -1) //No valid USB?
                    {
                        // The virtual dongle is installed and then checked like a real one.
                        LicenceSecurity.InstallVirtualDongle(VirtualDongleSerial);
                        if (this.GetLicence(VirtualDongleSerial, null, out lics))
                        {
                            return lics;
                        }
                        else
                        {
                            // Before the licence form opens, the virtual serial and any dongle
                            // list now reported are recorded for the form to use.
                            LicenceSecurity.CurrentDongleSerial = VirtualDongleSerial;
                            if (LicenceSecurity.GetDongles(out donglelist, out dongleManufacturer, out message))
                            {
                                LicenceSecurity.CurrentDongleSerialList = donglelist;
                            }
                            LicenceForm frm = new LicenceForm(this);
                            DialogResult result = frm.ShowDialog(this);
                            // Retry restarts the whole check recursively, Cancel falls through to
                            // return null, and any other result requests an online trial
                            // activation.
                            if (result == DialogResult.Retry)
                            {
                                return this.CheckIfDonglePresent(isStartUp);

                            }
                            else if (result != DialogResult.Cancel)
                            {
                                IProgressReporter prg = ProgressReporter.Show("Unlocking Trial Locksmith", "Unlocking Trial Locksmith", "Please wait while Trial Locksmith is unlocked...");
                                string cs = LicenceSecurity.GetMachineIdHex(VirtualDongleSerial);
                                DateTime now = DateTime.Now;
                                string unlockDate = now.ToString("yyyy-MM-dd");
                                // The local time as two-digit hours, minutes and seconds plus a
                                // fixed suffix is the key for decrypting the response; e.g.
                                // 09:05:07 gives 090507 followed by the suffix.
                                string unlockTime = now.Hour.ToString("00") + now.Minute.ToString("00") + now.Second.ToString("00") + "<unlock-key-suffix>";

                                // Parameters alternate between names and values: the date, product
                                // version, machine id and virtual serial.
                                string[] parameters = new string[] { "date", unlockDate, "version", System.Windows.Forms.Application.ProductVersion, "machineId", cs, "dog_sn", VirtualDongleSerial.ToString() };

                                string response = LicenceSecurity.GetURLString("http://activations.example/activate/", parameters, new string[0]);
                                // Only the first response line is decrypted and written as
                                // FreeLicense.slc, which GetLicence then finds during the
                                // recursive check.
                                if (response.Trim() != string.Empty)
                                {
                                    string[] rlic = response.Split(new char[] { '\n' });
                                    File.WriteAllText(Globals.ToolShopDir + "\\FreeLicense.slc", LicenceSecurity.DesDecryptString(rlic[0], unlockTime));
                                    prg.Close();
                                    return this.CheckIfDonglePresent(isStartUp);
                                }
                                else
                                {
                                    prg.Close();
                                    MessageBoxEx.Show("Make sure the firewall allows Trial Locksmith to communicate - You may need to reboot the machine", "Communications Error");
                                    try
                                    {
                                        // On an empty response, the machine id and the response
                                        // are written to activations.txt, and any write failure is
                                        // ignored.
                                        File.WriteAllText(Globals.ToolShopDir + "\\activations.txt", cs + "\r\n" + response);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }
                    }
                    else //found Vendor but no license
                    {
                        // A vendor was detected but no licence was found; the message from
                        // GetDongles is shown.
                        MessageBoxEx.Show(string.Format("This computer is not licensed to run Trial Locksmith. Please contact the Administrator." + Environment.NewLine + Environment.NewLine + "Exception:{0}", message),
                            " MachineIdentification");
                    }
                }
                return null;
            }
            // Reached only from the dongle branch, where lics has been set to null.
            return lics;
        }
    }
}
