// Stand-in for SQL Server Compact's SqlCeEngine (System.Data.SqlServerCe, not served by any
// registry). Upgrade rewrites an older SQL CE file into the current format; an SQLite file has no
// older format, so it only opens the file, which fails with SqlCeException for a file that is not
// a database.
namespace System.Data.SqlServerCe
{
    public class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Upgrade()
        {
            using (var con = new SqlCeConnection(connectionString))
            {
                con.Open();
            }
        }

        public void Dispose()
        {
        }
    }
}
