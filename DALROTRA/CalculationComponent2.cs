/*
 * Turns database records for one simulation case into CSV input files for an external dispersion
 * calculation, runs that calculation once per emission source, and loads the resulting output CSVs
 * back into temporary result tables. ExecuteEverySource2 writes the shared input files into the
 * configured tmp folder and copies each one into a sibling "hash" folder. For each source it then
 * writes pattern, point-source or line-source files, calls the ExecuteCalculationComponent steps
 * and CopyCsvFileComponent, and finally calls SaveResult2DB. In the long-term branch,
 * SaveResult2DB reads back the timecode.in.csv that ExecuteEverySource2 wrote, and it inserts into
 * TMP_RESULT and TMP_RESULT_DATA, so CreateTemporaryTable has to run first. UpdateResultTable then
 * folds those temporary rows into RESULT and RESULT_DATA, and DropTemporaryTable removes the
 * temporary tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.Diagnostics;

namespace DALROTRA
{
    /// <summary>
    /// Every member is static, so no instance is ever created. State passes between methods only
    /// through files in the tmp and hash folders and through the TMP_ tables.
    /// </summary>
    class CalculationComponent2
    {
        private static Stopwatch watch;

        /// <summary>
        /// Maps the 16 compass labels to degree strings spaced 22.5 apart. It is used only when a
        /// short-term WIND_DIRECTION1 value is neither null nor numeric. A label that is not listed
        /// throws KeyNotFoundException in ExecuteEverySource2. The SQL CASE chain in SaveResult2DB
        /// spells out the same label-to-degree table, so a change here should be mirrored there.
        /// </summary>
        static Dictionary<string, string> Direction = new Dictionary<string, string>
        {
            {"N"  ,"0"},
            {"NNE","22.5"},
            {"NE" ,"45"},
            {"ENE","67.5"},
            {"E"  ,"90"},
            {"ESE","112.5"},
            {"SE" ,"135"},
            {"SSE","157.5"},
            {"S"  ,"180"},
            {"SSW","202.5"},
            {"SW" ,"225"},
            {"WSW","247.5"},
            {"W"  ,"270"},
            {"WNW","292.5"},
            {"NW" ,"315"},
            {"NNW","337.5"},
        };

        public static void Caluculation(int caseID, bool boolExport)
        {
        }

        /// <summary>
        /// 即時結果の計算を行うボタンの処理です
        ///
        /// 即時結果の計算を行う
        /// </summary>
        /// <param name="caseInfo"></param>
        private static void ExecuteEverySource2(SimulationInfo caseInfo, BuildingBoundaryInfo[] building, SourceInfo[] source, ReceptorInfo[] receptor)
        {
            // The catch block only rethrows. Any database or file error therefore propagates to
            // the caller, and files already written to the tmp and hash folders stay in place.
            try
            {
                //初期化
                object tmpPath = Common.ReadSettingValue(SettingItem.TmpFolder);
                // Reused as the path of whichever input file is currently being written. Each
                // section overwrites it before use.
                string tmpFile = "";

                // Every occurrence of "tmp" in the configured path is replaced, so "C:\app\tmp"
                // becomes "C:\app\hash". If the path contains no "tmp", hashPath is the tmp folder
                // itself.
                string hashPath = tmpPath.ToString().Replace("tmp", "hash");
                // Every top-level file already in the hash folder is deleted. This matters because
                // each later File.Copy is called without the overwrite flag, and that overload
                // throws IOException when the target file exists.
                if (!Directory.Exists(hashPath))
                {
                    Directory.CreateDirectory(hashPath);
                }
                else
                {
                    foreach (string deleteFile in Directory.GetFiles(hashPath))
                    {
                        File.Delete(deleteFile);
                    }
                }

                // Holds the number of meteorology records, long-term or short-term. The
                // random.in.csv section below uses it for its row count. Both branches either set
                // it to at least 1 or throw, so -1 never reaches that section.
                int count = -1;

                #region 長期気象情報

                //長期の場合
                if (caseInfo.TermFlg)
                {
                    //amedas.in.csvの作成
                    tmpFile = Path.Combine(tmpPath.ToString(), "amedas.in.csv");
                    // Starts as an empty dictionary and is then replaced by the single
                    // LT_METEOROLOGY row. A Count of zero is the code's signal that no row was
                    // found.
                    Dictionary<string, object> wData = new Dictionary<string, object>();

                    // The file is created or truncated (append is false), so leftovers from an
                    // earlier run are overwritten.
                    using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                    {
                        using (IDatabase db = Common.GetDbInstance())
                        {
                            //観測局を取得
                            string query = String.Format("SELECT * FROM LT_METEOROLOGY WHERE LTM_ID = {0};", caseInfo.LtMeteorology);
                            // The station row supplies the header line's longitude, latitude and
                            // anemometer height.
                            wData = db.SelectUniqueRecord(query);

                            if (wData.Count == 0)
                            {
                                throw new Exception("長期気象データの取得に失敗しました(LT_METEOROLOGY)。");
                            }

                            LongMeteorologyStability s = new LongMeteorologyStability();

                            // The header line holds three values followed by six empty fields,
                            // giving nine columns to match the data rows written below. The second
                            // argument of LatLong_DMToDeg differs between longitude (3) and
                            // latitude (2).
                            sw.WriteLine("{0},{1},{2},,,,,,", s.LatLong_DMToDeg(wData["LONGITUDE"].ToString(), 3), s.LatLong_DMToDeg(wData["LATITUDE"].ToString(), 2), wData["ANEMOMETER_HEIGHT"].ToString());

                            query = String.Format("SELECT count(*) FROM LTM_DATA WHERE LTM_ID = {0};", caseInfo.LtMeteorology);
                            // The record count is written as the second line. It is also kept in
                            // count, which later sizes random.in.csv to one row per meteorology
                            // record.
                            count = Convert.ToInt32(db.ExecuteScalar(query));

                            if (count == 0)
                            {
                                throw new Exception("長期気象データの取得に失敗しました(LTM_DATA)。");
                            }

                            // The count line is padded with eight trailing commas so that it also
                            // has nine fields.
                            sw.WriteLine("{0},,,,,,,,", count);

                            // Rows are ordered by DATE, then HOUR. The long-term pattern section
                            // runs the same query with the same ordering, so its running-rate rows
                            // line up one-to-one with these meteorology rows.
                            query = String.Format("SELECT * FROM LTM_DATA WHERE LTM_ID = {0} ORDER BY DATE, HOUR;", caseInfo.LtMeteorology);
                            using (DataSet ds = db.SelectData(query))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // DATE is parsed from its string form, then written as
                                    // separate year, month and day fields.
                                    DateTime d = Convert.ToDateTime(dr["DATE"].ToString());
                                    // Each data row has nine columns: year, month, day, hour, wind
                                    // direction, wind speed, temperature, sunshine and solar
                                    // radiation, all written as stored text.
                                    sw.WriteLine("{0},{1},{2},{3},{4},{5},{6},{7},{8}", d.Year, d.Month, d.Day, dr["HOUR"].ToString(), dr["WIND_DIRECTION"].ToString(), dr["WIND_SPEED"].ToString(), dr["TEMPERATURE"].ToString(), dr["SUNSHINE"].ToString(), dr["SOLAR_RADIATION"].ToString());
                                }
                            }
                        }
                    }
                    // The hash copy keeps the same file name. It cannot collide with an older
                    // file, because the folder was cleared at the start.
                    File.Copy(tmpFile, Path.Combine(hashPath, "amedas.in.csv"));

                    //timecode.in.csvの作成
                    tmpFile = Path.Combine(tmpPath.ToString(), "timecode.in.csv");

                    using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                    {
                        using (IDatabase db = Common.GetDbInstance())
                        {
                            // LTM_CLASS rows are read in CLASS_ID order. The file has two blocks
                            // of four lines: first the start dates of the classes, then their
                            // start hours.
                            string query = string.Format("SELECT * FROM LTM_CLASS WHERE LTM_ID = {0} ORDER BY CLASS_ID", caseInfo.LtMeteorology);

                            using (DataSet ds = db.SelectData(query))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // A class with no START_DATE is written as the marker
                                    // 9999,99,99. SaveResult2DB skips lines whose first field is
                                    // 9999 when it counts periods.
                                    if (String.IsNullOrEmpty(dr["START_DATE"].ToString()))
                                    {
                                        sw.WriteLine("9999,99,99");
                                    }
                                    else
                                    {
                                        DateTime d = Convert.ToDateTime(dr["START_DATE"].ToString());
                                        sw.WriteLine("{0},{1},{2}", d.Year, d.Month, d.Day);
                                    }
                                }

                                // Fills the date block up to four lines with the same marker. For
                                // example, two classes give two real lines and two marker lines.
                                // With more than four rows this loop never runs and all rows are
                                // still written, so the block becomes longer than four lines.
                                for (int i = 0; i < 4 - ds.Tables[0].Rows.Count; i++)
                                {
                                    sw.WriteLine("9999,99,99");
                                }

                                // The second block repeats the same rows in the same order,
                                // writing START_HOUR, or 99 when it is empty. SaveResult2DB counts
                                // only values strictly between 0 and 99 as time bands.
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    sw.WriteLine("{0},,", String.IsNullOrEmpty(dr["START_HOUR"].ToString()) ? "99" : dr["START_HOUR"].ToString());
                                }

                                // Pads the hour block to four lines with "99,,", mirroring the
                                // date-block padding above.
                                for (int i = 0; i < 4 - ds.Tables[0].Rows.Count; i++)
                                {
                                    sw.WriteLine("99,,");
                                }
                            }
                        }
                    }
                    // Only the long-term branch produces amedas.in.csv and timecode.in.csv. The
                    // short-term branch below produces meteorology_st.in.csv instead.
                    File.Copy(tmpFile, Path.Combine(hashPath, "timecode.in.csv"));
                }
                //短期の場合
                else
                {
                    //meteorology_st.in.csvの作成
                    tmpFile = Path.Combine(tmpPath.ToString(), "meteorology_st.in.csv");
                    // The short-term file has four columns. Its header carries the anemometer
                    // height, TIME multiplied by 60 (for example 1.5 becomes 90), and COEF.
                    Dictionary<string, object> wData = new Dictionary<string, object>();

                    using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                    {
                        using (IDatabase db = Common.GetDbInstance())
                        {
                            // The short-term station row is looked up by the case's StMeteorology
                            // ID. A missing row raises the exception below before any data line is
                            // written.
                            string query = string.Format("SELECT * FROM ST_METEOROLOGY WHERE STM_ID = {0};", caseInfo.StMeteorology);
                            wData = db.SelectUniqueRecord(query);

                            if (wData.Count == 0)
                            {
                                throw new Exception("短期気象データの取得に失敗しました(ST_METEOROLOGY)。");
                            }

                            sw.WriteLine("{0},{1},{2},", wData["ANEMOMETER_HEIGHT"].ToString(), Convert.ToDouble(wData["TIME"]) * 60, wData["COEF"].ToString());

                            query = string.Format("SELECT count(*) FROM STM_DATA WHERE STM_ID = {0};", caseInfo.StMeteorology);
                            // As in the long-term branch, this count drives the number of rows in
                            // random.in.csv.
                            count = Convert.ToInt32(db.ExecuteScalar(query));

                            if (count == 0)
                            {
                                throw new Exception("短期気象データの取得に失敗しました(STM_DATA)。");
                            }

                            sw.WriteLine("{0},,,", count);

                            // Rows are read in STM_SQ order. The short-term pattern file and the
                            // short-term result names built in SaveResult2DB follow the same
                            // STM_SQ order.
                            query = string.Format("SELECT * FROM STM_DATA WHERE STM_ID = {0} ORDER BY STM_SQ;", caseInfo.StMeteorology);

                            using (DataSet ds = db.SelectData(query))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    double doubleValue;
                                    string windDirection = "";

                                    // Picks the direction in this order. When WIND_DIRECTION1 is
                                    // null, WIND_DIRECTION2 is used as stored. When
                                    // WIND_DIRECTION1 parses as a number, that number is written
                                    // back via double.ToString. Otherwise the trimmed label is
                                    // looked up in Direction, so "SSW " becomes "202.5".
                                    if (dr["WIND_DIRECTION1"].Equals(System.DBNull.Value))
                                    {
                                        windDirection = dr["WIND_DIRECTION2"].ToString();
                                    }
                                    else if (Double.TryParse(dr["WIND_DIRECTION1"].ToString(), out doubleValue))
                                    {
                                        windDirection = doubleValue.ToString();
                                    }
                                    else
                                    {
                                        windDirection = Direction[dr["WIND_DIRECTION1"].ToString().Trim()];
                                    }

                                    // Each row holds direction, wind speed, stability class and
                                    // the fixed value 288.15.
                                    sw.WriteLine("{0},{1},{2},{3}", windDirection, dr["WIND_SPEED"].ToString(), dr["STABILITY"].ToString(), 288.15);
                                }
                            }
                        }
                    }
                    File.Copy(tmpFile, Path.Combine(hashPath, "meteorology_st.in.csv"));
                }
                #endregion 長期気象情報

                #region 乱数

                //random.in.csvの作成
                tmpFile = Path.Combine(tmpPath.ToString(), "random.in.csv");

                // random.in.csv has a header line followed by exactly count data lines, one per
                // meteorology record.
                using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                {
                    // The database connection is opened before the branch, but only the Random > 0
                    // path issues a query on it.
                    using (IDatabase db = Common.GetDbInstance())
                    {
                        //乱数数が0の場合、乱数は不使用
                        if (caseInfo.Random == 0)
                        {
                            // With Random at 0 the header is "1" and every data line is a single
                            // "0", giving one zero column per meteorology record.
                            sw.WriteLine("1");

                            for (int i = 0; i < count; i++)
                            {
                                sw.WriteLine("0");
                            }
                        }
                        else
                        {
                            // The header is the column count followed by Random - 1 commas, so it
                            // has Random fields. For example, Random 3 gives "3,,".
                            StringBuilder sbRecord = new StringBuilder(caseInfo.Random.ToString());

                            for (int i = 0; i < caseInfo.Random - 1; i++)
                            {
                                sbRecord.Append(",");
                            }

                            sw.WriteLine(sbRecord.ToString());

                            // Loads every VALUE from the RANDOM table in RANDOM_SQ order. Each
                            // output column is then a shifted window over this one list.
                            List<double> doubleList = new List<double>();

                            string query = "SELECT * FROM RANDOM ORDER BY RANDOM_SQ;";

                            using (DataSet ds = db.SelectData(query))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    doubleList.Add(Convert.ToDouble(dr["VALUE"]));
                                }
                            }

                            int recordLength = doubleList.Count;

                            // One builder per meteorology record. After the loop below, each
                            // builder holds Random comma-separated values.
                            StringBuilder[] sbRandom = new StringBuilder[count];

                            for (int i = 0; i < count; i++)
                            {
                                sbRandom[i] = new StringBuilder();
                            }

                            int offsetIndex = 0;

                            //乱数を生成する
                            for (int i = 0; i < caseInfo.Random; i++)
                            {
                                // Column i reads the list starting 31 * i entries in. With
                                // recordLength 100, i = 2 and j = 50, the index is 112, and the
                                // else branch wraps it once to 12. Only a single wrap is applied,
                                // so j + 31 * i has to stay below 2 * recordLength, or the list
                                // index throws.
                                offsetIndex = 31 * i;

                                for (int j = 0; j < count; j++)
                                {
                                    if (j + offsetIndex < recordLength)
                                    {
                                        // The first column is written without a leading comma.
                                        // Every later column is prefixed with one, so the lines
                                        // never start with a separator.
                                        if (i == 0)
                                        {
                                            sbRandom[j].Append(doubleList[j + offsetIndex].ToString());
                                        }
                                        else
                                        {
                                            sbRandom[j].Append(",");
                                            sbRandom[j].Append(doubleList[j + offsetIndex].ToString());
                                        }
                                    }
                                    else
                                    {
                                        if (i == 0)
                                        {
                                            sbRandom[j].Append(doubleList[(j + offsetIndex) - recordLength].ToString());
                                        }
                                        else
                                        {
                                            sbRandom[j].Append(",");
                                            sbRandom[j].Append(doubleList[(j + offsetIndex) - recordLength].ToString());
                                        }
                                    }
                                }
                            }

                            // Rows are written in meteorology-record order, row j matching record
                            // j of the meteorology file.
                            for (int i = 0; i < count; i++)
                            {
                                sw.WriteLine(sbRandom[i].ToString());
                            }
                        }
                    }
                }
                File.Copy(tmpFile, Path.Combine(hashPath, "random.in.csv"));
                #endregion 乱数

                #region 建屋情報

                //building.in.csvの作成
                tmpFile = Path.Combine(tmpPath.ToString(), "building.in.csv");

                using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                {
                    using (IDatabase db = Common.GetDbInstance())
                    {
                        // The first line gives the number of buildings, padded to seven fields to
                        // match the building rows.
                        sw.WriteLine("{0},,,,,,", building.Length);

                        foreach (BuildingBoundaryInfo bldgInfo in building)
                        {
                            // The BUILDING row supplies the ID, width and height. The coordinate
                            // query below reuses the ID value from this row rather than
                            // bldgInfo.ID.
                            string query = string.Format("SELECT * FROM BUILDING WHERE BUILDING_ID = {0};", bldgInfo.ID);
                            Dictionary<string, object> wData = db.SelectUniqueRecord(query);

                            // Takes only the coordinates with CONVERT_F = 1 and BUILDING_SQ 1 or
                            // 2, in sequence order. A full row is therefore ID, x1, y1, x2, y2,
                            // width, height, which is seven fields. Fewer matching coordinate rows
                            // make the row shorter.
                            query = string.Format("SELECT * FROM BUILDING_COORDINATES WHERE BUILDING_ID = {0} AND CONVERT_F = 1 AND BUILDING_SQ in (1,2) ORDER BY BUILDING_SQ;", wData["BUILDING_ID"].ToString());

                            using (DataSet ds = db.SelectData(query))
                            {
                                // The builder starts with the building ID. Each coordinate pair
                                // and then the width and height are appended with their own
                                // leading commas.
                                StringBuilder sbRecord = new StringBuilder(wData["BUILDING_ID"].ToString());

                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    sbRecord.AppendFormat(",{0},{1}", dr["X"].ToString(), dr["Y"].ToString());
                                }

                                sbRecord.AppendFormat(",{0}", wData["BUILDING_WIDTH"].ToString());
                                sbRecord.AppendFormat(",{0}", wData["BUILDING_HEIGHT"].ToString());

                                sw.WriteLine(sbRecord.ToString());
                            }
                        }
                    }
                }
                File.Copy(tmpFile, Path.Combine(hashPath, "building.in.csv"));
                #endregion 建屋情報

                #region 計算点情報

                //receptor.in.csvの作成
                tmpFile = Path.Combine(tmpPath.ToString(), "receptor.in.csv");

                using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                {
                    using (IDatabase db = Common.GetDbInstance())
                    {                                                
                        // Accumulates coordinate rows across all receptors, for the count line of
                        // the file.
                        Int32 recordCount = 0;

                        // Reassigned for every receptor, so the flag written after the loop
                        // reflects only the last receptor in the array. For example, receptors
                        // with flags true then false produce "0".
                        bool altitudeFlag = false;

                        StringBuilder sbRecordsGrid = new StringBuilder();
                        StringBuilder sbRecordsPoint = new StringBuilder();
                        for (int i = 0; i < receptor.Length; i++)
                        {
                            string query = string.Format("SELECT * FROM RECEPTOR WHERE RECEPTOR_ID = {0}", receptor[i].ID);
                            Dictionary<string, object> wMainData = db.SelectUniqueRecord(query);
                            // An empty or null ALTITUDE_F is treated as false before
                            // Convert.ToBoolean is attempted.
                            altitudeFlag = !String.IsNullOrEmpty(wMainData["ALTITUDE_F"].ToString()) && Convert.ToBoolean(wMainData["ALTITUDE_F"]);

                            // Every grid receptor's points are labelled "Grid". SaveResult2DB maps
                            // an output name of "GRID" (compared upper-cased) to the grid
                            // receptor's ID, and maps any other name to a ReceptorInfo.Name, so
                            // RECEPTOR_NAME must match those names exactly.
                            string sRecordName = Convert.ToBoolean(wMainData["GRID_F"]) ? "Grid" : wMainData["RECEPTOR_NAME"].ToString();                           

                            query = string.Format("SELECT * FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {0} ORDER BY RECEPTOR_SQ;", receptor[i].ID);
                            
                            using (DataSet ds = db.SelectData(query))
                            {
                                recordCount += ds.Tables[0].Rows.Count;

                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Each point line is x, y, z, altitude (0.0 when empty) and
                                    // the receptor label, ending with its own CRLF.
                                    string sbReceptor = string.Format(
                                          "{0},{1},{2},{3},{4}\r\n"
                                          , dr["X"].ToString()
                                          , dr["Y"].ToString()
                                          , dr["Z"].ToString()
                                          , String.IsNullOrEmpty(dr["ALTITUDE"].ToString()) ? "0.0" : dr["ALTITUDE"].ToString()
                                          , sRecordName);

                                    // Grid points and named points are collected separately, so
                                    // all grid points are written before all named points,
                                    // whatever order the receptor array has.
                                    if (Convert.ToBoolean(wMainData["GRID_F"]))
                                    {
                                        sbRecordsGrid.Append(sbReceptor);
                                    }
                                    else
                                    {
                                        sbRecordsPoint.Append(sbReceptor);
                                    }
                                }
                            }
                        }

                        // The header gives the total point count, then the altitude flag as 1 or
                        // 0.
                        sw.WriteLine("{0},,,,", recordCount);
                        sw.WriteLine("{0},,,,", altitudeFlag ? "1" : "0");
                        // WriteLine adds a newline after text that already ends in CRLF, so each
                        // block is followed by a blank line. An empty block produces just a blank
                        // line.
                        sw.WriteLine(sbRecordsGrid.ToString());
                        sw.WriteLine(sbRecordsPoint.ToString());
                    }
                }
                File.Copy(tmpFile, Path.Combine(hashPath, "receptor.in.csv"));
                #endregion 計算点情報

                #region 出力対象情報

                //runtime.in.csvの作成
                tmpFile = Path.Combine(tmpPath.ToString(), "runtime.in.csv");

                using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                {
                    using (IDatabase db = Common.GetDbInstance())
                    {               
                        // The first line is the fixed value 10 and the case name. The next lines
                        // are a fixed "0,,", the minimum and maximum iteration counts with the
                        // truncation error, and the output list.
                        sw.WriteLine("10,{0},", caseInfo.CaseName);
                        sw.WriteLine("0,,");
                        sw.WriteLine("{0},{1},{2}", caseInfo.MinInteration, caseInfo.MaxInteration, caseInfo.Truncationerror);
                        sw.WriteLine("{0},,", caseInfo.OutputList);                        

                    }
                }
                File.Copy(tmpFile, Path.Combine(hashPath, "runtime.in.csv"));
                #endregion 出力対象情報

                //sourceごとに、pattern.in.csv、pointsource.in.csv、あるいは、linesource.in.csvの作成
                foreach (SourceInfo sInfo in source)
                {
                    //長期の場合
                    if (caseInfo.TermFlg)
                    {
                        // For long-term cases the temporary name is pattern_mt for points (Type 1)
                        // and pattern_ln for anything else. The hash copy is renamed per source
                        // further down.
                        string filename = string.Format("pattern_{0}.in.csv", sInfo.Type == 1 ? "mt" : "ln");
                        tmpFile = Path.Combine(tmpPath.ToString(), filename);

                        using (IDatabase db = Common.GetDbInstance())
                        {
                            // The table and column prefixes are chosen by source type. For Type 1,
                            // CaseID 5 and ID 3 the query is "SELECT PATTERN_ID FROM PS_DETAIL
                            // WHERE CASE_ID = 5 AND POINT_ID = 3".
                            string query = string.Format(@"SELECT PATTERN_ID FROM {0}_DETAIL WHERE CASE_ID = {1} AND {2}_ID = {3}"
                                , sInfo.Type == 1 ? "PS" : "LS", caseInfo.CaseID, sInfo.Type == 1 ? "POINT" : "LINE", sInfo.ID);

                            int patternID = Convert.ToInt32(db.ExecuteScalar(query));

                            query = String.Format("SELECT * FROM RUNNING_PATTERN WHERE PATTERN_ID = {0}", patternID);
                            Dictionary<string, Object> wData = db.SelectUniqueRecord(query);


                            // HOLIDAY_F switches on the weekday and holiday rules. When it is
                            // false, only the per-month rates are used.
                            bool holidayStart = Convert.ToBoolean(wData["HOLIDAY_F"]);
                            List<bool> dayCanStart = new List<bool>();

                            List<string> holidayList = new List<string>();

                            if (holidayStart)
                            {
                                // Added in Sunday-to-Saturday order, so the list index equals the
                                // integer value of DayOfWeek (Sunday = 0) used in the lookup
                                // below.
                                dayCanStart.Add(Convert.ToBoolean(wData["SUN_F"]));
                                dayCanStart.Add(Convert.ToBoolean(wData["MON_F"]));
                                dayCanStart.Add(Convert.ToBoolean(wData["TUE_F"]));
                                dayCanStart.Add(Convert.ToBoolean(wData["WED_F"]));
                                dayCanStart.Add(Convert.ToBoolean(wData["THU_F"]));
                                dayCanStart.Add(Convert.ToBoolean(wData["FRI_F"]));
                                dayCanStart.Add(Convert.ToBoolean(wData["SAT_F"]));

                                query = String.Format("SELECT * FROM HOLIDAY WHERE PATTERN_ID = {0}", patternID);

                                using (DataSet ds2 = db.SelectData(query))
                                {
                                    foreach (DataRow dr in ds2.Tables[0].Rows)
                                    {
                                        // Holiday dates are kept as stored text. The lookup below
                                        // compares them with "month/day" strings without zero
                                        // padding, for example "1/5", so stored values must use
                                        // that exact form.
                                        holidayList.Add(dr["DATE"].ToString());
                                    }
                                }
                            }

                            // Keyed by MONTH, with each RATE split on commas into one string per
                            // hour. Key 0 holds the rates for start-allowed weekdays and holidays,
                            // and keys 1 to 12 hold the normal monthly rates. A duplicate MONTH
                            // makes Dictionary.Add throw ArgumentException.
                            Dictionary<int, string[]> monthlyRunningRate = new Dictionary<int, string[]>();

                            query = String.Format("SELECT * FROM RUNNING_RATE WHERE PATTERN_ID = {0} ORDER BY MONTH", patternID);

                            //稼働時間数の24時間単位での配列、稼働開始可能曜日配列、休日配列をもとに、各時間帯の稼働率パターン配列を作る
                            using (DataSet ds = db.SelectData(query))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    monthlyRunningRate.Add(Convert.ToInt32(dr["MONTH"]), dr["RATE"].ToString().Split(','));
                                }
                            }

                            // The same LTM_DATA query and ordering as amedas.in.csv, so exactly
                            // one rate is produced per meteorology record, in the same order.
                            query = String.Format("SELECT * FROM LTM_DATA WHERE LTM_ID = {0} ORDER BY DATE, HOUR", caseInfo.LtMeteorology);
                            StringBuilder sbRunningRate = new StringBuilder();
                            using (DataSet ds = db.SelectData(query))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    int hour;
                                    DateTime date = Convert.ToDateTime(dr["DATE"].ToString());
                                    //Hourが0～23になっているのを1～24に変更
                                    hour = Convert.ToInt32(dr["HOUR"].ToString()) - 1;

                                    // Rate selection works like this. Without HOLIDAY_F the
                                    // month's own rates apply. With it, a start-allowed weekday or
                                    // a listed holiday uses the key-0 rates, and any other day
                                    // falls back to the month's rates. For example, a Sunday with
                                    // SUN_F set at HOUR 14 reads monthlyRunningRate[0][13].
                                    if (!holidayStart)
                                    {
                                        sbRunningRate.AppendFormat(",{0}", monthlyRunningRate[date.Month][hour]);
                                    }
                                    else if (dayCanStart[(int)date.DayOfWeek])
                                    {
                                        sbRunningRate.AppendFormat(",{0}", monthlyRunningRate[0][hour]);
                                    }
                                    else if (holidayList.Contains(String.Format("{0}/{1}", date.Month, date.Day)))
                                    {
                                        sbRunningRate.AppendFormat(",{0}", monthlyRunningRate[0][hour]);
                                    }
                                    else
                                    {
                                        sbRunningRate.AppendFormat(",{0}", monthlyRunningRate[date.Month][hour]);
                                    }
                                }
                            }

                            // The builder starts every value with a comma, so Substring(1) below
                            // drops the first one. With no LTM_DATA rows the builder is empty, and
                            // Substring(1) throws.
                            using (StreamWriter sw = new StreamWriter(tmpFile, false, Encoding.Default))
                            {
                                if (sInfo.Type == 1)
                                {
                                    // A point source gets the header "1" and then one rate per
                                    // line.
                                    sw.WriteLine("1");
                                    foreach (string item in sbRunningRate.ToString().Substring(1).Split(','))
                                    {
                                        sw.WriteLine("{0}", item);
                                    }
                                }
                                else
                                {
                                    // A line source uses its LS_COORDINATES row count as the
                                    // number of columns. The header is that count followed by
                                    // count - 1 commas.
                                    query = string.Format(@"SELECT count(*) FROM LS_COORDINATES WHERE LINE_ID = {0}", sInfo.ID);
                                    int lineCount = Convert.ToInt32(db.ExecuteScalar(query));

                                    StringBuilder sb = new StringBuilder();

                                    for (int i = 0; i < lineCount - 1; i++)
                                    {
                                        sb.Append(",");
                                    }

                                    sw.WriteLine(@"{0}{1}", lineCount, sb.ToString());

                                    // Each rate is repeated once per line segment. For example, 3
                                    // segments and a rate of 0.5 give "0.5,0.5,0.5".
                                    foreach (string item in sbRunningRate.ToString().Substring(1).Split(','))
                                    {
                                        sb = new StringBuilder();

                                        for (int i = 0; i < lineCount; i++)
                                        {
                                            sb.AppendFormat(",{0}", item);
                                        }
                                        sw.WriteLine("{0}", sb.ToString().Substring(1));
                                    }
                                }
                            }

                        }
                        // The hash copy is named after the source, for example
                        // pattern_Stack1.in.csv. Two sources with the same Name would collide, and
                        // File.Copy would throw.
                        File.Copy(tmpFile, Path.Combine(hashPath, string.Format("pattern_{0}.in.csv", sInfo.Name)));
                    }
                    //短期の場合
                    else
                    {
                        //24 をSource数分　短期稼働率相対濃度ファイル
                        tmpFile = Path.Combine(tmpPath.ToString(), string.Format("pattern_{0}.in.csv", sInfo.Type == 1 ? "mt" : "lt"));

                        using (StreamWriter sw = new System.IO.StreamWriter(tmpFile, false, Encoding.Default))
                        {
                            using (IDatabase db = Common.GetDbInstance())
                            {
                                // Set to 1 for a point source. For a Type 2 source it is set to
                                // the number of its LS_COORDINATES rows, so each segment gets its
                                // own column.
                                int sourceCount = -1;

                                //短期線源と短期点源で処理を分ける
                                if (sInfo.Type == 2)
                                {
                                    string query = string.Format(@"SELECT count(*) FROM LS_COORDINATES WHERE LINE_ID = {0}", sInfo.ID);
                                    sourceCount = Convert.ToInt32(db.ExecuteScalar(query));
                                }
                                else
                                {
                                    sourceCount = 1;
                                }

                                StringBuilder sb = new StringBuilder();

                                for (int i = 0; i < sourceCount - 1; i++)
                                {
                                    sb.Append(",");
                                }

                                // The header is the column count followed by count - 1 commas, for
                                // example "3,," for three segments.
                                sw.WriteLine("{0}{1}", sourceCount, sb.ToString());

                                // One line per STM_DATA row in STM_SQ order, with that row's
                                // RUNNING_RATE repeated sourceCount times. A count of 0 leaves the
                                // builder empty, and Substring(1) then throws.
                                string query2 = string.Format("SELECT RUNNING_RATE FROM STM_DATA WHERE STM_ID = {0} ORDER BY STM_SQ;", caseInfo.StMeteorology);
                                using (DataSet ds = db.SelectData(query2))
                                {
                                    foreach (DataRow dr in ds.Tables[0].Rows)
                                    {
                                        sb = new StringBuilder();

                                        for (int i = 0; i < sourceCount; i++)
                                        {
                                            sb.AppendFormat(",{0}", dr["RUNNING_RATE"].ToString().Trim());
                                        }
                                        sw.WriteLine(sb.ToString().Substring(1));
                                    }
                                }
                            }
                        }
                        // Named per source in the same way as the long-term pattern copy.
                        File.Copy(tmpFile, Path.Combine(hashPath, string.Format("pattern_{0}.in.csv", sInfo.Name)));
                    }

                    #region 点源に関わるファイルの作成
                    if (sInfo.Type == 1)
                    {
                        //pointsource.in.csvの作成
                        tmpFile = Path.Combine(tmpPath.ToString(), "pointsource.in.csv");

                        using (StreamWriter sw = new StreamWriter(tmpFile, false, Encoding.Default))
                        {
                            using (IDatabase db = Common.GetDbInstance())
                            {
                                // The header line is the fixed count 1 followed by the case's
                                // molar weight.
                                sw.WriteLine("1,{0},,,,,", caseInfo.MolarWeight);

                                string query = string.Format("SELECT * FROM POINT_SOURCE WHERE POINT_ID = {0}", sInfo.ID);
                                Dictionary<string, object> wMainData = db.SelectUniqueRecord(query);

                                query = string.Format("SELECT * FROM PS_DETAIL WHERE POINT_ID = {0} AND CASE_ID = {1}", sInfo.ID, caseInfo.CaseID);
                                Dictionary<string, object> wOptData = db.SelectUniqueRecord(query);

                                // The stack line holds x, y, stack height, bore, altitude and the
                                // point name. An empty bore or altitude is written as 0.0.
                                sw.WriteLine("1,{0},{1},{2},{3},{4},{5}",
                                    wMainData["X"].ToString(),
                                    wMainData["Y"].ToString(),
                                    wMainData["STACK_HEIGHT"].ToString(),
                                    String.IsNullOrEmpty(wOptData["BORE"].ToString()) ? "0.0" : wOptData["BORE"].ToString(),
                                    String.IsNullOrEmpty(wMainData["ALTITUDE"].ToString()) ? "0.0" : wMainData["ALTITUDE"].ToString(),
                                    wMainData["POINT_NAME"].ToString());

                                // ConvertVolume turns VOLUME in the given UNIT into the flow rate
                                // named in its summary. An unlisted unit yields 0.
                                double flbVal = ConvertVolume(Convert.ToInt32(wOptData["UNIT"]), Convert.ToDouble(wOptData["VOLUME"]), caseInfo.MolarWeight);
                                string gasSpeed, gasVol;

                                // Exactly one of speed and volume carries a value. With SPEED_F
                                // set, GAS_VOLUME is divided by 3600 (7200 becomes 2) and the
                                // speed is 0. Otherwise GAS_SPEED is written as stored and the
                                // volume is 0.
                                if (Convert.ToBoolean(wOptData["SPEED_F"]))
                                {
                                    gasSpeed = "0";
                                    gasVol = String.IsNullOrEmpty(wOptData["GAS_VOLUME"].ToString()) ? "0.0" : (Convert.ToDouble(wOptData["GAS_VOLUME"]) / 3600).ToString();
                                }
                                else
                                {
                                    gasSpeed = String.IsNullOrEmpty(wOptData["GAS_SPEED"].ToString()) ? "0.0" : wOptData["GAS_SPEED"].ToString();
                                    gasVol = "0";
                                }

                                // GAS_TEMP is shifted from Celsius to Kelvin by adding 273.15, so
                                // 20 becomes 293.15. An empty value is written as 273.15.
                                string gasTemp = String.IsNullOrEmpty(wOptData["GAS_TEMP"].ToString()) ? "273.15" : (Convert.ToDouble(wOptData["GAS_TEMP"]) + 273.15).ToString();

                                // The downwash and plume/puff flags are written as 1 or 0,
                                // followed by flow, speed, volume and temperature.
                                sw.WriteLine("{0},{1},{2},{3},{4},{5},", Convert.ToBoolean(wOptData["DOWNWASH_F"]) ? 1 : 0, Convert.ToBoolean(wOptData["PLUMEPUFF_F"]) ? 1 : 0, flbVal, gasSpeed, gasVol, gasTemp);

                                sw.WriteLine("{0},,,,,,",caseInfo.Dmc);

                                if (caseInfo.AspectFlg)
                                {
                                    //微粒子を使う場合

                                    query = string.Format("SELECT * FROM PARTICLE_INFO WHERE POINT_ID = {0} AND CASE_ID = {1} ORDER BY CAST(PS_LOW AS INT);", sInfo.ID, caseInfo.CaseID);
                                    // Particle rows are sorted by PS_LOW cast to an integer, so
                                    // the size classes come out in numeric rather than text order.
                                    // The same ordering is used for the gravity line, the weight
                                    // line and droplet.in.csv.
                                    int countPS = 0;

                                    //微粒子の粒度情報と濃度情報を２行で書き込む
                                    using (DataSet ds = db.SelectData(query))
                                    {
                                        StringBuilder sbWeight = new StringBuilder();
                                        StringBuilder sbGraboty = new StringBuilder();
                                        countPS = ds.Tables[0].Rows.Count;
                                        foreach (DataRow dr in ds.Tables[0].Rows)
                                        {
                                            // WEIGHT_RATE is stored as a percentage and written as
                                            // a fraction, so 25 becomes 0.25.
                                            double dVal = Convert.ToDouble(dr["WEIGHT_RATE"]) / 100;
                                            sbWeight.AppendFormat(",{0}", dVal);
                                            sbGraboty.AppendFormat(",{0}", dr["GRAVITY"].ToString());
                                        }
                                        // Pads both lines to seven fields. With more than seven
                                        // classes the loop does not run and every class is still
                                        // written.
                                        for (int i = 0; i < 7 - countPS; i++)
                                        {
                                            sbWeight.Append(",");
                                            sbGraboty.Append(",");
                                        }
                                        // The gravity line is written before the weight line.
                                        // Substring(1) removes the leading comma that every
                                        // appended field carries.
                                        sw.WriteLine(sbGraboty.ToString().Substring(1));
                                        sw.WriteLine(sbWeight.ToString().Substring(1));

                                        // droplet.in.csv lists the class count and then one
                                        // low,high pair per class, in the same order as the lines
                                        // above.
                                        string dropletFile = Path.Combine(tmpPath.ToString(), "droplet.in.csv");

                                        using (StreamWriter sw2 = new StreamWriter(dropletFile, false, Encoding.Default))
                                        {
                                            sw2.WriteLine("{0},", countPS);

                                            foreach (DataRow dr in ds.Tables[0].Rows)
                                            {
                                                double doubleValue1 = Convert.ToDouble(dr["PS_LOW"]) * 1e-6;
                                                double doubleValue2 = Convert.ToDouble(dr["PS_HIGH"]) * 1e-6;

                                                // The bounds are scaled by 1e-6 and formatted with
                                                // two integer digits and no decimals. For example,
                                                // 2.5e-5 prints as "25E-06" and 1e-6 as "10E-07".
                                                sw2.WriteLine("{0},{1}", doubleValue1.ToString("00E+00"), doubleValue2.ToString("00E+00"));
                                            }
                                        }

                                        // Each point source gets its own droplet copy, named after
                                        // the source.
                                        File.Copy(dropletFile, Path.Combine(hashPath, string.Format("droplet_{0}.in.csv", sInfo.Name)));
                                    }
                                }
                                else
                                {
                                    //微粒子使用しない場合はデフォルトを使用
                                    sw.WriteLine("1,,,,,,");
                                    // Without particle data, a single class is written: "1" for
                                    // the gravity line and "1" for the weight line. The droplet
                                    // file then holds one class spanning 0 to 1.0E-5.
                                    sw.WriteLine("1,,,,,,");

                                    string tmpFile2 = Path.Combine(tmpPath.ToString(), "droplet.in.csv");
                                    using (StreamWriter sw2 = new StreamWriter(tmpFile2, false, Encoding.Default))
                                    {
                                        sw2.WriteLine("1,");
                                        sw2.WriteLine("0,1.0E-5");
                                    }

                                    File.Copy(tmpFile2, Path.Combine(hashPath, string.Format("droplet_{0}.in.csv", sInfo.Name)));
                                }
                            }
                        }
                        // Copied under a per-source name, so each point source keeps its own file
                        // in the hash folder.
                        File.Copy(tmpFile, Path.Combine(hashPath, string.Format("pointsource_{0}.in.csv", sInfo.Name)));
                    }
                    #endregion 点源に関わるファイルの作成

                    #region 線源に関わるファイルの作成
                    else
                    {
                        //linesource.in.csvの作成
                        tmpFile = Path.Combine(tmpPath.ToString(), "linesource.in.csv");

                        using (StreamWriter sw = new StreamWriter(tmpFile, false, Encoding.Default))
                        {
                            using (IDatabase db = Common.GetDbInstance())
                            {
                                string query = string.Format("SELECT * FROM LINE_SOURCE WHERE LINE_ID = {0};", sInfo.ID);
                                Dictionary<string, object> wMainData = db.SelectUniqueRecord(query);

                                query = string.Format("SELECT * FROM LS_DETAIL WHERE LINE_ID = {0} AND CASE_ID = {1};", sInfo.ID, caseInfo.CaseID);
                                Dictionary<string, object> wOptData = db.SelectUniqueRecord(query);


                                query = string.Format("SELECT * FROM LS_COORDINATES WHERE LINE_ID = {0} ORDER BY LINE_SQ;", sInfo.ID);

                                using (DataSet ds = db.SelectData(query))
                                {
                                    // The header is the number of segments and the molar weight.
                                    // Each segment then takes two lines.
                                    sw.WriteLine("{0},{1},,,,,", ds.Tables[0].Rows.Count, caseInfo.MolarWeight);

                                    // The same converted flow is written under every segment of
                                    // this line source.
                                    double flbVal = ConvertVolume(Convert.ToInt32(wOptData["UNIT"]), Convert.ToDouble(wOptData["VOLUME"]), caseInfo.MolarWeight);

                                    foreach (DataRow dr in ds.Tables[0].Rows)
                                    {
                                        // A segment line holds LINE_SQ, start x, start y, end x,
                                        // end y, the source's width and its name. The flow line
                                        // follows it.
                                        sw.WriteLine("{0},{1},{2},{3},{4},{5},{6}", dr["LINE_SQ"].ToString(), dr["XS"].ToString(), dr["YS"].ToString(), dr["XE"].ToString(), dr["YE"].ToString(), wMainData["LINE_WIDTH"].ToString(), wMainData["LINE_NAME"].ToString());
                                        sw.WriteLine("{0},,,,,,", flbVal);
                                    }
                                }
                            }
                        }
                        // Each line source gets its own linesource copy, named after the source.
                        File.Copy(tmpFile, Path.Combine(hashPath, string.Format("linesource_{0}.in.csv", sInfo.Name)));
                    }
                    #endregion

                    // The calculation steps run only after all of this source's input files have
                    // been written. The meteorology step runs only for long-term cases, and the
                    // building step only for point sources.
                    if (caseInfo.TermFlg)
                    {
                        //資料を取り込んだ前提でスキャン対象外に
                        ExecuteCalculationComponent.ExecuteMeteorology(false);
                    }

                    //建物影響出力を作る
                    if (sInfo.Type == 1)
                    {
                        ExecuteCalculationComponent.ExecuteBuilding(false);
                    }

                    // The term is passed as 1 for long-term and 0 for short-term, along with
                    // LtResult or StResult to match it.
                    ExecuteCalculationComponent.ExecuteSimulation(caseInfo.CaseID, caseInfo.TermFlg ? 1 : 0, caseInfo.TermFlg ? caseInfo.LtResult : caseInfo.StResult, sInfo.Type, sInfo.ID);

                    CopyCsvFileComponent.CopyCsvFile(caseInfo.CaseID, caseInfo.TermFlg ? 1 : 0, sInfo.Type, sInfo.ID);

                    // Loads this source's output files into the temporary tables. The receptor
                    // array lets output names be mapped back to receptor IDs.
                    SaveResult2DB(caseInfo.CaseID, sInfo.Type, sInfo.ID, sInfo.Name, caseInfo.TermFlg, receptor);
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// 即時結果の計算を行うボタンの処理です
        ///
        /// 即時結果の計算を行う
        /// </summary>
        /// <param name="caseInfo"></param>
        private static void ExecuteEverySource(int caseID, bool bSource, bool bTerm, bool bLtResult, bool bExport, ReceptorInfo[] receptorInfo)
        {
            // Maps source ID to display name. The name is stored in the result names built by
            // SaveResult2DB.
            Dictionary<int, string> sourceList = new Dictionary<int, string>();

            try
            {
                // When bLtResult is set, one entry is read per source listed for the case under
                // ITEM POINT_SOURCE or LINE_SOURCE. Otherwise a single entry with ID 0 stands for
                // all sources together.
                if (bLtResult)
                {
                    
                    // For bSource true and caseID 5, the join reads S_PARAMETER rows with ITEM
                    // 'POINT_SOURCE' and matches VALUE against POINT_SOURCE.POINT_ID to get each
                    // source's name.
                    string query = string.Format(@"SELECT SP.CASE_ID, SP.ITEM, SP.VALUE, S.{0}_ID, S.{0}_NAME FROM S_PARAMETER SP LEFT JOIN {0}_SOURCE S ON (SP.VALUE = S.{0}_ID) WHERE SP.CASE_ID = {1} AND SP.ITEM = '{0}_SOURCE';", bSource ? "POINT" : "LINE", caseID);

                    using (IDatabase db = Common.GetDbInstance())
                    {                        
                        using (DataSet ds = db.SelectData(query))
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Because of the LEFT JOIN, a listed source with no matching row
                                // gives a DBNull ID, and Convert.ToInt32 throws
                                // InvalidCastException on it. A duplicate ID makes Dictionary.Add
                                // throw.
                                sourceList.Add(Convert.ToInt32(dr[bSource ? "POINT_ID" : "LINE_ID"]), dr[bSource ? "POINT_NAME" : "LINE_NAME"].ToString());
                            }
                        }
                    }
                }
                else
                {
                    sourceList.Add(0, bSource ? "全点源" : "全線源");
                }

                foreach (int i in sourceList.Keys)
                {
                    // Source type is passed as 1 for points and 2 for lines, with the current ID
                    // (0 in the all-sources case).
                    MakeCsvFileComponent.GetDbToCsv(caseID, bTerm ? 1 : 0, bLtResult ? 1 : 0, bSource ? 1 : 2, i);

                    if (bTerm)
                    {
                        ExecuteCalculationComponent.ExecuteMeteorology(false);
                    }

                    if (bSource)
                    {
                        ExecuteCalculationComponent.ExecuteBuilding(false);
                    }
                    // In export mode only the input CSVs are produced and the meteorology and
                    // building steps run. Simulation, copying and result loading are skipped.
                    if (!bExport)
                    {
                        ExecuteCalculationComponent.ExecuteSimulation(caseID, bTerm ? 1 : 0, bLtResult ? 1 : 0, bSource ? 1 : 2, i);
                        CopyCsvFileComponent.CopyCsvFile(caseID, bTerm ? 1 : 0, bSource ? 1 : 2, i);
                        SaveResult2DB(caseID, bSource ? 1 : 2, i, sourceList[i], bTerm, receptorInfo);                        
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Turns the simulation's output CSVs into SQL statements written to a temporary file, then
        /// runs that file with Common.ExecuteHeavyQuery. Rows go into TMP_RESULT and
        /// TMP_RESULT_DATA. The line variable holds the most recent line read or statement built,
        /// so that the catch block can print it.
        /// </summary>
        private static void SaveResult2DB(int caseID, int sourceType, int sourceID, string sourceName, bool bTerm, ReceptorInfo[] receptor)
        {
            //最後のレコードに改行が入るとなぜだか落ちるので、1行づつ丁寧に読み込む
            string line = "";

            try
            {
                object tmpPath = Common.ReadSettingValue(SettingItem.TmpFolder);
                string tmpFile2 = Common.CreateTmpFile();

                //計算点名から計算点IDを作る
                int countGrid = -1;
                // Maps receptor names to IDs. A grid receptor (Type 1) is stored under "GRID", and
                // countGrid keeps its ID or stays -1. A second grid receptor or a repeated name
                // makes Dictionary.Add throw ArgumentException.
                Dictionary<string, int> d = new Dictionary<string, int>();
                List<int> lSort = new List<int>();

                for (int i = 0; i < receptor.Length; i++)
                {
                    if (receptor[i].Type == 1)
                    {
                        d.Add("GRID", receptor[i].ID);
                        countGrid = receptor[i].ID;
                    }
                    else
                    {
                        d.Add(receptor[i].Name, receptor[i].ID);
                        lSort.Add(receptor[i].ID);
                    }
                }

                lSort.Insert(0, countGrid);

                //シミュレーション名の取得
                string caseName = "";
                using (IDatabase db = Common.GetDbInstance())
                {
                    // The case name is the prefix of every output file name read below.
                    string query = string.Format("SELECT CASE_NAME FROM SIMULATION WHERE CASE_ID = {0}", caseID);
                    caseName = Convert.ToString(db.ExecuteScalar(query));
                }

                int days;
                int hours;
                int Maxnum;
                bool bExcept;
                string outFile;

                #region 長期条件
                if (bTerm)
                {
                    //まず、長期条件を取得して、期と時間帯を求める
                    days = 0;
                    hours = 0;

                    // timecodeファイルを読み込む
                    string tmpFile = Path.Combine(tmpPath.ToString(), "timecode.in.csv");
                    // Reads the eight-line timecode file written by ExecuteEverySource2: four date
                    // lines, then four hour lines.
                    using (StreamReader sw = new StreamReader(tmpFile, Encoding.Default))
                    {
                        string DayLine;
                        int DayV;

                        //期を求める
                        for (int i = 0; i < 4; i++)
                        {
                            DayLine = sw.ReadLine();

                            // Counts periods. A line counts when its first field parses as an
                            // integer other than 9999. For example, two real dates and two markers
                            // give days = 2.
                            if (DayLine != null && int.TryParse(DayLine.Trim().Split(',')[0].Trim(), out DayV) && DayV != 9999)
                            {
                                days++;
                            }
                        }

                        //時間帯を求める
                        for (int i = 0; i < 4; i++)
                        {
                            DayLine = sw.ReadLine();

                            // Counts time bands. Only first fields strictly between 0 and 99
                            // count, so "5,," counts while "99,," and "0,," do not.
                            if (DayLine != null && int.TryParse(DayLine.Trim().Split(',')[0].Trim(), out DayV) && 0 < DayV && DayV < 99)
                            {
                                hours++;
                            }
                        }
                    }

                    //1つのファイルから読み込んで書式を変える形とした
                    using (StreamWriter sw = new StreamWriter(tmpFile2))
                    {
                        using (IDatabase db = Common.GetDbInstance())
                        {
                            //全てを含めて、days+1 とhours+1のファイルを作る
                            for (int i = 0; i < days + 1; i++)
                            {
                                for (int j = 0; j < hours + 1; j++)
                                {
                                    string sResultName = string.Format("{0}{1}_{2}"
                                        , i != days ? "第" + (i + 1).ToString() + "期・" : "全期・"
                                        , j != hours ? "第" +(j + 1).ToString() + "時間帯平均" : "全時間帯平均"
                                        , sourceName);


                                    // Two rows are written per result set: one for this source,
                                    // and one with source type 0 and ID 0 whose name drops the "_"
                                    // + source name suffix. REPLACE INTO on the primary key means
                                    // later sources overwrite the same aggregate row instead of
                                    // adding new ones. Single quotes in names are doubled.
                                    line = string.Format("REPLACE INTO TMP_RESULT VALUES ({0}, {1}, {2}, {3}, '{4}', '{5}');", caseID, i * (hours + 1) + j + 1, sourceType, sourceID, sResultName.Replace("'", "''"), DateTime.Now.ToString());
                                    sw.WriteLine(line);                                    

                                    line = string.Format("REPLACE INTO TMP_RESULT VALUES ({0}, {1}, {2}, {3}, '{4}', '{5}');", caseID, i * (hours + 1) + j + 1, 0, 0, sResultName.Replace("_" + sourceName, "").Replace("'", "''"), DateTime.Now.ToString());

                                    sw.WriteLine(line);
                                }
                            }
                        }

                        using (IDatabase db = Common.GetDbInstance())
                        {
                            for (int i = 0; i < days + 1; i++)
                            {
                                for (int j = 0; j < hours + 1; j++)
                                {
                                    // File names follow "{case}_{period}x{band}.out.csv" with
                                    // 1-based numbers, for example "A_1x3.out.csv" for i = 0 and j
                                    // = 2. They are read as UTF-8 (code page 65001).
                                    string outFile2 = string.Format("{0}_{1}x{2}.out.csv", caseName.ToString(), (i + 1).ToString(), (j + 1).ToString());

                                    using (StreamReader sr = new System.IO.StreamReader(Path.Combine(tmpPath.ToString(), outFile2), Encoding.GetEncoding(65001)))
                                    {
                                        while (sr.Peek() >= 0)
                                        {
                                            // Output columns used are 0 to 2 for x, y and z, 4 for
                                            // concentration, 5 for deposition volume, 6 for
                                            // validation area and 7 for the receptor name. Column
                                            // 3 is not read.
                                            string[] values = sr.ReadLine().Trim().Split(',');

                                            // Numeric fields are inserted unquoted, as they appear
                                            // in the file. A name other than "grid" (any case)
                                            // must match a receptor name exactly after trimming,
                                            // or the dictionary lookup throws
                                            // KeyNotFoundException.
                                            line = string.Format("INSERT INTO TMP_RESULT_DATA (X, Y, Z, CASE_ID, RESULT_ID, SOURCE_TYPE, SOURCE_ID, RECEPTOR_ID,CONCENTRATION, DEPOSION_VOLUME, VALIDATION_AREA, UPDATE_DATE) VALUES ({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},'{11}');", values[0].Trim(), values[1].Trim(), values[2].Trim(), caseID, i * (hours + 1) + j + 1, sourceType, sourceID, values[7].Trim().ToUpper() == "GRID" ? d["GRID"] : d[values[7].Trim()], values[4].Trim(), values[5].Trim(), values[6].Trim(), DateTime.Now.ToString());
                                            sw.WriteLine(line);

                                        }
                                    }
                                }
                            }
                        }
                    }

                    // All statements for every period and band are executed in one
                    // ExecuteHeavyQuery call, and the script file is then deleted.
                    Common.ExecuteHeavyQuery(tmpFile2, "");
                    File.Delete(tmpFile2);
                }
                #endregion

                #region 短期条件
                else
                {
                    Maxnum = 0;
                    bExcept = false;

                    using (IDatabase db = Common.GetDbInstance())
                    {
                        string query = string.Format("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = 'ST_METEOROLOGY';", caseID);
                        // The ST_METEOROLOGY parameter value becomes the STM_ID used to name the
                        // per-row results. ST_RESULT is read as an integer, and any non-zero value
                        // sets bExcept.
                        Maxnum = Convert.ToInt32(db.ExecuteScalar(query));

                        query = string.Format("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = 'ST_RESULT';", caseID);
                        bExcept = Convert.ToBoolean(Convert.ToInt32(db.ExecuteScalar(query)));
                    }

                    using (IDatabase db = Common.GetDbInstance())
                    {
                        using (StreamWriter sw = new System.IO.StreamWriter(tmpFile2))
                        {
                            // Result ID 1 always holds the overall average, with source type and
                            // ID 0.
                            sw.WriteLine(string.Format("REPLACE INTO TMP_RESULT VALUES ({0}, 1, 0, 0, '平均値', '{1}');", caseID, DateTime.Now.ToString()));

                            if (!bExcept)
                            {
                                // When ST_RESULT is 0, every STM_DATA row also gets result ID
                                // STM_SQ + 1 with a descriptive name. For example, STM_SQ 3, 'NE',
                                // speed 2, stability 4 and rate 1 become result 4, named
                                // "短期3（風向:45°、風速:2m/s、安定度:DD、稼動率:1）". A WIND_DIRECTION2 of -1 is
                                // shown as Calm, and stabilities 1 to 7 map to A, B, C, DD, DN, E,
                                // F.
                                sw.WriteLine(string.Format("REPLACE INTO TMP_RESULT SELECT {0} as CASE_ID , STM_SQ + 1 as RESULT_ID , 0 as SOURCE_TYPE , 0 as SOURCE_ID , '短期' || STM_SQ || '（' || CASE WIND_DIRECTION2 WHEN -1 THEN 'Calm' ELSE '風向:'|| CASE WIND_DIRECTION1 WHEN 'N' THEN '0°' ELSE    CASE WIND_DIRECTION1 WHEN 'NNE' THEN '22.5°' ELSE    CASE WIND_DIRECTION1 WHEN 'NE' THEN '45°' ELSE    CASE WIND_DIRECTION1 WHEN 'ENE' THEN '67.5°' ELSE     CASE WIND_DIRECTION1 WHEN 'E' THEN '90°' ELSE    CASE WIND_DIRECTION1 WHEN 'ESE' THEN '112.5°' ELSE    CASE WIND_DIRECTION1 WHEN 'SE' THEN '135°' ELSE    CASE WIND_DIRECTION1 WHEN 'SSE' THEN '157.5°' ELSE    CASE WIND_DIRECTION1 WHEN 'S' THEN '180°' ELSE    CASE WIND_DIRECTION1 WHEN 'SSW' THEN '202.5°' ELSE    CASE WIND_DIRECTION1 WHEN 'SW' THEN '225°' ELSE    CASE WIND_DIRECTION1 WHEN 'WSW' THEN '247.5°' ELSE    CASE WIND_DIRECTION1 WHEN 'W' THEN '270°' ELSE    CASE WIND_DIRECTION1 WHEN 'WNW' THEN '292.5°' ELSE    CASE WIND_DIRECTION1 WHEN 'NW' THEN '315°' ELSE    CASE WIND_DIRECTION1 WHEN 'NNW' THEN '337.5°'    END END END END END END END END END END END END END END END END END || '、風速:' || WIND_SPEED || 'm/s、安定度:' || CASE STABILITY WHEN 1 THEN 'A' ELSE    CASE STABILITY WHEN 2 THEN 'B' ELSE    CASE STABILITY WHEN 3 THEN 'C' ELSE    CASE STABILITY WHEN 4 THEN 'DD' ELSE    CASE STABILITY WHEN 5 THEN 'DN' ELSE    CASE STABILITY WHEN 6 THEN 'E' ELSE    CASE STABILITY WHEN 7 THEN 'F' END    END END END END END END || '、稼動率:' || RUNNING_RATE || '）' as RESULT_NAME , '{1}' as UPDATE_DATE FROM STM_DATA WHERE STM_ID = {2};", caseID, DateTime.Now.ToString(), Maxnum));
                            }
                        }

                        // The TMP_RESULT rows must exist before the count below, which is why this
                        // script runs before the data script is built.
                        Common.ExecuteHeavyQuery(tmpFile2, "");
                        File.Delete(tmpFile2);

                        string query2 = string.Format("SELECT count(*) FROM TMP_RESULT WHERE CASE_ID = {0}", caseID);
                        // Maxcount is the case's TMP_RESULT row count minus one, so the loop reads
                        // files 0000 through Maxcount, with file i feeding result i + 1. One
                        // average plus 5 rows gives a count of 6 and files _0000 to _0005. Because
                        // REPLACE keeps fixed keys, later sources do not inflate this count.
                        int Maxcount = Convert.ToInt32(db.ExecuteScalar(query2)) - 1;

                        // A new temporary file is needed because the previous one was executed and
                        // deleted.
                        tmpFile2 = Common.CreateTmpFile();
                        using (StreamWriter sw = new StreamWriter(tmpFile2))
                        {
                            for (int i = 0; i < Maxcount + 1; i++)
                            {
                                 // Short-term file names use a zero-padded four-digit index, for
                                 // example "A_0003.out.csv". Unlike the long-term files, they are
                                 // read with Encoding.Default.
                                 outFile = string.Format("{0}_{1}.out.csv", caseName, i.ToString("0000"));

                                using (StreamReader sr = new StreamReader(Path.Combine(tmpPath.ToString(), outFile), Encoding.Default))
                                {
                                    //最後のレコードに改行が入っているとしぬので、丁寧に読み込む
                                    while (sr.Peek() >= 0)
                                    {
                                        // The raw line is kept in line before splitting, so a
                                        // failing line can be printed in the catch block.
                                        string[] values = (line = sr.ReadLine()).Trim().Split(',');

                                        line = string.Format("INSERT INTO TMP_RESULT_DATA (X, Y, Z, CASE_ID, RESULT_ID, SOURCE_TYPE, SOURCE_ID, RECEPTOR_ID,CONCENTRATION, DEPOSION_VOLUME, VALIDATION_AREA, UPDATE_DATE) VALUES ({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},'{11}');", values[0].Trim(), values[1].Trim(), values[2].Trim(), caseID, i + 1, sourceType, sourceID, values[7].Trim().ToUpper() == "GRID" ? d["GRID"] : d[values[7].Trim()], values[4].Trim(), values[5].Trim(), values[6].Trim(), DateTime.Now.ToString());
                                        sw.WriteLine(line);

                                    }
                                }
                            }
                        }

                        Common.ExecuteHeavyQuery(tmpFile2, "");
                        File.Delete(tmpFile2);
                    }

                    #endregion
                }
            }
            catch (Exception)
            {
                // Prints the last line or statement, then each of its comma-separated fields, to
                // the console before rethrowing.
                Console.WriteLine(line);

                foreach (string item in line.Trim().Split(','))
                {
                    Console.WriteLine(item);
                }

                throw;
            }
        }

        /// <summary>
        /// Adds RECEPTOR_SQ to the temporary data, appends totals summed over sources, optionally
        /// drops the per-source rows, and replaces the case's rows in RESULT and RESULT_DATA. In
        /// LIKE '%_SOURCE' the underscore is a single-character wildcard. The count only chooses
        /// the progress caption: more than one match shows "平均値の算出".
        /// </summary>
        private static void UpdateResultTable(int caseID, bool bPC)
        {
            int count = -1;

            using (IDatabase db = Common.GetDbInstance())
            {
                string query = string.Format("SELECT count(*) FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM LIKE '%_SOURCE'", caseID);
                count = Convert.ToInt32(db.ExecuteScalar(query));
            }

            List<string> quries5 = new List<string>();

            // Rebuilds TMP_RESULT_DATA with RECEPTOR_SQ from TMP_RECEPTOR, matched on receptor ID
            // and on the text of X, Y and Z. X, Y and Z are not carried into the new table, and
            // rows with no match keep a null RECEPTOR_SQ.
            quries5.Add("CREATE TABLE TMP_RESULT_DATA2 AS SELECT   D.CASE_ID ,D.RESULT_ID ,D.SOURCE_TYPE ,D.SOURCE_ID ,D.RECEPTOR_ID ,R.RECEPTOR_SQ ,D.CONCENTRATION ,D.DEPOSION_VOLUME ,D.VALIDATION_AREA ,D.UPDATE_DATE FROM TMP_RESULT_DATA D LEFT JOIN TMP_RECEPTOR R  ON (D.RECEPTOR_ID = R.RECEPTOR_ID AND D.X = CAST(R.X as string) AND D.Y = CAST(R.Y as string) AND D.Z = CAST(R.Z as string) );");
            //テーブル構成を調整しないと、456ではねられる
            quries5.Add("DROP TABLE IF EXISTS TMP_RESULT_DATA;");
            // The rebuilt table takes the original name, so later statements and the final INSERT
            // ... SELECT * see the new column layout.
            quries5.Add("ALTER TABLE TMP_RESULT_DATA2 RENAME TO TMP_RESULT_DATA;");

            // Adds one total row per case, result, receptor and sequence, with source type and ID
            // 0. For example, concentrations 0.2 and 0.3 from two sources at one point give 0.5.
            // Every row present at this moment is included in the sums.
            quries5.Add(string.Format(@"INSERT INTO TMP_RESULT_DATA SELECT
 CASE_ID 
,RESULT_ID 
,0 AS SOURCE_TYPE 
,0 AS SOURCE_ID 
,RECEPTOR_ID 
,RECEPTOR_SQ 
,SUM(CAST(CONCENTRATION as double)) as CONCENTRATION 
,SUM(CAST(DEPOSION_VOLUME as double)) as DEPOSION_VOLUME 
,SUM(CAST(VALIDATION_AREA as integer)) as VALIDATION_AREA 
, '{0}' as UPDATE_DATE 
FROM TMP_RESULT_DATA 
GROUP BY 
  CASE_ID 
,RESULT_ID 
,RECEPTOR_ID 
,RECEPTOR_SQ;", DateTime.Now.ToString()));

            // Summed validation areas are turned back into a flag, so a sum of 2 becomes 1 while 0
            // stays 0.
            quries5.Add("UPDATE TMP_RESULT_DATA SET VALIDATION_AREA = 1 WHERE 0 < VALIDATION_AREA;");

            Common.ExecuteHeavyQuery(quries5.ToArray(), (1 < count ? "平均値の算出" : "結果を格納中"));

            quries5 = new List<string>();
           

            // When bPC is false, the per-source rows (types 1 and 2) are deleted, and only the
            // type-0 totals reach RESULT_DATA.
            if (!bPC)
            {
                //短期予測の動的検算処理の場合、地点単位で消す必要が在る
                quries5.Add("DELETE FROM TMP_RESULT_DATA WHERE SOURCE_TYPE in (1,2);");
            }

            // All stored results for the case are deleted before the insert, so the temporary
            // tables fully replace them. SELECT * depends on the temporary and permanent tables
            // having the same column order.
            quries5.Add(string.Format("DELETE FROM RESULT_DATA WHERE CASE_ID = {0};", caseID));
            quries5.Add(string.Format("DELETE FROM RESULT WHERE CASE_ID = {0};", caseID));

            quries5.Add("INSERT INTO RESULT SELECT * FROM TMP_RESULT;");
            quries5.Add("INSERT INTO RESULT_DATA SELECT * FROM TMP_RESULT_DATA;");

            Common.ExecuteHeavyQuery(quries5.ToArray(), "結果を格納中");
        }

        /// <summary>
        /// 一時テーブルの作成を行います。
        /// </summary>
        private static void CreateTemporaryTable(ReceptorInfo[] receptor)
        {
            // Builds a comma-led list of receptor IDs. An empty receptor array leaves it empty and
            // throws before any table is touched.
            StringBuilder sb = new StringBuilder();

            foreach (ReceptorInfo r in receptor)
            {
                sb.AppendFormat(",{0}", r.ID);
            }

            if (sb.ToString().Length == 0)
            {
                throw new Exception("計算点が指定されていません。");
            }

            List<string> quries = new List<string>();
            string query;

            query = "DROP TABLE IF EXISTS TMP_RECEPTOR;";
            quries.Add(query);

            // Coordinates are rounded to 6 minus the length of X's integer part, and the same
            // number of places, taken from X, is applied to Y and Z. For example, X = 1234.56789
            // has integer part 1234 of length 4, so it rounds to 2 places and gives 1234.57.
            // UpdateResultTable compares these values as text with the output coordinates.
            query = string.Format(@"CREATE TABLE TMP_RECEPTOR AS SELECT RECEPTOR_ID, RECEPTOR_SQ, ROUND(X, 6 - LENGTH(CAST(X AS INT))) AS X, ROUND(Y, 6 - LENGTH(CAST(X AS INT))) AS Y, ROUND(Z, 6 - LENGTH(CAST(X AS INT))) AS Z, ALTITUDE, RECEPTOR_NAME, SITE_F FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID in ({0})", sb.ToString().Substring(1));
            quries.Add(query);

            query = "DROP TABLE IF EXISTS TMP_RESULT;";
            quries.Add(query);

            // REPLACE INTO in SaveResult2DB relies on this four-column primary key to overwrite
            // rows instead of duplicating them.
            query = "CREATE TABLE TMP_RESULT (CASE_ID int NOT NULL, RESULT_ID int NOT NULL, SOURCE_TYPE int NOT NULL DEFAULT 0, SOURCE_ID int NOT NULL, RESULT_NAME text NOT NULL, UPDATE_DATE text DEFAULT CURRENT_TIMESTAMP,PRIMARY KEY (CASE_ID, RESULT_ID, SOURCE_TYPE, SOURCE_ID));";
            quries.Add(query);

            query = "DROP TABLE IF EXISTS TMP_RESULT_DATA;";
            quries.Add(query);

            // X, Y and Z are text columns, so the values read from output files keep their written
            // form for the text join in UpdateResultTable.
            query = "CREATE TABLE TMP_RESULT_DATA (X TEXT,Y TEXT,Z TEXT,CASE_ID INT, RESULT_ID INT, SOURCE_TYPE INT, SOURCE_ID INT, RECEPTOR_ID INT, RECEPTOR_SQ INT, CONCENTRATION FLOAT TEXT, DEPOSION_VOLUME TEXT, VALIDATION_AREA TEXT, UPDATE_DATE TEXT);";
            quries.Add(query);
            
            using (IDatabase db = Common.GetDbInstance())
            {
                db.ExecuteQueries(quries.ToArray());
            }
        }

        /// <summary>
        /// 一時テーブルの破棄を行います。
        /// </summary>
        private static void DropTemporaryTable()
        {
            // Plain DROP TABLE without IF EXISTS, so all three tables must already exist, as they
            // do after CreateTemporaryTable.
            List<string> quries = new List<string>();

            quries.Add("DROP TABLE TMP_RECEPTOR;");
            quries.Add("DROP TABLE TMP_RESULT_DATA;");
            quries.Add("DROP TABLE TMP_RESULT;");

            using (IDatabase db = Common.GetDbInstance())
            {
                db.ExecuteQueries(quries.ToArray());
                // Optimization runs on the same connection right after the drops.
                db.Optimization(false);
            }
        }

        /// <summary>
        /// Returns the number of S_PARAMETER rows for the case with exactly this ITEM. Single
        /// quotes in item are doubled before the value goes into the query text.
        /// </summary>
        private static int CountOptionItem(int caseID, string item)
        {
            int count = -1;

            using (IDatabase db = Common.GetDbInstance())
            {
                string query = string.Format("SELECT count(*) FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}';", caseID, item.ToString().Replace("'", "''"));
                count = Convert.ToInt32(db.ExecuteScalar(query));
            }
            return count;
        }


        /// <summary>
        /// 液落下流量[m^3/sec]を算出します。
        /// </summary>
        /// <param name="unit"></param>
        /// <param name="volume"></param>
        /// <param name="weight"></param>
        /// <returns></returns>
        private static double ConvertVolume(int unit, double volume, double weight)
        {
            // A unit code outside 1 to 8 leaves the result at 0.0.
            double volumeConverted = 0.0;

            switch (unit)
            {
                //cm^3/h
                case 1:
                // Codes 1 to 4 and 5 to 8 share conversions in pairs. For example, 3600 cm³/h
                // becomes 3600 × 1e-6 / 3600 = 1e-6.
                case 5:
                    volumeConverted = (volume * 1E-6) / 3600.0;
                    break;
                //L/h
                case 2:
                case 6:
                    // For example, 3600 L/h becomes 3600 × 1e-3 / 3600 = 0.001.
                    volumeConverted = (volume * 1E-3) / 3600.0;
                    break;
                //m^3/h
                case 3:
                case 7:
                    // For example, 7200 m³/h becomes 2.
                    volumeConverted = volume / 3600.0;
                    break;
                //Kg/h
                case 4:
                case 8:
                    // For example, weight 29 gives a density of about 1293.2. Then 1 kg/h becomes
                    // 1 / (1293.2 × 1e-3) / 3600, or about 2.15e-4.
                    double densityOfGas = 1000.0 * weight / 22.425615;
                    volumeConverted = volume / (densityOfGas * 1E-3) / 3600.0;
                    break;
            }

            return volumeConverted;
        }
    }
}
