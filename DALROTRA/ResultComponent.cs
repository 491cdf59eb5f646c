/*
 * Reads calculation inputs and results from the SQLite database into DataSets and writes result
 * changes back. Every read goes through Select, which runs a set of named queries on one
 * connection and loads each into a DataTable named after its key. Select then merges them into a
 * caller's DataSet or a new one, so wrappers can collect several tables into one set. Lists of IDs
 * become numbered parameters via InIDs. SubmitChangeResult turns each changed row into a
 * parameterized INSERT, UPDATE or DELETE, keyed by resultKeys, inside one transaction. The Insert
 * helpers only build INSERT text for the caller to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 計算・結果で使うデータの取得と結果の保存
    /// （各テーブルはDB上のテーブル名で DataSet に格納する）
    /// </summary>
    public static class ResultComponent
    {
        /// <summary>
        /// 結果テーブルの主キー（更新・削除の条件）
        /// </summary>
        private static readonly Dictionary<string, string[]> resultKeys = new Dictionary<string, string[]>
        {
            { "RESULT", new[] { "CASE_ID", "RESULT_ID", "SOURCE_TYPE", "SOURCE_ID" } },
            { "RESULT_DATA", new[] { "CASE_ID", "RESULT_ID", "SOURCE_TYPE", "SOURCE_ID", "RECEPTOR_ID", "RECEPTOR_SQ" } },
            { "DRAWING_INFO", new[] { "CASE_ID", "RESULT_ID" } },
        };

        /// <summary>
        /// クエリ（キー：テーブル名）をパラメータ付きで実行し、結果をテーブル名付きの DataSet で返す
        /// （DbSQLite.SelectData と同じく DataTable.Load で読み、ds にマージする）
        /// </summary>
        /// <param name="queries">キー：テーブル名、値：SQL</param>
        /// <param name="ds">結果をマージする DataSet（null：新規）</param>
        /// <param name="namedValues">パラメータ名と値を交互に並べたもの（"@ID", 1, …）</param>
        internal static DataSet Select(Dictionary<string, string> queries, DataSet ds = null, params object[] namedValues)
        {
            // Loading into a separate set and then merging lets callers pass an existing DataSet
            // and gather tables from several calls into it. Nothing is merged unless every query
            // loads.
            DataSet result = new DataSet();
            using (SQLiteConnection conn = new SQLiteConnection(Common.CreateDBConnectionString()))
            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                conn.Open();
                // namedValues must alternate name and value: "@C", 5, "@R", 2 binds @C to 5 and @R
                // to 2.
                for (int i = 0; i < namedValues.Length; i += 2)
                {
                    // All parameters are bound once and stay on the command for every query in the
                    // loop, so each query can use any of them.
                    cmd.Parameters.AddWithValue((string)namedValues[i], namedValues[i + 1]);
                }
                foreach (KeyValuePair<string, string> query in queries)
                {
                    // One command is reused, with its text swapped and one reader open at a time.
                    cmd.CommandText = query.Value;
                    DataTable dt = new DataTable(query.Key);
                    using (SQLiteDataReader dr = cmd.ExecuteReader())
                    {
                        dt.Load(dr);
                    }
                    result.Tables.Add(dt);
                }
            }
            ds = ds ?? new DataSet();
            // When ds is given, the same instance is returned after the merge, so the ref
            // overloads can ignore the return value.
            ds.Merge(result);
            return ds;
        }

        /// <summary>
        /// ID一覧の条件「IN (@R0,@R1,…)」（空の一覧は -1 のみで該当なし）。パラメータ名と値を namedValues に追加する
        /// </summary>
        private static string InIDs(string name, int[] ids, List<object> namedValues)
        {
            // An empty list becomes a single -1, used as an ID that matches nothing, so the SQL
            // never contains an empty IN ().
            if (ids.Length == 0) ids = new[] { -1 };
            for (int i = 0; i < ids.Length; i++)
            {
                namedValues.Add(name + i);
                namedValues.Add(ids[i]);
            }
            // Example: name @R and IDs {3, 7} add @R0 = 3 and @R1 = 7 and return IN (@R0,@R1).
            return "IN (" + string.Join(",", ids.Select((id, i) => name + i)) + ")";
        }

        /// <summary>
        /// 計算条件（SIMULATION・S_PARAMETER）の取得
        /// </summary>
        public static DataSet GetSimulation(int caseID)
        {
            DataSet ds = new DataSet();
            // Delegates to the ref overload and discards its success flag.
            GetSimulation(ref ds, caseID);
            return ds;
        }

        /// <summary>
        /// 計算条件（SIMULATION・S_PARAMETER）の取得
        /// </summary>
        /// <returns>取得できたか</returns>
        public static bool GetSimulation(ref DataSet ds, int caseID)
        {
            return SimulationDetailComponent.GetSimulation(ref ds, caseID);
        }

        /// <summary>
        /// 全計算条件（SIMULATION・S_PARAMETER）の取得
        /// </summary>
        public static void GetSimulation(ref DataSet ds)
        {
            Select(new Dictionary<string, string>
            {
                { "SIMULATION", "SELECT * FROM SIMULATION ORDER BY CASE_ID" },
                { "S_PARAMETER", "SELECT * FROM S_PARAMETER ORDER BY CASE_ID" },
            }, ds);
        }

        /// <summary>
        /// 点煙源（POINT_SOURCE・PS_DETAIL・PARTICLE_INFO）の取得
        /// </summary>
        public static DataSet GetPointSource()
        {
            DataSet ds = new DataSet();
            GetPointSource(ref ds);
            return ds;
        }

        /// <summary>
        /// 点煙源（POINT_SOURCE・PS_DETAIL・PARTICLE_INFO）の取得
        /// </summary>
        /// <returns>取得できたか</returns>
        public static bool GetPointSource(ref DataSet ds)
        {
            try
            {
                Select(new Dictionary<string, string>
                {
                    { "POINT_SOURCE", "SELECT * FROM POINT_SOURCE ORDER BY POINT_ID" },
                    { "PS_DETAIL", "SELECT * FROM PS_DETAIL ORDER BY POINT_ID, CASE_ID" },
                    { "PARTICLE_INFO", "SELECT * FROM PARTICLE_INFO ORDER BY POINT_ID, CASE_ID, PS_LOW" },
                }, ds);
                // True means all three queries loaded. Because Select merges only after every
                // query succeeds, a failure leaves ds as it was, logs the error and returns false.
                return true;
            }
            catch (Exception ex)
            {
                Common.WriteExceptionLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 線煙源（LINE_SOURCE・LS_COORDINATES・LS_DETAIL）の取得
        /// </summary>
        public static DataSet GetLineSource()
        {
            DataSet ds = new DataSet();
            GetLineSource(ref ds);
            return ds;
        }

        /// <summary>
        /// 線煙源（LINE_SOURCE・LS_COORDINATES・LS_DETAIL）の取得
        /// </summary>
        /// <returns>取得できたか</returns>
        public static bool GetLineSource(ref DataSet ds)
        {
            try
            {
                Select(new Dictionary<string, string>
                {
                    { "LINE_SOURCE", "SELECT * FROM LINE_SOURCE ORDER BY LINE_ID" },
                    { "LS_COORDINATES", "SELECT * FROM LS_COORDINATES ORDER BY LINE_ID, LINE_SQ" },
                    { "LS_DETAIL", "SELECT * FROM LS_DETAIL ORDER BY LINE_ID, CASE_ID" },
                }, ds);
                return true;
            }
            catch (Exception ex)
            {
                // Same failure handling as GetPointSource: log, return false, and leave ds
                // untouched.
                Common.WriteExceptionLog(ex);
                return false;
            }
        }

        /// <summary>
        /// 建屋（BUILDING・BUILDING_COORDINATES）の取得
        /// </summary>
        /// <param name="buildingID">建屋ID（-1：全て）</param>
        /// <param name="all">座標も取得する</param>
        public static DataSet GetBuilding(int buildingID, bool all)
        {
            // With -1 the WHERE clause is dropped, and the @ID parameter bound below is simply not
            // referenced.
            string where = buildingID == -1 ? "" : " WHERE BUILDING_ID = @ID";
            var q = new Dictionary<string, string> { { "BUILDING", "SELECT * FROM BUILDING" + where + " ORDER BY BUILDING_ID" } };
            // The coordinate query reuses the same filter, so the vertices belong to the building
            // rows returned.
            if (all) q.Add("BUILDING_COORDINATES", "SELECT * FROM BUILDING_COORDINATES" + where + " ORDER BY BUILDING_ID, BUILDING_SQ");
            return Select(q, null, "@ID", buildingID);
        }

        /// <summary>
        /// 計算点（RECEPTOR・RECEPTOR_COORDINATES）の取得
        /// </summary>
        /// <param name="receptorIDs">計算点ID（-1のみ：スキーマのみ）</param>
        /// <param name="all">座標も取得する</param>
        public static DataSet GetReceptor(int[] receptorIDs, bool all)
        {
            List<object> values = new List<object>();
            // The same IN list filters both tables, and its parameters are collected in values for
            // Select.
            string where = " WHERE RECEPTOR_ID " + InIDs("@R", receptorIDs, values);
            var q = new Dictionary<string, string> { { "RECEPTOR", "SELECT * FROM RECEPTOR" + where + " ORDER BY RECEPTOR_ID" } };
            if (all) q.Add("RECEPTOR_COORDINATES", "SELECT * FROM RECEPTOR_COORDINATES" + where + " ORDER BY RECEPTOR_ID, RECEPTOR_SQ");
            return Select(q, null, values.ToArray());
        }

        /// <summary>
        /// ケースの計算結果（RESULT・RESULT_DATA）の取得
        /// </summary>
        /// <param name="caseID">ケースID（-1：スキーマのみ）</param>
        /// <param name="all">結果データも取得する</param>
        public static DataSet GetResult(int caseID, bool all)
        {
            // A case ID of -1 returns tables that still carry the columns.
            var q = new Dictionary<string, string> { { "RESULT", "SELECT * FROM RESULT WHERE CASE_ID = @C ORDER BY RESULT_ID, SOURCE_TYPE, SOURCE_ID" } };
            // RESULT_DATA has no ORDER BY, so its row order is whatever SQLite returns.
            if (all) q.Add("RESULT_DATA", "SELECT * FROM RESULT_DATA WHERE CASE_ID = @C");
            return Select(q, null, "@C", caseID);
        }

        /// <summary>
        /// 一つの計算結果（RESULT・RESULT_DATA・DRAWING_INFO）の取得
        /// </summary>
        public static DataSet GetResult(int caseID, int resultID)
        {
            string where = " WHERE CASE_ID = @C AND RESULT_ID = @R";
            // All three tables share the case and result filter; DRAWING_INFO is not ordered.
            return Select(new Dictionary<string, string>
            {
                { "RESULT", "SELECT * FROM RESULT" + where + " ORDER BY SOURCE_TYPE, SOURCE_ID" },
                { "RESULT_DATA", "SELECT * FROM RESULT_DATA" + where + " ORDER BY SOURCE_TYPE, SOURCE_ID, RECEPTOR_ID, RECEPTOR_SQ" },
                { "DRAWING_INFO", "SELECT * FROM DRAWING_INFO" + where },
            }, null, "@C", caseID, "@R", resultID);
        }

        /// <summary>
        /// 単位（UNIT）の取得
        /// </summary>
        public static DataSet GetUnit()
        {
            return Select(new Dictionary<string, string> { { "UNIT", "SELECT * FROM UNIT ORDER BY UNIT_ID" } });
        }

        /// <summary>
        /// 稼働パターン（RUNNING_PATTERN・RUNNING_RATE・HOLIDAY）の取得
        /// </summary>
        /// <param name="patternID">パターンID（-1：全て）</param>
        public static DataSet GetRunningPattern(int patternID)
        {
            // As in GetBuilding, -1 drops the filter and leaves @ID unused.
            string where = patternID == -1 ? "" : " WHERE PATTERN_ID = @ID";
            return Select(new Dictionary<string, string>
            {
                { "RUNNING_PATTERN", "SELECT * FROM RUNNING_PATTERN" + where + " ORDER BY PATTERN_ID" },
                { "RUNNING_RATE", "SELECT * FROM RUNNING_RATE" + where + " ORDER BY PATTERN_ID, MONTH" },
                { "HOLIDAY", "SELECT * FROM HOLIDAY" + where + " ORDER BY PATTERN_ID" },
            }, null, "@ID", patternID);
        }

        /// <summary>
        /// 短期気象データ（ST_METEOROLOGY・STM_DATA）の取得
        /// </summary>
        public static DataSet GetSTMeteorology(int stmID, bool all)
        {
            var q = new Dictionary<string, string> { { "ST_METEOROLOGY", "SELECT * FROM ST_METEOROLOGY WHERE STM_ID = @ID" } };
            if (all) q.Add("STM_DATA", "SELECT * FROM STM_DATA WHERE STM_ID = @ID ORDER BY STM_SQ");
            return Select(q, null, "@ID", stmID);
        }

        /// <summary>
        /// 長期気象データ（LT_METEOROLOGY・LTM_DATA・LTM_CLASS）の取得
        /// </summary>
        public static DataSet GetLTMeteorology(int ltmID, bool all)
        {
            var q = new Dictionary<string, string> { { "LT_METEOROLOGY", "SELECT * FROM LT_METEOROLOGY WHERE LTM_ID = @ID" } };
            if (all)
            {
                q.Add("LTM_DATA", "SELECT * FROM LTM_DATA WHERE LTM_ID = @ID ORDER BY DATE, HOUR");
                q.Add("LTM_CLASS", "SELECT * FROM LTM_CLASS WHERE LTM_ID = @ID ORDER BY CLASS_ID");
            }
            return Select(q, null, "@ID", ltmID);
        }

        /// <summary>
        /// ケースの結果出力フォルダ（結果フォルダ\プロジェクト名\ケース名）。無ければ作成する
        /// </summary>
        public static string GetCasePath(int projectID, int caseID)
        {
            // Both parameters are bound up front, so the one command can run the project query and
            // then the case query.
            using (SQLiteConnection conn = new SQLiteConnection(Common.CreateDBConnectionString()))
            using (SQLiteCommand cmd = new SQLiteCommand("SELECT PROJECT_NAME FROM PROJECT WHERE PROJECT_ID = @P", conn))
            {
                conn.Open();
                cmd.Parameters.AddWithValue("@P", projectID);
                cmd.Parameters.AddWithValue("@C", caseID);
                // ExecuteScalar returns the first column of the first row, and the two names
                // become nested folder names under the result folder.
                string project = cmd.ExecuteScalar().ToString();
                cmd.CommandText = "SELECT CASE_NAME FROM SIMULATION WHERE CASE_ID = @C";
                string caseName = cmd.ExecuteScalar().ToString();
                string path = Path.Combine(Common.ReadSettingValue(SettingItem.ResultFolder).ToString(), project, caseName);
                // CreateDirectory does nothing when the folder already exists, so repeated calls
                // return the same path.
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// 計算リストの出力（計算時にケースのフォルダに作られた計算リストを、関連付けられたプログラムで開く）
        /// </summary>
        /// <param name="caseName">計算ケース名</param>
        /// <param name="resultName">計算結果名</param>
        /// <param name="sourceName">計算リスト出力に指定した発生源（""：発生源の種類ごと）</param>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="caseID">計算ケースID</param>
        /// <param name="projectName">プロジェクト名</param>
        public static void ResultOutput(string caseName, string resultName, string sourceName, int projectID, int caseID, string projectName)
        {
            // 計算結果名に「_」があれば、その後ろが発生源の種類
            int index = resultName.IndexOf('_');
            // Only the first underscore splits: A_全点源 gives 全点源, and A_B_C gives B_C.
            if (index != -1)
            {
                sourceName = resultName.Substring(index + 1);
            }
            else if ("".Equals(sourceName))
            {
                // Point and line sources are counted among the case's S_PARAMETER rows whose ITEM
                // names each source table.
                DataTable dtParSim = GetSimulation(caseID).Tables["S_PARAMETER"];
                int intP = dtParSim.Select("ITEM = 'POINT_SOURCE'").Length;
                int intL = dtParSim.Select("ITEM = 'LINE_SOURCE'").Length;
                if (intP == 0 && intL == 0)
                {
                    MessageBoxComment.ErrorMessage("発生源が指定されていません。");
                    return;
                }
                // With only one type present it is chosen directly; with none, the method has
                // already returned.
                sourceName = intP == 0 ? "全線源" : "全点源";
                if (intP != 0 && intL != 0)
                {
                    using (FormResultOutputSelect dlg = new FormResultOutputSelect())
                    {
                        DialogResult answer = dlg.ShowDialog();
                        if (answer == DialogResult.Cancel)
                        {
                            return;
                        }
                        // Yes picks all point sources, and any other answer except Cancel picks
                        // all line sources.
                        sourceName = answer == DialogResult.Yes ? "全点源" : "全線源";
                    }
                }
            }

            try
            {
                // The shell opens the list with its associated program. For case C and source 全点源
                // the file is C_全点源_計算リスト.txt under result folder, project, C.
                Process.Start(Path.Combine(Common.ReadSettingValue(SettingItem.ResultFolder).ToString(), projectName, caseName, caseName + "_" + sourceName + "_計算リスト.txt"));
            }
            catch (Exception ex)
            {
                // A missing file or failed launch is shown to the user instead of propagating.
                MessageBoxComment.ErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// 計算点ごとの発生源別結果の合計（発生源合計の行は除く）
        /// </summary>
        /// <returns>計算点番号ごとの RECEPTOR_SQ・CONCENTRATION・DEPOSION_VOLUME・VALIDATION_AREA</returns>
        public static List<Hashtable> SumConcentration(int caseID, int[] resultIDs, int receptorID)
        {
            // values starts with the case and receptor parameters, and InIDs appends one parameter
            // per result ID.
            List<object> values = new List<object> { "@C", caseID, "@RC", receptorID };
            // Text-typed values are cast before summing, and the sums are grouped per RECEPTOR_SQ
            // across all the chosen results.
            string sql = "SELECT RECEPTOR_SQ, SUM(CAST(CONCENTRATION AS DOUBLE)) AS CONCENTRATION, SUM(CAST(DEPOSION_VOLUME AS DOUBLE)) AS DEPOSION_VOLUME, " +
                "SUM(CAST(VALIDATION_AREA AS INTEGER)) AS VALIDATION_AREA FROM RESULT_DATA WHERE CASE_ID = @C AND RESULT_ID " + InIDs("@R", resultIDs, values) + " AND RECEPTOR_ID = @RC AND SOURCE_TYPE <> 0 " +
                "GROUP BY RECEPTOR_SQ ORDER BY RECEPTOR_SQ";
            List<Hashtable> list = new List<Hashtable>();
            // The single query is named Table and read back by index.
            foreach (DataRow row in Select(new Dictionary<string, string> { { "Table", sql } }, null, values.ToArray()).Tables[0].Rows)
            {
                Hashtable ht = new Hashtable();
                // Each row becomes a Hashtable keyed by column name, for example CONCENTRATION.
                foreach (DataColumn c in row.Table.Columns) ht[c.ColumnName] = row[c];
                list.Add(ht);
            }
            return list;
        }

        /// <summary>
        /// 計算結果（RESULT・RESULT_DATA・DRAWING_INFO）の追加・変更・削除を保存する
        /// </summary>
        public static void SubmitChangeResult(DataSet ds)
        {
            using (SQLiteConnection conn = new SQLiteConnection(Common.CreateDBConnectionString()))
            {
                conn.Open();
                using (SQLiteTransaction trans = conn.BeginTransaction())
                {
                    try
                    {
                        // Tables are written per resultKeys entry, each with its own key columns;
                        // a table missing from ds is skipped.
                        foreach (var key in resultKeys)
                        {
                            DataTable dt = ds.Tables[key.Key];
                            if (dt == null) continue;
                            foreach (DataRow row in dt.Rows)
                            {
                                SubmitRow(conn, key.Key, key.Value, row);
                            }
                        }
                        // Commit runs only after every row has been written, so a failure leaves
                        // the database unchanged.
                        trans.Commit();
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();
                        Common.WriteExceptionLog(ex);
                        // The exception is rethrown after rollback and logging, so AcceptChanges
                        // is skipped and the DataSet keeps its pending changes.
                        throw;
                    }
                }
            }
            // AcceptChanges marks added and modified rows unchanged and drops deleted ones, so a
            // second call does not write them again.
            ds.AcceptChanges();
        }

        /// <summary>
        /// 1行分の変更をパラメータ付きSQLで反映する
        /// </summary>
        private static void SubmitRow(SQLiteConnection conn, string table, string[] keys, DataRow row)
        {
            // Unchanged rows need no SQL, and detached rows are not part of the table.
            if (row.RowState == DataRowState.Unchanged || row.RowState == DataRowState.Detached) return;

            using (SQLiteCommand cmd = conn.CreateCommand())
            {
                // Column names are upper-cased once, then used both in the SQL and to spot
                // UPDATE_DATE.
                List<string> columns = row.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToUpper()).ToList();
                if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                {
                    for (int i = 0; i < columns.Count; i++)
                    {
                        // UPDATE_DATE is always replaced by the current time as text, so the
                        // stored value marks the save rather than the row's own value.
                        object value = columns[i] == "UPDATE_DATE" ? DateTime.Now.ToString() : row[i];
                        // Booleans are stored as 1 or 0, and parameters are numbered by column
                        // position: @C0, @C1 and so on.
                        cmd.Parameters.AddWithValue("@C" + i, value is bool ? ((bool)value ? 1 : 0) : value);
                    }
                }
                // IS is used instead of = so that a NULL key still matches in SQLite. For RESULT
                // this gives CASE_ID IS @K0 AND RESULT_ID IS @K1 AND SOURCE_TYPE IS @K2 AND
                // SOURCE_ID IS @K3.
                string where = string.Join(" AND ", keys.Select((k, i) => k + " IS @K" + i));
                for (int i = 0; i < keys.Length; i++)
                {
                    // Modified and deleted rows are found by their original key values, so a row
                    // whose key changed still reaches the stored row. Added rows have only current
                    // values, and a deleted row's current values cannot be read.
                    DataRowVersion version = row.RowState == DataRowState.Added ? DataRowVersion.Current : DataRowVersion.Original;
                    // Key parameters are bound for inserts too, although the INSERT text does not
                    // use them.
                    cmd.Parameters.AddWithValue("@K" + i, row[keys[i], version]);
                }

                switch (row.RowState)
                {
                    case DataRowState.Added:
                        // Inserts write every column in table order.
                        cmd.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, string.Join(",", columns), string.Join(",", columns.Select((c, i) => "@C" + i)));
                        break;
                    case DataRowState.Modified:
                        // Updates set every column, keys included, not only the changed ones.
                        cmd.CommandText = string.Format("UPDATE {0} SET {1} WHERE {2}", table, string.Join(",", columns.Select((c, i) => c + " = @C" + i)), where);
                        break;
                    default:
                        // Only deleted rows reach this branch, and they bind only the key
                        // parameters.
                        cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1}", table, where);
                        break;
                }
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>点煙源の登録SQL</summary>
        public static string InsertPointSource(DataRow row)
        {
            // Builds SQL text only; nothing is executed here.
            return InsertQuery("POINT_SOURCE", row);
        }

        /// <summary>点煙源詳細の登録SQL</summary>
        public static string InsertPsDetail(DataRow row)
        {
            return InsertQuery("PS_DETAIL", row);
        }

        /// <summary>粒子情報の登録SQL</summary>
        public static string InsertParticleInfo(DataRow row)
        {
            return InsertQuery("PARTICLE_INFO", row);
        }

        /// <summary>線煙源の登録SQL</summary>
        public static string InsertLineSource(DataRow row)
        {
            return InsertQuery("LINE_SOURCE", row);
        }

        /// <summary>線煙源詳細の登録SQL</summary>
        public static string InsertLSDetail(DataRow row)
        {
            return InsertQuery("LS_DETAIL", row);
        }

        /// <summary>線煙源座標の登録SQL</summary>
        public static string InsertLSCoordinate(DataRow row)
        {
            return InsertQuery("LS_COORDINATES", row);
        }

        /// <summary>
        /// 行の全列を登録するINSERT文（文字列は引用符をエスケープ、数値は不変カルチャ、更新日は現在日時）
        /// </summary>
        private static string InsertQuery(string table, DataRow row)
        {
            StringBuilder names = new StringBuilder();
            StringBuilder values = new StringBuilder();
            foreach (DataColumn c in row.Table.Columns)
            {
                // UPDATE_DATE becomes the current time as a string, which the string branch below
                // quotes.
                object v = c.ColumnName.ToUpper() == "UPDATE_DATE" ? DateTime.Now.ToString() : row[c];
                string text;
                // Example: null becomes NULL, true becomes 1, the text it's becomes 'it''s', and
                // the double 1.5 becomes 1.5 whatever the current culture's decimal separator.
                if (v == null || v == DBNull.Value) text = "NULL";
                else if (v is bool) text = (bool)v ? "1" : "0";
                else if (v is string) text = "'" + ((string)v).Replace("'", "''") + "'";
                else if (v is IFormattable) text = ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
                else text = "'" + v.ToString().Replace("'", "''") + "'";
                names.Append(",").Append(c.ColumnName);
                values.Append(",").Append(text);
            }
            // Every name and value was prefixed with a comma, so ToString(1, Length - 1) drops the
            // leading one.
            return string.Format("INSERT INTO {0} ({1}) VALUES ({2});", table, names.ToString(1, names.Length - 1), values.ToString(1, values.Length - 1));
        }
    }
}
