/*
 * Thrown without a message when a number falls outside its defined range.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// 数値が定義された範囲外である場合の例外
    /// </summary>
    public class CheckDataException : Exception
    {
        public CheckDataException()
        {
        }
    }
}
