/*
 * Thrown without a message when a field that must be blank holds data.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// 空欄であるべき項目にデータがある場合の例外
    /// </summary>
    public class ExtraDataException : Exception
    {
        public ExtraDataException()
        {
        }
    }
}
