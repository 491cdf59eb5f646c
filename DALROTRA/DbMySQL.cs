/*
 * Implements IDatabase on MySQL Connector/NET, holding one connection per instance. Connection()
 * reopens that connection whenever it is null, closed or broken, so callers need not call Open
 * first; Dispose only closes it. Reads fill DataSets or a dictionary. Writes go through
 * ExecuteQueries, which runs every statement in one transaction and, on error, rolls back, logs
 * and rethrows. Project map settings and result files use parameterised commands; the other
 * methods take SQL text as given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using MySql.Data.MySqlClient;

namespace DALROTRA
{
    /// <summary>
    /// MySQL 用のDB操作を行うクラス
    /// </summary>
    public class DbMySQL : IDatabase, IDisposable
    {
        private readonly string _connectionString;
        private MySqlConnection conn;

        public DbMySQL(string connectionString)
        {
            _connectionString = connectionString;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// DBに接続する
        /// </summary>
        /// <returns>エラーメッセージ</returns>
        public string Open()
        {
            // An empty connection string returns a message instead of throwing, and conn is left
            // as it was.
            if (string.IsNullOrEmpty(_connectionString))
            {
                return "データベースが登録されていません。データベースを指定してください。";
            }
            try
            {
                conn = new MySqlConnection(_connectionString);
                conn.Open();
                // An empty string signals success; any other return value is the error text.
                return "";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public void Close()
        {
            if (conn != null) conn.Close();
        }

        private MySqlConnection Connection()
        {
            // Open's returned message is not checked here, so a failed open surfaces as an
            // exception when the command runs.
            if (conn == null || conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();
            return conn;
        }

        public DataSet SelectData(string query, string name = "Table")
        {
            DataSet ds = new DataSet(name);
            using (MySqlDataAdapter adap = new MySqlDataAdapter(query, Connection()))
            {
                // The rows always go into Tables[0]; name names the DataSet, not the table.
                ds.Tables.Add(new DataTable());
                adap.Fill(ds.Tables[0]);
            }
            return ds;
        }

        /// <summary>
        /// Each key becomes a table name in tmp. Merging into the given DataSet adds or updates
        /// tables by name, so an existing DataSet can be extended.
        /// </summary>
        public DataSet SelectData(Dictionary<string, string> queries, DataSet ds = null)
        {
            if (ds == null) ds = new DataSet();
            DataSet tmp = new DataSet();
            foreach (KeyValuePair<string, string> query in queries)
            {
                using (MySqlDataAdapter adap = new MySqlDataAdapter(query.Value, Connection()))
                {
                    adap.Fill(tmp, query.Key);
                }
            }
            ds.Merge(tmp);
            return ds;
        }

        public Dictionary<string, object> SelectUniqueRecord(string query)
        {
            Dictionary<string, object> results = new Dictionary<string, object>();
            using (MySqlCommand cmd = new MySqlCommand(query, Connection()))
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    // Columns are stored by name. Zero rows give an empty dictionary, and a second
                    // row would add the same keys again, which makes Dictionary.Add throw.
                    for (int i = 0; i < dr.FieldCount; i++) results.Add(dr.GetName(i), dr[i]);
                }
            }
            return results;
        }

        public object ExecuteScalar(string query)
        {
            using (MySqlCommand cmd = new MySqlCommand(query, Connection()))
            {
                // ADO.NET returns null when there is no row and DBNull when the first column is
                // null.
                return cmd.ExecuteScalar();
            }
        }

        public void ExecuteNonQuery(string query)
        {
            // Even a single statement runs inside a transaction.
            ExecuteQueries(new[] { query });
        }

        public int ExecuteQuery(string query)
        {
            return ExecuteQueries(new[] { query });
        }

        public int ExecuteQueries(string[] query)
        {
            int iRet = 0;
            // Connection() runs first, so conn is open before conn.CreateCommand is called.
            using (MySqlTransaction trans = Connection().BeginTransaction())
            using (MySqlCommand cmd = conn.CreateCommand())
            {
                try
                {
                    cmd.Transaction = trans;
                    foreach (string sql in query)
                    {
                        cmd.CommandText = sql;
                        // Affected rows are summed: two statements touching 3 and 1 rows return 4.
                        iRet += cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                    return iRet;
                }
                catch (Exception e)
                {
                    trans.Rollback();
                    Common.WriteExceptionLog(e);
                    // A plain throw keeps the original stack trace after the rollback and the log
                    // entry.
                    throw;
                }
            }
        }

        public int ExecuteQueries(string path)
        {
            // Each line of the file runs as one statement, all in one transaction, so a statement
            // spread over several lines is split apart.
            return ExecuteQueries(File.ReadAllLines(path));
        }

        /// <summary>
        /// DataSetの変更内容で DB上の各テーブルを更新する
        /// </summary>
        public void UpdateDBTable(string sql, DataSet ds)
        {
            // For each DataTable, selecting from the database table of the same name lets
            // MySqlCommandBuilder generate the insert, update and delete commands. DataTable names
            // must therefore match database table names.
            foreach (DataTable dt in ds.Tables)
            {
                using (MySqlDataAdapter adap = new MySqlDataAdapter("SELECT * FROM " + dt.TableName, Connection()))
                using (MySqlCommandBuilder builder = new MySqlCommandBuilder(adap))
                {
                    adap.Update(dt);
                }
            }
        }

        public int UpdateProjectTable(MapData md)
        {
            string sql = "UPDATE PROJECT SET MAP_WIDTH = @M_WIDTH,MAP_HEIGHT = @M_HEIGHT,SCALE_F = @SCALE_F,DPI = @DPI,MAP_SCALE = @M_SCALE,SCALE = @SCALE,X = @X,Y = @Y,WIDTH = @WIDTH,HEIGHT = @HEIGHT,MAP_IMAGE = @M_IMAGE,UPDATE_DATE = NOW() WHERE PROJECT_ID = @PID;";
            using (MySqlCommand cmd = new MySqlCommand(sql, Connection()))
            {
                cmd.Parameters.AddWithValue("@M_WIDTH", md.MapWidth);
                cmd.Parameters.AddWithValue("@M_HEIGHT", md.MapHeight);
                cmd.Parameters.AddWithValue("@SCALE_F", md.Scale_F);
                cmd.Parameters.AddWithValue("@DPI", md.Dpi);
                cmd.Parameters.AddWithValue("@M_SCALE", md.MapScale);
                cmd.Parameters.AddWithValue("@SCALE", md.Scale);
                cmd.Parameters.AddWithValue("@X", md.X);
                cmd.Parameters.AddWithValue("@Y", md.Y);
                cmd.Parameters.AddWithValue("@WIDTH", md.Width);
                cmd.Parameters.AddWithValue("@HEIGHT", md.Height);
                cmd.Parameters.AddWithValue("@M_IMAGE", md.MapImage);
                // The project id comes from the saved setting, not from md.
                cmd.Parameters.AddWithValue("@PID", Convert.ToInt32(Common.ReadSettingValue(SettingItem.SelectedProjectID, null)));
                return cmd.ExecuteNonQuery();
            }
        }

        public void UpdateResultFile(int projectID, int caseID, byte[] files)
        {
            // REPLACE overwrites a row that clashes on a unique key and inserts a new row
            // otherwise.
            using (MySqlCommand cmd = new MySqlCommand("REPLACE INTO RESULT_FILE (PROJECT_ID, CASE_ID, FILE) VALUES (@PID, @CID, @BYTE);", Connection()))
            {
                cmd.Parameters.AddWithValue("@PID", projectID);
                cmd.Parameters.AddWithValue("@CID", caseID);
                cmd.Parameters.AddWithValue("@BYTE", files);
                cmd.ExecuteNonQuery();
            }
        }

        public void Optimization(bool showMessage)
        {
            // Only the PROJECT table is optimised, run through ExecuteQueries inside a
            // transaction.
            ExecuteNonQuery("OPTIMIZE TABLE PROJECT");
        }

        public void Select2Csv(string path, string sql)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, Connection()))
            using (MySqlDataReader dr = cmd.ExecuteReader())
            {
                while (dr.Read())
                {
                    StringBuilder csv = new StringBuilder();
                    // Each field gets a leading comma, and the first comma is cut off by
                    // Substring(1). Values are written as they are, without quoting, and each row
                    // is appended to the end of any existing file.
                    for (int i = 0; i < dr.FieldCount; i++) csv.AppendFormat(",{0}", dr[i]);
                    File.AppendAllText(path, csv.ToString().Substring(1) + "\r\n");
                }
            }
        }
    }
}
