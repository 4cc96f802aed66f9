/*
 * Handles the main form's menu, ribbon and toolbar commands: nest report print preview, the
 * recent-files menu, opening single files, touch-mode progress mirroring and the snap toggles.
 * Most ribbon handlers only forward to the matching menu or toolbar handler, so both entry points
 * share one code path. The recent-files list lives in Settings.Default.RecentFiles with the newest
 * entry first. Opening a file moves it to the front, and reloadRecentMenu rebuilds the drop-down
 * from that list with the clear and change items always last. Snap buttons and the Globals snap
 * flags are kept in step both ways.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.IO;
using CaldaRen;
using ArtControlLibrary;
using ArtDataSet;
using ArtGeometry;
using System.Security.Cryptography;
using ToolShop.Properties;
using ArtTouch;
using ArtMessageBox;
using SettingsData;
using System.Drawing.Printing;



namespace ToolShop
{
    public partial class FormMain : Qios.DevSuite.Components.Ribbon.QRibbonForm, IToolShop, System.Windows.Forms.IMessageFilter
    {
        private void showNestReportPrintPreview(PrintingSettings psett, System.Drawing.Printing.PrintRange range, PrintMode mode)
        {
            // Returns without showing anything when nestReportFileExists reports false; the
            // resource string passed depends on whether the nest report or the material list is
            // requested.
            if (!nestReportFileExists(psett, mode == PrintMode.nest ? StringResources.GetString(1984241264) : StringResources.GetString(1984241049), mode)) return;
            string error = null;
            using (PrintPreviewDialog screen = new PrintPreviewDialog())
            {
                try
                {
                    // Everything from here to the dialog call sits inside the outer try, so an
                    // InvalidPrinterException raised while building the document or setting its
                    // printer settings becomes a warning message and not a crash.
                    SheetPrintDocument printDocument1 = new SheetPrintDocument(this, psett, screen, mode);
                    ICollection<int> sheetNumbers = Globals.GetWorkSheets();
                    // The page range starts and ends at the current worksheet and widens to the
                    // smallest and largest worksheet numbers. For example, current sheet 3 with
                    // sheets {1, 3, 5} gives FromPage 1 and ToPage 5. With no worksheets, both
                    // stay at the current sheet.
                    int sheet = Globals.WorkSheet;
                    int ifrom = sheet;
                    int ito = sheet;
                    foreach (int value in sheetNumbers)
                    {
                        if (value < ifrom) ifrom = value;
                        if (value > ito) ito = value;
                    }
                    printDocument1.PrinterSettings.FromPage = ifrom;
                    printDocument1.PrinterSettings.ToPage = ito;
                    printDocument1.PrinterSettings.PrintRange = range;
                    printDocument1.SetDatabase(datasetMain);
                    // Kept in a field for the time the preview is open and cleared only after the
                    // dialog call returns without throwing.
                    activePrintDocument = printDocument1;
                    screen.WindowState = FormWindowState.Maximized;
                    screen.Text = mode == PrintMode.nest ? sSharptPrintPreviewCaption : sSharptPrintPreviewCaptionMatList;
                    screen.Icon = ImageResources.GetIcon15();
                    screen.Document = printDocument1;
                    screen.UseAntiAlias = true;
                    screen.HelpRequested += dialog_HelpRequestedPrintPreview;
                    // The help handler reads this tag to pick the help keyword for nest or
                    // material-list mode.
                    screen.Tag = mode;
                    try
                    {
                        // The dialog is shown through a delegate returned by LicenceSecurity. When
                        // that returns null, no preview appears and no error is reported.
                        var m = LicenceSecurity.GetScrambledDelegate("ShowDialog", screen, Defin);
                        if (m != null) m.DynamicInvoke();
                        activePrintDocument = null;
                    }
                    catch (Exception ex)
                    {
                        error = ex.Message;
                        // DynamicInvoke wraps exceptions thrown by the target in a
                        // TargetInvocationException, so the inner message is preferred because it
                        // holds the real cause.
                        if (ex.InnerException != null) error = ex.InnerException.Message;
                    }

                }
                catch (InvalidPrinterException ex)
                {
                    error = ex.Message;
                }
                // One warning box reports either kind of failure; error stays null on success, so
                // nothing is shown then.
                if (error != null) MessageBoxEx.Show(sPrintError + Environment.NewLine + Environment.NewLine + error, sNestReport, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }



        private void dialog_HelpRequestedPrintPreview(object sender, HelpEventArgs hlpevent)
        {
            Control control = (Control)sender;
            // Casts the sender's Tag, set when the preview was built, to PrintMode: nest mode
            // opens the tips keyword and any other mode opens the material-list keyword.
            if ((PrintMode)control.Tag == PrintMode.nest) Help.ShowHelp(sender as Control, QMakeCAMHelpFile, HelpNavigator.KeywordIndex, QSharpTTipsKeyword); else Help.ShowHelp(sender as Control, QMakeCAMHelpFile, HelpNavigator.KeywordIndex, QSharpTMatListKeyword);
            hlpevent.Handled = true;
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            printToolStripButton_Click(sender, e);
        }

        private void printDesignerToolStripButton_Click(object sender, EventArgs e)
        {
            Execute(QPrintDesignerCommand);
        }

        private void mainMenu1_MenuActivate(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only in touch mode: the stop button being visible signals a running background job, so
        /// its visibility drives the DynProgress overlay, seeded with the status bar's text and
        /// progress range.
        /// </summary>
        private void stopBackgroundWorkerToolStripButton_VisibleChanged(object sender, EventArgs e)
        {
            if (!MessageBoxEx.useTouch) return;
            if (stopBackgroundWorkerToolStripButton.Visible)
            {
                DynProgress.ShowProgress(statusLabel.Text, progressBar.Minimum, progressBar.Maximum, progressBar.Value);
            }
            else
            {
                DynProgress.HideProgress();
            }
        }

        private void statusLabel_TextChanged(object sender, EventArgs e)
        {
            if (!MessageBoxEx.useTouch) return;
            // An empty status text means the job has finished, so the overlay is hidden and not
            // updated.
            if (statusLabel.Text == String.Empty)
            {
                DynProgress.HideProgress();
                return;
            }
            DynProgress.UpdateProgress(progressBar.Value, statusLabel.Text);
        }

        private void statusLabel_VisibleChanged(object sender, EventArgs e)
        {
            if (!MessageBoxEx.useTouch) return;
            // Keys off the stop button's visibility, not the label's, so it behaves the same as
            // the stop-button handler.
            if (stopBackgroundWorkerToolStripButton.Visible)
            {
                DynProgress.ShowProgress(statusLabel.Text, progressBar.Minimum, progressBar.Maximum, progressBar.Value);
            }
            else
            {
                DynProgress.HideProgress();
            }
        }

        private void mnuRecentFiles_DropDownOpening(object sender, EventArgs e)
        {
            // Nothing is rebuilt when there are no recent files, and the existing items are left
            // as they are.
            if (Settings.Default.RecentFiles == null
                || Settings.Default.RecentFiles.Count == 0) return;
            // The last two drop-down items are always the clear and change commands, so Count <= 2
            // means no file items, and index Count - 3 is the last file item. The menu is rebuilt
            // only when it has no file items or when its first or last file tag no longer matches
            // the settings list.
            if (mnuRecentFiles.DropDownItems.Count <= 2
                || mnuRecentFiles.DropDownItems[0].Tag.ToString() != Settings.Default.RecentFiles[0]
                || mnuRecentFiles.DropDownItems[mnuRecentFiles.DropDownItems.Count - 3].Tag.ToString() != Settings.Default.RecentFiles[Settings.Default.RecentFiles.Count - 1]) reloadRecentMenu();
        }

        private void reloadRecentMenu()
        {
            mnuRecentFiles.DropDownItems.Clear();
            // Copies the list through a HashSet to drop duplicate paths, then writes the distinct
            // paths back into the settings collection.
            HashSet<string> recentHash = new HashSet<string>();

            foreach (string s in Settings.Default.RecentFiles) recentHash.Add(s);
            Settings.Default.RecentFiles.Clear();
            Settings.Default.RecentFiles.AddRange(new List<string>(recentHash).ToArray());

            int inew = 0;
            ToolStripMenuItem menuItem;
            while (Settings.Default.RecentFiles.Count > 100) Settings.Default.RecentFiles.RemoveAt(Settings.Default.RecentFiles.Count - 1);

            foreach (string s in Settings.Default.RecentFiles)
            {
                inew++;
                menuItem = new ToolStripMenuItem(string.Empty);
                menuItem.Text = inew + ". " + TruncatePath(s, 25);
                // Items 1 to 9 get an ampersand so their digit works as a menu access key.
                if (inew < 10) menuItem.Text = "&" + menuItem.Text;
                menuItem.Tag = s;
                menuItem.Click += new System.EventHandler(this.mnuRecentItem_Click);
                mnuRecentFiles.DropDownItems.Add(menuItem);
                // The check comes after the add, so with RecentCount 5 the loop adds items 1 to 6
                // before it breaks.
                if (inew > Settings.Default.RecentCount) break;
            }
            // Re-adds the two fixed command items last, which the index check in the
            // DropDownOpening handler depends on.
            mnuRecentFiles.DropDownItems.Add(mnuRecentClear);
            mnuRecentFiles.DropDownItems.Add(menuRecentChange);
        }

        private void mnuRecentItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem.Tag == null) return;
            string txtFileName = menuItem.Tag.ToString();
            // A path that no longer exists is dropped from the settings list without any message.
            // The menu is rebuilt on the next opening because the tags no longer match.
            if (!File.Exists(txtFileName))
            {
                if (Settings.Default.RecentFiles.Contains(txtFileName)) Settings.Default.RecentFiles.Remove(txtFileName);
                return;
            }

            // Yes appends the file to the current job, No replaces the job, and Cancel aborts
            // before anything changes.
            DialogResult dr =  ArtMessageBox.MessageBoxEx.Show(strWouldYouLikeToAppend, strJob, MessageBoxButtons.YesNoCancel);
            if (dr == DialogResult.Cancel) return;
            bool lAppend = (dr == DialogResult.Yes);

            // The extension is upper-cased before it is compared with the S_ constants. Extensions
            // that map to no format end the method without touching the recent list.
            string extension = Path.GetExtension(txtFileName).ToUpper();
            ExportFormat openType = ExportFormat.None;
            if (extension == S_SharpT || extension == S_Shpt) openType = ExportFormat.CNC; 
            else if (extension == S_Ats)  openType = ExportFormat.ATS;
            else if (extension == S_Dxf) openType = ExportFormat.DXF;
            else if (extension == S_TsNest) openType = ExportFormat.TSNEST;
            // These extra extensions are accepted only when Globals.IsATPLoaded is true, and all
            // of them open as ExportFormat.DXT.
            if (Globals.IsATPLoaded && openType == ExportFormat.None)
            { 
                if (extension == S_Atp || extension == S_Prt || extension == S_Pta || extension == S_Npr || extension == S_DXT) openType = ExportFormat.DXT; 
            }
            if (openType == ExportFormat.None) return;

            // Moves the path to the front, so it becomes the newest entry.
            Settings.Default.RecentFiles.Remove(txtFileName);
            Settings.Default.RecentFiles.Insert(0, txtFileName);

            OpenJobDialog(lAppend, true, openType, txtFileName);
        }


        /// <summary>
        /// Opens one file by path, following the same extension mapping and recent-list update as a
        /// recent-menu click.
        /// </summary>
        public void OpenSingleFile(string filename)
        {
            bool lAppend = false;
            DialogResult dr;

            // The append question is asked only when the dataset already holds data; otherwise the
            // file always replaces the empty job.
            if (datasetMain.Count > 0)
            {
                dr = ArtMessageBox.MessageBoxEx.Show(strWouldYouLikeToAppend, strJob, MessageBoxButtons.YesNoCancel);
                if (dr == DialogResult.Cancel) return;
                lAppend = (dr == DialogResult.Yes);
            }

            string extension = Path.GetExtension(filename).ToUpper();
            ExportFormat openType = ExportFormat.None;
            if (extension == S_SharpT || extension == S_Shpt) openType = ExportFormat.CNC; 
            else if (extension == S_Ats)  openType = ExportFormat.ATS;
            else if (extension == S_Dxf) openType = ExportFormat.DXF;
            else if (extension == S_TsNest) openType = ExportFormat.TSNEST;
            if (Globals.IsATPLoaded && openType == ExportFormat.None)
            { 
                if (extension == S_Atp || extension == S_Prt || extension == S_Pta || extension == S_Npr || extension == S_DXT) openType = ExportFormat.DXT; 
            }
            if (openType == ExportFormat.None) return;
            // Creates the settings collection when none exists yet, so the Remove and Insert below
            // have a list to work on.
            if (Settings.Default.RecentFiles == null) Settings.Default.RecentFiles = new System.Collections.Specialized.StringCollection();
            Settings.Default.RecentFiles.Remove(filename);
            Settings.Default.RecentFiles.Insert(0, filename);
            OpenJobDialog(lAppend, true, openType, filename);
        }

        public static string TruncatePath(string path, int maxpathlength)
        {
            // Paths whose directory part, less three characters, is shorter than maxpathlength are
            // returned unchanged. For example, "C:\Jobs\a.shpt" has the directory "C:\Jobs" of
            // length 7, and 7 - 3 = 4 < 25.
            if (Path.GetDirectoryName(path).Length - 3 < maxpathlength) return path;
            // With maxpathlength 25 the pattern is `(?<=^.{12}).*?(?=.{12}$)`, which keeps the first and
            // last 12 characters and replaces the middle with "...". A path shorter than 24
            // characters does not match and is returned unchanged.
            string pattern = $@"(?<=^.{{{(int)(maxpathlength * 0.5)}}}).*?(?=.{{{(int)(maxpathlength * 0.5)}}}$)";
            if (Regex.IsMatch(path, pattern)) return (Regex.Replace(path, pattern, @"..."));
            return path;
        }

        /// <summary>
        /// Lets the user set how many recent files the menu shows, then rebuilds the menu at once.
        /// </summary>
        private void mnuRecentChange_Click(object sender, EventArgs e)
        {
            int icheck = Settings.Default.RecentCount;
            DynMaskedStringInput t = new DynMaskedStringInput();
            t.Value = icheck.ToString();
            // The mask takes up to three digits, so values from 0 to 999 can be entered. Input
            // that does not parse leaves the setting unchanged.
            t.maskedTextBox.Mask = @"000";
            t.Text = strRecentCount;
            if (t.ShowDialog() != DialogResult.OK) return;
            if (int.TryParse(t.Value, out int i))
            {
                Settings.Default.RecentCount = i;
                reloadRecentMenu();
            }
        }

        private void mnuRecentClear_Click(object sender, EventArgs e)
        {
            // Clears the stored list only after the user confirms, and the rebuild leaves just the
            // two command items.
            if (ArtMessageBox.MessageBoxEx.Show(strConfirmRecentClear, strRecentFiles, MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                Settings.Default.RecentFiles.Clear();
                reloadRecentMenu();
            }
        }

        private void qlUndo_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            undoToolStripButton_Click(sender, e);
        }

        private void qlExport_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            mnuExport_Click(sender, e);
        }

        private void qlImport_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            importToolStripMenuItem_Click(sender, e);
        }

        private void qlSave_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            saveToolStripButton_Click(sender, e);
        }

        private void qlOpen_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            mnuOpen_Click(sender, e);
        }

        private void qlNew_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            newToolStripButton_Click(sender, e);
        }

        private void ribbonPageHelp_Activated(object sender, EventArgs e)
        {

        }

        private void rbnSelectMaterial_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            selectmaterialToolStripMenuItem_Click(sender, e);
        }

        private void mnuPrintNestReport_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            printNestReport();
        }

        private void mnuPrintPreviewNestReport_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            printPreviewToolStripMenuItem_Click(sender, e);
        }

        private void mnuDesignNestReport_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            Execute(QPrintDesignerCommand);
        }

        private void rbnPreferences_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            otherSettingsToolStripMenuItem_Click(sender, e);
        }

        private void rbnAbout_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            aboutToolStripMenuItem_Click(sender, e);
        }

        private void rbnHelpContents_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            Help.ShowHelp(this, QMakeCAMHelpFile);
        }

        private void rbnMaterialLibrary_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            materiallibraryToolStripMenuItem_Click(sender, e);
        }

        private void rbnLicences_ItemActivated(object sender, Qios.DevSuite.Components.QCompositeEventArgs e)
        {
            LicencesToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Passing null for the event args is fine because the help-contents handler does not read
        /// them.
        /// </summary>
        private void Ribbon_HelpButtonActivated(object sender, EventArgs e)
        {
            rbnHelpContents_ItemActivated(sender, null);
        }

        /// <summary>
        /// One Click handler is shared by all snap buttons. It flips Checked itself and then copies
        /// the new state into the Globals flag that belongs to whichever button was clicked.
        /// </summary>
        private void snapToggleToolStripButton_Click(object sender, EventArgs e)
        {
            ToolStripButton toggleButton = sender as ToolStripButton;
            if (toggleButton == null) return;
            toggleButton.Checked = !toggleButton.Checked;

            if (toggleButton == snapsEnabledToolStripButton) Globals.SnapsEnabled = toggleButton.Checked; 
            else if (toggleButton == snapToCenterToolStripButton) Globals.SnapToArcCentre = toggleButton.Checked;
            else if (toggleButton == snapToEdgeToolStripButton) Globals.SnapToEdge = toggleButton.Checked;
            else if (toggleButton == snapToEndPointToolStripButton) Globals.SnapToEndPoint = toggleButton.Checked;
            else if (toggleButton == snapToGridToolStripButton) Globals.SnapToGrid = toggleButton.Checked;
            else if (toggleButton == snapToIntersectionToolStripButton) Globals.SnapToIntersection = toggleButton.Checked;
            else if (toggleButton == snapToMidPointToolStripButton) Globals.SnapToMidpoint = toggleButton.Checked;
            else if (toggleButton == snapToPerpendicularToolStripButton) Globals.SnapToPerpendicular = toggleButton.Checked;
            else if (toggleButton == snapToTangentToolStripButton) Globals.SnapToTangent = toggleButton.Checked;
        }

        /// <summary>
        /// Keeps the master switch and the Globals flag in step and enables or disables each
        /// individual snap button to match. Their own Checked states and flags are left as they
        /// are.
        /// </summary>
        private void snapsEnabledToolStripButton_CheckedChanged(object sender, EventArgs e)
        {
            bool tog = snapsEnabledToolStripButton.Checked;
            Globals.SnapsEnabled = tog;
            snapToCenterToolStripButton.Enabled = tog;
            snapToEdgeToolStripButton.Enabled = tog;
            snapToEndPointToolStripButton.Enabled = tog;
            snapToGridToolStripButton.Enabled = tog;
            snapToIntersectionToolStripButton.Enabled = tog;
            snapToMidPointToolStripButton.Enabled = tog;
            snapToPerpendicularToolStripButton.Enabled = tog;
            snapToTangentToolStripButton.Enabled = tog;
        }

        private void RefreshSnapButtons()
        {
            // Copies the Globals snap flags onto the buttons. Assigning Checked on the master
            // button raises CheckedChanged when the value changes, which updates the enabled state
            // of the other buttons.
            snapsEnabledToolStripButton.Checked = Globals.SnapsEnabled;
            snapToCenterToolStripButton.Checked = Globals.SnapToArcCentre;
            snapToEdgeToolStripButton.Checked = Globals.SnapToEdge;
            snapToEndPointToolStripButton.Checked = Globals.SnapToEndPoint;
            snapToGridToolStripButton.Checked = Globals.SnapToGrid;
            snapToIntersectionToolStripButton.Checked = Globals.SnapToIntersection;
            snapToMidPointToolStripButton.Checked = Globals.SnapToMidpoint;
            snapToPerpendicularToolStripButton.Checked = Globals.SnapToPerpendicular;
            snapToTangentToolStripButton.Checked = Globals.SnapToTangent;
        }
    }
}
