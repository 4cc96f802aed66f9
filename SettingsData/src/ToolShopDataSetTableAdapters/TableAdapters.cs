using System.ComponentModel;
using AccessEngine;

namespace SettingsData.ToolShopDataSetTableAdapters
{
    /// <summary>
    /// Fills a ToolShopDataSet table from the table of the same name in the ToolShop database and
    /// writes its changes back.
    /// </summary>
    public abstract class ToolShopTableAdapter : Component
    {
        private readonly string tableName;

        protected ToolShopTableAdapter(string tableName)
        {
            this.tableName = tableName;
            // True by default, so each Fill first empties the table and it then holds only the
            // rows just read. False keeps the rows already there.
            ClearBeforeFill = true;
        }

        public bool ClearBeforeFill { get; set; }

        protected int FillTable(System.Data.DataTable table)
        {
            if (ClearBeforeFill)
                table.Clear();
            using (OleDbConnection connection = new OleDbConnection(Globals.ToolShopConnectionString_Local))
            {
                connection.Open();
                // The table name goes into the SQL text as is. Only the derived constructors
                // supply it, each as a literal.
                return new OleDbDataAdapter(new OleDbCommand("SELECT * FROM " + tableName, connection)).Fill(table);
            }
        }

        protected int UpdateTable(System.Data.DataTable table)
        {
            // Each call opens its own connection, which the using block closes even when Update
            // throws.
            using (OleDbConnection connection = new OleDbConnection(Globals.ToolShopConnectionString_Local))
            {
                connection.Open();
                OleDbDataAdapter adapter = new OleDbDataAdapter(new OleDbCommand("SELECT * FROM " + tableName, connection));
                // Constructed only for its effect on the adapter; it is not stored or used again
                // below.
                new OleDbCommandBuilder(adapter);
                return adapter.Update(table);
            }
        }
    }

    public class MaterialLibraryTableAdapter : ToolShopTableAdapter
    {
        public MaterialLibraryTableAdapter() : base("MaterialLibrary") { }

        public int Fill(ToolShopDataSet.MaterialLibraryDataTable dataTable) { return FillTable(dataTable); }

        public int Update(ToolShopDataSet.MaterialLibraryDataTable dataTable) { return UpdateTable(dataTable); }
    }

    public class ToolLibraryTableAdapter : ToolShopTableAdapter
    {
        public ToolLibraryTableAdapter() : base("ToolLibrary") { }

        public int Fill(ToolShopDataSet.ToolLibraryDataTable dataTable) { return FillTable(dataTable); }

        public int Update(ToolShopDataSet.ToolLibraryDataTable dataTable) { return UpdateTable(dataTable); }
    }

    public class ToolChangerTableAdapter : ToolShopTableAdapter
    {
        public ToolChangerTableAdapter() : base("ToolChanger") { }

        public int Fill(ToolShopDataSet.ToolChangerDataTable dataTable) { return FillTable(dataTable); }

        public int Update(ToolShopDataSet.ToolChangerDataTable dataTable) { return UpdateTable(dataTable); }
    }
}
