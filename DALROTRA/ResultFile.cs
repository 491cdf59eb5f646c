/*
 * Rebuilds per-source concentration lists from stored results. RestoreResult reads the case name
 * and asks Sources for every source that has result rows. Write then turns each of those sources
 * into a comma-separated text file in the target folder. Every database read goes through Query,
 * which binds up to three integers to @C, @T and @S in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;

namespace DALROTRA
{
    /// <summary>
    /// 計算リスト（DBの計算結果から作る計算点ごとの濃度一覧のCSV）
    /// </summary>
    public static class ResultFile
    {
        /// <summary>
        /// 計算結果をDBから復元する（計算結果のある発生源ごとに計算リストを作成する）
        /// </summary>
        /// <param name="caseID">計算ケースID</param>
        /// <param name="targetDirectory">作成先のフォルダ</param>
        public static void RestoreResult(int caseID, string targetDirectory)
        {
            Directory.CreateDirectory(targetDirectory);
            // The case ID must exist in SIMULATION, because the first row is read without a check;
            // the case name becomes the file-name prefix.
            string caseName = Query("SELECT CASE_NAME FROM SIMULATION WHERE CASE_ID = @C", caseID).Rows[0][0].ToString();
            foreach (KeyValuePair<string, int[]> source in Sources(caseID))
            {
                // For case name A and key 全点源 the file is A_全点源_計算リスト.txt, and an existing file
                // with that name is overwritten.
                Write(caseID, source.Value, Path.Combine(targetDirectory, caseName + "_" + source.Key + "_計算リスト.txt"));
            }
        }

        /// <summary>
        /// ケースの計算結果のある発生源（キー：全点源・全線源・発生源名、値：SOURCE_TYPE・SOURCE_ID）
        /// </summary>
        private static Dictionary<string, int[]> Sources(int caseID)
        {
            Dictionary<string, int[]> sources = new Dictionary<string, int[]>();
            // Rows with SOURCE_TYPE 0 are left out. Type 1 joins a point-source name and type 2 a
            // line-source name, so at most one of the two name columns is filled in each row.
            string sql = "SELECT DISTINCT D.SOURCE_TYPE, D.SOURCE_ID, P.POINT_NAME, L.LINE_NAME FROM RESULT_DATA D " +
                "LEFT JOIN POINT_SOURCE P ON D.SOURCE_TYPE = 1 AND P.POINT_ID = D.SOURCE_ID " +
                "LEFT JOIN LINE_SOURCE L ON D.SOURCE_TYPE = 2 AND L.LINE_ID = D.SOURCE_ID " +
                "WHERE D.CASE_ID = @C AND D.SOURCE_TYPE > 0 ORDER BY D.SOURCE_TYPE, D.SOURCE_ID";
            foreach (DataRow row in Query(sql, caseID).Rows)
            {
                int type = Convert.ToInt32(row["SOURCE_TYPE"]);
                int id = Convert.ToInt32(row["SOURCE_ID"]);
                // ID 0 stands for the total over all sources of that type, named 全点源 or 全線源. A
                // later source with the same name replaces the earlier entry.
                string name = id == 0 ? (type == 1 ? "全点源" : "全線源") : row[type == 1 ? "POINT_NAME" : "LINE_NAME"].ToString();
                sources[name] = new[] { type, id };
            }
            return sources;
        }

        /// <summary>
        /// 計算点ごとに1行、計算結果ごとの濃度を列にして書き出す
        /// </summary>
        private static void Write(int caseID, int[] source, string path)
        {
            // Rows are sorted by RESULT_ID and then by receptor, so each receptor gets its
            // concentrations in the same order as the result names collected below. When several
            // RESULT rows match, RESULT_NAME comes from the one with the lowest SOURCE_TYPE.
            string sql = "SELECT D.RECEPTOR_ID, D.RECEPTOR_SQ, C.RECEPTOR_NAME, C.X, C.Y, C.Z, D.CONCENTRATION, " +
                "(SELECT RESULT_NAME FROM RESULT R WHERE R.CASE_ID = D.CASE_ID AND R.RESULT_ID = D.RESULT_ID ORDER BY R.SOURCE_TYPE LIMIT 1) AS RESULT_NAME FROM RESULT_DATA D " +
                "LEFT JOIN RECEPTOR_COORDINATES C ON C.RECEPTOR_ID = D.RECEPTOR_ID AND C.RECEPTOR_SQ = D.RECEPTOR_SQ " +
                "WHERE D.CASE_ID = @C AND D.SOURCE_TYPE = @T AND D.SOURCE_ID = @S ORDER BY D.RESULT_ID, D.RECEPTOR_ID, D.RECEPTOR_SQ";
            DataTable dt = Query(sql, caseID, source[0], source[1]);
            // Distinct keeps the order in which names are first seen, so the header columns follow
            // RESULT_ID order.
            List<string> results = dt.Rows.Cast<DataRow>().Select(r => r["RESULT_NAME"].ToString()).Distinct().ToList();

            //計算点（RECEPTOR_ID-RECEPTOR_SQ）ごとの行
            Dictionary<string, StringBuilder> lines = new Dictionary<string, StringBuilder>();
            foreach (DataRow row in dt.Rows)
            {
                // A receptor is identified by its ID and sequence together, for example 3-1.
                string key = row["RECEPTOR_ID"] + "-" + row["RECEPTOR_SQ"];
                StringBuilder line;
                if (!lines.TryGetValue(key, out line))
                {
                    line = new StringBuilder(string.Join(",", row["RECEPTOR_NAME"], row["X"], row["Y"], row["Z"]));
                    lines.Add(key, line);
                }
                // Values are written in exponent form, so 0.00123 becomes 1.230000E-003.
                line.Append(",").Append(Convert.ToDouble(row["CONCENTRATION"]).ToString("0.000000E+000"));
            }

            List<string> text = new List<string> { "計算点,X,Y,Z," + string.Join(",", results) };
            text.AddRange(lines.Values.Select(l => l.ToString()));
            File.WriteAllLines(path, text, Encoding.UTF8);
        }

        /// <summary>
        /// パラメータ（@C・@T・@S の順）付きの検索
        /// </summary>
        private static DataTable Query(string sql, params int[] values)
        {
            using (SQLiteConnection conn = new SQLiteConnection(Common.CreateDBConnectionString()))
            using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
            {
                string[] names = { "@C", "@T", "@S" };
                // Values bind by position, so callers pass at most three, matching the names
                // array.
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue(names[i], values[i]);
                }
                DataTable dt = new DataTable();
                // Fill opens and closes the connection itself, so no explicit Open is needed; each
                // call uses a new connection.
                adapter.Fill(dt);
                return dt;
            }
        }
    }
}
