// Stand-in for SQL Server Compact's SqlCeDataAdapter (System.Data.SqlServerCe, not served by any
// registry): reads the old tables through System.Data.SQLite; read errors become SqlCeException.
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public class SqlCeDataAdapter : IDisposable
    {
        private readonly SQLiteDataAdapter adapter;

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection connection)
        {
            // The query text goes to SQLite unchanged, so it is parsed as SQLite SQL, not as SQL
            // Server Compact SQL.
            adapter = new SQLiteDataAdapter(selectCommandText, connection.Connection);
        }

        public DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType, string srcTable)
        {
            try
            {
                return adapter.FillSchema(dataSet, schemaType, srcTable);
            }
            catch (SQLiteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            try
            {
                return adapter.Fill(dataSet, srcTable);
            }
            catch (SQLiteException ex)
            {
                throw new SqlCeException(ex.Message, ex);
            }
        }

        public void Dispose()
        {
            adapter.Dispose();
        }
    }
}
