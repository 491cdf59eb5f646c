/*
 * Declares the DatabaseType choice of SQLite or MySQL and the IDatabase contract for database
 * work: opening and closing, queries that return DataSets, one record or a scalar, batches of
 * statements, table updates and CSV export. Because IDatabase extends IDisposable, an
 * implementation can be held in a using block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using systemio = System.IO;

namespace DALROTRA
{
    public enum DatabaseType
    {
        SQLite, MySQL
    }

    public interface IDatabase : IDisposable
    {
        string Open();
        void Close();
        DataSet SelectData(string query, string name = "Table");
        DataSet SelectData(Dictionary<string, string> queries, DataSet ds = null);
        Dictionary<string, object> SelectUniqueRecord(string query);
        object ExecuteScalar(string query);
        void ExecuteNonQuery(string query);
        int ExecuteQuery(string query);
        int ExecuteQueries(string[] query);
        /// <summary>
        /// Differs from the array overload only by parameter type, so a call with one string binds
        /// here.
        /// </summary>
        int ExecuteQueries(string path);
        void UpdateDBTable(string sql, DataSet ds);
        int UpdateProjectTable(MapData md);
        void UpdateResultFile(int projectID, int caseID, byte[] files);
        void Optimization(bool showMessage);
        void Select2Csv(string path, string sql);
    }
}
