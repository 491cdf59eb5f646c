/*
 * Moves long-term and short-term meteorological data between the database and files. The export
 * methods load the rows for one ID into a DataSet. They then ask for a path and write either an
 * EXCEL workbook through OfficeOpenXml or Shift_JIS CSV text. The two import methods build rows in
 * DataSet tables that start empty but carry the database schema. InsertLTMData1 reads a two-sheet
 * user workbook and checks it cell by cell, marking each bad cell in a temporary copy that is
 * saved to the result folder. InsertLTMData2 maps the header rows of downloaded CSV files to
 * column positions and merges their timed lines. Both hand the staged rows, keyed with LTM_ID -1,
 * to forms.
 */
using Microsoft.VisualBasic.FileIO;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
	/// <summary>
	/// Every member is static and no field exists, so nothing is shared between calls; each method
	/// that reads or writes the database opens and disposes its own instance from
	/// Common.GetDbInstance.
	/// </summary>
	public class MetComponent
	{
		/// <summary>
		/// 指定した気象に含まれる風、気温、日照時間、日射量の各データを出力（EXCEL、CSV 形式対応）
		/// </summary>
		/// <param name="metName">気象データ名</param>
		public static void OutputLTMetData(int metID, string metName)
		{
			// The code below reads tables named LT_METEOROLOGY, LTM_CLASS and LTM_DATA from this
			// DataSet, so after each Merge the three query results must sit under those table
			// names.
			DataSet data = new DataSet();
			using (IDatabase db = Common.GetDbInstance())
			{
				String qry;

				// metID is an int, so string.Format places it into the SQL as a plain number.
				qry = "SELECT * FROM LT_METEOROLOGY WHERE LTM_ID = {0}";
				DataSet tmpData = db.SelectData(string.Format(qry, metID), "Table");
				data.Merge(tmpData);

				// The inline UNION of IDs 1 to 4, left-joined to LTM_CLASS, always yields four
				// rows in slot order even when fewer classes are stored; a missing slot comes back
				// with null START_DATE and START_HOUR, which the writers below turn into the
				// 9999/99/99 date and the 99 hour placeholders.
				qry = "SELECT a.ID, b.START_DATE, b.START_HOUR FROM (SELECT 1 ID UNION SELECT 2 ID UNION SELECT 3 ID UNION SELECT 4 ID) a LEFT OUTER JOIN LTM_CLASS b ON a.ID = b.CLASS_ID AND b.LTM_ID = {0} ORDER BY a.ID;";
				tmpData = db.SelectData(string.Format(qry, metID), "Table");
				data.Merge(tmpData);

				// Sorting by DATE and then HOUR makes both output formats list the records in time
				// order.
				qry = "SELECT * FROM LTM_DATA WHERE LTM_ID = {0} ORDER BY DATE, HOUR;";
				tmpData = db.SelectData(string.Format(qry, metID), "Table");
				data.Merge(tmpData);
			}

			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				// 保存ダイアログの初期フォルダをPersonalに指定
				saveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				// The metName given here becomes the default file name, so it also becomes the
				// stem of both CSV names derived below.
				saveDialog.FileName = metName;
				// ファイルの種類を設定
				saveDialog.Filter = "EXCELファイル(*.xlsx)|*.xlsx|CSVファイル(*.csv)|*.csv";
				// ダイアログを表示するときに、
				// 現在のディレクトリを復元するようにする
				saveDialog.Title = string.Format("保存先のファイルを選択してください（{0}）。", metName);
				// The built-in overwrite prompt is switched off just below because the CSV branch
				// never writes the chosen file itself; each branch checks for existing targets and
				// asks on its own.
				saveDialog.RestoreDirectory = true;
				// ダイアログを表示する
				saveDialog.OverwritePrompt = false;
				if (saveDialog.ShowDialog() == DialogResult.OK)
				{
					// The extension is lowercased, so "MET.CSV" matches ".csv"; any extension
					// other than .csv or .xlsx matches no case and nothing is written.
					string extension = Path.GetExtension(saveDialog.FileName).ToLower();
					switch (extension)
					{
						// Two files are written next to the chosen path, and the chosen file is
						// not created: picking met.csv yields met_期間帯・時間帯.csv and met_気象データ.csv in
						// the same folder.
						case ".csv":
							{
								// sps holds the two full paths in a fixed order: index 0 is the
								// period/hour file and index 1 is the data file. The writing code
								// below relies on that order.
								var sps = new List<string>();
								var msg = "";
								var splits = Path.GetFileNameWithoutExtension(saveDialog.FileName);
								var path = Path.Combine(Path.GetDirectoryName(saveDialog.FileName), string.Format("{0}_期間帯・時間帯.csv", splits));

								var file = new FileInfo(path);
								sps.Add(file.FullName);

								if (file.Exists)
								{
									// msg gets one line for each target that already exists, so a
									// single confirmation covers both files.
									msg = string.Format("保存先には既に”{0}”という名前のファイルが存在します。\r\n", path);
								}

								path = Path.Combine(Path.GetDirectoryName(saveDialog.FileName), string.Format("{0}_気象データ.csv", splits));

								file = new FileInfo(path);
								sps.Add(file.FullName);

								if (file.Exists)
								{
									if(msg.Length == 0)
									{ 
										msg = string.Format("保存先には既に”{0}”という名前のファイルが存在します。\r\n", path);
									}
									else
									{ 
										msg = string.Format("{0}保存先には既に”{1}”という名前のファイルが存在します。\r\n", msg, path);
									}
								}

								// The question is asked only when at least one target exists;
								// Cancel returns before any file is deleted or written.
								if(0 < msg.Length)
								{
									msg += "上書きしてもよろしいですか？";
									DialogResult result = MessageBox.Show(msg, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
									if (result == DialogResult.Cancel)
									{
										return;
									}
								}

								// One try covers both files, so if the second write fails the
								// first file has already been replaced on disk.
								try
								{
									// 指定したファイルパスにてインスタンスを生成
									FileInfo info = new FileInfo(sps[0]);

									if (info.Exists)
									{
										// After Delete a fresh FileInfo is created so that its
										// cached Exists state matches the disk; the writer below
										// also opens with append set to false.
										info.Delete();
										info = new FileInfo(sps[0]);
									}

									// Code page 932 is Shift_JIS, so that encoding must be
									// available on the running platform or GetEncoding throws and
									// the catch below reports it.
									using (StreamWriter wtr = new StreamWriter(info.FullName, false, Encoding.GetEncoding(932)))
									{
										var chours = new List<int>();
										foreach (DataRow row in data.Tables["LTM_CLASS"].Rows)
										{
											// An empty START_DATE, which is what a null from the
											// left join prints as, writes the placeholder line; a
											// non-empty value that DateTime.TryParse rejects
											// writes no line for that slot.
											if(0 < row["START_DATE"].ToString().Trim().Length)
											{ 
												if(DateTime.TryParse(row["START_DATE"].ToString(), out DateTime classdt))
												{ 
													wtr.WriteLine("{0}, {1}, {2}", classdt.Year, classdt.Month, classdt.Day);
												}
											}
											else
                                            {
												wtr.WriteLine( "9999, 99, 99" );
											}

											// A missing hour becomes 99; a non-empty value that
											// int.TryParse rejects adds nothing to chours.
											if (0 < row["START_HOUR"].ToString().Trim().Length)
											{
												if (int.TryParse(row["START_HOUR"].ToString(), out int classHour))
												{
													chours.Add(classHour);
												}
											}
											else
                                            {
												chours.Add(99);
                                            }
										}

										foreach(int i in chours)
										{
											// A stored hour of 0 is also written as 99.
											// InsertLTMData1 stores 0 for classes that have a date
											// but no hour, so both cases export as the same
											// placeholder.
											wtr.WriteLine("{0},,", i == 0 ? 99 : i);
										}
									}

									info = new FileInfo(sps[1]);

									if (info.Exists)
									{
										info.Delete();
										info = new FileInfo(sps[1]);
									}

									using (StreamWriter wtr = new StreamWriter(info.FullName, false, Encoding.GetEncoding(932)))
									{
										// The header line holds longitude and latitude converted
										// by Datum.DMM2DEG, then the anemometer height, padded
										// with empty fields to the nine columns of a data line. If
										// metID matched no row, Rows[0] throws and the catch
										// reports it.
										var meteor = data.Tables["LT_METEOROLOGY"];
										wtr.WriteLine("{0},{1},{2},,,,,,", Datum.DMM2DEG(meteor.Rows[0]["LONGITUDE"].ToString()), Datum.DMM2DEG(meteor.Rows[0]["LATITUDE"].ToString()), meteor.Rows[0]["ANEMOMETER_HEIGHT"].ToString());
										// The second line gives the number of LTM_DATA rows; the
										// records follow it.
										wtr.WriteLine("{0},,,,,,,,", data.Tables["LTM_DATA"].Rows.Count);
										foreach (DataRow row in data.Tables["LTM_DATA"].Rows)
										{
											// Rows whose DATE does not parse are not written.
											if (DateTime.TryParse(row["DATE"].ToString(), out DateTime dt))
                                            { 
												// There are nine columns: year, month, day, hour,
												// wind direction, wind speed, temperature, sunshine
												// and solar radiation. This is the same column order
												// that InsertLTMData1 validates in columns 1 to 9 of
												// its data sheet.
												wtr.WriteLine("{0},{1},{2},{3},{4},{5},{6},{7},{8}", dt.Year, dt.Month, dt.Day, row["HOUR"].ToString(), row["WIND_DIRECTION"].ToString(), row["WIND_SPEED"].ToString(), row["TEMPERATURE"].ToString(), row["SUNSHINE"].ToString(), row["SOLAR_RADIATION"].ToString());
                                            }
										}
									}

									MessageBox.Show(string.Format("{0}\r\n{1}\r\n長期気象データを出力しました。", sps[0], sps[1]), "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								catch (Exception ex)
								{
									MessageBox.Show(string.Format("エラーが発生しました。\r\n気象データを出力できませんでした。\r\n\r\n{0}", ex.Message), "エラー",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								break;
							}
						// The workbook branch writes a single file at the chosen path. It asks its
						// own overwrite question because the dialog's prompt is off.
						case ".xlsx":
							{
								// 指定したファイルパスにてインスタンスを生成
								FileInfo info = new FileInfo(saveDialog.FileName);

								if (info.Exists)
								{
									string msg = string.Format("保存先には既に”{0}”という名前のファイルが存在します。\r\n上書きしてもよろしいですか？。", info.FullName);
									DialogResult result = MessageBox.Show(msg, "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
									if (result == DialogResult.Cancel)
									{
										return;
									}
								}

								try
								{
									// The FileInfo is rebuilt so that Exists reflects the disk at
									// this point and not the check made before the question.
									info = new FileInfo(info.FullName);
									if (info.Exists)
									{
										info.Delete();
										info = new FileInfo(info.FullName);
									}

									// When the file does not exist, the package starts an empty
									// workbook, which Save writes at the end.
									using (ExcelPackage package = new ExcelPackage(info))
									{
										// 出力用に気象メニューを追加（シートの順序は、期間帯・時間帯・地点緯度/経度・風向風速計高さ・データ数・気象データ）
										ExcelWorksheet sheet = package.Workbook.Worksheets.Add("期間帯・時間帯");

										// Slot k puts its date in row k and its hour four rows
										// lower, so slot 2 gives date row 2 and hour row 6; the
										// hours occupy rows 5 to 8, as the importer expects.
										int rowNo = 1;
										foreach (DataRow row in data.Tables["LTM_CLASS"].Rows)
										{
											if(0 < row["START_DATE"].ToString().Trim().Length)
											{ 
												if (DateTime.TryParse(row["START_DATE"].ToString(), out DateTime classdt))
												{
													sheet.Cells[rowNo, 1].Value = classdt.Year;
													sheet.Cells[rowNo, 2].Value = classdt.Month;
													sheet.Cells[rowNo, 3].Value = classdt.Day;
												}
											}
											else
                                            {
												sheet.Cells[rowNo, 1].Value = 9999;
												sheet.Cells[rowNo, 2].Value = 99;
												sheet.Cells[rowNo, 3].Value = 99;
											}

											if (0 < row["START_HOUR"].ToString().Trim().Length)
											{
												if (int.TryParse(row["START_HOUR"].ToString(), out int classHour))
												{
													// As in the CSV branch, a stored hour of 0 is
													// exported as the 99 placeholder.
													sheet.Cells[rowNo + 4, 1].Value = classHour == 0 ? 99 : classHour;
												}
											}
											else
                                            {
												sheet.Cells[rowNo + 4, 1].Value = 99;
											}

											rowNo++;
                                        }

										// The second sheet matches the data CSV: row 1 holds
										// longitude, latitude and height, row 2 the record count,
										// and the records start at row 3.
										sheet = package.Workbook.Worksheets.Add("気象データ");
										var meteor = data.Tables["LT_METEOROLOGY"];

										sheet.Cells[1, 1].Value = Datum.DMM2DEG(meteor.Rows[0]["LONGITUDE"].ToString());
										sheet.Cells[1, 2].Value = Datum.DMM2DEG(meteor.Rows[0]["LATITUDE"].ToString());
										// Height is written as a decimal so the cell is numeric; a
										// DBNull here makes Convert throw, and the whole export
										// ends in the catch.
										sheet.Cells[1, 3].Value = Convert.ToDecimal(meteor.Rows[0]["ANEMOMETER_HEIGHT"]);
										sheet.Cells[2, 1].Value = data.Tables["LTM_DATA"].Rows.Count;

										rowNo = 3;
										foreach (DataRow row in data.Tables["LTM_DATA"].Rows)
                                        {
											if (DateTime.TryParse(row["DATE"].ToString(), out DateTime dt))
                                            { 
												sheet.Cells[rowNo, 1].Value = dt.Year;
												sheet.Cells[rowNo, 2].Value = dt.Month;
												sheet.Cells[rowNo, 3].Value = dt.Day;
												// Values are converted so the cells hold numbers
												// rather than text; any value that does not convert
												// throws and stops the whole workbook, which is then
												// never saved.
												sheet.Cells[rowNo, 4].Value = Convert.ToInt32(row["HOUR"].ToString());
												sheet.Cells[rowNo, 5].Value = Convert.ToInt32(row["WIND_DIRECTION"].ToString());
												sheet.Cells[rowNo, 6].Value = Convert.ToDouble(row["WIND_SPEED"].ToString());
												sheet.Cells[rowNo, 7].Value = Convert.ToDouble(row["TEMPERATURE"].ToString());
												sheet.Cells[rowNo, 8].Value = Convert.ToDouble(row["SUNSHINE"].ToString());
												var sol = row["SOLAR_RADIATION"].ToString().Trim();
												// The text "-1" is kept as the integer -1, the
												// missing-value marker for solar radiation used by
												// both importers; any other value is written as a
												// double.
												sheet.Cells[rowNo, 9].Value = sol == "-1" ? -1 : Convert.ToDouble(sol);
											}
											// rowNo advances even when DATE fails to parse, so
											// such a record leaves an empty row in the sheet,
											// whereas the CSV branch simply omits the line.
											rowNo++;
											
										}

										// EXCELファイルへ出力
										package.Save();
									}

									MessageBox.Show(string.Format("{0}\r\n長期気象データを出力しました。", info.FullName), "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								catch (Exception ex)
								{
									MessageBox.Show(string.Format("エラーが発生しました。\r\n気象データを出力できませんでした。\r\n\r\n{0}", ex.Message), "エラー",
										MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								break;
							}
					}
				}
			}
		}

		/// <summary>
		/// ユーザー気象ファイルのスプレッドシートのデータを処理
		/// </summary>
		/// <param name="metName"></param>
		public static void InsertLTMData1(string metName)
		{
			// The user workbook is validated sheet by sheet. Any error writes the marked copy and
			// returns without passing anything on. When every cell passes, one LT_METEOROLOGY row
			// and the class and data rows go to LongMeteorologyUserForm with 3.
			using (IDatabase db = Common.GetDbInstance())
			{
				// LIMIT 0 returns no rows but does return each table's columns, so NewRow below
				// builds rows with the right schema. The code later looks the tables up by these
				// keys.
				Dictionary<string, string> DB = new Dictionary<string, string>();
				DB.Add("LT_METEOROLOGY", "SELECT * FROM LT_METEOROLOGY LIMIT 0;");
				DB.Add("LTM_CLASS", "SELECT * FROM LTM_CLASS LIMIT 0;");
				DB.Add("LTM_DATA", "SELECT * FROM LTM_DATA LIMIT 0;");
				DataSet dts = db.SelectData(DB, null);

				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					dialog.InitialDirectory = Environment.SpecialFolder.Personal.ToString();
					// ファイルの種類を指定する
					dialog.Filter = "EXCELファイル(*.xlsx;*.xlsm)|*.xlsx;*.xlsm";
					dialog.Title = "ユーザ気象ファイルを選択してください。";

					// ダイアログを表示する
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						FileInfo info = new FileInfo(dialog.FileName);

						if (!info.Exists)
						{
							MessageBox.Show("指定されたファイルが見つかりません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						// The comparison is case-sensitive, so ".xlsx" and ".xlsm" pass but
						// ".XLSX" is rejected.
						if(info.Extension != ".xlsx" && info.Extension != ".xlsm")
                        {
							MessageBox.Show("指定されたファイルはExcelブックではありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
                        }

						// Errors are marked in a copy, so the chosen workbook is never modified.
						// GetTempFileName creates an empty file, and CopyTo with overwrite set to
						// true replaces it with the source.
						FileInfo errorFile = new FileInfo(Path.GetTempFileName());
						info.CopyTo(errorFile.FullName, true);

						// package is only read, and errors receives comments and fills. Because
						// errors is a copy of the same file, the same sheet positions and cell
						// addresses line up in both.
						using (ExcelPackage package = new ExcelPackage(info))
						using (ExcelPackage errors = new ExcelPackage(errorFile))
						{
							// エラー発生件数（エラーがあった場合は読み込みを行わない）
							int errcount = 0;
							// err is the failure flag for one cell and is reset before each check;
							// rowErr records whether any cell of the current row failed, so a row
							// adds at most one to errcount.
							bool rowErr = false;
							bool err = false;
							var errMsg = "";

							// 入力シートが空白（シート数が満たない場合）の場合、処理を終了
							if (package.Workbook.Worksheets.Count < 2)
							{
								MessageBox.Show("EXCEL形式のユーザ気象データファイルには、\r\n「期間隊・時間帯」と「気象データ」の（名称は任意）\r\n2つのシートが含まれている必要があります。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							List<DateTime> daytimes = new List<DateTime>();
							List<int> classHours = new List<int>();

							// 「期間隊・開始時間帯」が設定されているシートを処理
							ExcelWorksheet term = package.Workbook.Worksheets[1];
							ExcelWorksheet errTerm = errors.Workbook.Worksheets[1];
							// Rows 1 to 4 are the four period slots, and columns 1 to 3 hold year,
							// month and day.
							for (int nr = 1; nr < 5; nr++)
							{
								rowErr = false;
								int year = -1;
								int month = -1;
								int day = -1;
								for (int nc = 1; nc < 4; nc++)
								{
									err = false;
									switch (nc)
									{
										case 1:
											// The year must parse and lie in 1 to 9999; 9999 also
											// acts as the placeholder year, as in the export.
											if (!int.TryParse(term.Cells[nr, nc].Text, out year))
                                            {
												errTerm.Cells[nr, nc].AddComment("期間帯の年は整数形式で入力してください。", "GARVOLIX-LIS");
												err = true;
                                            }
											else if (year < 1 || 9999 < year)
                                            {
												errTerm.Cells[nr, nc].AddComment("年は、1～9999の範囲で設定してください。", "GARVOLIX-LIS");
												err = true;
											}
											break;
										case 2:
											if (!int.TryParse(term.Cells[nr, nc].Text, out month))
                                            {
												errTerm.Cells[nr, nc].AddComment("期間帯の月は整数形式で入力してください。", "GARVOLIX-LIS");
												err = true;
											}
											else if(month != 99)
                                            {
												if (month < 1 || 12 < month)
                                                {
													errTerm.Cells[nr, nc].AddComment("月は、1～12の範囲で設定してください。", "GARVOLIX-LIS");
													err = true;
												}
											}
											break;
										case 3:
											if (!int.TryParse(term.Cells[nr, nc].Text, out day))
                                            {
												errTerm.Cells[nr, nc].AddComment("期間帯の日は整数形式で入力してください。", "GARVOLIX-LIS");
												err = true;
											}
											else if (!rowErr)
                                            {
												// This check runs only if year and month passed,
												// because a bad month would throw in new DateTime.
												// The last day of the month is found as the first of
												// next month minus one day; for example, 2024-02
												// gives 29. Days below 1 are rejected here as
												// well.
												if (year == 9999 || month == 99 || day == 99)
													continue;

												// Reaching this point means no part of the date is a
												// placeholder. For 2023-04, cal is 2023-04-01 and
												// cal2 is 2023-04-30, so en is 30 and day 31 is
												// rejected.
												DateTime cal = new DateTime(year, month, 1);
												DateTime cal2 = cal.AddMonths(1);
												cal2 = cal2.AddDays(-1);
												int en = cal2.Day;
												if (day < 1 || en < day)
												{
													errMsg = string.Format("{0}年{1}月の日付は1～{2}の範囲で設定してください。", year, month, en);
													errTerm.Cells[nr, nc].AddComment(errMsg, "GARVOLIX-LIS");
													err = true;
												}
											}
											break;
									}

									if (err)
									{
										SetErrorColor(errTerm, nr, nc);
										rowErr = true;
									}
								}

								// A failed slot counts once however many of its cells failed. A
								// passing slot with any placeholder part is dropped, so daytimes
								// keeps only real dates in slot order.
								if (rowErr)
								{
									errcount += 1;
								}
								else
								{
									if(year != 9999 && month != 99 && day != 99)
                                    {
										daytimes.Add(new DateTime(year, month, day));
									}
								}
							}

							// At least one real period date is required; when there are several,
							// each must be strictly later than the one before it.
							switch (daytimes.Count)
							{
								case 0:
									errTerm.Cells[1, 1].AddComment("期間帯が設定されていません", "GARVOLIX-LIS");
									errcount += 1;
									break;
								case 1:
									break;
								default:
									for (int i = 1; i < daytimes.Count; i++)
									{
										if (daytimes[i] < daytimes[i - 1])
										{
											// i starts at 1, so the message names slots i and i +
											// 1 counted from one: if daytimes[1] is earlier than
											// daytimes[0], it reports 第1 and 第2.
											errMsg = string.Format("第{0}期間帯と第{1}期間帯の日付が逆転しています。", i, i + 1);
											errTerm.Cells[i + 5, 1].AddComment(errMsg, "GARVOLIX-LIS");
											SetErrorColor(errTerm, i + 5, 1);
											errcount += 1;
										}
										else if (daytimes[i] == daytimes[i - 1])
										{
											errMsg = string.Format("第{0}期間帯と第{1}期間帯の日付が同じです。", i, i + 1);
											errTerm.Cells[i + 5, 1].AddComment(errMsg, "GARVOLIX-LIS");
											SetErrorColor(errTerm, i + 5, 1);
											errcount += 1;
										}
									}
									break;
							}


							// 「時間帯」が設定されているシートを処理
							for (int nr = 5; nr < 9; nr++)
							{
								rowErr = false;
								int time = -1;
								if (!int.TryParse(term.Cells[nr, 1].Text, out time))
								{
									errTerm.Cells[nr, 1].AddComment("時刻は整数形式で入力してください。", "GARVOLIX-LIS");
									rowErr = true;
								}
								else if (time != 99)
								{
									if (time < 1 || 24 < time)
									{
										errTerm.Cells[nr, 1].AddComment("時刻は1～24の範囲で設定してください。", "GARVOLIX-LIS");
										rowErr = true;
									}
								}

								if (rowErr)
								{
									SetErrorColor(errTerm, nr, 1);
									errcount += 1;
								}
								else
								{
									// Placeholder hours are dropped, so classHours keeps only real
									// hours in slot order.
									if (time != 99)
									{
										classHours.Add(time);
									}
								}
							}

							// At least one hour is required. The rule that the first hour must be
							// 1 is applied only when exactly one hour is given; with several
							// hours, each only has to be strictly greater than the one before.
							switch (classHours.Count)
							{
								case 0:
									errTerm.Cells[1, 1].AddComment("時間帯が設定されていません", "GARVOLIX-LIS");
									errcount += 1;
									break;
								case 1:
									if (classHours[0] != 1)
									{
										errTerm.Cells[1, 1].AddComment("時間帯の開始時刻は1である必要があります。", "GARVOLIX-LIS");
										SetErrorColor(errTerm, 1, 1);
										errcount += 1;
									}
									break;
								default:
									for (int i = 1; i < classHours.Count; i++)
									{
										if (classHours[i] < classHours[i - 1])
										{
											errMsg = string.Format("第{0}時間帯と第{1}時間帯の時刻が逆転しています。", i, i + 1);
											// These ordering errors are marked on row i + 1 of
											// column 1; for i = 1 that is row 2.
											SetErrorColor(errTerm, i + 1, 1);
											errTerm.Cells[i + 1, 1].AddComment(errMsg, "GARVOLIX-LIS");
											errcount += 1;
										}
										else if (classHours[i] == classHours[i - 1])
										{
											errMsg = string.Format("第{0}時間帯と第{1}時間帯の時刻が同じです。", i, i + 1);
											SetErrorColor(errTerm, i + 1, 1);
											errTerm.Cells[i + 1, 1].AddComment(errMsg, "GARVOLIX-LIS");
											errcount += 1;
										}
									}
									break;
							}

							// 「期間帯」と「時間帯」の数が異なる場合の対応（長い方に合わせる必要がある）
							if (classHours.Count == daytimes.Count)
							{
								for (int i = 0; i < daytimes.Count; i++)
								{
									var dr = dts.Tables["LTM_CLASS"].NewRow();
									dr["LTM_ID"] = -1;
									dr["CLASS_ID"] = i + 1;
									dr["START_DATE"] = daytimes[i];
									dr["START_HOUR"] = classHours[i];
									dts.Tables["LTM_CLASS"].Rows.Add(dr);
								}
							}
							else if (classHours.Count < daytimes.Count)
							{
								for (int i = 0; i < classHours.Count; i++)
								{
									var dr = dts.Tables["LTM_CLASS"].NewRow();
									dr["LTM_ID"] = -1;
									dr["CLASS_ID"] = i + 1;
									dr["START_DATE"] = daytimes[i];
									dr["START_HOUR"] = classHours[i];
									dts.Tables["LTM_CLASS"].Rows.Add(dr);
								}

								// When there are more dates than hours, the extra classes get
								// START_HOUR 0, which OutputLTMetData later exports as 99.
								for (int i = classHours.Count; i < daytimes.Count; i++)
								{
									var dr = dts.Tables["LTM_CLASS"].NewRow();
									dr["LTM_ID"] = -1;
									dr["CLASS_ID"] = i + 1;
									dr["START_DATE"] = daytimes[i];
									dr["START_HOUR"] = 0;
									dts.Tables["LTM_CLASS"].Rows.Add(dr);
								}
							}
							else
							{
								for (int i = 0; i < daytimes.Count; i++)
								{
									var dr = dts.Tables["LTM_CLASS"].NewRow();
									dr["LTM_ID"] = -1;
									dr["CLASS_ID"] = i + 1;
									dr["START_DATE"] = daytimes[i];
									dr["START_HOUR"] = classHours[i];
									dts.Tables["LTM_CLASS"].Rows.Add(dr);
								}

								// When there are more hours than dates, the extra classes get an
								// empty START_DATE, which the export turns into the 9999/99/99
								// line.
								for (int i = daytimes.Count; i < classHours.Count; i++)
								{
									var dr = dts.Tables["LTM_CLASS"].NewRow();
									dr["LTM_ID"] = -1;
									dr["CLASS_ID"] = i + 1;
									dr["START_DATE"] = "";
									dr["START_HOUR"] = classHours[i];
									dts.Tables["LTM_CLASS"].Rows.Add(dr);
								}
							}

							// 「期間帯・時間帯」処理中にエラーがあるときはメッセージを出力し処理を終了
							if (0 < errcount)
							{
								// Save writes the comments and fills into the temporary copy, and
								// CreateErrorFile then copies it to the result folder. The user is
								// shown that path, not the temporary one.
								errors.Save();
								var errorFileName = CreateErrorFile(info, errorFile);

								MessageBox.Show(string.Format("期間帯・時間帯読み込み時にエラーが発生しました。\r\nエラーの内容は、\r\n{0} を\r\nご覧ください。", errorFileName), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							// 「緯度・経度」「風向風速測定高さ」「データ数」が設定されているシートを処理
							term = package.Workbook.Worksheets[2];
							errTerm = errors.Workbook.Worksheets[2];
							for (int nr = 1; nr < 4; nr++)
							{
								double val = -1;
								// Cells are read through Text, the displayed form, so the number
								// format in the workbook decides what is parsed here and what is
								// stored later.
								if (!double.TryParse(term.Cells[1, nr].Text, out val))
								{
									errTerm.Cells[1, nr].AddComment("緯度経度および風向風速計高さは少数点形式で入力してください。", "GARVOLIX-LIS");
									errTerm.Cells[1, nr].Style.Fill.PatternType = ExcelFillStyle.Solid;
									errTerm.Cells[1, nr].Style.Fill.BackgroundColor.SetColor(Color.Pink);
									errcount += 1;
								}
							}

							// dataCount sets how many sheet rows are read. A value of 0 or less
							// runs the data loop zero times, so no LTM_DATA rows are built and the
							// date-range block below is skipped.
							int dataCount = -1;
							if (!int.TryParse(term.Cells[2, 1].Text, out dataCount))
							{
                                errTerm.Cells[2, 1].AddComment("データ数は整数形式で設定してください。", "GARVOLIX-LIS");
                                errTerm.Cells[2, 1].Style.Fill.PatternType = ExcelFillStyle.Solid;
                                errTerm.Cells[2, 1].Style.Fill.BackgroundColor.SetColor(Color.Pink);
                                errcount += 1;
							}

							// 「緯度・経度」「風向風速計高さ」「データ数」処理中にエラーがあるときはメッセージを出力し処理を終了
							if (0 < errcount)
							{
								errors.Save();
								var errorFileName = CreateErrorFile(info, errorFile);

								MessageBox.Show(string.Format("緯度経度、風向風速計高さ、データ数読み込み時にエラーが発生しました。\r\nエラーの内容は、\r\n{0} を\r\nご覧ください。", errorFileName), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
								return;
							}

							// 「気象データ」が設定されているシートを処理
							for (int nr = 3; nr < dataCount + 3; nr++)
							{
								rowErr = false;

								int year = -1;
								int month = -1;
								int day = -1;
								int hour = -1;
								int wd = -1;

								// TryParse assigns its out argument even when it fails, so these
								// starting values never reach a stored row.
								decimal ws = 9999;
								decimal tem = 9999;
								decimal sunsh = 9999;
								decimal sol = -1;

								err = false;

								if (int.TryParse(term.Cells[nr, 1].Text, out year))
								{
									if (year < 1 || 9999 < year)
									{
										errTerm.Cells[nr, 1].AddComment("年（西暦）は、1～9999の範囲で設定してください。", "GARVOLIX-LIS");
										err = true;
									}
								}
								else
								{
									errTerm.Cells[nr, 1].AddComment("年（西暦）は整数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 1);
									rowErr = true;
								}

								err = false;

								if (int.TryParse(term.Cells[nr, 2].Text, out month))
								{
									if (month < 1 || 12 < month)
									{
										errTerm.Cells[nr, 2].AddComment("月は、1～12の範囲で設定してください。", "GARVOLIX-LIS");
										err = true;
									}
								}
								else
								{
									errTerm.Cells[nr, 2].AddComment("月は整数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 2);
									rowErr = true;
								}

								err = false;

								if (int.TryParse(term.Cells[nr, 3].Text, out day))
								{
									// The day is range-checked only when year and month passed,
									// because new DateTime would throw for a month such as 13.
									if (!rowErr)
									{
										DateTime cal = new DateTime(year, month, 1);
										DateTime cal2 = cal.AddMonths(1);
										cal2 = cal2.AddDays(-1);
										int en = cal2.Day;
										if (day < 1 || en < day)
										{
											errMsg = string.Format("{0}年{1}月の日付は1～{2}の範囲で設定してください。", year, month, en);
											errTerm.Cells[nr, 3].AddComment(errMsg, "GARVOLIX-LIS");
											err = true;
										}
									}
								}
								else
								{
									errTerm.Cells[nr, 3].AddComment("日は整数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 3);
									rowErr = true;
								}

								DateTime dt;
								// A row with a bad date counts one error and skips its remaining
								// columns, so only its date cells are marked.
								if (!rowErr)
								{
									dt = new DateTime(year, month, day);
								}
								else
								{
									errcount += 1;
									continue;
								}

								err = false;

								if (int.TryParse(term.Cells[nr, 4].Text, out hour))
								{
									// Hours run from 1 to 24, so 24 is valid and 0 is not.
									if (hour < 1 || 24 < hour)
									{
										errTerm.Cells[nr, 4].AddComment("時刻は、1～24の範囲で設定してください。", "GARVOLIX-LIS");
										err = true;
									}
								}
								else
								{
									errTerm.Cells[nr, 4].AddComment("時刻は整数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 4);
									rowErr = true;
								}

								err = false;

								if (int.TryParse(term.Cells[nr, 5].Text, out wd))
								{
									// Wind direction 0 to 16 matches the range that WDKan2Num
									// produces for the CSV import.
									if (wd < 0 || 16 < wd)
									{
										errTerm.Cells[nr, 5].AddComment("風向は、0（Calm）、1（北北東）～16の範囲で設定してください。", "GARVOLIX-LIS");
										err = true;
									}
								}
								else
								{
									errTerm.Cells[nr, 5].AddComment("時刻は整数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 5);
									rowErr = true;
								}

								err = false;

								if (decimal.TryParse(term.Cells[nr, 6].Text, out ws))
								{
									// Wind speed only has to be non-negative; there is no upper
									// bound, so 9999 is accepted.
									if (ws < 0)
									{
										errTerm.Cells[nr, 6].AddComment("風速に負の値は設定できません。。", "GARVOLIX-LIS");
										err = true;
									}
								}
								else
								{
									errTerm.Cells[nr, 6].AddComment("風速は実数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 6);
									rowErr = true;
								}

								err = false;

								// Temperature has no range check. InsertLTMData2 stores kelvin by
								// adding 273.15, and uses 9999 as its missing marker.
								if (!decimal.TryParse(term.Cells[nr, 7].Text, out tem))
								{
									errTerm.Cells[nr, 7].AddComment("気温[k]は実数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 7);
									rowErr = true;
								}

								err = false;

								if (decimal.TryParse(term.Cells[nr, 8].Text, out sunsh))
								{
									// Sunshine must lie in 0 to 1 unless it is 9000 or more: 0.5
									// passes, 9999 passes as missing, and both 1.2 and -0.1 are
									// rejected.
									if (sunsh < 9000 && (sunsh < 0 || 1 < sunsh))
									{
										errTerm.Cells[nr, 8].AddComment("日照時間は、0～1の範囲で設定してください\r\n（欠測は9000以上）。", "GARVOLIX-LIS");
										err = true;
									}
								}
								else
								{
									errTerm.Cells[nr, 8].AddComment("日照時間は実数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 8);
									rowErr = true;
								}

								err = false;

								if (decimal.TryParse(term.Cells[nr, 9].Text, out sol))
								{
									// Every negative value other than -1 is rejected, so -1 passes
									// as missing and -0.5 fails.
									if (sol != -1 && sol < 0)
									{
										errTerm.Cells[nr, 9].AddComment("日射量は、正の値である必要があります（欠測は-1）。", "GARVOLIX-LIS");
										err = true;
									}
								}
								else
								{
									errTerm.Cells[nr, 9].AddComment("日射量は実数形式で設定してください。", "GARVOLIX-LIS");
									err = true;
								}

								if (err)
								{
									SetErrorColor(errTerm, nr, 9);
									rowErr = true;
								}

								// A row is added only when all nine columns passed; otherwise it
								// counts as one error.
								if (!rowErr)
								{
									var dr = dts.Tables["LTM_DATA"].NewRow();
									dr["LTM_ID"] = -1;
									dr["DATE"] = dt;
									dr["HOUR"] = hour;
									dr["WIND_DIRECTION"] = wd;
									dr["WIND_SPEED"] = ws;
									dr["TEMPERATURE"] = tem;
									dr["SUNSHINE"] = sunsh;
									dr["SOLAR_RADIATION"] = sol;
									// UPDATE_DATE shifts the hour back by one, so hours 1 to 24
									// map to 00:00 to 23:00 on the same day; hour 24 on a given
									// date gives 23:00 of that date. These values feed the min and
									// max below.
									dr["UPDATE_DATE"] = new DateTime(dt.Year, dt.Month, dt.Day, hour - 1, 0, 0);
									dts.Tables["LTM_DATA"].Rows.Add(dr);
								}
								else
								{
									errcount += 1;
								}
							}

							// The meteorology row is built only when no check anywhere in the
							// workbook failed.
							if (errcount == 0)
							{
								// 地点緯度/経度の設定
								DataRow lmRow = dts.Tables["LT_METEOROLOGY"].NewRow();
								lmRow["LTM_ID"] = -1;
								lmRow["LTM_NAME"] = metName;
								lmRow["STATION_NAME"] = "";
								// Longitude and latitude are converted with Datum.DEG2DMM, the
								// counterpart of the DMM2DEG call that OutputLTMetData applies to
								// the same columns.
								lmRow["LONGITUDE"] = Datum.DEG2DMM(term.Cells[1, 1].Text);
								lmRow["LATITUDE"] = Datum.DEG2DMM(term.Cells[1, 2].Text);
								lmRow["ANEMOMETER_HEIGHT"] = term.Cells[1, 3].Text;
								if (0 < dts.Tables["LTM_DATA"].Rows.Count)
                                {
									// Min and max over UPDATE_DATE are reduced to whole dates for
									// DATE_START and DATE_END.
									var stt = Convert.ToDateTime(dts.Tables["LTM_DATA"].Compute("min(UPDATE_DATE)", ""));
									var sttt = new DateTime(stt.Year, stt.Month, stt.Day);
									lmRow["DATE_START"] = sttt;
									var end = Convert.ToDateTime(dts.Tables["LTM_DATA"].Compute("max(UPDATE_DATE)", ""));
									lmRow["DATE_END"] = new DateTime(end.Year, end.Month, end.Day);

									// daytimes is non-empty here, because an empty list added an
									// error and returned earlier. The first period must start on
									// the first data date; otherwise the method stops, and nothing
									// it built reaches the form.
									if (daytimes[0] != sttt)
									{
										MessageBox.Show(string.Format("期間帯開始日（{0}）と気象データ開始日（{1}）は一致する必要があります。", daytimes[0], sttt), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
										return;
									}

								}
								// The meteorology row is marked with source type 3, the same value
								// passed to the form below; InsertLTMData2 passes 5 instead.
								lmRow["SOURCE_TYPE"] = 3;  //for user ltm files.
								dts.Tables["LT_METEOROLOGY"].Rows.Add(lmRow);

								using (LongMeteorologyUserForm frm = new LongMeteorologyUserForm(ref dts, metName, 3))
								{
									frm.ShowDialog();
								}
							}
							else
                            {
								// EXCELファイルへ読み込んだ情報にエラー箇所をマーク
								errors.Save();
								// The data-sheet errors go to the same _error copy as the earlier
								// sections, and its path is shown to the user.
								var errorFileName = CreateErrorFile(info, errorFile);

								MessageBox.Show(string.Format("気象データ数読み込み時にエラーが発生しました。\r\nエラーの内容は、\r\n{0} を\r\nご覧ください。", errorFileName), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// CSVファイルの気象データを処理
		/// </summary>
		/// <param name="metName"></param>
		public static void InsertLTMData2(string metName, double height)
		{
			// One or more CSV files are read. For each file, the header rows are mapped to column
			// positions and every timed line is merged into LTM_DATA, keyed by LTM_ID -1, date and
			// hour. LTM_TermTime then receives the covered date range, and LongMeteorologyUserForm
			// receives the result with 5.
			using (IDatabase db = Common.GetDbInstance())
			{
				Dictionary<string, string> DB = new Dictionary<string, string>();
				DB.Add("LT_METEOROLOGY", "SELECT * FROM LT_METEOROLOGY LIMIT 0;");
				DB.Add("LTM_CLASS", "SELECT * FROM LTM_CLASS LIMIT 0;");
				DB.Add("LTM_DATA", "SELECT * FROM LTM_DATA LIMIT 0;");
				DataSet dts = db.SelectData(DB, null);

				using (OpenFileDialog dialog = new OpenFileDialog())
				{
					dialog.InitialDirectory = Environment.SpecialFolder.Personal.ToString();
					// ファイルの種類を指定する
					dialog.Filter = "CSVファイル(*.csv)|*.csv";
					dialog.Title = "気象庁からダウンロードした気象ファイルを選択してください。";
					// With several files selected, a later file finds rows that an earlier file
					// already created for the same date and hour and fills their columns, so files
					// holding different elements for the same period combine into one set of
					// records.
					dialog.Multiselect = true;

					// ダイアログを表示する
					if (dialog.ShowDialog() == DialogResult.OK)
					{
						// 地点情報
						string st_no = "";
						string st_name = "";
						// dwm collects the timestamp of every data line from all files; its
						// minimum and maximum give the range passed to LTM_TermTime.
						List<DateTime> dwm = new List<DateTime>();
						foreach (string filena in dialog.FileNames)
						{
							ArrayList list = new ArrayList();
							try
							{
								FileInfo info = new FileInfo(filena);
								if (!info.Exists)
								{
									MessageBox.Show(string.Format("指定されたファイルは存在しません\r\n{0}", filena), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
								}
								
								var ecd = CharacterCode.GetEncoding(info);

								using (TextFieldParser parser = new TextFieldParser(filena, ecd))
								{
									parser.Delimiters = new string[] { "," };
									parser.TrimWhiteSpace = true;

									// The whole file is read into list first; the header scan and
									// the data pass both walk over it.
									while (!parser.EndOfData)
									{
										string[] row = parser.ReadFields();
										list.Add(row);
									}

									// フィールド数
									int fieldCount = -1;
									List<string> header3 = new List<string>();
									List<string> header1 = new List<string>();
									List<string> header0 = new List<string>();
									int stnum = 0;
									string st_0 = "";
									string st_1 = "";

									// Lines with a single field are skipped, and the first
									// multi-field line fixes fieldCount. A line with an empty
									// first field and text in the second is a station line: the
									// first sets st_0 and later ones overwrite st_1. Other lines
									// with an empty first field are header rows. A line starting
									// 年月日時 holds the element names, and the first line of any
									// other kind ends the scan.
									foreach (string[] r in list)
									{
										if (r.Length != 1)
										{
											if (fieldCount == -1)
											{
												fieldCount = r.Length;
											}

											if (r[0].Trim().Length == 0)
											{
												if (0 < r[1].Trim().Length)
												{
													if (st_0 == "")
													{
														st_0 = r[1].Trim();
													}
													else
													{
														st_1 = r[1].Trim();
													}
													stnum++;
												}
												else
												{
													bool hW = false;
													for (int i = 1; i < fieldCount; i++)
													{
														string h = r[i].Trim();
														header0.Add(h);
														if (-1 < h.IndexOf("風向"))
														{
															hW = true;
														}
													}

													// A header row that mentions 風向 becomes header1 and
													// header0 starts over, so header0 ends up holding
													// the last header row, the one AddHeader reads for
													// column roles.
													if (hW)
													{
														header1 = header0;
														header0 = new List<string>();
													}
												}
											}
											else if (r[0].Trim() == "年月日時")
											{
												for (int i = 1; i < fieldCount; i++)
												{
													header3.Add(r[i].Trim());
												}
											}
											else
											{
												break;
											}
										}
									}

									// The station values are overwritten for each file, so with
									// several files the last file's station is used.
									st_no = st_0;
									st_name = st_1;

									//        0       1       1       1       2       2       2       3       3       3                     
									//        均質    均質    均質    均質    均質    均質    均質    均質    均質    均質     ［大村］長崎空港(KIJ) 
									//        気温1   データ  感知  品質  風向1  データ  感知  品質  風速1  データ  感知     年月日時，(m/s)，，，，
									//年月日時 (℃)，(℃)，(℃)，(情報)，(情報)，(情報)，(情報)，(情報)，(情報) 

									Dictionary<string, int> temP = new Dictionary<string, int>();
									// Each P dictionary maps a role (データ, 品質 or 均質) to the field
									// index of that element's column in a data line.
									Dictionary<string, int> wsP = new Dictionary<string, int>();
									Dictionary<string, int> wdP = new Dictionary<string, int>();
									Dictionary<string, int> sunP = new Dictionary<string, int>();
									Dictionary<string, int> solP = new Dictionary<string, int>();

									// The Q dictionaries record the 均質 value of each element per
									// timestamp.
									Dictionary<DateTime, int> temQ = new Dictionary<DateTime, int>();
									Dictionary<DateTime, int> wsQ = new Dictionary<DateTime, int>();
									Dictionary<DateTime, int> sunQ = new Dictionary<DateTime, int>();
									Dictionary<DateTime, int> solQ = new Dictionary<DateTime, int>();

									List<string> header = new List<string>();
									string h1 = "";
									for (int i = 0; i < header3.Count; i++)
									{
										if (0 < header1.Count)
										{
											// header1 and header0 are indexed by the column
											// positions of header3, so they must have at least
											// header3.Count entries. header1 is the sub-element
											// row (for example 風向 under 風速); where it is blank,
											// h1 is cleared and the element name in header3 is
											// used, so each column is grouped with its own element.
											h1 = 0 < header1[i].Trim().Length ? header1[i].Trim() : "";
										}

										// When the sub-header is blank, the element name from
										// header3 is used; any part from a parenthesis on is
										// removed, so "気温(℃)" becomes "気温".
										h1 = h1.Length == 0 ? header3[i].Trim() : h1;

										int parenthesis = h1.IndexOf("(");
										if (-1 < parenthesis)
										{
											h1 = h1.Substring(0, parenthesis);
										}

										header.Add(h1);

										// Only these five element names are mapped; columns under
										// any other name are ignored.
										switch (h1)
										{
											case "気温":
												AddHeader(header0, temP, i);
												break;
											case "風向":
												AddHeader(header0, wdP, i);
												break;
											case "風速":
												AddHeader(header0, wsP, i);
												break;
											case "日照時間":
												AddHeader(header0, sunP, i);
												break;
											case "日射量":
												AddHeader(header0, solP, i);
												break;
											default:
												break;
										}
									}

									// Distinct names let each element be handled once per data
									// line, even though it spans several columns.
									var headDistinct = header.Distinct().ToArray();

									foreach (string[] r in list)
									{
										DateTime dt;

										// Only lines whose first field parses as a DateTime are
										// treated as data; header and station lines fail to parse
										// and are skipped.
										if(DateTime.TryParse(r[0], out dt))
                                        {
											dwm.Add(dt);
											DataRow lt;
											var ddd = new DateTime(dt.Year, dt.Month, dt.Day);
											int hour;
											// A midnight timestamp becomes hour 24 of the previous
											// day: 2023-01-02 00:00 is stored as DATE 2023-01-01,
											// HOUR 24, which matches the 1 to 24 hour convention
											// of the workbook import.
											if (dt.Hour == 0)
                                            {
												hour = 24;
												ddd = ddd.AddDays(-1);
											}
											else
                                            {
												hour = dt.Hour;
                                            }
											// Rows.Find searches on the table's primary key, so
											// LTM_DATA must have one made of LTM_ID, DATE and HOUR
											// in that order; otherwise Find throws.
											var ret = dts.Tables["LTM_DATA"].Rows.Find(new object[] { -1, ddd, hour });
											if (ret == null)
                                            {
												lt = dts.Tables["LTM_DATA"].NewRow();
												lt["LTM_ID"] = -1;
												lt["DATE"] = ddd;
												lt["HOUR"] = hour;
												// A new row starts with the missing markers, 9999
												// for most columns and -1 for solar radiation, so
												// elements that no file supplies stay marked as
												// missing.
												lt["WIND_DIRECTION"] = 9999;
												lt["WIND_SPEED"] = 9999;
												lt["TEMPERATURE"] = 9999;
												lt["SUNSHINE"] = 9999;
												lt["SOLAR_RADIATION"] = -1;
											}
											else
                                            {
												lt = ret;
                                            }

											int quality = -1;
											foreach (string vsm in headDistinct)
											{
												switch (vsm)
												{
													case "気温":
														// Only quality codes 8 and 5 keep the value, and the
														// rest become the missing marker. Temperature is
														// stored in kelvin, so 20.0 ℃ becomes 293.15. An
														// empty or non-numeric quality field makes Convert
														// throw a FormatException.
														temQ[dt] = Convert.ToInt32(r[temP["均質"]]);
														quality = Convert.ToInt32(r[temP["品質"]]);
														lt["TEMPERATURE"] = (quality == 8 || quality == 5) ? Convert.ToDecimal(r[temP["データ"]]) + Convert.ToDecimal(273.15) : 9999;
														break;
													case "日照時間":
														sunQ[dt] = Convert.ToInt32(r[sunP["均質"]]);
														quality = Convert.ToInt32(r[sunP["品質"]]);
														if (quality == 8 || quality == 5)
														{
															int d = r[sunP["データ"]].Trim().Length;
															// With an accepted quality, a blank sunshine field
															// is stored as 0.
															lt["SUNSHINE"] = 0 < d ? Convert.ToDecimal(r[sunP["データ"]]) : 0.0m;
														}
														else
														{
															lt["SUNSHINE"] = 9999;
														}
														break;
													case "風速":
														wsQ[dt] = Convert.ToInt32(r[wsP["均質"]]);
														quality = Convert.ToInt32(r[wsP["品質"]]);
														lt["WIND_SPEED"] = (quality == 8 || quality == 5) ? Convert.ToDecimal(r[wsP["データ"]]) : 9999;
														break;
													case "風向":
														quality = Convert.ToInt32(r[wdP["品質"]]);
														var wde = r[wdP["データ"]];
														if (quality == 5)
														{
															// Under quality 5, trailing ")" or "）" characters
															// are removed before mapping, so "北西)" becomes "北西",
															// which maps to 14.
															wde = wde.TrimEnd(')', '）');
														}
														// WDKan2Num returns 0 for any text that is not one
														// of the sixteen names.
														lt["WIND_DIRECTION"] = (quality == 8 || quality == 5) 
															? WDKan2Num(wde) : 9999;
														break;
													case "日射量":
														solQ[dt] = Convert.ToInt32(r[solP["均質"]]);
														quality = Convert.ToInt32(r[solP["品質"]]);
														lt["SOLAR_RADIATION"] = (quality == 8 || quality == 5) ? Convert.ToDecimal(r[solP["データ"]]) : -1;
														break;
												}
											}

											// Only newly created rows are added here; a row
											// returned by Find is already in the table and was
											// updated in place.
											if(ret == null) 
											{
												dts.Tables["LTM_DATA"].Rows.Add(lt);
                                            }

                                        }
									}
								}
							}
							catch (FormatException fex)
							{
								MessageBox.Show(string.Format("{0}\r\n{1}\r\n{2}", fex.Message, fex.StackTrace, filena), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
								throw;
							}
						}

						// If no line in any file parsed as a date, dwm is empty and Min throws
						// InvalidOperationException.
						DateTime stt = dwm.Min();
						DateTime sttt = new DateTime(stt.Year, stt.Month, stt.Day);
						DateTime end = dwm.Max();
						// A final midnight timestamp belongs to the previous day, matching the
						// hour-24 shift: a last stamp of 2024-01-01 00:00 gives endd 2023-12-31.
						end = end.Hour == 0 ? end.AddHours(-1) : end;
						DateTime endd = new DateTime(end.Year, end.Month, end.Day);

						using (LTM_TermTime frm = new LTM_TermTime(sttt, endd, dts, -1))
						{
							frm.ShowDialog();
						}

						// LT_METEOROLOGY started empty and this method adds no row to it, so a row
						// must exist after LTM_TermTime closes or Rows[0] throws.
						DataRow lmRow = dts.Tables["LT_METEOROLOGY"].Rows[0];
						lmRow["LTM_NAME"] = metName;
						// A station number produces the form ［number］name; without one only the
						// name is stored.
						lmRow["STATION_NAME"] = st_no.Trim().Length > 0 ? string.Format("［{0}］{1}", st_no, st_name) : st_name;
						lmRow["ANEMOMETER_HEIGHT"] = height;

						using (LongMeteorologyUserForm frm = new LongMeteorologyUserForm(ref dts, metName, 5))
						{
							frm.ShowDialog();
						}
					}
				}
			}
		}

		/// <summary>
		/// Callers pass header0, the role row, and i is its list position. Because the header lists
		/// start at field 1 of a line, position i corresponds to field i + 1; header position 0 is
		/// stored as field 1. Add throws if one element has two columns of the same role.
		/// </summary>
		private static void AddHeader(List<string> header3, Dictionary<string, int> dic, int i)
        {
			switch (header3[i].Trim())
			{
				case "":
					dic.Add("データ", i + 1);
					break;
				case "品質情報":
					dic.Add("品質", i + 1);
					break;
				case "均質番号":
					dic.Add("均質", i + 1);
					break;
				default:
					break;
			}
		}
	

		/// <summary>
		/// EXCELファイルのセルにエラー箇所をマーク
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="nr"></param>
		/// <param name="nc"></param>
		private static void SetErrorColor(OfficeOpenXml.ExcelWorksheet sheet, int nr, int nc)
		{
			// Only the pink solid fill is set here; callers add the explanatory cell comment
			// themselves.
			sheet.Cells[nr, nc].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
			sheet.Cells[nr, nc].Style.Fill.BackgroundColor.SetColor(Color.Pink);
		}

		/// <summary>
		/// エラー記録のファイルを作成
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		private static string CreateErrorFile(FileInfo info, FileInfo errorInfo)
		{
			// The error copy is named after the source with "_error" before the extension, so
			// met.xlsx becomes met_error.xlsx in the ResultFolder setting; an earlier copy of the
			// same name is overwritten, and the path is returned for the message.
			string en = string.Format("{0}_error{1}", Path.GetFileNameWithoutExtension(info.FullName), Path.GetExtension(info.FullName));
			string ress = Path.Combine(Common.ReadSettingValue(SettingItem.ResultFolder).ToString(), en);

			errorInfo.CopyTo(ress, true);

			return ress;
		}

		/// <summary>
		/// 指定した短期気象に含まれる風、大気安定度の各データを出力（EXCEL、CSV 形式対応）
		/// </summary>
		/// <param name="metName">気象データ名</param>
		public static void OutputSTMetData(int metID, string metName)
		{
			// The short-term export reads ST_METEOROLOGY and STM_DATA for one ID and writes a
			// single file, so the dialog's own overwrite prompt is enabled.
			DataSet data = new DataSet();
			using (IDatabase db = Common.GetDbInstance())
			{
				String qry;

				qry = "SELECT * FROM ST_METEOROLOGY WHERE STM_ID = {0}";
				DataSet tmpData = db.SelectData(string.Format(qry, metID), "Table");
				data.Merge(tmpData);

				// Ordering by STM_SQ keeps the exported records in their stored sequence.
				qry = "SELECT * FROM STM_DATA WHERE STM_ID = {0} ORDER BY STM_SQ;";
				tmpData = db.SelectData(string.Format(qry, metID), "Table");
				data.Merge(tmpData);
			}

			using (SaveFileDialog saveDialog = new SaveFileDialog())
			{
				// 保存ダイアログの初期フォルダをPersonalに指定
				saveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				saveDialog.FileName = metName;
				// ファイルの種類を設定
				saveDialog.Filter = "EXCELファイル(*.xlsx)|*.xlsx|CSVファイル(*.csv)|*.csv";
				// ダイアログを表示するときに、
				// 現在のディレクトリを復元するようにする
				saveDialog.Title = string.Format("保存先のファイルを選択してください（{0}）。", metName);
				saveDialog.RestoreDirectory = true;
				// ダイアログを表示する
				saveDialog.OverwritePrompt = true;
				if (saveDialog.ShowDialog() == DialogResult.OK)
				{
					string extension = Path.GetExtension(saveDialog.FileName).ToLower();
					switch (extension)
					{
						case ".csv":
							{
								try
								{
									using (StreamWriter wtr = new StreamWriter(saveDialog.FileName, false, Encoding.GetEncoding(932)))
									{
										var meteor = data.Tables["ST_METEOROLOGY"];
										// The header line holds anemometer height, TIME and COEF,
										// padded to the four columns of a record line.
										wtr.WriteLine("{0},{1},{2},", meteor.Rows[0]["ANEMOMETER_HEIGHT"], meteor.Rows[0]["TIME"], meteor.Rows[0]["COEF"]);
										wtr.WriteLine("{0},,,", data.Tables["STM_DATA"].Rows.Count);
										foreach (DataRow row in data.Tables["STM_DATA"].Rows)
										{
											// Each record holds the direction in degrees from
											// WIND_DIRECTION2, the speed, the stability and the
											// constant 100; a null direction prints as an empty
											// field.
											wtr.WriteLine("{0},{1},{2},{3}", row["WIND_DIRECTION2"].ToString(), row["WIND_SPEED"].ToString(), row["STABILITY"].ToString(), 100);
										}
									}

									MessageBox.Show(string.Format("{0}\r\n短期気象データを出力しました。", saveDialog.FileName), "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);

								}
								catch (Exception ex)
								{
									MessageBox.Show(string.Format("エラーが発生しました。\r\n短期気象データを出力できませんでした。\r\n\r\n{0}", ex.Message), "エラー",
										MessageBoxButtons.OK, MessageBoxIcon.Error);

								}
								break;
							}
						case ".xlsx":
							{
								try
								{
									// 指定したファイルパスにてインスタンスを生成
									FileInfo info = new FileInfo(saveDialog.FileName);
									// Any existing file is deleted so the package starts from an
									// empty workbook instead of opening the old one.
									if (info.Exists)
									{
										info.Delete();
										info = new FileInfo(saveDialog.FileName);
									}

									using (ExcelPackage package = new ExcelPackage(info))
									{
										ExcelWorksheet sheet = package.Workbook.Worksheets.Add("気象データ");

										var meteor = data.Tables["ST_METEOROLOGY"];
										sheet.Cells[1, 1].Value = Convert.ToDecimal(meteor.Rows[0]["ANEMOMETER_HEIGHT"]);
										sheet.Cells[1, 2].Value = Convert.ToDecimal(meteor.Rows[0]["TIME"]);
										sheet.Cells[1, 3].Value = Convert.ToDecimal(meteor.Rows[0]["COEF"]);
										sheet.Cells[2, 1].Value = data.Tables["STM_DATA"].Rows.Count;

										int rowNo = 3;
										foreach (DataRow row in data.Tables["STM_DATA"].Rows)
										{
											var wd = row["WIND_DIRECTION2"];
											// A null WIND_DIRECTION2 is written as -1 in the
											// workbook, whereas the CSV branch leaves that field
											// empty.
											sheet.Cells[rowNo, 1].Value = wd.Equals(DBNull.Value) ? decimal.MinusOne : Convert.ToDecimal(wd);
											sheet.Cells[rowNo, 2].Value = Convert.ToDecimal(row["WIND_SPEED"].ToString());
											sheet.Cells[rowNo, 3].Value = Convert.ToInt32(row["STABILITY"].ToString());
											sheet.Cells[rowNo, 4].Value = 100;
											rowNo++;
										}

										// EXCELファイルへ出力
										package.Save();
									}

									MessageBox.Show(string.Format("{0}\r\n短期気象データを出力しました。", info.FullName), "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
								}
								catch (Exception ex)
								{
									MessageBox.Show(string.Format("エラーが発生しました。\r\n気象データを出力できませんでした。\r\n\r\n{0}", ex.Message), "エラー",
										MessageBoxButtons.OK, MessageBoxIcon.Error);

								}

								break;
							}
					}
				}
			}
		}

		/// <summary>
		/// 気象を読み出し
		/// </summary>
		/// <returns></returns>
		public static DataSet ReadoutMetData(bool isLongTerm)
		{
			// The flag picks the table and key prefix: true gives "SELECT * FROM LT_METEOROLOGY
			// ORDER BY LTM_ID;", and false gives ST_METEOROLOGY ordered by STM_ID.
			string qry = string.Format("SELECT * FROM {0}T_METEOROLOGY ORDER BY {0}TM_ID;", isLongTerm ? "L" : "S");

			DataSet data = new DataSet();
			using (IDatabase db = Common.GetDbInstance())
			{
				// The empty DataSet created above is replaced by the one SelectData returns.
				data = db.SelectData(qry, "Table");
			}

			return data;
		}

		/// <summary>
		/// 短期気象データの風向の16方位記号を方位角に変更
		/// </summary>
		public static void UpdateStmWD()
		{
			// WIND_DIRECTION2 is filled from the 16-point symbol in WIND_DIRECTION1 in steps of
			// 22.5 degrees, with N as 0. Only rows where it is still null are changed, so
			// rerunning keeps existing values, and rows with any other symbol stay null.
			using (IDatabase db = Common.GetDbInstance())
			{
				string[] SQLS = {
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '22.5'  WHERE WIND_DIRECTION1 = 'NNE' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '45'    WHERE WIND_DIRECTION1 = 'NE'  AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '67.5'  WHERE WIND_DIRECTION1 = 'ENE' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '90'    WHERE WIND_DIRECTION1 = 'E'   AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '112.5' WHERE WIND_DIRECTION1 = 'ESE' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '135'   WHERE WIND_DIRECTION1 = 'SE'  AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '157.5' WHERE WIND_DIRECTION1 = 'SSE' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '180'   WHERE WIND_DIRECTION1 = 'S'   AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '202.5' WHERE WIND_DIRECTION1 = 'SSW' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '225'   WHERE WIND_DIRECTION1 = 'SW'  AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '247.5' WHERE WIND_DIRECTION1 = 'WSW' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '270'   WHERE WIND_DIRECTION1 = 'W'   AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '292.5' WHERE WIND_DIRECTION1 = 'WNW' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '315'   WHERE WIND_DIRECTION1 = 'NW'  AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '337.5' WHERE WIND_DIRECTION1 = 'NNW' AND WIND_DIRECTION2 IS NULL;",
					"UPDATE STM_DATA SET WIND_DIRECTION2 = '0'     WHERE WIND_DIRECTION1 = 'N'   AND WIND_DIRECTION2 IS NULL;"
				};

				// All sixteen updates are passed together to ExecuteQueries.
				db.ExecuteQueries(SQLS);
			}
		}

		/// <summary>
		/// This gives the same symbol-to-degree table as UpdateStmWD, as strings. A new dictionary
		/// is built on each call, so a caller may change its copy without affecting others.
		/// </summary>
		public static Dictionary<string, string> WDdeg()
		{
			Dictionary<string, string> wdDEG = new Dictionary<string, string>
			{
				{ "NNE", "22.5"  },
				{ "NE",  "45"    },
				{ "ENE", "67.5"  },
				{ "E",   "90"    },
				{ "ESE", "112.5" },
				{ "SE",  "135"   },
				{ "SSE", "157.5" },
				{ "S",   "180"   },
				{ "SSW", "202.5" },
				{ "SW",  "225"   },
				{ "WSW", "247.5" },
				{ "W",   "270"   },
				{ "WNW", "292.5" },
				{ "NW",  "315"   },
				{ "NNW", "337.5" },
				{ "N",   "0"     }
			};

			return wdDEG;
		}

		/// <summary>
		/// Numbers run clockwise from NNE as 1 to N as 16, the same numbering that WDKan2Num gives
		/// the kanji names; SW and 南西 both map to 10.
		/// </summary>
		public static Dictionary<string, int> WDSymbolNum()
		{
			Dictionary<string, int> wdSN = new Dictionary<string, int>
			{
				{ "NNE", 1  },
				{ "NE",  2    },
				{ "ENE", 3  },
				{ "E",   4    },
				{ "ESE", 5 },
				{ "SE",  6   },
				{ "SSE", 7 },
				{ "S",   8   },
				{ "SSW", 9 },
				{ "SW",  10   },
				{ "WSW", 11 },
				{ "W",   12   },
				{ "WNW", 13 },
				{ "NW",  14   },
				{ "NNW", 15 },
				{ "N",   16     }
			};

			return wdSN;
		}

		/// <summary>
		/// The sixteen kanji direction names map to 1 to 16, and any other string, including an
		/// empty one, maps to 0; the starting -1 is never returned because every path assigns num.
		/// </summary>
		public static int WDKan2Num(string wdName)
		{
			int num = -1;

			switch (wdName)
			{
				case "北北東":
					num = 1;
					break;
				case "北東":
					num = 2;
					break;
				case "東北東":
					num = 3;
					break;
				case "東":
					num = 4;
					break;
				case "東南東":
					num = 5;
					break;
				case "南東":
					num = 6;
					break;
				case "南南東":
					num = 7;
					break;
				case "南":
					num = 8;
					break;
				case "南南西":
					num = 9;
					break;
				case "南西":
					num = 10;
					break;
				case "西南西":
					num = 11;
					break;
				case "西":
					num = 12;
					break;
				case "西北西":
					num = 13;
					break;
				case "北西":
					num = 14;
					break;
				case "北北西":
					num = 15;
					break;
				case "北":
					num = 16;
					break;
				default:
					num = 0;
					break;
			}

			return num;
		}
	}
}
