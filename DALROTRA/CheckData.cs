/*
 * Static validation helpers for Windows Forms input. They check strings (blank, length, half-width
 * katakana), parse int and double values and test them against bounds, and compare dates and
 * "HH:mm" times. Other helpers select and focus the control that failed. Most methods return bool;
 * the NumericRangeCheck overloads that take a trailing name return an empty string when the input
 * is valid, or a Japanese message ending in a newline when it is not. The methods share no state.
 * PercentRangeIsValid alone reports its own failures, through MessageBoxComment.
 */
using System;
using System.Windows.Forms;

namespace DALROTRA {
    
    public class CheckData {

        /// <summary>
        /// 指定された文字列が入力されているか調べる（前後の空白を除く）
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <returns>未入力の場合 false</returns>
        public static bool InputCheck(string dt) {

            // Both the ASCII space and the full-width ideographic space U+3000 are trimmed, so a
            // field holding only full-width spaces counts as empty.
            if (dt.Trim(new char[] { ' ', '\u3000' }).Length == 0)
                return false;

            return true;

        }

        /// <summary>
        /// 指定された文字列の文字列数が規定内か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="iMaxChar">最大文字列数</param>
        /// <returns>規定外の場合 false</returns>
        public static bool CharacterCountCheck(string dt, int iMaxChar) {

            // Characters are counted after the same trimming, so edge spaces never count, and the
            // limit is inclusive: with iMaxChar 5, " abcde " passes and "abcdef" fails.
            if (dt.Trim(new char[] { ' ', '\u3000' }).Length <= iMaxChar)
                return true;

            return false;

        }

        /// <summary>
        /// 指定された文字列が整数表現か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <returns>整数表現でない場合 false</returns>
        public static bool IntegerCheck(string dt) {

            int intBuf = 0;

            // int.TryParse uses the current culture and allows surrounding whitespace and a
            // leading sign. Values outside the Int32 range fail.
            if (int.TryParse(dt, out intBuf)) {
                return true;
            } else {
                return false;
            }

        }

