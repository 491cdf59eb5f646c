/*
 * Static helpers for a desktop app. They keep the settings as a binary-serialized file next to the
 * entry assembly, open SQLite or MySQL database wrappers, and build SQL text to copy, delete and
 * read rows across related tables. ReadSettings deserializes the file, creating it first through
 * ResetSystemPath when it is missing. When a connection string is set, it then refreshes
 * SelectedProjectID from the PROJECT table. SaveSettings writes the file back and, unless isNew is
 * set, moves the PROJECT selection flag. Most database helpers call GetDbInstance without
 * arguments, so each one reads the settings file again. Slow queries and hash calculations run on
 * a task while the UI thread repaints a progress form until a completion flag is set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// Every member is static. The only mutable state is held in the public static fields
    /// logFileName and Version, so the class behaves as one shared instance for the whole process.
    /// </summary>
    public class Common
    {
        /// <summary>
        /// Only a bare file name. SaveSettings and ReadSettings join it to the entry assembly's
        /// folder, so the settings live beside the executable and are shared by every user who runs
        /// that copy.
        /// </summary>
        private static readonly string paraFileName = "Settings.conf";

        /// <summary>
        /// 共通設定ファイル保存
        /// </summary>
        /// <param name="s">設定情報クラス</param>
        public static void SaveSettings(Settings s, bool isNew = false)
        {
            //共通設定ファイル保存パスを取得
            string basePath = Assembly.GetEntryAssembly().Location;

            //ファイルシリアライズ
            string path = Path.Combine(Path.GetDirectoryName(basePath), paraFileName);
            // BinaryFormatter writes the whole Settings object graph. ReadSettings reads it back
            // with the same formatter, so adding, renaming or retyping Settings fields changes
            // whether files written earlier can still be deserialized.
            BinaryFormatter f = new BinaryFormatter();
            // FileMode.Create replaces an existing file or creates a new one. If Serialize throws
            // partway, the settings file is left holding only what was written before the failure.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            {
                f.Serialize(fs, s);
            }

            // The database step is skipped when isNew is true. ResetSystemPath and
            // CheckFolderSetteing pass true, so settings can be saved before any database has been
            // configured.
            if (!isNew)
            {
                List<string> q = new List<string>();
                // The flag is cleared everywhere before it is set, so after both statements only
                // rows whose PROJECT_ID equals SelectedProjectID are marked. With
                // SelectedProjectID -1 no row matches and no project remains selected.
                q.Add("UPDATE PROJECT SET SELECTED = 0 WHERE SELECTED <> 0");
                q.Add(string.Format("UPDATE PROJECT SET SELECTED = 1 WHERE PROJECT_ID = {0}", s.SelectedProjectID));

                using (var db = GetDbInstance(s))
                {
                    // The two statements run in list order. Reversing them would clear the flag
                    // that the second statement had just set.
                    db.ExecuteQueries(q.ToArray());
                }
            }
        }

        /// <summary>
        /// 共通設定ファイル読込
        /// </summary>
        /// <returns>設定情報</returns>
        public static Settings ReadSettings()
        {
            StackFrame st = new StackFrame();

            // The settings path is the entry assembly's folder plus paraFileName. An executable in
            // folder X therefore reads X\Settings.conf.
            string basePath = Assembly.GetEntryAssembly().Location;

            //共通設定ファイル保存パスを取得
            string path = Path.Combine(Path.GetDirectoryName(basePath), paraFileName);

            Settings s = null;
            // A missing file is replaced by defaults. ResetSystemPath(true) builds a new Settings
            // without reading the file and saves it with isNew true, so the file exists before the
            // Open below and no database call is made.
            if (!File.Exists(path)) //共通設定ファイルがない場合
            {
                //共通設定ファイルの初期化
                ResetSystemPath(true);
            }

            //ファイルデシリアライズ
            BinaryFormatter f = new BinaryFormatter();
            // FileMode.Open and Deserialize exceptions are not caught here. A locked, truncated or
            // incompatible file makes ReadSettings throw to its caller.
            using (FileStream fs = new FileStream(path, FileMode.Open))
            {
                s = (Settings)f.Deserialize(fs);
            }

            // Any failure in the project lookup is swallowed. The settings are then returned with
            // the SelectedProjectID value that was stored in the file.
            try
            {
                //ここでSelectedProjectIDの更新を行う
                if (s.DbConnectionString != null && 0 < s.DbConnectionString.Length)
                {
                    // Reads the project that SaveSettings flagged with SELECTED = 1. ExecuteScalar
                    // yields the first column of the first row, so if several rows were flagged
                    // only one of them would be used.
                    string q = "SELECT PROJECT_ID FROM PROJECT WHERE SELECTED = 1";
                    using (var db = GetDbInstance(s))
                    {
                        var id = db.ExecuteScalar(q);
                        // A null result (no flagged project) becomes -1, the same value
                        // ResetSystemPath stores for a new settings file. A numeric ID such as 12
                        // is converted to the int 12.
                        s.SelectedProjectID = (id == null) ? -1 : Convert.ToInt32(id);
                    }
                }
            }
            catch { }

            return s;
        }

        /// <summary>
        /// 共通設定ファイルの値を初期化
        /// </summary>
        public static void ResetSystemPath(bool isNew = false)
        {
            // The folders set below are all placed under the executable's directory, the same base
            // used for the settings file.
            string basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            Settings s;
            // With isNew true a blank Settings is built. Otherwise the current settings are
            // loaded, so the connection string, database type and DbPath survive and only the
            // folders and font are reset.
            if (isNew)
            {
                s = new Settings();
                // -1 stands for "no project selected", matching what ReadSettings assigns when no
                // PROJECT row is flagged.
                s.SelectedProjectID = -1;
                s.ScaleBarLocation = 3; //初期値は右下
            }
            else
            {
                s = ReadSettings();
            }

            // These folder names match the ones CheckFolderSetteing writes, so both methods
            // produce the same layout relative to the executable.
            s.LogFolder = Path.Combine(basePath, "log");
            s.BinFolder = Path.Combine(basePath, "bin");
            s.TmpFolder = Path.Combine(basePath, "tmp");
            s.ResultFolder = Path.Combine(basePath, "result");
            s.ReadOnlyFolder = Path.Combine(basePath, "readonly");
            // GetSystemFont picks a family from the installed fonts by a fixed ranking, so a reset
            // can store a different font on a different machine.
            s.SystemFont = GetSystemFont(); //フォント追加

            // Saved with isNew true, so the PROJECT table is not touched. On the isNew path no
            // database may exist yet.
            SaveSettings(s, true);
        }

        /// <summary>
        /// 設定ファイルの値を入れ替え
        /// </summary>
        /// <param name="item">SettingItem</param>
        /// <param name="value">値</param>
        public static void WriteSettingValue(SettingItem item, object value, bool isNew = false)
        {
            // Read-modify-write. The whole Settings object is loaded, one field is replaced, and
            // everything is saved again. Because ReadSettings refreshes SelectedProjectID from the
            // database first, that refreshed value is what gets written back unless
            // SelectedProjectID is the item being changed.
            Settings s = ReadSettings();
            // An item with no case here, such as SettingItem.Server, leaves the settings unchanged
            // but still goes through SaveSettings below. Cases that call value.ToString() throw
            // when value is null.
            switch (item)
            {
                case SettingItem.LogFolder:
                    s.LogFolder = value.ToString();
                    break;
                case SettingItem.ConnectionString:
                    s.DbConnectionString = value.ToString();
                    break;
                case SettingItem.DatabaseType:
                    // An unboxing cast. value has to be a boxed DatabaseType; a string such as
                    // "SQLite" throws InvalidCastException.
                    s.Database = (DatabaseType)value;
                    break;
                case SettingItem.SelectedProjectID:
                    // Convert.ToInt32 accepts numbers or numeric strings, so 5 and "5" both store
                    // 5. With isNew false, SaveSettings then flags project 5 in the PROJECT table.
                    s.SelectedProjectID = Convert.ToInt32(value);
                    break;
                case SettingItem.BinFolder:
                    s.BinFolder = value.ToString();
                    break;
                case SettingItem.TmpFolder:
                    s.TmpFolder = value.ToString();
                    break;
                case SettingItem.ResultFolder:
                    s.ResultFolder = value.ToString();
                    break;
                case SettingItem.ReadOnlyFolder:
                    s.ReadOnlyFolder = value.ToString();
                    break;
                case SettingItem.DbPath:
                    s.DbPath = value.ToString();
                    break;
                case SettingItem.ScaleBarLocation:
                    // Stored as an int. ResetSystemPath uses 3 as the default for new settings
                    // files.
                    s.ScaleBarLocation = Convert.ToInt32(value);
                    break;
                case SettingItem.LogFile:
                    s.LogFile = value.ToString();
                    break;
                case SettingItem.SystemFont:
                    s.SystemFont = value.ToString();
                    break;
            }

            //保存
            SaveSettings(s, isNew);
        }

        /// <summary>
        /// 共通設定ファイルから値を取得
        /// </summary>
        /// <param name="item">取得する値</param>
        /// <returns>取得した値</returns>
        public static object ReadSettingValue(SettingItem item, Settings s = null)
        {
            // Callers that already hold a Settings object can pass it in to skip another file read
            // and project lookup.
            if (s == null)
            {
                s = ReadSettings();
            }

            // Values come back boxed as object. Callers convert them, for example with ToString()
            // for folders or Convert.ToInt32 for SelectedProjectID.
            switch (item)
            {
                case SettingItem.LogFolder:
                    return s.LogFolder;
                case SettingItem.LogFile:
                    return s.LogFile;
                case SettingItem.ConnectionString:
                    return s.DbConnectionString;
                case SettingItem.DatabaseType:
                    return s.Database;
                case SettingItem.SelectedProjectID:
                    return s.SelectedProjectID;
                case SettingItem.BinFolder:
                    return s.BinFolder;
                case SettingItem.TmpFolder:
                    return s.TmpFolder;
                case SettingItem.ReadOnlyFolder:
                    return s.ReadOnlyFolder;
                case SettingItem.ResultFolder:
                    return s.ResultFolder;
                case SettingItem.ScaleBarLocation:
                    return s.ScaleBarLocation;
                case SettingItem.SystemFont:
                    return s.SystemFont;
                // Any item without its own case, including SettingItem.DbPath, ends here and
                // returns an empty string. Only SettingItem.Server with a non-empty DbPath returns
                // something else.
                default:
                    string rt = "";
                    if (item == SettingItem.Server && 0 < s.DbPath.ToString().Length)
                    {
                        // Server returns only the file name of DbPath. A path ending in
                        // data\sample.db yields "sample.db".
                        rt = Path.GetFileName(s.DbPath.ToString());
                    }
                    return rt;
            }
        }

        /// <summary>
        /// DBオブジェクトインスタンス取得
        /// </summary>
        /// <returns>DBオブジェクトインスタンス</returns>
        public static IDatabase GetDbInstance(Settings s = null)
        {
            // Without an argument the settings are loaded from the file, which also runs the
            // project lookup in ReadSettings.
            if (s == null)
            {
                s = ReadSettings();
            }

            // Only the database type comes from s. The connection string on the next line is built
            // from the DbPath in the settings file, not from any field of s.
            DatabaseType dbType = s.Database;
            string conString = CreateDBConnectionString();

            try
            {
                switch (dbType)
                {
                    case DatabaseType.SQLite:
                        // The connection string starts with "Data Source=<path>;", which is 12
                        // characters before the path. Taking the first ';' segment and dropping
                        // those 12 characters leaves the path. For "Data
                        // Source=C:\db\a.db;Version=3;..." this gives C:\db\a.db.
                        string file = conString.Split(';')[0].Substring(12);
                        // The file is checked before opening, so a missing database shows up as a
                        // FileNotFoundException that names the path.
                        if (!File.Exists(file))
                        {
                            throw new FileNotFoundException(string.Format("指定されたデータベースファイル［{0}］が見つかりません。", file));
                        }
                        // The wrapper is opened before it is returned. The caller owns it and is
                        // expected to dispose it, as the using blocks throughout this class do.
                        DbSQLite db = new DbSQLite(conString);
                        db.Open();
                        return db;
                    case DatabaseType.MySQL:
                        // The MySQL branch opens the connection directly with no file check.
                        DbMySQL db2 = new DbMySQL(conString);
                        db2.Open();
                        return db2;
                    // Any other DatabaseType value returns null instead of a connection.
                    default:
                        return null;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// SQLiteのDBオブジェクトインスタンス取得
        /// </summary>
        /// <param name="conString">接続コネクション</param>
        /// <returns>SQLite用DBオブジェクト</returns>
        public static IDatabase GetDbInstance(string conString, bool fc = true)
        {
            try
            {
                // With fc false the existence check is skipped. Whether a missing file is then
                // created or rejected depends on the connection string, for example on the
                // FailIfMissing option that CreateDBConnectionString adds unless isNew is true.
                if (fc == true)
                {
                    // Uses the same 12-character "Data Source=" prefix rule as the settings-based
                    // overload, so the string has to start with Data Source for the path to be
                    // extracted correctly.
                    string file = conString.Split(';')[0].Substring(12);
                    if (!File.Exists(file))
                    {
                        throw new FileNotFoundException(string.Format("指定されたデータベースファイル［{0}］が見つかりません。", file));
                    }
                }
                // This overload creates a SQLite wrapper no matter which database type the
                // settings hold.
                DbSQLite db = new DbSQLite(conString);
                db.Open();
                return db;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// データベース接続文字列を作成します。
        /// </summary>
        /// <returns></returns>
        public static string CreateDBConnectionString(string dbFile = "", bool isNew = false)
        {
            if (dbFile.Length == 0)
            {
                // An empty dbFile means "use the configured database". This reads the whole
                // settings file, including its project lookup.
                dbFile = ReadSettings().DbPath;
            }
            //SQLite 暗号化
            return string.Format("Data Source={0};Version=3;Password={1}{2};Journal Mode=Persist;Synchronous=OFF",
                dbFile,
                "YOUR_DB_PASSWORD",
                isNew ? "" : ";FailIfMissing=True");
        }

        /// <summary>
        /// Ensures the log folder exists and picks the shared log file name. A name that is already
        /// set is reused as long as that file exists. When the field is null, empty, or points to a
        /// deleted file, a new name of the form ErrorLog_&lt;yyyy-MM-dd&gt;_&lt;HHmm&gt;.log is
        /// made, stamped to the minute. Deleting the log file therefore starts a new file on the
        /// next write.
        /// </summary>
        private static void CheckLogFile()
        {
            // The log folder is read from the settings file on every log call, so a folder changed
            // through WriteSettingValue applies to the next entry.
            string dir = ReadSettingValue(SettingItem.LogFolder).ToString();
            if (Directory.Exists(dir) == false)
            {
                Directory.CreateDirectory(dir);
            }
            // The field starts as null. That does not equal "", but File.Exists(null) returns
            // false, so the first call still builds a name.
            if (logFileName == "" || !File.Exists(logFileName))
            {
                logFileName = Path.Combine(
                    dir,
                    string.Format("ErrorLog_{0}.log", DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd_HHmm")));
            }
        }
        /// <summary>
        /// Shared by all callers and threads. Once CheckLogFile sets it, every entry is appended to
        /// that one file for as long as the file exists.
        /// </summary>
        public static string logFileName;

        public static string Version;
        /// <summary>
        /// ログファイルに書込
        /// </summary>
        /// <param name="message">ログメッセージ</param>
        public static void WriteTextLog(string message)
        {
            // Run first so the folder exists and logFileName is set before the writer opens the
            // file.
            CheckLogFile();

            string splitter = "------------------------------------------------------------------";
            // The true argument opens the file in append mode and creates it if it is absent, so
            // each call adds to the existing file.
            using (StreamWriter sw = new StreamWriter(logFileName, true))
            {
                // Each entry is "[HH:mm:ss] message", then a line break and a row of dashes. A
                // call at 14:05:09 with "failed" writes "[14:05:09] failed" followed by the
                // separator line.
                sw.WriteLine("[{0}] {1}\r\n{2}", DateTime.Now.ToLocalTime().ToString("HH:mm:ss"), message, splitter);
            }
        }

        /// <summary>
        /// 例外をメッセージファイルに出力
        /// </summary>
        /// <param name="e">例外クラス</param>
        public static void WriteExceptionLog(Exception e)
        {
            CheckLogFile();

            // The entry is e.ToString(), which already carries the type, message and stack trace,
            // followed by the message and stack trace again on their own lines.
            StringBuilder text = new StringBuilder(e.ToString());
            text.AppendLine(e.Message);
            text.AppendLine();
            text.AppendLine(e.StackTrace);

            // Goes through WriteTextLog, so the exception text gets the same time stamp and
            // separator as plain messages.
            WriteTextLog(text.ToString());

            text.Remove(0, text.Length);
        }

        /// <summary>
        /// 四捨五入処理
        /// </summary>
        /// <param name="dValue">丸め対象数値</param>
        /// <param name="iDigits">有効桁数</param>
        /// <returns>四捨五入した結果</returns>
        public static double JISAdjust(double dValue, int iDigits)
        {
            // dCoef is 10 to the power iDigits. iDigits 2 gives 100, 0 gives 1, and -1 gives 0.1,
            // which rounds to tens.
            double dCoef = Math.Pow(10, iDigits);
            // Rounds halves away from zero. For 1.25 with 1 digit: 12.5 + 0.5 = 13, floor 13,
            // divided by 10 gives 1.3. For -1.25: -12.5 - 0.5 = -13, ceiling -13, giving -1.3.
            // Zero takes the Ceiling branch.
            return dValue > 0 ? Math.Floor(dValue * dCoef + 0.5) / dCoef : Math.Ceiling(dValue * dCoef - 0.5) / dCoef;
        }

        /// <summary>
        /// コピー名称作成
        /// </summary>
        /// <param name="oldName">もとの名前</param>
        /// <param name="tn">テーブル名</param>
        /// <param name="projectID">プロジェクトID</param>
        /// <returns></returns>
        /// <remarks>
        /// コピー可能な名称であることを確認するため、
        /// テーブル毎の処理、最大値確認、再帰処理を行う。
        /// </remarks>
        public static string CreateCopyName(string oldName, TableName tn, int projectID = -1)
        {
            // The name is checked against the table that holds tn's rows, and a numbered prefix is
            // tried until no row uses the candidate.
            string sql = "";

            // The template counts rows whose name column equals the candidate. Boundaries are
            // stored in BUILDING with BUILDING_WIDTH = 0, so for BOUNDARY only boundaries are
            // compared and buildings with the same name do not block it.
            string format = "SELECT count(*) FROM {0} WHERE {1} = '{2}'" + (tn == TableName.BOUNDARY ? " AND BUILDING_WIDTH = 0" : "");
            // -1 means the check covers all projects. Any other value limits it to rows with that
            // PROJECT_ID.
            if (projectID != -1)
            {
                format += string.Format(" AND PROJECT_ID = {0}", projectID);
            }
            // The first candidate is "Copy-" plus the old name, so "Road A" becomes "Copy-Road A".
            string newName = string.Format("Copy-{0}", oldName);
            bool exists = false;
            // BOUNDARY maps to the BUILDING table. Every other enum name is used as the table name
            // unchanged.
            string tName = tn == TableName.BOUNDARY ? "BUILDING" : tn.ToString();
            // Single quotes in the name are doubled for the SQL literal, so a'b is searched as
            // 'a''b'.
            sql = string.Format(format,
                                tName,
                                TableNameHelper.NameColumn(tn),
                                newName.Replace("'", "''"));

            //クエリ分を実行
            var db = GetDbInstance();

            // Any count above zero marks the candidate as taken.
            object count = db.ExecuteScalar(sql);
            if (0 < Convert.ToInt32(count)) { exists = true; }

            //重複の確認
            if (exists == true)
            {
                // nHit starts at 1 and is incremented before use, so the second candidate is
                // "Copy(2)-<old>", then "Copy(3)-<old>", and so on. If Copy-X and Copy(2)-X both
                // exist, the result is Copy(3)-X.
                int nHit = 1;
                do
                {
                    nHit++;
                    exists = false;
                    newName = string.Format("Copy({0})-{1}", nHit, oldName);
                    sql = string.Format(format,
                                tName,
                                TableNameHelper.NameColumn(tn),
                                newName.Replace("'", "''"));
                    count = db.ExecuteScalar(sql);
                    if (0 < Convert.ToInt32(count)) { exists = true; }
                }
                while (exists == true);
            }
            // The connection is closed here rather than through a using block. An exception in the
            // queries above would leave it open.
            db.Close();
            return newName;
        }

        /// <summary>
        /// ファイルデータ量を単位付き文字列で返します。
        /// </summary>
        /// <param name="byteSize">データ量(byte)</param>
        /// <param name="unit">単位(ByRef)</param>
        /// <returns>単位付きデータ量</returns>
        public static string FormatByteValue(long byteSize, out string unit)
        {
            double value = 0;
            unit = "";

            // Decimal steps of 1000, not 1024. Unit i applies when byteSize < 1000·10^(3i), and
            // the divisor is 1000·10^(3(i-1)), which is 1 for bytes. For 1536: 1536 is not below
            // 1000, but it is below 10^6, so 1536 / 1000 = 1.536 and the result is "1.5" with unit
            // "KB".
            int num = 1000;
            string[] units = new string[] { "byte", "KB", "MB", "GB", "TB", "PT" };
            // At or above 10^18 no unit matches. value stays 0 and unit stays "", so the result is
            // "0.0".
            for (int i = 0; i < units.Length; i++)
            {
                if (byteSize < num * Math.Pow(10, i * 3))
                {
                    double num2 = num * Math.Pow(10, (i - 1) * 3);
                    unit = units[i];
                    value = byteSize / num2;
                    break;
                }
            }

            // F1 gives one decimal using the current culture's decimal separator.
            return value.ToString("F1");
        }

        /// <summary>
        /// データテーブルからロード済みデータクラスIDのリストを取得
        /// </summary>
        /// <param name="dt">データテーブル</param>
        /// <param name="columnName">クラスIDの列名</param>
        /// <returns>ロード済みデータクラスIDのリスト</returns>
        public static int[] GetRegisteredIDs(DataTable dt, string columnName)
        {
            List<int> ids = new List<int>();
            // A null table yields an empty array rather than an exception.
            if (dt == null) { return ids.ToArray(); }
            int id;
            foreach (var item in dt.Rows)
            {
                // Every row must hold a value convertible to int in columnName. DBNull makes
                // Convert.ToInt32 throw InvalidCastException.
                id = Convert.ToInt32(((DataRow)item)[columnName]);
                ids.Add(id);
            }
            return ids.ToArray();
        }

        /// <summary>
        /// シミュレーション設定情報から、データベースに保存されているクラスIDを取得
        /// </summary>
        /// <param name="tn">テーブル名列挙型</param>
        /// <param name="projectID">プロジェクトID</param>
        /// <returns>クラスIDのリスト</returns>
        public static int[] GetRegisteredIDs(TableName tn, int projectID)
        {
            List<int> ids = new List<int>();
            // BOUNDARY rows live in the BUILDING table, so that table name is used for it.
            string tblName = tn == TableName.BOUNDARY ? "BUILDING" : tn.ToString();
            string format = "SELECT {0} FROM {1} WHERE PROJECT_ID = {2}";
            // BUILDING and BOUNDARY share one table and are told apart by width: buildings have
            // BUILDING_WIDTH above 0, boundaries exactly 0. Other tables are filtered by project
            // only.
            switch (tn)
            {
                case TableName.BUILDING:
                    format += " AND 0 < BUILDING_WIDTH";
                    break;
                case TableName.BOUNDARY:
                    format += " AND BUILDING_WIDTH = 0";
                    break;
            }
            string sql = string.Format(format,
                                       TableNameHelper.MainIDColumn(tn),
                                       tblName,
                                       projectID);
            //クエリ分を実行
            DataSet ds = new DataSet();
            using (var db = GetDbInstance())
            {
                // The result table is named "Table". Only the first table of the DataSet is read
                // below.
                ds = db.SelectData(sql, "Table");
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Column 0 is the main ID column selected in the query, so each row adds one ID in
                // database order.
                ids.Add(Convert.ToInt32(dr[0]));
            }
            return ids.ToArray();
        }

        /// <summary>
        /// 数値リストを文字列ID取得 in句にそのまま使えます
        /// </summary>
        /// <param name="ids">数値のリスト</param>
        /// <returns>文字列ID</returns>
        public static string Array2StringID(int[] ids)
        {
            string stringID = "";
            // Returns a predicate to place after a column name. [] gives "= -1", which matches no
            // record. [5] gives "= 5", and [1,2,3] gives "IN (1,2,3)".
            switch (ids.Length)
            {
                case 0:
                    stringID = "= -1"; //NOT EXISTのレコードがない値
                    break;
                case 1:
                    stringID = string.Format("= {0}", ids[0]);
                    break;
                default:
                    stringID = string.Format("IN ({0})", string.Join(",", ids));
                    break;
            }
            return stringID;
        }

        /// <summary>
        /// DBに追加時の最大クラスIDを取得
        /// </summary>
        /// <param name="tn">テーブル名</param>
        /// <returns>最大クラスID(最大値超過時は-1)</returns>
        public static int GetMaxID(TableName tn)
        {
            // The maximum is taken over the whole table, not per project. The enum name is used as
            // the table name with no BOUNDARY mapping.
            string sql = string.Format("SELECT max({0}) FROM {1}",
                                    TableNameHelper.MainIDColumn(tn),
                                    tn.ToString());

            object max;
            using (var db = GetDbInstance())
            {
                max = db.ExecuteScalar(sql);
            }

            // An empty table returns DBNull, which is treated as 0 so the first ID is 1. The value
            // is kept as long so it can be compared with Int32.MaxValue.
            long id = max.Equals(DBNull.Value) ? 0 : Convert.ToInt64(max);
            // A stored maximum of 41 gives 42. A stored maximum greater than Int32.MaxValue gives
            // -1, the overflow value named in the summary.
            id = Int32.MaxValue < id ? -1 : id + 1;

            return Convert.ToInt32(id);
        }

        /// <summary>
        /// DBデータ削除
        /// </summary>
        /// <param name="tn">テーブル</param>
        /// <param name="id">主キーのID</param>
        public static void DeleteDbData(TableName tn, int id, int caseID = -1)
        {
            // The caller's type is read from the stack and changes what gets deleted. Calls coming
            // from DALROTRA.PollutantControl only unlink a point or line source from the case and
            // keep the source itself. Moving this call into a helper, or calling it through a
            // wrapper, changes the frame that is inspected and so changes the result.
            string callingFrom = new StackFrame(1).GetMethod().ReflectedType.FullName;

            // Statements are collected first and run together at the end, with rows in dependent
            // tables deleted before the row they belong to.
            List<string> q = new List<string>();
            // A table without a case here adds no statements, so the final call runs an empty
            // list.
            switch (tn)
            {
                // A case removes its parameters, source details, particle data and results, then
                // the SIMULATION row. Which ID column each statement matches follows the caller
                // rule in CreateDeleteQuery.
                case TableName.SIMULATION:
                    q.Add(CreateDeleteQuery(TableName.S_PARAMETER, id));
                    q.Add(CreateDeleteQuery(TableName.PS_DETAIL, id));
                    q.Add(CreateDeleteQuery(TableName.LS_DETAIL, id));
                    q.Add(CreateDeleteQuery(TableName.PARTICLE_INFO, id));
                    q.Add(CreateDeleteQuery(TableName.RESULT, id));
                    q.Add(CreateDeleteQuery(TableName.RESULT_DATA, id));
                    q.Add(CreateDeleteQuery(tn, id));

                    break;
                // Buildings and boundaries both delete their coordinate rows first.
                // CreateDeleteQuery maps BOUNDARY to the BUILDING table.
                case TableName.BUILDING:
                case TableName.BOUNDARY:
                    q.Add(CreateDeleteQuery(TableName.BUILDING_COORDINATES, id));
                    q.Add(CreateDeleteQuery(tn, id));
                    break;
                case TableName.POINT_SOURCE:
                    // Passing caseID adds "AND CASE_ID = n" when caseID is 0 or more. The default
                    // -1 removes the detail and particle rows for every case.
                    q.Add(CreateDeleteQuery(TableName.PS_DETAIL, id, caseID));
                    q.Add(CreateDeleteQuery(TableName.PARTICLE_INFO, id, caseID));
                    if (callingFrom != "DALROTRA.PollutantControl")
                    {
                        q.Add(CreateDeleteQuery(tn, id));
                    }
                    else
                    {
                        // Only the case's link row in S_PARAMETER is removed, where VALUE holds
                        // the source ID as text. For caseID 3 and id 7 it deletes rows with
                        // CASE_ID = 3, ITEM 'POINT_SOURCE' and VALUE '7'.
                        string deleteParameter = string.Format($"DELETE FROM S_PARAMETER WHERE CASE_ID = {caseID} AND ITEM = 'POINT_SOURCE' AND VALUE = '{id}'");
                        q.Add(deleteParameter);
                    }
                    break;
                case TableName.LINE_SOURCE:
                    // Line-source details are removed for the given case, or for all cases when
                    // caseID is -1.
                    q.Add(CreateDeleteQuery(TableName.LS_DETAIL, id, caseID));
                    if (callingFrom != "DALROTRA.PollutantControl")
                    {
                        // Coordinates go only when the whole source is deleted. Unlinking from a
                        // case leaves them.
                        q.Add(CreateDeleteQuery(TableName.LS_COORDINATES, id));
                    }
                    if (callingFrom != "DALROTRA.PollutantControl")
                    {
                        q.Add(CreateDeleteQuery(tn, id));
                    }
                    else
                    {
                        // Same unlink as the point-source branch, for ITEM 'LINE_SOURCE'.
                        string deleteParameter = string.Format($"DELETE FROM S_PARAMETER WHERE CASE_ID = {caseID} AND ITEM = 'LINE_SOURCE' AND VALUE = '{id}'");
                        q.Add(deleteParameter);
                    }
                    break;

                // Holidays and monthly rates of the pattern are removed before the pattern row
                // itself.
                case TableName.RUNNING_PATTERN:
                    q.Add(CreateDeleteQuery(TableName.HOLIDAY, id));
                    q.Add(CreateDeleteQuery(TableName.RUNNING_RATE, id));
                    q.Add(CreateDeleteQuery(tn, id));
                    break;

                case TableName.RECEPTOR:
                    // Coordinates first, then the receptor row.
                    q.Add(CreateDeleteQuery(TableName.RECEPTOR_COORDINATES, id));
                    q.Add(CreateDeleteQuery(tn, id));
                    break;

                case TableName.LT_METEOROLOGY:
                    // Class and data rows of the long-term meteorology set go before the set
                    // itself.
                    q.Add(CreateDeleteQuery(TableName.LTM_CLASS, id));
                    q.Add(CreateDeleteQuery(TableName.LTM_DATA, id));
                    q.Add(CreateDeleteQuery(tn, id));
                    break;

                case TableName.ST_METEOROLOGY:
                    // Data rows of the short-term set go before the set itself.
                    q.Add(CreateDeleteQuery(TableName.STM_DATA, id));
                    q.Add(CreateDeleteQuery(tn, id));
                    break;
            }

            //クエリ分を実行
            using (var db = GetDbInstance())
            {
                // Every collected statement runs in the order it was added, through one
                // connection.
                db.ExecuteQueries(q.ToArray());
            }
        }

        /// <summary>
        /// 削除クエリ作成
        /// </summary>
        /// <param name="tn">削除対象のテーブル</param>
        /// <param name="id">削除対象のクラスID</param>
        /// <param name="caseID">計算ケースがある場合のみ指定</param>
        /// <returns>削除クエリ文</returns>
        private static string CreateDeleteQuery(TableName tn, int id, int caseID = -1)
        {
            // Frame 2 is the method that called DeleteDbData, because this method is only reached
            // through DeleteDbData. Only when that caller is DALROTRA.SimulationControl does the
            // WHERE clause use the table's sub ID column (when it has one) instead of its main ID
            // column. If you call this from anywhere else, or add a layer between, a different
            // column is matched.
            string callingFrom = new StackFrame(2).GetMethod().ReflectedType.FullName;

            // Boundaries are stored in the BUILDING table, so they are deleted from it by ID
            // without the width filter used elsewhere.
            string tablename = (tn == TableName.BOUNDARY) ? "BUILDING" : tn.ToString();
            string columnName = (callingFrom == "DALROTRA.SimulationControl" && TableNameHelper.SubIDColumn(tn).Length > 0) ?
                                TableNameHelper.SubIDColumn(tn) : TableNameHelper.MainIDColumn(tn);
            // For RECEPTOR_COORDINATES with id 5 and caseID -1 this yields "DELETE FROM
            // RECEPTOR_COORDINATES WHERE <main ID column> = 5 " (a trailing space is left). With
            // caseID 2 it ends in "AND CASE_ID = 2".
            return string.Format("DELETE FROM {0} WHERE {1} = {2} {3}",
                                 tablename,
                                 columnName,
                                 id,
                                 caseID > -1 ? "AND CASE_ID = " + caseID : "");
        }

        /// <summary>
        /// DB登録データをコピー
        /// </summary>
        /// <param name="tn">コピー対象テーブル</param>
        /// <param name="oldId">もとのクラスID</param>
        /// <param name="newId">コピー先のクラスID</param>
        /// <param name="newName">新規コピー名称</param>
        /// <param name="caseID">計算ケースが対象の場合はセット</param>
        public static void CopyDbTable(TableName tn, int oldID, int newID, string newName, int caseID = -1)
        {
            // The row of tn itself is copied first with newName. Dependent tables use the default
            // empty name, so any column matching a dependent table's name column gets an empty
            // string.
            List<string> q = new List<string>();

            //基本テーブルのコピー作成
            q.Add(CreateCopyQuery(tn, oldID, newID, newName));

            switch (tn)
            {
                // Only the source details and particle data receive caseID. CreateCopyQuery then
                // keys them on the sub ID column and writes caseID into CASE_ID. Parameters and
                // results are keyed on the main ID column.
                case TableName.SIMULATION:
                    q.Add(CreateCopyQuery(TableName.S_PARAMETER, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.PS_DETAIL, oldID, newID, caseID: caseID));
                    q.Add(CreateCopyQuery(TableName.LS_DETAIL, oldID, newID, caseID: caseID));
                    q.Add(CreateCopyQuery(TableName.PARTICLE_INFO, oldID, newID, caseID: caseID));
                    q.Add(CreateCopyQuery(TableName.RESULT, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.RESULT_DATA, oldID, newID));
                    break;
                case TableName.BUILDING:
                case TableName.BOUNDARY:
                    q.Add(CreateCopyQuery(TableName.BUILDING_COORDINATES, oldID, newID));
                    break;
                case TableName.POINT_SOURCE:
                    // Without caseID, the source's details and particle rows are copied for every
                    // case they belong to, under the new source ID.
                    q.Add(CreateCopyQuery(TableName.PS_DETAIL, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.PARTICLE_INFO, oldID, newID));
                    break;
                case TableName.LINE_SOURCE:
                    q.Add(CreateCopyQuery(TableName.LS_DETAIL, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.LS_COORDINATES, oldID, newID));
                    break;
                case TableName.RUNNING_PATTERN:
                    // Monthly rates and holidays follow the copied pattern under newID.
                    q.Add(CreateCopyQuery(TableName.RUNNING_RATE, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.HOLIDAY, oldID, newID));
                    break;
                case TableName.RECEPTOR:
                    // The coordinate rows are copied with their old names first. The rename below
                    // is added after this copy, so it overwrites the copied names.
                    q.Add(CreateCopyQuery(TableName.RECEPTOR_COORDINATES, oldID, newID));
                    //ユーザー設定の場合はレセプター座標の名称も変更
                    using (var db = GetDbInstance())
                    {
                        // GRID_F of the original receptor decides the rename. When it converts to
                        // false, every copied coordinate row gets the new receptor name. Grid
                        // receptors keep their copied point names.
                        string s = string.Format("SELECT GRID_F FROM RECEPTOR WHERE RECEPTOR_ID = {0}", oldID);
                        if (!Convert.ToBoolean(db.ExecuteScalar(s)))
                        {
                            q.Add(string.Format("UPDATE RECEPTOR_COORDINATES SET RECEPTOR_NAME = '{0}' WHERE RECEPTOR_ID = {1}", (newName ?? "").Replace("'", "''"), newID));
                        }
                    }
                    break;
                case TableName.LT_METEOROLOGY:
                    q.Add(CreateCopyQuery(TableName.LTM_CLASS, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.LTM_DATA, oldID, newID));
                    break;
                case TableName.ST_METEOROLOGY:
                    q.Add(CreateCopyQuery(TableName.STM_DATA, oldID, newID));
                    break;
            }

            //クエリ分を実行
            using (var db = GetDbInstance())
            {
                // Everything runs in list order, so the copied row of tn exists before its
                // dependent rows are copied.
                db.ExecuteQueries(q.ToArray());
            }
        }

        /// <summary>
        /// Builds the same copy statements as CopyDbTable and returns them unexecuted, so the
        /// caller can batch them with other statements. Unlike CopyDbTable it does not rename
        /// receptor coordinate rows. It still opens the database once per statement, because
        /// CreateCopyQuery reads each table's column list.
        /// </summary>
        public static List<string> CopyProjectDbTable(TableName tn, int oldID, int newID, string newName, int caseID = -1)
        {
            List<string> q = new List<string>();

            //基本テーブルのコピー作成
            q.Add(CreateCopyQuery(tn, oldID, newID, newName));

            switch (tn)
            {
                case TableName.SIMULATION:
                    q.Add(CreateCopyQuery(TableName.S_PARAMETER, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.PS_DETAIL, oldID, newID, caseID: caseID));
                    q.Add(CreateCopyQuery(TableName.LS_DETAIL, oldID, newID, caseID: caseID));
                    q.Add(CreateCopyQuery(TableName.PARTICLE_INFO, oldID, newID, caseID: caseID));
                    q.Add(CreateCopyQuery(TableName.RESULT, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.RESULT_DATA, oldID, newID));
                    break;
                case TableName.BUILDING:
                case TableName.BOUNDARY:
                    q.Add(CreateCopyQuery(TableName.BUILDING_COORDINATES, oldID, newID));
                    break;
                case TableName.POINT_SOURCE:
                    q.Add(CreateCopyQuery(TableName.PS_DETAIL, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.PARTICLE_INFO, oldID, newID));
                    break;
                case TableName.LINE_SOURCE:
                    q.Add(CreateCopyQuery(TableName.LS_DETAIL, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.LS_COORDINATES, oldID, newID));
                    break;
                case TableName.RUNNING_PATTERN:
                    q.Add(CreateCopyQuery(TableName.RUNNING_RATE, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.HOLIDAY, oldID, newID));
                    break;
                case TableName.RECEPTOR:
                    q.Add(CreateCopyQuery(TableName.RECEPTOR_COORDINATES, oldID, newID));
                    break;
                case TableName.LT_METEOROLOGY:
                    q.Add(CreateCopyQuery(TableName.LTM_CLASS, oldID, newID));
                    q.Add(CreateCopyQuery(TableName.LTM_DATA, oldID, newID));
                    break;
                case TableName.ST_METEOROLOGY:
                    q.Add(CreateCopyQuery(TableName.STM_DATA, oldID, newID));
                    break;
            }
            return q;
        }

        /// <summary>
        /// コピークエリ作成
        /// </summary>
        /// <param name="tn">コピー対象テーブル</param>
        /// <param name="oldId">もとのクラスID</param>
        /// <param name="newId">コピー先のクラスID</param>
        /// <param name="newName">新規データ名</param>
        /// <param name="caseID">計算ケースが対象の場合にセット</param>
        /// <returns></returns>
        private static string CreateCopyQuery(TableName tn, int oldID, int newID, string newName = "", int caseID = -1)
        {
            // Boundaries are copied within the BUILDING table.
            string tblname = (tn == TableName.BOUNDARY) ? "BUILDING" : tn.ToString();
            string sql = string.Format("PRAGMA table_info({0})", tblname);

            DataTable dt = new DataTable();
            using (var db = GetDbInstance())
            {
                // The table is copied out so it stays usable after the connection is disposed.
                dt = db.SelectData(sql, "Table").Tables[0].Copy();
            }

            StringBuilder q = new StringBuilder();
            // The statement takes the form "INSERT INTO T SELECT <expr>, ... FROM T WHERE <id
            // column> = oldID". The FROM/WHERE tail is appended only when the UPDATE_DATE column
            // is reached, so UPDATE_DATE has to be the table's last column for the SQL to be
            // complete. For T(ID, NAME, VAL, UPDATE_DATE), oldID 4, newID 9 and newName "Copy-A",
            // it yields "INSERT INTO T SELECT 9, 'Copy-A', VAL, '<now>' FROM T WHERE ID = 4".
            q.AppendFormat("INSERT INTO {0} SELECT ", tblname);

            foreach (var item in dt.Rows)
            {
                // Each column becomes either a constant (new ID, new name, case ID or current
                // time) or its own name, which copies the old value.
                string colName = ((DataRow)item)["name"].ToString();
                // With a case (caseID of 0 or more) the sub ID column receives newID and the WHERE
                // clause also matches the sub ID column. In that case oldID and newID are values
                // of the sub ID column.
                if (colName == ((caseID > -1) ? TableNameHelper.SubIDColumn(tn) : TableNameHelper.MainIDColumn(tn)))
                {
                    //計算ケースとの組み合わせキーの場合
                    q.AppendFormat("{0}, ", newID);
                }
                else if (colName == TableNameHelper.NameColumn(tn))
                {
                    //名称列(テーブルによって名称は異なるのでhelper)
                    q.AppendFormat("'{0}', ", (newName ?? "").Replace("'", "''"));
                }
                else if (colName.ToUpper() == "CASE_ID" && caseID > -1)
                {
                    //計算ケースが対象(コピー先のケース指定)
                    q.AppendFormat("{0}, ", caseID);
                }
                else if (colName == "UPDATE_DATE")
                {
                    //更新日(現在時刻を設定)
                    q.AppendFormat("'{0}' FROM {1} WHERE {2} = {3}",
                                   DateTime.Now.ToLocalTime().ToString(),
                                   tblname,
                                   (caseID > -1) ? TableNameHelper.SubIDColumn(tn) : TableNameHelper.MainIDColumn(tn),
                                   oldID);
                }
                else
                {
                    //上記以外の場合はカラム名
                    q.AppendFormat("{0}, ", colName);
                }
            }
            // For a table with no UPDATE_DATE column, the text ends with a trailing ", " and has
            // no FROM clause.
            return q.ToString();
        }

        /// <summary>
        /// ヘルプファイルを表示します
        /// </summary>
        /// <param name="htmpath">htmファイルパス</param>
        public static void CallHelp(string htmpath)
        {


            // The help file is looked up in the read-only folder from the settings. The folder
            // value is trimmed before the file name is appended.
            string ch = Path.Combine(ReadSettingValue(SettingItem.ReadOnlyFolder).ToString().Trim(), "GARVOLIX-LIS.chm");

            //chmファイルチェック
            if (!File.Exists(ch))
            {
                // A missing help file is reported in a message box and the method returns without
                // an exception.
                MessageBox.Show("ヘルプファイルが見つかりませんでした。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // htmpath names the topic page inside the compiled help file. Any exception from
                // opening it is caught and shown as a message box.
                Help.ShowHelp(new Control(), ch, HelpNavigator.Topic, htmpath);
            }
            catch (Exception)
            {
                MessageBox.Show("ヘルプファイルの読み込みに失敗しました。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tmpフォルダをクリア
        /// </summary>
        public static void ClearTmpFolder()
        {
            try
            {
                // The folder is created if missing, so when this succeeds the folder exists and is
                // empty.
                string tmpPath = ReadSettingValue(SettingItem.TmpFolder).ToString();
                if (Directory.Exists(tmpPath) == false)
                {
                    Directory.CreateDirectory(tmpPath);
                }

                //入っているファイルを削除する
                foreach (string s in Directory.GetFiles(tmpPath, "*", SearchOption.AllDirectories))
                {
                    // Files in all subdirectories are deleted first. The top-level subdirectories
                    // are then removed recursively. A read-only file makes File.Delete throw, and
                    // the catch rethrows it to the caller.
                    File.Delete(s);
                }
                foreach (string s in Directory.GetDirectories(tmpPath, "*", SearchOption.TopDirectoryOnly))
                {
                    Directory.Delete(s, true);
                }
            }
            catch { throw; }
        }

        /// <summary>
        /// 指定フォルダの中身を一括削除
        /// </summary>
        /// <param name="folder">削除対象フォルダ</param>
        public static void ClearFolder(string folder)
        {
            //指定フォルダが無い場合は処理中断
            if (!Directory.Exists(folder)) { return; }

            //削除対象フォルダ情報取得
            DirectoryInfo di = new DirectoryInfo(folder);

            //再帰的にフォルダ内の読み取り専用属性を解除
            RemoveReadonlyAttribute(di);

            //フォルダ内のファイル削除
            foreach (FileInfo fi in di.EnumerateFiles())
            {
                // Only files directly inside the folder are deleted. Subfolders and their files
                // stay, although their read-only flags have been cleared. A folder that does not
                // exist is ignored.
                fi.Delete();
            }
        }

        /// <summary>
        /// 対象フォルダ以下のすべてのディレクトリ、ファイルの読み取り専用属性を削除する
        /// </summary>
        /// <param name="dirInfo">対象ディレクトリの DirectoryInfo</param>
        private static void RemoveReadonlyAttribute(DirectoryInfo dirInfo)
        {
            //ディレクトリの属性を削除
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Assigning Normal clears every other attribute as well, such as Hidden or
                // Archive, not only ReadOnly.
                dirInfo.Attributes = FileAttributes.Normal;
            }

            //直下のファイルの属性を削除
            foreach (System.IO.FileInfo fileInfo in dirInfo.GetFiles())
            {
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes = FileAttributes.Normal;
                }
            }

            //再帰を使用して、サブディレクトリも同様に処理する
            foreach (System.IO.DirectoryInfo childDirInfo in dirInfo.GetDirectories())
            {
                // Recursion goes one level per subdirectory, so the whole tree below dirInfo is
                // processed.
                RemoveReadonlyAttribute(childDirInfo);
            }
        }

        /// <summary>
        /// 一時ファイルを作成
        /// </summary>
        /// <returns>一時ファイルのパス</returns>
        public static string CreateTmpFile()
        {
            // Uses a "tmp2" folder beside the executable, separate from the configured TmpFolder,
            // so ClearTmpFolder does not empty it.
            string dir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "tmp2");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            // Only a path is returned. Path.GetRandomFileName produces a random 8.3-style name,
            // and no file is created here.
            return Path.Combine(dir, Path.GetRandomFileName());
        }

        /// <summary>
        /// 時間がかかるクエリをローディング付きで実行
        /// </summary>
        /// <param name="queries">クエリ</param>
        public static void ExecuteHeavyQuery(string queryFile, string message = "")
        {
            // The wait form is shown modeless while the work runs on a thread-pool task. The UI
            // thread keeps repainting it until the continuation sets done.
            using (WaitProgressForm f = new WaitProgressForm(message.Trim().Length == 0 ? "データベースを更新中..." : message))
            {
                //完了フラグ
                bool done = false;

                f.Show();

                //非同期タスクでクエリ実行
                var task = Task.Factory.StartNew(() =>
                {
                    using (var db = GetDbInstance())
                    {
                        // The string is passed unchanged to the string overload of ExecuteQueries
                        // on a new connection.
                        db.ExecuteQueries(queryFile);
                    }
                });

                //処理継続はせず、doneフラグを立てるだけ
                task.ContinueWith(t => { done = true; });

                //doneのときに終了
                while (!done)
                {
                    // ContinueWith runs whether the task succeeds or fails, so the loop ends
                    // either way. task.Wait then rethrows any task failure wrapped in an
                    // AggregateException.
                    f.Refresh();
                }
                //念のためwaitもしておく
                task.Wait();
            }
        }

        /// <summary>
        /// Same flow as the string overload, with the statements given as an array.
        /// </summary>
        public static void ExecuteHeavyQuery(string[] query, string message = "")
        {
            using (WaitProgressForm f = new WaitProgressForm(message.Trim().Length == 0 ? "データベースを更新中..." : message))
            {
                //完了フラグ
                bool done = false;

                f.Show();

                //非同期タスクでクエリ実行
                var task = Task.Factory.StartNew(() =>
                {
                    using (var db = GetDbInstance())
                    {
                        // The connection is opened on the worker thread and disposed there once
                        // the statements finish.
                        db.ExecuteQueries(query);
                    }
                });

                //処理継続はせず、doneフラグを立てるだけ
                task.ContinueWith(t => { done = true; });

                //doneのときに終了
                while (!done)
                {
                    f.Refresh();
                }
                //念のためwaitもしておく
                task.Wait();
            }
        }

        /// <summary>
        /// Runs without a progress form. Exceptions from opening or executing reach the caller
        /// through await.
        /// </summary>
        public static async Task ExecuteHeavyQueryAsync(string[] query)
        {
            await Task.Run(() =>
            {
                using (var db = GetDbInstance())
                {
                    db.ExecuteQueries(query);
                }
            });
        }

        /// <summary>
        /// 時間がかかるSELECTクエリをローディング付きで実行
        /// </summary>
        /// <param name="queries">クエリ</param>
        /// <returns>実行結果</returns>
        public static DataSet ExecuteHeavySelectQuery(Dictionary<string, string> queries, string message = "")
        {
            // ds is replaced inside the task and read only after task.Wait. If the task fails,
            // Wait throws and nothing is returned.
            DataSet ds = new DataSet();
            using (WaitProgressForm f = new WaitProgressForm(message.Trim().Length == 0 ? "データベースを更新中..." : message))
            {
                //完了フラグ
                bool done = false;

                f.Show();

                //非同期タスクでクエリ実行
                var task = Task.Factory.StartNew(() =>
                {
                    using (var db = GetDbInstance())
                    {
                        // All named queries run on one connection and are returned as one DataSet.
                        ds = db.SelectData(queries);
                    }
                });

                //処理継続はせず、doneフラグを立てるだけ
                task.ContinueWith(t => { done = true; });

                //doneのときに終了
                while (!done)
                {
                    f.Refresh();
                }
                //念のためwaitもしておく
                task.Wait();
            }
            return ds;
        }

        /// <summary>
        /// 任意の計算オプション値を取得
        /// </summary>
        /// <param name="caseID">ケースID</param>
        /// <param name="item">取得オプション名</param>
        /// <returns>オプション値</returns>
        public static string[] ReadOptionValue(int caseID, CalcOption item)
        {
            List<string> rt = new List<string>();
            using (var db = GetDbInstance())
            {
                // The enum name is the ITEM value. Every matching VALUE row is returned in
                // database order, so the result can have zero, one or many entries. Callers in
                // this class apply an option only when exactly one is returned.
                string q = string.Format("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}';", caseID, item.ToString());
                using (DataSet ds = db.SelectData(q, "Table"))
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        rt.Add(dr[0].ToString());
                    }
                }
            }
            return rt.ToArray();
        }

        /// <summary>
        /// byte配列文字列変換
        /// </summary>
        /// <param name="data">変換対象</param>
        /// <returns>変換後文字列</returns>
        public static string ByteToByteString(byte[] data)
        {
            StringBuilder str = new StringBuilder();
            foreach (byte d in data)
            {
                // Left-pads each byte to two uppercase hex digits: 0x0A becomes "00A", then "0A",
                // and 0xFF stays "FF". A 16-byte MD5 digest gives 32 characters.
                string format = "00" + d.ToString("X");
                str.Append(format.Substring(format.Length - 2));
            }
            return str.ToString();
        }

        /// <summary>
        /// システムにインストールされたフォントリスト作成
        /// </summary>
        /// <returns>フォントリスト</returns>
        public static string[] GetInstalledFonts()
        {
            List<string> fonts = new List<string>();
            InstalledFontCollection fnts = new InstalledFontCollection();
            foreach (var f in fnts.Families)
            {
                // Families without a Regular style are left out, so every name returned supports
                // regular text.
                if (f.IsStyleAvailable(System.Drawing.FontStyle.Regular))
                {
                    fonts.Add(f.Name);
                }
            }
            return fonts.ToArray();
        }

        /// <summary>
        /// 計算オプションのハッシュ取得
        /// </summary>
        /// <param name="caseID">インスタンス</param>
        /// <param name="update">計算条件のハッシュ値の更新を行うか</param>
        /// <returns></returns>
        public static string CalculateSettingHash2(int caseID, bool update = false)
        {
            // Assigned inside the task and returned after task.Wait, so the value seen is the one
            // set by the worker.
            string hash = "";

            using (WaitProgressForm f = new WaitProgressForm("計算オプションの確認"))
            {
                //完了フラグ
                bool done = false;

                f.Show();

                //非同期タスクでクエリ実行
                var task = Task.Factory.StartNew(() =>
                {
                    Dictionary<string, string> q = new Dictionary<string, string>();

                    // TERM_F decides which meteorology tables are hashed: 1 selects the long-term
                    // set, any other value the short-term set.
                    string query = string.Format("SELECT TERM_F FROM SIMULATION WHERE CASE_ID = {0};", caseID);
                    int term = 0;
                    using (var db = GetDbInstance())
                    {
                        term = Convert.ToInt32(db.ExecuteScalar(query));
                    }

                    query = string.Format(
                        "SELECT TERM_F, MOLAR_WEIGHT, ASPECT_F, DMC FROM SIMULATION WHERE CASE_ID = {0};",
                        caseID);
                    // Each query selects content columns only, without IDs or names, and orders by
                    // those same columns. The hash therefore depends on the values used, not on
                    // row IDs or insertion order.
                    q.Add("SIMULATION", query);

                    //解析点
                    query = string.Format(
                        "SELECT X, Y, STACK_HEIGHT, ALTITUDE FROM POINT_SOURCE " +
                        "WHERE POINT_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'POINT_SOURCE' AND CASE_ID = {0}) " +
                        "ORDER BY X, Y, STACK_HEIGHT, ALTITUDE;",
                        caseID);
                    q.Add("POINT_SOURCE", query);

                    //解析点詳細
                    query = string.Format(
                        "SELECT VOLUME, UNIT, DOWNWASH_F, PLUMEPUFF_F, SPEED_F, BORE, GAS_TEMP, GAS_SPEED, GAS_VOLUME, DISTRIBUTION " +
                        "FROM PS_DETAIL WHERE CASE_ID = {0} " +
                        "AND POINT_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'POINT_SOURCE' AND CASE_ID = {0}) " +
                        "ORDER BY VOLUME, UNIT, DOWNWASH_F, PLUMEPUFF_F, SPEED_F, BORE, GAS_TEMP, GAS_SPEED, GAS_VOLUME, DISTRIBUTION;",
                        caseID);
                    q.Add("PS_DETAIL", query);

                    //粒子径
                    query = string.Format(
                        "SELECT PS_LOW, PS_HIGH, WEIGHT_RATE, GRAVITY FROM PARTICLE_INFO " +
                        "WHERE CASE_ID = {0} " +
                        "AND POINT_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'POINT_SOURCE' AND CASE_ID = {0}) " +
                        "ORDER BY PS_LOW, PS_HIGH, WEIGHT_RATE, GRAVITY;",
                        caseID);
                    q.Add("PARTICLE_INFO", query);

                    //線源種別
                    query = string.Format(
                        "SELECT LINE_WIDTH FROM LINE_SOURCE " +
                        "WHERE LINE_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LINE_SOURCE' AND CASE_ID = {0}) " +
                        "ORDER BY LINE_WIDTH;",
                        caseID);
                    q.Add("LINE_SOURCE", query);

                    //線源座標
                    query = string.Format(
                        "SELECT XS, YS, XE, YE FROM LS_COORDINATES " +
                        "WHERE LINE_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LINE_SOURCE' AND CASE_ID = {0}) " +
                        "ORDER BY XS, YS, XE, YE;",
                        caseID);
                    q.Add("LS_COORDINATES", query);

                    //線源詳細
                    query = string.Format(
                        "SELECT VOLUME, UNIT FROM LS_DETAIL " +
                        "WHERE CASE_ID ={0} " +
                        "AND LINE_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LINE_SOURCE' AND CASE_ID = {0}) " +
                        "ORDER BY VOLUME, UNIT;",
                        caseID);
                    q.Add("LS_DETAIL", query);

                    //建屋
                    query = string.Format(
                        "SELECT BUILDING_HEIGHT, BUILDING_WIDTH FROM BUILDING " +
                        "WHERE BUILDING_WIDTH != '0' " +
                        "AND BUILDING_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'BUILDING' AND CASE_ID = {0}) " +
                        "ORDER BY BUILDING_HEIGHT, BUILDING_WIDTH;",
                        caseID);
                    q.Add("BUILDING", query);

                    //座標情報
                    query = string.Format(
                        "SELECT X, Y FROM BUILDING_COORDINATES " +
                        "WHERE CONVERT_F = 0 " +
                        "AND BUILDING_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'BUILDING' AND CASE_ID = {0}) " +
                        "ORDER BY X, Y;",
                        caseID);
                    q.Add("BUILDING_COORDINATES", query);

                    //受容点
                    query = string.Format(
                        "SELECT GRID_F, GRID_X, GRID_Y, GRID_WIDTH, GRID_HEIGHT, DIVISION_F, DIV_X, DIV_Y, ALTITUDE_F FROM RECEPTOR " +
                        "WHERE RECEPTOR_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'RECEPTOR' AND CASE_ID = {0}) " +
                        "ORDER BY  GRID_F, GRID_X, GRID_Y, GRID_WIDTH, GRID_HEIGHT, DIVISION_F, DIV_X, DIV_Y, ALTITUDE_F;",
                        caseID);
                    q.Add("RECEPTOR", query);

                    //受容点座標
                    query = string.Format(
                        "SELECT X, Y, Z, ALTITUDE FROM RECEPTOR_COORDINATES " +
                        "WHERE RECEPTOR_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'RECEPTOR' AND CASE_ID = {0}) " +
                        "ORDER BY X, Y, Z, ALTITUDE;",
                        caseID);
                    q.Add("RECEPTOR_COORDINATES", query);

                    //計算条件
                    query = string.Format(
                        "SELECT ITEM, VALUE FROM S_PARAMETER " +
                        "WHERE CASE_ID = {0} " +
                        "AND ITEM NOT IN ('POINT_SOURCE', 'LINE_SOURCE', 'BUILDING', 'RECEPTOR', 'LT_METEOROLOGY', 'ST_METEOROLOGY') " +
                        "ORDER BY ITEM, VALUE;",
                        caseID);
                    q.Add("S_PARAMETER", query);

                    if (term == 1)
                    {
                        query = string.Format(
                            "SELECT LATITUDE, LONGITUDE, ANEMOMETER_HEIGHT, DATE_START, DATE_END, COMMENT, SOURCE_TYPE FROM LT_METEOROLOGY " +
                            "WHERE LTM_ID = (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LT_METEOROLOGY' AND CASE_ID = {0});",
                            caseID);
                        q.Add("LT_METEOROLOGY", query);

                        query = string.Format(
                            "SELECT CLASS_ID, START_DATE, START_HOUR FROM LTM_CLASS " +
                            "WHERE LTM_ID = (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LT_METEOROLOGY' AND CASE_ID = {0}) " +
                            "ORDER BY CLASS_ID, START_DATE, START_HOUR;",
                            caseID);
                        q.Add("LTM_CLASS", query);

                        query = string.Format(
                            "SELECT DATE, HOUR, WIND_DIRECTION, WIND_SPEED, TEMPERATURE, SUNSHINE, SOLAR_RADIATION, DAY_CLASS, HOUR_CLASS, STABILITY FROM LTM_DATA " +
                            "WHERE LTM_ID = (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LT_METEOROLOGY' AND CASE_ID = {0}) " +
                            "ORDER BY  DATE, HOUR;",
                            caseID);
                        q.Add("LTM_DATA", query);

                        // Collects patterns used by the case's point or line details through a
                        // UNION, so a pattern shared by both is hashed once.
                        query =
                            string.Format("SELECT HOLIDAY_F, MON_F, TUE_F, WED_F, THU_F, FRI_F, SAT_F, SUN_F FROM RUNNING_PATTERN " +
                            "WHERE PATTERN_ID IN (SELECT PATTERN_ID FROM PS_DETAIL " +
                            "WHERE CASE_ID = {0} " +
                            "AND POINT_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'POINT_SOURCE' AND CASE_ID = {0}) " +
                            "UNION " +
                            "SELECT PATTERN_ID FROM LS_DETAIL " +
                            "WHERE CASE_ID = {0} " +
                            "AND LINE_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LINE_SOURCE' AND CASE_ID = {0}) " +
                            ") " +
                            "ORDER BY HOLIDAY_F, MON_F, TUE_F, WED_F, THU_F, FRI_F, SAT_F, SUN_F;", caseID);
                        q.Add("RUNNING_PATTERN", query);

                        query =
                            string.Format("SELECT MONTH, RATE FROM RUNNING_RATE " +
                            "WHERE PATTERN_ID IN (SELECT PATTERN_ID FROM PS_DETAIL " +
                            "WHERE CASE_ID = {0} " +
                            "AND POINT_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'POINT_SOURCE' AND CASE_ID = {0}) " +
                            "UNION " +
                            "SELECT PATTERN_ID FROM LS_DETAIL " +
                            "WHERE CASE_ID = {0} AND LINE_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LINE_SOURCE' AND CASE_ID = {0}) " +
                            ") " +
                            "ORDER BY MONTH, RATE;",
                            caseID);
                        q.Add("RUNNING_RATE", query);

                        query =
                            string.Format("SELECT DATE FROM HOLIDAY " +
                            "WHERE PATTERN_ID IN (SELECT PATTERN_ID FROM PS_DETAIL " +
                            "WHERE CASE_ID = {0} AND POINT_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'POINT_SOURCE' AND CASE_ID = {0}) " +
                            "UNION " +
                            "SELECT PATTERN_ID FROM LS_DETAIL " +
                            "WHERE CASE_ID = {0} AND LINE_ID IN (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'LINE_SOURCE' AND CASE_ID = {0}) " +
                            ") " +
                            "ORDER BY DATE;",
                            caseID);
                        q.Add("HOLIDAY", query);
                    }
                    else
                    {
                        query = string.Format(
                            "SELECT ANEMOMETER_HEIGHT, TIME, COEF FROM ST_METEOROLOGY " +
                            "WHERE STM_ID = (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'ST_METEOROLOGY' AND CASE_ID = {0}) " +
                            "ORDER BY ANEMOMETER_HEIGHT, TIME, COEF;",
                            caseID);
                        q.Add("ST_METEOROLOGY", query);

                        query = string.Format(
                            "SELECT WIND_DIRECTION1, WIND_DIRECTION2, WIND_SPEED, STABILITY, RUNNING_RATE FROM STM_DATA " +
                            "WHERE STM_ID = (SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'ST_METEOROLOGY' AND CASE_ID = {0}) " +
                            "ORDER BY WIND_DIRECTION1, WIND_DIRECTION2, WIND_SPEED, STABILITY, RUNNING_RATE;",
                            caseID);
                        q.Add("STM_DATA", query);
                    }
                    using (var db = GetDbInstance())
                    {
                        using (DataSet ds = db.SelectData(q))
                        {
                            using (MD5 md5 = MD5.Create())
                            {
                                // GetXml serializes every table of the result. Encoding.ASCII then
                                // turns each non-ASCII character into '?' before the MD5 is taken.
                                string s = ds.GetXml();
                                byte[] bytestr = Encoding.ASCII.GetBytes(s);
                                byte[] hashByte = md5.ComputeHash(bytestr);

                                hash = ByteToByteString(hashByte);

                                //ハッシュを計算したらDBにも保存しておく(ユーザー確認用)
                                if (update)
                                {
                                    // The hash is stored only on the row matching both the
                                    // currently selected project and caseID. If the case belongs
                                    // to another project, no row changes.
                                    object selectedProjectID = ReadSettingValue(SettingItem.SelectedProjectID);
                                    string query2 = string.Format(
                                            "UPDATE SIMULATION SET SETTING_HASH = '{0}' WHERE PROJECT_ID = {1} AND CASE_ID = {2}",
                                            hash,
                                            Convert.ToInt32(selectedProjectID),
                                            caseID);

                                    // Runs on the same connection that produced the data, while
                                    // still on the worker thread.
                                    db.ExecuteNonQuery(query2);
                                }
                            }
                        }
                    }
                });

                //処理継続はせず、doneフラグを立てるだけ
                task.ContinueWith(t => { done = true; });

                //doneのときに終了
                while (!done)
                {
                    f.Refresh();
                }
                //念のためwaitもしておく
                task.Wait();
            }
            return hash;
        }

        /// <summary>
        /// 設定条件のハッシュ
        /// </summary>
        public static string CalculateSettingHash(int caseID)
        {
            //ケース情報取得
            SimulationInfo caseInfo = new SimulationInfo();
            //オプション値
            string[] ds;
            // Unlike CalculateSettingHash2, this version hashes IDs and names as well as values.
            // It first resolves which sources, buildings and receptors the case uses, then hashes
            // their rows.
            using (var db = GetDbInstance())
            {

                string q = string.Format("SELECT * FROM SIMULATION WHERE CASE_ID = {0}", caseID);
                // SelectUniqueRecord is indexed by column name. A missing column or a value that
                // cannot be converted throws before any hashing starts.
                var ssi = db.SelectUniqueRecord(q);
                //SimulationInfo作成
                caseInfo = new SimulationInfo(caseID, //case_id
                    ssi["CASE_NAME"].ToString(),
                    Convert.ToBoolean(ssi["TERM_F"]),	//long_term_f
                    ssi["CHEMICAL_NAME"].ToString(),	//chemical_name
                    Convert.ToDouble(ssi["MOLAR_WEIGHT"]),	//molar_weight
                    Convert.ToBoolean(ssi["ASPECT_F"]),	//cal_aspect_f
                    ssi["SETTING_HASH"].ToString(),	//setting_hash
                    ssi["RESULT_HASH"].ToString()	//result_hash
                    );
                // DMC is read only when ASPECT_F converts to true.
                if (caseInfo.AspectFlg == true)
                {
                    caseInfo.Dmc = Convert.ToDouble(ssi["DMC"]);
                }
            }

            //出力リスト
            ds = ReadOptionValue(caseID, CalcOption.OUTPUT_LIST);
            // An option is applied only when exactly one value row exists. Zero or several rows
            // leave the SimulationInfo field as constructed.
            if (ds.Length == 1)
            {
                caseInfo.OutputList = Convert.ToInt32(ds[0]);
            }

            //乱数
            ds = ReadOptionValue(caseID, CalcOption.RANDOM);
            if (ds.Length == 1)
            {
                caseInfo.Random = Convert.ToInt32(ds[0]);
            }

            //長期かの判定
            if (caseInfo.TermFlg == true)
            {
                //長期の場合。
                ds = ReadOptionValue(caseID, CalcOption.LT_METEOROLOGY);
                // Long-term cases read the long-term meteorology and result options. The selected
                // meteorology ID is used later to pick which rows are hashed.
                if (ds.Length == 1)
                {
                    caseInfo.LtMeteorology = Convert.ToInt32(ds[0]);
                }
                ds = ReadOptionValue(caseID, CalcOption.LT_RESULT);
                if (ds.Length == 1)
                {
                    caseInfo.LtResult = Convert.ToInt32(ds[0]);
                }
            }
            else
            {
                //短期の場合
                ds = ReadOptionValue(caseID, CalcOption.ST_METEOROLOGY);
                // Short-term cases read the short-term options instead.
                if (ds.Length == 1)
                {
                    caseInfo.StMeteorology = Convert.ToInt32(ds[0]);
                }
                ds = ReadOptionValue(caseID, CalcOption.ST_RESULT);
                if (ds.Length == 1)
                {
                    caseInfo.StResult = Convert.ToInt32(ds[0]);
                }
            }

            //使用対象の解析点、線源、建屋取得
            int pNum = 0;
            int lNum = 0;
            List<SourceInfo> useSource = new List<SourceInfo>();
            List<SourceInfo> sIDs1 = new List<SourceInfo>();
            List<SourceInfo> sIDs2 = new List<SourceInfo>();
            using (var db = GetDbInstance())
            {
                //--使用解析点
                string q = string.Format("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}';", caseID, CalcOption.POINT_SOURCE.ToString());
                // IDs are joined with a leading comma, and Substring(1) removes it. Rows 7 and 9
                // give ",7,9", then "7,9" for the IN list.
                StringBuilder sb = new StringBuilder();
                using (DataSet ds1 = db.SelectData(q, "Table"))
                {
                    foreach (DataRow dr in ds1.Tables[0].Rows)
                    {
                        sb.AppendFormat(",{0}", Convert.ToInt32(dr[0]));
                    }
                }
                if (0 < sb.ToString().Length)
                {
                    q = string.Format("SELECT * FROM POINT_SOURCE WHERE POINT_ID in ({0});", sb.ToString().Substring(1));
                    using (DataSet ds1 = db.SelectData(q, "Table"))
                    {
                        foreach (DataRow dr in ds1.Tables[0].Rows)
                        {
                            // Type code 1 marks point sources. Line sources below use 2.
                            SourceInfo si = new SourceInfo(Convert.ToInt32(dr["POINT_ID"]), 1, dr["POINT_NAME"].ToString());
                            useSource.Add(si);
                            sIDs1.Add(si);
                            pNum++;
                        }
                    }
                }

                //--使用線源
                q =
                    string.Format("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}';", caseID,
                    CalcOption.LINE_SOURCE.ToString());
                using (DataSet ds1 = db.SelectData(q, "Table"))
                {
                    sb = new StringBuilder();
                    foreach (DataRow dr in ds1.Tables[0].Rows)
                    {
                        sb.AppendFormat(",{0}", Convert.ToInt32(dr[0]));
                    }
                }
                if (0 < sb.ToString().Length)
                {
                    q = string.Format("SELECT * FROM LINE_SOURCE WHERE LINE_ID in ({0});", sb.ToString().Substring(1));
                    using (DataSet ds1 = db.SelectData(q, "Table"))
                    {
                        foreach (DataRow dr in ds1.Tables[0].Rows)
                        {
                            SourceInfo si = new SourceInfo(Convert.ToInt32(dr["LINE_ID"]), 2, dr["LINE_NAME"].ToString());
                            useSource.Add(si);
                            sIDs2.Add(si);
                            lNum++;
                        }
                    }

                    //計算オプション値の表示
                    ds = ReadOptionValue(caseID, CalcOption.MIN_ITERATION);
                    // The iteration and truncation options are read only inside the line-source
                    // branch, that is, only when the case links at least one line source.
                    if (ds.Length == 1)
                    {
                        caseInfo.MinInteration = Convert.ToInt32(ds[0]);
                    }
                    ds = ReadOptionValue(caseID, CalcOption.MAX_ITERATION);
                    if (ds.Length == 1)
                    {
                        caseInfo.MaxInteration = Convert.ToInt32(ds[0]);
                    }
                    ds = ReadOptionValue(caseID, CalcOption.TRUNCATIONERROR);
                    if (ds.Length == 1)
                    {
                        caseInfo.Truncationerror = Convert.ToDouble(ds[0]);
                    }
                }
            }

            //--使用建屋
            List<BuildingBoundaryInfo> useBuilding = new List<BuildingBoundaryInfo>();
            using (var db = GetDbInstance())
            {
                string q = string.Format("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}';", caseID, CalcOption.BUILDING.ToString());
                StringBuilder sb;
                using (DataSet ds1 = db.SelectData(q, "Table"))
                {
                    sb = new StringBuilder();
                    foreach (DataRow dr in ds1.Tables[0].Rows)
                    {
                        sb.AppendFormat(",{0}", Convert.ToInt32(dr[0]));
                    }
                }
                if (0 < sb.ToString().Length)
                {
                    q = string.Format("SELECT * FROM BUILDING WHERE BUILDING_ID in ({0});", sb.ToString().Substring(1));
                    using (DataSet ds1 = db.SelectData(q, "Table"))
                    {
                        foreach (DataRow dr in ds1.Tables[0].Rows)
                        {
                            //幅が0より大きく高さが0でない場合は建物
                            if (0 < Convert.ToDouble(dr["BUILDING_HEIGHT"]) && 0 < Convert.ToDouble(dr["BUILDING_WIDTH"]))
                            {
                                // Only rows with positive height and width count as buildings.
                                // Boundaries (width 0) are skipped, so their rows are not part of
                                // this hash.
                                BuildingBoundaryInfo bb = new BuildingBoundaryInfo(Convert.ToInt32(dr["BUILDING_ID"]), 1, dr["BUILDING_NAME"].ToString());
                                useBuilding.Add(bb);
                            }
                        }
                    }
                }
            }

            //--使用受容点
            List<ReceptorInfo> useReceptor = new List<ReceptorInfo>();
            using (var db = GetDbInstance())
            {
                string q = string.Format("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}';", caseID, CalcOption.RECEPTOR.ToString());
                StringBuilder sb;
                using (DataSet ds1 = db.SelectData(q, "Table"))
                {
                    sb = new StringBuilder();
                    foreach (DataRow dr in ds1.Tables[0].Rows)
                    {
                        sb.AppendFormat(",{0}", Convert.ToInt32(dr[0]));
                    }
                }
                if (0 < sb.ToString().Length)
                {
                    q = string.Format("SELECT * FROM RECEPTOR WHERE RECEPTOR_ID in ({0});", sb.ToString().Substring(1));
                    using (DataSet ds1 = db.SelectData(q, "Table"))
                    {
                        foreach (DataRow dr in ds1.Tables[0].Rows)
                        {
                            // GRID_F is read as an int here, while the coordinate query later
                            // selects all linked receptors regardless of it.
                            ReceptorInfo ri = new ReceptorInfo(Convert.ToInt32(dr["RECEPTOR_ID"]), Convert.ToInt32(dr["GRID_F"]), dr["RECEPTOR_NAME"].ToString());
                            useReceptor.Add(ri);
                        }
                    }
                }
            }

            //各情報ハッシュ取得
            string hash = "";
            using (WaitProgressForm f = new WaitProgressForm("計算オプションの確認"))
            {
                //完了フラグ
                bool done = false;

                f.Show();

                //非同期タスクでクエリ実行
                var task = Task.Factory.StartNew(() =>
                {
                    // Dictionary keys must be unique because Add throws on duplicates. That is why
                    // the line-source pattern queries use LS_-prefixed keys next to the
                    // point-source ones.
                    Dictionary<string, string> q = new Dictionary<string, string>();

                    //ケース関連
                    q.Add("SIMULATION", string.Format("SELECT TERM_F,CHEMICAL_NAME,MOLAR_WEIGHT,ASPECT_F,DMC FROM SIMULATION WHERE CASE_ID = {0}", caseID));
                    // Takes every S_PARAMETER row of the case, including the link rows, with no
                    // ORDER BY.
                    q.Add("S_PARAMETER", string.Format("SELECT ITEM,VALUE FROM S_PARAMETER WHERE CASE_ID = {0}", caseID));

                    //使用建屋関連
                    StringBuilder sb = new StringBuilder();
                    foreach (var ub in useBuilding)
                    {
                        sb.AppendFormat(",{0}", ub.ID);
                    }
                    if (0 < sb.Length)
                    {
                        // The same ID list drives both queries, ordered by building ID and
                        // coordinate sequence.
                        q.Add("BUILDING", string.Format("SELECT BUILDING_ID,BUILDING_NAME,BUILDING_HEIGHT,BUILDING_WIDTH FROM BUILDING WHERE BUILDING_ID in ({0}) ORDER BY BUILDING_ID;", sb.ToString().Substring(1)));
                        q.Add("BUILDING_COORDINATES", string.Format("SELECT BUILDING_ID,BUILDING_SQ,CONVERT_F,X,Y FROM BUILDING_COORDINATES WHERE BUILDING_ID in ({0}) ORDER BY BUILDING_ID, BUILDING_SQ;", sb.ToString().Substring(1)));
                    }

                    //使用線源
                    StringBuilder sb1 = new StringBuilder();
                    StringBuilder sb2 = new StringBuilder();
                    foreach (var uu in sIDs1)
                    {
                        sb1.AppendFormat(",{0}", uu.ID);
                    }
                    foreach (var uu in sIDs2)
                    {
                        sb2.AppendFormat(",{0}", uu.ID);
                    }
                    if (0 < sb1.Length)
                    {
                        q.Add("POINT_SOURCE", string.Format("SELECT POINT_ID,POINT_NAME,X,Y,STACK_HEIGHT,ALTITUDE FROM POINT_SOURCE WHERE POINT_ID in ({0}) ORDER BY POINT_ID;", sb1.ToString().Substring(1)));
                        q.Add("PS_DETAIL", string.Format("SELECT POINT_ID,VOLUME,UNIT,PATTERN_ID,DOWNWASH_F,PLUMEPUFF_F,SPEED_F,BORE,GAS_TEMP,GAS_SPEED,GAS_VOLUME,DISTRIBUTION "
                            + "FROM PS_DETAIL WHERE CASE_ID = {0} AND POINT_ID in ({1}) ORDER BY POINT_ID;", caseID, sb1.ToString().Substring(1)));
                        // Ordered by point, case and lower particle size, so several size classes
                        // of one source keep a stable order.
                        q.Add("PARTICLE_INFO", string.Format("SELECT POINT_ID,PS_LOW,PS_HIGH,WEIGHT_RATE,GRAVITY FROM PARTICLE_INFO WHERE CASE_ID = {0} AND POINT_ID in ({1}) ORDER BY POINT_ID,CASE_ID,PS_LOW;", caseID, sb1.ToString().Substring(1)));
                        // Patterns are limited to those referenced by the case's point-source
                        // details. DISTINCT lists each pattern ID once in the subquery.
                        string q2 = string.Format("SELECT PATTERN_ID,PATTERN_NAME,HOLIDAY_F,MON_F,TUE_F,WED_F,THU_F,FRI_F,SAT_F,SUN_F FROM RUNNING_PATTERN WHERE " +
                            "PATTERN_ID in (SELECT distinct PATTERN_ID FROM PS_DETAIL WHERE CASE_ID = {0} AND POINT_ID in ({1}));", caseID, sb1.ToString().Substring(1));
                        q.Add("RUNNING_PATTERN", q2);
                        q2 = string.Format("SELECT PATTERN_ID,MONTH,RATE FROM RUNNING_RATE WHERE PATTERN_ID in (SELECT distinct PATTERN_ID FROM PS_DETAIL WHERE CASE_ID = {0} AND POINT_ID in ({1}));", caseID, sb1.ToString().Substring(1));
                        q.Add("RUNNING_RATE", q2);
                        q2 = string.Format("SELECT PATTERN_ID,DATE FROM HOLIDAY WHERE PATTERN_ID in (SELECT distinct PATTERN_ID FROM PS_DETAIL WHERE CASE_ID = {0} AND POINT_ID in ({1})) ORDER BY PATTERN_ID, DATE;", caseID, sb1.ToString().Substring(1));
                        q.Add("HOLIDAY", q2);
                    }
                    if (0 < sb2.Length)
                    {
                        q.Add("LINE_SOURCE", string.Format("SELECT LINE_ID,LINE_NAME,LINE_WIDTH FROM LINE_SOURCE WHERE LINE_ID in ({0}) ORDER BY LINE_ID;", sb2.ToString().Substring(1)));
                        q.Add("LS_COORDINATES", string.Format("SELECT LINE_ID,LINE_SQ,XS,YS,XE,YE FROM LS_COORDINATES WHERE LINE_ID in ({0}) ORDER BY LINE_ID, LINE_SQ;", sb2.ToString().Substring(1)));
                        q.Add("LS_DETAIL", string.Format("SELECT LINE_ID,VOLUME,UNIT,PATTERN_ID FROM LS_DETAIL WHERE CASE_ID = {0} AND LINE_ID in ({1}) ORDER BY LINE_ID;", caseID, sb2.ToString().Substring(1)));
                        // The pattern filter for line sources is built once and reused by the
                        // three LS_ queries.
                        string q3 = string.Format("PATTERN_ID in (SELECT distinct PATTERN_ID FROM LS_DETAIL WHERE CASE_ID = {0} AND LINE_ID in ({1}))", caseID, sb2.ToString().Substring(1));
                        q.Add("LS_RUNNING_PATTERN", "SELECT PATTERN_ID,PATTERN_NAME,HOLIDAY_F,MON_F,TUE_F,WED_F,THU_F,FRI_F,SAT_F,SUN_F FROM RUNNING_PATTERN WHERE " + q3 + " ORDER BY PATTERN_ID;");
                        q.Add("LS_RUNNING_RATE", "SELECT PATTERN_ID,MONTH,RATE FROM RUNNING_RATE WHERE " + q3 + " ORDER BY PATTERN_ID, MONTH;");
                        q.Add("LS_HOLIDAY", "SELECT PATTERN_ID,DATE FROM HOLIDAY WHERE " + q3 + " ORDER BY PATTERN_ID, DATE;");
                    }

                    //使用受容点関連
                    sb = new StringBuilder();
                    foreach (var ur in useReceptor)
                    {
                        sb.AppendFormat(",{0}", ur.ID);
                    }
                    if (0 < sb.Length)
                    {
                        q.Add("RECEPTOR", string.Format("SELECT RECEPTOR_ID,RECEPTOR_NAME,GRID_F,GRID_X,GRID_Y,GRID_WIDTH,GRID_HEIGHT,DIVISION_F,DIV_X,DIV_Y,ALTITUDE_F "
                            + "FROM RECEPTOR WHERE RECEPTOR_ID in ({0}) ORDER BY RECEPTOR_ID;", sb.ToString().Substring(1)));
                        q.Add("RECEPTOR_COORDINATES", string.Format("SELECT RECEPTOR_ID,RECEPTOR_SQ,X,Y,Z,ALTITUDE,RECEPTOR_NAME FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID in ({0}) ORDER BY RECEPTOR_ID, RECEPTOR_SQ;", sb.ToString().Substring(1)));
                    }

                    //気象条件
                    if (caseInfo.TermFlg == true)
                    {
                        // The meteorology ID comes from the LT_METEOROLOGY option read earlier
                        // into caseInfo.
                        q.Add("LT_METEOROLOGY", string.Format("SELECT LTM_ID,LTM_NAME,STATION_NAME,LATITUDE,LONGITUDE,ANEMOMETER_HEIGHT,DATE_START,DATE_END,COMMENT,SOURCE_TYPE "
                            + "FROM LT_METEOROLOGY WHERE LTM_ID = {0};", caseInfo.LtMeteorology));
                        q.Add("LTM_DATA", string.Format("SELECT LTM_ID,DATE,HOUR,WIND_DIRECTION,WIND_SPEED,TEMPERATURE,SUNSHINE,SOLAR_RADIATION,DAY_CLASS,HOUR_CLASS,STABILITY "
                            + "FROM LTM_DATA WHERE LTM_ID = {0} ORDER BY DATE, HOUR;", caseInfo.LtMeteorology));
                        q.Add("LTM_CLASS", string.Format("SELECT LTM_ID,CLASS_ID,START_DATE,START_HOUR FROM LTM_CLASS WHERE LTM_ID = {0} ORDER BY CLASS_ID;", caseInfo.LtMeteorology));
                    }
                    else
                    {
                        // The short-term set is chosen from the ST_METEOROLOGY option read
                        // earlier.
                        q.Add("ST_METEOROLOGY", string.Format("SELECT STM_ID,STM_NAME,ANEMOMETER_HEIGHT,TIME,COEF FROM ST_METEOROLOGY WHERE STM_ID = {0};", caseInfo.StMeteorology));
                        q.Add("STM_DATA", string.Format("SELECT STM_ID,STM_SQ,WIND_DIRECTION1,WIND_DIRECTION2,WIND_SPEED,STABILITY,RUNNING_RATE FROM STM_DATA WHERE STM_ID = {0} ORDER BY STM_SQ;", caseInfo.StMeteorology));

                    }
                    using (var db = GetDbInstance())
                    {
                        using (DataSet result = db.SelectData(q))
                        {
                            using (MD5 md5 = MD5.Create())
                            {
                                // Same hashing steps as CalculateSettingHash2: XML text, ASCII
                                // bytes, MD5, then 32 hex characters. Nothing is written back to
                                // the database.
                                string s = result.GetXml();
                                byte[] bytestr = Encoding.ASCII.GetBytes(s);
                                byte[] hashByte = md5.ComputeHash(bytestr);

                                hash = ByteToByteString(hashByte);
                            }
                        }
                    }
                });

                //処理継続はせず、doneフラグを立てるだけ
                task.ContinueWith(t => { done = true; });

                //doneのときに終了
                while (!done)
                {
                    // Repaints the wait form until the task ends. task.Wait afterwards rethrows
                    // any failure from the queries.
                    f.Refresh();
                }
                //念のためwaitもしておく
                task.Wait();
            }

            return hash;
        }

        /// <summary>
        /// システムにインストールされているフォント（日本語表示）を判別して返す
        /// </summary>
        /// <returns>システム日本語標準フォント</returns>
        public static string GetSystemFont()
        {
            // Scans every installed family and keeps the highest rank found: 3, 2 or 1 for the
            // three known family names. Math.Max stops a lower-ranked match from replacing a
            // higher one. If, for example, the rank-2 and rank-1 families are both installed, ex
            // ends as 2. With no match, the fixed fallback name is returned even if that font is
            // not installed. Names are matched exactly against FontFamily.Name.
            InstalledFontCollection fonts = new InstalledFontCollection();
            FontFamily[] ff = fonts.Families;

            //日本語標準フォント
            int ex = -1;
            string font = "";

            foreach (FontFamily f in ff)
            {
                switch (f.Name)
                {
                    case "Yu Gothic":
                        //最優先
                        ex = 3;
                        break;
                    case "Meiryo UI":
                        //MSゴシック系以外
                        ex = Math.Max(ex, 2);
                        break;
                    case "ＭＳ Ｐゴシック":
                        //ＭＳ Ｐゴシック系
                        ex = Math.Max(ex, 1);
                        break;
                    default:
                        break;
                }
            }

            switch (ex)
            {
                case 3:
                    font = "Yu Gothic";
                    break;
                case 2:
                    font = "Meiryo UI";
                    break;
                case 1:
                    font = "ＭＳ Ｐゴシック";
                    break;
                default:
                    font = "MS Gothic";
                    break;
            }
            return font;
        }

        /// <summary>
        /// 一連フォルダの確認(exeファイルがインストールされているフォルダのDirectoryを使って計算エンジンまで辿れるかの確認)
        /// </summary>
        public static void CheckFolderSetteing()
        {
            // Every exception in the block, including from ReadSettings and SaveSettings, is shown
            // only as a message box. The method returns normally either way.
            try
            {
                //exeファイルがインストールされているフォルダ
                DirectoryInfo binDi = System.IO.Directory.GetParent(Application.ExecutablePath);

                //設定情報読込
                Settings s = ReadSettings();

                // The folders are rebuilt from the executable's directory, so moving the
                // installation updates them on the next call.
                string ep = binDi.ToString();

                // Overwrites the same five folders as ResetSystemPath but keeps the font. They are
                // saved with isNew true before the checks, so the new paths persist even if a
                // check below fails.
                s.BinFolder = Path.Combine(ep, "bin");
                s.ReadOnlyFolder = Path.Combine(ep, "readonly");
                s.ResultFolder = Path.Combine(ep, "result");
                s.TmpFolder = Path.Combine(ep, "tmp");
                s.LogFolder = Path.Combine(ep, "log");

                //保存
                SaveSettings(s, true);

                //exeファイルのBin確認
                DirectoryInfo di = new DirectoryInfo(s.BinFolder);
                // The bin and readonly folders must already exist. Each check throws, which the
                // catch below shows to the user.
                if (!di.Exists)
                {
                    throw new DirectoryNotFoundException("GARVOLIX-LISのインストールフォルダに「bin」フォルダがありません。\nシステムを再インストール押してください。\nシステムを終了します。");
                }

                //readonlyの確認
                di = new DirectoryInfo(s.ReadOnlyFolder);
                if (!di.Exists)
                {
                    throw new DirectoryNotFoundException("GARVOLIX-LISのインストールフォルダに「readonly」フォルダがありません。\nシステムを再インストール押してください。\nシステムを終了します。");
                }

                //初回起動時のみ必要なフォルダの生成
                di = new DirectoryInfo(s.ResultFolder);
                // The result, tmp and log folders are created when missing. Create also builds any
                // missing parent folders.
                if (!di.Exists)
                {
                    di.Create();
                }
                di = new DirectoryInfo(s.TmpFolder);
                if (!di.Exists)
                {
                    di.Create();
                }
                di = new DirectoryInfo(s.LogFolder);
                if (!di.Exists)
                {
                    di.Create();
                }
            }
            catch (Exception e)
            {
                // Only the message text is shown. Callers cannot tell from the return whether the
                // check succeeded.
                MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
