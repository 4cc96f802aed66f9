// Stands in for the Access database engine's OLE DB provider (System.Data.OleDb), handing on to SQLite.
using System.Data;
using Mono.Data.Sqlite;

namespace AccessEngine
{
    /// <summary>
    /// Fills a table from its select command and writes the table's changes back, with the
    /// commands an <see cref="OleDbCommandBuilder"/> derives.
    /// </summary>
    public sealed class OleDbDataAdapter
    {
        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbCommand SelectCommand { get; private set; }

        internal OleDbCommandBuilder Builder { get; set; }

        public int Fill(DataTable table)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.CreateSqliteCommand()))
                return adapter.Fill(table);
        }

        public int Update(DataTable table)
        {
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.CreateSqliteCommand()))
            using (SqliteCommandBuilder builder = new SqliteCommandBuilder(adapter))
            {
                if (Builder == null)
                    throw new System.InvalidOperationException("Update requires an InsertCommand, UpdateCommand or DeleteCommand.");
                return adapter.Update(table);
            }
        }
    }

    /// <summary>
    /// Derives the INSERT, UPDATE and DELETE commands of an adapter from its SELECT.
    /// </summary>
    public sealed class OleDbCommandBuilder
    {
        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            adapter.Builder = this;
        }
    }
}
