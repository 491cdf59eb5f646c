/*
 * Reads and writes meteorology tables in a SQLite database. Long-term records (LT_METEOROLOGY with
 * LTM_DATA and LTM_CLASS) and short-term records (ST_METEOROLOGY with STM_DATA) are fetched as
 * DataSets through ResultComponent.Select. They are saved by the shared SubmitChange, which gives
 * new records an ID, stamps UPDATE_DATE, and replaces the detail rows of each header before
 * handing the set to the database layer. Station index rows are queried and written directly with
 * SQLite commands. Their key columns are retyped to int when read, and all their changes are
 * written in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace DALROTRA
{
    /// <summary>
    /// 長期・短期気象データと観測所インデックスのデータベース入出力
    /// </summary>
    public static class MeteorologyComponent
    {
        /// <summary>
        /// 長期気象データを取得する（0：全件、-1：スキーマのみ）
        /// </summary>
        /// <param name="ltmID">長期気象ID</param>
        /// <param name="blAll">true：LTM_DATA、LTM_CLASSも取得</param>
        public static DataSet LTMeteorologyDataSet(int ltmID, bool blAll)
        {
            // An ID of 0 drops the filter and loads every record. Any other value, -1 included,
            // filters by that ID, so an ID no record carries returns no rows.
            string where = (ltmID == 0) ? "" : " WHERE LTM_ID = @ID";
            Dictionary<string, string> q = new Dictionary<string, string>();
            // Each key is the table name the edit code later reads, and the same @ID value is
            // bound into every query.
            q.Add("LT_METEOROLOGY", "SELECT * FROM LT_METEOROLOGY" + where + " ORDER BY LTM_ID;");
            if (blAll)
            {
                // Detail rows come sorted by date and hour, and classes by CLASS_ID, which is the
                // order DateToDayClass and CalcHourClass scan them in.
                q.Add("LTM_DATA", "SELECT * FROM LTM_DATA" + where + " ORDER BY DATE, HOUR;");
                q.Add("LTM_CLASS", "SELECT * FROM LTM_CLASS" + where + " ORDER BY CLASS_ID;");
            }
            return ResultComponent.Select(q, null, "@ID", ltmID);
        }

        /// <summary>
        /// 長期気象データの変更を登録する（新規はIDを採番する）
        /// </summary>
        public static void SubmitChangeLTMeteorology(DataSet mds)
        {
            // The header table must be first in the list, because SubmitChange treats tables[0] as
            // the header whose IDs select the detail rows to replace.
            SubmitChange(mds, TableName.LT_METEOROLOGY, "LTM_ID", new string[] { "LT_METEOROLOGY", "LTM_CLASS", "LTM_DATA" });
        }

        /// <summary>
        /// 短期気象データを取得する（0：全件、-1：スキーマのみ）
        /// </summary>
        /// <param name="stmID">短期気象ID</param>
        /// <param name="blAll">true：STM_DATAも取得</param>
        public static DataSet STMeteorologyDataSet(int stmID, bool blAll)
        {
            string where = (stmID == 0) ? "" : " WHERE STM_ID = @ID";
            Dictionary<string, string> q = new Dictionary<string, string>();
            q.Add("ST_METEOROLOGY", "SELECT * FROM ST_METEOROLOGY" + where + " ORDER BY STM_ID;");
            if (blAll)
            {
                q.Add("STM_DATA", "SELECT * FROM STM_DATA" + where + " ORDER BY STM_SQ;");
            }
            return ResultComponent.Select(q, null, "@ID", stmID);
        }

        /// <summary>
        /// 短期気象データの変更を登録する
        /// </summary>
        /// <returns>成功：true</returns>
        public static bool SetShortMeteorology(DataSet sds)
        {
            try
            {
                // Each expected exception type gets its own message naming the two tables, and any
                // other exception shows its own text. In every case the method returns false
                // instead of throwing.
                SubmitChange(sds, TableName.ST_METEOROLOGY, "STM_ID", new string[] { "ST_METEOROLOGY", "STM_DATA" });
            }
            catch (ArgumentException)
            {
                MessageBoxComment.ArgumentMessage("「st_meteorology」または「stm_data」");
                return false;
            }
            catch (InvalidOperationException)
            {
                MessageBoxComment.InvalidOperation2Message("「st_meteorology」または「stm_data」");
                return false;
            }
            catch (ConstraintException)
            {
                MessageBoxComment.ConstraintMessage("「st_meteorology」または「stm_data」");
                return false;
            }
            catch (NoNullAllowedException)
            {
                MessageBoxComment.NoNullAllowedMessage("「st_meteorology」または「stm_data」");
                return false;
            }
            catch (Exception ex)
            {
                MessageBoxComment.ErrorMessage(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 観測所インデックスを年度で取得する（国環研）
        /// </summary>
        public static DataSet StationIndexDataSet(int stationType, int startYear, int endYear)
        {
            // The national-institute index is keyed by year alone, and both years are inclusive.
            return StationIndex(stationType, "YEAR BETWEEN @S AND @E", startYear, endYear);
        }

        /// <summary>
        /// 観測所インデックスを年月で取得する（AMeDAS）
        /// </summary>
        public static DataSet StationIndexDataSet(int stationType, int startYear, int startMonth, int endYear, int endMonth)
        {
            // Year and month are packed as year * 100 + month, so one BETWEEN covers a range
            // across years; for example, April 2001 to March 2002 is 200104 to 200203.
            return StationIndex(stationType, "YEAR * 100 + MONTH BETWEEN @S AND @E", startYear * 100 + startMonth, endYear * 100 + endMonth);
        }

        /// <summary>
        /// 観測所インデックスの追加・削除を登録する
        /// </summary>
        public static void SubmitChangeStationIndex(DataSet ids)
        {
            DataTable table = ids.Tables["station_index"];
            using (SQLiteConnection con = new SQLiteConnection(Common.CreateDBConnectionString()))
            {
                con.Open();
                // All deletes and inserts share one transaction. If any command throws, Commit is
                // never reached and disposing the transaction rolls it back; the AcceptChanges
                // below is then skipped, so the row states stay as they were.
                using (SQLiteTransaction trans = con.BeginTransaction())
                {
                    foreach (DataRow row in table.Rows)
                    {
                        using (SQLiteCommand cmd = con.CreateCommand())
                        {
                            // 変更は元のキーの行を削除してから追加する
                            if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Modified)
                            {
                                cmd.CommandText = "DELETE FROM STATION_INDEX WHERE YEAR = @YEAR AND MONTH = @MONTH AND STATION_ID = @STATION_ID AND STATION_TYPE = @STATION_TYPE;";
                                foreach (string c in new string[] { "YEAR", "MONTH", "STATION_ID", "STATION_TYPE" })
                                {
                                    // A deleted row can only be read through its Original version,
                                    // and a modified row must be found by its old key, so both use
                                    // DataRowVersion.Original.
                                    cmd.Parameters.AddWithValue(c, row[c, DataRowVersion.Original]);
                                }
                                cmd.ExecuteNonQuery();
                                // The same command is reused for the insert, so the delete's
                                // parameters are cleared first.
                                cmd.Parameters.Clear();
                            }
                            if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified)
                            {
                                // UPDATE_DATE is set in the DataRow before the insert is built, so
                                // the new timestamp is written to the database and also kept in
                                // the DataSet.
                                row["UPDATE_DATE"] = DateTime.Now.ToLocalTime().ToString();
                                List<string> cols = new List<string>();
                                foreach (DataColumn c in table.Columns)
                                {
                                    cols.Add(c.ColumnName);
                                    cmd.Parameters.AddWithValue(c.ColumnName, row[c]);
                                }
                                // The column list and parameter names both come from the table's
                                // columns; for example, columns YEAR and MONTH give "INSERT INTO
                                // STATION_INDEX (YEAR, MONTH) VALUES (@YEAR, @MONTH);".
                                cmd.CommandText = string.Format("INSERT INTO STATION_INDEX ({0}) VALUES (@{1});", string.Join(", ", cols), string.Join(", @", cols));
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                    trans.Commit();
                }
            }
            // Only after the commit do the rows become Unchanged and the deleted rows leave the
            // table.
            ids.AcceptChanges();
        }

        private static DataSet StationIndex(int stationType, string range, int start, int end)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection con = new SQLiteConnection(Common.CreateDBConnectionString()))
            using (SQLiteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = "SELECT YEAR, MONTH, STATION_ID, STATION_TYPE, STATION_NAME, LAT_DEGREES, LAT_ARCMIN, LAT_SECOND, LONG_DEGREES, LONG_ARCMIN, LONG_SECOND, " +
                    "ALTITUDE, ANEMOMETER_HEIGHT, WIND_F, TEMPERATURE_F, DAY_LENGTH_F, GCS_F, UPDATE_DATE FROM STATION_INDEX WHERE STATION_TYPE = @T AND " + range +
                    " ORDER BY YEAR, MONTH, STATION_ID;";
                // stationType, start and end are bound as parameters; range is fixed text supplied
                // by the two public overloads.
                cmd.Parameters.AddWithValue("T", stationType);
                cmd.Parameters.AddWithValue("S", start);
                cmd.Parameters.AddWithValue("E", end);
                using (SQLiteDataReader dr = cmd.ExecuteReader())
                {
                    dt.Load(dr);
                }
            }
            // 呼び出し側が (int) でアンボックスする列は Int32 にする
            DataTable typed = new DataTable("station_index");
            foreach (DataColumn c in dt.Columns)
            {
                bool isInt = Array.IndexOf(new string[] { "YEAR", "MONTH", "STATION_ID", "STATION_TYPE" }, c.ColumnName) >= 0;
                typed.Columns.Add(c.ColumnName, isInt ? typeof(int) : c.DataType);
            }
            foreach (DataRow r in dt.Rows)
            {
                // Rows.Add converts each value to the new column type, so a key read back as a
                // 64-bit integer becomes Int32.
                typed.Rows.Add(r.ItemArray);
            }
            // The rows start Unchanged, so SubmitChangeStationIndex writes only the edits made
            // later.
            typed.AcceptChanges();
            DataSet ds = new DataSet();
            ds.Tables.Add(typed);
            return ds;
        }

        /// <summary>
        /// 新規データ（IDが負）にIDを採番し、更新日時を入れてからデータベースに書き込む。
        /// 明細テーブルは呼び出し側で作り直されるため、該当IDの行を入れ替える。
        /// </summary>
        private static void SubmitChange(DataSet ds, TableName main, string idColumn, string[] tables)
        {
            // An ID is drawn only when the first negative ID is met, and it is shared by every
            // negative-ID row in all the tables, so one call creates at most one new ID.
            int newID = -1;
            foreach (string t in tables)
            {
                foreach (DataRow row in ds.Tables[t].Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    if (Convert.ToInt32(row[idColumn]) < 0)
                    {
                        if (newID < 0)
                        {
                            newID = Common.GetMaxID(main);
                        }
                        row[idColumn] = newID;
                    }
                    // Header rows are stamped only when changed, while detail rows are always
                    // stamped, because they are all rewritten below.
                    if (row.RowState != DataRowState.Unchanged || t != tables[0])
                    {
                        row["UPDATE_DATE"] = DateTime.Now.ToLocalTime().ToString();
                    }
                }
            }

            DataSet write = new DataSet();
            // The header copy keeps its row states, so its adds, edits and deletes reach
            // UpdateDBTable as they are.
            DataTable head = ds.Tables[tables[0]].Copy();
            head.TableName = tables[0];
            write.Tables.Add(head);
            using (SQLiteConnection con = new SQLiteConnection(Common.CreateDBConnectionString()))
            {
                con.Open();
                for (int i = 1; i < tables.Length; i++)
                {
                    DataTable dt = ds.Tables[tables[i]].Copy();
                    dt.TableName = tables[i];
                    // AcceptChanges on the copy drops rows marked Deleted and leaves the rest
                    // Unchanged, which SetAdded below requires.
                    dt.AcceptChanges();
                    foreach (DataRow row in head.Rows)
                    {
                        // A deleted header can only be read through its Original version, and its
                        // detail rows are removed from the database as well.
                        object id = (row.RowState == DataRowState.Deleted) ? row[idColumn, DataRowVersion.Original] : row[idColumn];
                        using (SQLiteCommand cmd = con.CreateCommand())
                        {
                            // Every detail row of every header in the set is deleted first,
                            // whether or not it changed; then all the remaining detail rows are
                            // inserted again as Added rows.
                            cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1} = @ID;", tables[i], idColumn);
                            cmd.Parameters.AddWithValue("ID", id);
                            cmd.ExecuteNonQuery();
                        }
                    }
                    foreach (DataRow row in dt.Rows)
                    {
                        row.SetAdded();
                    }
                    write.Tables.Add(dt);
                }
            }
            using (IDatabase db = Common.GetDbInstance())
            {
                db.UpdateDBTable("", write);
            }
            // Once the write is done, the caller's DataSet is marked Unchanged, keeping the new
            // IDs and timestamps.
            ds.AcceptChanges();
        }
    }
}
