/*
 * Sixteen setting keys for log, database connection, folder, scale bar and font entries, numbered
 * 0 to 15 by default.
 */
using systemio = System.IO;

namespace DALROTRA
{
    public enum SettingItem
    {
        LogFolder,
        DatabaseType, ConnectionString, DbPath,
        Server, Account, Password, Port, SelectedProjectID,
        BinFolder, TmpFolder, ReadOnlyFolder, ResultFolder,
        ScaleBarLocation, LogFile, SystemFont,
    }
}
