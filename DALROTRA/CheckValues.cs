/*
 * Validates user-entered strings for the forms: whether a value is present, whether it parses as a
 * given ValueType, whether it meets lower, upper or range bounds, and whether a name is already
 * used in the database. Each string-returning check gives an empty string on success and a
 * Japanese error message otherwise, so callers can test the length or join several results. Every
 * bound and format check first calls the bool CanConvertValue overload. It then compares as long
 * for the three integer types and as double for FLOAT and DOUBLE. The ShowTextBoxValidatedResult
 * overloads colour a box white or light pink from one such message, and CheckInputTextBox applies
 * the same colouring across many boxes at once.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    public class CheckValues
    {
        /// <summary>
        ///数値型へのキャストチェック
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static bool CanConvertValue(string value, ValueType type)
        {
            // Stays false for any type outside the five handled cases, so an unknown ValueType
            // counts as unconvertible.
            bool ret = false;
            // Each case calls the matching TryParse with the default number styles and the current
            // culture, and the parsed value is discarded. Integer types accept surrounding
            // whitespace and a leading sign but no decimal point. So "1.5" fails INT32, and
            // "32768" fails INT16 because it exceeds 32767, while it passes INT32.
            switch (type)
            {
                case ValueType.INT16:
                    short s;
                    ret = short.TryParse(value, out s);
                    break;
                case ValueType.INT32:
                    int i;
                    ret = int.TryParse(value, out i);
                    break;
                case ValueType.INT64:
                    long l;
                    ret = long.TryParse(value, out l);
                    break;
                // Float and double parsing also accept a decimal point, an exponent and group
                // separators, so "1e3" passes here.
                case ValueType.FLOAT:
                    float f;
                    ret = float.TryParse(value, out f);
                    break;
                case ValueType.DOUBLE:
                    double d;
                    ret = double.TryParse(value, out d);
                    break;
            }
            return ret;
        }
        /// <summary>
        /// 入力あるかチェック
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CheckInputValue(string value, string name)
        {
            string ret = "";
            // A null value throws here, and whitespace-only input counts as empty, so "  " yields
            // the message.
            if (0 == value.Trim().Length)
            {
                ret = string.Format("{0}を指定してください。", name);
            }
            return ret;
        }
        /// <summary>
        /// 数値に変換できるかチェック
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string CanConvertValue(string value, string name, ValueType type)
        {
            string ret = "";
            // Only the format is checked here; the bounds are left to CheckMinValue, CheckMaxValue
            // or CheckRangeValue.
            if (false == CanConvertValue(value, type))
            {
                // The message names the type through ValueTypeHelper.Name. It asks for a number
                // for FLOAT and DOUBLE and for an integer for the three integer types.
                ret = string.Format("{0}の書式が不正です。\r\n{1}型の半角{2}で指定してください。",
                    name, type.Name(),
                    (ValueType.FLOAT == type || ValueType.DOUBLE == type ? "数値" : "整数"));
            }
            return ret;
        }
        /// <summary>
        /// 最小値チェック
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="minValue"></param>
        /// <returns></returns>
        public static string CheckMinValue(string value, string name, ValueType type, object minValue, bool flg = false)
        {
            string ret = "";
            // flg true makes the minimum inclusive and false makes it exclusive. For example,
            // value "5" with minimum 5 passes when flg is true but gets the "greater than" message
            // when flg is false.
            if (CanConvertValue(value, type))
            {
                switch (type)
                {
                    case ValueType.INT16:
                    case ValueType.INT32:
                    case ValueType.INT64:
                        // All three integer types compare as long, which holds any short or int
                        // the parse accepted. minValue goes through Convert.ToInt64, so it must be
                        // a number or a numeric string.
                        long val = Convert.ToInt64(value);
                        long min = Convert.ToInt64(minValue);
                        if (flg && val < min)
                        {
                            ret = string.Format("{0}には{1}以上の整数を指定してください。", name, min);
                        }
                        else if (false == flg && val <= min)
                        {
                            ret = string.Format("{0}には{1}より大きい整数を指定してください。", name, min);
                        }
                        break;
                    case ValueType.FLOAT:
                    case ValueType.DOUBLE:
                        double dval = Convert.ToDouble(value);
                        double dmin = Convert.ToDouble(minValue);
                        if (flg && dval < dmin)
                        {
                            ret = string.Format("{0}には{1}以上の数値を指定してください。", name, dmin);
                        }
                        else if (false == flg && dval <= dmin)
                        {
                            ret = string.Format("{0}には{1}より大きい数値を指定してください。", name, dmin);
                        }
                        break;
                }
            }
            else
            {
                // Unparsable input, including an empty string, gets the bound message rather than
                // a format message, built from minValue as passed. A type outside the five handled
                // ones leaves the result empty.
                switch (type)
                {
                    case ValueType.INT16:
                    case ValueType.INT32:
                    case ValueType.INT64:
                        ret = string.Format("{0}には{1}{2}整数を指定してください。", name, minValue, flg ? "以上の" : "より大きな");
                        break;
                    case ValueType.FLOAT:
                    case ValueType.DOUBLE:
                        ret = string.Format("{0}には{1}{2}数値を指定してください。", name, minValue, flg ? "以上の" : "より大きな");
                        break;
                }
            }
            return ret;
        }
        /// <summary>
        /// 最大値チェック
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="maxValue"></param>
        /// <returns></returns>
        public static string CheckMaxValue(string value, string name, ValueType type, object maxValue, bool flg)
        {
            string ret = "";
            // Mirrors CheckMinValue with the comparison reversed: flg true allows a value equal to
            // the maximum and false rejects it, so "10" against a maximum of 10 passes only when
            // flg is true. Unlike CheckMinValue, flg has no default here.
            if (CanConvertValue(value, type))
            {
                switch (type)
                {
                    case ValueType.INT16:
                    case ValueType.INT32:
                    case ValueType.INT64:
                        long val = Convert.ToInt64(value);
                        long max = Convert.ToInt64(maxValue);
                        if (flg && max < val)
                        {
                            ret = string.Format("{0}には{1}以下の整数を指定してください。", name, max);
                        }
                        else if (false == flg && max <= val)
                        {
                            ret = string.Format("{0}には{1}未満の整数を指定してください。", name, max);
                        }
                        break;
                    case ValueType.FLOAT:
                    case ValueType.DOUBLE:
                        double dval = Convert.ToDouble(value);
                        double dmax = Convert.ToDouble(maxValue);
                        if (flg && dmax < dval)
                        {
                            ret = string.Format("{0}には{1}以下の数値を指定してください。", name, dmax);
                        }
                        else if (false == flg && dmax <= dval)
                        {
                            ret = string.Format("{0}には{1}未満の数値を指定してください。", name, dmax);
                        }
                        break;
                }
            }
            else
            {
                // Unparsable input again gets the bound message, built from the raw maxValue
                // object rather than a converted number.
                switch (type)
                {
                    case ValueType.INT16:
                    case ValueType.INT32:
                    case ValueType.INT64:
                        ret = string.Format("{0}には{1}{2}整数を指定してください。", name, maxValue, flg ? "以下の" : "未満の");
                        break;
                    case ValueType.FLOAT:
                    case ValueType.DOUBLE:
                        ret = string.Format("{0}には{1}{2}数値を指定してください。", name, maxValue, flg ? "以下の" : "未満の");
                        break;
                }
            }
            return ret;
        }
        /// <summary>
        /// 値の範囲チェック
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <param name="type"></param>
        /// <param name="minValue"></param>
        /// <param name="maxValue"></param>
        /// <param name="minFlg">true:「以上」,false「より大きい」</param>
        /// <param name="maxflg">true:「以下」,false「未満」</param>
        /// <returns></returns>
        public static string CheckRangeValue(string value, string name, ValueType type, object minValue, object maxValue, bool minFlg, bool maxflg)
        {
            // bb is always true, so minFlg == bb and maxflg == bb simply test the two flags.
            bool bb = true;
            string ret = "";
            if (CanConvertValue(value, type))
            {
                switch (type)
                {
                    case ValueType.INT16:
                    case ValueType.INT32:
                    case ValueType.INT64:
                        // Integer bounds compare as long, and the four branches choose an
                        // inclusive or exclusive end for each bound from minFlg and maxflg.
                        long val = Convert.ToInt64(value);
                        long min = Convert.ToInt64(minValue);
                        long max = Convert.ToInt64(maxValue);
                        if (minFlg == bb)
                        {
                            if (maxflg == bb)
                            {
                                if (false == (val >= min && max >= val))
                                {
                                    ret = string.Format("{0}には{1}以上{2}以下の整数を指定してください。", name, min, max);
                                }
                            }
                            else
                            {
                                // Worked case: with min 1, max 10, minFlg true and maxflg false,
                                // val 10 fails max > val and gets the inclusive-minimum,
                                // exclusive-maximum message, while val 1 passes.
                                if (false == (val >= min && max > val))
                                {
                                    ret = string.Format("{0}には{1}以上{2}未満の整数を指定してください。", name, min, max);
                                }
                            }
                        }
                        else
                        {
                            if (maxflg == bb)
                            {
                                if (false == (val > min && max >= val))
                                {
                                    ret = string.Format("{0}には{1}を超え{2}以下の整数を指定してください。", name, min, max);
                                }
                            }
                            else
                            {
                                if (false == (val > min && max > val))
                                {
                                    ret = string.Format("{0}には{1}を超え{2}未満の整数を指定してください。", name, min, max);
                                }
                            }
                        }
                        break;
                    case ValueType.FLOAT:
                    case ValueType.DOUBLE:
                        double dval = Convert.ToDouble(value);
                        double dmin = Convert.ToDouble(minValue);
                        double dmax = Convert.ToDouble(maxValue);
                        if (minFlg == bb)
                        {
                            if (maxflg == bb)
                            {
                                // The double branch tests the out-of-range condition directly
                                // instead of negating the in-range one as the integer branch does;
                                // for numbers both give the same result.
                                if (dval < dmin || dmax < dval)
                                {
                                    ret = string.Format("{0}には{1}以上{2}以下の数値を指定してください。", name, dmin, dmax);
                                }
                            }
                            else
                            {
                                if (dval < dmin || dmax <= dval)
                                {
                                    ret = string.Format("{0}には{1}以上{2}未満の数値を指定してください。", name, dmin, dmax);
                                }
                            }
                        }
                        else
                        {
                            if (maxflg == bb)
                            {
                                if (dval <= dmin || dmax < dval)
                                {
                                    ret = string.Format("{0}には{1}より大きく{2}以下の数値を指定してください。", name, dmin, dmax);
                                }
                            }
                            else
                            {
                                if (dval <= dmin || dmax <= dval)
                                {
                                    ret = string.Format("{0}には{1}より大きく{2}未満の数値を指定してください。", name, dmin, dmax);
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                // For unparsable input the message joins both bounds as passed, and each flag
                // chooses the wording for its end.
                switch (type)
                {
                    case ValueType.INT16:
                    case ValueType.INT32:
                    case ValueType.INT64:
                        ret = string.Format("{0}には{1}{2}{3}{4}整数を指定してください。", name,
                            minValue, minFlg ? "以上で" : "より大きく",
                            maxValue, maxflg ? "以下の" : "未満の");
                        break;
                    case ValueType.FLOAT:
                    case ValueType.DOUBLE:
                        ret = string.Format("{0}には{1}{2}{3}{4}数値を指定してください。", name,
                            minValue, minFlg ? "以上で" : "より大きく",
                            maxValue, maxflg ? "以下の" : "未満の");
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// TextBoxのBackColorを入力チェック結果（エラーメッセージ）で制御する
        /// ※エラーメッセージがない時は白色にする
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="message"></param>
        public static void ShowTextBoxValidatedResult(TextBox tb, string message = "")
        {
            // An empty message means the check passed; a null message throws here.
            if (0 == message.Length)
            {
                tb.BackColor = System.Drawing.Color.White;
            }
            else
            {
                // On failure the box turns light pink and takes focus before the modal error
                // dialog opens.
                tb.BackColor = System.Drawing.Color.LightPink;
                tb.Focus();
                MessageBox.Show(message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// RichTextBoxのBackColorを入力チェック結果（エラーメッセージ）で制御する
        /// ※エラーメッセージがない時は白色にする
        /// </summary>
        /// <param name="rtb"></param>
        /// <param name="message"></param>
        public static void ShowTextBoxValidatedResult(RichTextBox rtb, string message = "")
        {
            // Behaves the same as the TextBox overload, for a RichTextBox.
            if (0 == message.Length)
            {
                rtb.BackColor = System.Drawing.Color.White;
            }
            else
            {
                rtb.BackColor = System.Drawing.Color.LightPink;
                rtb.Focus();
                MessageBox.Show(message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 名前の重複チェック(使用できない文字のチェック付き)
        /// </summary>
        /// <param name="projectID"></param>
        /// <param name="currentID"></param>
        /// <param name="table"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CheckDuplicateName(int projectID, int currentID, TableName table, string name)
        {
            string ret = "";
            // Forbidden characters are rejected before any database access, and the early message
            // lists them.
            if (HaveUnSafePathString(name))
            {
                //ファイル名・ディレクトリ名にできない文字があるか
                return table.DisplayName() + "名には次の半角文字は使用できません。\r\n\\ / : * ? < > | ' \"";
            }
            // BOUNDARY names are looked up in the BUILDING table, so building and boundary names
            // must be unique together within a project, as the message below states. The row whose
            // main ID equals currentID is excluded, so a record being edited does not match
            // itself. Single quotes are doubled to keep the name inside the SQL string literal.
            string sql = string.Format("SELECT count(*) FROM {0} WHERE PROJECT_ID = {1} AND {2} != {3} AND {4} = '{5}'",
                table == TableName.BOUNDARY ? TableName.BUILDING.ToString() : table.ToString(),
                projectID, table.MainIDColumn(), currentID, table.NameColumn(), name.Replace("'", "''"));
            // The connection from Common.GetDbInstance is disposed when the using block ends.
            using (IDatabase conn = Common.GetDbInstance())
            {
                object obj = conn.ExecuteScalar(sql);

                // A count above zero means another row in the same project already uses the name.
                if (0 < Convert.ToInt32(obj))
                {
                    if (TableName.BUILDING == table || TableName.BOUNDARY == table)
                    {
                        ret = string.Format("「{0}」は登録済みです。建屋名と敷地境界名は\r\n建屋と敷地境界合わせてユニークである必要があります。", name);
                    }
                    else
                    {
                        ret = string.Format("{0}名「{1}」は登録済みです。\r\n異なる名称を指定してください。", table.DisplayName(), name);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// 名前にファイル名にできない文字が含まれていないか
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool HaveUnSafePathString(string name)
        {
            // Returns true if any of these ten characters appears: \ / : * ? " < > | or an
            // apostrophe. A null name throws at Trim.
            string tname = name.Trim();
            return  -1 < tname.IndexOf("\\") ||
                    -1 < tname.IndexOf("/") ||
                    -1 < tname.IndexOf(":") ||
                    -1 < tname.IndexOf("*") ||
                    -1 < tname.IndexOf("?") ||
                    -1 < tname.IndexOf("\"") ||
                    -1 < tname.IndexOf("<") ||
                    -1 < tname.IndexOf(">") ||
                    -1 < tname.IndexOf("|") ||
                    -1 < tname.IndexOf("'");
        }

        /// <summary>
        /// 名前の重複チェック(使用できない文字のチェック付き)
        /// </summary>
        /// <param name="id">現在の値</param>
        /// <param name="tn"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CheckDuplicateName(int id, TableName tn, string name)
        {
            string ret = "";
            //ファイル名・ディレクトリ名にできない文字があるか
            if (HaveUnSafePathString(name))
            {
                return tn.DisplayName() + "名には次の半角文字は使用できません。\r\n\\ / : * ? < > | ' \"";
            }

            // Unlike the project overload, the count covers the whole table with no PROJECT_ID
            // filter, and it uses tn directly, so BOUNDARY is not redirected to BUILDING.
            string sql = string.Format("SELECT count(*) FROM {0} WHERE {1} != {2} AND {3} = '{4}'",
                tn.ToString(), tn.MainIDColumn(), id, tn.NameColumn(), name.Replace("'", "''"));
            using (IDatabase conn = Common.GetDbInstance())
            {
                object obj = conn.ExecuteScalar(sql);

                if (0 < Convert.ToInt32(obj))
                {
                    ret = string.Format("{0}名「{1}」は登録済みです。\r\n異なる名称を指定してください。", tn.DisplayName(), name);
                }
            }            
            return ret;
        }
        /// <summary>
        /// 入力あるかをTextBoxのオブジェクト配列でチェック
        /// </summary>
        /// <param name="txtBoxes"></param>
        /// <returns></returns>
        public static string CheckInputTextBox(params TextBox[] txtBoxes)
        {
            StringBuilder sb = new StringBuilder();
            string tmp = "";
            foreach (var tb in txtBoxes)
            {
                // Each box's Tag must hold the field name used in the message, and a null Tag
                // throws. CheckInputValue trims the text again.
                tmp = CheckInputValue(tb.Text.Trim(), tb.Tag.ToString());
                if (0 < tmp.Length)
                {
                    // Messages from every empty box are collected one per line, so the user sees
                    // all missing fields at once. The result is empty only when every box has
                    // text.
                    sb.AppendLine(tmp);
                }
                // Every box is recoloured on each call, so a box marked pink earlier turns white
                // once it is filled.
                tb.BackColor = ((0 == tmp.Length) ? System.Drawing.Color.White : System.Drawing.Color.LightPink);
            }
            return sb.ToString();
        }
        /// <summary>
        /// 入力あるかをRichTextBoxのオブジェクト配列でチェック
        /// </summary>
        /// <param name="txtBoxes"></param>
        /// <returns></returns>
        public static string CheckInputTextBox(params RichTextBox[] txtBoxes)
        {
            StringBuilder sb = new StringBuilder();
            string tmp = "";
            foreach (var tb in txtBoxes)
            {
                // Same as the TextBox overload, and each RichTextBox's Tag must also be non-null.
                tmp = CheckInputValue(tb.Text.Trim(), tb.Tag.ToString());
                if (0 < tmp.Length)
                {
                    sb.AppendLine(tmp);
                }
                tb.BackColor = ((0 == tmp.Length) ? System.Drawing.Color.White : System.Drawing.Color.LightPink);
            }
            return sb.ToString();
        }
    }
}
