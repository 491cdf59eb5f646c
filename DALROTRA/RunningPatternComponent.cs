/*
 * Loads the running pattern, rate and holiday rows of one pattern into the shared static
 * dsPattern, and writes that DataSet back. ReadRunningPatternDataSet must run before UpdateDB,
 * because it sets PatternID, the query map and dsPattern, all of which UpdateDB reads. Pattern and
 * rate tables are saved through their select queries, while holidays are replaced by a delete
 * followed by inserts.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DALROTRA {
    public class RunningPatternComponent {
        public static DataSet dsPattern;
        public static int PatternID;
        static Dictionary<string, string> queries;

        /// <summary>
        /// Each key names both the table that is read and the table UpdateDB looks up in dsPattern,
        /// so any key must match a switch case there.
        /// </summary>
        public static void ReadRunningPatternDataSet(int patternID = -1) {
            PatternID = patternID;
            Dictionary<string, string> queries = new Dictionary<string, string>() {
                { "RUNNING_PATTERN", string.Format("SELECT * FROM RUNNING_PATTERN WHERE PATTERN_ID = {0}", patternID) },
                { "RUNNING_RATE", string.Format("SELECT * FROM RUNNING_RATE WHERE PATTERN_ID = {0}", patternID) },
                { "HOLIDAY", string.Format("SELECT * FROM HOLIDAY WHERE PATTERN_ID = {0}", patternID) }
            };
            RunningPatternComponent.queries = queries;

            using (var db = Common.GetDbInstance()) {
                dsPattern = db.SelectData(queries);
            }
        }

        public static void UpdateDB() {
            using (var db = Common.GetDbInstance()) {
                foreach (var query in queries) {
                    System.Data.DataSet newDS = new System.Data.DataSet();
                    // Copy gives a table that can join newDS, since a table belongs to at most one
                    // DataSet at a time.
                    DataTable dt = dsPattern.Tables[query.Key].Copy();
                    dt.TableName = query.Key;

                    switch (query.Key) {
                        case "RUNNING_PATTERN":
                        case "RUNNING_RATE":
                            newDS.Tables.Add(dt);
                            db.UpdateDBTable(query.Value, newDS);
                            break;
                        case "HOLIDAY":
                            // Rows marked deleted are removed here, so the loop below reads only
                            // the remaining holiday rows.
                            dsPattern.AcceptChanges();
                            // The inserts that follow make the stored holidays match the current
                            // rows exactly.
                            db.ExecuteNonQuery(string.Format("DELETE FROM HOLIDAY WHERE PATTERN_ID = {0}", PatternID));
                            List<string> insertQueries = new List<string>();
                            foreach (DataRow row in dsPattern.Tables["HOLIDAY"].Rows) {
                                // Single quotes in the date text are doubled, so O'x becomes
                                // 'O''x'.
                                insertQueries.Add(string.Format("INSERT INTO HOLIDAY VALUES ({0}, '{1}', '{2}')", PatternID, row["DATE"].ToString().Replace("'", "''"), DateTime.Now.ToString()));
                            }
                            db.ExecuteQueries(insertQueries.ToArray());
                            break;
                    }
                }
            }
        }
    }
}
