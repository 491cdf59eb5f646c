// Stand-in for SQL Server Compact's SqlCeException (System.Data.SqlServerCe, not served by any
// registry): the error raised when the old database file cannot be opened or read.
using System;

namespace System.Data.SqlServerCe
{
    public class SqlCeException : Exception
    {
        public SqlCeException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
