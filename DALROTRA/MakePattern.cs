/*
 * Writes operating-rate pattern CSV files, named pattern_<strFileName>.in.csv, into the configured
 * temporary folder, for point sources ("mt") or line sources ("ln"). Both methods count the output
 * columns the same way. For "mt" each matching source gives one column, and for "ln" each
 * ls_coordinates row of each line gives one. The header is that count padded with empty fields.
 * MakeStmPattern repeats each short-term meteorology row's running rate across every column.
 * MakeLtmPattern looks up each source's running pattern and picks an hourly rate for each
 * long-term row from its holiday, weekday and monthly settings.
 */
using System;
using System.IO;
using System.Text;
using System.Data;

namespace DALROTRA
{
	public class MakePattern
	{
		public static void MakeStmPattern(int intCaseId, int intStmCount, int intStmId, string strSourceName, string strFileName)
		{
			// One running rate per short-term meteorology row, taken from the first intStmCount
			// rows of stm_data, so that table must hold at least that many rows.
			int[] intRunningRate = new int[intStmCount];	// 稼働率

			try
			{
				// The file is overwritten rather than appended, so when no columns are found it is
				// left empty.
				using (StreamWriter swLogFileOut = new StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "pattern_" + strFileName + ".in.csv"), false, Encoding.Default))
				{
					using (DataSet ds = ResultComponent.GetSTMeteorology(intStmId, true))
					{
						using (DataView dvw = new DataView(ds.Tables["stm_data"]))
						{
							for (int i = 0; i < intStmCount; i++)
							{
								intRunningRate[i] = Convert.ToInt32(dvw[i]["running_rate"].ToString());
							}
						}
					}
					using (DataSet ds = ResultComponent.GetSimulation(intCaseId))
					{
						using (DataView dvw = new DataView(ds.Tables["s_parameter"]))
						{
							// strSourceName goes into the filter expression exactly as given, so
							// any quoting it needs must already be part of the string.
							dvw.RowFilter = "item = " + strSourceName;
							int intLines = 0;
							// intLines is the number of output columns; it stays 0 when
							// strFileName is neither "mt" nor "ln".
							if ("mt".Equals(strFileName))
							{
								intLines = dvw.Count;
							}
							else if ("ln".Equals(strFileName))
							{
								// For line sources each matching row's value is a line id, and
								// every coordinate row of that line adds one column.
								int intLineCount = dvw.Count;
								string[] strLineId = new string[intLineCount];
								using (DataSet dsLine = ResultComponent.GetLineSource())
								{
									using (DataTable dtbl = dsLine.Tables["ls_coordinates"])
									{
										for (int i = 0; i < intLineCount; i++)
										{
											strLineId[i] = dvw[i]["value"].ToString();
											DataRow[] drw = dtbl.Select("line_id = " + strLineId[i], "");
											intLines += drw.Length;
										}
									}
								}
							}
							// With no columns, neither the header nor any data rows are written.
							if (intLines > 0)
							{
								// The header holds the column count followed by intLines-1 empty
								// fields, so it has as many fields as each data row; for example 3
								// columns and rates 80 and 100 give "3,,", then "80,80,80" and
								// "100,100,100".
								StringBuilder strLineText = new StringBuilder();
								for (int i = 0; i < intLines - 1; i++)
								{
									strLineText.Append(",");
								}
								swLogFileOut.WriteLine(intLines.ToString() + strLineText.ToString());
								StringBuilder[] strLogFileOut = new StringBuilder[intStmCount];
								for (int j = 0; j < intStmCount; j++)
								{
									strLogFileOut[j] = new StringBuilder(intRunningRate[j].ToString());
									for (int k = 1; k < intLines; k++)
									{
										strLogFileOut[j].Append(",");
										strLogFileOut[j].Append(intRunningRate[j].ToString());
									}
									swLogFileOut.WriteLine(strLogFileOut[j].ToString());
								}
							}
						}
					}
				}
			}
			catch
			{
				throw;
			}
		}

		public static void MakeLtmPattern(int intCaseId, int intLtmCount, int intLtmId, int intEverySourceId, string strSourceName, string strFileName)
		{
            // Date parts of each long-term meteorology row, indexed in step with the first
            // intLtmCount rows of ltm_data.
            DateTime[] dat;       // 気象の日付
            int[] intMonth;     // 気象の月
			int[] intDay;		// 気象の日
			DayOfWeek[] enuDayOfWeek;	// 気象の曜日
			int[] intHour;		// 気象の時刻

			string strLogFileName;
			StreamWriter swLogFileOut;
			strLogFileName = "pattern_" + strFileName + ".in.csv";
			// The writer is opened before the try so the finally block can dispose it whether or
			// not an exception is thrown.
			swLogFileOut = new StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), strLogFileName), false, Encoding.Default);

			try
			{
				dat = new DateTime[intLtmCount];
                intMonth = new int[intLtmCount];
				intDay = new int[intLtmCount];
				enuDayOfWeek = new DayOfWeek[intLtmCount];
				intHour = new int[intLtmCount];

				using (DataSet ds = ResultComponent.GetLTMeteorology(intLtmId, true))
				{
					using (DataView dvw = new DataView(ds.Tables["ltm_data"]))
					{
						for (int i = 0; i < intLtmCount; i++)
						{
							dat[i] = Convert.ToDateTime(dvw[i]["date"]);
                            intMonth[i] = dat[i].Month;
							intDay[i] = dat[i].Day;
							enuDayOfWeek[i] = dat[i].DayOfWeek;
							// The stored hour is 1-based: hour h later reads slot h-1 of the 24
							// hourly rates.
							intHour[i] = Convert.ToInt32(dvw[i]["hour"]);
						}
					}
				}
				int intSources = 0;
				int intLines = 0;
				int[] intLineCount;
				string[] strLineId;
				string[] strSourceId;
				// A value below 1 selects every source named by strSourceName in the case's
				// s_parameter; otherwise only the single point or line with that id is written.
				if (intEverySourceId < 1)
				{
					using (DataSet ds = ResultComponent.GetSimulation(intCaseId))
					{
						using (DataView dvw = new DataView(ds.Tables["s_parameter"]))
						{
							dvw.RowFilter = "item = " + strSourceName;
							intSources = dvw.Count;
							intLineCount = new int[intSources];
							strLineId = new string[intSources];
							strSourceId = new string[intSources];
							// A point source gives exactly one column, so intLineCount[i] is 1.
							if ("mt".Equals(strFileName))
							{
								for (int i = 0; i < intSources; i++)
								{
									strSourceId[i] = dvw[i]["value"].ToString();
									intLineCount[i] = 1;
									intLines++;
								}
							}
							else if ("ln".Equals(strFileName))
							{
								// A line gives as many columns as it has ls_coordinates rows.
								using (DataSet dsLine = ResultComponent.GetLineSource())
								{
									using (DataTable dtbl = dsLine.Tables["ls_coordinates"])
									{
										for (int i = 0; i < intSources; i++)
										{
											strLineId[i] = dvw[i]["value"].ToString();
											DataRow[] drw = dtbl.Select("line_id = " + strLineId[i], "");
											intLineCount[i] = drw.Length;
											intLines += intLineCount[i];
										}
									}
								}
							}
						}
					}
				}
				else
				{
					intSources = 1;
					intLineCount = new int[intSources];
					strLineId = new string[intSources];
					strSourceId = new string[intSources];
					if ("mt".Equals(strFileName))
					{
						strSourceId[0] = intEverySourceId.ToString();
						intLineCount[0] = 1;
						intLines = 1;
					}
					else if ("ln".Equals(strFileName))
					{
						using (DataSet dsLine = ResultComponent.GetLineSource())
						{
							using (DataTable dtbl = dsLine.Tables["ls_coordinates"])
							{
								strLineId[0] = intEverySourceId.ToString();
								DataRow[] drw = dtbl.Select("line_id = " + strLineId[0], "");
								intLineCount[0] = drw.Length;
								intLines = intLineCount[0];
							}
						}
					}
				}
				// The header is the column count then intLines-1 empty fields; with zero columns
				// the string stays null, concatenation treats it as empty, and the header is just
				// "0".
				string strSourceName2 = null;
				for (int i = 0; i < intLines - 1; i++)
				{
					strSourceName2 += ",";
				}
				swLogFileOut.WriteLine(intLines.ToString() + strSourceName2);

				// Per source, strRate slot 0 holds the rate used on holidays and flagged weekdays
				// and slots 1 to 12 the rate for each month, each as 24 hourly strings; strHoliday
				// holds up to 366 holiday date strings.
				int[] intPtrn = new int[intSources];
				int[] intRatedCount = new int[intSources];
				string[,,] strRate = new string[intSources, 13, 24];
				bool[] bolHoliday = new bool[intSources];
				bool[,] bolWeek = new bool[intSources, 7];
				int[] intHoliday = new int[intSources];
				string[,] strHoliday = new string[intSources, 366];

				for (int i = 0; i < intSources; i++)
				{
					if ("mt".Equals(strFileName))
					{
						// intPtrn is the point or line id used to find this source's pattern_id
						// for the case.
						intPtrn[i] = int.Parse(strSourceId[i]);
					}
					else if ("ln".Equals(strFileName))
					{
						intPtrn[i] = int.Parse(strLineId[i]);
					}
					// Only element i of this array is filled and read in each pass.
					int[] intPtrnId = new int[intSources];
					if ("mt".Equals(strFileName))
					{
						using (DataSet dsPointSource = ResultComponent.GetPointSource())
						{
							using (DataView dvw = new DataView(dsPointSource.Tables["ps_detail"]))
							{
								dvw.RowFilter = "point_id = " + intPtrn[i] + " and case_id = " + intCaseId;
								// The first detail row matching the source and case supplies the
								// running pattern id.
								intPtrnId[i] = Convert.ToInt32(dvw[0]["pattern_id"]);
							}
						}
					}
					if ("ln".Equals(strFileName))
					{
						using (DataSet dsLineSource = ResultComponent.GetLineSource())
						{
							using (DataView dvw = new DataView(dsLineSource.Tables["ls_detail"]))
							{
								dvw.RowFilter = "line_id = " + intPtrn[i] + " and case_id = " + intCaseId;
								intPtrnId[i] = Convert.ToInt32(dvw[0]["pattern_id"]);
							}
						}
					}
					using (DataSet ds = ResultComponent.GetRunningPattern(intPtrnId[i]))
					{
						using (DataView dvw = new DataView(ds.Tables["running_pattern"]))
						{
							bolHoliday[i] = bool.Parse(dvw[0]["holiday_f"].ToString());
							// Columns 3 to 9 of the first running_pattern row are the weekday
							// flags, index 0 for Monday through 6 for Sunday, matching the
							// comparisons made while writing rows.
							for (int j = 0; j < 7; j++)
							{
								bolWeek[i, j] = bool.Parse(dvw[0][j + 3].ToString());
							}
						}
						using (DataView dvw = new DataView(ds.Tables["running_rate"]))
						{
							intRatedCount[i] = dvw.Count;
							int intRecord = 0;
							// With fewer than 13 rate rows, slot 0 is filled with zeros and the
							// rows are stored from slot 1, so 12 rows fill months 1 to 12 and
							// holidays get rate 0; with 13 rows the first row becomes slot 0.
							if (intRatedCount[i] < 13)
							{
								intRecord = 1;
								for (int j = 0; j < 24; j++)
								{
									strRate[i, 0, j] = "0";
								}
							}
							string[] strRatedLine = new string[intRatedCount[i] + intRecord];
							for (int j = 0; j < intRatedCount[i]; j++)
							{
								strRatedLine[j + intRecord] = dvw[j]["rate"].ToString();
								// Each rate is a comma-separated string; only its first 24 values
								// are kept, one per hour, so it must hold at least 24.
								string[] strRate1 = strRatedLine[j + intRecord].Trim().Split(',');
								for (int k = 0; k < 24; k++)
								{
									strRate[i, j + intRecord, k] = strRate1[k];
								}
							}
						}
						using (DataView dvw = new DataView(ds.Tables["holiday"]))
						{
							intHoliday[i] = dvw.Count;
							for (int j = 0; j < intHoliday[i]; j++)
							{
								// Dates are kept as text; the holiday comparison reads characters
								// 0-1 as the month and 3-4 as the day.
								strHoliday[i, j] = dvw[j]["date"].ToString();
							}
						}
					}
				}
                // One output line per long-term meteorology row, with intLineCount[j] equal
                // columns for each source j in turn.
                StringBuilder[] strLogFileOut = new StringBuilder[intLtmCount];
				for (int i = 0; i < intLtmCount; i++)
				{
					strLogFileOut[i] = new StringBuilder("");
					for (int j = 0; j < intSources; j++)
					{
						for (int k = 0; k < intLineCount[j]; k++)
						{
							// A comma goes before every column except the first one of the line.
							if (k != 0 || j != 0)
							{
								strLogFileOut[i].Append(",");
							}
							// Only sources with the holiday flag set check holiday dates and
							// weekday flags; other sources always use the month's rate.
							if (bolHoliday[j])
							{
								bool blAns = false;
								for (int l = 0; l < intHoliday[j]; l++)
								{
                                    // The month and day are written as two digits so they can be
                                    // compared with the text of the stored holiday date.
                                    if (intMonth[i].ToString("00").Equals(strHoliday[j, l].Substring(0, 2)) && intDay[i].ToString("00").Equals(strHoliday[j, l].Substring(3, 2)))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
								}

								if (!blAns)
								{
                                    // A flagged weekday also uses slot 0, the same rate as a
                                    // holiday.
                                    if (bolWeek[j, 0] && enuDayOfWeek[i].Equals(DayOfWeek.Monday))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
                                    if (bolWeek[j, 1] && enuDayOfWeek[i].Equals(DayOfWeek.Tuesday))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
                                    if (bolWeek[j, 2] && enuDayOfWeek[i].Equals(DayOfWeek.Wednesday))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
                                    if (bolWeek[j, 3] && enuDayOfWeek[i].Equals(DayOfWeek.Thursday))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
                                    if (bolWeek[j, 4] && enuDayOfWeek[i].Equals(DayOfWeek.Friday))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
                                    if (bolWeek[j, 5] && enuDayOfWeek[i].Equals(DayOfWeek.Saturday))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
                                    if (bolWeek[j, 6] && enuDayOfWeek[i].Equals(DayOfWeek.Sunday))
									{
										strLogFileOut[i].Append(strRate[j, 0, intHour[i] - 1]);
										blAns = true;
									}
								}
								// Neither a holiday nor a flagged weekday, so the month's row is
								// used; for example hour 14 in month 8 reads strRate[j, 8, 13].
								if (!blAns)
								{
                                    strLogFileOut[i].Append(strRate[j, dat[i].Month, intHour[i] - 1]);
								}
							}
							else
							{
                                strLogFileOut[i].Append(strRate[j, dat[i].Month, intHour[i] - 1]);
							}
						}
					}
					swLogFileOut.WriteLine(strLogFileOut[i].ToString());
				}
			}
			catch (Exception)
			{
                throw;                
			}
			finally
			{
				swLogFileOut.Dispose();
			}
		}
	}
}
