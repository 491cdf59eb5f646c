/*
 * Loads the line sources, per-case details and segment coordinates of one project into static
 * DataSets. It also loads lookup tables for units and running patterns. Callers read rows through
 * the getters, then stage edits that delete matching rows and add replacements.
 * UpdateLineSourceData writes the staged changes back. ReadLineSourceData must run first: the
 * getters and updaters other than GetLineSourceIDs use the DataSets with no null check.
 */
using System.Collections.Generic;
using System.Data;

namespace DALROTRA
{
    /// <summary>
    /// All state is static, so every caller shares one loaded project until ReadLineSourceData is
    /// called again.
    /// </summary>
    public class LineSourceInfo
    {
        #region フィールド

        // 単位情報(DataSet)
        private static DataSet _dsUnit;
        // 稼働パターン情報(DataSet)
        private static DataSet _dsRunningPattern;

        // 読込SQL
        private static string _query1;
        /// <summary>
        /// Kept after loading because UpdateLineSourceData passes the same select text to
        /// UpdateDBTable when it saves each DataSet.
        /// </summary>
        private static string _query2;
        private static string _query3;

        // 線煙源情報(DataSet)
        private static DataSet _dsLineSource;
        // 線煙源詳細情報(DataSet)
        private static DataSet _dsLsDetail;
        // 線煙源座標情報(DataSet)
        private static DataSet _dsCoordinate;

        #endregion

        #region メソッド

        /// <summary>
        /// 線煙源データの読込
        /// </summary>
        /// <param name="projectID">対象プロジェクトID</param>
        public static void ReadLineSourceData(int projectID)
        {
            // データセットのクリア
            if (_dsLineSource != null)
                _dsLineSource.Clear();
            // Clearing empties the old tables in place before the fields are reassigned, so a
            // DataTable a caller got earlier, such as from GetUnitInfo, is emptied too.
            if (_dsLsDetail != null)
                _dsLsDetail.Clear();
            if (_dsUnit != null)
                _dsUnit.Clear();
            if (_dsRunningPattern != null)
                _dsRunningPattern.Clear();
            if (_dsCoordinate != null)
                _dsCoordinate.Clear();

            _query1 = string.Format("SELECT * FROM LINE_SOURCE WHERE PROJECT_ID = {0}", projectID);

            using (var db = Common.GetDbInstance())
            {
                _dsLineSource = db.SelectData(_query1, "Table");
                // Renamed from the generic "Table" to the database table name; the unit and
                // pattern sets keep "Table".
                _dsLineSource.Tables[0].TableName = "LINE_SOURCE";
            }

            // The detail and coordinate queries are narrowed to the LINE_ID values found for this
            // project, so they follow whatever the first query returned.
            int[] linesourceIDs = Common.GetRegisteredIDs(_dsLineSource.Tables[0], "LINE_ID");

            string condition = string.Format("WHERE LINE_ID {0}", Common.Array2StringID(linesourceIDs));

            _query2 = string.Format("SELECT * FROM LS_DETAIL {0}", condition);

            _query3 = string.Format("SELECT * FROM LS_COORDINATES {0}", condition);

            // LsDetail情報、Unit情報を読み込む。
            string unit = "SELECT UNIT_ID, UNIT_NAME FROM UNIT WHERE SOURCE_TYPE = 1 ORDER BY UNIT_ID";
            string runningPattern = "SELECT PATTERN_ID, PATTERN_NAME FROM RUNNING_PATTERN ORDER BY PATTERN_ID";

            using (var db = Common.GetDbInstance())
            {
                _dsLsDetail = db.SelectData(_query2, "Table");
                _dsLsDetail.Tables[0].TableName = "LS_DETAIL";
                _dsCoordinate = db.SelectData(_query3, "Table");
                _dsCoordinate.Tables[0].TableName = "LS_COORDINATES";
                _dsUnit = db.SelectData(unit, "Table");
                _dsRunningPattern = db.SelectData(runningPattern, "Table");
            }
        }

