/*
 * Runs the external meteorology, building and simulator programs through ProcessController and
 * prepares their CSV and list files. Each launch sets ProcessController.bExecuted, then the
 * argument and path on the class, calls executeProcess and checks ExitCode. A nonzero code shows
 * an information box and returns normally, leaving every file below untouched. After a successful
 * run, ExecuteMeteorology and ExecuteBuilding rebuild an input CSV in the temp folder from a
 * header taken from one file plus rows from the tool's output. ExecuteSimulation chooses the
 * pattern file and switches from term and source type, copies the list into the case folder, and
 * may delete per-step output files.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 評価計算機能の処理を行います
    /// </summary>
    public class ExecuteCalculationComponent
    {
        #region "public メソッド"
        /// <summary>
        /// 気象解析を実行する
        /// </summary>
        /// <param name="noWindow">ウインドウ無で起動するかを指定する</param>
        public static void ExecuteMeteorology(Boolean noWindow = false)
        {
            try
            {
                ProcessController.bExecuted = true;

                // The setting comes back as an object and is turned into a string; a null setting
                // would throw NullReferenceException at ToString.
                Object objExePath = Common.ReadSettingValue(SettingItem.BinFolder);
                String strPath = Path.Combine(objExePath.ToString(), "meteorology.exe");

                // Argument and path are set on ProcessController itself rather than on an
                // instance, so they are state shared by every launch in this class; each method
                // sets both before calling executeProcess.
                ProcessController.setExecutableArgument("");
                ProcessController.setExecutablePath(strPath);
                ProcessController.executeProcess(noWindow);

                // Only exit code 0 continues; since the method returns without an exception
                // otherwise, a caller cannot tell from the return alone whether
                // meteorology_lt.in.csv was rebuilt.
                if (ProcessController.ExitCode != 0)
                {
                    MessageBox.Show("気象解析が異常終了したか、中断されました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                String strLine = "";
                String[] strCsv;

                Object objCachePath = Common.ReadSettingValue(SettingItem.TmpFolder);

                // append is false, so meteorology_lt.in.csv is truncated and rebuilt on every
                // successful run; reads and the write all use Encoding.Default.
                using (StreamWriter objError = new StreamWriter(Path.Combine(objCachePath.ToString(), "meteorology_lt.in.csv"), false, Encoding.Default))
                {
                    using (StreamReader objDataIn = new StreamReader(Path.Combine(objCachePath.ToString(), "amedas.in.csv"), Encoding.Default))
                    {
                        strLine = objDataIn.ReadLine();
                        strCsv = strLine.Trim().Split(',');
                        objError.WriteLine(strCsv[2] + ",,,,,,,");
                        strLine = objDataIn.ReadLine();
                        strCsv = strLine.Trim().Split(',');
                        objError.WriteLine(strCsv[0] + ",,,,,,,");

                    }

                    using (StreamReader objDataOut = new StreamReader(Path.Combine(objCachePath.ToString(), "meteorology_lt.out.csv"), Encoding.Default))
                    {
                        // Every output line needs at least ten fields, indexes 0 to 9; columns 2
                        // to 5 and 7 to 9 are written trimmed, column 6 is replaced by dWD, and
                        // columns 0 and 1 are dropped, giving eight columns to match the header.
                        strLine = objDataOut.ReadLine();
                        while (strLine != null)
                        {
                            strCsv = strLine.Trim().Split(',');
                            Double dWD;
                            // Both tests compare trimmed text, so "0.0" in column 7 does not count
                            // as "0". Example: column 6 "4" with column 7 "2.1" gives 4 × 22.5 =
                            // 90; column 6 "16" gives 0 whatever column 7 holds.
                            if (strCsv[7].Trim().Equals("0") || strCsv[6].Trim().Equals("16"))
                            {
                                dWD = 0;
                            }
                            else
                            {
                                dWD = Convert.ToDouble(strCsv[6]) * 22.5;
                            }
                            objError.WriteLine(strCsv[2].Trim() + "," + strCsv[3].Trim() + "," + strCsv[4].Trim() + "," + strCsv[5].Trim() + "," + dWD.ToString() + "," + strCsv[7].Trim() + "," + strCsv[8].Trim() + "," + strCsv[9].Trim()); ;
                            strLine = objDataOut.ReadLine();
                        }
                    }
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 建屋解析を実行する
        /// </summary>
        /// <param name="noWindow">ウインドウ無で起動するかを指定する</param>
        public static void ExecuteBuilding(Boolean noWindow = false)
        {
            try
            {
                ProcessController.bExecuted = true;

                Object objExePath = Common.ReadSettingValue(SettingItem.BinFolder);
                // Same launch sequence as the meteorology run, with building.exe and an empty
                // argument.
                String strPath = Path.Combine(objExePath.ToString(), "building.exe");

                ProcessController.setExecutableArgument("");
                ProcessController.setExecutablePath(strPath);
                ProcessController.executeProcess(noWindow);

                if (ProcessController.ExitCode != 0)
                {
                    MessageBox.Show("建屋解析が異常終了したか、中断されました。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                String strLine = "";
                String[] strCsv;

                Object objCachePath = Common.ReadSettingValue(SettingItem.TmpFolder);

                // buildingparameters.in.csv is rebuilt from scratch: one header line made from
                // field 0 of the first line of pointsource.in.csv plus fourteen commas (fifteen
                // columns), then the tool's output.
                using (StreamWriter objError = new StreamWriter(Path.Combine(objCachePath.ToString(), "buildingparameters.in.csv"), false, Encoding.Default))
                {
                    using (StreamReader objDataIn = new StreamReader(Path.Combine(objCachePath.ToString(), "pointsource.in.csv"), Encoding.Default))
                    {
                        // An empty pointsource.in.csv makes ReadLine return null, and Trim then
                        // throws.
                        strLine = objDataIn.ReadLine();
                        strCsv = strLine.Trim().Split(',');
                        objError.WriteLine(strCsv[0] + ",,,,,,,,,,,,,,");

                    }

                    using (StreamReader objDataOut = new StreamReader(Path.Combine(objCachePath.ToString(), "buildingparameters.out.csv"), Encoding.Default))
                    {
                        strLine = objDataOut.ReadLine();
                        while (strLine != null)
                        {
                            // Output lines are copied as they are, with no trimming or column
                            // checks.
                            objError.WriteLine(strLine);
                            strLine = objDataOut.ReadLine();
                        }
                    }
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// シミュレーションを実行する
        /// </summary>
        public static void ExecuteSimulation(int intCaseId, int intTerm, int intLtResult, int intSourceType, int intSourceId)
        {
            // Stays 0 unless s_parameter has an ST_RESULT row; a value of 1 triggers deletion of
            // the per-step stm files after the run.
            int intUseStm = 0;
            string strListPath = null;

            try
            {
                //===============================================
                // ケース名を取得
                String strCaseName = GetCaseName(intCaseId);

                //===============================================
                // シミュレーションメインを取得
                using (DataSet ds = ResultComponent.GetSimulation(intCaseId))
                {
                    using (DataView dv = new DataView(ds.Tables["s_parameter"]))
                    {
                        dv.RowFilter = "item = 'POINT_SOURCE'";
                        dv.RowFilter = "item = 'LINE_SOURCE'";
                        dv.RowFilter = "item = 'ST_RESULT'";
                        // The count is of rows matching the ST_RESULT filter; only the first such
                        // row's value is read, and int.Parse throws FormatException on non-numeric
                        // text.
                        if (0 < dv.Count)
                        {
                            intUseStm = int.Parse(dv[0]["value"].ToString());
                        }
                        else
                        {
                            intUseStm = 0;
                        }
                    }
                }

                //===============================================
                // 出力先の点源名・線源名を取得
                string strCheckName;
                // With intLtResult 1 the name is looked up for the one source id; any other value
                // uses a fixed label for all point or all line sources.
                if (intLtResult == 1)
                {
                    if (intSourceType == 1)
                    {
                        using (DataSet ds = ResultComponent.GetPointSource())
                        {
                            using (DataView dv = new DataView(ds.Tables["point_source"]))
                            {
                                // If no row has this id, dv[0] throws, so the source must exist in
                                // point_source.
                                dv.RowFilter = "point_id = " + intSourceId;
                                strCheckName = dv[0]["point_name"].ToString();
                            }
                        }
                    }
                    else if (intSourceType == 2)
                    {
                        using (DataSet ds = ResultComponent.GetLineSource())
                        {
                            using (DataView dv = new DataView(ds.Tables["line_source"]))
                            {
                                dv.RowFilter = "line_id = " + intSourceId;
                                strCheckName = dv[0]["line_name"].ToString();
                            }

                        }
                    }
                    else
                    {
                        // A source type other than 1 or 2 leaves the name null, which
                        // string.Format writes as empty text in the list file name.
                        strCheckName = null;
                    }
                }
                else
                {
                    if (intSourceType == 1)
                    {
                        strCheckName = "全点源";
                    }
                    else if (intSourceType == 2)
                    {
                        strCheckName = "全線源";
                    }
                    else
                    {
                        strCheckName = null;
                    }
                }

                // cache_path
                object objCachePath;
                // exe_path
                object objExePath = Common.ReadSettingValue(SettingItem.BinFolder);

                // Example: case name "A" with the all-point-source label gives "A_全点源_計算リスト.txt"
                // inside the folder GetCasePath returns for this project and case.
                strListPath = Path.Combine(
                    ResultComponent.GetCasePath(ProjectInfo.ProjectID, intCaseId),
                    string.Format("{0}_{1}_計算リスト.txt", strCaseName, strCheckName));

                // intTerm 0 passes an "-s" switch and any other value passes "-t"; within each,
                // source type 1 uses the mt pattern and suffix, and every other type, 0 and 3
                // included, takes the line-source branch.
                if (intTerm == 0)
                {
                    if (intSourceType == 1)
                    {
                        // 点源計算
                        string strPatternMain;
                        string strPatternMt;

                        // objCachePath is assigned in each of the four branches, which is why the
                        // stm deletion at the end can use it.
                        objCachePath = Common.ReadSettingValue(SettingItem.TmpFolder);

                        /*
                         * 点源計算の入力ファイル
                         */
                        strPatternMain = Path.Combine(objCachePath.ToString(), "pattern.in.csv");
                        strPatternMt = Path.Combine(objCachePath.ToString(), "pattern_mt.in.csv");

                        // The old pattern.in.csv is removed first because File.Copy without
                        // overwrite throws IOException when the target exists; the copy then puts
                        // the point-source pattern under that name.
                        if (File.Exists(strPatternMain))
                        {
                            File.Delete(strPatternMain);
                        }
                        // A missing pattern_mt.in.csv throws FileNotFoundException, which reaches
                        // the caller before simulator.exe is started.
                        File.Copy(strPatternMt, strPatternMain);

                        ProcessController.bExecuted = true;
                        String strTargetPath = Path.Combine(objExePath.ToString(), "simulator.exe");
                        ProcessController.setExecutableArgument("-s mt");
                        ProcessController.setExecutablePath(strTargetPath);
                        ProcessController.executeProcess();

                        if (ProcessController.ExitCode != 0)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "点源計算がが異常終了したか、中断されました。",
                                "情報",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // Deleted first for the same File.Copy reason, so the list in the case
                        // folder is replaced with the latest simulator_lst.txt.
                        if (File.Exists(strListPath))
                        {
                            File.Delete(strListPath);
                        }
                        File.Copy(Path.Combine(objCachePath.ToString(), "simulator_lst.txt"), strListPath);
                    }
                    else
                    {
                        // 線源計算
                        string strPatternMain;
                        string strPatternLn;

                        objCachePath = Common.ReadSettingValue(SettingItem.TmpFolder);

                        /*
                         * 線源計算の入力ファイル
                         */
                        strPatternMain = Path.Combine(objCachePath.ToString(), "pattern.in.csv");
                        // Same steps as the point-source branch, but the line-source pattern
                        // becomes pattern.in.csv and the switch is "-s ln".
                        strPatternLn = Path.Combine(objCachePath.ToString(), "pattern_ln.in.csv");

                        if (File.Exists(strPatternMain))
                        {
                            File.Delete(strPatternMain);
                        }
                        File.Copy(strPatternLn, strPatternMain);

                        ProcessController.bExecuted = true;
                        string strTargetPath = Path.Combine(objExePath.ToString(), "simulator.exe");
                        ProcessController.setExecutableArgument("-s ln");
                        ProcessController.setExecutablePath(strTargetPath);
                        ProcessController.executeProcess();

                        // Returning here skips the list copy and the stm deletion, so an earlier
                        // list file in the case folder stays in place.
                        if (ProcessController.ExitCode != 0)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "線源計算が異常終了したか、中断されました。",
                                "情報",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        if (File.Exists(strListPath))
                        {
                            File.Delete(strListPath);
                        }
                        File.Copy(Path.Combine(objCachePath.ToString(), "simulator_lst.txt"), strListPath);
                    }
                }
                else
                {
                    if (intSourceType == 1)
                    {
                        // 点源計算
                        string strPatternMain;
                        string strPatternMt;

                        objCachePath = Common.ReadSettingValue(SettingItem.TmpFolder);

                        /*
                         * 点源計算の入力ファイル
                         */
                        strPatternMain = Path.Combine(objCachePath.ToString(), "pattern.in.csv");
                        // For a nonzero term the point-source pattern is staged the same way, and
                        // only the switch changes, to "-t mt".
                        strPatternMt = Path.Combine(objCachePath.ToString(), "pattern_mt.in.csv");

                        // 以前の点源のデータが残ってたら消す
                        if (File.Exists(strPatternMain))
                        {
                            File.Delete(strPatternMain);
                        }
                        File.Copy(strPatternMt, strPatternMain);

                        ProcessController.bExecuted = true;
                        String strTargetPath = Path.Combine(objExePath.ToString(), "simulator.exe");
                        ProcessController.setExecutableArgument("-t mt");
                        ProcessController.setExecutablePath(strTargetPath);
                        ProcessController.executeProcess();

                        // On failure this path returns before the list file and the stm files are
                        // touched.
                        if (ProcessController.ExitCode != 0)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "シミュレーションが異常終了したか、中断されました。",
                                "情報",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        if (File.Exists(strListPath))
                        {
                            File.Delete(strListPath);
                        }

                        // simulator_lst.txt must exist in the temp folder after a successful run,
                        // or File.Copy throws FileNotFoundException.
                        File.Copy(Path.Combine(objCachePath.ToString(), "simulator_lst.txt"), strListPath);
                    }
                    else
                    {
                        // 線源計算
                        string strPatternMain;
                        string strPatternLn;

                        objCachePath = Common.ReadSettingValue(SettingItem.TmpFolder);

                        /*
                         * 線源計算の入力ファイル
                         */
                        strPatternMain = Path.Combine(objCachePath.ToString(), "pattern.in.csv");
                        // Line-source pattern for a nonzero term, launched with "-t ln".
                        strPatternLn = Path.Combine(objCachePath.ToString(), "pattern_ln.in.csv");

                        if (File.Exists(strPatternMain))
                        {
                            File.Delete(strPatternMain);
                        }
                        File.Copy(strPatternLn, strPatternMain);

                        ProcessController.bExecuted = true;
                        String strTargetPath = Path.Combine(objExePath.ToString(), "simulator.exe");
                        ProcessController.setExecutableArgument("-t ln");
                        ProcessController.setExecutablePath(strTargetPath);
                        ProcessController.executeProcess();

                        if (ProcessController.ExitCode != 0)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "線源計算が異常終了したか、中断されました。",
                                "情報",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }

                        // Removed first so that File.Copy can write the new list under the same
                        // name.
                        if (File.Exists(strListPath))
                        {
                            File.Delete(strListPath);
                        }
                        File.Copy(Path.Combine(objCachePath.ToString(), "simulator_lst.txt"), strListPath);
                    }
                }

                //===============================================
                // stm 出力の削除
                if (intUseStm == 1)
                {
                    // シミュレーションパラメータを取得
                    int intStmId = 0;
                    // With ST_RESULT set to 1, an ST_METEOROLOGY row must also exist, since dv[0]
                    // throws when the filter matches nothing.
                    using (DataSet ds = ResultComponent.GetSimulation(intCaseId))
                    {
                        using (DataView dv = new DataView(ds.Tables["s_parameter"]))
                        {
                            // 気象時系列条件取得
                            dv.RowFilter = "item = 'ST_METEOROLOGY'";
                            intStmId = int.Parse(dv[0]["value"].ToString());
                        }
                    }

                    // 気象時系列条件取得
                    int intStmCount = 0;
                    // The number of stm_data rows for this id sets how many numbered files are
                    // removed.
                    using (DataSet ds = ResultComponent.GetSTMeteorology(intStmId, true))
                    {
                        using (DataView dv = new DataView(ds.Tables["stm_data"]))
                        {
                            intStmCount = dv.Count;
                        }
                    }

                    // 気象時系列の件数分のファイルを削除
                    for (int i = 1; i < intStmCount + 1; i++)
                    {
                        // Example: case "A" with 3 rows deletes A_0001.out.csv, A_0002.out.csv and
                        // A_0003.out.csv from the temp folder; File.Delete raises no error for a
                        // file that is already absent.
                        string strStmFile = string.Format("{0}_{1}.out.csv", strCaseName, i.ToString("0000"));
                        File.Delete(Path.Combine(objCachePath.ToString(), strStmFile));
                    }
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// ケースIDを指定してケース名を返却
        /// </summary>
        /// <param name="intCaseId">ケースID</param>
        /// <returns></returns>
        private static String GetCaseName(int intCaseId)
        {
            // Looks up CASE_NAME for the given CASE_ID in the SIMULATION table and returns it
            // trimmed.
            string strSql =
                string.Format("SELECT CASE_NAME FROM SIMULATION WHERE CASE_ID = {0}",
                intCaseId);

            String strName = "";
            // The database instance is disposed when the using block ends, on both the success and
            // the error path.
            using (IDatabase objDatabase = Common.GetDbInstance())
            {
                Object objName = objDatabase.ExecuteScalar(strSql);
                // A null or blank result shows an error message and leaves the return value empty
                // instead of throwing; DBNull also lands here because its ToString is empty.
                if (objName == null || objName.ToString().Trim().Length == 0)
                {
                    MessageBoxComment.ErrorMessage("［致命的なエラー］プロジェクト名の取得に失敗しました。");
                }
                else
                {
                    strName = objName.ToString().Trim();
                }
            }

            return strName;
        }

        #endregion
    }
}
