/*
 * Groups three on/off options, each true unless changed, with a Warnings list of strings. Warnings
 * has no setter, so each instance keeps the one list it creates, which callers can add to, clear
 * or read but never replace.
 */
using System.Collections.Generic;

namespace ArtDataSet.SaveFileTypes
{
    public class SaveDatabaseSettings_1_5_0
    {
        public bool UpdateSheetData
        {
            get { return updateSheetData; }
            set { updateSheetData = value; }
        }
        public bool IgnoreLayerConflicts
        {
            get { return ignoreLayerConflicts; }
            set { ignoreLayerConflicts = value; }
        }
        public bool RestoreOrphans
        {
            get { return restoreOrphans; }
            set { restoreOrphans = value; }
        }
        public List<string> Warnings
        {
            get { return warnings; }
        }
        private bool restoreOrphans = true;
        private bool ignoreLayerConflicts = true;
        private bool updateSheetData = true;
        private List<string> warnings = new List<string>();
    }
}
