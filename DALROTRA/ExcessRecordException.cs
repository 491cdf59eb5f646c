/*
 * Thrown without a message when there are more data rows than defined.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// データ行数が定義より多い場合の例外
    /// </summary>
    public class ExcessRecordException : Exception
    {
        public ExcessRecordException()
        {
        }
    }
}
