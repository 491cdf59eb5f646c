/*
 * Caches one project's point-source data in static DataSets and serves lookups from them.
 * ReadPointSourceData must run first, because every getter except GetPointSourceIDs indexes
 * Tables[0] of a set that stays null until then. It loads the POINT_SOURCE rows first, then builds
 * one POINT_ID filter from their IDs and uses it for the PS_DETAIL and PARTICLE_INFO queries. It
 * also loads the UNIT rows with SOURCE_TYPE 0 and the RUNNING_PATTERN lookup lists.
 * UpdatePointSource edits or adds a POINT_SOURCE row and writes the set back through the stored
 * _query1.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DALROTRA
{
    public class PointSourceInfo
    {
        private static System.Data.DataSet _dsUnit = null;
        private static System.Data.DataSet _dsRunningPattern = null;
        /// <summary>
        /// Kept after loading because UpdatePointSource hands it to UpdateDBTable to write
        /// POINT_SOURCE changes back.
        /// </summary>
        private static string _query1;

        private static System.Data.DataSet _dsPointSource = null;
        private static string _query2;

        private static System.Data.DataSet _dsPsDetail = null;
        private static string _query3;

        private static System.Data.DataSet _dsParticleInfo = null;


        /// <summary>
        /// 点煙源のデータを読み込みを行う
        /// </summary>
        public static void ReadPointSourceData(int projectID)
        {
            // Clearing empties any table a caller still holds from an earlier load, for example
            // the one from GetUnitInfo, before the fields are replaced by new sets.
            if (_dsPointSource != null) _dsPointSource.Clear();
            if (_dsPsDetail != null) _dsPsDetail.Clear();

            if (_dsUnit != null) _dsUnit.Clear();
            if (_dsRunningPattern != null) _dsRunningPattern.Clear();

            //点煙源の情報
            _query1 = string.Format("SELECT * FROM POINT_SOURCE WHERE PROJECT_ID = {0}", projectID);
            using (var dbKeisan = Common.GetDbInstance())
            {
                // A project with no point sources yields an empty table, and the ID list built
                // from it is then empty too.
                _dsPointSource = dbKeisan.SelectData(_query1, "Table");
                _dsPointSource.Tables[0].TableName = "POINT_SOURCE";
            }

            //IDを作成する
            var ids = Common.GetRegisteredIDs(_dsPointSource.Tables[0], "POINT_ID");
            // Array2StringID turns the ID list into the rest of the condition that follows
            // POINT_ID, and the PS_DETAIL and PARTICLE_INFO queries share this condition.
            var where = string.Format(" WHERE POINT_ID {0}", Common.Array2StringID(ids));

            _query2 = string.Format("SELECT * FROM PS_DETAIL {0}", where);
            _query3 = string.Format("SELECT * FROM PARTICLE_INFO {0}", where);

            //点煙源のソースタイプ（0)の排出口名称
            var query4 = "SELECT UNIT_ID, UNIT_NAME FROM UNIT WHERE SOURCE_TYPE = 0 ORDER BY UNIT_ID";

            //運転パターンの情報
            var query5 = "SELECT PATTERN_ID, PATTERN_NAME FROM RUNNING_PATTERN ORDER BY PATTERN_ID";

            using (var dbKeisan = Common.GetDbInstance())
            {
                _dsPsDetail = dbKeisan.SelectData(_query2, "Table");
                _dsPsDetail.Tables[0].TableName = "PS_DETAIL";
                _dsParticleInfo = dbKeisan.SelectData(_query3, "Table");
                _dsUnit = dbKeisan.SelectData(query4, "Table");
                _dsRunningPattern = dbKeisan.SelectData(query5, "Table");
            }
        }

        /// <summary>
        /// Get point source key array
        /// </summary>
        /// <returns>key integer array</returns>
        public static int[] GetPointSourceIDs()
        {
            var ids = new List<int>();
            // Before any load this returns an empty array rather than throwing.
            if (_dsPointSource == null) return ids.ToArray();

            foreach (DataRow dr in _dsPointSource.Tables[0].Rows)
            {
                int id = Convert.ToInt32(dr["POINT_ID"]);
                ids.Add(id);
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Get point source infomation
        /// </summary>
        /// <param name="pointID">point id</param>
        /// <returns>point source infomation data row</returns>
        public static DataRow GetPointSourceInfo(int pointID)
        {
            var str = string.Format("POINT_ID = {0}", pointID);
            // For pointID 5 the filter is "POINT_ID = 5", and only the first match is returned.
            var rows = _dsPointSource.Tables[0].Select(str);
            // When nothing matches, the result is a new row that is not attached to the table. It
            // has the table's columns, so callers can fill it in, and UpdatePointSource relies on
            // this for new points.
            if (rows.Length == 0) return _dsPointSource.Tables[0].NewRow();

            return rows[0];
        }

        /// <summary>
        /// Get point source detail infomation
        /// </summary>
        /// <param name="pointID">point id</param>
        /// <param name="caseID">case id</param>
        /// <returns>point detail data row</returns>
        public static DataRow GetPSDetailInfo(int pointID, int caseID)
        {
            var str = string.Format("POINT_ID = {0} AND CASE_ID = {1}", pointID, caseID);
            var rows = _dsPsDetail.Tables[0].Select(str);
            if (rows.Length == 0) return _dsPsDetail.Tables[0].NewRow();

            return rows[0];
        }

        /// <summary>
        /// Get particle information
        /// </summary>
        /// <param name="pointID">point id</param>
        /// <param name="caseID">case id</param>
        /// <returns>particle infomation data row</returns>
        public static DataRow[] GetParticleInfo(int pointID, int caseID)
        {
            var str = string.Format("POINT_ID = {0} AND CASE_ID = {1}", pointID, caseID);
            // Unlike the single-row lookups, this returns an empty array when nothing matches.
            DataRow[] drs = _dsParticleInfo.Tables[0].Select(str);
            return drs;
        }

        /// <summary>
        /// Get unit information
        /// </summary>
        /// <returns>UNIT table(UNIT_ID, UNIT_NAME)</returns>
        public static DataTable GetUnitInfo()
        {
            return _dsUnit.Tables[0];
        }

        /// <summary>
        /// Get running pattern information
        /// </summary>
        /// <returns>RUNNING_PATTERN table(PATTERN_ID, PATTERN_NAME)</returns>
        public static DataTable GetRunningPatternInfo()
        {
            return _dsRunningPattern.Tables[0];
        }

        /// <summary>
        /// Get point detail infomation
        /// </summary>
        /// <param name="pid">point id</param>
        /// <returns>point detail data row</returns>
        public static DataRow GetPointDetailInfo(int pid)
        {
            var str = string.Format("POINT_ID = {0}", pid);
            // Rows are sorted ascending by PS_LOW, so the first row is the one with the lowest
            // PS_LOW across every CASE_ID of the point.
            var rows = _dsPsDetail.Tables[0].Select(str, "PS_LOW");
            if (rows.Length == 0) return _dsPsDetail.Tables[0].NewRow();

            return rows[0];
        }

        /// <summary>
        /// Update the point source data
        /// </summary>
        /// <param name="pid">point id</param>
        /// <param name="name">point name</param>
        /// <param name="x">x min</param>
        /// <param name="y">y min</param>
        /// <param name="height">stack height</param>
        /// <param name="altitude">altutude of ground</param>
        /// <returns>point id after update</returns>
        public static int UpdatePointSource(int pid, string name, string x, string y, string height, string altitude)
        {
            // For an existing pid this is the cached row itself, so setting its columns marks the
            // DataSet as changed.
            DataRow dr = GetPointSourceInfo(pid);
            dr["PROJECT_ID"] = ProjectInfo.ProjectID;
            dr["POINT_NAME"] = name;
            dr["X"] = x;
            dr["Y"] = y;
            dr["STACK_HEIGHT"] = height;
            dr["ALTITUDE"] = altitude;
            // The timestamp is stored as local-time text, for example "2020/01/31 14:05:09".
            dr["UPDATE_DATE"] = DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");

            // pid -1 marks a new point. The detached row gets an ID from GetMaxID and is added to
            // the table, so the write-back inserts it.
            if (pid == -1)
            {
                pid = Common.GetMaxID(TableName.POINT_SOURCE);
                dr["POINT_ID"] = pid;
                _dsPointSource.Tables[0].Rows.Add(dr);
            }

            using (var dbKeisan = Common.GetDbInstance())
            {
                // A pid other than -1 with no matching row only edits a detached row, so
                // HasChanges stays false and nothing is written.
                if (_dsPointSource.HasChanges())
                {
                    dbKeisan.UpdateDBTable(_query1, _dsPointSource);
                }
            }

            return pid;
        }
    }
}
