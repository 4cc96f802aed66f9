/*
 * Implements the main form's file, export, close, new-job, undo, licence and help handlers, mostly
 * by showing dialogs and routing named commands through Execute. Export starts in ExportJob2,
 * which configures a save dialog. The dialog's FileOk handler then runs either a machine-output
 * job or a DXF write. For machine output, machineOutput_RunWorkerCompleted later prints the
 * reports and labels picked in the export options. Closing the form and starting a new job both go
 * through CheckSavedState, which offers to save and can clear the dataset for reuse. The closing
 * handler also stops nesting and shuts down the global managers.
 */
#define TRACE

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Qios.DevSuite.Components.Ribbon;

using ArtControlLibrary;
using ArtManagedLibrary;
using ArtDataSet;
using CaldaRen;
using ArtMessageBox;
using ArtTouch;

using SettingsData;
using System.ComponentModel;
namespace ToolShop
{
    /// <summary>
    ///     The FormMain.cs calls all the routines from among the modules.
    /// </summary>
    public partial class FormMain : QRibbonForm, IToolShop, IMessageFilter
    {
        #region FormsEvents

        /// <summary>
        /// Opens the export save dialog when the post-processor settings file exists, and otherwise
        /// reports that file as missing. The export itself runs later, in saveDialog_FileOk, once
        /// the user confirms a file name. Any exception from the set-up is caught and shown in the
        /// error form.
        /// </summary>
        public void ExportJob2(bool exportmachine, bool forceAllSheets)
        {
            try
            {
                // The current directory is moved to the install directory first, so a relative
                // PostProcessorFile path is checked and read against it.
                Directory.SetCurrentDirectory(SettingsData.Globals.ToolShopDir);
                if (File.Exists(SettingsData.Globals.PostProcessorFile))// if the post processor is around, else no point
                {
                    PostProcessorSettings postProcessorSettings = PostProcessorSettings.FromFile(SettingsData.Globals.PostProcessorFile);
                    SaveFileDialogTouch saveDialog = new SaveFileDialogTouch();
                    saveDialog.Title = StringResources.GetString(1984260401);
                    saveDialog.InitialDirectory = ToolShop.Properties.Settings.Default.ExportDocumentDirectory;
                    // The filter is built around the post-processor's output extension, which
                    // appears three times. In this dialog's 1-based FilterIndex, entry 1 is
                    // machine output and entry 2 is DXF, as saveDialog_FileOk expects.
                    saveDialog.Filter = postProcessorSettings.OutputFileExt + StringResources.GetString(1984234507) + postProcessorSettings.OutputFileExt + StringResources.GetString(1984234747) + postProcessorSettings.OutputFileExt + StringResources.GetString(1984234720);
                    // A machine export forces entry 1; otherwise the dialog reopens on the filter
                    // index saved from the last successful export.
                    if (exportmachine)// handle when they want the default machine output
                    {
                        saveDialog.FilterIndex = 1;
                    }
                    else
                    {
                        saveDialog.FilterIndex = ToolShop.Properties.Settings.Default.ExportFileFormat;
                    }
                    // With incremental file names on, the dialog proposes the post-processor's
                    // next name plus its output extension.
                    if (postProcessorSettings.IncFileEnabled) saveDialog.FileName = postProcessorSettings.NextFilename() + StringResources.GetString(1984234682) + postProcessorSettings.OutputFileExt;
                    saveDialog.RestoreDirectory = false;
                    saveDialog.CheckPathExists = true;
                    // The built-in overwrite prompt is off because saveDialog_FileOk asks its own
                    // overwrite question and can keep the dialog open.
                    saveDialog.OverwritePrompt = false;
                    saveDialog.FileOk += new CancelEventHandler(saveDialog_FileOk);
                    // The Tag carries forceAllSheets into saveDialog_FileOk, which only receives
                    // the dialog as sender.
                    saveDialog.Tag = forceAllSheets;
                    saveDialog.HelpRequested += new HelpEventHandler(saveDialog_HelpRequested);
                    saveDialog.ShowHelp = true;
                    // The folder and filter index are saved only when the dialog ends with OK,
                    // which happens only if FileOk did not cancel.
                    if (saveDialog.ShowDialog() == DialogResult.OK)
                    {
                        ToolShop.Properties.Settings.Default.ExportDocumentDirectory = System.IO.Path.GetDirectoryName(saveDialog.FileName);
                        ToolShop.Properties.Settings.Default.ExportFileFormat = saveDialog.FilterIndex;
                        ToolShop.Properties.Settings.Default.Save();
                    }
                    saveDialog.Dispose();
                }
                else // no post processor resources
                {
                        MessageBoxEx.Show(string.Format(StringResources.GetString(1984234658), SettingsData.Globals.PostProcessorFile) +
                        Environment.NewLine + Environment.NewLine +
                        StringResources.GetString(1984234852),
                        StringResources.GetString(1984260401),
                        MessageBoxButtons.OK);
                }
            }
            catch (Exception e)
            {
                SettingsData.Globals.ShowErrorFormWithException(e.Message, StringResources.GetString(1984234847), e);
            }
        }
        void saveDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens the help file's keyword index at a fixed keyword. Marking the event handled
            // stops it from being passed on.
            Help.ShowHelp((Control)sender, StringResources.GetString(1984260363), HelpNavigator.KeywordIndex, StringResources.GetString(1984234827));
            hlpevent.Handled = true;
        }
        /// <summary>
        /// Runs while the save dialog is still open. Setting e.Cancel to true keeps the dialog on
        /// screen, so the user can pick another name or back out.
        /// </summary>
        void saveDialog_FileOk(object sender, CancelEventArgs e)
        {
            SaveFileDialogTouch saveDialog = (SaveFileDialogTouch)sender;
            // Asks about overwriting an existing file. Cancel keeps the dialog open, and OK lets
            // the export go ahead over the old file.
            if (File.Exists(saveDialog.FileName))
            {
                DialogResult result = MessageBoxEx.Show((string.Format(StringResources.GetString(1984234814), saveDialog.FileName)) + Environment.NewLine + StringResources.GetString(1984234780), saveDialog.Title, MessageBoxButtons.OKCancel);
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (saveDialog.FilterIndex == 1)
            {
                bool forceAllSheets = (bool)saveDialog.Tag;
                // Machine output first asks for export options. Cancelling the options also
                // cancels the save dialog, further down.
                ExportOptionsForm dialog = new ExportOptionsForm(saveDialog.FileName, datasetMain, forceAllSheets);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Progress and completion are routed to the form. Completion has two handlers,
                    // and machineOutput_RunWorkerCompleted is the one that prints the optional
                    // reports and labels.
                    MachineOutput mo = new MachineOutput(this.datasetMain, dialog);
                    mo.ProgressChanged += new ProgressChangedEventHandler(ParsingProgress);
                    mo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ProcessCompleted);
                    mo.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.machineOutput_RunWorkerCompleted);
                    mo.PreviewOnExport = dialog.previewOutputCheck.Checked;
                    bool operationFilter;
                    // The Yes/No filter question is asked only when exporting selected objects;
                    // every other mode exports with the filter set to true.
                    if (dialog.GetExportMode() == ExportModeEnum.SelectedObjects)
                        operationFilter = DialogResult.Yes == MessageBoxEx.Show(StringResources.GetString(1984235005) +
                            Environment.NewLine +
                            StringResources.GetString(1984234930),
                            StringResources.GetString(1984234893), MessageBoxButtons.YesNo);
                    else
                        operationFilter = true;
                    // The post-processor file is checked again after the directory reset, because
                    // the path may resolve differently now. If it is missing, a command is run to
                    // provide it, and the file is checked once more. If it is still absent, the
                    // save dialog stays open.
                    SettingsData.Globals.ResetCurrentDirectory();
                    if (!File.Exists(SettingsData.Globals.PostProcessorFile))
                    {
                        MessageBoxEx.Show(StringResources.GetString(1984242761) +
                            Environment.NewLine +
                            StringResources.GetString(1984242715), StringResources.GetString(1984242936), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Execute(StringResources.GetString(1984235133));
                        if (!File.Exists(SettingsData.Globals.PostProcessorFile))
                        {
                            MessageBoxEx.Show(StringResources.GetString(1984235078), StringResources.GetString(1984235067));
                            e.Cancel = true;
                            return;
                        }
                    }
                    // The export entry point is resolved as a delegate on the MachineOutput
                    // object. If none is returned, nothing is exported and no remnant flags are
                    // set. The dialog still closes, because e.Cancel is left false.
                    Delegate method = LicenceSecurity.GetScrambledDelegate(StringResources.GetString(1984235052), mo);
                    if (method != null)
                    {
                        method.DynamicInvoke(new object[] { 
							saveDialog.FileName, 
							SettingsData.Globals.PostProcessorFile,
							dialog.GetExportMode(),
							operationFilter });
                        // After the export call, every worksheet's material gets the remnant
                        // option in all-worksheets mode. In any other mode, only the current
                        // worksheet's material gets it.
                        List<SettingsData.Material> mList = new List<SettingsData.Material>();
                        if (dialog.GetExportMode() == ExportModeEnum.AllWorksheets)
                        {
                            foreach (int index in Globals.GetWorkSheets())
                            {
                                mList.Add(Globals.GetWorkSheetMaterial(index));
                            }
                        }
                        else
                            mList.Add(SettingsData.Globals.GetWorkSheetMaterial(SettingsData.Globals.WorkSheet));

                        foreach (Material m in mList)
                        {
                            m.AddRemnantWhenReleased = dialog.addRemnantsCheck.Checked;
                        }
                    }
                }
                else
                {
                    e.Cancel = true;
                }
                dialog.Dispose();
            }
            else if (saveDialog.FilterIndex == 2)
            {
                // dxf
                double lengthUnitSize;
                // The factor is how many of the chosen unit fit in one inch. For example,
                // Millimeters gives 25.4 because 1 inch equals 25.4 mm, and Microns gives 25400.
                // Any unrecognised unit name falls back to 1.0, the same as Inches.
                switch (Globals.DXFFileUnits)
                {
                    case "Inches":
                        lengthUnitSize = 1.0;
                        break;
                    case "Tenths":
                        lengthUnitSize = 10.0;
                        break;
                    case "Thousandths":
                        lengthUnitSize = 1000.0;
                        break;
                    case "Microns":
                        lengthUnitSize = 25400.0;
                        break;
                    case "Millimeters":
                        lengthUnitSize = 25.4;
                        break;
                    case "Centimeters":
                        lengthUnitSize = 2.54;
                        break;
                    default:
                        lengthUnitSize = 1.0;
                        break;
                }
                try
                {
                    // The DXF writer is resolved as a delegate on DXFParserManaged and is given
                    // the dataset, the file name, false and the unit factor. If resolving or
                    // writing fails, the error form is shown, and the save dialog still closes
                    // because e.Cancel stays false.
                    Delegate method = LicenceSecurity.GetScrambledDelegate(StringResources.GetString(1984235192),
                        typeof(DXFParserManaged), null, true);
                    if (method != null) method.DynamicInvoke(new object[] { datasetMain, saveDialog.FileName, false, lengthUnitSize });
                }
                catch (Exception ex2)
                {
                    Globals.ShowErrorFormWithException(StringResources.GetString(1984235159), StringResources.GetString(1984241927), ex2);
                }
            }
        }
        /// <summary>
        /// Runs after a machine-output job finishes. It acts only when there was no error, no
        /// cancellation, a ResultParameters result and an ExportOptionsForm in that result. Any
        /// other outcome returns without printing.
        /// </summary>
        void machineOutput_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ResultParameters rp;
            if ((e.Error == null) && (!e.Cancelled))
            {
                rp = e.Result as ResultParameters;
                if (rp == null)
                    return;
                ExportOptionsForm exportDialog = rp.ExportDialog as ExportOptionsForm;

                if (exportDialog != null)
                {
                    // The export mode becomes a print range: CurrentWorksheet maps to CurrentPage,
                    // SelectedObjects to Selection, and any other mode to AllPages. Each check
                    // below picks preview or direct output from the same preview checkbox.
                    PrintRange pr = PrintRange.AllPages;
                    if (exportDialog.GetExportMode() == ExportModeEnum.CurrentWorksheet)
                        pr = PrintRange.CurrentPage;
                    else if (exportDialog.GetExportMode() == ExportModeEnum.SelectedObjects)
                        pr = PrintRange.Selection;

                    if (exportDialog.nestReportCheck.Checked)
                    {
                        if (exportDialog.printPreviewCheck.Checked)
                            showNestReportPrintPreview(this.NestReportPrintingSettings(), pr, PrintMode.Frame);
                        else
                            printNestReport();
                    }
                    if (exportDialog.partLabelsCheck.Checked)
                    {
                        if (exportDialog.printPreviewCheck.Checked)
                            Execute(@"nestReportPrint" + Enum.GetName(typeof(PrintRange), pr));
                        else
                            Execute(@"toolLibraryPrint" + Enum.GetName(typeof(PrintRange), pr));
                    }

                    if (exportDialog.nestLabelsCheck.Checked)
                    {
                        if (exportDialog.printPreviewCheck.Checked)
                            Globals.Execute.Invoke(Globals.MdiParent, new object[] { @"nestReportPrintPreview" + Enum.GetName(typeof(PrintRange), pr) });
                        else
                            Globals.Execute.Invoke(Globals.MdiParent, new object[] { @"toolLibraryPrintPreview" + Enum.GetName(typeof(PrintRange), pr) });
                    }

                    if (exportDialog.remnantLabelsCheck.Checked)
                    {
                        // Remnant labels have no selection range, so Selection is widened to
                        // AllPages when there is more than one worksheet and to CurrentPage
                        // otherwise. This change comes after the other label checks, so they still
                        // use the original range.
                        if (pr == PrintRange.Selection)
                        {
                            if (Globals.GetWorkSheets().Count > 1)
                                pr = PrintRange.AllPages;
                            else
                                pr = PrintRange.CurrentPage;
                        }
                        if (exportDialog.printPreviewCheck.Checked)
                            Globals.Execute.Invoke(Globals.MdiParent, new object[] { @"nestReportPDF" + Enum.GetName(typeof(PrintRange), pr) });
                        else
                            Globals.Execute.Invoke(Globals.MdiParent, new object[] { @"toolLibraryPDF" + Enum.GetName(typeof(PrintRange), pr) });
                    }
                }
            }
        }
        void materiallibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the material library as a modal dialog and disposes it once the dialog closes.
            MaterialLibraryForm materialLibrary = new MaterialLibraryForm();
            materialLibrary.ShowDialog();
            materialLibrary.Dispose();
        }
        /// <summary>
        /// Picks the first available material selector in a fixed order: one module, then a second
        /// module, then the built-in FormSelectMaterial dialog. For the module selectors, the flag
        /// is appended to the command name as "True" or "False", and the returned object is cast to
        /// a DialogResult.
        /// </summary>
        public DialogResult SelectMaterial(bool addingSheet)
        {
            DialogResult dr;
            if (SettingsData.Globals.ModuleExists(StringResources.GetString(1984235420)))
            {
                dr = (DialogResult)Execute(StringResources.GetString(1984235407) + addingSheet.ToString());
            }
            else if (SettingsData.Globals.ModuleExists(StringResources.GetString(1984233570)))
            {
                dr = (DialogResult)Execute(StringResources.GetString(1984233556) + addingSheet.ToString()); // true for add sheet
            }
            else
                dr = ShowSelectMaterial(addingSheet);

            // After an OK, two follow-up commands run. The first is the same command that
            // CheckSavedState uses to rebuild the worksheet tabs.
            if (dr == DialogResult.OK)
            {
                Execute(StringResources.GetString(1984233526));
                Execute(StringResources.GetString(1984233519));
            }

            return dr;
        }
        public DialogResult ShowSelectMaterial(bool addingSheet)
        {
            // Shows the built-in material dialog. addingSheet tells it whether a sheet is being
            // added, and the dialog is disposed before its result is returned.
            FormSelectMaterial selectMaterial = new FormSelectMaterial(addingSheet);
            DialogResult dr = selectMaterial.ShowDialog();
            selectMaterial.Dispose();
            return dr;
        }

        void selectmaterialToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectMaterial(false);
        }


        /// <summary>
        /// Setting e.Cancel to true keeps the form open. While the UI is disabled, closing is
        /// refused outright.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Globals.IsUIDisabled)
            {
                e.Cancel = true;
                return;
            }

            // When this module is present, it decides alone: closing stops only if its command
            // returns the boolean false, and a null or any other value lets the form close.
            // CheckSavedState and the nesting shutdown run only when the module is absent.
            if (Globals.ModuleExists(StringResources.GetString(1984246705)))
            {
                object o = Execute(StringResources.GetString(1984233476));
                if (null != o && false.Equals(o))    // Cancel if flag is boolean and false
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                // CheckSavedState may set e.Cancel, for example when the user chooses Cancel in
                // the save prompt, and then the form stays open.
                CheckSavedState(sender, e);
                if (e.Cancel)
                    return;

                try
                {
                    // Nesting is told to end, and WaitForKill is then polled while it returns
                    // true. The loop stops after about 10 seconds, and DoEvents keeps the UI
                    // responsive while it waits. Any exception here is ignored so that closing can
                    // go on.
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    Execute("EndNesting");
                    while (true.Equals(Execute("WaitForKill")))
                    {
                        if (sw.ElapsedMilliseconds > 10000)
                            break;
                        Application.DoEvents();
                    }
                }
                catch (Exception) { }
            }
            // The worksheet and output-option managers are ended and the producer is disposed
            // whenever the close was not cancelled above.
            Globals.EndWorkSheetManager();
            Globals.EndOutputOptionsManager();

            Globals.Producer.Dispose();
        }
        void CheckSavedState(object sender, CancelEventArgs e)
        {
            CheckSavedState(sender, e, false);
        }
        /// <summary>
        /// Asks whether to save when the save button is enabled, then may clear the job for reuse.
        /// With startNewJob the prompt is Yes/No and has its own caption. Otherwise it is
        /// Yes/No/Cancel, and Cancel sets e.Cancel.
        /// </summary>
        void CheckSavedState(object sender, CancelEventArgs e, bool startNewJob)
        {
            bool reuseToolShop = false;
            string text;
            if (saveToolStripButton.Enabled)
            {
                text = SaveFileName == null ? StringResources.GetString(1984233618) : StringResources.GetString(1984233649) + SaveFileName + StringResources.GetString(1984233642);
                // The loop repeats only when a Save As is cancelled after answering Yes. Every
                // other path reaches the break at the bottom, so the loop runs once.
                while (true)
                {
                    switch (MessageBoxEx.Show(text,
                        startNewJob ? StringResources.GetString(1984233610) : Globals.AssemblyProduct,
                        startNewJob ? MessageBoxButtons.YesNo : MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Question))
                    {
                        case DialogResult.Cancel:
                            e.Cancel = true;
                            break;
                        case DialogResult.Yes:
                            if (SaveFileName == null)
                            {
                                if (DialogResult.Cancel == SaveToolShopFileAs())
                                    continue;       // ask again
                            }
                            else
                                SaveToolShopFile();
                            // After saving, control falls into the No branch, so it shares the
                            // reuse and settings handling.
                            goto case DialogResult.No;
                        case DialogResult.No:
                            // A plain CancelEventArgs, as passed by StartNewJob, means the form is
                            // not closing, so the job is cleared for reuse. FormClosingEventArgs
                            // leaves the dataset alone while the window closes.
                            bool sender_IsClosing = e.GetType() == typeof(FormClosingEventArgs);
                            if (!sender_IsClosing) reuseToolShop = true;

                            if (saveGlobalSettings)
                            {
                                SaveGlobalSettings();
                                Globals.SaveSettings();
                            }
                            break;
                        default:
                            if (saveGlobalSettings)
                            {
                                SaveGlobalSettings();
                                Globals.SaveSettings();
                            }
                            break;
                    }
                    break;      // ensure that "continuable" types don't loop forever
                }
            }
            else if (saveGlobalSettings)
            {
                SaveGlobalSettings();
                Globals.SaveSettings();
            }
            // A new job always clears the dataset, even when no save prompt was shown because
            // there was nothing to save.
            if (startNewJob && !reuseToolShop)
                reuseToolShop = true;
            if (reuseToolShop)
            {
                // The DataChanged handler is detached while the dataset and worksheets are cleared
                // and DisableSave runs, then attached again. If it stayed attached, clearing would
                // enable Save again right away.
                datasetMain.DataChanged -= new EventHandler<DatabaseChangedEventArgs>(EnableSaveDatabaseDelegate);
                Globals.DeleteAllWorkSheets();
                Execute(StringResources.GetString(1984233852));
                datasetMain.Clear();
                SaveFileName = null;
                DisableSave();
                datasetMain.DataChanged += new EventHandler<DatabaseChangedEventArgs>(EnableSaveDatabaseDelegate);
                Execute(StringResources.GetString(1984237134));
                Execute(StringResources.GetString(1984233526));		// reconstruct worksheet tabs, if any
            }
            // A new job goes on to ask for a material for its first sheet.
            if (startNewJob)
                selectmaterialToolStripMenuItem_Click(this, null);		// ask for stock size from material library

        }

        void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormMain_FormClosing, so the UI-disabled check and the save prompt
            // still apply.
            Close();
        }

        #endregion FormsEvents
        /// <summary>
        /// Asks the user to confirm a new job. Only Yes goes on, to CheckSavedState with
        /// startNewJob set, which clears the data and asks for a material. The cancel flag it might
        /// set is not read here.
        /// </summary>
        void StartNewJob()
        {
            DialogResult result = MessageBoxEx.Show(StringResources.GetString(1984233817), StringResources.GetString(1984233610), MessageBoxButtons.YesNo);
            switch (result)
            {
                case DialogResult.Yes:
                    CancelEventArgs cea = new CancelEventArgs(false);
                    CheckSavedState(this, cea, true);
                    break;
            }
        }

        /// <summary>
        /// This handler does the same as the toolbar button below. The layer combo refresh and the
        /// final command run even when the user declines the new job.
        /// </summary>
        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeactivateModule();
            StartNewJob();
            datasetMain.OnSelectionChangedForLayerListComboBox();
            Execute(StringResources.GetString(1984237191));
        }

        private void newToolStripButton_Click(object sender, EventArgs e)
        {
            DeactivateModule();
            StartNewJob();
            datasetMain.OnSelectionChangedForLayerListComboBox();
            Execute(StringResources.GetString(1984237191));
        }
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeactivateModule();
            OpenJobDialog(true);
        }

        /// <summary>
        /// With the virtual dongle working, a web banner is shown. Otherwise the dongle licence
        /// dialog opens with the current serial, the serial list and the machine id in hex. The
        /// wait cursor is set first, and DoEvents lets it appear before the dialog is built.
        /// </summary>
        void LicencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeactivateModule();
            if (LicenceSecurity.VirtualDongleOperational)
            {
                LicenceSecurity.ShowWebBanner(StringResources.GetString(1984233769));
            }
            else
            {
                Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                DongleLicenceForm licenceDialog
                    = new DongleLicenceForm(LicenceSecurity.CurrentDongleSerial,
                                  LicenceSecurity.CurrentDongleSerialList);
                licenceDialog.DescriptionBox.Text = LicenceSecurity.GetMachineIdHex(LicenceSecurity.CurrentDongleSerial);
                licenceDialog.ShowDialog();
                licenceDialog.Dispose();
                licenceDialog = null;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Undo depends on which window has focus. When the main window has it, outside manual
        /// nesting the active module is deactivated and selection mode restored first. Undo then
        /// runs between the surrounding commands. Otherwise, if the form stored under the given key
        /// has focus, a different command is sent instead.
        /// </summary>
        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (datasetMain != null && Globals.MdiParent.ContainsFocus)
            {
                if (!Globals.IsManualNesting)
                {
                    DeactivateModule();
                    ActivateSelect();
                }
                Execute(StringResources.GetString(1984236966));
                undoManager.Undo();
                Execute(StringResources.GetString(1984237096));
                Execute(StringResources.GetString(1984237164));
                Execute(StringResources.GetString(1984233519));
            }
            else if (datasetMain != null && mainObjects != null && mainObjects.Contains(StringResources.GetString(1984261613)) && ((Form)mainObjects[StringResources.GetString(1984261613)]).ContainsFocus)
            {
                Execute(StringResources.GetString(1984233730));
            }
        }


        private void undoToolStripButton_Click(object sender, EventArgs e)
        {
            // Delegates to the menu handler, so the toolbar button and the menu item run the same
            // undo.
            undoToolStripMenuItem_Click(sender, e);
        }


        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each call creates a new InfoDialog, stores it in the programAbout field and shows it
            // modally.
            programAbout = new InfoDialog();
            programAbout.ShowDialog();
        }


        private void contentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, StringResources.GetString(1984260363));
        }

        private void FormMain_Paint(object sender, PaintEventArgs e)
        {
            // Limit how often the repaint request is passed on
            if (mainObjects != null && mainObjects.Contains(StringResources.GetString(1984233979)))
                if ((DateTime.Now - previousPaintEvent).TotalMilliseconds > 500)
                {
                    previousPaintEvent = DateTime.Now;
                    Execute(StringResources.GetString(1984233952));
                }
        }

        /// <summary>
        /// Asks for an older tool library file, which must already exist, starting in the install
        /// directory. The dialog is disposed before the import because only the chosen path is
        /// needed.
        /// </summary>
        private void importPreviousToolLibraryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.InitialDirectory = Globals.ToolShopDir;
            openDialog.Filter = StringResources.GetString(1984233934);
            openDialog.FileName = StringResources.GetString(1984233888);
            openDialog.CheckFileExists = true;
            openDialog.CheckPathExists = true;
            openDialog.RestoreDirectory = true;
            openDialog.Title = StringResources.GetString(1984233885);

            if (openDialog.ShowDialog() == DialogResult.OK)
            {
                string fileName = openDialog.FileName;
                openDialog.Dispose();
                ImportOldToolLibrary(fileName);
            }
        }



    }
}
