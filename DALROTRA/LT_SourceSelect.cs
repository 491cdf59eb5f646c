/*
 * Lets the user choose a source for long-term weather data and, for the AMeDAS folder option,
 * loads station index files into the STATION_INDEX table. NextButton_Click checks the chosen
 * folder and passes it to DiscreminateAmedasType to classify its layout. The result goes to
 * ReadAmedasStnIndex, which for the 1999 layout hands each Idx file to UpdateAmedasIndex1999. That
 * method turns the file into one DELETE plus one INSERT per line and runs them through
 * Common.ExecuteHeavyQuery.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;

namespace DALROTRA
{
    public partial class LT_SourceSelect : Form
    {
        public LT_SourceSelect()
        {
            InitializeComponent();
            
            string font = Common.ReadSettingValue(SettingItem.SystemFont).ToString();

            // This runs after InitializeComponent, so the font from the settings replaces the one
            // set by the designer.
            this.Font = new Font(font, 9, FontStyle.Regular);
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            if (downloadRB.Checked == true || userDataRB.Checked == true)
            {
                return;
            }

            if (amedasRB.Checked == true)
            {
                //再読み込み
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    fbd.Description = "「amedas」フォルダを指定してください。";     //説明文
                    fbd.RootFolder = Environment.SpecialFolder.MyComputer;      //ルートになるフォルダ

                    if (fbd.ShowDialog() == DialogResult.OK) //ダイアログを表示する
                    {
                        string amedasFolder = fbd.SelectedPath;

                        DirectoryInfo di = new DirectoryInfo(amedasFolder.Trim());
                        // Only the last folder name is compared, ignoring case, so a path such as
                        // D:\data\AMEDAS is accepted.
                        if (di.Name.ToLower() != "amedas")
                        {
                            MessageBox.Show("「amedas」フォルダを指定してください。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // A negative value is an error code handled just below; any other value is
                        // a layout tag passed to ReadAmedasStnIndex.
                        int type = DiscreminateAmedasType(amedasFolder);

                        if (type == -9999)
                        {
                            //指定したフォルダが存在しません。
                            MessageBox.Show("指定されたフォルダは存在しません。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else if (type == -9998)
                        {
                            //AMeDASの形式特定できず
                            MessageBox.Show("AMeDASの形式を判定できませんでした。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        //読込の開始
                        ReadAmedasStnIndex(type, amedasFolder);

                    }
                }

            }
            else if (niceRB.Checked == true)
            {

            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. A folder with both "hourly"
        /// and "10min_h" is reported as 2004, and year folders are checked before year-month
        /// folders.
        /// </summary>
        private int DiscreminateAmedasType(string folder)
        {
            if (Directory.Exists(folder) == false)
            {
                //指定したフォルダが存在しません。
                return -9999;
            }

            string checkFolder;

            //2004（秋田原本）の判定
            checkFolder = Path.Combine(folder, "hourly");
            if (Directory.Exists(checkFolder) == true) return 2004;

            //2010（東北原本）の判定
            checkFolder = Path.Combine(folder, "10min_h");
            if (Directory.Exists(checkFolder) == true) return 2010;


            //1999年以降の西暦フォルダでのチェック
            int w;
            DirectoryInfo diYear;
            foreach (string yearFolder in Directory.GetDirectories(folder))
            {
                diYear = new DirectoryInfo(yearFolder);

                // A name such as "2001" qualifies only if 2001\stnidx\idx holds at least one file
                // whose name starts with "Idx".
                if (diYear.Name.Length == 4 && int.TryParse(diYear.Name, out w) == true)
                {
                    checkFolder = Path.Combine(folder, diYear.Name);

                    //西暦フォルダの下にidxファイルがあることを判定（1999年以降を前提）
                    checkFolder = Path.Combine(checkFolder, "stnidx", "idx");
                    if (Directory.Exists(checkFolder) == true)
                    {
                        //フォルダの下にファイルがあるかどうか
                        string[] files = Directory.GetFiles(checkFolder, "Idx*");
                        if (files.Length > 0) return 1999;
                    }
                }
            }


            //2000年以降の年月フォルダでのチェック
            DirectoryInfo diYearMonth;
            foreach (string yearMonthFolder in Directory.GetDirectories(folder))
            {
                diYearMonth = new DirectoryInfo(yearMonthFolder);
                // A name such as "200104" qualifies only if that folder holds idx200104.csv.
                if (diYearMonth.Name.Length == 6 && int.TryParse(diYearMonth.Name, out w) == true)
                {
                    checkFolder = Path.Combine(folder, diYearMonth.Name, "idx" + diYearMonth.Name + ".csv");

                    //ファイルが存在すればチェックOK
                    if (File.Exists(checkFolder) == true) return 2000;
                }
            }

            //チェックに通らない場合はエラー
            return -9998;
        }

        private void ReadAmedasStnIndex(int type, string folder)
        {
            switch (type)
            {
                case 1999:
                    //1999年以前
                    var idxFiles = Directory.GetFiles(folder, "Idx*", SearchOption.AllDirectories);
                    // One UpdateAmedasIndex1999 call runs per file, possibly at the same time as
                    // others, and ForEach returns only after all of them finish.
                    Parallel.ForEach(idxFiles, x =>
                    {
                        UpdateAmedasIndex1999(folder, x);
                    });

                    break;
                case 2000:
                    //2000年以降
                    break;
                case 2004:
                    //2004年以降(AKITA)
                    break;
            }

        }

        private void UpdateAmedasIndex1999(string amedasFolder, string idxFile)
        {
            string fileName = Path.GetFileName(idxFile);

            // For a file named Idx2001.04, this gives names = ["2001", "04"], so year 2001 and
            // month 4.
            string[] names = fileName.Replace("Idx", "").Split('.');
            string idxFilePath = Path.Combine(amedasFolder, names[0], "stnidx", "idx", fileName);

            // The search above covers every subfolder, so a file is skipped unless it sits exactly
            // under the stnidx\idx folder of its own year. The string comparison is exact.
            if (idxFile != idxFilePath) return;

            int year = Convert.ToInt32(names[0]);
            int month = Convert.ToInt32(names[1]);

            List<string> queries = new List<string>();
            // The old rows for this year and month are deleted first, so loading the same month
            // again replaces its rows.
            queries.Add(string.Format("DELETE FROM STATION_INDEX WHERE YEAR = {0} AND MONTH = {1};", year, month));

            using (StreamReader stmrd = new StreamReader(idxFilePath, System.Text.Encoding.GetEncoding("shift_jis")))
            {
                //項目データの書式設定
                while (0 <= stmrd.Peek())
                {
                    string data = stmrd.ReadLine();
                    // Blank lines are skipped.
                    if (data.Trim().Length == 0) continue;

                    // Each line is fixed-width. Columns 0-4 hold the station ID and 5-11 the name,
                    // with quotes doubled. Columns 30-33 hold latitude degrees and minutes, and
                    // column 34 holds a digit multiplied by 6 for seconds, so 5 gives 30. Columns
                    // 35-40 hold longitude in the same way, and columns 41-44 the altitude,
                    // multiplied by 10. A short line makes Substring throw, and a non-numeric
                    // field makes Convert.ToInt32 throw.
                    string query = string.Format("INSERT INTO STATION_INDEX (YEAR, MONTH, STATION_ID, STATION_TYPE, STATION_NAME, LAT_DEGREES, LAT_ARCMIN, LAT_SECOND, " +
                        "LONG_DEGREES, LONG_ARCMIN, LONG_SECOND, ALTITUDE, WIND_F, TEMPERATURE_F, DAY_LENGTH_F, GCS_F, UPDATE_DATE) VALUES " +
                        "({0}, {1}, {2}, 0, '{3}', {4}, {5}, {6}, {7}, {8}, {9}, {10}, 0, 0, 0, 1, '{11}');",
                        year, month, Convert.ToInt32(data.Substring(0, 5)), data.Substring(5, 7).Trim().Replace("'", "''"), Convert.ToInt32(data.Substring(30, 2)), Convert.ToInt32(data.Substring(32, 2)), Convert.ToInt32(data.Substring(34, 1)) * 6, Convert.ToInt32(data.Substring(35, 3)), Convert.ToInt32(data.Substring(38, 2)), Convert.ToInt32(data.Substring(40, 1)) * 6, Convert.ToInt32(data.Substring(41, 4)) * 10, DateTime.Now.ToString().Replace("'", "''"));

                    queries.Add(query);
                }

            }

            // All queries for one file are passed in a single call.
            Common.ExecuteHeavyQuery(queries.ToArray(), "");
        }
    }
}
