/*
 * Centralises the program's message boxes. Every dialog carries the product name as its title,
 * error and information notices offer only OK, and confirmations return the DialogResult for the
 * caller to act on. Most methods are one-line wrappers that build a Japanese sentence from the
 * caller's item name or prefix and pass it to ErrorMessage.
 */
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 共通メッセージ表示
    /// </summary>
    public static class MessageBoxComment
    {
        private static void Show(string message, MessageBoxIcon icon)
        {
            // Single place that sets the title and the lone OK button for every error and
            // information notice.
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, icon);
        }

        private static string Limit(object value, bool equal, string equalText, string text)
        {
            // Appends one suffix to the value: equalText when equal is true, otherwise text.
            return value + (equal ? equalText : text);
        }

        /// <summary>エラーメッセージ</summary>
        public static void ErrorMessage(string message)
        {
            Show(message, MessageBoxIcon.Error);
        }

        /// <summary>情報メッセージ</summary>
        public static void InformationMessage(string message)
        {
            Show(message, MessageBoxIcon.Information);
        }

        /// <summary>確認メッセージ（はい／いいえ）</summary>
        /// <param name="defaultYes">true：「はい」を既定ボタンにする</param>
        public static DialogResult QuestionMessage(string message, bool defaultYes = false)
        {
            // The default button is No (Button2) unless defaultYes is set, so pressing Enter
            // answers No by default.
            return MessageBox.Show(message, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                defaultYes ? MessageBoxDefaultButton.Button1 : MessageBoxDefaultButton.Button2);
        }

        /// <summary>削除確認メッセージ</summary>
        public static DialogResult DeleteMessage(string target)
        {
            return MessageBox.Show(target + "を削除します。よろしいですか？", Application.ProductName,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        /// <summary>保存せずに閉じる確認メッセージ</summary>
        public static DialogResult NotSaveConfirmCancelMessage(string screenName)
        {
            // Button3 is Cancel, so the default answer is Cancel; callers receive Yes, No or
            // Cancel and must handle all three.
            return MessageBox.Show(screenName + "の内容は保存されていません。保存せずに閉じてもよろしいですか？", Application.ProductName,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
        }

        /// <summary>登録完了メッセージ</summary>
        public static void RegistrationMessage(string what)
        {
            InformationMessage(what + "を登録しました。");
        }

        /// <summary>未入力エラー</summary>
        public static void InputError(string item)
        {
            ErrorMessage(item + "が入力されていません。");
        }

        /// <summary>整数エラー</summary>
        public static void IntegerError(string item)
        {
            ErrorMessage(item + "には整数を入力してください。");
        }

        /// <summary>実数エラー</summary>
        public static void RealError(string item)
        {
            ErrorMessage(item + "には数値を入力してください。");
        }

        /// <summary>文字数エラー</summary>
        public static void CharacterCountError(string item, int maxChars)
        {
            // Example: item 名称 with 20 gives 「名称は20文字以内で入力してください。」.
            ErrorMessage(item + "は" + maxChars + "文字以内で入力してください。");
        }

        /// <summary>数値範囲エラー</summary>
        public static void NumericRangeError(string item, double max, bool maxEqual, double min, bool minEqual)
        {
            // Takes max before min but prints min first: ("DPI", 1000, true, 0, false) shows
            // 「DPIには0より大きく1000以下の値を入力してください。」.
            ErrorMessage(item + "には" + Limit(min, minEqual, "以上", "より大きく") + Limit(max, maxEqual, "以下", "未満") + "の値を入力してください。");
        }

        /// <summary>最小値エラー</summary>
        public static void NumericMinError(string item, double min, bool minEqual)
        {
            // Example: ("距離", 0, false) shows 「距離には0より大きい値を入力してください。」.
            ErrorMessage(item + "には" + Limit(min, minEqual, "以上", "より大きい") + "値を入力してください。");
        }

        /// <summary>日付の前後エラー</summary>
        public static void SmallLargeDateError(string item)
        {
            ErrorMessage(item + "の開始日が終了日より後になっています。");
        }

        /// <summary>ファイルなしエラー</summary>
        public static void FileNotFoundMessage(string path)
        {
            // The path follows on its own line after the notice.
            ErrorMessage("ファイルが見つかりません。\n" + path);
        }

        /// <summary>ファイル入出力エラー</summary>
        public static void IOMessage()
        {
            ErrorMessage("ファイルの読み書き中にエラーが発生しました。ファイルが他のプログラムで使用されていないか確認してください。");
        }

        /// <summary>項目数エラー</summary>
        public static void SplitCountMessage(string linePrefix)
        {
            // linePrefix is joined with no separator, so the caller supplies any line reference
            // and punctuation it needs.
            ErrorMessage(linePrefix + "カンマ区切りの項目数が正しくありません。");
        }

        /// <summary>余分なデータのエラー</summary>
        public static void ExtraDataMessage(string linePrefix)
        {
            ErrorMessage(linePrefix + "空欄であるべき項目にデータがあります。");
        }

        /// <summary>レコード過多エラー</summary>
        public static void ExcessRecordMessage()
        {
            ErrorMessage("データの行数が指定された件数より多くなっています。");
        }

        /// <summary>レコード不足エラー</summary>
        public static void LackRecordMessage()
        {
            ErrorMessage("データの行数が指定された件数より少なくなっています。");
        }

        /// <summary>DB更新時の引数エラー</summary>
        public static void ArgumentMessage(string tables)
        {
            // tables names what was being updated; the four update-error methods differ only in
            // the reason given.
            ErrorMessage(tables + "の更新中に引数エラーが発生しました。");
        }

        /// <summary>DB更新時の無効な操作エラー</summary>
        public static void InvalidOperation2Message(string tables)
        {
            ErrorMessage(tables + "の更新中に無効な操作が行われました。");
        }

        /// <summary>DB更新時の制約エラー</summary>
        public static void ConstraintMessage(string tables)
        {
            ErrorMessage(tables + "の更新中に制約違反（キーの重複など）が発生しました。");
        }

        /// <summary>DB更新時のNULL不許可エラー</summary>
        public static void NoNullAllowedMessage(string tables)
        {
            ErrorMessage(tables + "の更新中に、NULLを許可しない項目にNULLが設定されました。");
        }

        /// <summary>データベースエラー</summary>
        public static void DataBaseError(string operation, bool flag)
        {
            ErrorMessage(operation + "中にデータベースエラーが発生しました。");
        }
    }
}
