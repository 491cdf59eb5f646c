/*
 * Runs the calculation for one case and keeps its simulation parameters. Caluculation reads the
 * case's SIMULATION row and S_PARAMETER rows, then calls ExecuteEverySource once for point sources
 * and once for line sources. Each pass runs either once per listed source ID or once under ID 0,
 * and it writes CSV input, prepares meteorology and building input, runs the simulation and
 * records results through the static DBController state. Unless exporting, Caluculation then
 * stores the case-level totals. Caluculation2 and ExecuteEverySource2 follow the same decisions
 * but only produce the input files. SetSimParameter, InputS_Parameter and SubmitChangeSimulation
 * write parameters in three ways: a direct REPLACE, an in-memory upsert on a DataTable, or a list
 * of SQL statements built from a DataSet's pending changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace DALROTRA
{
	/// <summary>
	/// Only static members, and no fields of its own; state between steps passes through
	/// DBController's static setters and through the database and the files the called components
	/// write.
	/// </summary>
	public class CalculationComponent
    {
        /// <summary>
        /// Entry point for a full run. Progress is reported through tspBar and tssLabel. boolExport
        /// true stops after the input files are written, so neither the per-source results nor the
        /// case totals are stored. Which source types run depends on TERM_F, the LT_RESULT
        /// parameter and how many POINT_SOURCE and LINE_SOURCE rows exist. Exceptions from any step
        /// propagate to the caller.
        /// </summary>
        public static void Caluculation(int intCaseId, ProgressBar tspBar, Label tssLabel, bool boolExport)
        {
            // These locals start at 0, so a case with no matching parameter rows runs no pass for
            // that type except in the long-term annual-average branch.
            int intPointSourceCount = 0;
            int intLineSourceCount = 0;
            int intTerm = 0;
            int intLtResult = 0;


            try
            {
                // GetSimulation fills dsSim through ref and reports failure by returning false; on
                // failure an error message is shown and nothing else runs, and the bar and label
                // are left as they were.
                DataSet dsSim = new DataSet();
                if (!ResultComponent.GetSimulation(ref dsSim, intCaseId))
                {
                    MessageBoxComment.ErrorMessage("［致命的なエラー］計算情報の取得に失敗しました。");
                    return;
                }

                // Counts and flags are copied into the int locals inside this block, so they stay
                // usable after the table and view are disposed at its end.
                using (DataTable dtSimulation = dsSim.Tables["SIMULATION"])
                using (DataView dv = new DataView(dsSim.Tables["S_PARAMETER"]))
                {
                    // 点源にセットされる値を取得
                    dv.RowFilter = "item = 'POINT_SOURCE'";
                    // dv.Count is the number of S_PARAMETER rows with this item, so a case with
                    // three POINT_SOURCE rows gives 3. The column is written as item here and ITEM
                    // elsewhere; DataTable column lookup ignores case unless two columns differ
                    // only by case.
                    intPointSourceCount = dv.Count;

                    // 線源にセットされる値を取得
                    dv.RowFilter = "item = 'LINE_SOURCE'";
                    // Reusing the view replaces the earlier filter; the point-source count is
                    // already kept in its own local.
                    intLineSourceCount = dv.Count;

                    // Only the first SIMULATION row is read; the query is expected to return the
                    // single row for this case.
                    intTerm = Convert.ToBoolean(dtSimulation.Rows[0]["TERM_F"]) ? 1 : 0;
                    // The filter is set again before the LT_RESULT value is read, so dv[0] below
                    // refers to the first LT_RESULT row, not to a source row.
                    dv.RowFilter = "item = 'LT_RESULT'";
                    // The long-term annual average mode applies only when an LT_RESULT parameter
                    // exists and equals 1; otherwise it is 0.
                    intLtResult = 0 < dv.Count ? Convert.ToInt32(dv[0]["VALUE"]) : 0;
                }

                // Three paths follow. The first is long-term with LT_RESULT 1, which runs per
                // source. The second is long-term otherwise, and the third is short-term. The
                // second and third differ only in the intLtResult they pass to each pass: the
                // stored value in the long-term case, and a literal 0 in the short-term case.
                if (intTerm == 1)
                {
                    // In this mode both source types run without checking counts, and a type with
                    // no listed sources runs zero iterations.
                    if (intLtResult == 1)
                    {
                        // ［点源］計算を実行
                        tssLabel.Text = @"点源計算中...";
                        // The item string is passed with its single quotes because
                        // ExecuteEverySource puts it straight into a RowFilter expression.
                        ExecuteEverySource(intCaseId,
                                           (int)RoadSource.PointSource,
                                           "'POINT_SOURCE'",
                                           intTerm,
                                           intLtResult,
                                           tspBar,
                                           boolExport
                                           );
                        // ExecuteEverySource leaves the bar at Maximum after its last source, so
                        // it is reset before the line-source pass starts from zero.
                        tspBar.Value = 0;

                        // ［線源］計算を実行
                        tssLabel.Text = @"線源計算中...";
                        ExecuteEverySource(intCaseId,
                                            (int)RoadSource.LineSource,
                                            "'LINE_SOURCE'",
                                            intTerm,
                                            intLtResult,
                                            tspBar,
                                            boolExport
                                            );

                        // In export mode the method ends here with the bar at the line-source
                        // pass's final value.
                        if (!boolExport)
                        {
                            //------------
                            // データ格納
                            //------------
                            tspBar.Value = 0;
                            tssLabel.Text = @"データ格納中...";

                            // The flag and the case, term and annual-average setters are all
                            // applied before executeProcessSum runs, so that call runs after this
                            // case's values are in place.
                            DBController.flgExecuted = true;

                            // ケースＩＤ
                            DBController.setCaseId(intCaseId);
                            // These fixed values of 25, 50 and 100 assume the bar's Maximum is at
                            // least 100; ProgressBar.Value throws ArgumentOutOfRangeException
                            // outside Minimum..Maximum.
                            tspBar.Value = 25;

                            // 長期
                            DBController.setTerm(intTerm);
                            // 長期年平均
                            DBController.setLtResult(intLtResult);
                            // The annual-average branch does not remove rows afterwards, so the
                            // bar goes from 50 straight to 100.
                            tspBar.Value = 50;

                            // プロセス実行
                            DBController.executeProcessSum();
                            // Per-source results stay as they are here; rows with source ID 0 are
                            // cleaned up only in the other two branches.
                            tspBar.Value = 100;
                        }
                    }
                    else
                    {
                        // ［点源］計算を実行
                        if (0 < intPointSourceCount)
                        {
                            // Only set when a point-source pass actually runs, so with no point
                            // sources the label keeps its earlier text until a later step changes
                            // it.
                            tssLabel.Text = @"点源計算中...";
                            // With LT_RESULT not 1 this runs a single combined pass under ID 0,
                            // whatever the number of POINT_SOURCE rows.
                            ExecuteEverySource(intCaseId,
                                                (int)RoadSource.PointSource,
                                                "'POINT_SOURCE'",
                                                intTerm,
                                                intLtResult,
                                                tspBar,
                                                boolExport
                                                );
                        }

                        // ［線源］計算を実行
                        if (0 < intLineSourceCount)
                        {
                            // The reset sits inside the condition, so with no line sources the bar
                            // stays at the point pass's end value until the storing step resets
                            // it.
                            tspBar.Value = 0;
                            tssLabel.Text = @"線源計算中...";
                            // A single combined line-source pass under ID 0.
                            ExecuteEverySource(intCaseId,
                                                (int)RoadSource.LineSource,
                                                "'LINE_SOURCE'",
                                                intTerm,
                                                intLtResult,
                                                tspBar,
                                                boolExport
                                                );
                        }

                        // Export mode skips both storing the case totals and removing the ID 0
                        // rows.
                        if (!boolExport)
                        {
                            //------------
                            // データ格納
                            //------------
                            tspBar.Value = 0;
                            tssLabel.Text = @"データ格納中...";

                            // Same storing sequence as the annual-average branch, except that it
                            // stops at 80 so the cleanup below has room on the bar.
                            DBController.flgExecuted = true;

                            // ケースＩＤ
                            DBController.setCaseId(intCaseId);
                            tspBar.Value = 25;

                            // 長期
                            DBController.setTerm(intTerm);
                            // 長期年平均
                            DBController.setLtResult(intLtResult);

                            // Progress is set before executeProcessSum, so the bar shows 50 while
                            // that call runs.
                            tspBar.Value = 50;
                            // プロセス実行
                            DBController.executeProcessSum();
                            // The bar reaches 80 only once the summing call has returned.
                            tspBar.Value = 80;

                            // 短期計算時の００ＩＤがあるときは、削除
                            using (DataSet dsResult = ResultComponent.GetResult(intCaseId, true))
                            using (DataTable dtResult = dsResult.Tables["RESULT"])
                            {
                                // After summing, result rows with a non-zero source type and
                                // source ID 0 are removed. These are the combined "all sources"
                                // rows written when per-source IDs are not used.
                                DataRow[] drResults = dtResult.Select("0 < SOURCE_TYPE AND SOURCE_ID = 0");
                                // When no row matches, nothing is submitted and the loaded result
                                // set is left unchanged.
                                if (drResults.Length != 0)
                                {
                                    // Each row found by Select is marked in turn; Select returns
                                    // an array, so marking rows does not disturb the loop.
                                    for (int i = 0; i < drResults.Length; i++)
                                    {
                                        // For a row loaded from the database, Delete only changes
                                        // its state to Deleted, and SubmitChangeResult receives
                                        // those states in dsResult.
                                        drResults[i].Delete();
                                    }

                                    // Rows are only marked deleted above; they reach the database
                                    // only when this submit runs.
                                    ResultComponent.SubmitChangeResult(dsResult);
                                }
                            }

                            // Reached with or without a deletion, so the bar ends at 100 once this
                            // branch completes.
                            tspBar.Value = 100;
                        }
                    }
                }
                else
                {
                    // ［点源］計算を実行
                    if (0 < intPointSourceCount)
                    {
                        // Short-term runs always pass 0 as the annual-average value, so each
                        // present source type gets one combined pass.
                        tssLabel.Text = @"点源計算中...";
                        // A point-source pass runs only when at least one POINT_SOURCE row exists.
                        ExecuteEverySource(intCaseId,
                                            (int)RoadSource.PointSource,
                                            "'POINT_SOURCE'",
                                            intTerm,
                                            0,
                                            tspBar,
                                            boolExport
                                            );
                    }

                    // ［線源］計算を実行
                    if (0 < intLineSourceCount)
                    {
                        // The reset comes before the second pass because the point pass left the
                        // bar at Maximum.
                        tspBar.Value = 0;
                        tssLabel.Text = @"線源計算中...";
                        // Like the point pass, this runs under ID 0 and is skipped when no
                        // LINE_SOURCE row exists.
                        ExecuteEverySource(intCaseId,
                                            (int)RoadSource.LineSource,
                                            "'LINE_SOURCE'",
                                            intTerm,
                                            0,
                                            tspBar,
                                            boolExport
                                            );
                    }

                    // Export mode ends without storing, leaving the bar where the last pass put
                    // it.
                    if (!boolExport)
                    {
                        //------------
                        // データ格納
                        //------------
                        tspBar.Value = 0;
                        // The setters receive intLtResult as read from the parameters, even though
                        // the passes above were given 0.
                        tssLabel.Text = @"データ格納中...";

                        // The flag is set again here for the case-level step, after any per-source
                        // passes have set it.
                        DBController.flgExecuted = true;

                        // ケースＩＤ
                        DBController.setCaseId(intCaseId);
                        // The same fixed 25/50/80/100 steps as the long-term branch.
                        tspBar.Value = 25;

                        // 長期
                        DBController.setTerm(intTerm);
                        // 長期年平均
                        DBController.setLtResult(intLtResult);

                        tspBar.Value = 50;
                        // プロセス実行
                        DBController.executeProcessSum();
                        // The summing step has finished before the ID 0 rows are read back.
                        tspBar.Value = 80;

                        // 短期計算時の００ＩＤがあるときは、削除
                        using (DataSet dsResult = ResultComponent.GetResult(intCaseId, true))
                        using (DataTable dtResult = dsResult.Tables["RESULT"])
                        {
                            // DataTable expression keywords ignore case, so the lowercase and here
                            // behaves like the AND in the long-term branch.
                            DataRow[] drResults = dtResult.Select("0 < SOURCE_TYPE and SOURCE_ID = 0");
                            // The result set is submitted only when at least one row was marked.
                            if (drResults.Length != 0)
                            {

                                for (int i = 0; i < drResults.Length; i++)
                                {
                                    // Marking only; the rows leave the database in the submit
                                    // below.
                                    drResults[i].Delete();
                                }

                                // Sends the marked rows of dsResult back through ResultComponent.
                                ResultComponent.SubmitChangeResult(dsResult);
                            }
                        }

                        // Final value for the short-term storing path.
                        tspBar.Value = 100;
                    }
                }
            }
            catch
            {
                // A bare rethrow keeps the original stack trace; no cleanup is done here.
                throw;
            }
        }

        /// <summary>
        /// 計算実行
        /// </summary>
        /// <param name="intCaseId">ケースＩＤ</param>
        private static void ExecuteEverySource(int intCaseId,
                                                int intSourceType,
                                                string strSourceItem,
                                                int intTerm,
                                                int intLtResult,
                                                ProgressBar tspBar,
                                                bool boolExport
                                                )
        {
            // Runs calculation passes for one source type. It first builds parallel arrays of
            // source IDs and folder names, then loops over them and writes CSV input for each ID.
            // Unless exporting, it also runs the simulation, copies CSVs, records results in
            // DBController and copies the log folder. The bar is split evenly across the IDs and
            // ends at Maximum after the last one.
            try
            {
                // intSourceCount, intSourceIds and strSourceNames always have the same length, and
                // index i in each refers to the same source.
                int intSourceCount;
                int[] intSourceIds;
                string[] strSourceNames;

                // In mode 1 each source listed in S_PARAMETER is calculated separately under its
                // own ID. Otherwise one pass runs with ID 0 under a combined name.
                if (intLtResult == 1)
                {
                    // シミュレーション情報を取得する
                    DataSet dsSim = new DataSet();
                    // The simulation is loaded again here, separate from the caller's copy. On
                    // failure the method returns without an error value, so Caluculation continues
                    // with its next step.
                    if (!ResultComponent.GetSimulation(ref dsSim, intCaseId))
                    {
                        MessageBoxComment.ErrorMessage("［致命的なエラー］計算情報が取得できませんでした。");
                        return;
                    }

                    // The view is disposed at the end of the block; only the converted IDs are
                    // kept.
                    using (DataView dv = new DataView(dsSim.Tables["S_PARAMETER"]))
                    {
                        // strSourceItem already includes its quotes, e.g. "'POINT_SOURCE'", so the
                        // filter becomes ITEM = 'POINT_SOURCE'.
                        dv.RowFilter = string.Format("ITEM = {0}", strSourceItem);

                        // With zero matching rows the arrays are empty, and the loop below runs no
                        // iteration. The bar is then left unchanged, and the division by
                        // intSourceCount inside the loop is never reached.
                        intSourceCount = dv.Count;

                        // The order of the IDs follows the view's row order, which decides the
                        // order in which the sources are calculated.
                        intSourceIds = new int[intSourceCount];
                        for (int i = 0; i < intSourceCount; i++)
                        {
                            // A VALUE that cannot be converted to int throws here, and the
                            // exception propagates out of the run.
                            intSourceIds[i] = Convert.ToInt32(dv[i]["VALUE"]);
                        }
                    }

                    // Entries start as null and are filled only where a matching source row is
                    // found below.
                    strSourceNames = new string[intSourceCount];

                    // 指定された点源、線源のデータを抽出
                    if (intSourceType == (int)RoadSource.PointSource)
                    {
                        DataSet dsExtraction = new DataSet();
                        // The full POINT_SOURCE table is loaded once, then scanned for each
                        // requested ID.
                        ResultComponent.GetPointSource(ref dsExtraction);
                        // 点源のフォルダ名称を取得する為の処理
                        for (int i = 0; i < intSourceCount; i++)
                        {
                            // The scan costs number of IDs times number of rows, and it does not
                            // stop at the first match.
                            foreach (DataRow dr in dsExtraction.Tables["POINT_SOURCE"].Rows)
                            {
                                // Names are matched by ID across every row; if IDs repeat, the
                                // last matching row wins.
                                if (Convert.ToInt32(dr["POINT_ID"]) == intSourceIds[i])
                                {
                                    strSourceNames[i] = dr["POINT_NAME"].ToString();
                                }
                            }
                        }
                        // The extraction set is disposed once all names have been copied out as
                        // strings.
                        dsExtraction.Dispose();
                    }
                    else if (intSourceType == (int)RoadSource.LineSource)
                    {
                        DataSet dsExtraction = new DataSet();
                        // Same lookup as the point branch, against LINE_SOURCE, LINE_ID and
                        // LINE_NAME.
                        ResultComponent.GetLineSource(ref dsExtraction);
                        // 線源のフォルダ名称を取得する為の処理
                        for (int i = 0; i < intSourceCount; i++)
                        {
                            foreach (DataRow dr in dsExtraction.Tables["LINE_SOURCE"].Rows)
                            {
                                // Here too, a repeated LINE_ID leaves the name of the last
                                // matching row.
                                if (Convert.ToInt32(dr["LINE_ID"]) == intSourceIds[i])
                                {
                                    strSourceNames[i] = dr["LINE_NAME"].ToString();
                                }
                            }
                        }
                        // Released as soon as the names have been read.
                        dsExtraction.Dispose();
                    }

                }
                else
                {
                    // Any mode other than 1 takes this path, so an LT_RESULT of, for example, 2
                    // also gives a single combined pass.
                    intSourceCount = 1;

                    // A one-element array, so the loop below runs exactly once.
                    intSourceIds = new int[intSourceCount];

                    // ID 0 stands for all sources of this type together; the combined name becomes
                    // the log folder name.
                    intSourceIds[0] = 0;
                    strSourceNames = new string[intSourceCount];

                    // For a source type that is neither point nor line, the name stays null.
                    if (intSourceType == (int)RoadSource.PointSource)
                    {
                        strSourceNames[0] = "全点源";
                    }
                    else if (intSourceType == (int)RoadSource.LineSource)
                    {
                        // This name and the point name above are the only names set without a
                        // database lookup.
                        strSourceNames[0] = "全線源";
                    }
                }

                // 指定ＩＤ分を回す
                for (int i = 0; i < intSourceCount; i++)
                {
                    // Progress is split evenly across sources: with Maximum 100 and 4 sources,
                    // source index 1 moves the bar through 27.5→28, 31.25→31, 37.5→38, 43.75→44
                    // and ends at 50.
                    tspBar.Value = Convert.ToInt32(((i + 0.1) * tspBar.Maximum) / intSourceCount);

                    // ＣＳＶファイルを作成
                    MakeCsvFileComponent.GetDbToCsv(intCaseId, intTerm, intLtResult, intSourceType, intSourceIds[i]);

                    // With one source and Maximum 100, the bar moves through 10, 25, 50, 75 and
                    // 100 during the single iteration.
                    tspBar.Value = Convert.ToInt32(((i + 0.25) * tspBar.Maximum) / intSourceCount);

                    // Meteorology input is prepared only for long-term runs, and the building step
                    // only for point sources, each after that source's CSV files are written.
                    if (intTerm == 1)
                    {
                        // 長期
                        ExecuteCalculationComponent.ExecuteMeteorology(false);
                    }

                    // Line sources skip this step; point sources run it on every iteration,
                    // including export runs.
                    if (intSourceType == (int)RoadSource.PointSource)
                    {
                        // false is passed here, while ExecuteEverySource2 passes true for the same
                        // steps.
                        ExecuteCalculationComponent.ExecuteBuilding(false);
                    }

                    // 計算実行
                    tspBar.Value = Convert.ToInt32(((i + 0.5) * tspBar.Maximum) / intSourceCount);

                    if (!boolExport)
                    {
                        // In export mode only the input files are produced; simulation, result
                        // copying, per-source database updates and log copying are skipped.
                        ExecuteCalculationComponent.ExecuteSimulation(intCaseId, intTerm, intLtResult, intSourceType, intSourceIds[i]);

                        // CSVファイルを指定フォルダにコピーする
                        CopyCsvFileComponent.CopyCsvFile(intCaseId, intTerm, intSourceType, intSourceIds[i]);

                        // This is set again with the same value just before the log copy, so the
                        // bar does not move while executeProcess runs.
                        tspBar.Value = Convert.ToInt32(((i + 0.75) * tspBar.Maximum) / intSourceCount);

                        // DBの更新を行う為のデータの追加
                        DBController.flgExecuted = true;

                        // ケースＩＤ
                        DBController.setCaseId(intCaseId);

                        // 点源／線源
                        DBController.setSourceType(intSourceType);

                        // 点源／線源ＩＤ
                        DBController.setSourceId(intSourceIds[i]);


                        // プロセス実行
                        DBController.executeProcess();

                        // Log出力をファイルコピー
                        tspBar.Value = Convert.ToInt32(((i + 0.75) * tspBar.Maximum) / intSourceCount);
                        // Each source's result copies every file at the top level of the log
                        // folder into a subfolder named after the source, so later sources also
                        // copy files left by earlier ones unless the external step clears them.
                        object tem = Common.ReadSettingValue(SettingItem.LogFolder);
                        // Path.Combine throws when the name is null, which happens when a source
                        // ID listed in S_PARAMETER has no matching row in the point or line source
                        // table.
                        string SrcLogPath = Path.Combine(tem.ToString(), strSourceNames[i]);

                        // 出力フォルダが存在しない場合は、ログ格納フォルダを作成
                        Directory.CreateDirectory(SrcLogPath);

                        // Log格納フォルダのコピー
                        string[] SrcLogFile = Directory.GetFiles(tem.ToString(), @"*", SearchOption.TopDirectoryOnly);

                        // Only regular files at the top level are copied; subfolders, including
                        // those made for earlier sources, are not descended into.
                        for (int n = 0; n < SrcLogFile.Length; n++)
                        {
                            // The file keeps its own name inside the per-source folder.
                            string SrcLogFileName = Path.GetFileName(SrcLogFile[n]);
                            // Overwrites the copy of an earlier run, so the same case can run again.
                            File.Copy(SrcLogFile[n], Path.Combine(SrcLogPath, SrcLogFileName), true);
                        }
                    }
                    // Integer arithmetic here lands exactly on Maximum after the last source, e.g.
                    // (3 + 1) * 100 / 4 = 100.
                    tspBar.Value = ((i + 1) * tspBar.Maximum) / intSourceCount;
                }
            }
            catch
            {
                // A bare rethrow, so callers see the original exception and stack trace.
                throw;
            }
        }

        /// <summary>
        /// 処理時間測定用ログ出力
        /// </summary>
        private static void WriteTime(StreamWriter sw, string strItem, int t1)
        {
            // Environment.TickCount is in milliseconds and wraps after about 24.9 days;
            // subtraction still gives the right elapsed time across one wrap.
            t1 = Environment.TickCount - t1 ;
            // The label and the elapsed milliseconds are joined with no separator, so "CSV:" with
            // 1500 ms writes "CSV:1500"; t1 must be an earlier Environment.TickCount value.
            sw.WriteLine(strItem + t1.ToString()) ;
        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string EscapeSql(object value)
        {
            // Doubling single quotes keeps values inside the quoted SQL literals built by these
            // methods; null becomes an empty string.
            return Convert.ToString(value).Replace("'", "''");
        }

        /// <summary>
        /// ｼﾐｭﾚ-ｼｮﾝﾊﾟﾗﾒ-ﾀの登録を行う
        /// </summary>
        /// <param name="caseID">ｹｰｽＩＤ</param>
        /// <param name="item">ｱｲﾃﾑ</param>
        /// <param name="value">登録する値</param>
        /// <returns>更新数</returns>
        public static int SetSimParameter(int caseID, string item, string value)
        {
            // Writes one parameter straight to the database, unlike InputS_Parameter, which only
            // edits an in-memory table.
            try
            {
                // The database instance is disposed when the block ends, whether ExecuteQuery
                // returns or throws.
                using (IDatabase db = Common.GetDbInstance())
                {
                    // REPLACE INTO overwrites any existing row with the same key, so this call
                    // both inserts and updates; the date is formatted by the current culture.
                    string strSql = string.Format("REPLACE INTO S_PARAMETER VALUES ({0}, '{1}', '{2}', '{3}');", caseID, EscapeSql(item), EscapeSql(value), DateTime.Now);

                    // Whatever count ExecuteQuery reports is returned unchanged as the method's
                    // result.
                    return db.ExecuteQuery(strSql);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// ｼﾐｭﾚ-ｼｮﾝﾊﾟﾗﾒ-ﾀの登録を行う
        /// </summary>
        /// <param name="caseID">ｹｰｽＩＤ</param>
        /// <param name="item">ｱｲﾃﾑ</param>
        /// <param name="value">登録する値</param>
        public static void InputS_Parameter(DataTable dt, int caseID, string item, string value)
        {
            // Upserts one item into a DataTable, and the changes reach the database only through
            // SubmitChangeSimulation. If a row with the same case, item and value exists, nothing
            // changes at all. For example, with rows (5,'A','1') and (5,'A','2'), value '3'
            // deletes the second row and sets the first to '3', while value '2' matches exactly
            // and leaves both rows in place.
            String strFilter;

            // INSERT チェック
            strFilter = String.Format("CASE_ID = {0} AND ITEM = '{1}' AND VALUE = '{2}'", caseID, EscapeSql(item), EscapeSql(value));
            // The exact-match check runs first, so duplicates are removed only when the value
            // actually changes.
            if (dt.Select(strFilter).Length == 0)
            {
                // UPDATE チェック
                strFilter = String.Format("CASE_ID = {0} AND ITEM = '{1}'", caseID, EscapeSql(item));
                // Every row for this case and item is collected, whatever its value.
                DataRow[] dr = dt.Select(strFilter);
                if (dr.Length == 0)
                {
                    // NewRow starts from the table's column defaults, and only CASE_ID, ITEM and
                    // VALUE are set here.
                    DataRow drNew = dt.NewRow();
                    drNew["CASE_ID"] = caseID;
                    drNew["ITEM"] = item;
                    drNew["VALUE"] = value;
                    // The new row is in the Added state, which SubmitChangeSimulation turns into
                    // an INSERT.
                    dt.Rows.Add(drNew);
                }
                else
                {
                    // dr[0] is kept; the order of rows that Select returns decides which row that
                    // is.
                    if (1 < dr.Length)
                    {
                        // 同一ワードが２つ以上ある場合は、削除
                        for (int i = 1; i < dr.Length; i++)
                        {
                            // A row still in the Added state is removed from the table at once; a
                            // loaded row is marked Deleted and later turns into a DELETE
                            // statement.
                            dr[i].Delete();
                        }
                    }
                    // When an item already exists for the case, its value is replaced in place,
                    // keeping one row per case and item.
                    dr[0]["VALUE"] = value;
                }
            }
        }

        /// <summary>
        /// DataSetの変更箇所を取得し、クエリを返す
        /// 追加データがある場合は、CaseIDを入力する
        /// </summary>
        public static List<string> SubmitChangeSimulation(DataSet ds, int projectID)
        {
            // Builds SQL text from the pending changes and returns it without running it; the
            // caller executes the list.
            List<string> resultList = new List<string>();

            // 変更箇所がない場合は、空のリストで処理終了
            if (!ds.HasChanges())
            {
                // With no pending changes, an empty list is returned and ds is not touched.
                return resultList;
            }

            string strSql;
            // -1 remains only when no simulation row was added.
            int intNewId = -1;

            // GetChanges returns a copy, so the ID written back to CASE_ID below and the ReadOnly
            // and constraint switches affect only this copy, never ds.
            using (DataSet dsChanged = ds.GetChanges())
            using (DataTable dtSimulation = dsChanged.Tables["SIMULATION"])
            using (DataTable dtParam = dsChanged.Tables["S_PARAMETER"])
            {
                // An empty filter together with the Added state selects every newly added
                // simulation row.
                DataRow[] addedSims = dtSimulation.Select("", "", DataViewRowState.Added);
                // Rows with CASE_ID -1 are excluded by this filter; they belong to a new case and
                // are inserted with it in the first loop.
                DataRow[] addedParams = dtParam.Select("CASE_ID > '0'", "", DataViewRowState.Added);

                // 外部キー制約を解除
                dsChanged.EnforceConstraints = false;

                // カラムのReadOnlyを解除
                dtSimulation.Columns["CASE_ID"].ReadOnly = false;

                // Each added case produces an INSERT for SIMULATION, followed by INSERTs for the
                // parameters that still carry its temporary CASE_ID.
                foreach (DataRow addedSim in addedSims)
                {
                    // GetMaxID is called once per added simulation row, and intNewId keeps the
                    // last value, so in the loop below parameters tagged -1 all go to the last
                    // added case.
                    intNewId = Common.GetMaxID(TableName.SIMULATION);

                    // INSERT
                    strSql = string.Format("INSERT INTO SIMULATION VALUES ({0}, {1}, '{2}', {3}, '{4}', '{5}', {6}, '{7}', '{8}', '{9}', '{10}')"
                                            , projectID
                                            , intNewId
                                            , EscapeSql(addedSim["CASE_NAME"])
                                            , Convert.ToBoolean(addedSim["TERM_F"]) ? 1 : 0
                                            , EscapeSql(addedSim["CHEMICAL_NAME"])
                                            , EscapeSql(addedSim["MOLAR_WEIGHT"])
                                            , Convert.ToBoolean(addedSim["ASPECT_F"]) ? 1 : 0
                                            , EscapeSql(addedSim["DMC"])
                                            , EscapeSql(addedSim["SETTING_HASH"])
                                            , EscapeSql(addedSim["RESULT_HASH"])
                                            , DateTime.Now);

                    // The simulation INSERT is added before its parameter INSERTs, so the new case
                    // exists before rows that refer to it.
                    resultList.Add(strSql);

                    // The filter uses the row's current, temporary CASE_ID; for example a new case
                    // held as -1 gives CASE_ID = -1.
                    string filter = string.Format("CASE_ID = {0}", addedSim["CASE_ID"]);
                    // Select without a state argument returns the current rows, so this includes
                    // parameter rows added along with the case.
                    foreach (DataRow row in dtParam.Select(filter))
                    {
                        // INSERT
                        strSql = string.Format("INSERT INTO S_PARAMETER VALUES ({0}, '{1}', '{2}', '{3}')"
                                                , intNewId
                                                , EscapeSql(row["ITEM"])
                                                , EscapeSql(row["VALUE"])
                                                , DateTime.Now);

                        // The date is formatted by the current culture, as in the simulation
                        // INSERT.
                        resultList.Add(strSql);
                    }

                    // The new ID is written back only after the parameter rows have been looked
                    // up, so the CASE_ID filter above matches the rows still tagged with the
                    // case's temporary ID, and they are inserted under the new ID.
                    addedSim["CASE_ID"] = intNewId;
                }


                // These are parameters added to cases that already exist, each inserted under its
                // own CASE_ID.
                foreach (DataRow addedParam in addedParams)
                {
                    // The CASE_ID is converted to int before it is written into the statement.
                    int tempCaseID = Convert.ToInt32(addedParam["CASE_ID"]);

                    // INSERT
                    strSql = string.Format("INSERT INTO S_PARAMETER VALUES ({0}, '{1}', '{2}', '{3}')"
                                            , (tempCaseID == -1) ? intNewId : tempCaseID
                                            , EscapeSql(addedParam["ITEM"])
                                            , EscapeSql(addedParam["VALUE"])
                                            , DateTime.Now);

                    // These INSERTs come after all new-case statements in the returned list.
                    resultList.Add(strSql);
                }


                // Modified and deleted rows are read together; Deleted rows expose only the
                // Original version, which is why both branches read Original values for the WHERE
                // clause.
                DataViewRowState state = DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent;
                // Together with the Deleted state, ModifiedCurrent brings in the edited parameter
                // rows.
                foreach (DataRow dr in dtParam.Select("", "", state))
                {
                    // Reset for each row so that no statement carries over from the previous row.
                    strSql = "";

                    // Only these two states have a case; rows in any other state would leave
                    // strSql empty.
                    switch (dr.RowState)
                    {
                        // The WHERE clause matches the original case, item and value, so every
                        // database row equal on all three is deleted.
                        case DataRowState.Deleted:

                            // Delete
                            strSql = string.Format("DELETE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}' AND VALUE = '{2}'"
                                                    , dr["CASE_ID", DataRowVersion.Original].ToString()
                                                    , EscapeSql(dr["ITEM", DataRowVersion.Original])
                                                    , EscapeSql(dr["VALUE", DataRowVersion.Original]));

                            break;
                        // For example, changing item 'A' on case 5 from '1' to '2' gives SET VALUE
                        // = '2' WHERE CASE_ID = 5 AND ITEM = 'A' AND VALUE = '1'.
                        case DataRowState.Modified:

                            // UPDAT
                            strSql = string.Format("UPDATE S_PARAMETER SET CASE_ID = {0}, ITEM = '{1}', VALUE = '{2}', UPDATE_DATE = '{6}' WHERE CASE_ID = {3} AND ITEM = '{4}' AND VALUE = '{5}'"
                                                    , dr["CASE_ID"].ToString()
                                                    , EscapeSql(dr["ITEM"])
                                                    , EscapeSql(dr["VALUE"])
                                                    , dr["CASE_ID", DataRowVersion.Original].ToString()
                                                    , EscapeSql(dr["ITEM", DataRowVersion.Original])
                                                    , EscapeSql(dr["VALUE", DataRowVersion.Original])
                                                    , DateTime.Now);

                            // The new values come from the Current version and the WHERE values
                            // from the Original version.
                            break;
                    }

                    // The statement is added even if it is empty; the row-state filter above only
                    // lets through Deleted or Modified rows, so in practice each one yields SQL.
                    resultList.Add(strSql);
                }

                // Simulation updates and deletes are built after every parameter statement.
                foreach (DataRow dr in dtSimulation.Select("","", state))
                {
                    strSql = "";

                    switch (dr.RowState)
                    {
                        // 削除対象
                        case DataRowState.Deleted:

                            // Delete（施設種地図削除時に、ケース情報も削除されてしまうので、不要と思われるが、一応存在）
                            strSql = string.Format("DELETE FROM SIMULATION WHERE CASE_ID = {0}"
                                                    , dr["CASE_ID", DataRowVersion.Original].ToString());

                            // A deleted case is matched by its original CASE_ID only.
                            break;
                        // Every column is rewritten from the current values, and the row is
                        // matched by the original CASE_ID, which is argument {9}; {10} is the
                        // update date.
                        case DataRowState.Modified:

                            // UPDATE
                            strSql = string.Format("UPDATE SIMULATION SET  CASE_NAME = '{0}', PROJECT_ID = {1}, TERM_F = {2}, CHEMICAL_NAME = '{3}', MOLAR_WEIGHT = '{4}', ASPECT_F = {5}, DMC = '{6}', SETTING_HASH = '{7}', RESULT_HASH = '{8}', UPDATE_DATE = '{10}'  WHERE CASE_ID = {9}"
                                                    , EscapeSql(dr["CASE_NAME"])
                                                    , dr["PROJECT_ID"]
                                                    , Convert.ToBoolean(dr["TERM_F"]) ? 1 : 0
                                                    , EscapeSql(dr["CHEMICAL_NAME"])
                                                    , EscapeSql(dr["MOLAR_WEIGHT"])
                                                    , Convert.ToBoolean(dr["ASPECT_F"]) ? 1 : 0
                                                    , EscapeSql(dr["DMC"])
                                                    , EscapeSql(dr["SETTING_HASH"])
                                                    , EscapeSql(dr["RESULT_HASH"])
                                                    , dr["CASE_ID", DataRowVersion.Original]
                                                    , DateTime.Now);

                            break;
                    }

                    // Added whatever the row state, as in the parameter loop above.
                    resultList.Add(strSql);
                }

                // ReadOnly and constraints are restored on the copy before it is disposed. Turning
                // EnforceConstraints back on checks all rows and throws ConstraintException if any
                // row breaks a constraint.
                dtSimulation.Columns["CASE_ID"].ReadOnly = true;

                // 外部キー制約を元に戻す
                dsChanged.EnforceConstraints = true;

            }   //VIEW使用時のDispose対象

            // Statements come back in order: simulation inserts with their parameters first, then
            // other parameter inserts, parameter updates and deletes, and simulation updates and
            // deletes last. The caller must run them in this order.
            return resultList;
        }

        /// <summary>
        /// 計算用ファイルの作成のみを行う
        /// </summary>
        /// <param name="intCaseId">ケースＩＤ</param>
        public static void Caluculation2(int intCaseId, bool boolExport)
        {
            // Writes the input files for each source type without running the simulation or
            // storing results, and it uses neither a progress bar nor a label. The decision on
            // which types to run follows Caluculation, with the annual-average value forced to 0.
            try
            {
                // These locals are all set inside the using block before they are read.
                int intPointSourceCount;
                int intLineSourceCount;
                int intTerm;
                int intLtResult;

                // シミュレーション情報を取得する
                DataSet dsSim = new DataSet();
                // On failure an error message is shown and no files are written.
                if (!ResultComponent.GetSimulation(ref dsSim, intCaseId))
                {
                    MessageBoxComment.ErrorMessage("［致命的なエラー］計算情報の取得に失敗しました。");
                    return;
                }

                // As in Caluculation, the values are copied out before the table and view are
                // disposed.
                using (DataTable dtSimulation = dsSim.Tables["SIMULATION"])
                using (DataView dv = new DataView(dsSim.Tables["S_PARAMETER"]))
                {
                    // 点源にセットされる値を取得
                    dv.RowFilter = "item = 'POINT_SOURCE'";
                    // As in Caluculation, each type runs only when at least one row for it exists.
                    intPointSourceCount = dv.Count;

                    // 線源にセットされる値を取得
                    dv.RowFilter = "item = 'LINE_SOURCE'";
                    intLineSourceCount = dv.Count;

                    // Rows[0] throws when the SIMULATION table is empty; the first row decides the
                    // long-term flag.
                    intTerm = Convert.ToBoolean(dtSimulation.Rows[0]["TERM_F"]) ? 1 : 0;
                    dv.RowFilter = "item = 'LT_RESULT'";
                    // Here the annual average flag is always 0, so the intLtResult == 1 branch
                    // below never runs and each present source type gets one combined pass.
                    intLtResult = 0;
                }

                // Since intLtResult is 0, both remaining paths pass 0 and run one combined pass
                // for each source type that has rows.
                if (intTerm == 1)
                {
                    if (intLtResult == 1)
                    {
                        // ［点源］計算を実行
                        ExecuteEverySource2(intCaseId,
                                            (int)RoadSource.PointSource,
                                            "'POINT_SOURCE'",
                                            intTerm,
                                            intLtResult,
                                            boolExport);

                        // ［線源］計算を実行
                        ExecuteEverySource2(intCaseId,
                                            (int)RoadSource.LineSource,
                                            "'LINE_SOURCE'",
                                            intTerm,
                                            intLtResult,
                                            boolExport);
                    }
                    else
                    {
                        // ［点源］計算を実行
                        if (0 < intPointSourceCount)
                        {
                            // Point-source files are written only when POINT_SOURCE rows exist.
                            ExecuteEverySource2(intCaseId,
                                                (int)RoadSource.PointSource,
                                                "'POINT_SOURCE'",
                                                intTerm,
                                                intLtResult,
                                                boolExport);
                        }

                        // ［線源］計算を実行
                        if (0 < intLineSourceCount)
                        {
                            // Line-source files are written only when LINE_SOURCE rows exist.
                            ExecuteEverySource2(intCaseId,
                                                (int)RoadSource.LineSource,
                                                "'LINE_SOURCE'",
                                                intTerm,
                                                intLtResult,
                                                boolExport);
                        }
                    }
                }
                else
                {
                    // ［点源］計算を実行
                    if (0 < intPointSourceCount)
                    {
                        // The short-term path passes 0 directly, the same value the long-term path
                        // passes through intLtResult.
                        ExecuteEverySource2(intCaseId,
                                            (int)RoadSource.PointSource,
                                            "'POINT_SOURCE'",
                                            intTerm,
                                            0,
                                            boolExport);
                    }

                    // ［線源］計算を実行
                    if (0 < intLineSourceCount)
                    {
                        // Runs after the point pass, so its files are written second.
                        ExecuteEverySource2(intCaseId,
                                            (int)RoadSource.LineSource,
                                            "'LINE_SOURCE'",
                                            intTerm,
                                            0,
                                            boolExport);
                    }
                }
            }
            catch
            {
                // Any exception reaches the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// 計算用ファイルの作成
        /// </summary>
        /// <param name="intCaseId">ケースＩＤ</param>
        private static void ExecuteEverySource2(int intCaseId,
                                                int intSourceType,
                                                string strSourceItem,
                                                int intTerm,
                                                int intLtResult,
                                                bool boolExport)
        {
            // Mirrors ExecuteEverySource but only writes CSV input and runs the meteorology and
            // building steps with true. It has no progress updates, simulation, CSV copy,
            // DBController calls or log copy, so the name arrays are built but not read
            // afterwards.
            try
            {
                int intSourceCount;
                int[] intSourceIds;
                string[] strSourceNames;

                // Only mode 1 lists sources individually; any other value gives one pass under ID
                // 0.
                if (intLtResult == 1)
                {
                    // シミュレーション情報を取得する
                    DataSet dsSim = new DataSet();
                    // Loads the simulation again; a failure ends this pass only, and Caluculation2
                    // goes on with the next source type.
                    if (!ResultComponent.GetSimulation(ref dsSim, intCaseId))
                    {
                        MessageBoxComment.ErrorMessage("［致命的なエラー］計算情報が取得できませんでした。");
                        return;
                    }

                    using (DataView dv = new DataView(dsSim.Tables["S_PARAMETER"]))
                    {
                        // strSourceItem includes its quotes, as in ExecuteEverySource.
                        dv.RowFilter = string.Format("ITEM = {0}", strSourceItem);

                        // Zero matching rows leave every array empty, so no files are written for
                        // this type.
                        intSourceCount = dv.Count;

                        intSourceIds = new int[intSourceCount];
                        for (int i = 0; i < intSourceCount; i++)
                        {
                            // A VALUE that cannot be converted to int throws here and ends the
                            // run.
                            intSourceIds[i] = Convert.ToInt32(dv[i]["VALUE"]);
                        }
                    }

                    // Names start as null and are filled by the lookups below.
                    strSourceNames = new string[intSourceCount];

                    // 指定された点源、線源のデータを抽出
                    if (intSourceType == (int)RoadSource.PointSource)
                    {
                        DataSet dsExtraction = new DataSet();
                        ResultComponent.GetPointSource(ref dsExtraction);
                        // 点源のフォルダ名称を取得する為の処理
                        for (int i = 0; i < intSourceCount; i++)
                        {
                            // Same full scan as in ExecuteEverySource, where the last matching row
                            // wins.
                            foreach (DataRow dr in dsExtraction.Tables["POINT_SOURCE"].Rows)
                            {
                                if (Convert.ToInt32(dr["POINT_ID"]) == intSourceIds[i])
                                {
                                    strSourceNames[i] = dr["POINT_NAME"].ToString();
                                }
                            }
                        }
                        dsExtraction.Dispose();
                    }
                    else if (intSourceType == (int)RoadSource.LineSource)
                    {
                        DataSet dsExtraction = new DataSet();
                        ResultComponent.GetLineSource(ref dsExtraction);
                        // 線源のフォルダ名称を取得する為の処理
                        for (int i = 0; i < intSourceCount; i++)
                        {
                            foreach (DataRow dr in dsExtraction.Tables["LINE_SOURCE"].Rows)
                            {
                                if (Convert.ToInt32(dr["LINE_ID"]) == intSourceIds[i])
                                {
                                    strSourceNames[i] = dr["LINE_NAME"].ToString();
                                }
                            }
                        }
                        dsExtraction.Dispose();
                    }
                }
                else
                {
                    // A single pass under ID 0.
                    intSourceCount = 1;

                    intSourceIds = new int[intSourceCount];

                    // ID 0 marks the combined pass for this source type.
                    intSourceIds[0] = 0;
                    strSourceNames = new string[intSourceCount];

                    if (intSourceType == (int)RoadSource.PointSource)
                    {
                        // Set for the same combined case as in ExecuteEverySource, although this
                        // method never reads the names.
                        strSourceNames[0] = "全点源";
                    }
                    else if (intSourceType == (int)RoadSource.LineSource)
                    {
                        strSourceNames[0] = "全線源";
                    }
                }

                // 指定ＩＤ分を回す
                for (int i = 0; i < intSourceCount; i++)
                {
                    // ＣＳＶファイルを作成
                    MakeCsvFileComponent.GetDbToCsv(intCaseId, intTerm, intLtResult, intSourceType, intSourceIds[i]);

                    // Meteorology input is prepared only for long-term cases, once for each source
                    // ID.
                    if (intTerm == 1)
                    {
                        // 長期
                        ExecuteCalculationComponent.ExecuteMeteorology(true);
                    }

                    // The building step runs only for point sources, after that source's CSV files
                    // are written.
                    if (intSourceType == (int)RoadSource.PointSource)
                    {
                        ExecuteCalculationComponent.ExecuteBuilding(true);
                    }
                }
            }
            catch
            {
                // The rethrow keeps the original stack trace.
                throw;
            }
        }
    }
}
