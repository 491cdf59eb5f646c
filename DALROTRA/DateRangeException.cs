/*
 * Thrown without a message when a record's date lies outside the period.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// データの日付が対象期間の範囲外である場合の例外
    /// </summary>
    public class DateRangeException : Exception
    {
        public DateRangeException()
        {
        }
    }
}
