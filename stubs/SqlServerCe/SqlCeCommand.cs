// Stand-in for SQL Server Compact's SqlCeCommand (System.Data.SqlServerCe, not served by any
// registry): a command on the SQLite connection behind SqlCeConnection.
using System.Data.SQLite;

namespace System.Data.SqlServerCe
{
    public class SqlCeCommand : IDisposable
    {
        private readonly SQLiteCommand command;

        internal SqlCeCommand(SQLiteCommand command)
        {
            this.command = command;
        }

        public string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public void Dispose()
        {
            command.Dispose();
        }
    }
}
