// Stands in for the Access database engine's OLE DB provider (System.Data.OleDb), handing on to SQLite.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace AccessEngine
{
    /// <summary>
    /// The schema rowsets: Tables, Columns and Indexes, with the OLE DB column names.
    /// </summary>
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
        public static readonly Guid Indexes = new Guid("c8b5221e-5cf3-11ce-ade5-00aa0044773d");

        /// <summary>
        /// Restrictions: Tables (catalog, schema, table name, table type), Columns (catalog,
        /// schema, table name, column name), Indexes (catalog, schema, index name, type, table name).
        /// </summary>
        internal static DataTable Fill(OleDbConnection connection, Guid schema, object[] restrictions)
        {
            DataTable table = new DataTable();
            table.Columns.Add("TABLE_CATALOG", typeof(string));
            table.Columns.Add("TABLE_SCHEMA", typeof(string));
            table.Columns.Add("TABLE_NAME", typeof(string));
            if (schema == Tables)
            {
                table.TableName = "Tables";
                table.Columns.Add("TABLE_TYPE", typeof(string));
                string type = Restriction(restrictions, 3);
                // Views and system tables are never listed, and any other type restriction gives
                // no rows, unlike Access, whose Tables rowset also has VIEW and SYSTEM TABLE rows.
                if (type == null || type == "TABLE")
                    foreach (string name in Names(connection, "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'"))
                        if (Matches(restrictions, 2, name))
                            table.Rows.Add(null, null, name, "TABLE");
            }
            else if (schema == Columns)
            {
                table.TableName = "Columns";
                table.Columns.Add("COLUMN_NAME", typeof(string));
                table.Columns.Add("ORDINAL_POSITION", typeof(long));
                table.Columns.Add("COLUMN_DEFAULT", typeof(string));
                table.Columns.Add("IS_NULLABLE", typeof(bool));
                table.Columns.Add("DATA_TYPE_NAME", typeof(string));
                foreach (string name in Names(connection, "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%'"))
                    if (Matches(restrictions, 2, name))
                        using (SqliteCommand command = new SqliteCommand("PRAGMA table_info(\"" + name.Replace("\"", "\"\"") + "\")", connection.Inner))
                        using (SqliteDataReader reader = command.ExecuteReader())
                            while (reader.Read())
                                if (Matches(restrictions, 3, reader.GetString(1)))
                                    table.Rows.Add(null, null, name, reader.GetString(1), reader.GetInt64(0) + 1,
                                        reader.IsDBNull(4) ? null : reader.GetValue(4).ToString(), reader.GetInt64(3) == 0, reader.GetValue(2).ToString());
            }
            else if (schema == Indexes)
            {
                // One row per column of each index, as OLE DB gives them.
                table.TableName = "Indexes";
                table.Columns.Add("INDEX_CATALOG", typeof(string));
                table.Columns.Add("INDEX_SCHEMA", typeof(string));
                table.Columns.Add("INDEX_NAME", typeof(string));
                table.Columns.Add("ORDINAL_POSITION", typeof(long));
                table.Columns.Add("COLUMN_NAME", typeof(string));
                using (SqliteCommand command = new SqliteCommand("SELECT m.name, m.tbl_name, i.seqno, i.name FROM sqlite_master m, pragma_index_info(m.name) i WHERE m.type = 'index' AND m.name NOT LIKE 'sqlite_%' ORDER BY m.name, i.seqno", connection.Inner))
                using (SqliteDataReader reader = command.ExecuteReader())
                    while (reader.Read())
                        if (Matches(restrictions, 2, reader.GetString(0)) && Matches(restrictions, 4, reader.GetString(1)))
                            table.Rows.Add(null, null, reader.GetString(1), null, null, reader.GetString(0), reader.GetInt64(2) + 1, reader.GetString(3));
            }
            else
                throw new ArgumentException("The schema rowset " + schema + " is not supported.");
            return table;
        }

        private static string Restriction(object[] restrictions, int index)
        {
            return restrictions != null && index < restrictions.Length && restrictions[index] != null ? restrictions[index].ToString() : null;
        }

        private static bool Matches(object[] restrictions, int index, string value)
        {
            string restriction = Restriction(restrictions, index);
            return restriction == null || string.Equals(restriction, value, StringComparison.OrdinalIgnoreCase);
        }

        private static System.Collections.Generic.List<string> Names(OleDbConnection connection, string sql)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            using (SqliteCommand command = new SqliteCommand(sql, connection.Inner))
            using (SqliteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                    names.Add(reader.GetString(0));
            return names;
        }
    }
}
