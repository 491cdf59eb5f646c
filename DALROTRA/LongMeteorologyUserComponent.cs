/*
 * Validates the text a user types for a long-term meteorology record, one field at a time, and
 * then writes that record into a DataSet: the header row of LT_METEOROLOGY and one LTM_DATA row
 * for each grid row. Each ...Check method reports the first rule that fails through
 * MessageBoxComment and returns false, so the caller can stop at the first bad field.
 * EditLongMeteorology2 rebuilds LTM_DATA from scratch, while EditLongMeteorology merges grid rows
 * into the existing ltm_data rows by date and hour. Both methods first call CalcHourClass to fill
 * the shared intHourClass array, then look up a day class for each date and count the valid hours.
 * They then ask the user to confirm and pass the DataSet to LongMeteorologyStability.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace DALROTRA
{
	/// <summary>
	/// ユーザ長期気象データの入力チェックと登録を行う
	/// </summary>
	public class LongMeteorologyUserComponent
	{
		#region (Property)private フィールド

		///<summary>非入力「9999」</summary>
		string strNull = "9999";

		///<summary>非入力「-1」</summary>
		string strSolarNull = "-1";

		///<summary>時間別時期区分配列</summary>
		int[] intHourClass = new int[24];

		//文字数の上限
		int intNV32 = 31;

		//方位
		string [] strWD = {"NNE","NE","ENE","E","ESE","SE","SSE","S","SSW",
							  "SW","WSW","W","WNW","NW","NNW","N"};

		#endregion
		#region (Property)protected フィールド

		/// <summary>
		/// Created anew in each edit method just before the stability calculation; it is not read
		/// anywhere else in this class.
		/// </summary>
		private LongMeteorologyStability LST;

		#endregion
		#region (Function)public メソッド

		/// <summary>
		/// 緯度の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool LatitudeCheck(string strDt, string strItem)
		{
			// Each check runs in a fixed order: presence, then numeric form, then range. The first
			// rule that fails shows its message, and the later rules are not run.
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// These are inclusive bounds in decimal degrees. NumericRangeCheck takes the upper
			// bound before the lower one, as the 2037 and 1976 pair in YearCheck shows.
			double nvMinLatitude = 20.425277777777776d;
			double nvMaxLatitude = 45.557777777777774d;
			if (!CheckData.NumericRangeCheck(strDt, nvMaxLatitude, true, nvMinLatitude, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, nvMaxLatitude, true, nvMinLatitude, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 経度の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool LongitudeCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			double nvMinLongitude = 153.98638888888888d;
			double nvMaxLongitude = 122.93361111111112d;
			// The first bound passed is the upper one, so with these values the accepted range is
			// 122.93361111111112 to 153.98638888888888 inclusive.
			if (!CheckData.NumericRangeCheck(strDt, nvMinLongitude, true, nvMaxLongitude, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, nvMinLongitude, true, nvMaxLongitude, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 高さの入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool WindHeightCheck(string strDt, string strItem)
		{
			//高さがない場合
			if (!CheckData.InputCheck(strDt))
			{
				// A blank height passes only if the user agrees to 10 m. The edit methods then
				// store "10.0" (EditLongMeteorology2) or "10" (EditLongMeteorology) for the blank
				// value.
				if (MessageBoxComment.QuestionMessage("風向・風速計高さが未入力です。10mとしてよろしいですか？", true) == DialogResult.Yes)
				{
					return true;
				}
				else
				{
					MessageBoxComment.InputError(strItem);
					return false;
				}
			}
			// The 31-character limit held in intNV32 is checked before the value is parsed as a
			// number.
			if (!CheckData.CharacterCountCheck(strDt, intNV32))
			{
				MessageBoxComment.CharacterCountError(strItem, intNV32);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// The lower bound 0 is passed here with false, while WindSpeedCheck and
			// TemperatureCheck pass the same bound with true.
			if (!CheckData.NumericMinCheck(strDt, 0.0, false))
			{
				MessageBoxComment.NumericMinError(strItem, 0, false);
				return false;
			}
			return true;
		}

		/// <summary>
		///観測地点の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool StationNameCheck(string strDt, string strItem)
		{
			//観測地点がない場合
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			// The station name is only checked for presence and length; any text is accepted.
			if (!CheckData.CharacterCountCheck(strDt, intNV32))
			{
				MessageBoxComment.CharacterCountError(strItem, intNV32);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 年の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool YearCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// Years from 1976 to 2037 inclusive are accepted.
			if (!CheckData.NumericRangeCheck(strDt, 2037, true, 1976, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, 2037, true, 1976, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 月の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool MonthCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// Months from 1 to 12 are accepted.
			if (!CheckData.NumericRangeCheck(strDt, 12, true, 1, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, 12, true, 1, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 日の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool DayCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// Days are only range-checked here, from 1 to 31; whether the day exists in its month
			// is left to DateTimeCheck.
			if (!CheckData.NumericRangeCheck(strDt, 31, true, 1, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, 31, true, 1, true);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// 日時の入力チェックを行う
		/// </summary>
		/// <returns>成否</returns>
		public bool DateTimeCheck(string strYear, string strMonth, string strDay,
									DateTime dtStart, DateTime dtEnd, string strItem)
		{
			// The parts are joined as year/month/day and parsed by Convert.ToDateTime, so a
			// combination such as 2001/2/30 raises FormatException and is reported as a date that
			// does not exist.
			string yymmdd = strYear + "/" + strMonth + "/" + strDay;
			DateTime dt;
			try
			{
				dt = Convert.ToDateTime(yymmdd);
			}
			catch(FormatException)
			{
				MessageBoxComment.ErrorMessage(strItem + "存在しない年月日が入力されています。");
				return false;
			}
			// Both dtStart and dtEnd are inclusive limits. The parsed date has no time part, so a
			// dtEnd carrying a time later than midnight still admits its own day.
			if (dt < dtStart || dt > dtEnd)
			{
				MessageBoxComment.ErrorMessage(strItem +  "年月日が対象範囲外です。");
				return false;
			}

			return true;
		}
		/// <summary>
		/// 時の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool HourCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// Hours run from 1 to 24, not 0 to 23. Both edit methods rely on this when they index
			// intHourClass with hour - 1.
			if (!CheckData.NumericRangeCheck(strDt, 24, true, 1, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, 24, true, 1, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 風向の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool WindDirectionCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}

			//方位文字列ならOK
			for (int i=0; i < strWD.GetLength(0); i++)
			{
				// A compass name matches after trimming and upper-casing, so " nne " passes. The
				// order of strWD gives the codes that Str2IntWD later stores: NNE = 1 through N =
				// 16.
				if (strDt.Trim().ToUpper() == strWD[i])
				{
					return true;
				}
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			//「9999」は入力可とする。
			if (CheckData.IntegerCheck(strDt) && Convert.ToInt32(strDt) == Convert.ToInt32(strNull))
			{
				return true;
			}
			// A numeric direction must lie in 0 to 16 inclusive, unless it is the integer 9999 let
			// through just above.
			if (!CheckData.NumericRangeCheck(strDt, 16, true, 0, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, 16, true, 0, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 風速の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool WindSpeedCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.CharacterCountCheck(strDt, intNV32))
			{
				MessageBoxComment.CharacterCountError(strItem, intNV32);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// The 9999 marker is compared as a number, so "9999.0" also counts as not entered and
			// skips the minimum check.
			if (Convert.ToDouble(strDt) == Convert.ToDouble(strNull))
			{
				return true;
			}
			if (!CheckData.NumericMinCheck(strDt, 0.0, true))
			{
				MessageBoxComment.NumericMinError(strItem, 0, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 気温の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool TemperatureCheck(string strDt, string strItem)
		{
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}
			if (!CheckData.CharacterCountCheck(strDt, intNV32))
			{
				MessageBoxComment.CharacterCountError(strItem, intNV32);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			// As in WindSpeedCheck, 9999 bypasses the lower bound, and any other value below 0 is
			// rejected.
			if (Convert.ToDouble(strDt) == Convert.ToDouble(strNull))
			{
				return true;
			}
			if (!CheckData.NumericMinCheck(strDt, 0.0, true))
			{
				MessageBoxComment.NumericMinError(strItem, 0, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 日射量の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool SunshineCheck(string strDt, string strItem, bool blSolar)
		{
			if (!CheckData.InputCheck(strDt))
			{
				// With blSolar, a blank sunshine field passes; EditLongMeteorology2 then stores
				// the 9999 marker for it.
				if (blSolar)
					return true;
				else
				{
					MessageBoxComment.InputError(strItem);
					return false;
				}
			}

			if (!CheckData.CharacterCountCheck(strDt, intNV32))
			{
				MessageBoxComment.CharacterCountError(strItem, intNV32);
				return false;
			}
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			if (Convert.ToDouble(strDt) == Convert.ToDouble(strNull))
			{
				return true;
			}
			// Any value other than 9999 must lie within 0 to 1 inclusive.
			if (!CheckData.NumericRangeCheck(strDt, 1.0, true, 0.0, true))  
			{
				MessageBoxComment.NumericRangeError(strItem, 1, true, 0, true);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 日照率の入力チェックを行う
		/// </summary>
		/// <param name="strDt">入力値</param>
		/// <returns>成否</returns>
		public bool SolarRadiationCheck(string strDt, string strItem)
		{
			//未入力の場合はエラー
			if (!CheckData.InputCheck(strDt))
			{
				MessageBoxComment.InputError(strItem);
				return false;
			}

			//桁数チェック
			if (!CheckData.CharacterCountCheck(strDt, intNV32))
			{
				MessageBoxComment.CharacterCountError(strItem, intNV32);
				return false;
			}

			//実数検証
			if (!CheckData.RealCheck(strDt))
			{
				MessageBoxComment.RealError(strItem);
				return false;
			}
			
			//入力が負値（未入力扱い）ならOK
			if (Convert.ToDouble(strDt) < 0)
			{
				// Any negative number passes here, not only -1; both edit methods store it as the
				// -1 marker.
				return true;
			}

			//下限検証
			if (!CheckData.NumericMinCheck(strDt, 0.0, true))
			{
				MessageBoxComment.NumericMinError(strItem, 0, true);
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Windows応用アプリ用　DataGridView　同一時刻データ有無チェック
		/// </summary>
		/// <param name="DGV"></param>
		/// <param name="blErr"></param>
		/// <param name="intRow"></param>
		/// <returns></returns>
		public bool DuplicateDateTimeCheck(DataGridView DGV, bool[] blErr, int intRow)
		{
			// Rows whose blErr flag is false are left out, both as intRow and as later rows. Only
			// rows after intRow are scanned, so calling this for each row in turn reports each
			// duplicate pair once. The last grid row is never compared.
			bool blRet = true;
			//該当行が正しいならOK
			if (!blErr[intRow])
				return blRet;
			//その次の行から順次チェック。
			for (int intRow2 = intRow + 1; intRow2 < DGV.Rows.Count - 1; intRow2++)
			{
				if (blErr[intRow2] == false)
					continue;
				// Cells 0 to 3 hold year, month, day and hour and are compared as integers, so
				// "03" and "3" match. The message shows zero-based grid indices, and each
				// duplicate found gets its own message while the scan carries on to the end.
				if (Convert.ToInt32(DGV.Rows[intRow].Cells[2].Value) == Convert.ToInt32(DGV.Rows[intRow2].Cells[2].Value) && 
					Convert.ToInt32(DGV.Rows[intRow].Cells[3].Value) == Convert.ToInt32(DGV.Rows[intRow2].Cells[3].Value) && 
					Convert.ToInt32(DGV.Rows[intRow].Cells[1].Value) == Convert.ToInt32(DGV.Rows[intRow2].Cells[1].Value) && 
					Convert.ToInt32(DGV.Rows[intRow].Cells[0].Value) == Convert.ToInt32(DGV.Rows[intRow2].Cells[0].Value))
				{
					MessageBoxComment.ErrorMessage("同一の年月日時刻を持つデータがあります(" + intRow +"行目と" + intRow2 + "行目)。");
					blRet = false;
				}
			}

			return blRet;

		}

		#endregion

		#region (Function)protected メソッド

		/// <summary>
		/// 長期気象データを登録する(Windows応用アプリ用)
		/// </summary>
		/// <param name="mds">気象情報データセット</param>
		/// <param name="metID">ユーザ長期気象ID</param>
		/// <param name="frmUser">LongMeteorologyUserForm</param>
		/// <returns></returns>
		public bool EditLongMeteorology2(DataSet mds, int metID, string metName, string lat, string lng,
			string wind, string station, DataGridView dv, Form frmUser, ref bool blStop, bool blDelRow)
		{
			// Any exception below is shown in a message box and turned into a false return. This
			// includes the ones thrown on purpose for a bad header count or a bad date.
			try
			{
				//時間別時期区分配列
				CalcHourClass(mds);

				// Exactly one header row is required, because every LTM_DATA row takes its LTM_ID.
				if (mds.Tables["LT_METEOROLOGY"].Rows.Count != 1)
				{
					throw new Exception("LT_METEOROLOGYテーブルにデータが登録されていないか複数のデータが登録されています。");
				}

				//ユーザ長期気象データに書き込み
				DataRow dr = mds.Tables["LT_METEOROLOGY"].Rows[0];
				dr["LTM_NAME"] = metName.Trim();
				dr["STATION_NAME"] = station.Trim();
				// Latitude and longitude are stored as degree-minute text; for example, 35.6895
				// becomes "35,41.4" (see LatLong_DegToDM).
				dr["LATITUDE"] = LatLong_DegToDM(lat, 2);
				dr["LONGITUDE"] = LatLong_DegToDM(lng, 3);
				if (wind.Trim() != "")
					dr["ANEMOMETER_HEIGHT"] = wind.Trim();
				else
					dr["ANEMOMETER_HEIGHT"] = "10.0";

                // LTM_DATAテーブルをクリアしてから、データを作り直し
                mds.Tables["LTM_DATA"].Clear();
                // After this, the table holds only the rows added below, all of them in the Added
                // state.
                mds.Tables["LTM_DATA"].AcceptChanges();
                
                //ユーザ長期気象データに書き込み
				int ltm_id = Convert.ToInt32(dr["LTM_ID"]);//ユーザ長期気象ID
                DateTime date;
                int iWorkValidCnt = 0;
                // The loop stops one short of Rows.Count, so the last grid row is never read.
                // Every grid loop in this class uses the same bound.
                for (int intRow = 0; intRow < dv.Rows.Count - 1; intRow++)
				{
                    //価値ない行の削除機能
                    if (blDelRow)
                    {
                        // 全セル空白の場合、LTMに登録しない
                        if (IsNullOrBlank(dv.Rows[intRow].Cells[4].Value)
                            && IsNullOrBlank(dv.Rows[intRow].Cells[5].Value)
                            && IsNullOrBlank(dv.Rows[intRow].Cells[6].Value)
                            && IsNullOrBlank(dv.Rows[intRow].Cells[7].Value)
                            && IsNullOrBlank(dv.Rows[intRow].Cells[8].Value))
                        {
                            // With blDelRow, a row whose five value cells (4 to 8) are all null,
                            // DBNull or whitespace is skipped. It still counts in iTotal below.
                            continue;
                        }
                    }

                    //ユーザ長期気象データ書き込み
                    DataRow drNew = mds.Tables["LTM_DATA"].NewRow();
                    drNew["LTM_ID"] = ltm_id;
                    // The date is built from cells 0 to 2 as year/month/day. TryParse turns an
                    // impossible date into the explicit exception below rather than a
                    // FormatException.
                    string sDt = string.Format("{0}/{1}/{2}", 
                                               dv.Rows[intRow].Cells[0].Value.ToString().Trim(), 
                                               dv.Rows[intRow].Cells[1].Value.ToString().Trim(),
                                               dv.Rows[intRow].Cells[2].Value.ToString().Trim());
                    //日付エラーで落ちないように。
                    if (DateTime.TryParse(sDt, out date))
                    {
                        drNew["DATE"] = date;
                    }
                    else
                    {
                        throw new Exception(string.Format("年月日の組み合わせが不正です。\r\n［{0}］", sDt));
                    }
                    drNew["HOUR"] = dv.Rows[intRow].Cells[3].Value;
                    // Compass names become 1 to 16, and numeric text is stored as its integer, so
                    // 9999 stays 9999.
                    drNew["WIND_DIRECTION"] = Str2IntWD(dv.Rows[intRow].Cells[4].Value.ToString().Trim());
					drNew["WIND_SPEED"] = dv.Rows[intRow].Cells[5].Value.ToString().Trim();
					drNew["TEMPERATURE"] = dv.Rows[intRow].Cells[6].Value.ToString().Trim();
                    object sVal = dv.Rows[intRow].Cells[7].Value;
                    // A blank sunshine cell is stored as the 9999 marker.
                    drNew["SUNSHINE"] = IsNullOrBlank(sVal) ? strNull : sVal;
                    sVal = dv.Rows[intRow].Cells[8].Value;
                    // Any negative solar radiation is stored as the -1 marker.
                    drNew["SOLAR_RADIATION"] = (Convert.ToDouble(sVal) < 0) ? strSolarNull : sVal;
                    drNew["DAY_CLASS"] = DateToDayClass(mds, date);
                    // HOUR runs from 1 to 24, so hour - 1 indexes the array filled by
                    // CalcHourClass; for example, hour 7 reads intHourClass[6].
                    drNew["HOUR_CLASS"] = intHourClass[Convert.ToInt32(drNew["HOUR"]) - 1];
                    mds.Tables["LTM_DATA"].Rows.Add(drNew);

                    //有効データ数のカウント
                    if (drNew["WIND_DIRECTION"].ToString() != strNull 
                        && drNew["WIND_SPEED"].ToString() != strNull 
                        && drNew["TEMPERATURE"].ToString() != strNull
                        && (drNew["SUNSHINE"].ToString() != strNull 
                            || drNew["SOLAR_RADIATION"].ToString() != strSolarNull))
                    {
                        // An hour counts as valid when wind direction, speed and temperature are
                        // all not 9999, and at least one of sunshine (not 9999) or solar radiation
                        // (not -1) is present.
                        iWorkValidCnt++;
                    }
                }
                //有効データ：風向・風速・気温の全てが入力されていて、うち日照・全天日射のどちらかが入力されているもの

                //有効データがない場合はエラー
                int iTotal = dv.Rows.Count - 1;
                // The rate is taken over all grid rows except the last, skipped rows included. For
                // example, 4380 valid rows out of 8760 gives 0.5, shown as 50.00%.
                double dRate = (double)iWorkValidCnt / (double)iTotal;
                if (dRate == 0)
                {
                    MessageBoxComment.ErrorMessage("有効なデータがないため、登録処理を行えません。");
                    return false;
                }
                if (MessageBoxComment.QuestionMessage("このユーザ長期気象データを使用しますか？" +
                                                      "\n\n　総時間数：" + iTotal + "\n　有効データ数：" + iWorkValidCnt + "（" + string.Format("{0:F2}",dRate * 100) + "％）", true)
                                                              == DialogResult.No)
                {
                    // blStop is set only on this path, so the caller can tell the user's refusal
                    // from an error, although both return false.
                    blStop = true;
                    return false;
                }

                // 書き込んだデータを使用して大気安定度を計算
                LST = new LongMeteorologyStability();
                // Stability is computed from the rows just written, so it must run after LTM_DATA
                // is rebuilt; a false result from it is passed on.
                if (!LST.LongMetStability(mds, metID, true, frmUser))
					return false;

				return true;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(ex.Message);
				return false;

			}


		}

        private bool IsNullOrBlank(object vl)
        {
            // Returns true for null, DBNull, or text that is empty after trimming. Unlike the
            // blank test in EditLongMeteorology, it does not treat the 9999 or -1 markers as
            // blank.
            return (vl == null || vl.Equals(System.DBNull.Value) || vl.ToString().Trim().Length == 0);
        }

        /// <summary>
        /// 長期気象データを登録する
        /// </summary>
        /// <param name="mds">気象情報データセット</param>
        /// <param name="intMetID">ユーザ長期気象ID</param>
        /// <param name="frmUser">LongMeteorologyUserForm</param>
        /// <returns></returns>
        public bool EditLongMeteorology(DataSet mds, int intMetID, 
			string strLat, string strLong, string strWind, string strStation,
			DataGridView dv, Form frmUser, ref bool blStop, bool blDelRow)
		{
			// Grid rows are merged into the existing ltm_data rows by date and hour instead of
			// rebuilding the table. Matched rows are updated in place, unmatched grid rows are
			// added, and existing rows that no grid row matched are deleted at the end.
			DataRow dr ,drN;
			//新しいユーザ長期気象IDを持つレコードがない場合、新規IDを採番
			int NewID = -1;

			//既存行の照合済みフラグ
			bool[] blCheckNum;
			// iCheckCnt is taken before any row is added, so only the rows present on entry are
			// searched and later swept. The flag array always has at least one slot.
			int iCheckCnt = mds.Tables["ltm_data"].Rows.Count;
			if (0 < iCheckCnt)
			{
				blCheckNum = new bool[iCheckCnt];
			}
			else
			{
				blCheckNum = new bool[1];
			}

			//時間別時期区分配列
			CalcHourClass(mds);

			// Only the first lt_meteorology row is written; the record name is not set here.
			dr = mds.Tables["lt_meteorology"].Rows[0];

			//lt_meteorologyにデータ登録
			dr["station_name"] = strStation.Trim();
			dr["latitude"] = LatLong_DegToDM(strLat, 2);
			dr["longitude"] = LatLong_DegToDM(strLong, 3);
			// A blank anemometer height is stored as "10", where EditLongMeteorology2 stores
			// "10.0".
			if (strWind.Trim() != "")
				dr["anemometer_height"] = strWind.Trim();
			else
				dr["anemometer_height"] = "10";


			DateTime StartDate = Convert.ToDateTime(dr["date_start"]);
			DateTime EndDate = Convert.ToDateTime(dr["date_end"]);
			// PeriodHour is the inclusive day count times 24; for example, 1 January to 31
			// December of a non-leap year gives 365 * 24 = 8760. It is the denominator of the
			// valid-data rate below.
			int PeriodHour = DatePeriod(StartDate,EndDate) * 24;

			// When intMetID is -1, every written row takes the smallest ltm_id found in
			// lt_meteorology.
			if (intMetID == -1)
				NewID = int.Parse(mds.Tables["lt_meteorology"].Compute("Min(ltm_id)",null).ToString());

			//各行をチェック

			for (int i=0; i < dv.Rows.Count - 1; i++)
			{
				int iCheckPoint = -1; //-1:新規挿入,0以上:追加
				bool nwFLG = false;
				bool DelFLG = false;
				DateTime dt = System.DateTime.Today;
				int HourNum = -1;

				//価値ない行の削除機能
				if (blDelRow)
				{
					// 全セル空白の場合、LTMに登録しない
					if ((dv.Rows[i].Cells[4].Value == null	|| dv.Rows[i].Cells[4].Value.ToString().Trim() == "" || dv.Rows[i].Cells[4].Value.ToString().Trim() == strNull)
						&& (dv.Rows[i].Cells[5].Value == null	|| dv.Rows[i].Cells[5].Value.ToString().Trim() == "" || dv.Rows[i].Cells[5].Value.ToString().Trim() == strNull)
						&& (dv.Rows[i].Cells[6].Value == null	|| dv.Rows[i].Cells[6].Value.ToString().Trim() == "" || dv.Rows[i].Cells[6].Value.ToString().Trim() == strNull)
						&& (dv.Rows[i].Cells[7].Value == null	|| dv.Rows[i].Cells[7].Value.ToString().Trim() == "" || dv.Rows[i].Cells[7].Value.ToString().Trim() == strNull)
						&& (dv.Rows[i].Cells[8].Value == null	|| dv.Rows[i].Cells[8].Value.ToString().Trim() == "" || dv.Rows[i].Cells[8].Value.ToString().Trim() == strSolarNull)

						)
					{
						// Here a cell also counts as empty when it holds the marker, 9999 for
						// cells 4 to 7 or -1 for cell 8. Such a row is still matched below, so
						// that its existing record can be removed.
						DelFLG = true;
					}
				}

				// There is no try block in this method, so an impossible date makes
				// Convert.ToDateTime throw out of it.
				dt = Convert.ToDateTime(dv.Rows[i].Cells[0].Value.ToString().Trim() 
										+ "/"
										+ dv.Rows[i].Cells[1].Value.ToString().Trim()
										+ "/"
										+ dv.Rows[i].Cells[2].Value.ToString().Trim());
				HourNum = Convert.ToInt32(dv.Rows[i].Cells[3].Value);

				// When the table is empty there is nothing to match against, so the row is treated
				// as new.
				if (mds.Tables["ltm_data"].Rows.Count == 0 && !DelFLG)
					nwFLG = true;
				else
				{
					//ユーザ長期気象データ内検索
					for (int j=0; j < iCheckCnt; j++) 
					{
						//未照合の既存行で年月日・時が一致するものを探す
						if (blCheckNum[j] == false
							&& Convert.ToDateTime(mds.Tables["ltm_data"].Rows[j]["date"]) == dt 
							&& Convert.ToInt32(mds.Tables["ltm_data"].Rows[j]["hour"]) == HourNum)
						{

							//年月日、時が抽出行ならば、追加変更であることを代入
							iCheckPoint = j;
							// Marking the existing row as matched keeps it from being paired
							// again. So two grid rows with the same date and hour update one
							// existing row and add a second row.
							blCheckNum[j] = true;
							break;
						}
					}
				}
				if (DelFLG)
				{
					//ユーザ長期気象データ内検索（既存データ）
					if (iCheckPoint != -1)
					{
						if (mds.Tables["ltm_data"].Rows[iCheckPoint].RowState != DataRowState.Deleted)
						{
							// An existing row matched by an empty grid row is marked Deleted; a
							// row that is already deleted is left as it is.
							mds.Tables["ltm_data"].Rows[iCheckPoint].Delete();
						}
					}
				}
				else
				{

					//ユーザ長期気象データ内検索（既存データ）
					if (iCheckPoint != -1)
					{
						drN = mds.Tables["ltm_data"].Rows[iCheckPoint];
					}
					else
					{
						//追加データ分
						drN = mds.Tables["ltm_data"].NewRow();
						// Only new rows need Rows.Add; a matched row is edited in place and
						// becomes Modified.
						nwFLG = true;
					}
					//ユーザ長期気象データ書き込み

					if(intMetID == -1)
						drN["ltm_id"] = NewID;
					else
						drN["ltm_id"] = intMetID;
					drN["date"] = dt;
					drN["hour"] = HourNum;
					drN["wind_direction"] = Str2IntWD(dv.Rows[i].Cells[4].Value.ToString());


					drN["wind_speed"] = dv.Rows[i].Cells[5].Value.ToString().Trim();
					drN["temperature"] = dv.Rows[i].Cells[6].Value.ToString().Trim();
					
                    if (dv.Rows[i].Cells[7].Value == null || dv.Rows[i].Cells[7].Value.ToString().Trim() == "")
						drN["sunshine"] = strNull;
					else
						drN["sunshine"] = dv.Rows[i].Cells[7].Value.ToString().Trim();
					// Cell 8 is read as a number here, so it must hold numeric text or be null. A
					// negative value is stored as the -1 marker.
					if (Convert.ToDouble(dv.Rows[i].Cells[8].Value) < 0)
						drN["solar_radiation"] = strSolarNull;
					else
						drN["solar_radiation"] = dv.Rows[i].Cells[8].Value.ToString().Trim();
					drN["day_class"] = DateToDayClass(mds, Convert.ToDateTime(drN["date"]));
					// hour_class uses the same hour - 1 index into intHourClass as
					// EditLongMeteorology2 does.
					drN["hour_class"] = intHourClass[Convert.ToInt32(dv.Rows[i].Cells[3].Value)-1];
					if (nwFLG)
						mds.Tables["ltm_data"].Rows.Add(drN);
				}



			}
			//照合されなかった既存行を削除する
			if (mds.Tables["ltm_data"].Rows.Count > 0)
			{

				for (int j=0; j < iCheckCnt; j++) 
				{
					//もしブール配列がfalseならば、そのnoはLTM_DATAの行のnoなので、
					//そのレコードを削除する

					if (blCheckNum[j] == false)
					{
						// Each existing row that no grid row matched is marked Deleted, so
						// ltm_data keeps only the hours present in the grid.
						mds.Tables["ltm_data"].Rows[j].Delete();

					}
				}
			}

			//----------------------
			//データ個数チェック
			//----------------------
			//有効レコード数取得
			int intDataValidCnt = 0;
			// Deleted rows are skipped. The validity rule is the same as in EditLongMeteorology2,
			// but here it compares trimmed text.
			for (int i=0; i < mds.Tables["ltm_data"].Rows.Count; i++) 
			{
				if (mds.Tables["ltm_data"].Rows[i].RowState != DataRowState.Deleted)
				{
					drN = mds.Tables["ltm_data"].Rows[i];
                    //有効データ数のカウント
                    if (drN["wind_direction"].ToString().Trim() != strNull
                        && drN["wind_speed"].ToString().Trim() != strNull
                        && drN["temperature"].ToString().Trim() != strNull
                        && (drN["sunshine"].ToString().Trim() != strNull
                            || drN["solar_radiation"].ToString().Trim() != strSolarNull))
                    {
                        intDataValidCnt ++;
                    }
				}
			}
			// Unlike EditLongMeteorology2, this rate is over the record's calendar hours, not over
			// grid rows; for example, 4380 valid hours out of 8760 gives 50.00%.
			double dInputRate = (double)intDataValidCnt / (double)PeriodHour;

			//有効データがない場合はエラー
			if(dInputRate == 0)
			{
				MessageBoxComment.ErrorMessage("有効なデータがないため、登録処理を行えません。");
				return false;
			}
			if (MessageBoxComment.QuestionMessage("このユーザ長期気象データを使用しますか？"+
												  "\n\n　総時間数：" + PeriodHour + "\n　有効データ数：" + intDataValidCnt + "（" + string.Format("{0:F2}",dInputRate * 100) + "％）", true)
				== DialogResult.No)
			{
				blStop = true;
				return false;
			}

			//大気安定度を計算
			LST = new LongMeteorologyStability();
			// Stability is computed with intMetID as it was passed in, after ltm_data has been
			// brought in line with the grid.
			if (!LST.LongMetStability(mds, intMetID, true, frmUser))
				return false;

			return true;
		}

        /// <summary>
        /// 度を度分形式（度,分.分の1/10）に変換する
        /// <param name="strDeg">度</param>
		/// <param name="intLatLong">2:緯度・3:経度</param>
		/// <returns>経度緯度</returns>
		/// </summary>
		private string LatLong_DegToDM(string strDeg, int intLatLong)
		{
			// Splits decimal degrees into whole degrees and tenths of a minute. For example,
			// "35.6895" gives 35, and 0.6895 * 600 = 413.7, which JISAdjust rounds to 414; that is
			// 41 minutes and 4 tenths, formatted as "35,41.4". With intLatLong 3 the degrees take
			// three digits, so "139.6917" gives "139,41.5"; any other intLatLong returns an empty
			// string.
			int ndeg, ndmin, nd10ths;
			string sWork = "";

			decimal decDeg = Convert.ToDecimal(strDeg);
			ndeg = Convert.ToInt32(Math.Floor(decDeg));
			// The fraction is taken in decimal, so a value such as 0.6895 is exact before it is
			// scaled by 600.
			int nd100ths = Convert.ToInt32(JISAdjust(Convert.ToDouble((decDeg - (decimal)ndeg) * Convert.ToDecimal(600.0)), 0));
			ndmin = Convert.ToInt32(Math.Floor(nd100ths * 0.1));
			nd10ths = nd100ths - ndmin * 10;


			if (intLatLong == 3)
			{
				sWork = string.Format("{0:D3}",ndeg) + "," + string.Format("{0:D2}",ndmin)  + "." + string.Format("{0:D1}",nd10ths) ;
			}
			else if (intLatLong == 2)
			{
				sWork = string.Format("{0:D2}",ndeg) + "," + string.Format("{0:D2}",ndmin) + "." + string.Format("{0:D1}",nd10ths) ;

			}

			return sWork;


		}
		/// <summary>
		/// 度分形式を度に変換する
		/// <param name="strDeg">度分形式の値</param>
		/// <param name="intDeg">度の桁数（2:緯度・3:経度）</param>
		/// <returns>経度緯度</returns>
		/// </summary>
		public string LatLong_DMToDeg(string strDeg, int intDeg)
		{

			// Reverses LatLong_DegToDM: the degree digits are read from the front and the text
			// after the comma is read as minutes. For example, "35,41.4" gives 35 + 41.4 / 60 =
			// 35.69. The input must have exactly intDeg digits before the comma, and any other
			// intDeg returns an empty string.
			string sWork="";
			int rLen;

			if (intDeg == 2)
			{
				rLen = strDeg.Length - intDeg - 1;
				sWork = Convert.ToString(Convert.ToDouble(strDeg.Substring(0,2)) +  Convert.ToDouble(strDeg.Substring(3,rLen))/ 60);
			}
			else if (intDeg == 3)
			{
				rLen = strDeg.Length - intDeg - 1;
				sWork = Convert.ToString(Convert.ToDouble(strDeg.Substring(0,3)) +  Convert.ToDouble(strDeg.Substring(4,rLen))/ 60);
			}

			return sWork;
		}

		/// <summary>
		/// 日付から時期区分を求める
		/// <param name="dtYMD">対象日付</param>
		/// <returns>時期区分</returns>
		/// </summary>
		private int DateToDayClass(DataSet mds, DateTime dtYMD)
		{
			// Scans ltm_class rows in table order, which is by class_id as loaded by
			// LTMeteorologyDataSet. It keeps the class_id of the last row whose start_date is
			// before dtYMD. It returns 1 if the first row already starts on or after dtYMD, and it
			// stops at a blank start_date.
			int nDayClass = 1;
			DataRow drClass;

			try
			{
				for (int i=0; i < mds.Tables["ltm_class"].Rows.Count; i++)
				{
					if (mds.Tables["ltm_class"].Rows[i].RowState != DataRowState.Deleted)
					{
						drClass = mds.Tables["ltm_class"].Rows[i];
						//空値の場合は終了
						if (drClass["start_date"].ToString() == "" || drClass["start_date"] == System.DBNull.Value)
							return nDayClass;
						//指定年月日のレコードが出現したら終了
						if (Convert.ToDateTime(drClass["start_date"]) >= dtYMD)
							return nDayClass;
						// Example: rows starting 1 April (class 1) and 1 October (class 2). 15
						// June returns 1; 1 October also returns 1, because the test is >=; 2
						// October returns 2.
						nDayClass = Convert.ToInt32(drClass["class_id"]);
					}
				}
				return nDayClass;
			}
			catch (Exception ex)
			{
				// The error is shown and then rethrown, so the caller's handler also sees it.
				System.Windows.Forms.MessageBox.Show(ex.Message);
				throw;
			}

		}

        /// <summary>
        /// 時刻別時期区分配列を求める
        /// <param name="mds">気象情報データセット</param>
        /// </summary>
        private void CalcHourClass(DataSet mds)
		{
			//取得フラグ
			bool[] blResults = new bool[24];
			//登録数
			int iSetDataCnt = 0;

			//結果配列初期化
			for (int i=0; i < 24; i++)
			{
				// Resetting to 0 matters, because 0 marks an hour with no class yet for the
				// wrap-around fill at the end.
				intHourClass[i] = 0;
				blResults[i] = false;
			}

			//コピー用dataset
			DataSet dsCopy = mds.Copy();
			// AcceptChanges on the copy drops rows marked Deleted, so iSetDataCnt counts only live
			// ltm_class rows. The original DataSet keeps its pending changes.
			dsCopy.AcceptChanges();

			//localclassに登録しているレコード件数を取得
			iSetDataCnt = dsCopy.Tables["ltm_class"].Rows.Count;
			dsCopy.Dispose();

			//該当レコードがなくなるまで
			for(int n=0; n < iSetDataCnt; n++)
			{
				// Rows are read from mds by position, 0 to iSetDataCnt - 1. Each row's start_hour
				// (1 to 24) puts its class_id in slot start_hour - 1, and a start_hour of 0 ends
				// the scan.
				DataRow drWork = mds.Tables["ltm_class"].Rows[n];
				//取得
				int nHourStart = Convert.ToInt32(drWork["start_hour"]);
				int nSetCat = Convert.ToInt32(drWork["class_id"]);

				//時刻nが0ならloopを抜ける
				if (nHourStart == 0)
				{
					break;
				}

				//設定対象区分
				intHourClass[nHourStart-1] = nSetCat;
				blResults[nHourStart -1] = true;
			}

			//結果配列を埋める
			for (int i=0; i < 24; i++)
			{
				if (blResults[i])
				{
					for(int k = i+1; k < 24 ; k++)
					{
						//ペア存在時にはloop終了
						if (blResults[k])
						{
							break;
						}
						// Each set slot is copied forward until the next set slot. For example,
						// start hours 7 (class 1) and 19 (class 2) fill slots 6 to 17 with 1 and
						// slots 18 to 23 with 2.
						intHourClass[k] = intHourClass[i];
					}
				}
			}

			//未設定の時刻は、最終行を用いる。
			for (int i=0; i < 24; i++)
			{
				if (intHourClass[i] != 0)
					break;

				// Leading slots still at 0 take the value of slot 23, carrying the last class
				// round midnight. In the example above, slots 0 to 5 become 2, so hours 1 to 6 map
				// to class 2.
				intHourClass[i] = intHourClass[intHourClass.GetLength(0) -1];
			}
				
			return;
		}

		/// <summary>
		/// 期間取得
		/// </summary>
		/// <param name="dtS"></param>
		/// <param name="dtE"></param>
		/// <returns></returns>
		public int DatePeriod(DateTime dtS, DateTime dtE)
		{
			// Counts the days from dtS to dtE inclusive, using calendar parts only; the time of
			// day is ignored.
			int rD = 0;

			if (dtS.Year == dtE.Year)
			{
				if (dtS.Month == dtE.Month)
				{
					// Same month: for example, the 3rd to the 5th gives 5 - 3 + 1 = 3.
					rD = dtE.Day - dtS.Day+1;
				}
				else
				{
					for(int j=1;j<=12;j++)
					{
						if(dtS.Month == j)
						{
							// Same year but different months: for example, 30 March to 2 May 2001
							// gives 2 (30 to 31 March) + 30 (April) + 2 = 34, returned when the
							// loop reaches the end month.
							rD = System.DateTime.DaysInMonth(dtS.Year,j) - dtS.Day +1;
						}
						else if(dtE.Month == j)
						{
							rD = rD + dtE.Day;
							return rD;
						}
						else if(dtS.Month < j)
						{
							rD = rD + System.DateTime.DaysInMonth(dtS.Year,j);
						}

					}
				}

			}
			else
			{
				for(int j=1;j<=12;j++)
				{
					if(dtS.Month == j)
					{
						// Different years: the rest of the start year, then each full year in
						// between, then the end year up to dtE. For example, 30 December 2000 to 2
						// January 2002 gives 2 + 365 + 2 = 369.
						rD = System.DateTime.DaysInMonth(dtS.Year,j) - dtS.Day +1;
					}
					else if(dtS.Month < j)
					{
						rD = rD + System.DateTime.DaysInMonth(dtS.Year,j);
					}
				}

				if (dtS.Year + 1 < dtE.Year)
				{
					for(int j=dtS.Year+1;j<dtE.Year;j++)
					{
						// The DayOfYear of 31 December is 365 or 366, so leap years are counted.
						rD = rD + new DateTime(j, 12, 31).DayOfYear;
					}
				}

				for(int j=1;j<=12;j++)
				{
					if(dtE.Month == j)
					{
						rD = rD + dtE.Day;
						break;
					}
					else if(dtE.Month > j)
					{
						rD = rD + System.DateTime.DaysInMonth(dtE.Year,j);
					}
				}
			}
			return rD;
		}

		/// <summary>
		/// 風向に、NNE-Nがあったら数値化する
		/// </summary>
		/// <param name="strDt"></param>
		/// <returns></returns>
		private int Str2IntWD(string strDt)
		{
			// Compass names map to their 1-based position in strWD (NNE = 1, E = 4, N = 16).
			// Anything else must be integer text, so "9999" stays 9999; otherwise Convert.ToInt32
			// throws.
			for (int i=0; i < strWD.GetLength(0); i++)
			{
				if (strDt.Trim().ToUpper() == strWD[i])
				{
					return i + 1;
				}
			}
			return Convert.ToInt32(strDt);
		}

		///<summary>
		/// JIS 丸め処理
		/// 四捨五入（0から遠い方へ丸める）を行う
		/// <param name="dValue">対象値</param>
		/// <param name="iDigits">小数点以下の桁数</param>
		/// <returns>丸めた値</returns>
		/// </summary>
		public static double JISAdjust(double dValue, int iDigits)
		{
			// Rounds half away from zero at iDigits decimals: 2.5 gives 3, -2.5 gives -3, and
			// 413.7 with 0 digits gives 414. Zero takes the negative branch and still gives 0.
			double pow = Math.Pow(10.0, (double)iDigits);
			if (dValue > 0.0)
			{
				return Math.Floor((dValue * pow) + 0.5) / pow;
			}
			else
			{
				return Math.Ceiling((dValue * pow) - 0.5) / pow;
			}
		}
        #endregion
    }
}
