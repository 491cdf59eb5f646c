/*
 * Signals a failed input check whose message has already been shown.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// 入力チェックエラー（メッセージは表示済み）場合の例外
    /// </summary>
    public class CheckDataMessageException : Exception
    {
        public CheckDataMessageException()
        {
        }
    }
}
