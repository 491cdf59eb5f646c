/*
 * Starts the application. It checks the required folders and, when no database is configured or
 * the file is missing, creates one from the bundled SQL. It then installs a handler for UI-thread
 * exceptions and runs the main form.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace DALROTRA
{
    public static class Program
    {
        /// <summary>
        /// データベースの作成に使うSQL（テーブル定義とマスターデータ）
        /// </summary>
        public const string MasterSqlFile = "master.sql";

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            //一連フォルダの確認（bin・readonlyが無い場合はメッセージ表示後に終了）
            Common.CheckFolderSetteing();
            Settings s = Common.ReadSettings();
            if (!Directory.Exists(s.BinFolder) || !Directory.Exists(s.ReadOnlyFolder))
            {
                // If either folder is still missing after the check, the program ends without
                // showing any window.
                return;
            }

            //データベースが無い場合は作成する
            if (string.IsNullOrEmpty(s.DbPath) || !File.Exists(s.DbPath))
            {
                // The new database is placed next to the executable as DALROTRA.db, and
                // CreateDatabase records its path in the settings.
                CreateDatabase(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "DALROTRA.db"));
            }

            //画面で起きた例外はログに書き、メッセージを表示して処理を続ける
            Application.ThreadException += (sender, e) =>
            {
                Common.WriteExceptionLog(e.Exception);
                MessageBoxComment.ErrorMessage(e.Exception.Message);
            };
            Application.Run(new MainForm());
        }

        /// <summary>
        /// readonlyフォルダのSQLからデータベースを作成し、設定ファイルに登録する
        /// </summary>
        /// <param name="path">データベースファイル</param>
        public static void CreateDatabase(string path)
        {
            string sqlFile = Path.Combine(Common.ReadSettingValue(SettingItem.ReadOnlyFolder).ToString(), MasterSqlFile);
            using (IDatabase db = Common.GetDbInstance(Common.CreateDBConnectionString(path, true), false))
            {
                db.ExecuteQueries(sqlFile);
            }
            // The path is recorded only after the SQL has run, so if running it throws, the
            // setting keeps its old value.
            Common.WriteSettingValue(SettingItem.DbPath, path, true);
        }
    }
}
