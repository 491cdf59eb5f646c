/*
 * Writes random.in.csv into the temporary folder from the RANDOM table, read in RANDOM_SQ order.
 * The case's RANDOM parameter sets how many columns each row holds. With no such parameter, or a
 * value of 0, the file is a header of 1 followed by intMetCount rows of 0. Otherwise it holds
 * intMetCount rows of intRandom values, picked from the table with a stride of 31 per column.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Data;

namespace DALROTRA
{
	public class MakeRandomFile
	{
		public static void MakeRandom(int intMetCount, int caseID)
		{
			DataSet dsRandom = new DataSet();
			DataView dvwRandom = new DataView();
			try
			{				
				using (IDatabase database = Common.GetDbInstance())
				{
					dsRandom = database.SelectData("SELECT * FROM RANDOM ORDER BY RANDOM_SQ", "Table");
				}

				dvwRandom = new DataView(dsRandom.Tables[0]);

				//気象パターンファイルの作成
				string strFileName = Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "random.in.csv");
				using (StreamWriter swRandomIn = new StreamWriter(strFileName, false, Encoding.Default))	// Random.in.csv
				{
					int intRandom;			//ランダム数の出力日数
					using (DataSet ds = ResultComponent.GetSimulation(caseID))
					{
						using (DataView dvw = new DataView(ds.Tables["S_PARAMETER"]))
						{
							dvw.RowFilter = "item = 'RANDOM'";
							// A missing RANDOM parameter counts as 0, which selects the all-zero
							// output.
							intRandom = dvw.Count == 0 ? 0 : Convert.ToInt32(dvw[0]["VALUE"]);
						}
					}

					//ランダム数出力設定無しの場合
					if (intRandom == 0)
					{
						swRandomIn.WriteLine("1");
						for (int linecount = 0; linecount < intMetCount; linecount++)
							swRandomIn.WriteLine("0");
					}
					else
					{
						//バッファ作成用
						StringBuilder sbfRandom = new StringBuilder();
	            		
						//出力日数用に"、"をセット
						for (int intCount = 0; intCount < intRandom - 1; intCount++)
							sbfRandom.Append("," );

						// The header is the column count followed by intRandom-1 empty fields, so
						// it has as many fields as each data row.
						swRandomIn.WriteLine(intRandom.ToString() + sbfRandom.ToString());

						//作成したランダム数をArrayListに格納
						ArrayList strRandomArr = new ArrayList();
						int intRandom_count =  0;
						intRandom_count =  dvwRandom.Count; 
						for (int intCount = 0; intCount < intRandom_count; intCount++)
						{
							strRandomArr.Add(dvwRandom[intCount]["VALUE"]);
						}

						//StringBuilder配列作成  気象数分
						StringBuilder[] sbfRandom2 = new StringBuilder[intMetCount];
						for (int i = 0; i < intMetCount; i++)
							sbfRandom2[i] = new StringBuilder("");

						//ランダム数を気象数分まとめる
						int intUnited = 0;
						for (int intCount = 0; intCount < intRandom; intCount++)
						{
							// Column c of row r takes table entry r + 31*c, and past the end it
							// wraps back by one table length; for example with 100 entries, row 10
							// of column 3 gives 103, which wraps to entry 3.
							intUnited = 31 * intCount;			//ランダム数を気象数分まとめると1日ぶんを計算する
							for (int intCount2 = 0; intCount2 < intMetCount; intCount2++)
							{
								if ((intCount2 + intUnited) < intRandom_count)
								{
									if (intCount == 0)
										sbfRandom2[intCount2].Append(strRandomArr[intCount2 + intUnited].ToString() );
									else
									{
										sbfRandom2[intCount2].Append(",");
										sbfRandom2[intCount2].Append(strRandomArr[intCount2 + intUnited].ToString());
									}
								}
								else
								{
									if (intCount == 0)
										sbfRandom2[intCount2].Append(strRandomArr[intCount2 + intUnited - intRandom_count].ToString()); 
									else
									{
										sbfRandom2[intCount2].Append(",");
										sbfRandom2[intCount2].Append(strRandomArr[intCount2 + intUnited - intRandom_count].ToString());
									}
								}
							}
						}

						//最終的なランダム数をファイルに出力する
						for (int linecount = 0; linecount < intMetCount; linecount++)
							swRandomIn.WriteLine(sbfRandom2[linecount].ToString());

					}
				}

			}
			catch
			{
				throw;					
			}
			finally
			{
				// The DataSet and view are created before the try, so finally can dispose them
				// without a null check.
				dvwRandom.Dispose();
				dsRandom.Dispose();
			}
		}
	}
}
