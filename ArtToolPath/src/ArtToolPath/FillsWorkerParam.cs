/*
 * Bundles a database, a display form and an engraving dialog into one object, set only by the
 * constructor and exposed through read-only properties.
 */
using System;
using ArtControlLibrary;
using SettingsData.Engraving;
using ArtDataSet;
using ArtGeometry;
using ArtDisplay;
using Qios.DevSuite.Components;

namespace ArtToolPath
{
    public class FillsWorkerParam
    {
        private ArtTSDataBase database;
        private FormDisplay display;
        private DynEngravingForm displayDlg;

        /// <summary>
        /// The database and display are required and throw ArgumentNullException when null, but dlg
        /// is stored unchecked, so EngravingDialog may return null.
        /// </summary>
        public FillsWorkerParam(ArtTSDataBase db, FormDisplay display, DynEngravingForm dlg)
        {
            if (db == null) throw new ArgumentNullException("db");
            if (display == null) throw new ArgumentNullException("display");

            this.database = db;
            this.display = display;
            this.displayDlg = dlg;
        }

        public FormDisplay DisplayWindow { get { return display; } }
        public ArtTSDataBase DataSet { get { return database; } }
        public DynEngravingForm EngravingDialog { get { return displayDlg; } }
    }
}
