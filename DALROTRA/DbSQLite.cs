/*
 * Wraps one SQLite connection behind IDatabase. Open builds the connection from the string given
 * to the constructor, and each public query method first reopens it when its state is Closed or
 * Broken. Reads return a DataSet, a column-name dictionary, a single scalar, or CSV lines appended
 * to a file. Most writes run one statement, an array of statements or a file with one statement
 * per line inside a transaction that commits all of it or rolls all of it back. UpdateDBTable
 * sends each DataTable of a DataSet, by table name, to a private writer that turns each row's
 * RowState into DELETE, INSERT or UPDATE. Optimization runs VACUUM on a background task while the
 * calling thread keeps a progress form painted, then reports the file size before and after.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace DALROTRA
{
    /// <summary>
    /// DB操作を行うクラス
    /// </summary>
    public class DbSQLite : IDatabase, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and only read after that. An empty string makes Open return
        /// its message without building a connection, and null makes Optimization return at once.
        /// </summary>
        private string _connectionString = null;
        /// <summary>
        /// Assigned only in Open, so Close and the query methods require Open to have run
        /// at least once.
        /// </summary>
        private SQLiteConnection conn;

        /// <summary>
        /// DB操作を行うクラス
        /// </summary>
        /// <param name="connectionString"></param>
        public DbSQLite(string connectionString)
        {
            // Nothing connects here. The string is stored and used the first time Open runs, so
            // construction cannot fail on a bad connection string.
            _connectionString = connectionString;
        }

        /// <summary>
        /// Unlike Close, this uses a null-conditional call, so it does not throw when Open never
        /// ran and conn is still null.
        /// </summary>
        public void Dispose()
        {
            conn?.Close();
            // Forces a full garbage collection right after closing, on every Dispose call.
            GC.Collect();
        }

        /// <summary>
        /// DBに接続する
        /// </summary>
        /// <returns>エラーメッセージ</returns>
        public string Open()
        {
            // Stays empty on success, so callers test the returned string for length zero rather
            // than catching an exception.
            string msg = "";

            // Only the empty string is caught here. A null connection string goes on to the
            // constructor below, and anything that throws there is turned into a returned message
            // by the catch.
            if (_connectionString == "")
            {
                return "データベースが登録されていません。データベースを指定してください。";
            }

            try
            {
                // A new connection object replaces conn on every call, so the query methods'
                // reopen path always swaps in a fresh instance instead of reopening the old one.
                conn = new SQLiteConnection(_connectionString);
                conn.Open();
            }
            catch (Exception e)
            {
                // The exception is reduced to its message and not rethrown. The query methods that
                // call Open ignore this return value, so a failed reopen only shows up later as
                // the exception from the next command.
                msg = e.Message;
            }

            return msg;
        }

        /// <summary>
        /// DBをクローズする
        /// </summary>
        public void Close()
        {
            // Throws NullReferenceException if Open has never run, because conn is assigned only
            // there.
            conn.Close();
            // Forces a full garbage collection after each close, the same as Dispose.
            GC.Collect();
        }

        /// <summary>
        /// DBに接続し指定の項目をSelectする
        /// </summary>
        /// <param name="sql">SqlString</param>
        /// <param name="name">テーブル名称</param>
        /// <returns>取得結果のDataSet</returns>
        public DataSet SelectData(string sql, string name)
        {
            // The name argument names the DataSet, not the table. The DataTable added below has no
            // name, so the table collection gives it a default one.
            DataSet ds = new DataSet(name);
            try
            {
                // Reopens through Open, which builds a new connection object. Any other state,
                // such as Open or Connecting, is left as it is.
                if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();
                        // Load reads the whole result through the reader before it is disposed.
                        // Columns take the result's column names, and zero rows still give a table
                        // with those columns.
                        dt.Load(dr);
                        ds.Tables.Add(dt);
                    }
                }
            }
            catch (Exception e)
            {
                // Shows the message and stack trace in a dialog and then rethrows, so the caller
                // still receives the original exception.
                MessageBoxComment.ErrorMessage(e.Message + e.StackTrace);
                throw;
            }
            return ds;
        }

        /// <summary>
        /// DBに接続し指定の項目をSelectする
        /// </summary>
        /// <param name="queries">Keyテーブル名、ValueSqlString</param>
        /// <param name="ds1"></param>
        /// <returns>取得結果をマージしたDataSet</returns>
        public DataSet SelectData(Dictionary<string, string> queries, DataSet ds1)
        {
            // A null target is replaced with an empty DataSet, so the method always returns a
            // non-null DataSet.
            if (ds1 == null) ds1 = new DataSet();

            // Results are collected in a separate DataSet and merged only after all queries
            // succeed. If any query throws, the caller's ds1 is left unchanged.
            DataSet ds = new DataSet();

            try
            {
                if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    // One command object is reused for every query, and only its text changes.
                    // Queries run in the dictionary's enumeration order, and each result becomes
                    // its own table.
                    foreach (KeyValuePair<string, string> query in queries)
                    {
                        cmd.CommandText = query.Value;

                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            // The dictionary key becomes the table name. That lets Merge below
                            // match it against a table of the same name already in ds1.
                            DataTable dt = new DataTable(query.Key);
                            dt.Load(dr);
                            ds.Tables.Add(dt);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBoxComment.ErrorMessage(e.Message + e.StackTrace);
                throw;
            }

            // Merges into the caller's own DataSet and returns that same object. A table whose
            // name already exists in ds1 takes the new rows into it, and a new name adds a new
            // table.
            ds1.Merge(ds);
            return ds1;
        }

        /// <summary>
        /// DBに接続し指定の項目をSelectする
        /// </summary>
        /// <param name="query">SqlString</param>
        /// <returns>Dictionary 項目名、値</returns>
        public Dictionary<string, object> SelectUniqueRecord(string query)
        {
            // Keys are column names from the result and values are the raw cell objects, including
            // DBNull for SQL NULL. No rows give an empty dictionary.
            Dictionary<string, object> results = new Dictionary<string, object>();

            try
            {
                // Unlike the other methods, this calls conn.Open directly. It reopens the same
                // connection object instead of building a new one through Open, and a failure here
                // throws instead of becoming a message.
                if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) conn.Open();

                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        // Every row is read, but keys come only from column names. Dictionary.Add
                        // throws ArgumentException on a repeated key, so a second row, or two
                        // result columns with the same name, makes the call throw.
                        while (dr.Read())
                        {
                            for (int i = 0; i < dr.FieldCount; i++)
                            {
                                string key = dr.GetName(i);
                                object value = dr[i];
                                results.Add(key, value);
                            }
                        }
                    }
                }
            }
            catch
            {
                // Rethrows with no logging or dialog, so all error handling is left to the caller.
                throw;
            }

            return results;
        }

        /// <summary>
        /// DBに接続しSQLを実行して先頭の値を返す
        /// </summary>
        /// <param name="query">SqlString</param>
        /// <returns>返値の値</returns>
        public object ExecuteScalar(string query)
        {
            // Stays null if the command throws. On success it holds the first column of the first
            // row, which ADO.NET gives as null when the query returns no rows.
            object obj = null;

            try
            {
                if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

                // The statement runs inside a transaction. A scalar-returning statement that also
                // changes data is therefore committed or rolled back as a whole.
                using (SQLiteTransaction trans = conn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        try
                        {
                            cmd.CommandText = query;
                            obj = cmd.ExecuteScalar();
                            // Commit comes only after ExecuteScalar returns, so the value is never
                            // returned for a statement whose changes were rolled back.
                            trans.Commit();
                        }
                        catch
                        {
                            // The rollback happens inside the using block, before the transaction
                            // is disposed. The inner rethrow then reaches the outer catch, which
                            // writes the message to the console and rethrows again.
                            trans.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw;
            }

            return obj;
        }

        /// <summary>
        /// DBに接続しSQLを実行する
        /// </summary>
        /// <param name="query">SqlString</param>
        public void ExecuteNonQuery(string query)
        {
            // There is no try around the reopen. An exception from BeginTransaction or
            // CreateCommand escapes without logging, and only failures inside the inner try are
            // logged.
            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            // The command is created before the transaction, but SQLite binds commands on this
            // connection to the pending transaction. The statement below is therefore part of
            // trans.
            using (SQLiteCommand cmd = conn.CreateCommand())
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                try
                {
                    cmd.CommandText = query;
                    cmd.ExecuteNonQuery();
                    // Commit runs only when ExecuteNonQuery returns normally. Rows changed by the
                    // statement become visible only at this point.
                    trans.Commit();
                    return;
                }
                catch (Exception e)
                {
                    // Undoes the statement's partial effects and logs the exception through
                    // Common.WriteExceptionLog before rethrowing it unchanged.
                    trans.Rollback();
                    Common.WriteExceptionLog(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// DBに接続しSQLを実行する
        /// </summary>
        /// <param name="query">SqlString</param>
        /// <returns>処理件数</returns>
        public int ExecuteQuery(string query)
        {
            // Holds the affected-row count from the single statement below, so the += starts from
            // zero. It is returned only if the commit succeeds.
            int iRet = 0;

            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            using (SQLiteCommand cmd = conn.CreateCommand())
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                try
                {
                    cmd.CommandText = query;
                    // ExecuteNonQuery gives the number of rows changed by INSERT, UPDATE or
                    // DELETE. A statement that changes no rows adds zero.
                    iRet += cmd.ExecuteNonQuery();
                    trans.Commit();
                    return iRet;
                }
                catch (Exception e)
                {
                    trans.Rollback();
                    Common.WriteExceptionLog(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// DBに接続し複数のSQLを実行する
        /// </summary>
        /// <param name="query">Sqlの配列</param>
        /// <returns>処理件数</returns>
        public int ExecuteQueries(string[] query)
        {
            // Sums the affected-row counts of all statements. For example, three statements that
            // change 2, 0 and 5 rows return 7.
            int iRet = 0;

            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            // Holds the text of the statement currently running. When one statement fails, the
            // catch writes that statement to the console.
            string sqlName = "";

            // All statements share one transaction. A failure in any statement rolls back the ones
            // that already ran, so the database sees either the whole array or none of it.
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        // An empty array runs nothing, commits an empty transaction and returns 0.
                        foreach (string sql in query)
                        {
                            cmd.CommandText = sql;
                            // Set before ExecuteNonQuery, so after an exception it names the
                            // failing statement and not the last successful one.
                            sqlName = sql;
                            iRet += cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return iRet;
                    }
                    catch (Exception e)
                    {
                        // Rolls back every statement already run in this array before logging and
                        // rethrowing. No partial count is returned.
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        Console.WriteLine(sqlName);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DBに接続しファイルに記載されたSQLを実行する
        /// </summary>
        /// <param name="queryFile">Sqlが記載されているファイル名</param>
        /// <returns>処理件数</returns>
        public int ExecuteQueries(string queryFile)
        {
            // Counts affected rows across all lines of the file, exactly as the array overload
            // does.
            int iRet = 0;

            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            string sqlName = "";

            // One transaction covers the whole file. A failure on any line rolls back all the
            // lines before it.
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        // StreamReader opens the file with its default encoding detection. A
                        // missing file throws inside the try, so the empty transaction is rolled
                        // back and the exception is logged.
                        using (StreamReader sr = new StreamReader(queryFile))
                        {
                            // Peek returns -1 at end of stream, so the loop runs once for each
                            // remaining line.
                            while (0 <= sr.Peek())
                            {
                                // Each physical line is sent as one command, so a statement must
                                // fit on a single line of the file.
                                cmd.CommandText = sr.ReadLine();
                                iRet += cmd.ExecuteNonQuery();
                            }
                        }

                        trans.Commit();
                        return iRet;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        // In this overload sqlName is never assigned, so this writes an empty
                        // line.
                        Console.WriteLine(sqlName);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataSetの変更内容で DB上の各テーブルを更新する
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="ds"></param>
        public void UpdateDBTable(string sql, DataSet ds)
        {
            // The private Update writers do not check the connection themselves. They rely on this
            // reopen before any of them runs.
            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            // The adapter is built from sql and this connection and is disposed when the method
            // ends. The row writes below use their own commands.
            using (SQLiteDataAdapter adap = new SQLiteDataAdapter(sql, conn))
            {
                try
                {
                    // Tables are written in the order they appear in ds.Tables. Each writer
                    // commits its own transaction before the next table starts.
                    foreach (DataTable dt in ds.Tables)
                    {
                        // Matching ignores case because the name is upper-cased first. A table
                        // whose name matches no case is skipped silently.
                        switch (dt.TableName.ToUpper())
                        {
                            case "PROJECT":
                                UpdateProject(dt);
                                break;
                            case "BUILDING":
                                UpdateBuilding(dt);
                                break;
                            case "BUILDING_COORDINATES":
                                UpdateBuildingCoordinates(dt);
                                break;
                            case "LINE_SOURCE":
                                UpdateLineSource(dt);
                                break;
                            case "LS_COORDINATES":
                                UpdateLsCoordinates(dt);
                                break;
                            case "LS_DETAIL":
                                UpdateLsDetail(dt);
                                break;
                            case "POINT_SOURCE":
                                UpdatePointSource(dt);
                                break;
                            case "PS_DETAIL":
                                UpdatePsDetail(dt);
                                break;
                            case "ST_METEOROLOGY":
                                UpdateStMeteorology(dt);
                                break;
                            case "STM_DATA":
                                UpdateStmData(dt);
                                break;
                            case "LT_METEOROLOGY":
                                UpdateLtMeteorology(dt);
                                break;
                            case "LTM_DATA":
                                UpdateLtmData(dt);
                                break;
                            case "LTM_CLASS":
                                UpdateLtmClass(dt);
                                break;
                            case "RUNNING_PATTERN":
                                UpdateRunningPattern(dt);
                                break;
                            case "RUNNING_RATE":
                                UpdateRunningRate(dt);
                                break;
                            case "SIMULATION":
                                UpdateSimulation(dt);
                                break;
                        }
                    }
                    // Success and failure both return normally from this method. Callers cannot
                    // tell from the return whether every table was written.
                    return;
                }
                catch (Exception ex)
                {
                    // Catches the exception each writer rethrew after rolling back its own table.
                    // Tables already processed stay committed, later tables are not written, and
                    // the error appears only as a dialog.
                    MessageBoxComment.ErrorMessage(ex.Message + ex.StackTrace);
                    return;
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateProject(DataTable dt)
        {
            // Runs every row of the table in one transaction, so a failure on any row rolls back
            // all the row changes for this table.
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        // Rows are written in their order in the table. Their RowState is read but
                        // never reset, because AcceptChanges is not called, so the same DataTable
                        // passed again would repeat the same statements.
                        foreach (DataRow dr in dt.Rows)
                        {
                            // Cleared for each row, so a row that matches no case below, such as
                            // Unchanged or Detached, leaves it empty and is skipped by the length
                            // check.
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                // A deleted row's current values cannot be read, so the key is
                                // taken from its Original version. Only PROJECT_ID identifies the
                                // row.
                                case DataRowState.Deleted:
                                    cmd.CommandText = "DELETE FROM PROJECT WHERE PROJECT_ID = @PID;";
                                    cmd.Parameters.AddWithValue("PID", dr["PROJECT_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME, SELECTED, MAP_WIDTH, MAP_HEIGHT, SCALE_F, DPI, MAP_SCALE, SCALE, X, Y, WIDTH, HEIGHT, MAP_IMAGE, UPDATE_DATE)  VALUES (@PID, @NM, @SL, @MWD, @MHT, @SCF, @DPI, @MSC, @SC, @X, @Y, @WD, @HT, @MIM, @DT)";
                                    // Values are taken by column position, not by name. The
                                    // DataTable's columns must be in the same order as the INSERT
                                    // column list, PROJECT_ID first and UPDATE_DATE at position
                                    // 14.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("NM", dr[1]);
                                    cmd.Parameters.AddWithValue("SL", dr[2]);
                                    cmd.Parameters.AddWithValue("MWD", dr[3]);
                                    cmd.Parameters.AddWithValue("MHT", dr[4]);
                                    cmd.Parameters.AddWithValue("SCF", dr[5]);
                                    cmd.Parameters.AddWithValue("DPI", dr[6]);
                                    cmd.Parameters.AddWithValue("MSC", dr[7]);
                                    cmd.Parameters.AddWithValue("SC", dr[8]);
                                    cmd.Parameters.AddWithValue("X", dr[9]);
                                    cmd.Parameters.AddWithValue("Y", dr[10]);
                                    cmd.Parameters.AddWithValue("WD", dr[11]);
                                    cmd.Parameters.AddWithValue("HT", dr[12]);
                                    cmd.Parameters.AddWithValue("MIM", dr[13]);
                                    cmd.Parameters.AddWithValue("DT", dr[14]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE PROJECT SET PROJECT_NAME = @NM, SELECTED = @SL, MAP_WIDTH = @MWD, MAP_HEIGHT = @MHT, SCALE_F = @SCF, DPI = @DPI, MAP_SCALE = @MSC, SCALE = @SC, X = @X, Y = @Y, WIDTH = @WD, HEIGHT = @HT, MAP_IMAGE = @MIM, UPDATE_DATE = @DT WHERE PROJECT_ID = @PID";
                                    // PROJECT_ID is bound only for the WHERE clause and is not in
                                    // SET, so changing a row's PROJECT_ID updates whichever row
                                    // has the new id.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("NM", dr[1]);
                                    cmd.Parameters.AddWithValue("SL", dr[2]);
                                    cmd.Parameters.AddWithValue("MWD", dr[3]);
                                    cmd.Parameters.AddWithValue("MHT", dr[4]);
                                    cmd.Parameters.AddWithValue("SCF", dr[5]);
                                    cmd.Parameters.AddWithValue("DPI", dr[6]);
                                    cmd.Parameters.AddWithValue("MSC", dr[7]);
                                    cmd.Parameters.AddWithValue("SC", dr[8]);
                                    cmd.Parameters.AddWithValue("X", dr[9]);
                                    cmd.Parameters.AddWithValue("Y", dr[10]);
                                    cmd.Parameters.AddWithValue("WD", dr[11]);
                                    cmd.Parameters.AddWithValue("HT", dr[12]);
                                    cmd.Parameters.AddWithValue("MIM", dr[13]);
                                    cmd.Parameters.AddWithValue("DT", dr[14]);
                                    break;
                            }

                            // Executes only when one of the three cases set a statement. For
                            // example, a table holding one Added, one Unchanged and one Deleted
                            // row runs exactly two statements.
                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        // Reached only after every row ran, so this table's changes become visible
                        // together.
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        // Rolls back all the rows of this table, logs the exception, and rethrows
                        // it to UpdateDBTable, which catches it and shows a dialog.
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateBuilding(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // Deleted BUILDING rows are matched on the pair PROJECT_ID and
                                    // BUILDING_ID from the row's Original values.
                                    cmd.CommandText = "DELETE FROM BUILDING WHERE PROJECT_ID = @PID AND BUILDING_ID = @BID;";
                                    cmd.Parameters.AddWithValue("PID", dr["PROJECT_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("BID", dr["BUILDING_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO BUILDING (PROJECT_ID, BUILDING_ID, BUILDING_NAME, BUILDING_HEIGHT, BUILDING_WIDTH, UPDATE_DATE) VALUES (@PID, @BID, @NM, @HT, @WD, @DT);";
                                    // Positions 0 to 5 must be PROJECT_ID, BUILDING_ID,
                                    // BUILDING_NAME, BUILDING_HEIGHT, BUILDING_WIDTH and
                                    // UPDATE_DATE, in that order, because values are read by
                                    // ordinal.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("BID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("HT", dr[3]);
                                    cmd.Parameters.AddWithValue("WD", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE BUILDING SET BUILDING_NAME = @NM, BUILDING_HEIGHT = @HT, BUILDING_WIDTH = @WD, UPDATE_DATE = @DT WHERE PROJECT_ID = @PID AND BUILDING_ID = @BID;";
                                    // The two key columns are bound from current values, so a row
                                    // whose key columns were edited updates the row with the new
                                    // key, not the original one.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("BID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("HT", dr[3]);
                                    cmd.Parameters.AddWithValue("WD", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateBuildingCoordinates(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // The key here has three parts: BUILDING_ID, BUILDING_SQ and
                                    // CONVERT_F. All three come from the Original version of the
                                    // deleted row.
                                    cmd.CommandText = "DELETE FROM BUILDING_COORDINATES WHERE BUILDING_ID = @BID AND BUILDING_SQ = @SQ AND CONVERT_F = @CF;";
                                    cmd.Parameters.AddWithValue("BID", dr["BUILDING_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("SQ", dr["BUILDING_SQ", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("CF", dr["CONVERT_F", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO BUILDING_COORDINATES (BUILDING_ID, BUILDING_SQ, CONVERT_F, X, Y, UPDATE_DATE) VALUES (@BID, @SQ, @CF, @X, @Y, @DT)";
                                    // Positions 0 to 5 are BUILDING_ID, BUILDING_SQ, CONVERT_F, X,
                                    // Y and UPDATE_DATE. The table has no PROJECT_ID column in
                                    // this statement.
                                    cmd.Parameters.AddWithValue("BID", dr[0]);
                                    cmd.Parameters.AddWithValue("SQ", dr[1]);
                                    cmd.Parameters.AddWithValue("CF", dr[2]);
                                    cmd.Parameters.AddWithValue("X", dr[3]);
                                    cmd.Parameters.AddWithValue("Y", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE BUILDING_COORDINATES SET X = @X, Y = @Y, UPDATE_DATE = @DT WHERE BUILDING_ID = @BID AND BUILDING_SQ = @SQ AND CONVERT_F = @CF;";
                                    // Only X, Y and UPDATE_DATE are changed. The three key columns
                                    // are matched in WHERE using their current values.
                                    cmd.Parameters.AddWithValue("BID", dr[0]);
                                    cmd.Parameters.AddWithValue("SQ", dr[1]);
                                    cmd.Parameters.AddWithValue("CF", dr[2]);
                                    cmd.Parameters.AddWithValue("X", dr[3]);
                                    cmd.Parameters.AddWithValue("Y", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateLineSource(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // Deleted rows are matched on PROJECT_ID and LINE_ID from
                                    // their Original values.
                                    cmd.CommandText = "DELETE FROM LINE_SOURCE WHERE PROJECT_ID = @PID AND LINE_ID = @LID;";
                                    cmd.Parameters.AddWithValue("PID", dr["PROJECT_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("LID", dr["LINE_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO LINE_SOURCE (PROJECT_ID, LINE_ID, LINE_NAME, LINE_WIDTH, UPDATE_DATE) VALUES (@PID, @LID, @NM, @WD, @DT)";
                                    // Positions 0 to 4 map to PROJECT_ID, LINE_ID, LINE_NAME,
                                    // LINE_WIDTH and UPDATE_DATE.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("LID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("WD", dr[3]);
                                    cmd.Parameters.AddWithValue("DT", dr[4]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE LINE_SOURCE SET LINE_NAME = @NM, LINE_WIDTH = @WD, UPDATE_DATE =@DT WHERE PROJECT_ID = @PID AND LINE_ID = @LID;";
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("LID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("WD", dr[3]);
                                    cmd.Parameters.AddWithValue("DT", dr[4]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateLsCoordinates(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // The coordinate rows are keyed by LINE_ID and LINE_SQ only,
                                    // with no project column in the key.
                                    cmd.CommandText = "DELETE FROM LS_COORDINATES WHERE LINE_ID = @LID AND LINE_SQ = @LSQ;";
                                    cmd.Parameters.AddWithValue("LID", dr["LINE_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("LSQ", dr["LINE_SQ", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO LS_COORDINATES (LINE_ID, LINE_SQ, XS, YS, XE, YE, UPDATE_DATE) VALUES (@LID, @LSQ, @XS, @XE, @YS, @YE, @DT);";
                                    // VALUES binds by position against the column list, so @XE
                                    // fills column YS and @YS fills column XE. With dr[3] bound to
                                    // XE and dr[4] bound to YS, column YS still gets dr[3] and
                                    // column XE gets dr[4], the same result as the UPDATE below.
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("LSQ", dr[1]);
                                    cmd.Parameters.AddWithValue("XS", dr[2]);
                                    cmd.Parameters.AddWithValue("XE", dr[3]);
                                    cmd.Parameters.AddWithValue("YS", dr[4]);
                                    cmd.Parameters.AddWithValue("YE", dr[5]);
                                    cmd.Parameters.AddWithValue("DT", dr[6]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE LS_COORDINATES SET XS = @XS, YS = @YS, XE = @XE, YE = @YE, UPDATE_DATE = @DT WHERE LINE_ID = @LID AND LINE_SQ = @LSQ;";
                                    // Here the parameters are matched by name in SET, so
                                    // columns 2 to 5 go to XS, YS, XE and YE respectively.
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("LSQ", dr[1]);
                                    cmd.Parameters.AddWithValue("XS", dr[2]);
                                    cmd.Parameters.AddWithValue("XE", dr[4]);
                                    cmd.Parameters.AddWithValue("YS", dr[3]);
                                    cmd.Parameters.AddWithValue("YE", dr[5]);
                                    cmd.Parameters.AddWithValue("DT", dr[6]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateLsDetail(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // Detail rows are keyed by LINE_ID and CASE_ID, taken from the
                                    // Original version.
                                    cmd.CommandText = "DELETE FROM LS_DETAIL WHERE LINE_ID = @LID AND CASE_ID = @CID;";
                                    cmd.Parameters.AddWithValue("LID", dr["LINE_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("CID", dr["CASE_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO LS_DETAIL (LINE_ID, CASE_ID, VOLUME, UNIT, PATTERN_ID, UPDATE_DATE) VALUES (@LID, @CID, @VL, @UT, @PID, @DT)";
                                    // Positions 0 to 5 are LINE_ID, CASE_ID, VOLUME, UNIT,
                                    // PATTERN_ID and UPDATE_DATE. Here the parameter named PID
                                    // carries PATTERN_ID, not a project id.
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("VL", dr[2]);
                                    cmd.Parameters.AddWithValue("UT", dr[3]);
                                    cmd.Parameters.AddWithValue("PID", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE LS_DETAIL SET VOLUME = @VL, UNIT = @UT, PATTERN_ID = @PID, UPDATE_DATE = @DT WHERE LINE_ID = @LID AND CASE_ID = @CID;";
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("VL", dr[2]);
                                    cmd.Parameters.AddWithValue("UT", dr[3]);
                                    cmd.Parameters.AddWithValue("PID", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdatePointSource(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // Deleted point sources are matched on PROJECT_ID and
                                    // POINT_ID. Here @ID holds the point id and @PID holds the
                                    // project id.
                                    cmd.CommandText = "DELETE FROM POINT_SOURCE WHERE PROJECT_ID = @PID AND POINT_ID = @ID;";
                                    cmd.Parameters.AddWithValue("PID", dr["PROJECT_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("ID", dr["POINT_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO POINT_SOURCE (PROJECT_ID, POINT_ID, POINT_NAME, X, Y, STACK_HEIGHT, ALTITUDE, UPDATE_DATE) VALUES (@PID, @ID, @NM, @X, @Y, @HT, @Z, @DT)";
                                    // Positions 0 to 7 are PROJECT_ID, POINT_ID, POINT_NAME, X, Y,
                                    // STACK_HEIGHT, ALTITUDE and UPDATE_DATE. They are bound as
                                    // @HT for STACK_HEIGHT and @Z for ALTITUDE.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("ID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("X", dr[3]);
                                    cmd.Parameters.AddWithValue("Y", dr[4]);
                                    cmd.Parameters.AddWithValue("HT", dr[5]);
                                    cmd.Parameters.AddWithValue("Z", dr[6]);
                                    cmd.Parameters.AddWithValue("DT", dr[7]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE POINT_SOURCE SET POINT_NAME = @NM, X = @X, Y = @Y, STACK_HEIGHT = @HT, ALTITUDE = @Z, UPDATE_DATE = @DT WHERE PROJECT_ID = @PID AND POINT_ID = @ID;";
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("ID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("X", dr[3]);
                                    cmd.Parameters.AddWithValue("Y", dr[4]);
                                    cmd.Parameters.AddWithValue("HT", dr[5]);
                                    cmd.Parameters.AddWithValue("Z", dr[6]);
                                    cmd.Parameters.AddWithValue("DT", dr[7]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdatePsDetail(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // In this table @PID carries POINT_ID, not PROJECT_ID. The key
                                    // is POINT_ID plus CASE_ID.
                                    cmd.CommandText = "DELETE FROM PS_DETAIL WHERE POINT_ID = @PID AND CASE_ID = @CID;";
                                    cmd.Parameters.AddWithValue("PID", dr["POINT_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("CID", dr["CASE_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO PS_DETAIL (POINT_ID, CASE_ID, VOLUME, UNIT, PATTERN_ID, DOWNWASH_F, PLUMEPUFF_F, SPEED_F, BORE, GAS_TEMP, GAS_SPEED, GAS_VOLUME, DISTRIBUTION, UPDATE_DATE) VALUES (@PID, @CID, @VL, @UT, @PT, @DF, @PF, @SF, @BR, @GT, @GS, @GV, @DS, @DT)";
                                    // The values fill fourteen positions, 0 to 13, in the same
                                    // order as the column list. UPDATE_DATE must be the last
                                    // column of the DataTable.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("VL", dr[2]);
                                    cmd.Parameters.AddWithValue("UT", dr[3]);
                                    cmd.Parameters.AddWithValue("PT", dr[4]);
                                    cmd.Parameters.AddWithValue("DF", dr[5]);
                                    cmd.Parameters.AddWithValue("PF", dr[6]);
                                    cmd.Parameters.AddWithValue("SF", dr[7]);
                                    cmd.Parameters.AddWithValue("BR", dr[8]);
                                    cmd.Parameters.AddWithValue("GT", dr[9]);
                                    cmd.Parameters.AddWithValue("GS", dr[10]);
                                    cmd.Parameters.AddWithValue("GV", dr[11]);
                                    cmd.Parameters.AddWithValue("DS", dr[12]);
                                    cmd.Parameters.AddWithValue("DT", dr[13]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE PS_DETAIL SET VOLUME = @VL, UNIT = @UT, PATTERN_ID = @PT, DOWNWASH_F = @DF, PLUMEPUFF_F = @PF, SPEED_F = @SF, BORE = @BR, GAS_TEMP = @GT, GAS_SPEED = @GS, GAS_VOLUME = @GV, DISTRIBUTION = @DS, UPDATE_DATE = @DT WHERE POINT_ID = @PID AND CASE_ID = @CID;";
                                    // Every non-key column from VOLUME through DISTRIBUTION is
                                    // rewritten from the current row, even if only one of them
                                    // changed.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("VL", dr[2]);
                                    cmd.Parameters.AddWithValue("UT", dr[3]);
                                    cmd.Parameters.AddWithValue("PT", dr[4]);
                                    cmd.Parameters.AddWithValue("DF", dr[5]);
                                    cmd.Parameters.AddWithValue("PF", dr[6]);
                                    cmd.Parameters.AddWithValue("SF", dr[7]);
                                    cmd.Parameters.AddWithValue("BR", dr[8]);
                                    cmd.Parameters.AddWithValue("GT", dr[9]);
                                    cmd.Parameters.AddWithValue("GS", dr[10]);
                                    cmd.Parameters.AddWithValue("GV", dr[11]);
                                    cmd.Parameters.AddWithValue("DS", dr[12]);
                                    cmd.Parameters.AddWithValue("DT", dr[13]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateStMeteorology(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // ST_METEOROLOGY rows are identified by STM_ID alone.
                                    cmd.CommandText = "DELETE FROM ST_METEOROLOGY WHERE STM_ID = @SID;";
                                    cmd.Parameters.AddWithValue("SID", dr["STM_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO ST_METEOROLOGY (STM_ID, STM_NAME, ANEMOMETER_HEIGHT, TIME, COEF, UPDATE_DATE) VALUES (@SID, @NAME, @AHT, @TIME, @COEF, @DT)";
                                    // Positions 0 to 5 are STM_ID, STM_NAME, ANEMOMETER_HEIGHT,
                                    // TIME, COEF and UPDATE_DATE.
                                    cmd.Parameters.AddWithValue("SID", dr[0]);
                                    cmd.Parameters.AddWithValue("NAME", dr[1]);
                                    cmd.Parameters.AddWithValue("AHT", dr[2]);
                                    cmd.Parameters.AddWithValue("TIME", dr[3]);
                                    cmd.Parameters.AddWithValue("COEF", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE ST_METEOROLOGY SET STM_NAME = @NAME, ANEMOMETER_HEIGHT = @AHT, TIME = @TIME, COEF = @COEF, UPDATE_DATE = @DT WHERE STM_ID = @SID;";
                                    cmd.Parameters.AddWithValue("SID", dr[0]);
                                    cmd.Parameters.AddWithValue("NAME", dr[1]);
                                    cmd.Parameters.AddWithValue("AHT", dr[2]);
                                    cmd.Parameters.AddWithValue("TIME", dr[3]);
                                    cmd.Parameters.AddWithValue("COEF", dr[4]);
                                    cmd.Parameters.AddWithValue("DT", dr[5]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateStmData(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // Data rows are keyed by STM_ID and the sequence STM_SQ, bound
                                    // as @SEQ.
                                    cmd.CommandText = "DELETE FROM STM_DATA WHERE STM_ID = @SID AND STM_SQ = @SEQ;";
                                    cmd.Parameters.AddWithValue("SID", dr["STM_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("SEQ", dr["STM_SQ", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO STM_DATA (STM_ID, STM_SQ, WIND_DIRECTION1, WIND_DIRECTION2, WIND_SPEED, STABILITY, RUNNING_RATE, UPDATE_DATE) VALUES (@SID, @SEQ, @WD1, @WD2, @WS, @ST, @RR, @DT)";
                                    // Positions 0 to 7 are STM_ID, STM_SQ, WIND_DIRECTION1,
                                    // WIND_DIRECTION2, WIND_SPEED, STABILITY, RUNNING_RATE and
                                    // UPDATE_DATE.
                                    cmd.Parameters.AddWithValue("SID", dr[0]);
                                    cmd.Parameters.AddWithValue("SEQ", dr[1]);
                                    cmd.Parameters.AddWithValue("WD1", dr[2]);
                                    cmd.Parameters.AddWithValue("WD2", dr[3]);
                                    cmd.Parameters.AddWithValue("WS", dr[4]);
                                    cmd.Parameters.AddWithValue("ST", dr[5]);
                                    cmd.Parameters.AddWithValue("RR", dr[6]);
                                    cmd.Parameters.AddWithValue("DT", dr[7]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE STM_DATA SET WIND_DIRECTION1 = @WD1, WIND_DIRECTION2 = @WD2, WIND_SPEED = @WS, STABILITY = @ST, RUNNING_RATE = @RR, UPDATE_DATE = @DT WHERE STM_ID = @SID AND STM_SQ = @SEQ;";
                                    cmd.Parameters.AddWithValue("SID", dr[0]);
                                    cmd.Parameters.AddWithValue("SEQ", dr[1]);
                                    cmd.Parameters.AddWithValue("WD1", dr[2]);
                                    cmd.Parameters.AddWithValue("WD2", dr[3]);
                                    cmd.Parameters.AddWithValue("WS", dr[4]);
                                    cmd.Parameters.AddWithValue("ST", dr[5]);
                                    cmd.Parameters.AddWithValue("RR", dr[6]);
                                    cmd.Parameters.AddWithValue("DT", dr[7]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateLtMeteorology(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // LT_METEOROLOGY rows are identified by LTM_ID alone.
                                    cmd.CommandText = "DELETE FROM LT_METEOROLOGY WHERE LTM_ID = @LID;";
                                    cmd.Parameters.AddWithValue("LID", dr["LTM_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO LT_METEOROLOGY (LTM_ID, LTM_NAME, STATION_NAME, LATITUDE, LONGITUDE, ANEMOMETER_HEIGHT, DATE_START, DATE_END, COMMENT, SOURCE_TYPE, UPDATE_DATE) VALUES (@LID, @NAME, @SNM, @LAT, @LNG, @AHT, @DTS, @DTE, @CMT, @TYPE, @DATE)";
                                    // Positions 0 to 10 follow the column list. In this table the
                                    // update time is bound as @DATE, while DATE_START and DATE_END
                                    // use @DTS and @DTE.
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("NAME", dr[1]);
                                    cmd.Parameters.AddWithValue("SNM", dr[2]);
                                    cmd.Parameters.AddWithValue("LAT", dr[3]);
                                    cmd.Parameters.AddWithValue("LNG", dr[4]);
                                    cmd.Parameters.AddWithValue("AHT", dr[5]);
                                    cmd.Parameters.AddWithValue("DTS", dr[6]);
                                    cmd.Parameters.AddWithValue("DTE", dr[7]);
                                    cmd.Parameters.AddWithValue("CMT", dr[8]);
                                    cmd.Parameters.AddWithValue("TYPE", dr[9]);
                                    cmd.Parameters.AddWithValue("DATE", dr[10]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE LT_METEOROLOGY SET LTM_NAME = @NAME, STATION_NAME = @SNM, LATITUDE = @LAT, LONGITUDE = @LNG, ANEMOMETER_HEIGHT = @AHT, DATE_START = @DTS, DATE_END = @DTE, COMMENT = @CMT, SOURCE_TYPE = @TYPE, UPDATE_DATE = @DATE WHERE LTM_ID = @LID;";
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("NAME", dr[1]);
                                    cmd.Parameters.AddWithValue("SNM", dr[2]);
                                    cmd.Parameters.AddWithValue("LAT", dr[3]);
                                    cmd.Parameters.AddWithValue("LNG", dr[4]);
                                    cmd.Parameters.AddWithValue("AHT", dr[5]);
                                    cmd.Parameters.AddWithValue("DTS", dr[6]);
                                    cmd.Parameters.AddWithValue("DTE", dr[7]);
                                    cmd.Parameters.AddWithValue("CMT", dr[8]);
                                    cmd.Parameters.AddWithValue("TYPE", dr[9]);
                                    cmd.Parameters.AddWithValue("DATE", dr[10]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateLtmData(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // Each row is keyed by three columns, LTM_ID, DATE and HOUR,
                                    // all taken from the Original version.
                                    cmd.CommandText = "DELETE FROM LTM_DATA WHERE LTM_ID = @LID AND DATE = @DATE AND HOUR = @HOUR;";
                                    cmd.Parameters.AddWithValue("LID", dr["LTM_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("DATE", dr["DATE", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("HOUR", dr["HOUR", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO LTM_DATA (LTM_ID, DATE, HOUR, WIND_DIRECTION, WIND_SPEED, TEMPERATURE, SUNSHINE, SOLAR_RADIATION, DAY_CLASS, HOUR_CLASS, STABILITY, UPDATE_DATE) VALUES (@LID, @DATE, @HOUR, @WD, @WS, @TEMP, @SS, @SR, @DC, @HC, @ST, @UPDT);";
                                    // In this table @DATE binds the DATE key column, and the
                                    // update time uses @UPDT. Positions 0 to 11 follow the column
                                    // list.
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("DATE", dr[1]);
                                    cmd.Parameters.AddWithValue("HOUR", dr[2]);
                                    cmd.Parameters.AddWithValue("WD", dr[3]);
                                    cmd.Parameters.AddWithValue("WS", dr[4]);
                                    cmd.Parameters.AddWithValue("TEMP", dr[5]);
                                    cmd.Parameters.AddWithValue("SS", dr[6]);
                                    cmd.Parameters.AddWithValue("SR", dr[7]);
                                    cmd.Parameters.AddWithValue("DC", dr[8]);
                                    cmd.Parameters.AddWithValue("HC", dr[9]);
                                    cmd.Parameters.AddWithValue("ST", dr[10]);
                                    cmd.Parameters.AddWithValue("UPDT", dr[11]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE LTM_DATA SET WIND_DIRECTION = @WD, WIND_SPEED = @WS, TEMPERATURE = @TEMP, SUNSHINE = @SS, SOLAR_RADIATION = @SR, DAY_CLASS = @DC, HOUR_CLASS = @HC, STABILITY = @ST, UPDATE_DATE = @UPDT WHERE LTM_ID = @LID AND DATE = @DATE AND HOUR = @HOUR;";
                                    // DATE and HOUR are bound from current values and used only in
                                    // WHERE, so they locate the row but are never changed by this
                                    // statement.
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("DATE", dr[1]);
                                    cmd.Parameters.AddWithValue("HOUR", dr[2]);
                                    cmd.Parameters.AddWithValue("WD", dr[3]);
                                    cmd.Parameters.AddWithValue("WS", dr[4]);
                                    cmd.Parameters.AddWithValue("TEMP", dr[5]);
                                    cmd.Parameters.AddWithValue("SS", dr[6]);
                                    cmd.Parameters.AddWithValue("SR", dr[7]);
                                    cmd.Parameters.AddWithValue("DC", dr[8]);
                                    cmd.Parameters.AddWithValue("HC", dr[9]);
                                    cmd.Parameters.AddWithValue("ST", dr[10]);
                                    cmd.Parameters.AddWithValue("UPDT", dr[11]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateLtmClass(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // LTM_CLASS rows are keyed by LTM_ID and CLASS_ID.
                                    cmd.CommandText = "DELETE FROM LTM_CLASS WHERE LTM_ID = @LID AND CLASS_ID = @CID;";
                                    cmd.Parameters.AddWithValue("LID", dr["LTM_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("CID", dr["CLASS_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO LTM_CLASS (LTM_ID, CLASS_ID, START_DATE, START_HOUR, UPDATE_DATE) VALUES (@LID, @CID, @STD, @STH, @UPDT);";
                                    // Positions 0 to 4 are LTM_ID, CLASS_ID, START_DATE,
                                    // START_HOUR and UPDATE_DATE.
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("STD", dr[2]);
                                    cmd.Parameters.AddWithValue("STH", dr[3]);
                                    cmd.Parameters.AddWithValue("UPDT", dr[4]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE LTM_CLASS SET START_DATE = @STD, START_HOUR = @STH, UPDATE_DATE = @UPDT WHERE LTM_ID = @LID AND CLASS_ID = @CID;";
                                    cmd.Parameters.AddWithValue("LID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("STD", dr[2]);
                                    cmd.Parameters.AddWithValue("STH", dr[3]);
                                    cmd.Parameters.AddWithValue("UPDT", dr[4]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateRunningPattern(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // RUNNING_PATTERN rows are identified by PATTERN_ID alone.
                                    cmd.CommandText = "DELETE FROM RUNNING_PATTERN WHERE PATTERN_ID = @PID;";
                                    cmd.Parameters.AddWithValue("PID", dr["PATTERN_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO RUNNING_PATTERN (PATTERN_ID, PATTERN_NAME, HOLIDAY_F, MON_F, TUE_F, WED_F, THU_F, FRI_F, SAT_F, SUN_F, UPDATE_DATE) VALUES (@PID, @NAME, @HOLF, @MONF, @TUEF, @WEDF, @THUF, @FRIF, @SATF, @SUNF, @DATE)";
                                    // Positions 0 to 10 are PATTERN_ID, PATTERN_NAME, HOLIDAY_F,
                                    // the seven weekday flags from Monday to Sunday, and
                                    // UPDATE_DATE.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("NAME", dr[1]);
                                    cmd.Parameters.AddWithValue("HOLF", dr[2]);
                                    cmd.Parameters.AddWithValue("MONF", dr[3]);
                                    cmd.Parameters.AddWithValue("TUEF", dr[4]);
                                    cmd.Parameters.AddWithValue("WEDF", dr[5]);
                                    cmd.Parameters.AddWithValue("THUF", dr[6]);
                                    cmd.Parameters.AddWithValue("FRIF", dr[7]);
                                    cmd.Parameters.AddWithValue("SATF", dr[8]);
                                    cmd.Parameters.AddWithValue("SUNF", dr[9]);
                                    cmd.Parameters.AddWithValue("DATE", dr[10]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE RUNNING_PATTERN SET PATTERN_NAME = @NAME, HOLIDAY_F = @HOLF, MON_F = @MONF, TUE_F = @TUEF, WED_F = @WEDF, THU_F = @THUF, FRI_F = @FRIF, SAT_F = @SATF, SUN_F = @SUNF, UPDATE_DATE = @DATE WHERE PATTERN_ID = @PID;";
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("NAME", dr[1]);
                                    cmd.Parameters.AddWithValue("HOLF", dr[2]);
                                    cmd.Parameters.AddWithValue("MONF", dr[3]);
                                    cmd.Parameters.AddWithValue("TUEF", dr[4]);
                                    cmd.Parameters.AddWithValue("WEDF", dr[5]);
                                    cmd.Parameters.AddWithValue("THUF", dr[6]);
                                    cmd.Parameters.AddWithValue("FRIF", dr[7]);
                                    cmd.Parameters.AddWithValue("SATF", dr[8]);
                                    cmd.Parameters.AddWithValue("SUNF", dr[9]);
                                    cmd.Parameters.AddWithValue("DATE", dr[10]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateRunningRate(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // Rate rows are keyed by PATTERN_ID and MONTH.
                                    cmd.CommandText = "DELETE FROM RUNNING_RATE WHERE PATTERN_ID = @PID AND MONTH = @MON;";
                                    cmd.Parameters.AddWithValue("PID", dr["PATTERN_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("MON", dr["MONTH", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO RUNNING_RATE (PATTERN_ID, MONTH, RATE, UPDATE_DATE) VALUES (@PID, @MON, @RATE, @DATE)";
                                    // Only four positions are read: PATTERN_ID, MONTH, RATE and
                                    // UPDATE_DATE.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("MON", dr[1]);
                                    cmd.Parameters.AddWithValue("RATE", dr[2]);
                                    cmd.Parameters.AddWithValue("DATE", dr[3]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE RUNNING_RATE SET RATE = @RATE, UPDATE_DATE = @DATE WHERE PATTERN_ID = @PID AND MONTH = @MON;";
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("MON", dr[1]);
                                    cmd.Parameters.AddWithValue("RATE", dr[2]);
                                    cmd.Parameters.AddWithValue("DATE", dr[3]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// DataTable 更新
        /// </summary>
        /// <param name="dt"></param>
        private void UpdateSimulation(DataTable dt)
        {
            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        foreach (DataRow dr in dt.Rows)
                        {
                            cmd.CommandText = "";

                            switch (dr.RowState)
                            {
                                case DataRowState.Deleted:
                                    // SIMULATION rows are keyed by PROJECT_ID and CASE_ID.
                                    cmd.CommandText = "DELETE FROM SIMULATION WHERE PROJECT_ID = @PID AND CASE_ID = @CID;";
                                    cmd.Parameters.AddWithValue("PID", dr["PROJECT_ID", DataRowVersion.Original]);
                                    cmd.Parameters.AddWithValue("CID", dr["CASE_ID", DataRowVersion.Original]);
                                    break;
                                case DataRowState.Added:
                                    //レコードの追加
                                    cmd.CommandText = "INSERT INTO SIMULATION (PROJECT_ID, CASE_ID, CASE_NAME, TERM_F, CHEMICAL_NAME, MOLAR_WEIGHT, ASPECT_F, DMC, SETTING_HASH, RESULT_HASH, UPDATE_DATE) VALUES (@PID, @CID, @NM, @TF, @CNM, @MW, @AF, @DMC, @SH, @RH, @DT)";
                                    // Positions 0 to 10 are PROJECT_ID, CASE_ID, CASE_NAME,
                                    // TERM_F, CHEMICAL_NAME, MOLAR_WEIGHT, ASPECT_F, DMC,
                                    // SETTING_HASH, RESULT_HASH and UPDATE_DATE.
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("TF", dr[3]);
                                    cmd.Parameters.AddWithValue("CNM", dr[4]);
                                    cmd.Parameters.AddWithValue("MW", dr[5]);
                                    cmd.Parameters.AddWithValue("AF", dr[6]);
                                    cmd.Parameters.AddWithValue("DMC", dr[7]);
                                    cmd.Parameters.AddWithValue("SH", dr[8]);
                                    cmd.Parameters.AddWithValue("RH", dr[9]);
                                    cmd.Parameters.AddWithValue("DT", dr[10]);
                                    break;
                                case DataRowState.Modified:
                                    //変更後の値
                                    cmd.CommandText = "UPDATE SIMULATION SET CASE_NAME = @NM, TERM_F = @TF, CHEMICAL_NAME = @CNM, MOLAR_WEIGHT = @MW, ASPECT_F = @AF, DMC = @DMC, SETTING_HASH = @SH, RESULT_HASH = @RH, UPDATE_DATE = @DT WHERE PROJECT_ID = @PID AND CASE_ID = @CID";
                                    cmd.Parameters.AddWithValue("PID", dr[0]);
                                    cmd.Parameters.AddWithValue("CID", dr[1]);
                                    cmd.Parameters.AddWithValue("NM", dr[2]);
                                    cmd.Parameters.AddWithValue("TF", dr[3]);
                                    cmd.Parameters.AddWithValue("CNM", dr[4]);
                                    cmd.Parameters.AddWithValue("MW", dr[5]);
                                    cmd.Parameters.AddWithValue("AF", dr[6]);
                                    cmd.Parameters.AddWithValue("DMC", dr[7]);
                                    cmd.Parameters.AddWithValue("SH", dr[8]);
                                    cmd.Parameters.AddWithValue("RH", dr[9]);
                                    cmd.Parameters.AddWithValue("DT", dr[10]);
                                    break;
                            }

                            if (0 < cmd.CommandText.Length) cmd.ExecuteNonQuery();
                        }
                        trans.Commit();
                        return;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// MapData更新
        /// </summary>
        /// <param name="md"></param>
        /// <returns></returns>
        public int UpdateProjectTable(MapData md)
        {
            // UPDATE_DATE is computed by SQLite as local time when the statement runs, so no
            // timestamp parameter is bound. PROJECT_NAME and SELECTED are not touched.
            string sql = "UPDATE PROJECT SET MAP_WIDTH = @M_WIDTH,MAP_HEIGHT = @M_HEIGHT,SCALE_F = @SCALE_F,DPI = @DPI,MAP_SCALE = @M_SCALE,SCALE = @SCALE,X = @X,Y = @Y,WIDTH = @WIDTH,HEIGHT = @HEIGHT,MAP_IMAGE = @M_IMAGE,UPDATE_DATE = datetime('now', 'localtime') WHERE PROJECT_ID = @PID;";

            // The row to update comes from the stored setting for the selected project, not from a
            // method argument. The MapData values are always written to that project.
            int projectId = Convert.ToInt32(Common.ReadSettingValue(SettingItem.SelectedProjectID, null));
            int iRet = 0;

            // Reopens through Open when needed, as the other public methods do, before starting
            // the transaction.
            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            using (SQLiteTransaction trans = conn.BeginTransaction())
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        cmd.CommandText = sql;
                        cmd.Parameters.AddWithValue("M_WIDTH", md.MapWidth);
                        cmd.Parameters.AddWithValue("M_HEIGHT", md.MapHeight);
                        cmd.Parameters.AddWithValue("SCALE_F", md.Scale_F);
                        cmd.Parameters.AddWithValue("DPI", md.Dpi);
                        cmd.Parameters.AddWithValue("M_SCALE", md.MapScale);
                        cmd.Parameters.AddWithValue("SCALE", md.Scale);
                        cmd.Parameters.AddWithValue("X", md.X);
                        cmd.Parameters.AddWithValue("Y", md.Y);
                        cmd.Parameters.AddWithValue("WIDTH", md.Width);
                        cmd.Parameters.AddWithValue("HEIGHT", md.Height);
                        cmd.Parameters.AddWithValue("M_IMAGE", md.MapImage);
                        // Forces the image parameter to the binary type, so the byte value is
                        // stored as a BLOB whatever type AddWithValue inferred.
                        cmd.Parameters["M_IMAGE"].DbType = System.Data.DbType.Binary;
                        cmd.Parameters.AddWithValue("PID", projectId);

                        // The return is the number of rows changed. It is 0 when no PROJECT row
                        // has the stored id, and that still commits without error.
                        iRet = cmd.ExecuteNonQuery();

                        trans.Commit();
                        return iRet;
                    }
                    catch (Exception e)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// 空き領域を解放する
        /// </summary>
        /// <param name="showMessage"></param>
        public void Optimization(bool showMessage = true)
        {
            // Only a null connection string stops the method here. An empty one goes on to the
            // path check below.
            if (_connectionString == null) return;

            long befBytes, aftBytes;

            // The file to measure is found from a freshly built connection string, not from
            // _connectionString. An empty result ends the method without VACUUM.
            string path = Common.CreateDBConnectionString("", false);
            if (path.Length == 0) return;

            // Keeps the first semicolon-separated part and removes the Data Source prefix. For
            // example, "Data Source=app.db;Version=3" becomes "app.db".
            path = path.Split(';')[0].Replace("Data Source=", "");

            FileInfo fi = new FileInfo(path);
            // Size before VACUUM, or 0 when the file does not exist.
            befBytes = fi.Exists ? fi.Length : 0;

            // VACUUM, the progress form and the size report all happen only when the file exists.
            // Otherwise the method returns with no message.
            if (File.Exists(path.Trim()))
            {
                using (WaitProgressForm progressForm = new WaitProgressForm("データベースを最適化しています..."))
                {
                    bool done = false;

                    //非同期処理の開始
                    progressForm.Show();

                    // VACUUM runs on a thread-pool task while this thread stays free to repaint
                    // the form. The task uses the shared conn, so nothing else should use the
                    // connection until it ends.
                    Task taskA = Task.Factory.StartNew(() =>
                    {
                        // A closed or broken connection is reopened on the worker thread, which
                        // replaces conn with a new object through Open.
                        if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

                        using (SQLiteCommand cmd = conn.CreateCommand())
                        {
                            try
                            {
                                // VACUUM rebuilds the database file to free unused pages. It runs
                                // as a plain command with no transaction, because SQLite rejects
                                // VACUUM inside one.
                                cmd.CommandText = "VACUUM;";
                                cmd.ExecuteNonQuery();
                                return;
                            }
                            catch (Exception e)
                            {
                                Common.WriteExceptionLog(e);
                                throw;
                            }
                        }
                    });
                    // The continuation runs whether the task succeeds or throws, so done is always
                    // set and the loop below ends.
                    taskA.ContinueWith(t =>
                    {
                        done = true;
                    });
                    // Repaints the form repeatedly until the continuation sets done. This thread
                    // processes no other messages meanwhile.
                    while (!done)
                    {
                        progressForm.Refresh();
                    }
                    // Wait rethrows any VACUUM failure wrapped in an AggregateException, which
                    // leaves the method before the size report.
                    taskA.Wait();
                }

                // FileInfo caches its data, so Refresh is needed for Length to show the size after
                // VACUUM.
                fi.Refresh();
                aftBytes = fi.Length;

                if (showMessage)
                {
                    StringBuilder msg = new StringBuilder("データベースファイルの空き容量を解放しました。" + "\r\n");

                    string after, unit, befor;
                    // The variable named after receives the formatted size before VACUUM, and
                    // befor receives the size after it. The unit out-value is overwritten by the
                    // second call.
                    after = Common.FormatByteValue(befBytes, out unit);
                    msg.AppendFormat("ファイルサイズ：{0} [{1}] → ", after, unit);

                    befor = Common.FormatByteValue(aftBytes, out unit);
                    msg.AppendFormat("{0} [{1}]", befor, unit);

                    //圧縮率の計算
                    double rate = Convert.ToDouble(befor) / Convert.ToDouble(after) * 100;
                    // The rate above parses the two formatted strings back to numbers, so it
                    // compares them in their own units. For example, "2.0" after and "4.0" before
                    // give 2.0 / 4.0 * 100 = 50.0, shown as "(50.0%)".
                    msg.AppendFormat("({0:F1}%)\r\n", rate);

                    MessageBoxComment.InformationMessage(msg.ToString());
                }
            }
        }

        /// <summary>
        /// SQLで取得した結果をCSVファイルに出力する
        /// </summary>
        /// <param name="path"></param>
        /// <param name="sql"></param>
        public void Select2Csv(String path, string sql)
        {
            // The reopen is outside the try. Both the reopen and the query rethrow to the caller
            // without logging.
            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            try
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // A new builder is made for each row. Every field is written with a
                            // leading comma, and the first comma is cut off before the row is
                            // written.
                            StringBuilder csv = new StringBuilder();
                            for (int i = 0; i < dr.FieldCount; i++)
                            {
                                // Values are written through ToString with no quoting or escaping.
                                // DBNull becomes an empty string, so a row of 1, "abc" and NULL
                                // gives the line "1,abc,".
                                csv.AppendFormat(",{0}", dr[i].ToString());
                            }
                            // Appends one line for each row and creates the file if it is absent,
                            // so rows from an earlier call stay in it. A query with no rows leaves
                            // the file untouched.
                            File.AppendAllText(path, csv.ToString().Substring(1) + "\r\n");
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 結果ファイルの保存
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="caseID">ケースID</param>
        /// <param name="files">バイト</param>
        public void UpdateResultFile(int projectID, int caseID, byte[] files)
        {
            // Reopens through Open when needed. There is no explicit transaction, so the statement
            // below commits on its own.
            if (conn.State == ConnectionState.Closed || conn.State == ConnectionState.Broken) Open();

            try
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    // INSERT OR REPLACE makes SQLite delete any row that conflicts on a unique key
                    // before inserting. Saving again for the same project and case then replaces
                    // the stored bytes rather than failing.
                    cmd.CommandText = "INSERT OR REPLACE INTO RESULT_FILE (PROJECT_ID, CASE_ID, FILE) VALUES (@PID, @CID, @BYTE);";
                    cmd.Parameters.AddWithValue("PID", projectID);
                    cmd.Parameters.AddWithValue("CID", caseID);
                    cmd.Parameters.AddWithValue("BYTE", files);
                    // The byte array is bound as is, so one call stores all of files in the FILE
                    // column of a single row.
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                throw;
            }
        }

    }
}
