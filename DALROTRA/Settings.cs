/*
 * Holds the shared settings as public fields. The class is marked Serializable, so all of them,
 * including a database type that defaults to SQLite, are written and read together.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// 共通設定情報（Settings.conf にシリアライズされる）
    /// </summary>
    [Serializable]
    public class Settings
    {
        public string LogFolder;
        public string LogFile;
        public string DbConnectionString;
        public string DbPath;
        public string BinFolder;
        public string TmpFolder;
        public string ReadOnlyFolder;
        public string ResultFolder;
        public string SystemFont;
        public DatabaseType Database = DatabaseType.SQLite;
        public int SelectedProjectID;
        public int ScaleBarLocation;
    }
}
