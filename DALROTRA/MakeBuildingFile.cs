/*
 * Writes the buildings chosen for a calculation case to building.in.csv in the configured
 * temporary folder. The case's parameters are loaded, and rows whose item is BUILDING are sorted
 * by value. Each building is then looked up by that value. The file starts with a count line,
 * followed by one line per building holding a 1-based index, two coordinate points, the width and
 * the height.
 */
using System;
using System.Data;
using System.IO;
using System.Text;

namespace DALROTRA
{
	/// <summary>
	/// 建物ファイル作成クラス
	/// </summary>
	public class MakeBuildingFile
	{

        /// <summary>
        /// Overwrites any existing file for the given case id; if the case's parameters cannot be
        /// loaded, an error message is shown and no file is created.
        /// </summary>
        public static void MakeBuilding2(int intCaseId)
        {
            try
            {
                DataSet myDs = new DataSet();

                //計算情報を取得する
                if (ResultComponent.GetSimulation(ref myDs, intCaseId) == false)
                {
                    //エラー
                    MessageBoxComment.ErrorMessage("［致命的なエラー］計算情報の取得に失敗しました。");
                    return;
                }

                //出力ファイルパスを作る
                string outputPath = Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder, null).ToString(), "building.in.csv");

                using (DataView myDv = new DataView(myDs.Tables["s_parameter"]))
                {
                    using (StreamWriter sw = new StreamWriter(outputPath, false, Encoding.Default))
                    {
                        // Each remaining row's value is a building id, so the count below is the
                        // number of data lines that will follow.
                        myDv.RowFilter = "item = 'BUILDING'";
                        myDv.Sort = "value ASC";

                        // The header pads the count with six commas so it has the same seven
                        // columns as each building line.
                        int intBuildCnt = myDv.Count;

                        //建物軸基準点数を出力
                        sw.WriteLine(intBuildCnt + ",,,,,,");

                        int[] intBuildId = new int[intBuildCnt];
                        string[] strBuildingHeight = new string[intBuildCnt];
                        double[] dblBuildingWidth = new double[intBuildCnt];
                        for (int i = 0; i <= intBuildCnt - 1; i++)
                        {
                            //建物ID処理
                            intBuildId[i] = Convert.ToInt32(myDv[i]["value"]);

                            //Get building information from DB.
                            using (DataSet myDs2 = ResultComponent.GetBuilding(intBuildId[i], true))
                            {
                                using (DataView myDv2 = new DataView(myDs2.Tables["building"]))
                                {
                                    // Only the first building row is read; the height is written
                                    // as stored text, while the width goes through double parsing.
                                    strBuildingHeight[i] = myDv2[0]["building_height"].ToString();
                                    dblBuildingWidth[i] = double.Parse( myDv2[0]["building_width"].ToString());
                                }

                                using (DataView myDv3 = new DataView(myDs2.Tables["building_coordinates"]))
                                {
                                    // Only coordinates flagged convert_f are kept, and the line
                                    // uses the first two, so each building needs at least two such
                                    // rows.
                                    myDv3.RowFilter = "convert_f = true";
                                    int intcount = myDv3.Count;
                                    PointD[] dataPoints = new PointD[intcount];
                                    for (int j = 0; j <= intcount - 1; j++)
                                    {
                                        dataPoints[j].X = Convert.ToDouble(myDv3[j]["x"]);
                                        dataPoints[j].Y = Convert.ToDouble(myDv3[j]["y"]);
                                    }
                                    //出力ファイルに直接出力する 
                                    sw.WriteLine((i + 1) + "," + dataPoints[0].X + "," + dataPoints[0].Y + "," + dataPoints[1].X + "," + dataPoints[1].Y + "," + dblBuildingWidth[i] + "," + strBuildingHeight[i]);
                                }
                            }
                        }
                    }
                }
            }

            catch
            {
                // Rethrowing keeps the original stack trace for the caller.
                throw;
            }

        }

    }

}
