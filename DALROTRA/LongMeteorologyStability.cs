/*
 * Computes atmospheric stability for long-term meteorology data by passing it through an external
 * program. LongMetStability writes two input CSV files into the temp folder from a copy of the
 * caller's DataSet, runs meteorology.exe, reads back one stability value per data row, puts those
 * values into the caller's LTM_DATA rows and submits the DataSet. Each step returns false on
 * failure, and the chain stops there. The form passed in is kept in a field so that the helpers'
 * error handlers can reset its cursor, so it must be set before any helper runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;


namespace DALROTRA
{
	public class LongMeteorologyStability
	{
		/// <summary>
		/// One result row from the output CSV: the observation date, the hour and the stability
		/// class.
		/// </summary>
		public struct Stability
		{
			public System.DateTime dtDate;
			public int intHour;
			public int intStability;

			public Stability(System.DateTime dt, int intH, int intS)
			{
				dtDate      = dt;
				intHour     = intH;
				intStability= intS;
			}
		}
		/// <summary>
		/// Read once when the object is built. All three CSV files are joined to it with a
		/// backslash.
		/// </summary>
		string strDALROTRA_Tmp = (Common.ReadSettingValue(SettingItem.TmpFolder)).ToString();	//DALROTRA作業一時ﾌｫﾙﾀﾞ名
		/// <summary>
		/// Set by LongMetStability. The helpers' catch blocks use it to restore the cursor.
		/// </summary>
		Form frmLongMet = null;

		/// <summary>
		/// Stb is sized to the copy's ltm_data row count, so the output file must have at least
		/// that many lines. mds itself is changed and submitted, while the copy only feeds the CSV
		/// writers.
		/// </summary>
		public bool LongMetStability(System.Data.DataSet mds, int intID, bool blAll,Form frmLTM)
		{
			// AcceptChanges on the copy drops rows marked Deleted, so the CSV data and Stb leave
			// them out, just as StabilityPlus skips them.
			DataSet ds = mds.Copy();
			ds.AcceptChanges();
			Stability[] Stb = new Stability[ds.Tables["ltm_data"].Rows.Count];
			frmLongMet = frmLTM;

			//マウスカーソルを砂時計にする
			frmLongMet.Cursor = Cursors.WaitCursor;

			// Both input files must exist before the program runs.
			if(!LTMDataSetToCSVAMeDAS(ds))
			{
				MessageBoxComment.ErrorMessage("大気安定度の計算(CSVファイル出力処理)に失敗しました。");
				ds.Dispose();
				return false;
			}
			if(!LTMDataSetToCSVTime(ds))
			{
				MessageBoxComment.ErrorMessage("大気安定度の計算(CSVファイル出力処理)に失敗しました。");
				ds.Dispose();
				return false;
			}
			ds.Dispose();

			//長期気象解析exeの実行
			if(!LongMeteorologyExe())
			{
				MessageBoxComment.ErrorMessage("大気安定度の計算(meteorology.exeの実行)に失敗しました。");
				return false;
			}

			//長期気象解析結果CSVﾌｧｲﾙ読込→データセットへ
			if(!LTMCSVToDataSet(ref Stb))
			{
				MessageBoxComment.ErrorMessage("大気安定度の計算(計算結果CSVファイルの読み込み)に失敗しました。");
				return false;
			}

			//データセットの作成処理		
			if(!StabilityPlus(ref mds,Stb))
			{
				MessageBoxComment.ErrorMessage("大気安定度の計算結果の代入処理に失敗しました。");
				return false;
			}

			//気象データベース書き込み処理
			if(!SetLongMeteorology(mds,0,intID,true))
			{
				return false;
			}

			// Only the success path restores the cursor here; the failure paths rely on the
			// helpers' catch blocks.
			frmLongMet.Cursor = Cursors.Default;
			return true;
		}

		/// <summary>
		/// LTM-AMeDAS　データセットからAmedas.csv生成
		/// </summary>
		/// <param name="mds">気象データベース用DataSet</param>
		private bool LTMDataSetToCSVAMeDAS(DataSet mds)
		{
			// Writes a header line with longitude, latitude and anemometer height from the first
			// lt_meteorology row only, padded with empty fields, then a line with the data row
			// count, then one line per ltm_data row: year, month, day, hour, direction, speed,
			// temperature, sunshine and solar radiation.
			try
			{
				//amedas.in.csv作成作業用ＣＳＶファイルへ出力
				using(FileStream stmc = new FileStream( strDALROTRA_Tmp + @"\amedas.in.csv", FileMode.Create ) )
				{
					using( StreamWriter sw = new StreamWriter(stmc) )
					{
						//２行目
						//経度 = longitude
						double dLong = LatLong_DMToDeg( mds.Tables["lt_meteorology"].Rows[0]["longitude"].ToString() , 3 );
						//緯度 = latitude
						double dLat  = LatLong_DMToDeg( mds.Tables["lt_meteorology"].Rows[0]["latitude"].ToString() , 2 );
						//風速計設置高さ = anemometer_height
						//以下、空白
						sw.WriteLine( dLong + "," + dLat + "," + mds.Tables["lt_meteorology"].Rows[0]["anemometer_height"] + ",,,,,,");
																	
						//３行目
						//データ編数 = ltm_dateの行数
						//以下、空白
						sw.WriteLine( mds.Tables["ltm_data"].Rows.Count+",,,,,,,,");

						//データ部より
						//ltm_dateの行数ﾙｰﾌﾟ
						for(int i=0; i<mds.Tables["ltm_data"].Rows.Count; i++)
						{
							DataRow dr =  mds.Tables["ltm_data"].Rows[i];
							
							//年(date.year)
							//月(date.month)
							//日(date.day)
							//時(hour)
							//風向(wind_direction)
							//風速(wind_speed)
							//気温(temperature)
							//日照(sunshine)
							//日射(solar_radiation)
							sw.WriteLine( Convert.ToDateTime(dr["date"]).Year + "," 
								+ Convert.ToDateTime(dr["date"]).Month + "," 
								+ Convert.ToDateTime(dr["date"]).Day + "," 
								+ dr["hour"] + "," 
								+ dr["wind_direction"] + "," 
								+ dr["wind_speed"].ToString().Trim() + "," 
								+ dr["temperature"].ToString().Trim() + "," 
								+ dr["sunshine"].ToString().Trim() + ","
								+ dr["solar_radiation"].ToString().Trim());
						}
					}
				}
			}
			catch(System.IO.IOException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.IOMessage();
				return false;
			}
			catch (Exception )
			{
				frmLongMet.Cursor = Cursors.Default;
				return false;
			}
			return true;
		}

		/// <summary>
		/// 度分秒　→　度　変換
		/// </summary>
		/// <param name="strDeg">文字列</param>
		/// <param name="intDeg">度数2=>22度14分11秒、3=>134度17分17秒</param>
		/// <returns>変換後の度</returns>
		public double LatLong_DMToDeg( string strDeg, int intDeg  )
		{
			// -1 is returned unchanged when intDeg is neither 2 nor 3.
			double dDeg = -1; //初期値
			int intLen;
			if( intDeg == 2 )
			{
				// The degrees are a fixed-width prefix, then one separator character, then minutes
				// to the end of the string. Example: "35 30" gives intLen 5-2-1=2 and
				// Substring(3,2)="30", so 35+30/60=35.5.
				intLen = strDeg.Length - intDeg - 1; // 文字列で余計なスペースが入っていた
				dDeg = Convert.ToDouble( strDeg.Substring(0,2) ) + ( Convert.ToDouble( strDeg.Substring(3,intLen) )/60 );
			}
			else if( intDeg == 3 )
			{
				// Same layout with three degree digits: "134 15" gives intLen 2 and
				// Substring(4,2)="15", so 134+15/60=134.25.
				intLen = strDeg.Length - intDeg - 1; // 文字列で余計なスペースが入っていた
				dDeg = Convert.ToDouble( strDeg.Substring(0,3) ) + ( Convert.ToDouble( strDeg.Substring(4,intLen) )/60 );
			}
			return dDeg;
		}

		/// <summary>
		/// LTM-timecode　データセットからTimecode.csv生成
		/// </summary>
		/// <param name="mds">気象データベース用DataSet</param>
		private bool LTMDataSetToCSVTime(DataSet mds)
		{
			// Four start-hour slots. 99 marks a slot with no hour set.
			int[] intHour = new int[4]{99,99,99,99};

			try
			{
				//使用期間、使用時刻データ作成
				using(FileStream stmc = new FileStream( strDALROTRA_Tmp + @"\timecode.in.csv", FileMode.Create ) )
				using(StreamWriter sw = new StreamWriter(stmc) )
				{
					int i;

					// One date line per ltm_class row. A row without a start date is written as
					// 9999,99,99.
					for(i=0; i<mds.Tables["ltm_class"].Rows.Count; i++)
					{
						DataRow dr =  mds.Tables["ltm_class"].Rows[i];
						//使用期間(start_date)
						if(dr["start_date"]!=System.DBNull.Value && dr["start_date"].ToString().Trim()!="")
						{
							//期間指定あり
							sw.WriteLine(Convert.ToDateTime(dr["start_date"]).Year+","+Convert.ToDateTime(dr["start_date"]).Month+","+Convert.ToDateTime(dr["start_date"]).Day);
						}
						else
						{
							//期間指定なし
							sw.WriteLine("9999,99,99");
						}
						// A start hour of 0 leaves the slot at 99.
						if(Convert.ToInt32(dr["start_hour"])!=0)
						{
							intHour[i] = Convert.ToInt32(dr["start_hour"]);
						}
					}
					//残りﾃﾞｰﾀ
					for(int j=i; j<4; j++)
					{
						sw.WriteLine("9999,99,99");
					}
					for(i=0; i<4; i++)
					{
						sw.WriteLine(intHour[i]+",,");
					}
				}
			}
			catch(System.IO.IOException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.IOMessage();
				return false;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message+err.StackTrace);
				frmLongMet.Cursor = Cursors.Default;
				return false;
			}
			return true;
		}
	
		/// <summary>
		/// 長期気象解析実行
		/// </summary>
		private bool LongMeteorologyExe()
		{
			try
			{
	        	//meteorology.exeの呼出し
			        ProcessController.bExecuted = true;	//処理継続状態

				string exePath = System.IO.Path.Combine((Common.ReadSettingValue(SettingItem.BinFolder)).ToString(),"meteorology.exe");
				ProcessController.setExecutableArgument("");
				ProcessController.setExecutablePath(exePath);
				ProcessController.executeProcess(false);

		        // Any nonzero exit code is reported as an abnormal end or a cancel, and false
		        // stops LongMetStability before the output is read.
		        if (ProcessController.ExitCode != 0)
				{
					MessageBox.Show("気象解析が異常終了したか、中断されました。", "情報", 
						MessageBoxButtons.OK,MessageBoxIcon.Information);
					return false;
				}
			}
			catch(System.OutOfMemoryException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.ErrorMessage("メモリ不足です。");
				return false;
			}
			catch(Exception)
			{
				frmLongMet.Cursor = Cursors.Default;
				return false;
			}
			return true;
		}

		/// <summary>
		/// 長期気象解析結果CSVファイルからStability型の配列
		/// </summary>
		/// <param name="Stb">構造体配列</param>
		/// <returns>true or false</returns>
		private bool LTMCSVToDataSet(ref Stability[] Stb)
		{
			//meteorology_lt.out.csvファイルオープン
			//読込み
			try
			{
				using(FileStream stmc = new FileStream( strDALROTRA_Tmp + @"\meteorology_lt.out.csv", FileMode.Open ))
				using(StreamReader sw = new StreamReader(stmc) )
				{
					// Reads exactly Stb.Length lines and ignores any extra lines. If the file runs
					// short, ReadLine returns null, the generic catch handles the exception and
					// the method returns false.
					for (int i=0; i<Stb.GetLength(0);i++)
					{
						string[] splitline = sw.ReadLine().Split(Convert.ToChar(","));

						// Fields 2 to 5 hold the year, month, day and hour, and field 8 holds the
						// stability class.
						int intY = Convert.ToInt32(splitline[2]);
						int intM = Convert.ToInt32(splitline[3]);
						int intD = Convert.ToInt32(splitline[4]);
						int intH = Convert.ToInt32(splitline[5]);
						int intS = Convert.ToInt32(splitline[8]);
						
						// The date is rebuilt from the string "Y/M/D", so it carries no time part
						// and can match the DATE filter in StabilityPlus.
						Stb[i].dtDate      = Convert.ToDateTime(intY + "/" + intM + "/" + intD);
						Stb[i].intHour     = intH;
						Stb[i].intStability= intS;
					}
				}
			}
			catch(System.IO.FileNotFoundException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.FileNotFoundMessage( strDALROTRA_Tmp + @"\meteorology_lt.out.csv");
				return false;
			}
			catch(System.IO.IOException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.IOMessage();
				return false;
			}
			catch (Exception)
			{
				frmLongMet.Cursor = Cursors.Default;
				return false;
			}
			return true;
		}

		/// <summary>
		/// データセットの作成と値の代入処理
		/// </summary>
		private bool StabilityPlus(ref DataSet dsData, Stability[] Stb)
		{
			try
			{
				string strDataSearch = "DATE = '{0}' AND HOUR = {1}";

				for(int i=0;i<dsData.Tables["LTM_DATA"].Rows.Count;i++)
				{
					DataRow dr =  dsData.Tables["LTM_DATA"].Rows[i];
					if(dr.RowState != DataRowState.Deleted)
					{
						// Every live row is first set to 9, so rows with no matching result keep
						// 9.
						dr["STABILITY"] = 9;
					}
				}
				for(int i=0;i<Stb.GetLength(0);i++)
				{
					// Every row with the same date and hour gets the value. A later Stb entry for
					// the same key overwrites an earlier one.
					DataRow[] dr =  dsData.Tables["LTM_DATA"].Select(
						String.Format(strDataSearch,Stb[i].dtDate,Stb[i].intHour));

					foreach(DataRow drr in dr)
					{
						drr["STABILITY"] = Stb[i].intStability;
					}
				}
			}
			catch(Exception)
			{
				frmLongMet.Cursor = Cursors.Default;
				return false;
			}
			return true;
		}

		/// <summary>
		/// 気象データベースの更新処理
		/// </summary>
		/// <param name="mds">アップデート用データセット</param>
		/// <param name="intIUD">処理状態フラグ</param>
		/// <param name="intID">計算条件管理ID</param>
		private bool SetLongMeteorology(DataSet mds, int intIUD, int intID, bool blAll)
		{
			// Each exception type maps to its own message naming lt_meteorology. All of them
			// restore the cursor and return false.
			bool blReturn = true;
			try
			{										
				//気象データベースのUPDATE
				MeteorologyComponent.SubmitChangeLTMeteorology(mds);

			}
			catch (System.ArgumentException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.ArgumentMessage("「lt_meteorology」");
				blReturn = false;
			}
			catch (System.InvalidOperationException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.InvalidOperation2Message("「lt_meteorology」");
				blReturn = false;
			}
			catch (System.Data.ConstraintException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.ConstraintMessage("「lt_meteorology」");
				blReturn = false;
			}
			catch (System.Data.NoNullAllowedException)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.NoNullAllowedMessage("「lt_meteorology」");
				blReturn = false;
			}
			catch (Exception hoge)
			{
				frmLongMet.Cursor = Cursors.Default;
				MessageBoxComment.ErrorMessage(hoge.Message);
				blReturn = false;
			}

			return blReturn;
		}
	}
}
