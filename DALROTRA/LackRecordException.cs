/*
 * Thrown without a message when there are fewer data rows than defined.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// データ行数が定義より少ない場合の例外
    /// </summary>
    public class LackRecordException : Exception
    {
        public LackRecordException()
        {
        }
    }
}
