/*
 * Loads dispersion-calculation output CSV files from the configured temporary folder into result
 * tables and stores them through ResultComponent, either for one emission source (EnterDataToDB)
 * or as a sum over sources (SumUpAllSource). EnterDataToDB reads the run name from runtime.in.csv
 * and deletes the case's stored results for that source. It then branches on the simulation's
 * term_f flag into a long-term path, whose result headers come from SetLtmResultTable, or a
 * short-term path, whose headers come from SetStmResultTable. Both helpers append header rows to
 * the "result" table and return the counts that decide how many output files are read, so the
 * result_id numbering in the helpers and in the data loops has to match. Every path ends by
 * handing the whole DataSet to ResultComponent.SubmitChangeResult.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.ComponentModel.Design;
using System.IO;

namespace DALROTRA
{
    /// <summary>
    /// 結果出力プログラム処理部品
    /// </summary>
    public class EnterDataToDBComponent
    {

        /// <summary>
        /// 計算結果ファイルをデータベースに登録する
        /// </summary>
        /// <param name="caseID">ケースID</param>
        /// <param name="sourceType">発生源種別</param>
        /// <param name="sourceID">発生源ID</param>
        public static void EnterDataToDB(int caseID, int sourceType, int sourceID)
        {
            // Created here so the finally block always has an object to dispose; either branch
            // replaces it with the DataSet returned by GetResult.
            DataSet dsTable = new DataSet();

            try
            {
                string strRfname = "";//読み込みファイル
                // Temporary folder from settings; every CSV this class reads is opened from it:
                // runtime, timecode, meteorology, pattern and the per-result output files.
                string m_pathInput = ((string)Common.ReadSettingValue(SettingItem.TmpFolder)).ToString();

                // Only the first line of runtime.in.csv is used; its second comma-separated field
                // becomes the base name of the output files, e.g. a line "x,run1" leads to files
                // such as "run1_1x1.out.csv" or "run1_0000.out.csv".
                using (StreamReader srRuntime = new StreamReader(System.IO.Path.Combine(m_pathInput, "runtime.in.csv"), Encoding.Default))
                {
                    try
                    {
                        string strRunTime = srRuntime.ReadLine();
                        string[] values = strRunTime.Trim().Split(',');
                        // A first line without a comma throws IndexOutOfRangeException here, and
                        // an empty file throws on Trim; both end in the outer catch.
                        strRfname = values[1];
                    }
                    finally
                    {
                        ((IDisposable)srRuntime).Dispose();
                    }
                }

                // Set from term_f; true selects the long-term branch below and false the
                // short-term branch.
                bool validationArea = false;
                int intStOutputAve;
                //シミュレーションモード取得
                using (DataSet tableSimulation = ResultComponent.GetSimulation(caseID))
                {
                    using (DataView dvSimulation = new DataView(tableSimulation.Tables["simulation"]))
                    {
                        // Only the first simulation row is read; an empty table makes the DataView
                        // indexer throw.
                        validationArea = Convert.ToBoolean(dvSimulation[0]["term_f"]);
                        using (DataView dvParam = new DataView(tableSimulation.Tables["s_parameter"]))
                        {
                            // ST_RESULT defaults to 0 when absent; 0 makes SetStmResultTable list
                            // every short-term condition from the meteorology file, while any
                            // other value makes it create only the single average result.
                            dvParam.RowFilter = "item = 'ST_RESULT'";
                            if (0 < dvParam.Count)
                            {
                                intStOutputAve = Convert.ToInt32(dvParam[0]["value"]);
                            }
                            else
                            {
                                intStOutputAve = 0;
                            }
                        }

                    }

                }

                //発生源情報取得
                string strSourceName = null;

                // For a positive sourceID the suffix becomes "_" plus the point or line source
                // name and is appended to long-term result names; sourceID 0 or below gives an
                // empty suffix, and a sourceType other than 1 or 2 leaves it null, which adds
                // nothing when concatenated.
                if (0 < sourceID)
                {

                    switch (sourceType)
                    {
                        case 1:

                            using (DataSet tablePointSource = ResultComponent.GetPointSource())
                            {
                                using (DataView dvSource = new DataView(tablePointSource.Tables["POINT_SOURCE"]))
                                {
                                    // The filter embeds the integer ID; dvSource[0] throws if no
                                    // point source has that ID.
                                    dvSource.RowFilter = string.Format("POINT_ID = {0}", sourceID);
                                    strSourceName = "_" + dvSource[0]["POINT_NAME"].ToString();

                                }
                            }

                            break;
                        case 2:

                            using (DataSet tableLineSource = ResultComponent.GetLineSource())
                            {
                                using (DataView dvSource = new DataView(tableLineSource.Tables["LINE_SOURCE"]))
                                {
                                    dvSource.RowFilter = string.Format("LINE_ID = {0}", sourceID);
                                    // Same lookup for line sources; an unmatched ID throws on the
                                    // indexer.
                                    strSourceName = "_" + dvSource[0]["LINE_NAME"].ToString();
                                }
                            }

                            break;
                    }
                }
                else
                {
                    strSourceName = "";
                }

                //データベースの結果有りフラグ初期化
                using (DataSet dsRst = ResultComponent.GetResult(caseID, true))
                {
                    using (DataTable tableResult = dsRst.Tables["result"])
                    {
                        // Selects the stored result rows of this case for exactly this source type
                        // and ID; they are deleted and submitted here, in a separate call from the
                        // new rows submitted at the end.
                        string filter = string.Format("source_type = {0} and source_id = {1}", sourceType.ToString(), sourceID.ToString());
                        DataRow[] rows = tableResult.Select(filter, "");
                        // When no row matches, nothing is submitted.
                        if (0 < rows.Length)
                        {
                            for (int i = 0; i < rows.Length; i++)
                            {
                                rows[i].Delete();
                            }
                            ResultComponent.SubmitChangeResult(dsRst);
                        }
                    }
                }

                // Long-term branch: one output file per period and time-band combination.
                if (validationArea)
                {
                    //長期
                    int intIndexCount = 0;
                    int intReOutputAve = 0;

                    int intIndexCnt = 0;
                    int[] intReceptorIDs;
                    string resultHash = "";

                    using (DataSet tableSimulation = ResultComponent.GetSimulation(caseID))
                    {
                        using (DataView dv = new DataView(tableSimulation.Tables["s_parameter"]))
                        {
                            dv.RowFilter = "item = 'RECEPTOR'";
                            // The receptor count is the number of RECEPTOR parameter rows; it
                            // sizes the ID arrays and bounds the receptor loop used while reading
                            // each file.
                            intIndexCnt = dv.Count;
                            intReceptorIDs = new int[intIndexCnt];

                            for (int i = 0; i < intIndexCnt; i++)
                            {
                                intReceptorIDs[i] = Convert.ToInt32(dv[i]["value"]);

                            }

                            using (DataView dv1 = new DataView(tableSimulation.Tables["simulation"]))
                            {
                                // A blank result_hash later makes the code load results with case
                                // ID -1 instead of this case.
                                resultHash = dv1[0]["result_hash"].ToString();
                            }
                        }
                    }

                    //受容点IDを格納する配列の定義
                    int[] intReIDs = new int[intIndexCnt];

                    //受容点ID群を配列に格納（grid_fの降順）
                    using (DataSet tableReceptor = ResultComponent.GetReceptor(intReceptorIDs, true))
                    {
                        using (DataView dvReceptor = new DataView(tableReceptor.Tables["receptor"]))
                        {
                            // Receptors are ordered by grid_f descending; each output file is
                            // consumed line by line in this order, so lines are matched to
                            // receptors purely by position.
                            dvReceptor.Sort = "grid_f desc";
                            for (int i = 0; i < intIndexCnt; i++)
                            {
                                // If GetReceptor returns fewer receptor rows than there are
                                // RECEPTOR parameters, this indexer throws.
                                intReIDs[i] = int.Parse(dvReceptor[i]["receptor_id"].ToString());
                            }
                        }
                    }
                    // Picks which stored result DataSet receives the new header and data rows;
                    // whichever is loaded is the one submitted after the loops.
                    if (!"".Equals(resultHash.Trim()))
                    {
                        dsTable = ResultComponent.GetResult(caseID, true);
                    }
                    else
                    {
                        dsTable = ResultComponent.GetResult(-1, true);
                    }
                    // Adds one result row per period and time-band combination and returns
                    // "periods,bands", e.g. "2,3".
                    string setResult = SetLtmResultTable(dsTable, caseID, strSourceName, sourceType, sourceID);
                    // With two fields the counts are taken from the text; otherwise both stay 0
                    // and only the file "_1x1" is read.
                    if (setResult.Split(',').Length > 1)
                    {
                        string[] values = setResult.Split(',');
                        intReOutputAve = int.Parse(values[0]);
                        intIndexCount = int.Parse(values[1]);

                    }

                    using (DataTable tableResult = dsTable.Tables["result_data"])
                    {
                        // Both loops run one index past the counts, matching SetLtmResultTable
                        // where the last index in each dimension is the all-periods or all-bands
                        // average; with 2 periods and 3 bands this reads 3 × 4 = 12 files,
                        // "run1_1x1.out.csv" through "run1_3x4.out.csv".
                        for (int intDir = 0; intDir < intReOutputAve + 1; intDir++)
                        {
                            for (int intWs = 0; intWs < intIndexCount + 1; intWs++)
                            {
                                string strYdir = string.Format("{0}_{1}x{2}.out.csv", strRfname, (intDir + 1).ToString(), (intWs + 1).ToString());

                                using (StreamReader srRuntime = new StreamReader(System.IO.Path.Combine(m_pathInput, strYdir), Encoding.Default))
                                {
                                    try
                                    {
                                        // One-element array reused so each receptor's coordinates
                                        // are fetched with its own GetReceptor call.
                                        int[] arrReids = new int[1];

                                        for (int i = 0; i < intIndexCnt; i++)
                                        {

                                            arrReids[0] = intReIDs[i];

                                            using (DataSet tableReceptor = ResultComponent.GetReceptor(arrReids, true))
                                            {
                                                using (DataView dvReceptor = new DataView(tableReceptor.Tables["receptor_coordinates"]))
                                                {
                                                    // Each coordinate row of the receptor consumes
                                                    // exactly one line of the output file, so a file
                                                    // must have one line per coordinate of every
                                                    // receptor, in the same order.
                                                    int reCnt = dvReceptor.Count;

                                                    int[] rePointId = new int[reCnt];

                                                    double[] reX = new double[reCnt];

                                                    double[] reY = new double[reCnt];

                                                    double[] reAlti = new double[reCnt];

                                                    for (int j = 0; j < reCnt; j++)
                                                    {
                                                        rePointId[j] = Convert.ToInt32(dvReceptor[j]["receptor_sq"]);
                                                        string strX = dvReceptor[j]["x"].ToString();
                                                        string strY = dvReceptor[j]["y"].ToString();
                                                        // Rounding example: x "139.7654321" gives "139.7654"
                                                        // as its first 8 characters, the '.' sits at index
                                                        // 3, so the value is rounded to 6 - 3 = 3 decimals,
                                                        // 139.765; text with no '.' in those 8 characters
                                                        // gives index -1 and 7 decimals.
                                                        string strX1 = strX.Substring(0, strX.Length > 8 ? 8 : strX.Length);
                                                        string strY1 = strY.Substring(0, strY.Length > 8 ? 8 : strY.Length);
                                                        int xCount = strX1.IndexOf(".", 0);
                                                        int yCount = strY1.IndexOf(".", 0);
                                                        reX[j] = Math.Round(Convert.ToDouble(dvReceptor[j]["x"]), Math.Max(0, 6 - xCount), MidpointRounding.AwayFromZero);
                                                        reY[j] = Math.Round(Convert.ToDouble(dvReceptor[j]["y"]), Math.Max(0, 6 - yCount), MidpointRounding.AwayFromZero);

                                                        // A missing altitude (DBNull converts to an empty
                                                        // string) is taken as 0.
                                                        if (string.IsNullOrEmpty(dvReceptor[j]["altitude"].ToString()))
                                                        {
                                                            reAlti[j] = 0;
                                                        }
                                                        else
                                                        {
                                                            reAlti[j] = Convert.ToDouble(dvReceptor[j]["altitude"]);
                                                        }

                                                        // Uses fields 4, 5 and 6 as concentration,
                                                        // deposition and the validation-area flag; a line
                                                        // with fewer than seven fields throws, and reading
                                                        // past the end of the file gives null and throws on
                                                        // Trim.
                                                        string[] readline = srRuntime.ReadLine().Trim().Split(',');
                                                        string consentration = readline[4].Trim();
                                                        string deposition = readline[5].Trim();
                                                        string validation_area = readline[6].Trim();
                                                        bool v_area = false;

                                                        // Only the exact text "1" marks the point as inside
                                                        // the validation area; any other text is false.
                                                        if (validation_area.Equals("1"))
                                                        {
                                                            v_area = true;
                                                        }
                                                        else
                                                        {
                                                            v_area = false;
                                                        }

                                                        DataRow rowResult = tableResult.NewRow();

                                                        // Any concentration whose text starts with "-1" is
                                                        // stored as 0. This includes values like "-1.0" and
                                                        // also "-12".
                                                        if (consentration.StartsWith("-1", StringComparison.Ordinal))
                                                            consentration = "0";

                                                        rowResult["case_id"] = caseID;
                                                        // Same numbering as SetLtmResultTable: with 2
                                                        // periods and 3 bands, intDir 1 and intWs 2 give 1 ×
                                                        // 4 + 2 + 1 = 7, the header row created there for j
                                                        // = 1, i = 2.
                                                        rowResult["result_id"] = (intDir * (intIndexCount + 1) + intWs) + 1;
                                                        rowResult["source_type"] = sourceType;
                                                        rowResult["source_id"] = sourceID;
                                                        rowResult["receptor_id"] = intReIDs[i];
                                                        rowResult["receptor_sq"] = rePointId[j];
                                                        // Convert.ToSingle parses with the current culture;
                                                        // text that is not a number throws and aborts the
                                                        // whole load.
                                                        rowResult["concentration"] = Convert.ToSingle(consentration);
                                                        rowResult["deposion_volume"] = Convert.ToSingle(deposition);
                                                        rowResult["validation_area"] = v_area;

                                                        tableResult.Rows.Add(rowResult);
                                                    }

                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        ((IDisposable)srRuntime).Dispose();
                                    }
                                }
                            }
                        }
                    }
                    // Header rows from SetLtmResultTable and all data rows go to the store in this
                    // single call.
                    ResultComponent.SubmitChangeResult(dsTable);
                }
                else
                {
                    //短期
                    int intIndexCnt1 = 0;
                    int[] intReceptorIDs;
                    string resultHash = "";
                    // Short-term branch: receptor IDs and result_hash are collected exactly as in
                    // the long-term branch.
                    using (DataSet tableSimulation = ResultComponent.GetSimulation(caseID))
                    {
                        using (DataView dv = new DataView(tableSimulation.Tables["s_parameter"]))
                        {
                            dv.RowFilter = "item = 'RECEPTOR'";
                            intIndexCnt1 = dv.Count;
                            intReceptorIDs = new int[intIndexCnt1];
                            for (int i = 0; i < intIndexCnt1; i++)
                            {
                                intReceptorIDs[i] = Convert.ToInt32(dv[i]["value"]);
                            }
                            using (DataView dv1 = new DataView(tableSimulation.Tables["simulation"]))
                            {
                                resultHash = dv1[0]["result_hash"].ToString();
                            }

                        }


                    }
                    int[] intReIDs = new int[intIndexCnt1];

                    using (DataSet tableReceptor = ResultComponent.GetReceptor(intReceptorIDs, true))
                    {
                        using (DataView dvReceptor = new DataView(tableReceptor.Tables["receptor"]))
                        {
                            // Same grid_f descending order, which again fixes the receptor order
                            // in which each output file is read.
                            dvReceptor.Sort = "grid_f desc";
                            for (int i = 0; i < intIndexCnt1; i++)
                            {
                                intReIDs[i] = Convert.ToInt32(dvReceptor[i]["receptor_id"]);
                            }
                        }
                    }
                    // Same rule as the long-term branch: a blank result_hash loads results with
                    // case ID -1.
                    if (!"".Equals(resultHash.Trim()))
                    {
                        dsTable = ResultComponent.GetResult(caseID, true);
                    }
                    else
                    {
                        dsTable = ResultComponent.GetResult(-1, true);
                    }
                    // Returns the number of short-term conditions n, or 0 when ST_RESULT is
                    // nonzero, after adding result rows whose result_id is the condition index
                    // plus 1, with index 0 being the average.
                    int intCnt = SetStmResultTable(dsTable, caseID, intStOutputAve, sourceType, sourceID);

                    using (DataTable tableResult = dsTable.Tables["result_data"])
                    {
                        // Reads files "_0000" to n; for n = 3 that is run1_0000.out.csv to
                        // run1_0003.out.csv with result IDs 1 to 4, for n = 1 only "_0001" with
                        // result ID 2, and for n = 0 only "_0000" with result ID 1.
                        for (int intId = 0; intId < intCnt + 1; intId++)
                        {
                            if (intCnt == 1 && intId == 0)
                            {
                                //STM1つの場合、ダミー行いれないためスキップ
                            }
                            else
                            {
                                string strYdir = string.Format("{0}_{1}.out.csv", strRfname, intId.ToString("0000"));
                                string csvpath = System.IO.Path.Combine(m_pathInput, strYdir);
                                // Writes each file name and its full path to the console before
                                // the file is opened.
                                Console.WriteLine("{0}, {1}", strYdir, csvpath);

                                // Not wrapped in using; the finally block below disposes it even
                                // when reading throws.
                                StreamReader srRuntime = new StreamReader(csvpath, Encoding.Default);
                                try
                                {
                                    int[] arrReids = new int[1];

                                    for (int i = 0; i < intIndexCnt1; i++)
                                    {

                                        arrReids[0] = intReIDs[i];
                                        using (DataSet tableReceptor = ResultComponent.GetReceptor(arrReids, true))
                                        {
                                            using (DataView dvReceptor = new DataView(tableReceptor.Tables["receptor_coordinates"]))
                                            {
                                                int reCnt = dvReceptor.Count;
                                                int[] rePointId = new int[reCnt];

                                                double[] reX = new double[reCnt];

                                                double[] reY = new double[reCnt];

                                                double[] reAlti = new double[reCnt];

                                                for (int j = 0; j < reCnt; j++)
                                                {
                                                    rePointId[j] = Convert.ToInt32(dvReceptor[j]["receptor_sq"]);
                                                    string strX = dvReceptor[j]["x"].ToString();
                                                    string strY = dvReceptor[j]["y"].ToString();
                                                    string strX1 = strX.Substring(0, strX.Length > 8 ? 8 : strX.Length);
                                                    string strY1 = strY.Substring(0, strY.Length > 8 ? 8 : strY.Length);
                                                    int xCount = strX1.IndexOf(".", 0);
                                                    int yCount = strY1.IndexOf(".", 0);
                                                    reX[j] = Math.Round(Convert.ToDouble(dvReceptor[j]["x"]), Math.Max(0, 6 - xCount), MidpointRounding.AwayFromZero);
                                                    reY[j] = Math.Round(Convert.ToDouble(dvReceptor[j]["y"]), Math.Max(0, 6 - yCount), MidpointRounding.AwayFromZero);

                                                    if (string.IsNullOrEmpty(dvReceptor[j]["altitude"].ToString()))
                                                    {
                                                        reAlti[j] = 0;
                                                    }
                                                    else
                                                    {
                                                        reAlti[j] = Convert.ToDouble(dvReceptor[j]["altitude"]);
                                                    }


                                                    // Same line format as the long-term files: fields 4,
                                                    // 5 and 6, one line per receptor coordinate.
                                                    string[] readline = srRuntime.ReadLine().Trim().Split(',');
                                                    string consentration = readline[4].Trim();
                                                    string deposition = readline[5].Trim();
                                                    string validation_area = readline[6].Trim();

                                                    bool v_area = false;

                                                    if (validation_area.Equals("1"))
                                                    {
                                                        v_area = true;
                                                    }
                                                    else
                                                    {
                                                        v_area = false;
                                                    }

                                                    // Any concentration text starting with "-1",
                                                    // including "-12", is stored as 0.
                                                    if (consentration.StartsWith("-1", StringComparison.Ordinal))
                                                        consentration = "0";

                                                    DataRow rowResult = tableResult.NewRow();

                                                    rowResult["case_id"] = caseID;
                                                    // result_id intId + 1 matches the i + 1 that
                                                    // SetStmResultTable gives the header row for the
                                                    // same index.
                                                    rowResult["result_id"] = intId + 1;

                                                    rowResult["source_type"] = sourceType;
                                                    rowResult["source_id"] = sourceID;
                                                    // arrReids[0] holds intReIDs[i] at this point, so
                                                    // this is the same receptor ID the long-term branch
                                                    // stores.
                                                    rowResult["receptor_id"] = arrReids[0];
                                                    rowResult["receptor_sq"] = rePointId[j];
                                                    rowResult["concentration"] = Convert.ToSingle(consentration);
                                                    rowResult["deposion_volume"] = Convert.ToSingle(deposition);
                                                    rowResult["validation_area"] = v_area;

                                                    tableResult.Rows.Add(rowResult);

                                                }
                                            }
                                        }
                                    }
                                }
                                finally
                                {
                                    ((IDisposable)srRuntime).Dispose();
                                }
                            }
                        }
                    }
                    // Header rows from SetStmResultTable and the data rows are submitted together.
                    ResultComponent.SubmitChangeResult(dsTable);
                }

                return;
            }
            catch (Exception excp)
            {
                // Shows the message through MessageBoxComment and rethrows, so callers still
                // receive the original exception.
                MessageBoxComment.ErrorMessage(excp.Message);
                throw;
            }
            finally
            {
                // Runs on success and failure alike and disposes whichever DataSet dsTable refers
                // to at that moment.
                dsTable.Dispose();
            }
        }

        /// <summary>
        /// 和処理
        /// </summary>
        /// <param name="intCaseId"></param>
        /// <param name="intTerm"></param>
        public static void SumUpAllSource(int intCaseId, int intTerm, int intLtResult)
        {
            // Builds summed results for the case under source type 0 and source ID 0: it writes
            // header rows through one of the helpers, then adds one result_data row per Hashtable
            // returned by ResultComponent.SumConcentration for each distinct stored result_id and
            // each receptor.
            int[] intReIDs;
            DataSet dsTable = new DataSet();
            int intIndexCount = 0;
            int intSourceCount = 0;
            string resultHash = "";
            try
            {
                //受容点IDを配列に格納する
                using (DataSet tableSimulation = ResultComponent.GetSimulation(intCaseId))
                {
                    using (DataTable tableParam = tableSimulation.Tables["s_parameter"])
                    {
                        // Receptor IDs are kept in parameter-row order here, since rows are built
                        // per receptor rather than read positionally from files.
                        DataRow[] rowReceptor = tableParam.Select("item = 'RECEPTOR'", "");
                        intIndexCount = rowReceptor.Length;
                        intReIDs = new int[intIndexCount];

                        for (int i = 0; i < intIndexCount; i++)
                        {
                            intReIDs[i] = Convert.ToInt32(rowReceptor[i]["value"]);
                        }

                        DataRow[] rowPoint = tableParam.Select("item = 'POINT_SOURCE'", "");
                        DataRow[] rowLine = tableParam.Select("item = 'LINE_SOURCE'", "");

                        // Sets the number compared with the summed VALIDATION_AREA: when
                        // intLtResult is 1 every POINT_SOURCE and LINE_SOURCE row counts, e.g. 3 +
                        // 2 = 5; otherwise each kind present counts once, so the same case gives
                        // 2.
                        if (intLtResult == 1)
                        {
                            intSourceCount = rowPoint.Length + rowLine.Length;
                        }
                        else
                        {
                            if (rowPoint.Length != 0) { intSourceCount++; }
                            if (rowLine.Length != 0) { intSourceCount++; }
                        }
                        using (DataView dv1 = new DataView(tableSimulation.Tables["simulation"]))
                        {
                            // Only the first simulation row's result_hash is used, with the same
                            // blank-means-case--1 rule as EnterDataToDB.
                            resultHash = dv1[0]["result_hash"].ToString();
                        }

                    }

                }

                int[] intReIDCount = new int[intIndexCount];

                //受容点毎の総座標数の配列に格納する
                using (DataSet tableReceptor = ResultComponent.GetReceptor(intReIDs, true))
                {
                    using (DataTable tableReceptor1 = tableReceptor.Tables["receptor_coordinates"])
                    {
                        for (int i = 0; i < intIndexCount; i++)
                        {
                            // Counts the coordinate rows of each receptor with a receptor_id
                            // filter on the coordinates table.
                            DataRow[] rowReceptor1 = tableReceptor1.Select(string.Format("receptor_id = {0}", intReIDs[i].ToString()), "");
                            intReIDCount[i] = rowReceptor1.Length;
                        }
                    }

                }

                if (!"".Equals(resultHash.Trim()))
                {
                    dsTable = ResultComponent.GetResult(intCaseId, true);
                }
                else
                {
                    dsTable = ResultComponent.GetResult(-1, true);
                }

                // intTerm 1 builds long-term headers; any other value builds short-term headers.
                if (intTerm == 1)
                {
                    // Summed headers get source type 0, source ID 0 and no name suffix; the
                    // returned counts are not needed because result IDs are taken from stored
                    // results below.
                    SetLtmResultTable(dsTable, intCaseId, "", 0, 0);
                }
                else
                {
                    // ST_RESULT is read again here with the same default of 0 when the parameter
                    // is absent.
                    int intOutputAve = 0;
                    using (DataSet tableSimulation = ResultComponent.GetSimulation(intCaseId))
                    {
                        using (DataView dv = new DataView(tableSimulation.Tables["s_parameter"]))
                        {
                            dv.RowFilter = "item = 'ST_RESULT'";
                            if (0 < dv.Count)
                            {
                                intOutputAve = Convert.ToInt32(dv[0]["value"]);
                            }
                            else
                            {
                                intOutputAve = 0;
                            }
                        }
                    }


                    SetStmResultTable(dsTable, intCaseId, intOutputAve, 0, 0);
                }

                int intResultCount = 0;

                // Result IDs come from a separate GetResult call for the case, not from dsTable,
                // so an ID shared by several sources appears once per source until RemoveDup
                // reduces them.
                using (DataSet tableResult = ResultComponent.GetResult(intCaseId, true))
                {
                    int[] intResultIDs;
                    using (DataTable tableR = tableResult.Tables["result"])
                    {
                        intResultCount = tableR.Rows.Count;
                        intResultIDs = new int[intResultCount];

                        DataRow[] rowR = tableR.Select("", "");
                        for (int i = 0; i < rowR.Length; i++)
                        {
                            intResultIDs[i] = Convert.ToInt32(rowR[i]["result_id"]);
                        }
                    }

                    int[] intKeyResultIDs = new int[intResultCount];
                    // RemoveDup sorts intResultIDs in place and returns each distinct ID once, in
                    // ascending order.
                    intKeyResultIDs = RemoveDup(intResultIDs);

                    List<Hashtable> lsHtValue = new List<Hashtable>();
                    DataRow resultRow;

                    for (int k = 0; k < intKeyResultIDs.Length; k++)
                    {
                        int[] keyResultId = new int[] { intKeyResultIDs[k] };
                        for (int i = 0; i < intIndexCount; i++)
                        {
                            // Called once per result ID and receptor; each returned Hashtable must
                            // provide RECEPTOR_SQ, CONCENTRATION, DEPOSION_VOLUME and
                            // VALIDATION_AREA.
                            lsHtValue = ResultComponent.SumConcentration(intCaseId, keyResultId, intReIDs[i]);
                            for (int j = 0; j < lsHtValue.Count; j++)
                            {
                                bool validationArea = false;
                                // The summed point counts as inside the validation area only when
                                // VALIDATION_AREA equals the source count exactly; with 5 counted
                                // sources a value of 4 gives false.
                                if (Convert.ToInt32(lsHtValue[j]["VALIDATION_AREA"]) == intSourceCount)
                                {
                                    validationArea = true;
                                }
                                else
                                {
                                    validationArea = false;
                                }

                                using (DataTable dtResult = dsTable.Tables["result_data"])
                                {
                                    // Rows go into dsTable's result_data and reach the store only
                                    // through the single submit after all loops.
                                    resultRow = dtResult.NewRow();
                                    resultRow["case_id"] = intCaseId;
                                    resultRow["result_id"] = keyResultId[0];
                                    resultRow["source_type"] = 0;
                                    resultRow["source_id"] = 0;
                                    resultRow["receptor_id"] = intReIDs[i];
                                    resultRow["receptor_sq"] = Convert.ToInt32(lsHtValue[j]["RECEPTOR_SQ"]);
                                    resultRow["concentration"] = Convert.ToSingle(lsHtValue[j]["CONCENTRATION"]);
                                    resultRow["deposion_volume"] = Convert.ToSingle(lsHtValue[j]["DEPOSION_VOLUME"]);
                                    resultRow["validation_area"] = validationArea;
                                    dtResult.Rows.Add(resultRow);
                                }
                            }
                        }
                    }
                }
                ResultComponent.SubmitChangeResult(dsTable);
            }
            catch
            {
                // Rethrows unchanged with no message; the finally block still disposes dsTable.
                throw;
            }
            finally
            {
                dsTable.Dispose();
            }
        }

        /// <summary>
        /// 重複除去
        /// </summary>
        /// <param name="originArray"></param>
        /// <returns></returns>
        private static int[] RemoveDup(int[] originArray)
        {
            // An empty array is returned as is; a null array throws on Length.
            if (originArray.Length <= 0) return originArray;
            // Sorting changes the caller's array in place, which lets duplicates be found by
            // comparing neighbours.
            Array.Sort<int>(originArray);
            // First pass counts distinct values so the result array is sized exactly; e.g. [3, 1,
            // 3, 2] sorts to [1, 2, 3, 3], giving count 3.
            int count = 1;
            for (int i = 1; i < originArray.Length; i++)
                if (originArray[i] != originArray[i - 1]) count++;

            int[] distinctArray = new int[count];
            int k = 0;
            // Second pass copies the first element and each value differing from its predecessor,
            // so the example yields [1, 2, 3].
            distinctArray[k++] = originArray[0];
            for (int i = 1; i < originArray.Length; i++)
            {
                if (originArray[i] != originArray[i - 1])
                    distinctArray[k++] = originArray[i];
            }
            return distinctArray;
        }


        /// <summary>
        /// 長期の結果設定
        /// </summary>
        /// <param name="intCaseId"></param>
        private static string SetLtmResultTable(DataSet dsResult, int intCaseId, string strSourceName, int intSourceType, int intSourceId)
        {
            // Reads up to four period lines and four time-band lines from timecode.in.csv, appends
            // one result row for every period and band combination, including one extra index in
            // each dimension for the overall average, and returns the counts as "periods,bands".
            string strTimecodeFilePath = System.IO.Path.Combine(((string)Common.ReadSettingValue(SettingItem.TmpFolder)).ToString(), "timecode.in.csv");
            StreamReader srTimeCode = new StreamReader(strTimecodeFilePath, Encoding.Default);
            string strReadline;
            string[] values;
            int intReOutputAve1 = 0;//長期解析の気象データ期別群番号、合計
            int intIndexCount1 = 0;//長期解析の気象データ時間数合計

            try
            {
                // Each of the first four lines whose first field is not "9999" counts as a period;
                // missing lines are not counted, so the count ranges from 0 to 4.
                for (int i = 0; i < 4; i++)
                {
                    strReadline = srTimeCode.ReadLine();
                    if (strReadline != null)
                    {
                        values = strReadline.Trim().Split(',');
                        if (!"9999".Equals(values[0].Trim()))
                        {
                            intReOutputAve1++;
                        }
                    }
                }

                // The next four lines count as time bands unless their first field is "99", again
                // 0 to 4.
                for (int i = 0; i < 4; i++)
                {
                    strReadline = srTimeCode.ReadLine();
                    if (strReadline != null)
                    {
                        values = strReadline.Trim().Split(',');
                        if (!"99".Equals(values[0].Trim()))
                        {
                            intIndexCount1++;
                        }
                    }
                }
            }
            finally
            {
                ((System.IDisposable)srTimeCode).Dispose();
            }

            // The array is indexed only by j, and each name is rebuilt for every i before being
            // copied into its row.
            string[] strColumns = new string[(intReOutputAve1 + 1) * (intIndexCount1 + 1)];

            using (DataTable tableResult = dsResult.Tables["result"])
            {
                for (int j = 0; j < intReOutputAve1 + 1; j++)
                {
                    for (int i = 0; i < intIndexCount1 + 1; i++)
                    {

                        // The last j (equal to the period count) gets the all-periods label; other
                        // j values are labelled as period j + 1.
                        if (j == intReOutputAve1)
                        {
                            strColumns[j] = "全期・";
                        }
                        else
                        {
                            strColumns[j] = "第" + (j + 1).ToString() + "期・";
                        }

                        // Likewise the last i gets the all-bands average label and the others band
                        // i + 1.
                        if (i == intIndexCount1)
                        {
                            strColumns[j] += "全時間帯平均";
                        }
                        else
                        {
                            strColumns[j] += "第" + (i + 1).ToString() + "時間帯平均";
                        }

                        DataRow rowResult = tableResult.NewRow();

                        // IDs run in row-major order from 1; with 2 periods and 3 bands this gives
                        // 12 rows, j = 1, i = 2 is ID 7, and ID 12 is the all-periods, all-bands
                        // average.
                        rowResult["result_id"] = (j * (intIndexCount1 + 1) + i + 1);
                        rowResult["result_name"] = strColumns[j] + strSourceName;
                        rowResult["case_id"] = intCaseId;
                        rowResult["source_type"] = intSourceType;
                        rowResult["source_id"] = intSourceId;

                        tableResult.Rows.Add(rowResult);
                    }
                }
            }
            // EnterDataToDB splits this text on the comma to size its file loops.
            return intReOutputAve1.ToString() + "," + intIndexCount1.ToString();//計算出した繰返し計算件数とループする合計
        }
        /// <summary>
        /// 短期の結果設定
        /// </summary>
        /// <param name="intCaseId"></param>
        private static int SetStmResultTable(DataSet dsResult, int intCaseId, int intOutputAve, int intSourceType, int intSourceId)
        {
            // Stability classes indexed by the meteorology file's third column: value k in 1 to 7
            // maps to arrayDir[k - 1], e.g. 4 gives "DD"; any other value throws
            // IndexOutOfRangeException.
            string[] arrayDir = new string[] { "A", "B", "C", "DD", "DN", "E", "F" };

            //for後に使用するための初期設定
            object objRpathput = Common.ReadSettingValue(SettingItem.TmpFolder);
            string metcsv = System.IO.Path.Combine(objRpathput.ToString(), "meteorology_st.in.csv");

            string strReadline;
            string[] values;

            //1行目から項目数の件数取得
            using (StreamReader srResult = new StreamReader(metcsv, Encoding.Default))
            {
                // The first line is skipped; the first field of the second line is the number n of
                // short-term conditions.
                strReadline = srResult.ReadLine();
                //２行目
                values = srResult.ReadLine().Trim().Split(',');
            }
            int intIndexCount1 = Convert.ToInt32(values[0]);//短期気象解析のデータ件数
            // Arrays have n + 1 slots so condition i (1 to n) sits at index i; index 0 stays null
            // and is never used for a name.
            string[] intReOutputWS1 = new string[intIndexCount1 + 1];//添字合わせるために1件多くインスタンス、風速
            string[] intReOutputWD1 = new string[intIndexCount1 + 1];//添字合わせるために1件多くインスタンス、風向
            string[] arrDir1 = new string[intIndexCount1 + 1];//大気安定度
            string[] arrPattern1 = new string[intIndexCount1 + 1];//稼働時間帯

            int intOutputAve1;


            // Condition details are loaded only when ST_RESULT is 0.
            if (intOutputAve == 0)
            {
                using (StreamReader srR = new StreamReader(metcsv, Encoding.Default))
                {
                    //1年平均＋データ見出し2行を読込済みとし、データ件数分を読み込む
                    srR.ReadLine();
                    // After the two skipped lines, n data lines are read; a file with fewer lines
                    // gives null and throws on Trim.
                    srR.ReadLine();
                    for (int i = 1; i < intIndexCount1 + 1; i++)
                    {
                        strReadline = srR.ReadLine();
                        values = strReadline.Trim().Split(',');

                        intReOutputWS1[i] = values[1];
                        // A wind speed parsing to 0 marks the condition as calm by storing "-1" as
                        // its direction; double.Parse uses the current culture.
                        if (double.Parse(intReOutputWS1[i]) == 0d)
                        {
                            intReOutputWD1[i] = "-1";
                        }
                        else
                        {
                            intReOutputWD1[i] = values[0].Trim();
                        }
                        intOutputAve1 = Convert.ToInt32(values[2]);
                        arrDir1[i] = arrayDir[intOutputAve1 - 1];


                    }
                }

                //添字は1から。。。
                int intLine = 1;
                // pattern.in.csv supplies the operating-rate text for each condition, stored from
                // index 1 in file order.
                using (StreamReader srPattern = new StreamReader(System.IO.Path.Combine(((string)Common.ReadSettingValue(SettingItem.TmpFolder)).ToString(), "pattern.in.csv"), Encoding.Default))
                {
                    //1行目はスキップ
                    strReadline = srPattern.ReadLine();
                    // The header line decides the format: without a comma each later line is taken
                    // whole, otherwise only its first field is used.
                    int tmpCnt2 = strReadline.IndexOf(",", 0);

                    //2行目以降を読み込み
                    strReadline = srPattern.ReadLine();
                    while (strReadline != null)
                    {
                        if (tmpCnt2 == -1)
                        {
                            arrPattern1[intLine] = strReadline;
                        }
                        else
                        {
                            values = strReadline.Trim().Split(',');
                            arrPattern1[intLine] = values[0];
                        }
                        intLine++;
                        strReadline = srPattern.ReadLine();
                    }
                }
            }
            else
            {
                // A nonzero ST_RESULT forces the count to 0, so only the average row with
                // result_id 1 is created and 0 is returned.
                intIndexCount1 = 0;

            }


            string[] strColumns = new string[intIndexCount1 + 1];

            using (DataTable tableResult = dsResult.Tables["result"])
            {
                for (int i = 0; i < intIndexCount1 + 1; i++)
                {
                    // With exactly one condition the average row is skipped, leaving only
                    // result_id 2.
                    if (intIndexCount1 == 1 && i == 0)
                    {
                        //STM1つの場合、ダミー行いれないためスキップ
                    }
                    else
                    {
                        if (i == 0)
                        {
                            strColumns[i] = "平均値";
                        }
                        else
                        {
                            string Seichu = "";
                            // Calm conditions omit direction and speed and show only stability and
                            // operating rate.
                            if ("-1".Equals(intReOutputWD1[i]))
                            {

                                Seichu = "Calm、" + "安定度:" + arrDir1[i] + "、稼働率:" + arrPattern1[i];
                            }
                            else
                            {
                                Seichu = "風向:" + intReOutputWD1[i] + "°、" + "風速:" + intReOutputWS1[i] + "m/s、" + "安定度:" + arrDir1[i] + "、" + "稼働率:" + arrPattern1[i];
                            }
                            // The name is the short-term label, the condition number i and the
                            // details in parentheses.
                            strColumns[i] = "短期" + i + "(" + Seichu + ")";
                        }
                        DataRow rowResult = tableResult.NewRow();
                        rowResult["case_id"] = intCaseId;
                        // result_id i + 1 must match the intId + 1 written by EnterDataToDB for
                        // the file with the same index.
                        rowResult["result_id"] = i + 1;
                        rowResult["result_name"] = strColumns[i];

                        rowResult["source_type"] = intSourceType;
                        rowResult["source_id"] = intSourceId;
                        tableResult.Rows.Add(rowResult);
                    }
                }
            }

            // Returns n, or 0 for a nonzero ST_RESULT; the caller reads files 0 to this value.
            return intIndexCount1;
        }
    }
}
