/*
 * Keeps one process-wide tool-shop dataset filled from its ToolLibrary and ToolChanger tables.
 * OpenDB builds the dataset and adapters, fills both tables and only then sets Initialized.
 * CloseDB drops every reference and clears the flag.
 */
using System.ComponentModel;
using System.Data;
using SettingsData.ToolShopDataSetTableAdapters;

namespace SettingsData.Toolpathing.Legacy.ToolShop_1_3_x
{
	public static class DBSettingsAccess
	{
		public static bool Initialized              { get { return initialized; } }
		public static ToolShopDataSet ToolShopDataSet { get { return toolShopDataSet; } }

		static bool                        initialized;
		static ToolShopDataSet             toolShopDataSet;
		static ToolChangerTableAdapter     ToolChangerTableAdapter;
		static ToolLibraryTableAdapter     ToolLibraryTableAdapter;

		public static void OpenDB()
		{
			toolShopDataSet = new ToolShopDataSet();
			ToolChangerTableAdapter         = new ToolChangerTableAdapter();
			ToolLibraryTableAdapter         = new ToolLibraryTableAdapter();

			((ISupportInitialize)(ToolShopDataSet)).BeginInit();
			ToolShopDataSet.DataSetName               = "ToolShopDataSet";
			ToolShopDataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
			// With ClearBeforeFill set, each Fill replaces the table's rows instead of appending
			// to them.
			ToolChangerTableAdapter.ClearBeforeFill = true;
			ToolLibraryTableAdapter.ClearBeforeFill = true;
			((ISupportInitialize)(ToolShopDataSet)).EndInit();

			Globals.ResetCurrentDirectory();

			// Fill ToolShopDataSet tables
			ToolLibraryTableAdapter.Fill(ToolShopDataSet.ToolLibrary);
			ToolChangerTableAdapter.Fill(ToolShopDataSet.ToolChanger);
			// Reached only if both fills succeed; an exception leaves the flag false even though
			// the new dataset is already assigned.
			initialized = true;
		}
		public static void CloseDB()
		{
			initialized						= false;
			toolShopDataSet				= null;
			ToolChangerTableAdapter		= null;
			ToolLibraryTableAdapter		= null;
		}
	}
}
