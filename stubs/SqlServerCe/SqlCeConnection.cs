// Stand-in for SQL Server Compact's SqlCeConnection (System.Data.SqlServerCe, not served by any
// registry). The old database it opens is an SQLite file with the old tables, so it hands on to
// System.Data.SQLite: "Data Source" and "Password" of the SQL CE connection string are kept,
// other keys (Max Database Size) have no SQLite meaning and are dropped.
using System.Data.Common;
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public class SqlCeConnection : IDisposable
    {
        internal readonly SQLiteConnection Connection;

        public SqlCeConnection(string connectionString)
        {
            var ce = new DbConnectionStringBuilder { ConnectionString = connectionString };
            var lite = new SQLiteConnectionStringBuilder { DataSource = ce["Data Source"].ToString(), FailIfMissing = true };
            if (ce.ContainsKey("Password")) lite.Password = ce["Password"].ToString();
            Connection = new SQLiteConnection(lite.ConnectionString);
        }

        /// <summary>Opens the file and reads its schema, so a file that is not a database fails here.</summary>
        public void Open()
        {
            try
            {
                Connection.Open();
                using (var cmd = Connection.CreateCommand())
                {
                    cmd.CommandText = "SELECT count(*) FROM sqlite_master";
                    cmd.ExecuteScalar();
                }
            }
            catch (SQLiteException ex)
            {
                Connection.Close();
                throw new SqlCeException(ex.Message, ex);
            }
        }

        public SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(Connection.CreateCommand());
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
