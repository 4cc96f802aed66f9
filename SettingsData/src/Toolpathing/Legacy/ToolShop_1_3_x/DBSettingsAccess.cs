/*
 * Keeps one process-wide dataset holding the tool library and tool changer tables. OpenDB builds
 * the dataset and its two table adapters, fills both tables and only then sets Initialized;
 * CloseDB clears the flag and drops every reference. Readers such as ToolNameConverter check
 * Initialized before touching ToolShopDataSet.
 */
using SettingsData;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
    /// <summary>
    /// Serves as the primary means of interaction with the 1.3.x records database.
    /// </summary>
    public static class DBSettingsAccess
    {
        /// <summary>
        /// True only between a completed OpenDB and the next CloseDB.
        /// </summary>
        private static bool initialized;
        private static ToolShopDataSet toolShopDataSet;
        private static SettingsData.ToolShopDataSetTableAdapters.ToolChangerTableAdapter toolChangerTableAdapter;
        private static SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter toolLibraryTableAdapter;

        public static bool Initialized
        {
            get { return initialized; }
        }

        public static ToolShopDataSet ToolShopDataSet
        {
            get { return toolShopDataSet; }
        }

        /// <summary>
        /// Calling it again replaces the dataset and adapters with new ones and reloads both
        /// tables.
        /// </summary>
        public static void OpenDB()
        {
            toolShopDataSet = new ToolShopDataSet();
            toolChangerTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.ToolChangerTableAdapter();
            toolLibraryTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter();

            ((System.ComponentModel.ISupportInitialize)(ToolShopDataSet)).BeginInit();

            ToolShopDataSet.DataSetName = @"ToolShopDataSet";
            ToolShopDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // With ClearBeforeFill set, each Fill empties its table before loading rows.
            toolChangerTableAdapter.ClearBeforeFill = true;
            toolLibraryTableAdapter.ClearBeforeFill = true;
            ((System.ComponentModel.ISupportInitialize)(ToolShopDataSet)).EndInit();

            Globals.ResetCurrentDirectory();

            toolLibraryTableAdapter.Fill(ToolShopDataSet.ToolLibrary);
            toolChangerTableAdapter.Fill(ToolShopDataSet.ToolChanger);
            
            // Set last, so a Fill that throws leaves the flag at its earlier value.
            initialized = true;
        }

        public static void CloseDB()
        {
            initialized = false;
            toolShopDataSet = null;
            toolChangerTableAdapter = null;
            toolLibraryTableAdapter = null;
        }
    }
}
