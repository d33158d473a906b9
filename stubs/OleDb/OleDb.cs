// Stand-in for System.Data.OleDb (Mono does not implement it), with only the members FileDB uses.
// The Jet database named by DATA SOURCE is an SQLite file, opened through Mono.Data.Sqlite; the
// @name parameters are bound by position, as OLE DB does.
using System;
using System.Collections.Generic;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Binary = 128
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection sqlite;
        internal readonly List<OleDbDataReader> readers = new List<OleDbDataReader>();

        /// <summary>Takes an OLE DB connection string; only DATA SOURCE is used.</summary>
        public OleDbConnection(string connectionString)
        {
            string dataSource = null;
            foreach (string part in connectionString.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0 && part.Substring(0, eq).Trim().Equals("DATA SOURCE", StringComparison.OrdinalIgnoreCase))
                    dataSource = part.Substring(eq + 1).Trim();
            }
            if (string.IsNullOrEmpty(dataSource))
                throw new ArgumentException("No DATA SOURCE in the connection string.", "connectionString");
            // Like Jet, a missing database file is an error rather than a new empty database.
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = dataSource;
            builder.FailIfMissing = true;
            sqlite = new SqliteConnection(builder.ConnectionString);
        }

        public void Open()
        {
            sqlite.Open();
        }

        /// <summary>Closes the readers still open on this connection, then the connection.</summary>
        public void Close()
        {
            foreach (OleDbDataReader reader in readers.ToArray())
                reader.Close();
            sqlite.Close();
        }

        public void Dispose()
        {
            Close();
            sqlite.Dispose();
        }
    }

    public sealed class OleDbParameter
    {
        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> list = new List<OleDbParameter>();

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            OleDbParameter p = new OleDbParameter { ParameterName = parameterName, Value = value };
            list.Add(p);
            return p;
        }

        /// <summary>
        /// The declared type is stored but never used when binding. System.Data.OleDb converts the
        /// value to that type, while here the value reaches SQLite unchanged.
        /// </summary>
        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            OleDbParameter p = new OleDbParameter { ParameterName = parameterName, OleDbType = oleDbType };
            list.Add(p);
            return p;
        }
    }

    public sealed class OleDbCommand
    {
        private readonly string commandText;

        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand(string cmdText)
        {
            commandText = cmdText;
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = CreateSqliteCommand())
                return command.ExecuteNonQuery();
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand command = CreateSqliteCommand();
            OleDbDataReader reader = new OleDbDataReader(Connection, command, command.ExecuteReader());
            Connection.readers.Add(reader);
            return reader;
        }

        /// <summary>
        /// Renames the i-th parameter marker of the SQL (@name or ?, outside quotes and brackets)
        /// to @p{i} and binds it to the i-th parameter of the collection, whatever its name.
        /// </summary>
        private SqliteCommand CreateSqliteCommand()
        {
            if (Connection == null)
                throw new InvalidOperationException("The command has no connection.");
            StringBuilder sql = new StringBuilder();
            int marker = 0;
            for (int i = 0; i < commandText.Length; i++)
            {
                char c = commandText[i];
                if (c == '\'' || c == '"' || c == '[')
                {
                    int end = commandText.IndexOf(c == '[' ? ']' : c, i + 1);
                    if (end < 0)
                        end = commandText.Length - 1;
                    sql.Append(commandText, i, end - i + 1);
                    i = end;
                }
                else if (c == '?' || (c == '@' && i + 1 < commandText.Length && IsNameChar(commandText[i + 1])))
                {
                    if (c == '@')
                        while (i + 1 < commandText.Length && IsNameChar(commandText[i + 1]))
                            i++;
                    sql.Append("@p").Append(marker++);
                }
                else
                {
                    sql.Append(c);
                }
            }
            if (marker != Parameters.list.Count)
                throw new InvalidOperationException("The SQL has " + marker + " parameter markers but the command "
                    + Parameters.list.Count + " parameters.");

            SqliteCommand command = new SqliteCommand(sql.ToString(), Connection.sqlite);
            for (int i = 0; i < marker; i++)
                command.Parameters.AddWithValue("@p" + i, Parameters.list[i].Value ?? DBNull.Value);
            return command;
        }

        private static bool IsNameChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
    }

    public sealed class OleDbDataReader
    {
        private readonly OleDbConnection connection;
        private readonly SqliteCommand command;
        private readonly SqliteDataReader reader;

        internal OleDbDataReader(OleDbConnection connection, SqliteCommand command, SqliteDataReader reader)
        {
            this.connection = connection;
            this.command = command;
            this.reader = reader;
        }

        public bool HasRows
        {
            get { return reader.HasRows; }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public long GetBytes(int ordinal, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            return reader.GetBytes(ordinal, dataIndex, buffer, bufferIndex, length);
        }

        public string GetString(int ordinal)
        {
            return reader.GetString(ordinal);
        }

        public void Close()
        {
            reader.Close();
            command.Dispose();
            connection.readers.Remove(this);
        }
    }
}
