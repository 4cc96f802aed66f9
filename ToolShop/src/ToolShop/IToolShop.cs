/*
 * Declares the services the host application offers to other code: named main-object lookup,
 * opening jobs, status, progress and error display, NstRpt print settings, toolbars and the shared
 * UndoManager. It carries no state or logic of its own; all behaviour lies with the implementing
 * class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using SettingsData;

namespace ToolShop
{
    public interface IToolShop
    {
        bool MainObjects_Contains(string name);
        object MainObjects_Value(string key);
        void OpenNewJob(bool importJob);
        void OpenNewJobInternal(bool importJob, Material defMaterial);
        void ShowSelectionInfo(double x, double y, double z);
        void ShowStatusText(string statusText);
        void ShowProgressBar(bool visible);
        void UpdateProgressBar(int progressCompleted);
        bool IsForceExit();
        void ShowErrorForm(string message, string caption);
        void ShowErrorFormWithException(string message, string caption, Exception e);

        /// <summary>
        /// The NstRpt properties hold printing settings: output file, paper size and source,
        /// orientation, printer, line width and colour, and whether part filenames are shown.
        /// </summary>
        string NstRptSaveFile
        {
            get;
            set;
        }

        PaperSize NstRptPrintSize
        {
            get;
            set;
        }

        bool NstRptLandScape
        {
            get;
            set;
        }

        string NstRptPrinterName
        {
            get;
            set;
        }

        PaperSource NstRptPrintSource
        {
            get;
            set;
        }

        int NstRptLineWidth
        {
            get;
            set;
        }

        Color NstRptLineColor
        {
            get;
            set;
        }

        bool NstRptShowPartFilenames
        {
            get;
            set;
        }

        void SaveToolShopProperties();
        BackgroundWorker GetATSParserBackgroundWorker();
        IList<string> GetJobLayers();
        void SetPrintDialogTitle(string title);
        IEnumerable<KeyValuePair<string, string>> GetMacroComments(string filename);
        ToolStrip GetCustomToolbar();
        ToolStripPanel GetMainToolStripPanel();

        string LayerSnapshotDirectory
        {
            get;
            set;
        }

        /// <summary>
        /// The returned UndoManager groups database and worksheet changes so one Undo reverts a
        /// whole group; EnableMutipleUndo and DisableMutipleUndo must alternate or they throw.
        /// </summary>
        UndoManager GetUndoManager();
    }
}
