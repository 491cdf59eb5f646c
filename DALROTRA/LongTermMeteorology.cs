/*
 * Checks what the user enters for a long-term meteorology record, builds a station index with one
 * entry per month from observation index files, and reads user CSV files into the lt_meteorology,
 * ltm_class and ltm_data tables of DataSets that MeteorologyComponent loads and saves. Most checks
 * and readers report a problem through MessageBoxComment and then return false (TimeCheck2 returns
 * a 1-based row number), so callers only test the result. ReadStationIndexCSV fills a new
 * station_index DataSet. MakeStationIndexAMeDAS1999 and MakeStationIndexNIES set the wind,
 * sunshine and temperature flags that the index files do not carry. NewStationIndexData merges the
 * new rows into the loaded index and tags stations that share a name with a prefecture label. The
 * readers also move a caller-supplied ToolStripProgressBar through fixed percentage ranges.
 */
using System;
using System.Resources;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;

namespace DALROTRA
{
	/// <summary>
	/// Apart from the length limits and lookup tables, the only state these methods share lives in
	/// the DataSets passed by reference and in the static members of LongTermMeteorologyController.
	/// </summary>
	public class LongTermMeteorology
	{
		/// <summary>
		/// Length limit that LongMeteorologyNameCheck passes to CharacterCountCheck for the
		/// management name.
		/// </summary>
		int intNV256 = 255;
		/// <summary>
		/// Length limit that WindCheck applies to the wind-height text.
		/// </summary>
		int intNV32 = 31;
		/// <summary>
		/// Marks a missing 2-byte sunshine or temperature value in the binary monthly records that
		/// MakeStationIndexAMeDAS1999 reads.
		/// </summary>
		const int intMissingB = 32767;
		/// <summary>
		/// Marks a missing 1-byte wind direction or wind speed in the same binary records.
		/// </summary>
		const int intMissingBW = 255;
		/// <summary>
		/// Value in the end-year column of the single master index that means no end year has been
		/// entered.
		/// </summary>
		const int intMissing = 9999;


		/// <summary>
		/// Win32 call that SearchDrive uses to classify the drive a path starts with.
		/// </summary>
		[DllImport("kernel32.dll")]
		static extern uint GetDriveType(string nDrive);
		/// <summary>
		/// Return codes of GetDriveType; SearchDrive compares only against DRIVE_CDROM.
		/// </summary>
		const int DRIVE_UNKNOWN = 0;
		const int DRIVE_NO_ROOT_DIR = 1;
		const int DRIVE_REMOVABLE = 2;
		const int DRIVE_FIXED = 3;
		const int DRIVE_REMOVE = 4;
		const int DRIVE_CDROM = 5;
		const int DRIVE_RAMDISC = 6;