        /// <summary>
        /// 指定された文字列が実数表現か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <returns>実数表現でない場合 false</returns>
        public static bool RealCheck(string dt) {

            double dBuf = 0;

            // double.TryParse with its default styles also accepts group separators and exponents,
            // so "1,000" and "1e3" both pass in a culture that uses a comma separator.
            if (double.TryParse(dt, out dBuf)) {
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 指定された数値が規定範囲内か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="iMax">範囲上限値</param>
        /// <param name="MaxEqual">範囲上限値を含む</param>
        /// <param name="iMin">範囲下限値</param>
        /// <param name="MinEqual">範囲下限値を含む</param>
        /// <returns>true:範囲内 / false:範囲外</returns>
        public static bool NumericRangeCheck(string dt, int iMax, bool MaxEqual, int iMin, bool MinEqual) {

            int intBuf = 0;

            // Unparsable input counts as out of range. The four flag combinations choose inclusive
            // or exclusive ends; e.g. iMin 1, MinEqual false, iMax 10, MaxEqual true accepts 2
            // through 10 and rejects 1.
            if (!int.TryParse(dt, out intBuf)) {
                return false;
            }

            if (MaxEqual && MinEqual && iMin <= intBuf && intBuf <= iMax)
                return true;

            if (MaxEqual && !MinEqual && iMin < intBuf && intBuf <= iMax)
                return true;

            if (!MaxEqual && MinEqual && iMin <= intBuf && intBuf < iMax)
                return true;

            if (!MaxEqual && !MinEqual && iMin < intBuf && intBuf < iMax)
                return true;

            return false;

        }

        /// <summary>
        /// 指定された数値が規定範囲内か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="iMax">範囲上限値</param>
        /// <param name="MaxEqual">範囲上限値を含む</param>
        /// <param name="iMin">範囲下限値</param>
        /// <param name="MinEqual">範囲下限値を含む</param>
        /// <param name="dtName">入力欄名</param>
        /// <returns>範囲内の場合:空文字 / 範囲外の場合:エラーメッセージ</returns>
        public static string NumericRangeCheck(string dt, int iMax, bool MaxEqual, int iMin, bool MinEqual, string dtName = "") {

            // A call with five arguments binds to the bool overload, because C# prefers the
            // candidate that needs no default values; this overload runs only when dtName is
            // passed. The builder stays empty for valid input, and that empty string is the
            // success result.
            System.Text.StringBuilder errMsg = new System.Text.StringBuilder();

            int intWork;
            // The input is not trimmed here, so only a truly empty string takes this branch.
            // Whitespace-only input reaches TryParse and gets the format message instead. Without
            // a name, this message alone gets a generic subject.
            if (0 == dt.Length) {
                if (0 < dtName.Length) {
                    errMsg.AppendFormat("{0}の", dtName);
                } else {
                    errMsg.Append("数値が");
                }
                // The range hint is assembled from the flags; e.g. iMin 0, MinEqual true, iMax
                // 100, MaxEqual false yields "0以上100未満".
                errMsg.AppendFormat("指定されていません。{0}{1}{2}{3}の整数を指定してください。\n", iMin, MinEqual ? "以上" : "より大きく", iMax, MaxEqual ? "以下" : "未満"); ;
                return errMsg.ToString();
            }

            if (!int.TryParse(dt, out intWork)) {
                if (0 < dtName.Length) {
                    errMsg.AppendFormat("{0}の", dtName);
                }
                errMsg.AppendFormat("書式が不正です。{0}{1}{2}{3}の整数を指定してください。\n", iMin, MinEqual ? "以上" : "より大きく", iMax, MaxEqual ? "以下" : "未満"); ;
                return errMsg.ToString();
            }

            // Every in-range combination returns the still-empty builder. Only a value that fails
            // all of them falls through to the range message.
            if (MaxEqual) {
                if (MinEqual && iMin <= intWork && intWork <= iMax) {
                    return errMsg.ToString();
                } else if(!MinEqual && iMin < intWork && intWork <= iMax) {
                    return errMsg.ToString();
                }
            } else {
                if (MinEqual && iMin <= intWork && intWork < iMax) {
                    return errMsg.ToString();
                } else if(!MinEqual && iMin < intWork && intWork < iMax) {
                    return errMsg.ToString();
                }
            }

            if (0 < dtName.Length) {
                errMsg.AppendFormat("{0}の", dtName);
            }
            errMsg.AppendFormat("範囲が不正です。{0}{1}{2}{3}の整数を指定してください。\n", iMin, MinEqual ? "以上" : "より大きく", iMax, MaxEqual ? "以下" : "未満"); ;
            return errMsg.ToString();
        }
        /// <summary>
        /// 指定された数値が規定範囲内か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="dMax">範囲上限値</param>
        /// <param name="MaxEqual">範囲上限値を含む</param>
        /// <param name="dMin">範囲下限値</param>
        /// <param name="MinEqual">範囲下限値を含む</param>
        /// <returns>true:範囲内 / false:範囲外</returns>
        public static bool NumericRangeCheck(string dt, double dMax, bool MaxEqual, double dMin, bool MinEqual) {

            double dBuf = 0;

            if (!double.TryParse(dt, out dBuf)) {
                return false;
            }

            if (MaxEqual && MinEqual && dMin <= dBuf && dBuf <= dMax)
                return true;

            if (MaxEqual && !MinEqual && dMin < dBuf && dBuf <= dMax)
                return true;

            if (!MaxEqual && MinEqual && dMin <= dBuf && dBuf < dMax)
                return true;

            if (!MaxEqual && !MinEqual && dMin < dBuf && dBuf < dMax)
                return true;

            return false;

        }

        /// <summary>
        /// 指定された数値が規定範囲内か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="dMax">範囲上限値</param>
        /// <param name="MaxEqual">範囲上限値を含む</param>
        /// <param name="dMin">範囲下限値</param>
        /// <param name="MinEqual">範囲下限値を含む</param>
        /// <param name="dtName">入力されるデータ名(入力されていない/書式不正入力欄名に使用)</param>
        /// <returns>範囲内の場合:空文字 / 範囲外の場合:エラーメッセージ</returns>
        public static string NumericRangeCheck(string dt, double dMax, bool MaxEqual, double dMin, bool MinEqual, string dtName = "") {

            System.Text.StringBuilder errMsg = new System.Text.StringBuilder();

            // This overload trims first, so whitespace-only input is reported as missing rather
            // than as a format error. With no name, the message starts directly with its subject.
            dt = dt.Trim(new char[] { ' ', '\u3000' });

            if (0 == dt.Length) {
                if (0 < dtName.Length) {
                    errMsg.AppendFormat("{0}の", dtName);
                }
                errMsg.AppendFormat("数値が指定されていません。{0}{1}{2}{3}の浮動小数点を指定してください。\n", dMin, MinEqual ? "以上" : "より大きく", dMax, MaxEqual ? "以下" : "未満"); ;
                return errMsg.ToString();
            }

            double dblWork;
            if (!double.TryParse(dt, out dblWork)) {
                if (0 < dtName.Length) {
                    errMsg.AppendFormat("{0}の", dtName);
                }
                errMsg.AppendFormat("書式が不正です。{0}{1}{2}{3}の浮動小数点を指定してください。\n", dMin, MinEqual ? "以上" : "より大きく", dMax, MaxEqual ? "以下" : "未満"); ;
                return errMsg.ToString();
            }

            // A parsed NaN fails every comparison here and so receives the range message.
            if (MaxEqual) {
                if (MinEqual && dMin <= dblWork && dblWork <= dMax) {
                    return errMsg.ToString(); ;
                } else if (!MinEqual && dMin < dblWork && dblWork <= dMax) {
                    return errMsg.ToString();
                }
            } else {
                if (MinEqual && dMin <= dblWork && dblWork < dMax) {
                    return errMsg.ToString();
                } else if (!MinEqual && dMin < dblWork && dblWork < dMax) {
                    return errMsg.ToString();
                }
            }

            if (0 < dtName.Length) {
                errMsg.AppendFormat("{0}の", dtName);
            }
            errMsg.AppendFormat("範囲が不正です。{0}{1}{2}{3}の浮動小数点を指定してください。\n", dMin, MinEqual ? "以上" : "より大きく", dMax, MaxEqual ? "以下" : "未満"); ;
            return errMsg.ToString();
        }
        /// <summary>
        /// 指定された数値以下の場合か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="iMax">以下判断値</param>
        /// <param name="MaxEqual">以下判断値を含む</param>
        /// <returns>true:以下 / false:以下以上</returns>
        public static bool NumericMaxCheck(string dt, int iMax, bool MaxEqual) {

            int intBuf = 0;

            // Unparsable input returns false, the same as a value over the limit.
            if (!int.TryParse(dt, out intBuf)) {
                return false;
            }

            if (!MaxEqual) {
                if (intBuf < iMax) {
                    return true;
                } else {
                    return false;
                }
            } else {
                if (intBuf <= iMax) {
                    return true;
                } else {
                    return false;
                }
            }

        }

        /// <summary>
        /// 指定された数値以下の場合か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="dMax">以下判断値</param>
        /// <param name="MaxEqual">以下判断値を含む</param>
        /// <returns>true:以下 / false:以下以上</returns>
        public static bool NumericMaxCheck(string dt, double dMax, bool MaxEqual) {

            double dBuf = 0;

            if (!double.TryParse(dt, out dBuf)) {
                return false;
            }

            // This is the same rule as the int overload; MaxEqual decides whether a value equal to
            // dMax passes.
            if (!MaxEqual) {
                if (dBuf < dMax) {
                    return true;
                } else {
                    return false;
                }
            } else {
                if (dBuf <= dMax) {
                    return true;
                } else {
                    return false;
                }
            }

        }

        /// <summary>
        /// 指定された数値以上の場合か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="iMin">以上判断値</param>
        /// <param name="MinEqual">以上判断値を含む</param>
        /// <returns>true:以上 / false:以上以下</returns>
        public static bool NumericMinCheck(string dt, int iMin, bool MinEqual) {

            int intBuf = 0;

            if (!int.TryParse(dt, out intBuf)) {
                return false;
            }

            // MinEqual false makes the bound exclusive: with iMin 0, "0" fails and "1" passes.
            if (!MinEqual) {
                if (iMin < intBuf) {
                    return true;
                } else {
                    return false;
                }
            } else {
                if (iMin <= intBuf) {
                    return true;
                } else {
                    return false;
                }
            }

        }

        /// <summary>
        /// 指定された数値以上の場合か調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <param name="dMin">範囲下限値</param>
        /// <param name="MinEqual">範囲下限値を含む</param>
        /// <returns>true:以上 / false:以上以下</returns>
        public static bool NumericMinCheck(string dt, double dMin, bool MinEqual) {

            double dBuf = 0;

            if (!double.TryParse(dt, out dBuf)) {
                return false;
            }

            if (!MinEqual) {
                if (dMin < dBuf) {
                    return true;
                } else {
                    return false;
                }
            } else {
                if (dMin <= dBuf) {
                    return true;
                } else {
                    return false;
                }
            }

        }

        /// <summary>
        /// 文字列に半角カタカナが含まれていないか調べる
        /// </summary>
        /// <param name="dt">入力文字列</param>
        /// <returns>半角カタカナを含む場合 false</returns>
        public static bool HalfKatakanaCheck(string dt) {

            // 65381–65439 is U+FF65–U+FF9F, the half-width katakana block including the half-width
            // middle dot and sound marks. A single such character makes the check fail.
            char[] chrArray = dt.Trim(new char[] { ' ', '\u3000' }).ToCharArray();
            int intCharCode = 0;

            for (int i = 0; i < chrArray.Length; i++) {

                intCharCode = (int)chrArray[i];

                if (65381 <= intCharCode && intCharCode <= 65439) {
                    return false;
                }

            }

            return true;

        }

        /// <summary>
        /// 設定した日との間隔が取れているか調べる
        /// </summary>
        /// <param name="dt1">比較用日付</param>
        /// <param name="dt2">設定した日</param>
        /// <param name="intPlus">設定した日（チェック日）に加算する日数</param>
        /// <returns>間隔がない場合 false</returns>
        public static bool EqualDateCheck(DateTime dt1, DateTime dt2, int intPlus) {

            // Equality is exact, including the time of day: dt1 must equal dt2 shifted by intPlus
            // whole days. So a dt2 at 10:00 with intPlus 3 matches only 10:00 three days later,
            // and a negative intPlus looks backwards.
            if (dt1 == dt2.AddDays((double)intPlus)) {
                return true;
            } else {
                return false;
            }

        }

        /// <summary>
        /// 設定した日との間隔が取れているか調べる
        /// </summary>
        /// <param name="strdt1">比較用日付</param>
        /// <param name="strdt2">設定した日</param>
        /// <param name="intPlus">設定した日（チェック日）に加算する日数</param>
        /// <returns>間隔がない場合 false</returns>
        public static bool EqualDateCheck(string strdt1, string strdt2, int intPlus) {

            DateTime Dt1, Dt2;

            // If either string fails to parse, the result is false. Parsing follows the current
            // culture, and a string without a time parses as midnight, so two date-only strings
            // compare by day.
            if (!DateTime.TryParse(strdt1, out Dt1) || !DateTime.TryParse(strdt2, out Dt2)) {
                return false;
            }

            if (Dt1 == Dt2.AddDays((double)intPlus)) {
                return true;
            } else {
                return false;
            }

        }

        /// <summary>
        /// 指定した日付で大小関係に問題ないか調べる
        /// </summary>
        /// <param name="dt1">日付 小さい</param>
        /// <param name="dt2">日付 大きい</param>
        /// <param name="dtEqual">日付が等しいのを許可する場合 true</param>
        /// <returns>小さい日付 > 大きい日付の場合 false</returns>
        public static bool SmallLargeDateCheck(DateTime dt1, DateTime dt2, bool dtEqual) {

            // The time of day takes part in the comparison. dtEqual only decides whether identical
            // values pass.
            if (dtEqual) {

                if (dt1 <= dt2) {
                    return true;
                } else {
                    return false;
                }

            } else {

                if (dt1 < dt2) {
                    return true;
                } else {
                    return false;
                }

            }

        }

        /// <summary>
        /// 指定した日付で大小関係に問題ないか調べる
        /// </summary>
        /// <param name="strdt1">日付 小さい</param>
        /// <param name="strdt2">日付 大きい</param>
        /// <param name="dtEqual">日付が等しいのを許可する場合 true</param>
        /// <returns>小さい日付 > 大きい日付の場合 false</returns>
        public static bool SmallLargeDateCheck(string strdt1, string strdt2, bool dtEqual) {

            DateTime Dt1, Dt2;

            if (!DateTime.TryParse(strdt1, out Dt1) || !DateTime.TryParse(strdt2, out Dt2)) {
                return false;
            }

            if (dtEqual) {

                if (Dt1 <= Dt2) {
                    return true;
                } else {
                    return false;
                }

            } else {

                if (Dt1 < Dt2) {
                    return true;
                } else {
                    return false;
                }

            }

        }

        /// <summary>
        /// 設定した時間との間隔が取れているか調べる
        /// </summary>
        /// <param name="dt1">比較用時間</param>
        /// <param name="dt2">設定した時間</param>
        /// <param name="intPlus">設定した時間（チェック時間）に加算する時間数</param>
        /// <returns>間隔がない場合 false</returns>
        public static bool EqualTimeCheck(string dt1, string dt2, int intPlus) {

            Int32 cnvTimeH, cnvTimeM;
            Int32 targetTimeH, targetTimeM;
            Int32 chkTimeH;

            // The pattern is anchored at the start only. The fields are then read from fixed positions: the hour
            // at 0–1 and the minutes at 3–4.
            if (System.Text.RegularExpressions.Regex.IsMatch(dt1, @"^\d\d:\d\d")
                == false ||
            System.Text.RegularExpressions.Regex.IsMatch(dt2, @"^\d\d:\d\d")
                == false) {
                return false;
            }

            // Hours and minutes are not range-checked; any two digits the regex admits, such as
            // "25:70", are converted as they are.
            cnvTimeH = System.Convert.ToInt32(dt1.Substring(0, 2));
            cnvTimeM = System.Convert.ToInt32(dt1.Substring(3, 2));
            targetTimeH = System.Convert.ToInt32(dt2.Substring(0, 2));
            targetTimeM = System.Convert.ToInt32(dt2.Substring(3, 2));

            // The minutes must be identical, because intPlus shifts only the hour.
            if (cnvTimeM != targetTimeM) {
                return false;
            }

            // DivRem writes the remainder to chkTimeH, which wraps the shifted hour past midnight:
            // hour 22 plus 3 gives 25, remainder 1, so dt1 must read "01:mm". A negative sum
            // leaves a negative remainder, which no parsed hour can equal.
            Math.DivRem((targetTimeH + intPlus), 24, out chkTimeH);

            if (cnvTimeH != chkTimeH) {
                return false;
            }

            return true;

        }

        /// <summary>
        /// エラーのため指定UIのフォーカス！
        /// </summary>
        /// <param name="obj">指定 TextBox</param>
        public static void ErrorFocus(TextBox obj) {

            // Selecting the whole text before focusing lets the user type straight over the
            // rejected value.
            obj.SelectionStart = 0;
            obj.SelectionLength = obj.Text.Length;
            obj.Focus();

        }

        /// <summary>
        /// エラーのため指定UIのフォーカス！
        /// </summary>
        /// <param name="obj">指定 ComboBox</param>
        public static void ErrorFocus(ComboBox obj) {

            obj.SelectAll();
            obj.Focus();

        }

        /// <summary>
        /// エラーのため指定UIのフォーカス！
        /// </summary>
        /// <param name="obj">指定 DateTimePicker</param>
        public static void ErrorFocus(DateTimePicker obj) {
            
            // DateTimePicker has no text selection members, so the control is activated with
            // Select before Focus.
            obj.Select();
            obj.Focus();

        }

        /// <summary>
        /// 入力値が範囲内にあるか
        /// </summary>
        /// <param name="strPercent">入力値</param>
        /// <param name="intMIN">範囲の小さい値</param>
        /// <param name="intMAX">範囲の大きい値</param>
        /// <returns>範囲内の場合： true,範囲外の場合：false</returns>
        public static bool PercentRangeIsValid( string strPercent,
                                                Int32 intMIN,
                                                Int32 intMAX     ) {

            Int32 intPercent = 0;

            // 数値チェック
            if (Int32.TryParse(strPercent , out intPercent) == true) {

                // 範囲内チェック
                if (intMIN <= intPercent && intPercent <= intMAX) {
                    return true;
                } else {
                    // On failure this method reports through MessageBoxComment itself, naming the
                    // field 表示倍率, so callers only need the returned bool.
                    MessageBoxComment.NumericRangeError("表示倍率", intMAX, true, intMIN, true);
                    return false;
                }

            } else {

                // Any input that is not an Int32, including a decimal such as "50.5", gets the
                // integer error rather than the range error.
                MessageBoxComment.IntegerError("表示倍率");
                return false;

            }

        }

    }

}
