// Stands in for the Access database engine's OLE DB provider (System.Data.OleDb), handing on to SQLite.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace AccessEngine
{
    /// <summary>
    /// An Access SQL statement. Parameters bind by position, as OLE DB binds them: each ? or
    /// @name marker takes the next parameter added, whatever its name.
    /// </summary>
    public sealed class OleDbCommand : IDisposable
    {
        private readonly OleDbParameterCollection parameters = new OleDbParameterCollection();

        public OleDbCommand() { }

        public OleDbCommand(string commandText) : this(commandText, null, null) { }

        public OleDbCommand(string commandText, OleDbConnection connection) : this(commandText, connection, null) { }

        public OleDbCommand(string commandText, OleDbConnection connection, OleDbTransaction transaction)
        {
            CommandText = commandText;
            Connection = connection;
            Transaction = transaction;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand())
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = CreateSqliteCommand())
                return AccessValue(command.ExecuteScalar());
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand command = CreateSqliteCommand();
            return new OleDbDataReader(command, command.ExecuteReader());
        }

        public void Dispose() { }

        internal SqliteCommand CreateSqliteCommand()
        {
            if (Connection == null || Connection.Inner == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("ExecuteReader requires an open and available Connection.");
            SqliteCommand command = new SqliteCommand(ToSqlite(CommandText), Connection.Inner);
            if (Transaction != null)
                command.Transaction = Transaction.Inner;
            foreach (KeyValuePair<string, object> parameter in parameters)
                command.Parameters.Add(new SqliteParameter { Value = parameter.Value ?? DBNull.Value });
            return command;
        }

        /// <summary>
        /// Jet has no 64-bit integer: whole numbers come back as Int32, as Access gives them.
        /// </summary>
        internal static object AccessValue(object value)
        {
            if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                return (int)(long)value;
            return value;
        }

        private static readonly Regex topClause = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex dropIndexOn = new Regex(@"^(\s*DROP\s+INDEX\s+\S+)\s+ON\s+\S+\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex description = new Regex(@"\s+DESCRIPTION\s+'(?:[^']|'')*'", RegexOptions.IgnoreCase);

        /// <summary>
        /// Access SQL to SQLite: @@identity, @name markers, SELECT TOP n, the DESCRIPTION
        /// of a DDL column and the table of DROP INDEX; string literals are left as they are.
        /// </summary>
        internal static string ToSqlite(string sql)
        {
            StringBuilder result = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (c == '\'' || c == '"')
                {
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == c && (end + 1 >= sql.Length || sql[end + 1] != c)))
                        end += sql[end] == c ? 2 : 1;
                    result.Append(sql, i, Math.Min(end + 1, sql.Length) - i);
                    i = end + 1;
                }
                else if (c == '@' && string.Compare(sql, i, "@@identity", 0, 10, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    result.Append("last_insert_rowid()");
                    i += 10;
                }
                else if (c == '@' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_'))
                {
                    result.Append('?');
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_'))
                        i++;
                }
                else
                {
                    result.Append(c);
                    i++;
                }
            }
            string text = dropIndexOn.Replace(description.Replace(result.ToString(), string.Empty), "$1");
            Match top = topClause.Match(text);
            if (top.Success)
            {
                text = top.Groups[1].Value + text.Substring(top.Length);
                text = text.TrimEnd().TrimEnd(';') + " LIMIT " + top.Groups[2].Value;
            }
            return text;
        }
    }

    /// <summary>
    /// The parameters of a command, in the order they were added.
    /// </summary>
    public sealed class OleDbParameterCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Returns nothing, unlike System.Data.OleDb, where AddWithValue returns the new
        /// OleDbParameter.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            items.Add(new KeyValuePair<string, object>(parameterName, value));
        }

        public void Clear()
        {
            items.Clear();
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