        public LongTermMeteorology()
        {
        }
        /// <summary>
        /// Runs three checks in a fixed order and stops at the first failure, which gets its own
        /// message. The duplicate check goes last because it reads the database. intMetID is the
        /// record being edited, or -1 for a new record.
        /// </summary>
        public bool LongMeteorologyNameCheck(string strDt, string strItem, int intMetID)
		{
			if (!(CheckData.InputCheck(strDt))) {
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!(CheckData.CharacterCountCheck(strDt, intNV256))) {
				MessageBoxComment.CharacterCountError(strItem, intNV256);
				return false;
			}
			if (!(CheckDuplicationLongMetName(strDt, intMetID))) {
				MessageBoxComment.ErrorMessage("長期気象データ管理名が既存の名称と重複しています。");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns false when another record already uses the name. If the list of records cannot
		/// be loaded, it tells the user the check will run again at registration and returns true,
		/// so a database failure never blocks input here.
		/// </summary>
		public bool CheckDuplicationLongMetName(string strMetName, int intID)
		{
			DataSet mds = new DataSet();

			if (GetLongMeteorology(0, false, ref mds) == false) {
				MessageBoxComment.ErrorMessage("長期気象データ管理名の重複チェック処理中にエラーが発生しました。\n重複チェックはデータ登録時に、再度行います。");
				return true;
			}
			// Names are compared after trimming both sides, with an exact, case-sensitive match.
			foreach (DataRow mDR in mds.Tables["lt_meteorology"].Rows) {
				if ((mDR["ltm_name"].ToString().Trim() == strMetName.Trim())) {
					// A new record (intID -1) clashes with any match. When editing, the row with
					// the same ltm_id is the record itself and is skipped: editing id 5 named "A"
					// passes over row 5 but fails on row 7 if row 7 is also named "A".
					if ((intID == -1) || ((intID != -1) && (Convert.ToInt32(mDR["ltm_id"]) != intID))) {
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		/// An empty value is accepted with no message, so the wind height is optional. A value that
		/// is present must fit the length limit, parse as a real number, and pass the minimum check
		/// against 0.
		/// </summary>
		public bool WindCheck(string strDt, string strItem)
		{
			if(!(CheckData.InputCheck(strDt))) {
				return true;
			}
			if(!(CheckData.CharacterCountCheck(strDt, intNV32))) {
				MessageBoxComment.CharacterCountError(strItem, intNV32);
				return false;
			}
			if (!(CheckData.RealCheck(strDt))) {
				MessageBoxComment.RealError(strItem);
				return false;
			}
			if (!(CheckData.NumericMinCheck(strDt, 0.0, false))) {
				MessageBoxComment.NumericMinError(strItem, 0, false);
				return false;
			}
			return true;
		}
		/// <summary>
		/// The first date must come no later than the second, as SmallLargeDateCheck decides, and
		/// the range must be shorter than one year. For example, a start on 1 April with an end on
		/// 31 March of the next year passes, but an end on 1 April of the next year fails, because
		/// start plus one year would then equal the end.
		/// </summary>
		public bool DateCheck1(string strDt1, string strDt2, string strItem)
		{
			if (!(CheckData.SmallLargeDateCheck(strDt1, strDt2, true))) {
				MessageBoxComment.SmallLargeDateError(strItem);
				return false;
			}
			if ((Convert.ToDateTime(strDt1).AddYears(1)) <= Convert.ToDateTime(strDt2)) {
				MessageBoxComment.ErrorMessage(strItem + "の範囲が１年を超えています。");
				return false;
			}
			return true;
		}
		/// <summary>
		/// Only requires that the first time is entered.
		/// </summary>
		public bool TimeCheck(string strDt1, string strDt2, string strItem)
		{
			if (!(CheckData.InputCheck(strDt1))) {
				MessageBoxComment.InputError(strItem);
				return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the hour from the first two characters of each of the first intCnt strings (for
		/// example "07:30" gives 7), then applies the same ordering rules as the array overload.
		/// intCnt must be between 1 and 4, because only four strings are supplied.
		/// </summary>
		public int TimeCheck2(string strDt1, string strDt2, string strDt3, string strDt4, int intCnt)
		{
			int intBefore = -1;	//-1:NoError, -1≦ :UI上で指示する行
			bool blOneDay = false;

			// A single time band cannot conflict with anything.
			if (intCnt == 1) {
				return intBefore;
			}
			// Start hours in the order they were entered.
			int[] intT = new int[intCnt];
			for (int i = 0; i < intCnt; i++) {
				switch (i) {
				case 0:
					intT[i] = Convert.ToInt32(strDt1.Substring(0, 2));
					break;
				case 1:
					intT[i] = Convert.ToInt32(strDt2.Substring(0, 2));
					break;
				case 2:
					intT[i] = Convert.ToInt32(strDt3.Substring(0, 2));
					break;
				case 3:
					intT[i] = Convert.ToInt32(strDt4.Substring(0, 2));
					break;
				}
			}
			// The hours must rise strictly and may wrap past midnight once. After the wrap, every
			// later hour must still be below the first one.
			for (int i = 0; i < intCnt - 1; i++) {
				if (intT[i] == intT[i + 1]) {
					intBefore = i + 1;
					break;
				} else {
					if (blOneDay && (intT[i] > intT[i + 1])){
						intBefore = i + 1;
						break;
					} else if (!(blOneDay) && (intT[i] > intT[i + 1])) {
						if (intT[i + 1] < intT[0]) {
							blOneDay = true;
						} else {
							intBefore = i + 1;
							break;
						}
					}
				}
			}
			// After a wrap, a last hour at or past the first hour would overlap the first band.
			// This test can replace a position found in the loop with the last position.
			if ((blOneDay && intT[intCnt - 1] >= intT[0]) || (!(blOneDay) && intT[intCnt - 1] == intT[0])) {
				intBefore = intCnt - 1;
			}

			if (intBefore != -1) {
				MessageBoxComment.ErrorMessage("時間帯の設定に誤りがあります。");
				// Turns the 0-based index into the 1-based row that the UI points at.
				intBefore++;
			} 
			return intBefore;
		}
		/// <summary>
		/// Hour-array form used by ReadLongMeteorologyDateHourUserCSV. Example [6, 12, 18, 3]: 18
		/// &gt; 3 and 3 &lt; 6 count as the wrap, and the last value 3 is below 6, so the result is
		/// -1. Example [6, 12, 4, 8]: the wrap happens at 4, but the last value 8 ≥ 6, so the
		/// result is 4. Example [6, 12, 8]: 12 &gt; 8 with 8 ≥ 6 is not a valid wrap, so the result
		/// is 3.
		/// </summary>
		public int TimeCheck2(int[] intT, int intCnt)
		{
			int intBefore = -1;	//-1:NoError, -1≦ :UI上で指示する行
			bool blOneDay = false;

			if (intCnt == 1) {
				return intBefore;
			}
			for (int i = 0; i < intCnt - 1; i++) {
				// Two bands that start at the same hour are an error at the later one.
				if (intT[i] == intT[i + 1]) {
					intBefore = i + 1;
					break;
				} else {
					if ((blOneDay) && (intT[i] > intT[i + 1])) {
						intBefore = i + 1;
						break;
					} else if (!(blOneDay) && (intT[i] > intT[i + 1])) {
						// A drop below the first hour is taken as the move into the next day; a
						// drop that stays at or above the first hour is an error.
						if (intT[i + 1] < intT[0]) {
							blOneDay = true;
						} else {
							intBefore = i + 1;
							break;
						}
					}
				}
			}
			if ((blOneDay && intT[intCnt - 1] >= intT[0]) || (!(blOneDay) && intT[intCnt - 1] == intT[0])) {
				intBefore = intCnt - 1;
			}
			if (intBefore != -1) {
				MessageBoxComment.ErrorMessage("時間帯の設定に誤りがあります。");
				intBefore++;
			}
			return intBefore;
		}
		/// <summary>
		/// Returns the same calendar day at 00:00:00. The new DateTime has an unspecified Kind.
		/// </summary>
		public DateTime Date000(DateTime dt)
		{
			return new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0);
		}
		/// <summary>
		/// Decides whether the index for source intSource (0 or 1, the two entries of strSouce)
		/// should be built, and returns the answer in blNewIndex. If the user declines the first
		/// question, nothing is rebuilt and blNewIndex is false. Answering yes and then yes keeps
		/// the existing rows and builds only what is missing. Answering yes and then no marks every
		/// existing row of that source for deletion.
		/// </summary>
		public void StationIndexExistance(ref DataSet ids, int intSource, ref bool blNewIndex)
		{
			bool blAlldelete = true;

			blNewIndex = true;
			string[] strSouce = { "アメダス", "国環研" };
			// With no rows at all, the index is simply built, after an information message.
			if (ids.Tables["station_index"].Rows.Count == 0) {
				MessageBoxComment.InformationMessage(strSouce[intSource] + "インデックスデータの作成を行います。");

			} else {
				bool blOverWrite = false;
				// Scans rows of every station_type, not only intSource.
				foreach (DataRow StationDR in ids.Tables["station_index"].Rows) {
					if (Convert.ToInt32(StationDR["gcs_f"]) == 1) {
						blOverWrite = true;	// 日本測地系の地点を一つでも含んでいれば上書きのフラグ
						break;
					}
				}
				// Both branches ask the same two questions. They differ only in the extra advice
				// text and in the default button passed for the second question.
				if (blOverWrite) {
					if (MessageBoxComment.QuestionMessage("データベース中に、既に対象期間の一部または全てのインデックスファイルがありますが、\n" +
					                                     strSouce[intSource] + 
														 "インデックスファイルの読み込み処理を行いますか？\n" +
					                                     "（データベースには日本測地系のデータも含まれているので「はい」を推奨します）", true) == System.Windows.Forms.DialogResult.Yes) {
						if (MessageBoxComment.QuestionMessage("データベースに登録されていない期間及び地点の\nインデックスファイルのみ作成しますか？\n" +
						                                     "（データベースには日本測地系のデータも含まれているので「いいえ」を推奨します）", false) == System.Windows.Forms.DialogResult.Yes) {
							blAlldelete = false;
						}
					} else {
						blNewIndex = false;
						blAlldelete = false;
					}
				} else {
					if (MessageBoxComment.QuestionMessage("データベース中に、既に対象期間の一部または全てのインデックスファイルがありますが、\n" +
					                                     strSouce[intSource] + 
					                                     "インデックスファイルの読み込み処理を行いますか？", true) == System.Windows.Forms.DialogResult.Yes) {
						if (MessageBoxComment.QuestionMessage("データベースに登録されていない期間及び地点の\nインデックスファイルのみ作成しますか？", true) == System.Windows.Forms.DialogResult.Yes) {
							blAlldelete = false;
						}
					} else {
						blNewIndex = false;
						blAlldelete = false;
					}
				}
				// DataRow.Delete only marks rows that were loaded from the database. They are
				// removed from the database when the DataSet is submitted.
				if (blAlldelete) {
					foreach (DataRow StationIndexDR in ids.Tables["station_index"].Rows) {
						if (Convert.ToInt32(StationIndexDR["station_type"]) == intSource) {
							StationIndexDR.Delete();
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs in one of two modes. When blType is false, strFile[0] is an observation folder; one
		/// index file is read for each month from dtStart to dtEnd, and the layout code found for
		/// each month goes into intFormat. When blType is true, each entry in strFile is a CSV of
		/// the second source, read whole, and intFormat is left unchanged. Rows are appended to the
		/// station_index table of nids. The first failure shows a message and returns false.
		/// </summary>
		public bool ReadStationIndexCSV(string[] strFile, ref DataSet nids, DateTime dtStart, DateTime dtEnd, ref int[] intFormat, bool blType, bool blCDROM, System.Windows.Forms.ToolStripProgressBar StatusPBar)
		{
			int intY;
			int intM;
			int intFolder = -1;
			int intMonthCnt;
			string[] strIndex;
			string strL;
			string[] strLine;
			FileStream fsIndex = null;
			StreamReader srIndex = null;
			bool blOK = true;
			string vsN;

			if (blType == false) {
				// Number of months from the start month to the end month, both included. For
				// example, a start in month 11 of year Y and an end in month 2 of Y+1 gives
				// (1+1)*12 − 10 − 10 = 4.
				intMonthCnt = (dtEnd.Year - dtStart.Year + 1) * 12 - (dtStart.Month - 1) - (12 - dtEnd.Month);
				strIndex = new string[intMonthCnt];
				intFormat = new int[intMonthCnt];
			} else {
				intMonthCnt = strFile.GetLength(0);
				strIndex = strFile;
			}

			// The first two characters of the path name the drive, e.g. "D:". Only a disk swap uses it.
			System.IO.DriveInfo di = blCDROM ? new System.IO.DriveInfo(strFile[0].Substring(0, 2)) : null;

			// Volume label of the disc in the drive, kept so that a disc swap can be detected.
			string vsOld = "";

			intY = dtStart.Year;
			intM = dtStart.Month;
			for (int j = 0; j < intMonthCnt; j++) {
				int intRead = 0;
				if (blType == false) {
					intY = dtStart.Year;
					// Counts months forward from the start month and wraps once into the next
					// year. For example, start month 11 with j = 3 gives 14, which becomes month 2
					// of the next year.
					intM = dtStart.Month + j;
					if (intM > 12) {
						intY++;
						intM -= 12;
					}

					// Each month may be in a different folder layout. The code returned here picks
					// the path form below and how the file is parsed.
					intFolder = AMeDASDataFolder(intY, intM, strFile[0]);
					if (intFolder == -1) {
						MessageBoxComment.ErrorMessage("アメダスフォルダが指定されていないか、\n指定計算期間のアメダスフォルダではありません。");
						return false;
					}
					intFormat[j] = intFolder;
					if (intFolder == 1999) {
						// The 1999 code builds paths ending in "IDXyyyy.mm", the 2000 and 2004
						// codes build paths ending in "idxyyyymm.csv", and the 2010 code uses a
						// single master index that is read again for every month.
						strIndex[j] = strFile[0] + "\\" + intY + "\\STNIDX\\IDX\\IDX" + intY + "." + string.Format("{0:D2}", intM);
					} else if (intFolder == 2000) {
						strIndex[j] = strFile[0] + "\\" + intY + string.Format("{0:D2}", intM) + "\\idx" + intY + string.Format("{0:D2}", intM) + ".csv";
				    } else if (intFolder == 2004) {
						strIndex[j] += strFile[0] + "\\hourly\\" + intY + string.Format("{0:D2}", intM) + "\\idx" + intY + string.Format("{0:D2}", intM) + ".csv";
					} else if (intFolder == 2010) {
						strIndex[j] = strFile[0] + "\\amdmaster.index";
					}

					// Repeats the prompt until the drive reports ready, then records the label of
					// the disc that is in it.
					if (blCDROM == true) {
						while (di.IsReady == false) {  //検索するドライブが存在するか否かを判断します
							MessageBoxComment.InformationMessage("(１枚目の)アメダスCD-ROMをCD-ROMドライブに入れて「OK」を押してください。");
						}
						vsOld = di.VolumeLabel;
					}
				}

				try {
					// The fsIndex and srIndex streams close at the end of each month, even when
					// parsing throws.
					using (fsIndex = new FileStream(strIndex[j], FileMode.Open, FileAccess.Read)) {
						using (srIndex = new StreamReader(fsIndex, System.Text.Encoding.GetEncoding("shift_jis"))) {	// shift_jis
							// Index CSVs in folder mode have two header lines: the second ReadLine
							// is discarded when the loop reads again. The second source has one
							// header line, and the fixed-width 1999 files have none. intRead
							// counts every line consumed, so error messages can give a line
							// number.
							if (blType == false && intFolder != 1999) {
								strL = srIndex.ReadLine();	// 最初はヘッダーだから読み飛ばし
								strL = srIndex.ReadLine();
								intRead = 2;
							} else if (blType == true) {
								strL = srIndex.ReadLine();	// 最初はヘッダーだから読み飛ばし
								intRead = 1;
							}

							while ((strL = srIndex.ReadLine()) != null) {
								intRead++;
								if (blType == false && intFolder == 1999) {
									// Lines in the 1999 layout are fixed-width and are sliced by
									// position, so only a placeholder array is made.
									strLine = new string[1];
								} else {
									strLine = strL.Split(Convert.ToChar(","));
								}

								DataRow objRow = nids.Tables["station_index"].NewRow();
								if (blType == false) {
									bool blAdd = true;

									if (intFolder == 1999) {
										// Year and month come from the end of the path
										// "…IDXyyyy.mm": the four characters at Length−7 give the
										// year and the last two give the month.
										objRow["year"] = Convert.ToInt32(strIndex[j].Substring(strIndex[j].Length - 7, 4));
										objRow["month"] = Convert.ToInt32(strIndex[j].Substring(strIndex[j].Length - 2, 2));
										objRow["station_id"] = Convert.ToInt32(strL.Substring(0, 5));
										objRow["station_type"] = 0;
										objRow["station_name"] = strL.Substring(5, 7).Trim();
										objRow["lat_degrees"] = Convert.ToInt32(strL.Substring(30, 2));
										objRow["lat_arcmin"] = Convert.ToInt32(strL.Substring(32, 2));
										// The seconds column is a single digit in tenths of a
										// minute, so '5' gives 30 seconds. Altitude is stored as
										// ten times the column value. Flags start at 0 here;
										// MakeStationIndexAMeDAS1999 sets them from the binary
										// month file.
										objRow["lat_second"] = Convert.ToInt32(strL.Substring(34, 1)) * 6.0;
										objRow["long_degrees"] = Convert.ToInt32(strL.Substring(35, 3));
										objRow["long_arcmin"] = Convert.ToInt32(strL.Substring(38, 2));
										objRow["long_second"] = Convert.ToInt32(strL.Substring(40, 1)) * 6.0;
										objRow["altitude"] = Convert.ToInt32(strL.Substring(41, 4)) * 10;
										objRow["wind_f"] = 0;
										objRow["temperature_f"] = 0;
										objRow["day_length_f"] = 0;
										objRow["gcs_f"] = 1;
									} else if (intFolder == 2000 || intFolder == 2004) {
										// The path ends "idxyyyymm.csv", so Length−10 gives the
										// year and Length−6 gives the month.
										objRow["year"] = Convert.ToInt32(strIndex[j].Substring(strIndex[j].Length - 10, 4));
										objRow["month"] = Convert.ToInt32(strIndex[j].Substring(strIndex[j].Length - 6, 2));
										objRow["station_id"] = Convert.ToInt32(strLine[0]);
										objRow["station_type"] = 0;

										// Station names are cut to 20 characters.
										string vsSN = strLine[1].ToString().Trim();
										if (vsSN.Length > 20) {
											vsSN = vsSN.Substring(0, 20);
										}
										objRow["station_name"] = vsSN;
										objRow["lat_degrees"] = Convert.ToInt32(strLine[4]);
										// Minutes arrive as decimal minutes: 35.25 becomes 35
										// arcminutes and 15 seconds.
										objRow["lat_arcmin"] = Convert.ToInt32(Math.Floor(Convert.ToDouble(strLine[5])));
										objRow["lat_second"] = (Convert.ToDouble(strLine[5]) - Convert.ToInt32(objRow["lat_arcmin"])) * 60;
										objRow["long_degrees"] = Convert.ToInt32(strLine[6]);
										objRow["long_arcmin"] = Convert.ToInt32(Math.Floor(Convert.ToDouble(strLine[7])));
										objRow["long_second"] = (Convert.ToDouble(strLine[7]) - Convert.ToInt32(objRow["long_arcmin"])) * 60;

										objRow["altitude"] = Convert.ToInt32(strLine[8]) * 10.0;
										if (strLine[9].Trim() != "") {
											// Anemometer height is stored only when the column is
											// not blank. Convert.ToInt32 rounds ten times the
											// value to the nearest integer, with halves going to
											// the even number.
											objRow["anemometer_height"] = Convert.ToInt32(Convert.ToDouble(strLine[9]) * 10);
										}
										objRow["wind_f"] = Convert.ToInt32(strLine[11]);
										objRow["temperature_f"] = Convert.ToInt32(strLine[12]);
										objRow["day_length_f"] = Convert.ToInt32(strLine[13]);
										// The 2004 layout, and the 2000 layout from year 2003 on,
										// get gcs_f 0; earlier files get 1, as 1999 files do.
										if (intFolder == 2004 || (intFolder == 2000 && Convert.ToInt32(objRow["year"]) >= 2003)) {
											objRow["gcs_f"] = 0;
										} else {
											objRow["gcs_f"] = 1;
										}
									} else {
										// The master index lists every station with its first year
										// and month (columns 15–16) and its end year and month
										// (columns 18–19). A row is kept for month (intY, intM)
										// only if the station had started by then and either has
										// no end year or ended in that month or later. For
										// example, a start in month 7 of intY drops the row when
										// reading month 6.
										int intFYear = Convert.ToInt32(strLine[15]);
										int intEYear = Convert.ToInt32(strLine[18]);
										int intFMonth = Convert.ToInt32(strLine[16]);
										int intEMonth = Convert.ToInt32(strLine[19]);

										if ((intFYear < intY && intEYear == intMissing) ||	// 廃止前未入力
										    (intFYear == intY && intFMonth <= intM && intEYear == intMissing) || 	//開始年月が同年月で終了年月日が未入力
										    (intFYear < intY && intEYear > intY) ||			//前年開始で終了年月日が翌年
										    (intFYear < intY && intEYear == intY && intEMonth >= intM) ||
										    (intFYear == intY && intFMonth <= intM && intEYear > intY) ||
										    (intFYear == intY && intFMonth <= intM && intEYear == intY && intEMonth >= intM)) {//開始年月日と終了年月日の両方が同年月

											objRow["year"] = intY;
											objRow["month"] = intM;
											objRow["station_id"] = Convert.ToInt32(strLine[0]);
											objRow["station_type"] = 0;
											objRow["station_name"] = strLine[1].ToString().Trim();
											objRow["lat_degrees"] = Convert.ToInt32(strLine[4]);
											objRow["lat_arcmin"] = Convert.ToInt32(Math.Floor(Convert.ToDouble(strLine[5])));
											objRow["lat_second"] = (Convert.ToDouble(strLine[5]) - Convert.ToInt32(objRow["lat_arcmin"])) * 60;
											objRow["long_degrees"] = Convert.ToInt32(strLine[6]);
											objRow["long_arcmin"] = Convert.ToInt32(Math.Floor(Convert.ToDouble(strLine[7])));
											objRow["long_second"] = (Convert.ToDouble(strLine[7]) - Convert.ToInt32(objRow["long_arcmin"])) * 60;
											objRow["altitude"] = Convert.ToInt32(strLine[8]) * 10.0;
											if (strLine[9].Trim() != "") {
												objRow["anemometer_height"] = Convert.ToInt32(Convert.ToDouble(strLine[9]) * 10);
											}
											objRow["wind_f"] = Convert.ToInt32(strLine[11]);
											objRow["temperature_f"] = Convert.ToInt32(strLine[12]);
											objRow["day_length_f"] = Convert.ToInt32(strLine[13]);
											objRow["gcs_f"] = 0;
										} else {
											blAdd = false;
										}
									}

									if (blAdd == true) {
										if (intFolder == 2010) {
											// Only the row added just before is compared.
											// Consecutive master lines for the same station
											// therefore replace one another, and the last line
											// wins.
											if (nids.Tables["station_index"].Rows.Count != 0 && Convert.ToInt32(nids.Tables["station_index"].Rows[nids.Tables["station_index"].Rows.Count - 1]["station_id"]) == Convert.ToInt32(objRow["station_id"])) {
												nids.Tables["station_index"].Rows.Remove(nids.Tables["station_index"].Rows[nids.Tables["station_index"].Rows.Count - 1]);
											}
										}
										nids.Tables["station_index"].Rows.Add(objRow);
									}
								} else {
									// A second-source row is kept only when all six latitude and
									// longitude columns are filled; other lines are skipped with
									// no message. Month 0 marks a yearly row.
									if (strLine[9].Trim() != "" && strLine[10].Trim() != "" && strLine[11].Trim() != "" && strLine[12].Trim() != "" && strLine[13].Trim() != "" && strLine[14].Trim() != "") {
										objRow["year"] = Convert.ToInt32(strLine[0]);
										objRow["month"] = 0;
										objRow["station_id"] = Convert.ToInt32(strLine[1]);
										objRow["station_type"] = 1;
										string vsSN = strLine[5].ToString().Trim();
										if (vsSN.Length > 20) {
											vsSN = vsSN.Substring(0, 20);
										}
										objRow["station_name"] = vsSN;
										objRow["lat_degrees"] = Convert.ToInt32(strLine[9]);
										objRow["lat_arcmin"] = Convert.ToInt32(strLine[10]);
										objRow["lat_second"] = Convert.ToInt32(strLine[11]);
										objRow["long_degrees"] = Convert.ToInt32(strLine[12]);
										objRow["long_arcmin"] = Convert.ToInt32(strLine[13]);
										objRow["long_second"] = Convert.ToInt32(strLine[14]);
										if (strLine[15].Trim() == "") {
											objRow["altitude"] = System.DBNull.Value;
										} else {
											// Altitude and anemometer height are rounded by
											// JISAdjust, halves away from zero, after scaling by
											// ten. A blank altitude is stored as DBNull.
											objRow["altitude"] = JISAdjust(Convert.ToDouble(strLine[15]) * 10, 0);
										}
										if (strLine[91].Trim() != "") {
											objRow["anemometer_height"] = JISAdjust(Convert.ToDouble(strLine[91]) * 10, 0);
										}
										// wind_f is 1 only when columns 86 and 89 both hold 1.
										// day_length_f starts at 0 here; MakeStationIndexNIES is
										// the method that sets it to 1.
										if (strLine[86].Trim() == "" || strLine[89].Trim() == "") {
											objRow["wind_f"] = 0;
										} else if (Convert.ToInt32(strLine[86]) == 1 && Convert.ToInt32(strLine[89]) == 1) {
											objRow["wind_f"] = 1;
										} else {
											objRow["wind_f"] = 0;
										}
										if (strLine[92].Trim() == "") {
											objRow["temperature_f"] = 0;
										} else {
											objRow["temperature_f"] = Convert.ToInt32(strLine[92]);
										}
										objRow["day_length_f"] = 0;
										nids.Tables["station_index"].Rows.Add(objRow);
									}

								}
							}
						}
					}
				} catch (System.IO.FileNotFoundException f) {
					MessageBoxComment.FileNotFoundMessage(strIndex[j]);
					blOK = false;
				} catch (System.IO.IOException f) {
					MessageBoxComment.IOMessage();
					blOK = false;
				} catch (Exception f) {
					// intRead of 0 means the failure came before any line was read, so the message
					// carries no line number.
					if (intRead == 0) {
						MessageBoxComment.ErrorMessage(f.Message);
					} else {
						MessageBoxComment.ErrorMessage("（" + strIndex[j] + "：" + intRead + "行目）\n" + f.Message);
					}
					blOK = false;
				}
				if (blOK == false) {
					return blOK;
				}
				// In the 1999 layout, half of the month's share of the bar is given to reading the
				// index. LongTermMeteorologyController then receives the folder, nids, year and
				// month and runs. For example, with 4 months and j = 0, the bar moves to 21 and
				// then to 32 (Convert.ToInt32 rounds 32.5 to the even number).
				if (intFolder == 1999 && blType == false) {
					StatusPBar.Value = 10 + Convert.ToInt32(90 * ((j + 0.5) / intMonthCnt));
					StatusPBar.Control.Refresh();
					// These controller members are static, so they carry over between calls and
					// between months.
					LongTermMeteorologyController.flgExecuted = true;	//コマンドリクエストなしに自動実行していいよフラグを立てる
						LongTermMeteorologyController.setFolder(strFile[0]);
						LongTermMeteorologyController.setNewIndex(nids);
						LongTermMeteorologyController.setYear(intY);
						LongTermMeteorologyController.setMonth(intM);
						LongTermMeteorologyController.executeProcess();
						if (LongTermMeteorologyController.boolOK == false) {
							return false;
						}
						StatusPBar.Value = 10 + Convert.ToInt32(90 * ((j + 1.0) / intMonthCnt));
		        } else {
					if (blType == true) {
						// Second-source reading fills 5–50 of the bar and folder reading fills
						// 10–100.
						StatusPBar.Value = 5 + Convert.ToInt32(45 * ((j + 1.0) / intMonthCnt));
					} else {
						StatusPBar.Value = 10 + Convert.ToInt32(90 * ((j + 1.0) / intMonthCnt));
					}
				}
				StatusPBar.Control.Refresh();
				if (blType == false) {
					// A disc swap is asked for only in folder mode on removable media, and never
					// after the last month. Codes 1999 and 2000 change discs after December. Code
					// 2004 changes to the second disc after June and to the next year's first disc
					// after December. The December before 2009 asks for a DVD, and June of 2009
					// asks for nothing.
					if (blCDROM == true && j + 1 != intMonthCnt) {
						bool blChange = false;
						string disk = "";
						if ((intFolder == 1999 || intFolder == 2000) && intM == 12) {
							//〔1976-1999〕か〔1999- 2003〕で年末
							disk = "次の年（" + (intY + 1) + "年(Disk 1)）のCD-ROM";
							blChange = true;
						} else if (intFolder == 2004 && intY + 1 == 2009 && intM == 12) {
							//暫定最終年で年末
							disk = "次の年（" + (intY + 1) + "年）のDVD-ROM";
							blChange = true;
				        } else if (intFolder == 2004 && intY == 2009 && intM == 6) {
							// 2009年の年央は交換しない
				        } else if (intFolder == 2004) { //暫定最終年以外で年央年末
							if (intM == 6 || intM == 12) {
								if (intM == 6) {
									disk = "同年の２枚目（" + intY + "年 Disk 2）のCD-ROM";
								} else {
									disk = "次の年（" + (intY + 1) + "年(Disk 1)）のCD-ROM";
								}
								blChange = true;
							}
						}
				        if (blChange == true) {
							MessageBoxComment.InformationMessage(disk + "と交換してください。\n交換が終わったら「OK」ボタンを押してください。");
				            // Waits until the drive is ready and its label differs from the
				            // previous disc's label. Reinserting the same disc only shows a
				            // warning and the wait goes on.
				            do {
								while (di.IsReady == false) {
									MessageBoxComment.InformationMessage(disk + "を\nCD-ROMドライブに入れて「OK」を押してください。");
				                }
								vsN = di.VolumeLabel;
								if (vsOld == vsN) {
									MessageBoxComment.InformationMessage(disk + "を\nCD-ROMドライブに入れて「OK」を押してください。" + "\n（CD-ROMが交換されていない可能性があります）");
								}
							} while (vsN == vsOld);
							// The new label becomes the reference for the next swap.
							vsOld = vsN;
				        }
					}
				}
			}
			return blOK;
		}
		/// <summary>
		/// For each second-source file, skips the header and marks day_length_f on the matching
		/// index rows. Reading a file stops at the first line whose column 3 is not "SUN", so the
		/// sunshine lines must come first. Progress fills 55–100, one share per file.
		/// </summary>
		public bool MakeStationIndexNIES(string[] strFile, ref DataSet ids, System.Windows.Forms.ToolStripProgressBar StatusPBar)
		{
			int intRead;
			string strL;
			FileStream fsSun;
			StreamReader srSun;
			bool blOK = true;

			for (int j = 0; j < strFile.GetLength(0); j++) {
				intRead = 0;
				try {
					using (fsSun = new FileStream(strFile[j], FileMode.Open, FileAccess.Read)) {
						using (srSun = new StreamReader(fsSun, System.Text.Encoding.GetEncoding("shift_jis"))) {	// shift_jis
							strL = srSun.ReadLine();	// 最初はヘッダーだから読み飛ばし
							intRead++;

							int vsIDBefore = -1;
							while ((strL = srSun.ReadLine()) != null) {
								intRead++;
								string[] strLine = strL.Split(Convert.ToChar(","));

								int intYear = Convert.ToInt32(strLine[0]);
								int intID = Convert.ToInt32(strLine[1]);
								if (strLine[3].Trim() != "SUN") {
									break;
								}
								// Consecutive lines with the same station id trigger only one
								// search. The search sets the first row with that id and year, and
								// then stops.
								if (intID != vsIDBefore)
								{
									for (int i = 0; i < ids.Tables["station_index"].Rows.Count; i++) {
										if (Convert.ToInt32(ids.Tables["station_index"].Rows[i]["station_id"]) == intID && Convert.ToInt32(ids.Tables["station_index"].Rows[i]["year"]) == intYear) {
											ids.Tables["station_index"].Rows[i]["day_length_f"] = 1;
											break;
										}
									}
								}
								vsIDBefore = intID;
							}
							StatusPBar.Value = 55 + Convert.ToInt32(45 * ((j + 1.0) / strFile.GetLength(0)));
							StatusPBar.Control.Refresh();
						}
					}
				} catch (System.IO.FileNotFoundException f) {
					MessageBoxComment.FileNotFoundMessage(strFile[j]);
					blOK = false;
				} catch (System.IO.IOException f) {
					MessageBoxComment.IOMessage();
					blOK = false;
				} catch (Exception f) {
					if (intRead == 0) {
						MessageBoxComment.ErrorMessage(f.Message);
					} else {
						MessageBoxComment.ErrorMessage("（" + strFile[j] + "：" + intRead + "行目）\n" + f.Message);
					}
					blOK = false;
				}
				if (blOK == false) {
					return blOK;
				}
			}
			return blOK;
		}
		/// <summary>
		/// Reads the binary month file for (intY, intM) and sets a station's wind, sunshine and
		/// temperature flags to 1 when any hour of any examined day has a value for them. Flags are
		/// only ever raised, never cleared.
		/// </summary>
		public bool MakeStationIndexAMeDAS1999(string strFolder, ref DataSet ids, int intY, int intM)
		{
			string strF;
			int[] intBin;
			bool blOK = true;
			bool blWind, blDay, blTemp;
			FileStream fsAMD;
			System.IO.BinaryReader brAMD;
			int intDataDay, intStationID, intYear, intMonth;
			long lngKey;
			int intRead = 0;

			strF = strFolder + "\\" + intY + "\\AMD" + intY + "." + string.Format("{0:D2}", intM);
			int intIDW = -1;
			int intIDL = -1;
			// Finds the block of rows for this year and month, from intIDW up to but not including
			// intIDL. This relies on rows of one month being next to each other, as
			// ReadStationIndexCSV appends them month by month.
			for (int i = 0; i < ids.Tables["station_index"].Rows.Count; i++) {
				if (intIDW != -1) {
					if (Convert.ToInt32(ids.Tables["station_index"].Rows[i]["year"]) != intY || Convert.ToInt32(ids.Tables["station_index"].Rows[i]["month"]) != intM) {
						intIDL = i;
						break;
					}
				}
				if (intIDW == -1 && Convert.ToInt32(ids.Tables["station_index"].Rows[i]["year"]) == intY && Convert.ToInt32(ids.Tables["station_index"].Rows[i]["month"]) == intM) {
					intIDW = i;
				}
			}
			// If the month's block runs to the end of the table, the end is the row count.
			if (intIDL == -1) {
				intIDL = ids.Tables["station_index"].Rows.Count;
			}
			try {
				using (fsAMD = new FileStream(strF, FileMode.Open, FileAccess.Read)) {
					using (brAMD = new System.IO.BinaryReader(fsAMD)) {
						lngKey = -1;
						blWind = false;
						blDay = false;
						blTemp = false;
						intRead = 0;

						// Each record is 256 bytes: a 14-byte header (2 unused, 4 station id, 2
						// day, 2 year minus 1900, 2 month, 2 unused), then 24 hours of 8 bytes
						// each, then 50 unused bytes.
						while (brAMD.PeekChar() != -1) {
							intRead++;
							// Holds five values per hour: slot 5i is the unlabelled 2-byte value,
							// then direction, speed, sunshine and temperature.
							intBin = new int[120];
							string fSKIP = System.Convert.ToString(brAMD.ReadBytes(2));	//2byte 未使用
							intStationID = brAMD.ReadInt32(); //4byte 地点番号
							intDataDay = brAMD.ReadInt16(); //2byte
							intYear = 1900 + brAMD.ReadInt16();  //2byte 年0-99
							intMonth = brAMD.ReadInt16(); //2byte 月
							brAMD.ReadInt16();  //2byte 未使用

							for (int i = 0; i < 24; i++) {						//1行につき時間帯が24コマ
							    intBin[5 * i] = brAMD.ReadInt16(); //2byte
						        intBin[5 * i + 1] = System.Convert.ToInt32(brAMD.ReadByte()); //1byte 風向
						        intBin[5 * i + 2] = System.Convert.ToInt32(brAMD.ReadByte()); //1byte 風速
						        intBin[5 * i + 3] = brAMD.ReadInt16(); //2byte 日照時間
						        intBin[5 * i + 4] = brAMD.ReadInt16(); //2byte 気温
							}
							string fPOINT = System.Convert.ToString(brAMD.ReadBytes(50)); //50byte 未使用
							// The key packs station, year and month, so it changes at each new
							// station-month. For example, id 12345 in year 1985, month 7 gives
							// 12345198507. The long multiplication keeps this beyond the int
							// range.
							if (lngKey != intStationID * 1000000L + intYear * 100 + intMonth) {
								blWind = false;	// key値が変わったら、読み込み年月日が変わったので
								blDay = false;	//全地点でtrueになったかどうかの判断は維持する必要はないので、falseに戻す
								blTemp = false;
							}

							// Records whose day field is 1 are not examined.
							if (intDataDay != 1) {
								if (blWind == false || blDay == false || blTemp == false) {
									bool blYN = false;
									// Only the rows of this month are searched. The search stops
									// at the first row with the station id, whether or not all
									// flags were found.
									for (int i = intIDW; i < intIDL; i++) {
										if (Convert.ToInt32(ids.Tables["station_index"].Rows[i]["station_id"]) == intStationID) {
											blYN = true;
											for (int j = 0; j < 24; j++) {
												// A wind hour counts if either the direction or the
												// speed is not the 1-byte missing value.
												if (blWind == false && (intBin[5 * j + 1] != intMissingBW || intBin[5 * j + 2] != intMissingBW)) {
													ids.Tables["station_index"].Rows[i]["wind_f"] = 1;
													blWind = true;
												}
												if (blDay == false && intBin[5 * j + 3] != intMissingB) {
													ids.Tables["station_index"].Rows[i]["day_length_f"] = 1;
													blDay = true;
												}
												if (blTemp == false && intBin[5 * j + 4] != intMissingB) {
													ids.Tables["station_index"].Rows[i]["temperature_f"] = 1;
													blTemp = true;
												}
												if (blWind == true && blDay == true && blTemp == true) {
													break;
												}
											}
										}
										if ((blWind == true && blDay == true && blTemp == true) || blYN == true) {
											break;
										}
									}
								}
							}
							lngKey = intStationID * 1000000L + intYear * 100 + intMonth;
						}
					}
				}
			} catch (System.IO.FileNotFoundException f) {
				MessageBoxComment.FileNotFoundMessage(strF);
				return false;
			} catch (System.IO.IOException f) {
				MessageBoxComment.IOMessage();
				return false;
			} catch (Exception f) {
				if (intRead == 0) {
					MessageBoxComment.ErrorMessage(f.Message);
				} else {
					// The error message counts records, not lines.
					MessageBoxComment.ErrorMessage("（" + strF + "：観測所 " + intRead + "番目）\n" + f.Message);
				}
				return false;
			}
			return blOK;
		}
		/// <summary>
		/// Merges the new rows in nids into ids. A new row is added only when no existing row has
		/// the same station_id, year and month. It then reworks the names of rows of type intType
		/// so that stations sharing a name carry a prefecture label. Progress moves within 0–80.
		/// </summary>
		public bool NewStationIndexData(DataSet nids, ref DataSet ids, int intType, DateTime dtStart, DateTime dtEnd, System.Windows.Forms.ToolStripProgressBar StatusPBar)
		{
			DataRow objRow;
			DataRow objNewRow;
			bool blOK;
			int intMod;
			int intMonthCnt;
			bool[] blR;
			int[] intRS;
			string strO;

			// Copy keeps rows that are marked deleted, and AcceptChanges then drops them from the
			// copy. The counts therefore differ only when ids has deletions pending, for example
			// those from StationIndexExistance. In that case they are written and committed first,
			// so those rows do not stay in the merge.
			DataSet ids2 = ids.Copy();
			ids2.AcceptChanges();
			if (ids2.Tables["station_index"].Rows.Count != ids.Tables["station_index"].Rows.Count) {
				if (SetStationIndex(ids, intType, dtStart, dtEnd) == false) {	// 一回書き出しを行う
					return false;
				}
				ids.AcceptChanges();	// 書きだされたのでcommittにする
			}
			ids2.Dispose();

			blR = new bool[1];
			// The count is taken before any import, so new rows are matched only against rows that
			// existed before.
			intMonthCnt = ids.Tables["station_index"].Rows.Count;
			if (intMonthCnt > 0) {
				blR = new bool[ids.Tables["station_index"].Rows.Count];
				for (int i = 0; i < ids.Tables["station_index"].Rows.Count; i++) {
					blR[i] = false;
				}
			}
			for (int NewIndexRow = 0; NewIndexRow < nids.Tables["station_index"].Rows.Count; NewIndexRow++) {
				objNewRow = nids.Tables["station_index"].Rows[NewIndexRow];
				blOK = false;	//一度でもNewと同一の年月＋資料IDが見つかったらOKとして下に行く
				for (int i = 0; i < intMonthCnt; i++) {
					// Each existing row can match only one new row, which also avoids scanning
					// rows that are already matched.
					if (blR[i] != true) {
						objRow = ids.Tables["station_index"].Rows[i];
						if (Convert.ToInt32(objRow["station_id"]) == Convert.ToInt32(objNewRow["station_id"]) && Convert.ToInt32(objRow["month"]) == Convert.ToInt32(objNewRow["month"]) && Convert.ToInt32(objRow["year"]) == Convert.ToInt32(objNewRow["year"])) {
							blOK = true;
							blR[i] = true;	//同一のものを何度も繰返し検索しないために行う
							break;
						}
					}
				}
				if (blOK == false) {
					// ImportRow keeps the row state, so the imported rows are still new and are
					// inserted when the DataSet is next submitted.
					ids.Tables["station_index"].ImportRow(objNewRow);
				}

				// Refreshes the bar once every 1000 rows, when the row index ends in 999.
				Math.DivRem(NewIndexRow, 1000, out intMod);
				if (intMod == 999) {
					StatusPBar.Value = Convert.ToInt32(80 * ((NewIndexRow + 1.0) / nids.Tables["station_index"].Rows.Count));
					StatusPBar.Control.Refresh();
				}
			}

			//同じ地点を括弧でくくって区別する
			for (int i = 0; i < ids.Tables["station_index"].Rows.Count; i++) {
				// Removes any 【…】 suffix that starts after the first character, so labels do not
				// pile up across runs and names compare in their bare form.
				if ((int)ids.Tables["station_index"].Rows[i]["station_type"] == intType) {
					int vs = ((string)ids.Tables["station_index"].Rows[i]["station_name"]).IndexOf("【");
					if (vs > 0) {
						ids.Tables["station_index"].Rows[i]["station_name"] = ((string)ids.Tables["station_index"].Rows[i]["station_name"]).Substring(0, vs);
					}
				}
			}
			intRS = new int[ids.Tables["station_index"].Rows.Count];
			if (ids.Tables["station_index"].Rows.Count > 1) {
				for (int i = 0; i < ids.Tables["station_index"].Rows.Count - 1; i++) {
					// Every same-type pair with the same name increments both counters. Rows
					// already counted as a later member of a pair are not used as the start of a
					// new scan.
					if ((int)ids.Tables["station_index"].Rows[i]["station_type"] == intType && intRS[i] == 0) {	//重複してる地点は地名に括弧でくくって都道府県名を付ける
						for (int j = i + 1; j < ids.Tables["station_index"].Rows.Count; j++) {
							if ((int)ids.Tables["station_index"].Rows[j]["station_type"] == intType && (string)ids.Tables["station_index"].Rows[i]["station_name"] == (string)ids.Tables["station_index"].Rows[j]["station_name"]) {
								intRS[i]++;
								intRS[j]++;
							}
						}
					}
				}
			}
			strO = "";
			for (int i = 0; i < intRS.GetLength(0); i++) {
				strO = "";
				if (intRS[i] > 0) {
					if (intType == 1) {
						// For type 1, station_id / 1000000 indexes strPrefectureNS directly; id
						// 13101000 gives 13. For other types, station_id / 1000 indexes
						// intPrefectureAS, whose value then indexes strPrefectureAS; id 44132
						// gives 44.
						strO = strPrefectureNS[(int)ids.Tables["station_index"].Rows[i]["station_id"] / 1000000];
					} else {
						strO = strPrefectureAS[intPrefectureAS[(int)ids.Tables["station_index"].Rows[i]["station_id"] / 1000]];
					}
				}
				if (strO != "") {
					ids.Tables["station_index"].Rows[i]["station_name"] = (string)ids.Tables["station_index"].Rows[i]["station_name"] + "【" + strO + "】";
				}
			}
			StatusPBar.Value = 80;
			StatusPBar.Control.Refresh();
			return true;
		}

		/// <summary>
		/// Returns the layout code for one month, or -1. The path must be at least 7 characters
		/// long and end in a folder named "amedas", in any case. Subfolders are checked in a fixed
		/// order and the first match wins. intY*100+intM forms yyyymm, so year 1990 and month 7
		/// give "199007".
		/// </summary>
		private int AMeDASDataFolder(int intY, int intM, string strFolder)
		{
			int vs = -1;

			if (strFolder.Length < 7) {
				return vs;
			}
			if (Path.GetFileName(strFolder).ToLower() != "amedas") {
				return vs;
			}
			if (Directory.Exists(strFolder + "\\hourly\\" + Convert.ToString(intY * 100 + intM))) {
				vs = 2004;
			}
			if (vs == -1 && Directory.Exists(strFolder + "\\10min_h\\" + intY + "\\" + string.Format("{0:D2}", intM))) {
				vs = 2010;
			}
			if (vs == -1 && Directory.Exists(strFolder + "\\" + Convert.ToString(intY * 100 + intM))) {
				vs = 2000;
			}
			if (vs == -1 && Directory.Exists(strFolder + "\\" + Convert.ToString(intY) + "\\STNIDX\\IDX")) {
				vs = 1999;
			}
			return vs;
		}
		public bool SearchDrive(string strFile)
		{
			if (strFile.Substring(0, 2) == "\\") {
				return false;
			}
			// The first three characters, such as "D:\", name the drive root passed to
			// GetDriveType. Only a CD-ROM drive returns true.
			if (Convert.ToInt32(GetDriveType(strFile.Substring(0, 3))) == DRIVE_CDROM) {
				return true;
			}
			return false;
		}

		public bool ReadLongMeteorologyDateHourUserCSV(string strFile, int intLongMetID, ref DataSet lds, string strWindHeight, int intSourceType, string strLongMetName, DateTime StartDate, DateTime EndDate)
		{
			DateTime dEndLimit = new DateTime(2037, 12, 31);
			DateTime dStartLimit = new DateTime(1976, 1, 1);
			int intDCnt = 1;
			int intTCnt = 0;
			DateTime[] dtDate = new DateTime[4];
			int[] intTime = new int[4];
			string strL;
			string[] strLine;
			int intRec = 0;
			string[] strWord = new string[] { "１", "２", "３", "４" };
			try {
				using (FileStream fsLMeteroCSV = new FileStream(strFile, FileMode.Open, FileAccess.Read)) {
					using (StreamReader srLMeteroCSV = new StreamReader(fsLMeteroCSV)) {
						while ((strL = srLMeteroCSV.ReadLine()) != null) {
							intRec++;
							// The ninth line is rejected before it is parsed.
							if (intRec > 8) {
								throw new ExcessRecordException();
							}
							strLine = strL.Split(Convert.ToChar(","));
							if (strLine.GetLength(0) != 3) {
								throw new SplitCountException();
							}
							if (intRec >= 1 && intRec <= 4) {
								if (intRec == 1 || (Convert.ToInt32(strLine[0]) >= dStartLimit.Year && Convert.ToInt32(strLine[0]) <= dEndLimit.Year)) {
									DateTime dtDateNew = Convert.ToDateTime(strLine[0] + "/" + strLine[1] + "/" + strLine[2]);
									if (intRec == 1 && dtDateNew != StartDate) {
										MessageBoxComment.ErrorMessage("開始年月日で指定されている日付と、\nファイルで指定されている第１期開始年月日が異なります。" +
										                               "\n\n\u3000指定開始年月日：" + StartDate.ToShortDateString() +
										                               "\n\u3000ファイル開始年月日：" + dtDateNew.ToShortDateString());
										throw new CheckDataMessageException();
									}
									if (intRec != 1) {
										// An unused period followed by a used one is rejected,
										// because the periods must be filled from the top. The
										// unused marker is the day before the lower limit.
										if (dtDate[intRec - 2] == dStartLimit.AddDays(-1)) {
											MessageBoxComment.ErrorMessage(intRec + "行目：期間帯開始年月日が詰められて記入されていません。");
											throw new CheckDataMessageException();
										}
										// Period starts must rise strictly and may not come after
										// EndDate.
										if (dtDate[intRec - 2] >= dtDateNew) {
											MessageBoxComment.ErrorMessage("第" + strWord[intRec - 2] + "期開始年月日≧第" + strWord[intRec - 1] + "期開始年月日です。" +
											                               "\n\n\u3000第" + strWord[intRec - 2] + "期開始年月日：" + dtDate[intRec - 2].ToShortDateString() +
											                               "\n\u3000第" + strWord[intRec - 1] + "期開始年月日：" + dtDateNew.ToShortDateString());
											throw new CheckDataMessageException();
										}
										if (intRec != 1 && dtDateNew > EndDate) {
											MessageBoxComment.ErrorMessage("第" + strWord[intRec - 1] + "期開始年月日が、計算対象期間外です。" +
											                               "\n\n\u3000第" + strWord[intRec - 1] + "期開始年月日：" + dtDateNew.ToShortDateString() +
											                               "\n\u3000指定終了年月日：" + EndDate.ToShortDateString());
											throw new CheckDataMessageException();
										}
									}
									dtDate[intRec - 1] = dtDateNew;
									intDCnt = intRec;
								} else {
									dtDate[intRec - 1] = dStartLimit.AddDays(-1);
								}
							} else if (intRec >= 5 && intRec <= 8) {
								// The hour is parsed before the range check, so an unused band
								// must still hold an integer such as 0. A blank line fails with
								// FormatException.
								intTime[intRec - 5] = Convert.ToInt32(strLine[0]);
								for (int i = 1; i < 3; i++) {
									if (strLine[i] != "") {
										throw new ExtraDataException();
									}
								}
								if (!(CheckData.NumericRangeCheck(strLine[0], 24, true, 1, true))) {
									if (intRec == 5) {
										throw new CheckDataException();
									}
								} else {
									if (intTCnt != intRec - 5) {
										MessageBoxComment.ErrorMessage(intRec + "行目：時間帯開始時刻が詰められて記入されていません。");
										throw new CheckDataMessageException();
									}
									intTCnt = intRec - 4;
								}
							}
						}
						if (intRec != 8) {
							throw new LackRecordException();
						}
					}
				}
			} catch (System.IO.FileNotFoundException g) {
				MessageBoxComment.FileNotFoundMessage(strFile);
				return false;
			} catch (System.IO.IOException g) {
				MessageBoxComment.IOMessage();
				return false;
			} catch (SplitCountException g) {
				MessageBoxComment.SplitCountMessage(intRec + "行目：");
				return false;
			} catch (ExtraDataException g) {
				MessageBoxComment.ExtraDataMessage(intRec + "行目：");
				return false;
			} catch (ExcessRecordException g) {
				MessageBoxComment.ExcessRecordMessage();
				return false;
			} catch (LackRecordException g) {
				MessageBoxComment.LackRecordMessage();
				return false;
			} catch (FormatException g) {
				MessageBoxComment.ErrorMessage(intRec + "行目：値が未入力か、指定された型で入力されていません。\n（有効な年月日または時刻が入力されていない可能性もあります）");
				return false;
			} catch (CheckDataMessageException g) {
				// A CheckDataMessageException has already shown its message.
				return false;
			} catch (CheckDataException g) {
				MessageBoxComment.ErrorMessage(intRec + "行目：定義された範囲でない数値が入っています。");
				return false;
			} catch (Exception y) {
				if (intRec == 0) {
					MessageBoxComment.ErrorMessage(y.Message);
				} else {
					MessageBoxComment.ErrorMessage(intRec + "行目：" + y.Message);
				}
				return false;
			}
			if (TimeCheck2(intTime, intTCnt) != -1) {
				return false;
			}
			SetLongMeteorology1(intLongMetID, ref lds, strWindHeight, intSourceType, strLongMetName, StartDate, EndDate, intDCnt, dtDate, intTCnt, intTime);
			return true;
		}
		public bool ReadLongMeteorologyUserCSV(string strFile, ref DataSet mds, System.Windows.Forms.ToolStripProgressBar StatusPBar)
		{
			DataSet lds = new DataSet();
			DataRow objRow;
			DataRow objRowEx;
			string strL;
			string[] strLine;
			FileStream fsLMeteroCSV = null;
			StreamReader srLMeteroCSV = null;
			bool blOK = false;
			DateTime dtStartB;
			DateTime dtEndB;
			int intDateSpan = 0;
			int intProData = 0;
			bool[] blDR = new bool[1];
			
			int intRec = 0;
			dtStartB = Convert.ToDateTime(mds.Tables["lt_meteorology"].Rows[0]["date_start"]);
			dtEndB = Convert.ToDateTime(mds.Tables["lt_meteorology"].Rows[0]["date_end"]);
			// The number of hourly rows the period should hold, used only to scale progress. A
			// one-day period gives 24.
			intDateSpan = DatePeriod(dtStartB, dtEndB) * 24;
			// blDR marks which rows that existed at the start have been reused. It is sized to the
			// row count at that time.
			if (mds.Tables["ltm_data"].Rows.Count > 0) {
				blDR = new bool[mds.Tables["ltm_data"].Rows.Count];
				for (int j = 0; j < mds.Tables["ltm_data"].Rows.Count; j++) {
					blDR[j] = false;
				}
			}
			try {
				using (fsLMeteroCSV = new FileStream(strFile, FileMode.Open, FileAccess.Read)) {
					using (srLMeteroCSV = new StreamReader(fsLMeteroCSV)) {
						strL = srLMeteroCSV.ReadLine();	// 1行目：経度、緯度、風速計高度
						intRec++;
						strLine = strL.Split(Convert.ToChar(","));
						if (strLine.GetLength(0) != 9) {
							throw new SplitCountException();
						}
						// Longitude and latitude are parsed here only to reject non-numbers with
						// the line number. DegToDegMin then stores them as degree-and-minute text.
						for (int j = 0; j < 2; j++) {
							Convert.ToDouble(strLine[j]);
						}
						objRow = mds.Tables["lt_meteorology"].Rows[0];
						objRow["latitude"] = DegToDegMin(strLine[1]);	// 緯度
						objRow["longitude"] = DegToDegMin(strLine[0]);	// 経度
						objRow["anemometer_height"] = strLine[2];	//風速計高度
						for (int j = 3; j < 9; j++) {
							if (strLine[j] != "") {
								throw new ExtraDataException();
							}
						}

						strL = srLMeteroCSV.ReadLine();	// 2行目：データ件数
						intRec++;
						strLine = strL.Split(Convert.ToChar(","));
						if (strLine.GetLength(0) != 9) {
							throw new SplitCountException();
						}
						int intLine = Convert.ToInt32(strLine[0]);
						if (!(CheckData.NumericMinCheck(strLine[0], 0, false))) {
							throw new CheckDataException();
						}
						for (int j = 1; j < 9; j++) {
							if (strLine[j] != "") {
								throw new ExtraDataException();
							}
						}
						while ((strL = srLMeteroCSV.ReadLine()) != null) {
							intRec++;
							// intRec − 2 is the number of data lines read so far, so a line beyond
							// N is rejected.
							if (intRec - 2 > intLine) {
								throw new ExcessRecordException();
							}
							strLine = strL.Split(Convert.ToChar(","));
							if (strLine.GetLength(0) != 9) {
								throw new SplitCountException();
							}
							bool blNew = false;
							int intRow = -1;
							DateTime dtDay = Convert.ToDateTime(strLine[0] + "/" + strLine[1] + "/" + strLine[2]);
							if (dtDay < dtStartB || dtDay > dtEndB) {
								throw new DateRangeException();
							}
							int intH = Convert.ToInt32(strLine[3]);
							if (mds.Tables["ltm_data"].Rows.Count == 0) {
								blNew = true;
							} else {
								for (int j = 0; j < mds.Tables["ltm_data"].Rows.Count; j++) {
									// RowState is tested before blDR[j], so rows added during this
									// read, whose indexes lie past the end of blDR, never index
									// it. An existing row with the same date and hour is reused at
									// most once.
									if (mds.Tables["ltm_data"].Rows[j].RowState != DataRowState.Added && blDR[j] != true && Convert.ToDateTime(mds.Tables["ltm_data"].Rows[j]["date"]) == dtDay && Convert.ToInt32(mds.Tables["ltm_data"].Rows[j]["hour"]) == intH) {
										intRow = j;
										blDR[j] = true;
										break;
									}
								}
							}
							if (intRow != -1) {
								objRowEx = mds.Tables["ltm_data"].Rows[intRow];
							} else {
								objRowEx = mds.Tables["ltm_data"].NewRow();
								objRowEx["ltm_id"] = objRow["ltm_id"];
								blNew = true;
							}
							// Columns 5–8 are parsed only as a numeric check. Temperature,
							// sunshine and solar radiation are stored as trimmed text.
							for (int j = 5; j <= 8; j++) {
								Convert.ToDouble(strLine[j]);
							}
							objRowEx["date"] = dtDay;
							objRowEx["hour"] = intH;
							objRowEx["wind_direction"] = Convert.ToInt32(strLine[4]);
							objRowEx["wind_speed"] = Convert.ToSingle(Convert.ToDouble(strLine[5]));
							objRowEx["temperature"] = strLine[6].Trim();
							objRowEx["sunshine"] = strLine[7].Trim();
							objRowEx["solar_radiation"] = strLine[8].Trim();
							if (blNew) {
								mds.Tables["ltm_data"].Rows.Add(objRowEx);
							}
							// Refreshes the bar every 200 data lines within 10–95; 200 lines of a
							// 24-hour span would go past 95.
							Math.DivRem(intRec - 2, 200, out intProData);
							if (intProData == 0) {
								StatusPBar.Value = 10 + Convert.ToInt32(85 * ((intRec - 2.0) / intDateSpan));
								StatusPBar.Control.Refresh();
							}

						}
						if (intRec - 2 < intLine){
							throw new LackRecordException();
						}
						StatusPBar.Value = 95;
						if (mds.Tables["ltm_data"].Rows.Count > 0) {
							// 既存データを処理
							for (int i = 0; i < blDR.GetLength(0); i++) {
								if (mds.Tables["ltm_data"].Rows[i].RowState != DataRowState.Added && blDR[i] != true) {
									objRowEx = mds.Tables["ltm_data"].Rows[i];
									if (dtStartB > Convert.ToDateTime(objRowEx["date"]) || dtEndB < Convert.ToDateTime(objRowEx["date"])) {
										objRowEx.Delete();
									} else {
										objRowEx["wind_direction"] = 0;
										objRowEx["wind_speed"] = "9999";
										objRowEx["temperature"] = "9999";
										objRowEx["sunshine"] = "9999";
										objRowEx["solar_radiation"] = "-1";
									}
								}
							}
						}
						StatusPBar.Value = 100;
						blOK = true;
					}
				}
			} catch (System.IO.FileNotFoundException g) {
				MessageBoxComment.FileNotFoundMessage(strFile);
				return blOK;
			} catch (System.IO.IOException g) {
				MessageBoxComment.IOMessage();
				return blOK;
			} catch (SplitCountException g) {
				MessageBoxComment.SplitCountMessage(intRec + "行目：");
				blOK = false;
			} catch (ExtraDataException g) {
				MessageBoxComment.ExtraDataMessage(intRec + "行目："); 
				blOK = false;
			} catch (ExcessRecordException g) {
				MessageBoxComment.ExcessRecordMessage();
				blOK = false;
			} catch (LackRecordException g) {
				MessageBoxComment.LackRecordMessage();
				blOK = false;
			} catch (FormatException g) {
				MessageBoxComment.ErrorMessage(intRec + "行目：値が未入力か、指定された型で入力されていません。\n（有効な年月日が入力されていない可能性もあります）");
				blOK = false;
			} catch (CheckDataException g) {
				MessageBoxComment.ErrorMessage(intRec + "行目：定義された範囲でない数値が入っています。");
				blOK = false;
			} catch (DateRangeException g) {
				MessageBoxComment.ErrorMessage(intRec + "行目：対象期間の範囲外のデータです。");
				blOK = false;
			} catch (Exception y) {
				if (intRec == 0) {
					MessageBoxComment.ErrorMessage(y.Message);
				} else {
					MessageBoxComment.ErrorMessage(intRec + "行目：" + y.Message);
				}
				return blOK;
			}
			return blOK;
		}

		/// <summary>
		/// Counts days from dtS to dtE, both included, and expects dtS ≤ dtE. Within one month, the
		/// 3rd to the 10th gives 8. Within one year, 20 February to 5 April in a non-leap year
		/// gives 9 + 31 + 5 = 45.
		/// </summary>
		private int DatePeriod(DateTime dtS, DateTime dtE)
		{
			int intP = 0;

			if (dtS.Year == dtE.Year) {
				if (dtS.Month == dtE.Month) {
					intP = dtE.Day - dtS.Day + 1;
				} else {
					for (int i = 1; i <= 12; i++) {
						if (dtS.Month == i) {
							intP = DateTime.DaysInMonth(dtS.Year, i) - dtS.Day + 1;
						} else {
							if (dtE.Month == i) {
								intP += dtE.Day;
								break;
							} else {
								if (dtS.Month < i) {
									intP += DateTime.DaysInMonth(dtS.Year, i);
								}
							}
						}
					}
				}
				return intP;
			}
			// Across years: the rest of the start year, then each whole year between (whose 31
			// December DayOfYear is 365 or 366), then the end year up to dtE. 30 December to 2
			// January of the next year gives 2 + 2 = 4.
			for (int i = 1; i <= 12; i++) {
				if (dtS.Month == i) {
					intP = DateTime.DaysInMonth(dtS.Year, i) - dtS.Day + 1;
				} else {
					if (dtS.Month < i) {
						intP += DateTime.DaysInMonth(dtS.Year, i);
					}
				}
			}
			if (dtS.Year + 1 < dtE.Year) {
				for (int i = dtS.Year + 1; i < dtE.Year; i++) {
					intP += new DateTime(i, 12, 31).DayOfYear;
				}
			}
			for (int i = 1; i <= 12; i++) {
				if (dtE.Month == i) {
					intP += dtE.Day;
					break;
				} else {
					if (dtE.Month > i) {
						intP += DateTime.DaysInMonth(dtE.Year, i);
					}
				}
			}
			return intP;
		}
		/// <summary>
		/// Turns decimal degrees into "DD,MM.t" text with minutes to tenths: the fraction times
		/// 600, rounded by JISAdjust, gives tenths of a minute. 35.6789 gives 407, which is
		/// "35,40.7". Degrees of 100 or more get three digits, so 139.5 gives "139,30.0".
		/// </summary>
		private string DegToDegMin(string strD)
		{
			decimal decD = Convert.ToDecimal(strD);
			int intDeg = Convert.ToInt32(Math.Floor(decD));
			int intMinN = Convert.ToInt32(JISAdjust(Convert.ToDouble((decD - intDeg) * Convert.ToDecimal(600)), 0));
			int intMin = Convert.ToInt32(Math.Floor(intMinN * 0.1));
			int intSec = intMinN - intMin * 10;
			if (intDeg < 100) {
				return string.Format("{0:D2}", intDeg) + "," + string.Format("{0:D2}", intMin) + "." + string.Format("{0:D1}", intSec);
			} else {
				return string.Format("{0:D3}", intDeg) + "," + string.Format("{0:D2}", intMin) + "." + string.Format("{0:D1}", intSec);
			}
		}
		/// <summary>
		/// Writes the header row and up to four class rows into mds. With no record id and an empty
		/// table, a new header row is made with ltm_id -1 and blank placeholders; otherwise row 0
		/// is updated. A blank strWind leaves the stored anemometer height as it is.
		/// </summary>
		public void SetLongMeteorology1(int intMetID, ref DataSet mds, string strWind, int intSource, string strName, DateTime dtStart, DateTime dtEnd, int intDCnt, DateTime[] dtDate, int intTCnt, int[] intTime)
		{
			DataRow objRow;
			DataRow objRowEx;

			int intID = -1;
			if (intMetID == -1 && mds.Tables["lt_meteorology"].Rows.Count == 0) {
				objRow = mds.Tables["lt_meteorology"].NewRow();
				objRow["ltm_id"] = intID;
				objRow["station_name"] = " ";
				objRow["latitude"] = " ";
				objRow["longitude"] = " ";
			} else {
				objRow = mds.Tables["lt_meteorology"].Rows[0];
			}
			objRow["ltm_name"] = strName.Trim();
			objRow["date_start"] = dtStart;
			objRow["date_end"] = dtEnd;
			objRow["source_type"] = intSource;
			if (strWind.Trim() != "") {
				objRow["anemometer_height"] = strWind.Trim();
			}
			// The header row is still not in the table, so this repeats the test from above and
			// adds it only once its fields are set.
			if (intMetID == -1 && mds.Tables["lt_meteorology"].Rows.Count == 0) {
				mds.Tables["lt_meteorology"].Rows.Add(objRow);
			}

			for (int i = 0; i < 4; i++) {
				// One class row is kept per position below the larger of the two counts. Dates
				// past intDCnt become DBNull and hours past intTCnt become 0; intDCnt 2 with
				// intTCnt 3 gives three rows, the third with no date. Rows past both counts are
				// marked deleted.
				if (Math.Max(intDCnt, intTCnt) > i) {
					bool blNew = false;
					if (mds.Tables["ltm_class"].Rows.Count > i) {
						objRowEx = mds.Tables["ltm_class"].Rows[i];
					} else {
						objRowEx = mds.Tables["ltm_class"].NewRow();
						blNew = true;
					}
					objRowEx["class_id"] = i + 1;
					if (intDCnt > i) {
						objRowEx["start_date"] = dtDate[i];
					} else {
						objRowEx["start_date"] = System.DBNull.Value; 
					}
					if (intTCnt > i) {
						objRowEx["start_hour"] = intTime[i];
					} else {
						objRowEx["start_hour"] = 00;
					}
					if (blNew) {
						if (intMetID == -1) {
							objRowEx["ltm_id"] = intID;
						} else {
							objRowEx["ltm_id"] = intMetID;
						}
						mds.Tables["ltm_class"].Rows.Add(objRowEx);
					}
				} else {
					if (mds.Tables["ltm_class"].Rows.Count > i) {
						objRowEx = mds.Tables["ltm_class"].Rows[i];
						objRowEx.Delete();
					}
				}
			}
		}
		/// <summary>
		/// Replaces mds with a freshly loaded DataSet. If loading throws, it shows the message,
		/// leaves mds as it was and returns false.
		/// </summary>
		public bool GetLongMeteorology(int intMetID, bool blAll, ref DataSet mds)
		{
			bool blOK = true;
			try {
				mds = MeteorologyComponent.LTMeteorologyDataSet(intMetID, blAll);
			} catch (Exception g) {
				MessageBoxComment.ErrorMessage(g.Message);
				blOK = false;
			}
			return blOK;
		}

		/// <summary>
		/// Submits every pending change of the three long-term tables at once. Each known exception
		/// type becomes its own message naming those tables.
		/// </summary>
		public bool SetLongMeteorology(DataSet mds, int intIUD, int intID, bool blAll)
		{
			bool blOK = true;
			try {
				MeteorologyComponent.SubmitChangeLTMeteorology(mds);
			} catch (System.ArgumentException g) {
				MessageBoxComment.ArgumentMessage("「lt_meteorology」「ltm_data」または「ltm_class」");
				blOK = false;
			} catch (System.InvalidOperationException g) {
				MessageBoxComment.InvalidOperation2Message("「lt_meteorology」「ltm_data」または「ltm_class」");
				blOK = false;
			} catch (System.Data.ConstraintException g) {
				MessageBoxComment.ConstraintMessage("「lt_meteorology」「ltm_data」または「ltm_class」");
				blOK = false;
			} catch (System.Data.NoNullAllowedException g) {
				MessageBoxComment.NoNullAllowedMessage("「lt_meteorology」「ltm_data」または「ltm_class」");
				blOK = false;
			} catch (Exception g) {
				MessageBoxComment.ErrorMessage(g.Message);
				blOK = false;
			}
			return blOK;
		}
		/// <summary>
		/// Type 1 rows are loaded by year, where January to March count toward the previous year: a
		/// start in February of year Y queries from Y−1. Other types are loaded by year and month
		/// range.
		/// </summary>
		public bool GetStationIndex(int intType, ref DataSet ids, DateTime dtStart, DateTime dtEnd)
		{
			bool blOK = true;
			try {
				if (intType == 1) {
					int iStart = dtStart.Year;
					int iEnd = dtEnd.Year;
					if (dtStart.Month <= 3) {
						iStart--;
					}
					if (dtEnd.Month <= 3) {
						iEnd--;
					}
					ids = MeteorologyComponent.StationIndexDataSet(intType, iStart, iEnd);
				} else {
					ids = MeteorologyComponent.StationIndexDataSet(intType, dtStart.Year, dtStart.Month, dtEnd.Year, dtEnd.Month);
				}
			} catch (Exception g) {
				MessageBoxComment.ErrorMessage(g.Message);
				blOK = false;
			}
			return blOK;
		}

		public bool SetStationIndex(DataSet ids, int intType, DateTime dtStart, DateTime dtEnd)
		{
			bool blOK = true;
			try {
				// With nothing pending, nothing is submitted and the result is true.
				if (!ids.HasChanges()) {
					return true;
				}
				MeteorologyComponent.SubmitChangeStationIndex(ids);
			} catch (System.ArgumentException g) {
				MessageBoxComment.ArgumentMessage("「station_index」");
				blOK = false;
			} catch (System.InvalidOperationException g) {
				MessageBoxComment.InvalidOperation2Message("「station_index」");
				blOK = false;
			} catch (System.Data.ConstraintException g) {
				MessageBoxComment.ConstraintMessage("「station_index」");
				blOK = false;
			} catch (System.Data.NoNullAllowedException g) {
				MessageBoxComment.NoNullAllowedMessage("「station_index」");
				blOK = false;
			} catch (Exception g) {
				MessageBoxComment.ErrorMessage(g.Message);
				blOK = false;
			}
			return blOK;
		}
		/// <summary>
		/// Rounds to iDigits decimals with halves away from zero: 2.5 gives 3, −2.5 gives −3, and
		/// 1.234 at two digits gives 1.23.
		/// </summary>
		public static double JISAdjust(double dValue, int iDigits)
		{
			double dCoef = System.Math.Pow(10, iDigits);
			double result;
			result = dValue > 0 ? System.Math.Floor((dValue * dCoef) + 0.5) / dCoef : System.Math.Ceiling((dValue * dCoef)- 0.5) / dCoef;
			return result;
		}
		/// <summary>
		/// Names for type-0 stations, reached only through the intPrefectureAS table.
		/// </summary>
		private string[] strPrefectureAS = new string[] { "北海道(石狩)", "北海道(渡島)", "北海道(檜山)", "北海道(後志)", "北海道(空知)", "北海道(上川)", "北海道(留萌)", "北海道(宗谷)", "北海道(オホーツク)", "北海道(胆振)", "北海道(日高)", "北海道(十勝)", "北海道(釧路)", "北海道(根室)", "青森県", "岩手県", "宮城県", "秋田県", "山形県", "福島県", "茨城県", "栃木県", "群馬県", "埼玉県", "千葉県", "東京都", "神奈川県", "新潟県", "富山県", "石川県", "福井県", "山梨県", "長野県", "岐阜県", "静岡県", "愛知県", "三重県", "滋賀県", "京都府", "大阪府", "兵庫県", "奈良県", "和歌山県", "鳥取県", "島根県", "岡山県", "広島県", "山口県", "徳島県", "香川県", "愛媛県", "高知県", "福岡県", "佐賀県", "長崎県", "熊本県", "大分県", "宮崎県", "鹿児島県", "沖縄県(その他)", "沖縄県(南北大東村)", "沖縄県(宮古)", "沖縄県(八重山)" };
		/// <summary>
		/// Names for type-1 stations, indexed directly by station_id / 1000000.
		/// </summary>
		private string[] strPrefectureNS = new string[] { "", "北海道", "青森県", "岩手県", "宮城県", "秋田県", "山形県", "福島県", "茨城県", "栃木県", "群馬県", "埼玉県", "千葉県", "東京都", "神奈川県", "新潟県", "富山県", "石川県", "福井県", "山梨県", "長野県", "岐阜県", "静岡県", "愛知県", "三重県", "滋賀県", "京都府", "大阪府", "兵庫県", "奈良県", "和歌山県", "鳥取県", "島根県", "岡山県", "広島県", "山口県", "徳島県", "香川県", "愛媛県", "高知県", "福岡県", "佐賀県", "長崎県", "熊本県", "大分県", "宮崎県", "鹿児島県", "沖縄県" };
		/// <summary>
		/// Indexed by station_id / 1000; each value is an index into strPrefectureAS, and -1
		/// entries have no name.
		/// </summary>
		private int[] intPrefectureAS = new int[] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 7, 5, 6, 0, 4, 3, 8, 13, 12, 11, 9, 10, 1, 2, -1, -1, -1, -1, -1, -1, 14, 17, 15, 16, 18, 19, -1, -1, -1, 20, 21, 22, 23, 25, 24, 26, -1, 32, 31, 34, 35, 33, 36, 27, 28, 29, 30, -1, -1, 37, 38, 39, 40, 41, 42, 45, 46, 44, 43, -1, 48, 49, 50, 51, -1, -1, -1, -1, -1, -1, 47, 52, 56, 54, 53, 55, 57, 58, -1, -1, 59, 60, 61, 62 };
	}
}
