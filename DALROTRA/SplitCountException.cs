/*
 * Declares a parameterless exception type with no message or data of its own.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// CSVの1行の項目数が定義と異なる場合の例外
    /// </summary>
    public class SplitCountException : Exception
    {
        public SplitCountException()
        {
        }
    }
}
