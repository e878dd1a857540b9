// Stand-in for Microsoft's Jet OLE DB provider (Provider=Microsoft.Jet.OLEDB.4.0), which does not
// exist off Windows and which Mono's System.Data.OleDb does not implement. It is compiled into the
// program in place of System.Data's OleDb classes, holds only the members the form calls, and hands
// the work to SQLite through Mono.Data.Sqlite: every .mdb file it opens is an SQLite database.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
namespace System.Data.OleDb
{
    /// <summary>
    /// A connection to the file named by "Data Source=" in a Jet connection string.
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;
        // The names under which other files are attached to the open connection.
        internal List<string> Attached = new List<string>();

        public OleDbConnection(string ConnectionString)
        {
            string DataSource = Regex.Match(ConnectionString, "Data Source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value;
            // FailIfMissing makes a missing file an error, as it is for Jet. Native SQLite needs '/'.
            Sqlite = new SqliteConnection("Data Source=" + DataSource.Replace('\\', '/') + ";FailIfMissing=True");
        }
        public void Open()
        {
            Attached.Clear();
            Sqlite.Open();
        }
        public void Close()
        {
            Sqlite.Close();
        }
        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// The values for the command's ? placeholders, bound in the order they are added.
    /// </summary>
    public class OleDbParameterCollection : List<object>
    {
        public void AddWithValue(string ParameterName, object Value)
        {
            Add(Value);
        }
    }

    public class OleDbCommand
    {
        public OleDbConnection Connection;
        public string CommandText;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand Command = ToSqlite())
            {
                return Command.ExecuteNonQuery();
            }
        }
        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(ToSqlite().ExecuteReader());
        }
        /// <summary>
        /// Turns the Jet SQL into SQLite's. A bracketed [file].TABLE reads TABLE from that file, which
        /// is attached under the bracketed name, and Jet's "DELETE * FROM" becomes "DELETE FROM".
        /// </summary>
        internal SqliteCommand ToSqlite()
        {
            foreach (Match Other in Regex.Matches(CommandText, @"\[([^\]]+)\]\."))
            {
                string Name = Other.Groups[1].Value;
                if (!Connection.Attached.Contains(Name))
                {
                    using (SqliteCommand Attach = new SqliteCommand("ATTACH DATABASE ? AS [" + Name + "]", Connection.Sqlite))
                    {
                        Attach.Parameters.Add(new SqliteParameter { Value = Name.Replace('\\', '/') });
                        Attach.ExecuteNonQuery();
                    }
                    Connection.Attached.Add(Name);
                }
            }
            SqliteCommand Command = new SqliteCommand(Regex.Replace(CommandText, @"^\s*DELETE\s+\*\s+FROM", "DELETE FROM", RegexOptions.IgnoreCase), Connection.Sqlite);
            foreach (object Value in Parameters)
            {
                Command.Parameters.Add(new SqliteParameter { Value = Value });
            }
            return Command;
        }
    }

    public class OleDbDataReader
    {
        private SqliteDataReader Reader;

        internal OleDbDataReader(SqliteDataReader Reader)
        {
            this.Reader = Reader;
        }
        public bool Read()
        {
            return Reader.Read();
        }
        public void Close()
        {
            Reader.Close();
        }
        public object this[string Name]
        {
            get { return Reader[Name]; }
        }
        public int GetOrdinal(string Name)
        {
            return Reader.GetOrdinal(Name);
        }
        public Type GetFieldType(int Ordinal)
        {
            return Reader.GetFieldType(Ordinal);
        }
    }

    public class OleDbDataAdapter
    {
        private OleDbCommand SelectCommand = new OleDbCommand();

        public OleDbDataAdapter(string SelectCommandText, OleDbConnection SelectConnection)
        {
            SelectCommand.CommandText = SelectCommandText;
            SelectCommand.Connection = SelectConnection;
        }
        /// <summary>
        /// Like Jet's adapter, opens a closed connection for the fill and closes it again after.
        /// </summary>
        public int Fill(DataTable Table)
        {
            bool WasClosed = SelectCommand.Connection.Sqlite.State == ConnectionState.Closed;
            if (WasClosed)
            {
                SelectCommand.Connection.Open();
            }
            int Rows;
            using (SqliteCommand Command = SelectCommand.ToSqlite())
            {
                Rows = new SqliteDataAdapter(Command).Fill(Table);
            }
            if (WasClosed)
            {
                SelectCommand.Connection.Close();
            }
            return Rows;
        }
    }
}