        /// <summary>
        /// 線煙源IDリストを取得する
        /// </summary>
        /// <returns>線煙源IDリスト</returns>
        public static int[] GetLineSourceIDs()
        {
            List<int> ids = new List<int>();

            // This is the one getter that tolerates a call before any load, returning an empty
            // array.
            if (_dsLineSource == null)
                return ids.ToArray();

            foreach (DataRow dr in _dsLineSource.Tables[0].Rows)
            {
                int id = System.Convert.ToInt32(dr["LINE_ID"]);

                ids.Add(id);
            }

            return ids.ToArray();
        }

        /// <summary>
        /// 座標情報の取得
        /// </summary>
        /// <param name="lsID">線煙源ID</param>
        /// <returns>座標情報</returns>
        public static DataRow[] GetCoordinates(int lsID)
        {
            string filter = string.Format("LINE_ID = {0}", lsID);
            // Sorting by LINE_SQ returns the segments in path order, as UpdateLineCoordinate
            // numbered them.
            return _dsCoordinate.Tables[0].Select(filter, "LINE_SQ");
        }

        /// <summary>
        /// 線煙源の情報を取得する
        /// </summary>
        /// <param name="lineID">線煙源ID</param>
        /// <returns>線煙源情報</returns>
        public static DataRow GetLineSourceInfo(int lineID)
        {
            string filter = string.Format("LINE_ID = {0}", lineID);

            DataRow[] dr = _dsLineSource.Tables[0].Select(filter);

            // With no match, a new detached row carrying the table's columns is returned instead
            // of null; it is not added to the table, so it stays out of any save.
            if (dr.Length == 0)
                return _dsLineSource.Tables[0].NewRow();
            else
                return dr[0];
        }

        /// <summary>
        /// LS詳細情報を取得する
        /// </summary>
        /// <param name="lineID">ライン煙源ID</param>
        /// <param name="caseID">ケースID</param>
        /// <returns>LS詳細情報</returns>
        public static DataRow GetLSDetailInfo(int lineID, int caseID)
        {
            string filter = string.Format("LINE_ID = {0} AND CASE_ID = {1}", lineID, caseID);

            DataRow[] dr = _dsLsDetail.Tables[0].Select(filter);

            // Same fallback as GetLineSourceInfo: an unattached blank row when the line has no
            // detail for this case.
            if (dr.Length == 0)
                return _dsLsDetail.Tables[0].NewRow();
            else
                return dr[0];
        }

        /// <summary>
        /// 単位の情報を取得する
        /// </summary>
        /// <returns>単位の情報</returns>
        public static DataTable GetUnitInfo()
        {
            return _dsUnit.Tables[0];
        }

        /// <summary>
        /// 稼働パターンの情報を取得する
        /// </summary>
        /// <returns>稼働パターンの情報</returns>
        public static DataTable GetRunningPatternInfo()
        {
            return _dsRunningPattern.Tables[0];
        }

        /// <summary>
        /// 線煙源情報の更新
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="lineID">ライン煙源ID</param>
        /// <param name="lineName">ライン煙源名</param>
        /// <param name="lineWidth">ライン煙源幅</param>
        /// <returns>ライン煙源ID</returns>
        public static int UpdateLineSource(int projectID, int lineID, string lineName, float lineWidth)
        {
            // -1 marks a new line source, which takes its ID from Common.GetMaxID; any other ID is
            // edited by replacing its row.
            if (lineID == -1)
            {
                lineID = Common.GetMaxID(TableName.LINE_SOURCE);
            }
            else
            {
                string filter = string.Format("{0} = {1}", TableNameHelper.MainIDColumn(TableName.LINE_SOURCE), lineID);

                // The old row is marked deleted rather than edited, so the save sees a delete plus
                // an insert for the same ID.
                foreach (DataRow dr in _dsLineSource.Tables[0].Select(filter))
                {
                    if (dr.RowState != DataRowState.Deleted)
                        dr.Delete();
                }
            }

            DataRow newDr = _dsLineSource.Tables[0].NewRow();
            newDr["PROJECT_ID"] = projectID;
            newDr["LINE_ID"] = lineID;
            newDr["LINE_NAME"] = lineName;
            newDr["LINE_WIDTH"] = lineWidth;
            newDr["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd hh:mm:ss");
            _dsLineSource.Tables[0].Rows.Add(newDr);

            // Returned so a caller that passed -1 learns the ID it must use for the coordinate and
            // detail updates.
            return lineID;
        }

