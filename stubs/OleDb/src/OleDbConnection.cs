// Stands in for the Access database engine's OLE DB provider (System.Data.OleDb), handing on to SQLite.
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace AccessEngine
{
    /// <summary>
    /// A connection to an Access database file. The file is an SQLite database; the Data Source
    /// of the OLE DB connection string names it, and it must exist, as it must for Access.
    /// </summary>
    public sealed class OleDbConnection : IDisposable
    {
        private SqliteConnection inner;

        public OleDbConnection() { }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return inner == null ? ConnectionState.Closed : inner.State; }
        }

        internal SqliteConnection Inner
        {
            get { return inner; }
        }

        public void Open()
        {
            if (inner == null)
                inner = new SqliteConnection("Data Source=" + DataSourceFile(ConnectionString) + ";FailIfMissing=True");
            inner.Open();
        }

        public void Close()
        {
            if (inner != null)
                inner.Close();
        }

        public void Dispose()
        {
            if (inner != null)
                inner.Dispose();
            inner = null;
        }

        public OleDbTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return new OleDbTransaction(this, inner.BeginTransaction());
        }

        /// <summary>
        /// The Tables, Columns and Indexes schema rowsets, with the OLE DB column names and
        /// restriction order.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            return OleDbSchemaGuid.Fill(this, schema, restrictions);
        }

        /// <summary>
        /// The file named by "Data Source" (relative to the current folder, |DataDirectory|
        /// replaced), with the path separators of this system.
        /// </summary>
        internal static string DataSourceFile(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            object source;
            if (!builder.TryGetValue("Data Source", out source))
                throw new ArgumentException("The connection string names no Data Source.");
            string file = source.ToString();
            string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string;
            file = file.Replace("|DataDirectory|", (dataDirectory ?? AppDomain.CurrentDomain.BaseDirectory) + Path.DirectorySeparatorChar);
            if (Path.DirectorySeparatorChar != '\\')
                file = file.Replace('\\', Path.DirectorySeparatorChar);
            return Path.GetFullPath(file);
        }
    }

    public sealed class OleDbTransaction : IDisposable
    {
        internal OleDbTransaction(OleDbConnection connection, SqliteTransaction inner)
        {
            Connection = connection;
            Inner = inner;
        }

        public OleDbConnection Connection { get; private set; }

        internal SqliteTransaction Inner { get; private set; }

        public void Commit() { Inner.Commit(); }

        public void Rollback() { Inner.Rollback(); }

        public void Dispose() { Inner.Dispose(); }
    }
}
