/*
 * Validates the fields of a short-term meteorology record with checks that show a message box and
 * return false, or -1 for wind direction, at the first failing test, offering a default where a
 * field may be blank. EditShortMeteorology writes the values into a DataSet whose st_meteorology
 * table holds one header row and whose stm_data table holds the observation rows, linked by stm_id
 * and numbered by stm_sq. ReadShortMeteorologyUserCSV fills the same two tables from a user CSV
 * file and reuses existing rows by position. The direction, stability and calm values held in the
 * fields are shared by the checks, the import and the editor. Loading and saving go through
 * MeteorologyComponent, and the assessment time is converted to and from a radio-button choice.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;

namespace DALROTRA
{
    public class ShortTermMeteorologyForm
    {
        /// <summary>
        /// Keyed by DataSet table name: SetShortMeteorology copies the table named by each key and
        /// passes it, with the paired value, to UpdateDBTable.
        /// </summary>
        private Dictionary<string, string> stmQueries;
        private Dictionary<string, string> ltmQueries;

        /// <summary>
        /// Sixteen compass points in clockwise order from NNE, ending at N. WindDirectionCheck
        /// accepts any of them regardless of case, and EditShortMeteorology stores a match in
        /// wind_direction1 instead of the numeric wind_direction2.
        /// </summary>
        private string[] strWD = { 
                               "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", 
                               "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW", "N" };

        /// <summary>
        /// The stored stability number is the code's position plus one: EditShortMeteorology saves
        /// "A" as 1 and "F" as 7. "E", at index 5, gives 6, which is the value written when the
        /// stability cell is blank and when the CSV column holds 0.
        /// </summary>
        private string[] strStability = { 
                                      "A", "B", "C", "DD", "DN", "E", "F" };

        /// <summary>
        /// Written to wind_direction2 for a calm row, both by the CSV import for a negative
        /// direction and by EditShortMeteorology for an empty cell or the calm word.
        /// </summary>
        private string strCalm = "-1";
        /// <summary>
        /// Display text for calm. WindDirectionCheck compares it without trimming, so only an exact
        /// match counts as calm.
        /// </summary>
        private string strCalmWord = "(無風)";

        /// <summary>
        /// Maximum character count passed to CharacterCountCheck for the record name.
        /// </summary>
        private int intNV256 = 255;
        /// <summary>
        /// Maximum character count used for the numeric and direction field checks.
        /// </summary>
        private int intNV32 = 31;

        // 短期気象データ登録
        public bool ShortMetNameCheck(string strDt, string strItem, int intMetID)
        {
            // 未入力チェック
            if (!CheckData.InputCheck(strDt))
            {
                MessageBoxComment.InputError(strItem);
                return false;
            }
            // 文字列長チェック
            if (!CheckData.CharacterCountCheck(strDt, intNV256))
            {
                MessageBoxComment.CharacterCountError(strItem, intNV256);
                return false;
            }
            // 重複チェック
            if (!CheckDuplicationShortMetName(strDt, intMetID))
            {
                // Runs only after the presence and length checks pass, so the database lookup in
                // CheckDuplicationShortMetName happens only for a non-empty name within the limit.
                // intMetID -1 marks a new record.
                MessageBoxComment.ErrorMessage("短期気象データ管理名が既存の名称と重複しています。");
                return false;
            }
            // Each check shows its own message and stops at the first failure, so at most one
            // message appears per call.
            return true;
        }

        // 重複チェック
        public bool CheckDuplicationShortMetName(string strMetName, int intID)
        {
            // Fetches the record list with GetShortMeteorology and scans st_meteorology row by
            // row.
            DataSet tmp_mds = new DataSet();
            // データ検索
            if (!GetShortMeteorology(0, false, ref tmp_mds))
            {
                MessageBoxComment.ErrorMessage("短期気象データ管理名の重複チェック処理中にエラーが発生しました。\n" +
                                  "重複チェックはデータ登録時に、再度行います。");
                //重複なしの判定のまま返す。
                return true;
            }
            foreach (DataRow dr in tmp_mds.Tables["st_meteorology"].Rows)
            {
                // Names match after both sides are trimmed. A match counts as a duplicate for a
                // new record (intID -1) or when it belongs to another id: editing id 7 named "A"
                // passes if only row 7 has "A", and fails if row 3 has it too.
                if (dr["stm_name"].ToString().Trim() == strMetName.Trim())
                {
                    //intIDが-1の場合＝新規登録、-1(idなし)でない場合は更新。自身を除外した時にデータがあれば重複
                    if (intID == -1 || (intID != -1 && Convert.ToInt32(dr["stm_id"]) != intID))
                    {
                        // 重複あり
                        return false;
                    }
                }
            }
            return true;
        }

        // 風向・風速計高さのチェック
        public bool WindHeightCheck(string strDt, string strItem)
        {
            // 入力チェック
            if (!CheckData.InputCheck(strDt))
            {
                // An empty height is accepted only if the user agrees to the 10 m default, which
                // EditShortMeteorology writes as "10" for a blank field. Declining shows the input
                // error.
                if (MessageBoxComment.QuestionMessage("風向・風速計高さが未入力です。10mとしてよろしいですか？", true) == DialogResult.Yes)
                {
                    return true;
                }
                MessageBoxComment.InputError(strItem);
                return false;
            }
            // 文字列長チェック
            if (!CheckData.CharacterCountCheck(strDt, intNV32))
            {
                MessageBoxComment.CharacterCountError(strItem, intNV32);
                return false;
            }
            // 浮動小数チェック
            if (!CheckData.RealCheck(strDt))
            {
                MessageBoxComment.RealError(strItem);
                return false;
            }
            // 数値範囲チェック
            if (!CheckData.NumericMinCheck(strDt, 0.0, false))
            {
                // Checks run in order: presence, length, real number, lower bound. A value such as
                // "abc" never reaches the bound test.
                MessageBoxComment.NumericMinError(strItem, 0, false);
                return false;
            }
            return true;
        }

        // 時間修正係数のチェック
        public bool TimeCoefCheck(string strDt, string strItem)
        {
            // 入力チェック
            if (!CheckData.InputCheck(strDt))
            {
                // A blank coefficient is accepted on confirmation. EditShortMeteorology then
                // stores "0.2".
                if (MessageBoxComment.QuestionMessage("時間修正係数が未入力です。0.2としてよろしいですか？", true) == DialogResult.Yes)
                {
                    return true;
                }
                MessageBoxComment.InputError(strItem);
                return false;
            }
            // 文字列長チェック
            if (!CheckData.CharacterCountCheck(strDt, intNV32))
            {
                MessageBoxComment.CharacterCountError(strItem, intNV32);
                return false;
            }
            // 浮動小数チェック
            if (!CheckData.RealCheck(strDt))
            {
                MessageBoxComment.RealError(strItem);
                return false;
            }
            // 数値範囲チェック
            if (!CheckData.NumericMinCheck(strDt, 0.0, true))
            {
                MessageBoxComment.NumericMinError(strItem, 0, true);
                return false;
            }
            return true;
        }

        // 評価時間の入力チェック
        public bool TimeCheck(string strDt, string strItem)
        {
            // 入力チェック
            if (!CheckData.InputCheck(strDt))
            {
                // Unlike the height and coefficient checks, a blank time has no default and is
                // rejected.
                MessageBoxComment.InputError(strItem);
                return false;
            }
            // 文字列長チェック
            if (!CheckData.CharacterCountCheck(strDt, intNV32))
            {
                MessageBoxComment.CharacterCountError(strItem, intNV32);
                return false;
            }
            // 浮動小数チェック
            if (!CheckData.RealCheck(strDt))
            {
                MessageBoxComment.RealError(strItem);
                return false;
            }
            // 数値範囲チェック
            if (!CheckData.NumericMinCheck(strDt, 0.0, false))
            {
                MessageBoxComment.NumericMinError(strItem, 0, false);
                return false;
            }
            return true;
        }

        // 風向のチェック（-1：エラー、0：未入力または無風、1：正常）
        public int WindDirectionCheck(string strDt, string strItem)
        {
            // Tri-state result: 0 for blank or the calm word, 1 for a compass name or an in-range
            // number, and -1 after an error message. A 0 result shows no message.
            int chkResult = -1;
            // 入力チェック
            if (!CheckData.InputCheck(strDt))
            {
                chkResult = 0;
                return chkResult;
            }
            if (strDt == strCalmWord)
            {
                chkResult = 0;
                return chkResult;
            }
            // N、NNE、NE、ENE、E、ESE、SE、SSE、S、SSW、SW、WSW、W、WNW、NW,NNW
            for (int i = 0; i < strWD.GetLength(0); i++)
            {
                // Input is trimmed and upper-cased, so " nne" matches "NNE". A compass name
                // returns here, before the numeric checks that would reject it.
                if (strWD[i].Trim() == strDt.Trim().ToUpper())
                {
                    chkResult = 1;
                    return chkResult;
                }
            }

            // 文字列長チェック
            if (!CheckData.CharacterCountCheck(strDt, intNV32))
            {
                MessageBoxComment.CharacterCountError(strItem, intNV32);
                return chkResult;
            }
            // 浮動小数チェック
            if (!CheckData.RealCheck(strDt))
            {
                MessageBoxComment.RealError(strItem);
                return chkResult;
            }
            // 数値範囲チェック
            if (!CheckData.NumericRangeCheck(strDt, 360.0, false, 0.0, true))
            {
                // Numbers are limited to the 0 to 360 range with the bound flags given: "45.5"
                // returns 1, and "400" shows the range error and returns -1.
                MessageBoxComment.NumericRangeError(strItem, 360, false, 0, true);
                return chkResult;
            }
            chkResult = 1;
            return chkResult;
        }

        // 風速のチェック
        public bool WindSpeedCheck(string strDt, string strItem)
        {
            // 入力チェック
            if (!CheckData.InputCheck(strDt))
            {
                // Speed has no default, so a blank value is an error.
                MessageBoxComment.InputError(strItem);
                return false;
            }
            // 文字列長チェック
            if (!CheckData.CharacterCountCheck(strDt, intNV32))
            {
                MessageBoxComment.CharacterCountError(strItem, intNV32);
                return false;
            }
            // 浮動小数チェック
            if (!CheckData.RealCheck(strDt))
            {
                MessageBoxComment.RealError(strItem);
                return false;
            }
            // 数値範囲チェック
            if (!CheckData.NumericMinCheck(strDt, 0.0, true))
            {
                MessageBoxComment.NumericMinError(strItem, 0, true);
                return false;
            }
            return true;
        }

        // 大気安定度のチェック
        public bool StabilityCheck(string strDt, string strItem, string[] strStb)
        {
            if (strDt.Trim() == "")
            {
                // A value that is blank after trimming offers "E", the code that
                // EditShortMeteorology stores as 6 for a blank cell.
                if (MessageBoxComment.QuestionMessage(strItem + "が未入力です。「E」としてよろしいですか？", true) == DialogResult.Yes)
                {
                    return true;
                }
                MessageBoxComment.InputError(strItem);
                return false;
            }
            for (int i = 0; i < strStb.GetLength(0); i++)
            {
                // Allowed codes come from the caller's strStb, not from strStability. Both sides
                // are trimmed but case is kept, so "e" is rejected when the list holds "E".
                if (strStb[i].Trim() == strDt.Trim())
                {
                    return true;
                }
            }
            // 値が正しくない場合
            MessageBoxComment.ErrorMessage(strItem + "が正しく入力されていません。");
            return false;
        }

        // 稼働率のチェック
        public bool RunningRateCheck(string strDt, string strItem)
        {
            // 入力チェック
            if (!CheckData.InputCheck(strDt))
            {
                // Confirming the 100 percent default returns true without the remaining checks.
                if (MessageBoxComment.QuestionMessage(strItem + "が未入力です。100％としてよろしいですか？", true) == DialogResult.Yes)
                {
                    return true;
                }
                MessageBoxComment.InputError(strItem);
                return false;
            }
            // 文字列長チェック
            if (!CheckData.CharacterCountCheck(strDt, intNV32))
            {
                MessageBoxComment.CharacterCountError(strItem, intNV32);
                return false;
            }
            // 整数型チェック
            if (!CheckData.IntegerCheck(strDt))
            {
                // The value must be an integer, then lie within 0 to 100 with both bound flags
                // true, so "50.5" fails here before the range check.
                MessageBoxComment.IntegerError(strItem);
                return false;
            }
            // 数値範囲チェック
            if (!CheckData.NumericRangeCheck(strDt, 100, true, 0, true))
            {
                MessageBoxComment.NumericRangeError(strItem, 100, true, 0, true);
                return false;
            }
            return true;
        }

        // 評価時間をラジオボタン用に変換
        public int AsessingTimeToRadioButton(ref string strTime, ref bool blMin)
        {
            // Maps a stored time to a radio choice: 3 gives 1, 60 gives 2, and anything else gives
            // 3, with the text kept for the free-entry field.
            int intRetValue = 0;
            // Non-numeric strTime throws FormatException, which this method does not catch.
            double dblTime = Convert.ToDouble(strTime);

            if (dblTime == 3)
            {
                intRetValue = 1;
            }
            else if (dblTime == 60)
            {
                intRetValue = 2;
            }
            else
            {
                intRetValue = 3;
                // Values below 1 are rewritten as 60 times the value and blMin is cleared, so 0.5
                // becomes "30" with blMin false. For 1 or more, blMin keeps whatever the caller
                // passed.
                if (dblTime < 1)
                {
                    blMin = false;
                    strTime = Convert.ToString(dblTime * 60);
                }
            }
            return intRetValue;
        }

        // ラジオボタンから評価時間に変換
        public string RadioButtonToAssessingTime(int intRB, string strTime, bool blMin)
        {
            // Reverses AsessingTimeToRadioButton. Any intRB other than 1 or 2 uses strTime,
            // divided by 60 when blMin is false, so (3, "30", false) yields "0.5".
            string strRetValue = "";
            if (intRB == 1)
            {
                strRetValue = "3";
            }
            else if (intRB == 2)
            {
                strRetValue = "60";
            }
            else
            {
                if (blMin == false)
                {
                    // The quotient is converted as is, so "20" gives a repeating decimal near
                    // 0.333.
                    strRetValue = Convert.ToString(Convert.ToDouble(strTime) / 60);
                }
                else
                {
                    strRetValue = strTime;
                }
            }
            return strRetValue;
        }

        // ユーザー登録ファイルからの読み込み
        public bool ReadShortMeteorologyUserCSV(string strFile, ref DataSet mds)
        {
            // Reads a CSV made of three parts. A header line holds height, time, coefficient and
            // an empty fourth field. A second line holds the row count and three empty fields.
            // That many lines of direction, speed, stability and running rate follow. Existing
            // rows in mds are overwritten in place, and any failure shows one message and returns
            // false.
            bool blRetValue = false;
            DataSet ds = new DataSet();
            DataRow dr, detail;
            int count;
            int i;
            string strData;
            string[] strSplit;
            // Counts the lines read so far. Error messages report it as the failing line, and data
            // line k (1-based) is file line k + 2.
            int dataRowNo = 0;

            // 短期気象登録ファイルからの読み込み
            try
            {
                // FileMode.Open throws FileNotFoundException for a missing file, which is caught
                // before the broader IOException.
                using (FileStream fs = new FileStream(strFile, FileMode.Open))
                using (StreamReader streamRd = new StreamReader(fs))
                {
                    // 一行読み込んでみる
                    strData = streamRd.ReadLine();
                    dataRowNo++;

                    strSplit = strData.Split(Convert.ToChar(","));
                    // カンマで分割後、配列数は4個のはずなので、それ以外の場合はエラー
                    if (strSplit.GetLength(0) != 4)
                    {
                        // Every line must split into exactly four fields, so a header such as
                        // "10,180,0.2," with its trailing comma passes.
                        throw new SplitCountException();
                    }
                    // 1行目の読み込み
                    bool chkAdd = false;
                    // 1列目：
                    // テーブル内に行がなければ、新規行取得
                    if (mds.Tables["st_meteorology"].Rows.Count == 0)
                    {
                        // With no header row yet, a placeholder is created with id -1 and a blank
                        // name. It is added only after the header fields are set.
                        dr = mds.Tables["st_meteorology"].NewRow();
                        dr["stm_id"] = -1;
                        dr["stm_name"] = " ";
                        chkAdd = true;
                    }
                    else
                    {
                        dr = mds.Tables["st_meteorology"].Rows[0];
                    }
                    // A negative height falls back to "10.0". A non-numeric one throws
                    // FormatException.
                    if (Convert.ToDouble(strSplit[0]) < 0)
                    {
                        dr["anemometer_height"] = "10.0";
                    }
                    else
                    {
                        dr["anemometer_height"] = strSplit[0];
                    }
                    // 3列目：
                    // 数値チェック
                    double d2 = Convert.ToDouble(strSplit[2]);
                    // 2列目：
                    dr["time"] = Convert.ToString(Convert.ToDouble(strSplit[1]) / 60);
                    // 3列目：
                    dr["coef"] = strSplit[2];
                    // Before this point, time is stored as the second field divided by 60, so
                    // "180" becomes "3". The coefficient is parsed only to raise FormatException
                    // when it is non-numeric, then stored as its original text.
                    if (chkAdd)
                    {
                        mds.Tables["st_meteorology"].Rows.Add(dr);
                    }
                    // 4列目：
                    if (strSplit[3] != "")
                    {
                        throw new ExtraDataException();
                    }

                    // ２行目（データ数）の読み込み
                    // 読み込んでみる
                    strData = streamRd.ReadLine();
                    dataRowNo++;

                    strSplit = strData.Split(Convert.ToChar(","));
                    //「観測値数」 
                    // カンマで分割後、配列数は４個のはずなので、それ以外の場合はエラー
                    if (strSplit.GetLength(0) != 4)
                    {
                        throw new SplitCountException();
                    }
                    // Parsed before the range check, so non-integer text raises FormatException.
                    // Only an integer that fails the lower-bound check reaches CheckDataException.
                    count = Convert.ToInt32(strSplit[0]);
                    // 数値チェック
                    if (!CheckData.NumericMinCheck(strSplit[0], 0, false))
                    {
                        throw new CheckDataException();
                    }
                    // The three fields after the count must all be empty.
                    for (i = 1; i < 4; i++)
                    {
                        if (strSplit[i] != "")
                        {
                            throw new ExtraDataException();
                        }
                    }

                    // ３行目から（風向、風速、大気安定度、稼動率）の読み込み
                    // 末尾まで読み込む
                    while ((strData = streamRd.ReadLine()) != null)
                    {
                        // The line counter advances first, so dataRowNo - 2 is this line's 1-based
                        // position among the data lines.
                        dataRowNo++;
                        // 「観測値数」以上の場合データが異常
                        if ((dataRowNo - 2) > count)
                        {
                            throw new ExcessRecordException();
                        }
                        strSplit = strData.Split(Convert.ToChar(","));
                        // カンマで分割後、配列数は４個のはずなので、それ以外の場合はエラー
                        if (strSplit.GetLength(0) != 4)
                        {
                            throw new SplitCountException();
                        }
                        bool chkAdd2 = false;
                        // 行がなければ、新規行取得
                        if (mds.Tables["stm_data"].Rows.Count >= dataRowNo - 2)
                        {
                            // データ行取得
                            detail = mds.Tables["stm_data"].Rows[dataRowNo - 3];
                        }
                        else
                        {
                            // Positions beyond the existing rows get a new row tied to the header
                            // row's stm_id. Otherwise the row at index dataRowNo - 3 is reused:
                            // with two existing rows, the third data line creates a new one.
                            detail = mds.Tables["stm_data"].NewRow();
                            detail["stm_id"] = mds.Tables["st_meteorology"].Rows[0]["stm_id"];
                            chkAdd2 = true;
                        }

                        // STM_SQ
                        detail["stm_sq"] = dataRowNo - 2;

                        // 1列目：風向から風配計算方法を設定
                        detail["wind_direction1"] = DBNull.Value;
                        if (Convert.ToDouble(strSplit[0]) < 0)
                        {
                            detail["wind_direction2"] = strCalm;
                        }
                        else
                        {
                            detail["wind_direction2"] = strSplit[0].Trim();
                        }
                        // 2列目：風速
                        Convert.ToDouble(strSplit[1]);
                        // The parse on the line above only validates the speed. The trimmed text
                        // is what gets stored.
                        detail["wind_speed"] = strSplit[1].Trim();

                        //stability :大気安定度
                        if (Convert.ToInt32(strSplit[2]) == 0)
                        {
                            // A stability of 0 is stored as 6. Other integers are stored as given
                            // and must then lie in 1 to 7, so 8 raises CheckDataException.
                            detail["stability"] = 6;
                        }
                        else
                        {
                            detail["stability"] = Convert.ToInt32(strSplit[2]);
                        }
                        // 数値チェック
                        if (!CheckData.NumericRangeCheck(detail["stability"].ToString(), 7, true, 1, true))
                        {
                            throw new CheckDataException();
                        }
                        //運転率:running_rate
                        Convert.ToInt32(strSplit[3]);
                        // The running rate must parse as an integer but is not range-checked here.
                        detail["running_rate"] = strSplit[3].Trim();

                        if (chkAdd2)
                        {
                            // New rows are added only after all their fields are set.
                            mds.Tables["stm_data"].Rows.Add(detail);
                        }
                    }
                    // 行数チェック
                    if ((dataRowNo - 2) < count)
                    {
                        // Fewer data lines than declared fails the import. Rows already written
                        // into mds stay there.
                        throw new LackRecordException();
                    }
                    // 行数とCSVのデータ数との差から、余分な行を削除する
                    if (count < mds.Tables["stm_data"].Rows.Count)
                    {
                        // Rows beyond the declared count are deleted from the last one down, so
                        // every surplus row is visited even when added rows are removed outright;
                        // with count 3 and 5 rows, rows 3 and 4 are deleted.
                        for (i = mds.Tables["stm_data"].Rows.Count - 1; i >= count; i--)
                        {
                            mds.Tables["stm_data"].Rows[i].Delete();
                        }
                    }
                    // Success is set only after the whole file has been read.
                    blRetValue = true;
                }
            }
            catch (FileNotFoundException)
            {
                MessageBoxComment.FileNotFoundMessage(strFile);
                return blRetValue;
            }
            catch (IOException)
            {
                MessageBoxComment.IOMessage();
                return blRetValue;
            }
            catch (SplitCountException)
            {
                MessageBoxComment.SplitCountMessage(dataRowNo + "行目：");
                blRetValue = false;
            }
            catch (ExtraDataException)
            {
                MessageBoxComment.ExtraDataMessage(dataRowNo + "行目：");
                blRetValue = false;
            }
            catch (ExcessRecordException)
            {
                MessageBoxComment.ExcessRecordMessage();
                blRetValue = false;
            }
            catch (LackRecordException)
            {
                MessageBoxComment.LackRecordMessage();
                blRetValue = false;
            }
            catch (FormatException)
            {
                MessageBoxComment.ErrorMessage(dataRowNo + "行目：値が未入力か、指定された型で入力されていません。");
                blRetValue = false;
            }
            catch (CheckDataException)
            {
                MessageBoxComment.ErrorMessage(dataRowNo + "行目：定義された範囲でない数値が入っています。");
                blRetValue = false;
            }
            catch (Exception ex)
            {
                if (dataRowNo == 0)
                {
                    // A counter of 0 means no line was read yet, so the message carries no line
                    // prefix.
                    MessageBoxComment.ErrorMessage(ex.Message);

                }
                else
                {
                    MessageBoxComment.ErrorMessage(dataRowNo + "行目：\n" + ex.Message);
                }


                return blRetValue;
            }
            return blRetValue;
        }


        //短期気象データの明細部のデータを、短期気象データ登録時に登録するデータのみをコピーする
        public void STMData_DataTableCopy(DataSet orgDt, ref DataSet copyDt, int intID)
        {
	        // Copies stm_data from orgDt into copyDt row by row, matching columns by ordinal
	        // rather than by name.
	        string strTable = "stm_data";
            // Ordinals 0 and 1 are treated as the id and sequence columns. They are never copied
            // from orgDt and are set only on rows created here.
            int STMid = 0;
            int SQ = 1;


	        //コピー先が元より多い場合、行を削除する

	        if( orgDt.Tables[strTable].Rows.Count < copyDt.Tables[strTable].Rows.Count )
		        {
		        // Rows in copyDt beyond orgDt's row count are marked deleted before copying.
		        for( int i = orgDt.Tables[strTable].Rows.Count; i < copyDt.Tables[strTable].Rows.Count; i++ )
			        {
			        copyDt.Tables[strTable].Rows[i].Delete();
			        }
		        }

	        for( int i = 0; i < orgDt.Tables[strTable].Rows.Count; i++ )
		        {
			        DataRow dr;
			        //コピー先の行数が足りない場合、行を追加
			        if( i == copyDt.Tables[strTable].Rows.Count )
				        {
				        // A new row is needed exactly when i reaches copyDt's row count. It gets
				        // intID and the 1-based sequence i + 1, so the third row gets 3.
				        dr = copyDt.Tables[strTable].NewRow();
				        dr[STMid] = intID;
				        dr[SQ] = (i+1);
				        }
			        else
				        {
					        dr = copyDt.Tables[strTable].Rows[i];
				        }
					       //フィールド数分の繰り返し
					        for( int j = 0; j < orgDt.Tables[strTable].Columns.Count; j++ )
						        {
						        // 「非表示内容」のフィールド番号と一致しない場合
						        if( j != STMid && j != SQ )
							        {
							        // Existing copy rows keep their own id and sequence values,
							        // and only the other columns are overwritten.
							        dr[j] = orgDt.Tables[strTable].Rows[i][j];
							        }
						        }
					        // A row count still equal to i means dr is the new row, which is
					        // appended only after its fields are filled.
					        if( copyDt.Tables[strTable].Rows.Count == i )
						        {
						        // データを追加
						        copyDt.Tables[strTable].Rows.Add(dr);
						        }

	        }
        }



        // 短期気象データ 編集
        public bool EditShortMeteorology(
                DataSet sds, int intMetID, string strSTMName,
                string strWind, string strTimeCoef, int intTime, string strTime, int intMinSec, DataGridView dv)
        {
            // Writes the header fields and grid rows into sds, then saves through
            // MeteorologyComponent.SetShortMeteorology. intMetID -1 means a new record, and any
            // other value edits row 0 of st_meteorology.
            DataRow dr;
            DataRow detail;
            int intID = -1;
            bool boAdd = false;
            // 登録／変更なしの場合
            if (intMetID == -1)
            {
                if (sds.Tables["st_meteorology"].Rows.Count == 0)
                {
                    dr = sds.Tables["st_meteorology"].NewRow();
                    // A fresh header row takes its id from Common.GetMaxID and is added only after
                    // its fields are set.
                    intID = Common.GetMaxID(TableName.ST_METEOROLOGY);
                    dr["STM_ID"] = intID;
                    boAdd = true;
                }
                else
                {
                    dr = sds.Tables["st_meteorology"].Rows[0];
                }
            }
            // 変更の場合
            else
            {
                dr = sds.Tables["st_meteorology"].Rows[0];
            }
            //更新時間はローカル時刻で更新
            dr["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString();
            // 短期気象登録名
            dr["stm_name"] = strSTMName.Trim();
            if (strWind.Trim() != "")
            {
                // 風向・風力計高さ
                dr["anemometer_height"] = strWind.Trim();
            }
            else
            {
                // Blank height and coefficient fall back to "10" and "0.2", the defaults that
                // WindHeightCheck and TimeCoefCheck offer.
                dr["anemometer_height"] = "10";
            }
            // intMinSec 0 passes blMin true, so a free-entry strTime is stored unchanged.
            // Otherwise it is divided by 60, so "30" becomes "0.5".
            if (intMinSec == 0)
            {
                // 評価時間（分)
                dr["time"] = RadioButtonToAssessingTime(intTime, strTime, true);
            }
            else
            {
                // 評価時間（秒)
                dr["time"] = RadioButtonToAssessingTime(intTime, strTime, false);
            }
            if (strTimeCoef.Trim() != "")
            {
                // 時間修正係数
                dr["coef"] = strTimeCoef.Trim();
            }
            else
            {
                dr["coef"] = "0.2";
            }
            if (boAdd == true)
            {
                sds.Tables["st_meteorology"].Rows.Add(dr);
            }

            // プライマリキー生成
            // データが存在する場合は途中行削除の可能性があるのでsqのmaxをプライマリキーにする
            // 行がなくてもmin(stm_id)を入れて、0はだめ
            int intSQ = 0;
            if (sds.Tables["stm_data"].Rows.Count != 0)
            {
                // New detail rows continue from the largest existing stm_sq. With sequences 1, 2
                // and 5, the next row gets 6.
                intSQ = int.Parse(sds.Tables["stm_data"].Compute("Max(stm_sq)", null).ToString());
            }

            int intDeleteNum = 0;
            if (intMetID == -1)
            {
                // For a new record, the id is read back as the smallest stm_id in st_meteorology,
                // which is the row written above when it is the only one.
                intID = int.Parse(sds.Tables["st_meteorology"].Compute("Min(stm_id)", null).ToString());
            }
            else if (intMetID != -1)
            {
                // When editing, stm_data rows at or beyond the grid's data-row count are marked
                // deleted, and intDeleteNum records how many. The grid's last row is left out here
                // and in the loop below.
                if (dv.Rows.Count - 1 < sds.Tables["stm_data"].Rows.Count)
                {
                    for (int i = dv.Rows.Count - 1; i < sds.Tables["stm_data"].Rows.Count; i++)
                    {
                        sds.Tables["stm_data"].Rows[i].Delete();
                        intDeleteNum++;
                    }
                }
            }

            // 詳細データ登録
            for (int i = 0; i < dv.Rows.Count - 1; i++)
            {
                // Existing rows are reused by position; intDeleteNum keeps rows
                // just marked deleted from being reused.
                if (sds.Tables["stm_data"].Rows.Count - intDeleteNum > i)
                {
                    // データ行存在
                    detail = sds.Tables["stm_data"].Rows[i];
                }
                else
                {
                    // データ行新規
                    detail = sds.Tables["stm_data"].NewRow();
                }
                // Every row written gets a new UPDATE_DATE, reused rows included.
                detail["UPDATE_DATE"] = System.DateTime.Now.ToLocalTime().ToString();
                if (intMetID == -1)
                {
                    detail["stm_id"] = intID;
                }
                else
                {
                    detail["stm_id"] = intMetID;
                }
                // WindDirectionCheckで作成した定義配列から値を取り出す
                bool blPutWD = false;
                for (int j = 0; j < strWD.GetLength(0); j++)
                {
                    // The first compass name that matches the trimmed, upper-cased cell goes to
                    // wind_direction1 and clears wind_direction2. blPutWD stops later entries from
                    // overwriting it.
                    if (blPutWD == false && dv.Rows[i].Cells[0].Value != null && strWD[j].Trim() == dv.Rows[i].Cells[0].Value.ToString().Trim().ToUpper())
                    {
                        detail["wind_direction1"] = strWD[j].Trim();
                        detail["wind_direction2"] = DBNull.Value;
                        blPutWD = true;
                    }
                }
                if (blPutWD == false)
                {
                    //保存と計算処理の方法を分ける
                    detail["wind_direction1"] = DBNull.Value;
                    // A cell that is not a compass name stores calm when it is null, blank or the
                    // calm word, and otherwise stores the trimmed numeric text.
                    if (dv.Rows[i].Cells[0].Value == null || dv.Rows[i].Cells[0].Value.ToString().Trim() == "" ||
                        dv.Rows[i].Cells[0].Value.ToString().Trim() == strCalmWord)
                    {
                        detail["wind_direction2"] = strCalm;
                    }
                    else
                    {
                        detail["wind_direction2"] = dv.Rows[i].Cells[0].Value.ToString().Trim();
                    }
                }
                detail["wind_speed"] = dv.Rows[i].Cells[1].Value.ToString().Trim();
                if (dv.Rows[i].Cells[2].Value == null || dv.Rows[i].Cells[2].Value.ToString().Trim() == "")
                {
                    // Blank stability stores 6, the number for "E".
                    detail["stability"] = 6;
                }
                else
                {
                    bool blPutStability = false;
                    for (int j = 0; j < 7; j++)
                    {
                        if (blPutStability == false && strStability[j].Trim() == dv.Rows[i].Cells[2].Value.ToString().Trim())
                        {
                            // The stored number is the code's index plus one. An unmatched code
                            // leaves stability unassigned on this row.
                            detail["stability"] = j + 1;
                            blPutStability = true;
                        }
                    }
                }
                // A null or empty rate saves as 100, the default offered in RunningRateCheck.
                if (dv.Rows[i].Cells[3].Value == null || dv.Rows[i].Cells[3].Value.ToString().Trim() == "")
                {
                    detail["running_rate"] = 100;
                }
                else
                {
                    // Non-integer text in the cell throws FormatException here.
                    detail["running_rate"] = Convert.ToInt32(dv.Rows[i].Cells[3].Value);
                }
                // A row count equal to i marks a new row. Only new rows get the next stm_sq, and
                // reused rows keep theirs.
                if (sds.Tables["stm_data"].Rows.Count == i)
                {
                    intSQ++;
                    detail["stm_sq"] = intSQ;
                    sds.Tables["stm_data"].Rows.Add(detail);
                }
                
            }
            // 短期気象データ更新
            if (!MeteorologyComponent.SetShortMeteorology(sds))
            {
                // Returns the component's save result. No exception is caught in this method.
                return false;
            }
            return true;
        }

        // 短期気象データ取得
        public bool GetShortMeteorology(int intMetID, bool blAll, ref DataSet mds)
        {
            bool blRetValue = true;

            try
            {
                // mds is replaced by the component's DataSet. On an exception, mds keeps its
                // previous value and the message is shown before false is returned.
                mds = MeteorologyComponent.STMeteorologyDataSet(intMetID, blAll);
            }
            catch (Exception ex)
            {
                MessageBoxComment.ErrorMessage(ex.Message);
                blRetValue = false;
            }
            return blRetValue;
        }

        // 短期気象データ更新
        private bool SetShortMeteorology(
            DataSet mds, int intIUD, int intID, bool blAll)
        {
            bool blRetValue = true;

            try
            {
                // One database instance serves every table and is disposed when the loop ends or
                // throws.
                using (IDatabase db = Common.GetDbInstance())
                {
                    foreach (KeyValuePair<string, string> query in stmQueries)
                    {
                        var tmpDs = new DataSet();
                        // Each table is copied into its own DataSet, so UpdateDBTable receives
                        // only the table named by the key. DataTable.Copy keeps the rows' states.
                        var tb = mds.Tables[query.Key].Copy();
                        tb.TableName = query.Key;
                        tmpDs.Tables.Add(tb);

                        db.UpdateDBTable(query.Value, tmpDs);
                    }
                        
                }
            }
            catch (ArgumentException)
            {
                // Each handled exception shows a message naming both tables, since the failing one
                // is not recorded.
                MessageBoxComment.ArgumentMessage("「st_meteorology」または「stm_data」");
                blRetValue = false;
            }
            catch (InvalidOperationException)
            {
                MessageBoxComment.InvalidOperation2Message("「st_meteorology」または「stm_data」");
                blRetValue = false;
            }
            catch (ConstraintException)
            {
                MessageBoxComment.ConstraintMessage("「st_meteorology」または「stm_data」");
                blRetValue = false;
            }
            catch (NoNullAllowedException)
            {
                MessageBoxComment.NoNullAllowedMessage("「st_meteorology」または「stm_data」");
                blRetValue = false;
            }
            catch (Exception ex)
            {
                MessageBoxComment.ErrorMessage(ex.Message);
                blRetValue = false;
            }
            return blRetValue;
        }

        // 長期気象データ検索
        public bool SearchLongMeteorologyData()
        {
            DataSet mds = new DataSet();
            try
            {
                // Returns true only when at least one long-term meteorology record exists. A
                // lookup error shows a message saying extraction from long-term data is disabled,
                // and returns false.
                mds = MeteorologyComponent.LTMeteorologyDataSet(0, false);
            }
            catch(Exception ex)
            {
                MessageBoxComment.ErrorMessage("長期気象データ検索時にエラーが発生しましたので、長期気象からの切り出しは無効とします。\n\nエラー：" + ex.Message);
                mds.Dispose();
                return false;
            }

            if (mds.Tables["lt_meteorology"].Rows.Count == 0)
            {
                mds.Dispose();
                return false;
            }
            // The DataSet is disposed on every return path.
            mds.Dispose();
            return true;

        }

    }

}