        /// <summary>
        /// 座標情報の更新
        /// </summary>
        /// <param name="lineID">ライン煙源ID</param>
        /// <param name="meterCoordinate">座標情報</param>
        public static void UpdateLineCoordinate(int lineID, PointD[] meterCoordinate)
        {
            // The filter uses the main ID column of LINE_SOURCE on the coordinate table, so that
            // column name must also exist in LS_COORDINATES.
            string filter = string.Format("{0} = {1}", TableNameHelper.MainIDColumn(TableName.LINE_SOURCE), lineID);

            foreach (DataRow dr in _dsCoordinate.Tables[0].Select(filter))
            {
                if (dr.RowState != DataRowState.Deleted)
                    dr.Delete();
            }

            // Consecutive points become segments: N points give N-1 rows numbered 1 to N-1. For
            // example, points A, B, C give row 1 from A to B and row 2 from B to C. With fewer
            // than two points the old rows are still deleted and none are added.
            for (int i = 1; i < meterCoordinate.Length; i++)
            {
                DataRow newDr = _dsCoordinate.Tables[0].NewRow();
                newDr["LINE_ID"] = lineID;
                newDr["LINE_SQ"] = i;
                newDr["XS"] = meterCoordinate[i - 1].X;
                newDr["YS"] = meterCoordinate[i - 1].Y;
                newDr["XE"] = meterCoordinate[i].X;
                newDr["YE"] = meterCoordinate[i].Y;
                newDr["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd hh:mm:ss");
                _dsCoordinate.Tables[0].Rows.Add(newDr);
            }
        }

        /// <summary>
        /// LS詳細情報の更新
        /// </summary>
        /// <param name="lineID">ライン煙源ID</param>
        /// <param name="caseID">ケースID</param>
        /// <param name="volume">排出量</param>
        /// <param name="unitID">単位</param>
        /// <param name="patternID">稼働パターンID</param>
        public static void UpdateDetail(int lineID, int caseID, double volume, int unitID, int patternID)
        {
            // The key here is the pair of line ID and case ID, so other cases of the same line are
            // left untouched.
            string filter = string.Format("{0} = {1} AND CASE_ID = {2}", TableNameHelper.MainIDColumn(TableName.LINE_SOURCE), lineID, caseID);

            foreach (DataRow dr in _dsLsDetail.Tables[0].Select(filter))
            {
                if (dr.RowState != DataRowState.Deleted)
                    dr.Delete();
            }

            DataRow newDr = _dsLsDetail.Tables[0].NewRow();
            newDr["LINE_ID"] = lineID;
            newDr["CASE_ID"] = caseID;
            newDr["VOLUME"] = volume;
            newDr["UNIT"] = unitID;
            newDr["PATTERN_ID"] = patternID;
            newDr["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd hh:mm:ss");
            _dsLsDetail.Tables[0].Rows.Add(newDr);
        }

        /// <summary>
        /// Saves only the three line-source DataSets; unit and running-pattern data are read-only
        /// here and are never written.
        /// </summary>
        public static void UpdateLineSourceData()
        {
            using (IDatabase db = Common.GetDbInstance())
            {
                // HasChanges skips a round trip for any DataSet with no staged insert or delete.
                // The three writes share one database instance, in the order line source, detail,
                // coordinates.
                if (_dsLineSource.HasChanges())
                    db.UpdateDBTable(_query1, _dsLineSource);

                if (_dsLsDetail.HasChanges())
                    db.UpdateDBTable(_query2, _dsLsDetail);

                if (_dsCoordinate.HasChanges())
                    db.UpdateDBTable(_query3, _dsCoordinate);
            }

        }

        #endregion

    }
}
