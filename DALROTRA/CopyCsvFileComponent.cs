/*
 * Copies the CSV input and output files of one calculation run from the temporary folder into the
 * result folder of the current project and case, adding a source suffix to the names of
 * source-specific files. CopyCsvFile first reads the case name from runtime.in.csv into the shared
 * static _caseName. It then builds the suffix from a looked-up source name or a fixed all-sources
 * label, and the term flag chooses which file set is copied. CopyFile maps each base name to its
 * .csv in the temporary folder and to a renamed target under ResultFolder/ProjectName/_caseName,
 * so it depends on CopyCsvFile having set _caseName first.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace DALROTRA
{
    /// <summary>
    /// CopyCsvFileComponent により CSV ファイルをフォルダにコピーするクラスです。
    /// クラスの方針として、以下の事を行います。
    /// CSV ファイルをフォルダにコピーします。
    /// </summary>
    public class CopyCsvFileComponent
    {
        #region インメモリデータメンバ
        /// <summary>
        /// Case name taken from the second comma field of the first line of runtime.in.csv; it is
        /// set at the start of each CopyCsvFile call and read by CopyFile to pick the target
        /// subfolder.
        /// </summary>
        private static String _caseName;
        #endregion
        #region public メソッド (1)
        /// <summary>
        /// CSV ファイルをフォルダにコピーします。
        /// </summary>
        public static void CopyCsvFile(Int32 intCaseId
                                       ,Int32 intTerm
                                       ,Int32 intSourceType
                                       ,Int32 intSourceId
                                      )
        {
            String inStr = "";
            String[] inData;

            // Temporary folder that holds the .csv files the calculation read and wrote; CopyFile
            // reads the same setting again for its source path.
            Object RuntimePath = Common.ReadSettingValue(SettingItem.TmpFolder);

            using (System.IO.StreamReader sr = new System.IO.StreamReader(System.IO.Path.Combine(RuntimePath.ToString(), "runtime.in.csv"), System.Text.Encoding.Default))
            {
                inStr = sr.ReadLine();

                inData = inStr.Trim().Split(new Char[] { ',' });

                // The first line must have at least two comma fields; for example "1,caseA" makes
                // caseA the case name and the result subfolder.
                _caseName = inData[1];
            }

            String strSourceName = null;

            // A positive source id means a single source was calculated, so its name is looked up
            // for the suffix; zero or negative means all sources of the type were calculated
            // together and a fixed label is used. For a source type other than 1 or 2 the suffix
            // stays null, which String.Format in CopyFile renders as empty.
            if (0 < intSourceId)
            {
                //個別計算の場合
                switch (intSourceType)
                {
                    case 1:
                        DataSet dsPointSrc = new DataSet();

                        // On a lookup failure the error is shown and the method returns before any
                        // file has been copied.
                        if (!ResultComponent.GetPointSource(ref dsPointSrc))
                        {
                            MessageBoxComment.ErrorMessage("［致命的なエラー］点減情報が取得できませんでした。");
                            return;
                        }
                        using (DataView dvPointSrc = new DataView(dsPointSrc.Tables["point_source"]))
                        {
                            // Row 0 is read without a count check, so the filter must match a row;
                            // point 3 named Stack gives the suffix _Stack.
                            dvPointSrc.RowFilter = "point_id = " + intSourceId;

                            strSourceName = "_" + dvPointSrc[0]["point_name"].ToString();
                        }
                        dsPointSrc.Dispose();
                        break;
                    case 2:
                        DataSet dsLineSrc = new DataSet();

                        if (!ResultComponent.GetLineSource(ref dsLineSrc))
                        {
                            MessageBoxComment.ErrorMessage("［致命的なエラー］線源情報が取得できませんでした。");
                            return;
                        }
                        using (DataView dvLineSrc = new DataView(dsLineSrc.Tables["LINE_SOURCE"]))
                        {
                            dvLineSrc.RowFilter = "LINE_ID = " + intSourceId;

                            strSourceName = "_" + dvLineSrc[0]["LINE_NAME"].ToString();
                        }
                        break;
                }
            }
            else
            {
                //一括計算の場合
                switch (intSourceType)
                {
                    case 1:
                        strSourceName = "_全点源";
                        break;
                    case 2:
                        strSourceName = "_全線源";
                        break;
                }
            }

            //時系列計算
            if (intTerm == 1)
            {
                //点源
                switch (intSourceType)
                {
                    case 1:
                        CopyFile("pointsource.in", strSourceName);
                        CopyFile("buildingparameters.in", strSourceName);
                        CopyFile("droplet.in", "");
                        break;
                    case 2:
                        CopyFile("linesource.in", strSourceName);
                        break;
                }

                // Source-specific files take the suffix, while shared inputs such as amedas.in get
                // an empty suffix and keep their names.
                CopyFile("pattern.in", strSourceName);
                CopyFile("amedas.in", "");
                CopyFile("meteorology_lt.in", "");
                CopyFile("timecode.in", "");

                //点源
                switch (intSourceType)
                {
                    case 1:
                        CopyFile("pointsource.in", strSourceName);
                        CopyFile("buildingparameters.in", strSourceName);
                        CopyFile("droplet.in", "");
                        break;
                    case 2:
                        CopyFile("linesource.in", strSourceName);
                        break;
                }

                CopyFile("pattern.in", strSourceName);

                Int32 termCount = 0;
                Int32 locateCount = 0;

                // timecode.in.csv holds four term lines followed by four location lines; a term
                // line whose first field is 9999 or a location line whose first field is 99 is not
                // counted, and a line missing at end of file is skipped.
                using (System.IO.StreamReader sr2 = new System.IO.StreamReader(System.IO.Path.Combine(RuntimePath.ToString(), "timecode.in.csv"), System.Text.Encoding.Default))
                {
                    for (Int32 i = 0; i < 4; i++)
                    {
                        inStr = sr2.ReadLine();
                        if (inStr != null)
                        {
                            inData = inStr.Trim().Split(new Char[] { ',' });

                            if (!"9999".Equals(inData[0].Trim()))
                            {
                                termCount += 1;
                            }
                        }
                    }

                    for (Int32 i = 0; i < 4; i++)
                    {
                        inStr = sr2.ReadLine();
                        if (inStr != null)
                        {
                            inData = inStr.Trim().Split(new Char[] { ',' });

                            if (!"99".Equals(inData[0].Trim()))
                            {
                                locateCount += 1;
                            }
                        }
                    }
                }

                // Output files are indexed from 1 to count plus one in each dimension; termCount 2
                // and locateCount 1 copy caseA_1x1.out through caseA_3x2.out, six files, each
                // saved as, for example, caseA_1x1_Stack.out.csv.
                for (Int32 i = 0; i < termCount + 1; i++)
                {
                    for (Int32 j = 0; j < locateCount + 1; j++)
                    {
                        CopyFile(string.Format("{0}_{1}x{2}.out", _caseName, (i + 1).ToString(), (j + 1).ToString()), strSourceName);
                    }
                }
            }
            else
            {
                //短期平均濃度計算
                CopyFile("meteorology_st.in", "");

                Int32 subCount = 0;

                // The first field of the second line is the data count; the first line is read
                // only to skip it.
                using (System.IO.StreamReader sr2 = new System.IO.StreamReader(System.IO.Path.Combine(RuntimePath.ToString(), "meteorology_st.in.csv"), System.Text.Encoding.Default))
                {
                    // 1 行目
                    inStr = sr2.ReadLine();

                    // 2 行目
                    inStr = sr2.ReadLine();
                    inData = inStr.Trim().Split(new Char[] { ',' });
                    // データ数
                    subCount = Convert.ToInt32(inData[0]);
                }

                Int32 meteorologyOutput = 0;

                DataSet dsSimulation = new DataSet();

                // meteorology_st.in has already been copied when this lookup fails and the method
                // returns.
                if (!ResultComponent.GetSimulation(ref dsSimulation, intCaseId))
                {
                    MessageBoxComment.ErrorMessage("［致命的なエラー］計算情報の取得ができませんでした。");
                    return;
                }
                using (DataView dvSimulation = new DataView(dsSimulation.Tables["S_PARAMETER"]))
                {
                    // An ST_RESULT of 1 reduces the outputs to the single file numbered 0000; with
                    // no ST_RESULT row the value counts as 0.
                    dvSimulation.RowFilter = "item = 'ST_RESULT'";

                    if (dvSimulation.Count > 0)
                    {
                        meteorologyOutput = int.Parse(dvSimulation[0]["VALUE"].ToString());
                    }
                    else
                    {
                        meteorologyOutput = 0;
                    }
                }

                if (meteorologyOutput == 1)
                {
                    subCount = 0;
                }

                // Copies subCount plus one files numbered with four digits from zero; subCount 3
                // copies caseA_0000.out through caseA_0003.out.
                for (Int32 i = 0; i < subCount + 1; i++)
                {
                    CopyFile(_caseName + "_" + i.ToString("0000") + ".out", strSourceName);
                }
            }

            // These three inputs are copied for both term types and keep their names.
            CopyFile("receptor.in", "");
            CopyFile("random.in", "");
            CopyFile("runtime.in", "");
        }
        #endregion
        #region private メソッド
        /// <summary>
        /// Copies tmp/name.csv to the case result folder, inserting the suffix before the last
        /// extension of the name and overwriting any existing file; pointsource.in with _Stack
        /// becomes ResultFolder/ProjectName/caseA/pointsource_Stack.in.csv. The name must contain a
        /// dot, since LastIndexOf returning -1 makes Substring throw, and the target folder must
        /// already exist because File.Copy does not create it.
        /// </summary>
        private static void CopyFile(String strFileName, String strSourceName)
        {
            String strFileNameIn = String.Format("{0}.csv", strFileName);

            Object InPath = Common.ReadSettingValue(SettingItem.TmpFolder);

            String strSourceFile = System.IO.Path.Combine(InPath.ToString(), strFileNameIn);

            Int32 index = strFileName.LastIndexOf(".");
            String strFileNameOut = String.Format("{0}{1}{2}.csv", strFileName.Substring(0, index), strSourceName, strFileName.Substring(index));

            Object OutPath = Common.ReadSettingValue(SettingItem.ResultFolder);

            String strTargetFile = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.Combine(OutPath.ToString(), ProjectInfo.ProjectName), _caseName), strFileNameOut);

            System.IO.File.Copy(strSourceFile, strTargetFile, true);
        }
        /// <summary>
        /// Deletes tmp/name.csv from the temporary folder if it exists; a missing file is not an
        /// error.
        /// </summary>
        private static void DeleteFile(String strFileName)
        {
            String strFileNameIn = String.Format("{0}.csv", strFileName);

            Object InPath = Common.ReadSettingValue(SettingItem.TmpFolder);

            String strSourceFile = System.IO.Path.Combine(InPath.ToString(), strFileNameIn);

            if (System.IO.File.Exists(strSourceFile))
            {
                // ファイルを削除する
                System.IO.File.Delete(strSourceFile);
            }
        }
        #endregion
    }
}
