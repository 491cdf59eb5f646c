/*
 * A Windows Forms dialog that imports data from an older SQL Server Compact database file into a
 * freshly built SQLite database, then copies the result over the configured working database.
 * ConvertButton_Click checks the chosen path, disables the form and calls CovertSqlCe2SQLite. That
 * method copies the source into the work folder, builds new.db from the master SQL script,
 * upgrades the copied old file, and copies a fixed list of tables inside one SQLite transaction,
 * using FetchProject for PROJECT and FetchData for the rest. The static ID fields carry
 * comma-joined keys from parent tables into the WHERE clauses of later child tables, so the order
 * in which tables are processed matters. After trimming and cleanup statements the transaction
 * commits, new.db replaces the working database and the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlServerCe;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    public class DBConverterForm : Form
    {
        #region 定数

        /// <summary>
        /// Password placed into the connection string for the copied old database; it is used both
        /// for the upgrade and for reading.
        /// </summary>
        private const string PASSWORD = "<db-password>";

        #endregion

        #region コンポーネント

        /// <summary>
        /// Container for designer components, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button ConvertButton;
        private System.Windows.Forms.TextBox oldDBTextBox;
        private System.Windows.Forms.Button ExitButton;
        private System.Windows.Forms.Button FromButton;
        private Label label1;
        private Label label2;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private Label label3;
        
        #endregion

        /// <summary>
        /// Comma-separated key lists such as "3,7", set by FetchProject and FetchData after each
        /// parent table is read and pasted into IN (...) filters for its child tables. Every import
        /// resets them to "", and an empty list makes FetchData skip the dependent tables.
        /// </summary>
        private static string _projectID = null;
        private static string _caseID = null;
        private static string _buildingID = null;
        private static string _pointID = null;
        private static string _lineID = null;
        private static string _stmID = null;
        private static string _ltmID = null;
        private static string _receptorID = null;
        private static string _resultID = null;

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DBConverterForm()
        {
            InitializeComponent();

            // フォント
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            // Runs after InitializeComponent so the configured font name replaces the font the
            // designer code assigns.
            this.Font = new Font(fontName, 9F);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 変換元ファイル（参照ボタン） 
        /// </summary>
        private void FromButton_Click(object sender, EventArgs e)
        {
            // Assigns a new dialog to both dlg and the openFileDialog field, so each click shows a
            // fresh dialog that is disposed when the block ends.
            using (OpenFileDialog dlg = openFileDialog = new OpenFileDialog())
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Only fills the text box; the import itself starts from ConvertButton_Click,
                    // which reads the path back from here.
                    oldDBTextBox.Text = openFileDialog.FileName;
                }
            }
        }

        /// <summary>
        /// 取り込み
        /// </summary>
        private void ConvertButton_Click(System.Object sender, System.EventArgs e)
        {
            // Whitespace around the path is ignored; an empty or missing file is reported and
            // nothing is copied or created.
            string oldPath = oldDBTextBox.Text.Trim();
            if (oldPath.Length == 0)
            {
                MessageBoxComment.ErrorMessage("変換するMETI-LIS ver.3.0.2ファイルを指定してください。");
                return;
            }
            if (File.Exists(oldPath) == false)
            {
                MessageBoxComment.ErrorMessage("指定された変換元ファイルは存在しません。");
                return;
            }

            // The import runs on the UI thread, so the wait cursor and the label refreshes are the
            // only feedback during the work.
            Cursor.Current = Cursors.WaitCursor;

            // A SqlCeException from upgrading or reading the old file is shown as an invalid or
            // damaged file message, and any other exception shows its own message. Both are
            // handled here, so the form stays open after a failure.
            try
            {
                // Disabling the form stops a second click or Exit during the import; the finally
                // block re-enables it on every path.
                this.FindForm().Enabled = false;

                CovertSqlCe2SQLite(oldPath);
            }
            catch (SqlCeException)
            {
                MessageBoxComment.ErrorMessage("ご指定のファイルはMETI-LIS 3.0.2のデータベースファイルでは無いか、ファイルが壊れている可能性があります。\r\n\r\n処理できませんでした。");
            }
            catch (Exception ex)
            {
                MessageBoxComment.ErrorMessage(ex.Message);
            }
            finally
            {
                // On success the form has already been re-enabled and closed inside
                // CovertSqlCe2SQLite, and this still runs afterwards.
                this.FindForm().Enabled = true;

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Builds new.db in the folder of the configured database and fills it from a copy of
        /// oldPath. The working database is overwritten only after the transaction commits, so any
        /// exception before that leaves it untouched and propagates to ConvertButton_Click.
        /// </summary>
        private void CovertSqlCe2SQLite(string oldPath)
        { 
            // データベース情報（従来版3.x）
            string dbPath3x = Common.ReadSettings().DbPath;

            Common.ClearTmpFolder();

            // 旧版3.0.2用フォルダ
            string workPath = Path.GetDirectoryName(dbPath3x);

            // 旧版をtempにコピー
            string oldDbPath = Path.Combine(workPath, "old.db");
            // Working on a copy means the upgrade and reads change old.db, never the file the user
            // picked; overwrite replaces a copy left by an earlier run.
            File.Copy(oldPath, oldDbPath, true);

            // 現行版3.4のマスター（作業用データベースと同じSQLから作成する）
            string masterPath = Path.Combine(workPath, "master.db");
            // File.Delete does not throw when the file is absent; removing the old file makes
            // master.db come only from the SQL script.
            File.Delete(masterPath);
            // Creates master.db and runs the master SQL file from the configured read-only folder
            // against it, giving the current empty schema plus whatever rows that script inserts.
            using (IDatabase db = Common.GetDbInstance(Common.CreateDBConnectionString(masterPath, true), false))
            {
                db.ExecuteQueries(Path.Combine(Common.ReadSettingValue(SettingItem.ReadOnlyFolder).ToString(), Program.MasterSqlFile));
            }

            // 変換登録用
            string newDbPath = Path.Combine(workPath, "new.db");
            // Rows are written into a copy, so master.db keeps the script's result as it was
            // built.
            File.Copy(masterPath, newDbPath, true);

            string connString = Common.CreateDBConnectionString(newDbPath, false);

            // 旧版3.0.2用データベース接続文字列
            string oldConnString = string.Format("Data Source = '{0}'; Password = '{1}'; Max Database Size = 4000",
                oldDbPath, PASSWORD);


            try
            {
                using (var engi = new SqlCeEngine(oldConnString))
                {
                    {
                        // Upgrades the copied file in place before any connection opens it; a file
                        // that is not a valid old database fails here with a SqlCeException.
                        engi.Upgrade();  //3.5用にバージョンアップ
                    }
                }

                using (SQLiteConnection con1 = new SQLiteConnection(connString))
                using (SqlCeConnection con2 = new SqlCeConnection(oldConnString))
                {
                    con1.Open();
                    con2.Open();

                    // All table copies and cleanup statements share this transaction; any
                    // exception rolls back everything written to new.db and is rethrown.
                    using (SQLiteTransaction dbTran = con1.BeginTransaction())
                    {
                        try
                        {

                            //-------------------------------------
                            //  旧版のテーブル名
                            //-------------------------------------

                            var tableNames = new Dictionary<string, string>();

                            // Keys are table names used in both databases; values are the progress
                            // labels. The order of additions matters because the loop relies on
                            // each parent table (PROJECT, SIMULATION, BUILDING, POINT_SOURCE,
                            // LINE_SOURCE, ST_METEOROLOGY, LT_METEOROLOGY, RECEPTOR) being
                            // processed before the tables filtered by its IDs.
                            tableNames.Add("PROJECT", "プロジェクト");
                            tableNames.Add("SIMULATION", "計算ケース");
                            tableNames.Add("S_PARAMETER", "計算パラメータ");
                            tableNames.Add("DRAWING_INFO", "描画情報");

                            tableNames.Add("BUILDING", "建屋");
                            tableNames.Add("BUILDING_COORDINATES", "建屋座標");

                            tableNames.Add("POINT_SOURCE", "点源");
                            tableNames.Add("PARTICLE_INFO", "計算対象物質");
                            tableNames.Add("PS_DETAIL", "点源詳細");

                            tableNames.Add("LINE_SOURCE", "線源");
                            tableNames.Add("LS_COORDINATES", "線源座標");
                            tableNames.Add("LS_DETAIL", "線源詳細");

                            tableNames.Add("ST_METEOROLOGY", "短期気象");
                            tableNames.Add("STATION_INDEX", "気象観測局");
                            tableNames.Add("STM_DATA", "短期気象データ");

                            tableNames.Add("LT_METEOROLOGY", "長期気象");
                            tableNames.Add("LTM_DATA", "長期気象データ");
                            tableNames.Add("LTM_CLASS", "長期気象クラス");

                            tableNames.Add("RECEPTOR", "計算点");
                            tableNames.Add("RECEPTOR_COORDINATES", "計算点座標");

                            tableNames.Add("RESULT", "計算結果");
                            tableNames.Add("RESULT_DATA", "計算結果詳細");

                            tableNames.Add("RUNNING_PATTERN", "稼働パターン");
                            tableNames.Add("RUNNING_RATE", "稼働パターン数値");

                            tableNames.Add("HOLIDAY", "休日の設定");

                            tableNames.Add("CHEMICAL_SUBSTANCE", "計算対象物質詳細");


                            // 前回の取り込みで得たIDをクリア
                            _projectID = _caseID = _buildingID = _pointID = _lineID = _stmID = _ltmID = _receptorID = _resultID = "";

                            // Two extra steps follow the 26 tables, the adjustment and the
                            // completion, so maxCnt is 28; the first table shows 1*100/28 = 3.6%
                            // and the last step shows 100.0%.
                            int maxCnt = tableNames.Count + 2;
                            int cnt = 0;
                            foreach (var key in tableNames.Keys)
                            {
                                cnt++;
                                // The label is updated before the table is copied, so it names the
                                // table currently in progress.
                                UpdateLabelText(maxCnt, cnt, tableNames[key]);

                                // PROJECT has its own routine because its image column is
                                // re-encoded and its IDs feed every project-level filter.
                                switch (key)
                                {
                                    case "PROJECT":
                                        FetchProject(con1, con2);
                                        break;
                                    case "UNIT":
                                    case "RANDOM":
                                    case "TABLE_SCHEMA":
                                        break;
                                    default:
                                        if (key == "LTM_DATA"){
                                            Console.WriteLine("");
                                        }
                                        FetchData(con1, con2, key);
                                        break;
                                }
                            }

                            cnt++;
                            UpdateLabelText(maxCnt, cnt, "調整");

                            var sqlList = new List<string>();

                            // The adjustment step strips surrounding spaces from the copied text
                            // columns listed below.
                            sqlList.Add("UPDATE HOLIDAY SET DATE = trim(DATE)");

                            sqlList.Add("UPDATE LT_METEOROLOGY SET LATITUDE = trim(LATITUDE), LONGITUDE = trim(LONGITUDE)");

                            sqlList.Add("UPDATE RUNNING_RATE SET RATE = trim(RATE)");

                            sqlList.Add("UPDATE S_PARAMETER SET ITEM = trim(ITEM), VALUE = trim(VALUE)");

                            sqlList.Add("UPDATE STM_DATA SET WIND_DIRECTION1 = trim(WIND_DIRECTION1)");

                            sqlList.Add("UPDATE SIMULATION SET SETTING_HASH = trim(SETTING_HASH), RESULT_HASH = trim(RESULT_HASH)");
                            
                            // These statements remove parameter rows whose ITEM names a point
                            // source, line source, building or receptor but whose VALUE matches no
                            // copied ID, so no parameter points at a missing row.
                            sqlList.Add(@"DELETE FROM S_PARAMETER WHERE VALUE NOT IN (SELECT POINT_ID FROM POINT_SOURCE) AND ITEM = 'POINT_SOURCE'");

                            sqlList.Add(@"DELETE FROM S_PARAMETER WHERE VALUE NOT IN (SELECT LINE_ID FROM LINE_SOURCE) AND ITEM = 'LINE_SOURCE'");

                            sqlList.Add(@"DELETE FROM S_PARAMETER WHERE VALUE NOT IN (SELECT BUILDING_ID FROM BUILDING) AND ITEM = 'BUILDING'");

                            sqlList.Add(@"DELETE FROM S_PARAMETER WHERE VALUE NOT IN (SELECT RECEPTOR_ID FROM RECEPTOR) AND ITEM = 'RECEPTOR'");


                            using (var cmd = con1.CreateCommand())
                            {
                                // The statements run in list order before Commit, and any failure
                                // goes to the rollback below.
                                foreach(var sql in sqlList)
                                {
                                    cmd.CommandText = sql;
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            // Commits only after every table and every adjustment has succeeded.
                            dbTran.Commit();

                            cnt++;
                            UpdateLabelText(maxCnt, cnt, "読み込み終了");

                            // 変換した完成品は戻す
                            MessageBoxComment.InformationMessage("データの取り込みが終了しました。");
                            
                            // Overwrites the working database with the converted file, which
                            // discards its current contents, as label3 warns; this happens only
                            // after the commit and the message.
                            File.Copy(newDbPath, dbPath3x, true);

                            // 画面を閉じる（Mono は無効なフォームを閉じないため、有効に戻してから閉じる）
                            FindForm().Enabled = true;
                            FindForm().Close();
                        }
                        catch
                        {
                            // Rollback keeps new.db free of partial data; rethrowing lets
                            // ConvertButton_Click report the error.
                            dbTran.Rollback();
                            throw;
                        }
                    } //dbTran
                }

            } //try
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Shows a percentage computed as cnt*100/all with one decimal, e.g. cnt 14 of all 28 gives
        /// 50.0%. The black color replaces the red the designer gives the warning text.
        /// </summary>
        private void UpdateLabelText(int all, int cnt, string message)
        {
            //プログレスバー表現
            double par = (Convert.ToDouble(cnt) * 100) / Convert.ToDouble(all);
            

            label3.ForeColor = Color.Black;
            label3.Text = string.Format("処理中［{0}, {1:F1}%］", message, par);

            // A forced repaint is needed because the import blocks the UI thread, so the label
            // would otherwise not redraw until the end.
            this.Refresh();
        }

        /// <summary>
        /// Copies every PROJECT row from the old database into the SQLite table, re-encoding each
        /// map image as JPEG, and stores the project IDs in _projectID for the tables that follow.
        /// </summary>
        private static void FetchProject(SQLiteConnection con1, SqlCeConnection con2)
        {
            #region 変換

            var pName = "PROJECT";

            var sql = string.Format("SELECT * FROM {0}", pName);

            #region 現データの取り出し

            DataSet ds = new DataSet();

            // Fill with no table name creates a table called "Table" holding the SQLite column
            // layout and primary key; new rows are built against it.
            using (SQLiteCommand cmd1 = con1.CreateCommand())
            {
                cmd1.CommandText = sql;

                using (SQLiteDataAdapter adp = new SQLiteDataAdapter(cmd1.CommandText, con1))
                {
                    adp.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    adp.Fill(ds);
                }
            }

            #endregion

            // The old rows are read under the table name pName, so they are looked up by that name
            // below and not as "Table".
            DataSet ds2 = new DataSet();
            using (SqlCeCommand cmd2 = con2.CreateCommand())
            {
                cmd2.CommandText = sql;
                using (SqlCeDataAdapter adp2 = new SqlCeDataAdapter(cmd2.CommandText, con2))
                {
                    adp2.FillSchema(ds2, SchemaType.Source, pName);
                    adp2.Fill(ds2, pName);
                }
            }

            //Projectを編集
            var f = "";
            // f gains ",id" per row, e.g. IDs 3 and 7 give ",3,7", and Substring(1) later turns it
            // into "3,7".
            foreach (DataRow dr in ds2.Tables[pName].Rows)
            {
                f += "," + dr["PROJECT_ID"].ToString();
                var mapImage = new byte[0];

                //コンバート
                if (dr["MAP_IMAGE"].Equals(DBNull.Value) == false)
                {
                    // The stored bytes are decoded into an Image and saved again as JPEG; when the
                    // column is DBNull, mapImage stays empty and the target column is left unset.
                    byte[] bufferV3_0 = (byte[])dr["MAP_IMAGE"];  //v3.0
                    System.Drawing.ImageConverter c = new System.Drawing.ImageConverter();
                    Image im = (System.Drawing.Image)c.ConvertFrom(bufferV3_0);

                    // ImageからBinaryに変換
                    using (MemoryStream ms = new MemoryStream())
                    {
                        im.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                        mapImage = ms.ToArray();
                    }
                };

                DataRow row = ds.Tables["Table"].NewRow();
                for (int i = 0; i < ds.Tables["Table"].Columns.Count; i++)
                {
                    // Column index 13 is treated as MAP_IMAGE, and every other value is copied by
                    // position, so both PROJECT schemas must list their columns in the same order.
                    if (i == 13)//MAP_IMAGE
                    {
                        if (mapImage.Length > 0)
                        {
                            row[i] = mapImage;
                        }
                    }
                    else
                    {
                        row[i] = dr[i];
                    }
                }

                ds.Tables["Table"].Rows.Add(row);
            }

            // Only when at least one project was read; otherwise _projectID stays "" and all
            // project-level tables are skipped.
            if (0 < f.Length)
            {
                _projectID = f.ToString().Substring(1);

                // Existing target rows are loaded with their keys, the new rows are merged in so a
                // matching primary key merges into the existing row instead of adding a duplicate,
                // and Update writes the result through commands generated by the builder.
                using (var dbAdapter = new SQLiteDataAdapter(sql, con1))
                {
                    try
                    {
                        dbAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                        using (var builder = new SQLiteCommandBuilder(dbAdapter))
                        {
                            var exsitDs = new DataSet();
                            dbAdapter.Fill(exsitDs);

                            exsitDs.Merge(ds);

                            dbAdapter.Update(exsitDs);
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

            }
            #endregion
        } //func

        /// <summary>
        /// Copies one table from the old database into SQLite, choosing a row filter by table name
        /// and, for parent tables, recording their IDs for later child tables.
        /// </summary>
        private static void FetchData(SQLiteConnection con1, SqlCeConnection con2, string tableName)
        {
            #region 変換

            string sql;
            string sqlBase = "SELECT * FROM {0}{1}";

            switch (tableName)
            {
                case "RUNNING_PATTERN":
                case "RUNNING_RATE":
                    // Pattern 1 is never copied, and for chemical substances only rows flagged
                    // USER_DEFINE = 1 are copied, so only these subsets are merged into what
                    // new.db already holds.
                    sql = string.Format(sqlBase, tableName," WHERE PATTERN_ID != 1"); 
                    break;

                case "CHEMICAL_SUBSTANCE":
                    sql = string.Format(sqlBase, tableName, " WHERE USER_DEFINE = 1");
                    break;

                case "SIMULATION":
                case "BUILDING":
                case "POINT_SOURCE":
                case "LINE_SOURCE":
                case "RECEPTOR":
                    // An empty parent list means no matching rows, and returning here also avoids
                    // building an empty IN () clause.
                    if (_projectID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE PROJECT_ID IN ({0})", _projectID));
                    break;

                case "S_PARAMETER":
                case "DRAWING_INFO":
                case "RESULT":
                case "RESULT_DATA":
                    if (_caseID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE CASE_ID IN ({0})", _caseID));
                    break;

                case "BUILDING_COORDINATES":
                    if (_buildingID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE BUILDING_ID IN ({0})", _buildingID));
                    break;

                case "PARTICLE_INFO":
                case "PS_DETAIL":   
                    if (_pointID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE POINT_ID IN ({0})", _pointID));
                    break;

                case "LS_COORDINATES":
                case "LS_DETAIL":
                    if (_lineID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE LINE_ID IN ({0})", _lineID));
                    break;

                case "STM_DATA":
                    if (_stmID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE STM_ID IN ({0})", _stmID));
                    break;

                case "LTM_DATA":
                case "LTM_CLASS":
                    if (_ltmID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE LTM_ID IN ({0})", _ltmID));
                    break;

                case "RECEPTOR_COORDINATES":
                    if (_receptorID.Length == 0) return;
                    sql = string.Format(sqlBase, tableName, string.Format(" WHERE RECEPTOR_ID IN ({0})", _receptorID));
                    break;

                // ST_METEOROLOGY, STATION_INDEX, LT_METEOROLOGY and HOLIDAY reach this branch and
                // are copied without a filter.
                default:
                    sql = string.Format(sqlBase, tableName, "");
                    break;
            }

            #region 現データの取り出し

            // The same SQL text runs against both databases, so every filter column must exist in
            // both schemas; the SQLite result supplies the target layout and key.
            DataSet ds = new DataSet();

            using (SQLiteCommand cmd1 = con1.CreateCommand())
            {
                cmd1.CommandText = sql;

                using (SQLiteDataAdapter adp = new SQLiteDataAdapter(cmd1.CommandText, con1))
                {
                    adp.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                    adp.Fill(ds);
                }
            }

            #endregion

            DataSet ds2 = new DataSet();
            using (SqlCeCommand cmd2 = con2.CreateCommand())
            {
                cmd2.CommandText = sql;
                using (SqlCeDataAdapter adp2 = new SqlCeDataAdapter(cmd2.CommandText, con2))
                {
                    adp2.FillSchema(ds2, SchemaType.Source, tableName);
                    adp2.Fill(ds2, tableName);
                }
            }

            // Collects ",id" for the parent tables named in the switch below; other tables leave f
            // empty.
            var f = new StringBuilder();
            foreach (DataRow dr in ds2.Tables[tableName].Rows)
            {
                switch (tableName)
                {
                        case "SIMULATION":
                            f.AppendFormat(",{0}", dr["CASE_ID"]);
                            break;
                        case "BUILDING":
                            f.AppendFormat(",{0}", dr["BUILDING_ID"]);
                            break;
                        case "POINT_SOURCE":
                            f.AppendFormat(",{0}", dr["POINT_ID"]);
                            break;
                        case "LINE_SOURCE":
                            f.AppendFormat(",{0}", dr["LINE_ID"]);
                            break;
                        case "ST_METEOROLOGY":
                            f.AppendFormat(",{0}", dr["STM_ID"]);
                            break;
                        case "LT_METEOROLOGY":
                            f.AppendFormat(",{0}", dr["LTM_ID"]);
                            break;
                        case "RECEPTOR":
                            f.AppendFormat(",{0}", dr["RECEPTOR_ID"]);
                            break;
                }
                
                // Values are copied by column position, so the old and new tables must have their
                // columns in the same order.
                DataRow row = ds.Tables["Table"].NewRow();
                for (int i = 0; i < ds.Tables["Table"].Columns.Count; i++)
                {
                    row[i] = dr[i];
                }

                ds.Tables["Table"].Rows.Add(row);
            }
            switch (tableName)
            {
                case "SIMULATION":
                    // A length above 1 means at least one ID follows the leading comma, e.g. ",12"
                    // becomes "12"; otherwise the list is set to "".
                    _caseID = 1 < (f.ToString().Length) ? f.ToString().Substring(1) : "";
                    break;
                case "BUILDING":
                    _buildingID = 1 < (f.ToString().Length) ? f.ToString().Substring(1) : "";
                    break;
                case "POINT_SOURCE":
                    _pointID = 1 < (f.ToString().Length) ? f.ToString().Substring(1) : "";
                    break;
                case "LINE_SOURCE":
                    _lineID = 1 < (f.ToString().Length) ? f.ToString().Substring(1) : "";
                    break;
                case "ST_METEOROLOGY":
                    _stmID = 1 < (f.ToString().Length) ? f.ToString().Substring(1) : "";
                    break;
                case "LT_METEOROLOGY":
                    _ltmID = 1 < (f.ToString().Length) ? f.ToString().Substring(1) : "";
                    break;
                case "RECEPTOR":
                    _receptorID = 1 < (f.ToString().Length) ? f.ToString().Substring(1) : "";
                    break;
            }
            #region 登録

            // Same load, merge by primary key and Update sequence as in FetchProject, run inside
            // the caller's open transaction.
            using (SQLiteDataAdapter dbAdapter = new SQLiteDataAdapter(sql, con1))
            {
                try
                {
                    dbAdapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                    using (var builder = new SQLiteCommandBuilder(dbAdapter))
                    {
                        var exsitDs = new DataSet();
                        dbAdapter.Fill(exsitDs);

                        exsitDs.Merge(ds);

                        dbAdapter.Update(exsitDs);
                    };
                }
                catch (Exception)
                {
                    throw;
                }
            }

            #endregion

            #endregion
        } //func

        /// <summary>
        /// 閉じる
        /// </summary>
        private void ExitButton_Click(System.Object sender, System.EventArgs e)
        {
            // Closes without importing; nothing has been copied or created at this point.
            FindForm().Close();
        }

        #endregion

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// Standard designer disposal of the component container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the controls out on a 7-column, 4-row grid; label3 starts with the red data-loss
        /// warning, which UpdateLabelText overwrites once the import begins.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBConverterForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ConvertButton = new System.Windows.Forms.Button();
            this.oldDBTextBox = new System.Windows.Forms.TextBox();
            this.ExitButton = new System.Windows.Forms.Button();
            this.FromButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.Controls.Add(this.ConvertButton, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.oldDBTextBox, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.ExitButton, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.FromButton, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(448, 165);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ConvertButton
            // 
            this.ConvertButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ConvertButton.Location = new System.Drawing.Point(211, 129);
            this.ConvertButton.Name = "ConvertButton";
            this.ConvertButton.Size = new System.Drawing.Size(111, 32);
            this.ConvertButton.TabIndex = 0;
            this.ConvertButton.Text = "取り込み";
            this.ConvertButton.UseVisualStyleBackColor = true;
            this.ConvertButton.Click += new System.EventHandler(this.ConvertButton_Click);
            // 
            // oldDBTextBox
            // 
            this.oldDBTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.oldDBTextBox, 3);
            this.oldDBTextBox.Location = new System.Drawing.Point(79, 53);
            this.oldDBTextBox.Name = "oldDBTextBox";
            this.oldDBTextBox.Size = new System.Drawing.Size(319, 23);
            this.oldDBTextBox.TabIndex = 2;
            // 
            // ExitButton
            // 
            this.ExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.SetColumnSpan(this.ExitButton, 2);
            this.ExitButton.Location = new System.Drawing.Point(328, 129);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(111, 32);
            this.ExitButton.TabIndex = 1;
            this.ExitButton.Text = "閉じる";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // FromButton
            // 
            this.FromButton.Location = new System.Drawing.Point(404, 48);
            this.FromButton.Name = "FromButton";
            this.FromButton.Size = new System.Drawing.Size(34, 28);
            this.FromButton.TabIndex = 4;
            this.FromButton.UseVisualStyleBackColor = true;
            this.FromButton.Click += new System.EventHandler(this.FromButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 5);
            this.label1.Location = new System.Drawing.Point(9, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(385, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "GARVOLIX-LIS 3.02用のデータベース名を指定して取り込みボタンをクリックしてください。";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 15);
            this.label2.TabIndex = 7;
            this.label2.Text = "変換元";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label3, 5);
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(9, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(219, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "※現在登録されているデータは消去されます。";
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            // 
            // DBConverterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 165);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(464, 202);
            this.Name = "DBConverterForm";
            this.Text = "旧版データの取り込み";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
