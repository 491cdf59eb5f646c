/*
 * Registers or edits a long-term meteorological dataset. The constructor lays out name, data
 * source, period, anemometer height and station in two columns. For an existing id it shows the
 * stored row and locks the source. NextButton_Click checks the name and wind height, then
 * branches. Editing goes to EditLongMeteorology, and source indices 1 and 2 hand off to
 * MetComponent. Indices 3 and 4 (AMeDAS folder, NIES) take two presses: the first lists stations
 * through ListStations and the second reads the chosen one through ReadStation. Index 0 reads two
 * user CSV files. amedasFolder, niesFiles, ids and stationIDs carry state between the two presses.
 * The form closes after a branch finishes unless the handler returned early.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 長期気象データの登録・編集画面（処理は LongTermMeteorology、MetComponent、LTM_TermTime、LongMeteorologyUserForm）
    /// </summary>
    public class LongTermMetForm : Form
    {
        private LongTermMeteorology ltm = new LongTermMeteorology();
        private int ltmID;

        private TextBox NameTextBox = new TextBox() { Width = 300 };
        private ComboBox SourceComboBox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        private DateTimePicker StartDateTimePicker = new DateTimePicker() { Format = DateTimePickerFormat.Short, Width = 120 };
        private DateTimePicker EndDateTimePicker = new DateTimePicker() { Format = DateTimePickerFormat.Short, Width = 120 };
        private TextBox WindTextBox = new TextBox() { Width = 60, Text = "10.0" };
        private ComboBox StationComboBox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 300 };
        /// <summary>
        /// The same progress bar is passed to the file readers.
        /// </summary>
        private ToolStripProgressBar StatusPBar = new ToolStripProgressBar();
        private LongMeteorologyStation lms = new LongMeteorologyStation();
        /// <summary>AMeDASのフォルダまたは国環研のデータファイル、観測所インデックス、測定局の一覧（StationComboBox の順）</summary>
        private string amedasFolder;
        private string[] niesFiles;
        private DataSet ids;
        /// <summary>
        /// stationIDs[i] is the station id for StationComboBox item i; ReadStation relies on that
        /// order.
        /// </summary>
        private int[] stationIDs;

        /// <summary>データソース（表示順）と LT_METEOROLOGY.SOURCE_TYPE</summary>
        private string[] sources = { "ユーザ作成データ（csv）", "ユーザ作成データ（xlsx）", "気象庁からダウンロードしたAMeDASデータ（csv）", "AMeDAS（amedasフォルダからの読み込み）", "国環研時間値（csv）" };

        /// <param name="ltmID">長期気象ID（-1：新規）</param>
        public LongTermMetForm(int ltmID)
        {
            this.ltmID = ltmID;
            this.Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9);
            this.Text = "長期気象データ";
            this.ClientSize = new Size(460, 260);
            this.StartPosition = FormStartPosition.CenterScreen;

            // NextButton_Click and the constructor's type mapping both branch on this index order.
            SourceComboBox.Items.AddRange(sources);
            SourceComboBox.SelectedIndex = 0;
            // The default period is the whole previous calendar year, from 1 January to 31
            // December.
            StartDateTimePicker.Value = new DateTime(DateTime.Today.Year - 1, 1, 1);
            EndDateTimePicker.Value = new DateTime(DateTime.Today.Year - 1, 12, 31);

            TableLayoutPanel panel = new TableLayoutPanel() { Dock = DockStyle.Fill, ColumnCount = 2 };
            string[] labels = { "長期気象データ管理名", "データソース", "開始年月日", "終了年月日", "風向・風速計高さ[m]", "測定局" };
            Control[] inputs = { NameTextBox, SourceComboBox, StartDateTimePicker, EndDateTimePicker, WindTextBox, StationComboBox };
            // Labels and inputs are paired by index: row i holds labels[i] and inputs[i].
            for (int i = 0; i < labels.Length; i++)
            {
                panel.Controls.Add(new Label() { Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left }, 0, i);
                panel.Controls.Add(inputs[i], 1, i);
            }
            FlowLayoutPanel bottom = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button closeButton = new Button() { Text = "閉じる", AutoSize = true };
            Button nextButton = new Button() { Text = "次へ", AutoSize = true };
            // With right-to-left flow, Close sits at the right edge and Next to its left.
            bottom.Controls.AddRange(new Control[] { closeButton, nextButton });
            closeButton.Click += (s, e) => this.Close();
            nextButton.Click += NextButton_Click;
            StatusStrip status = new StatusStrip();
            status.Items.Add(StatusPBar);

            Controls.Add(panel);
            Controls.Add(bottom);
            Controls.Add(status);

            // 編集の場合は登録済みの内容を表示し、データソースは変えられない
            if (ltmID != -1)
            {
                DataSet mds = new DataSet();
                // If loading fails or returns no row, the fields keep their defaults but the
                // source is still locked.
                if (ltm.GetLongMeteorology(ltmID, false, ref mds) && 0 < mds.Tables["lt_meteorology"].Rows.Count)
                {
                    DataRow row = mds.Tables["lt_meteorology"].Rows[0];
                    NameTextBox.Text = row["ltm_name"].ToString();
                    StartDateTimePicker.Value = Convert.ToDateTime(row["date_start"]);
                    EndDateTimePicker.Value = Convert.ToDateTime(row["date_end"]);
                    WindTextBox.Text = row["anemometer_height"].ToString();
                    int type = Convert.ToInt32(row["source_type"]);
                    // Stored SOURCE_TYPE maps to the combo index: 3 to 0, 5 to 2, 0 to 3, and any
                    // other value to 4. Index 1 is never chosen here.
                    SourceComboBox.SelectedIndex = (type == 3) ? 0 : (type == KeyValue.INT_METEOROLOGICAL_DATA_ZISA) ? 2 : (type == 0) ? 3 : 4;
                }
                SourceComboBox.Enabled = false;
            }
        }

        /// <summary>
        /// 入力チェックの後、データソースごとの読み込みと気象データ画面に進む
        /// </summary>
        private void NextButton_Click(object sender, EventArgs e)
        {
            string name = NameTextBox.Text.Trim();
            DateTime start = StartDateTimePicker.Value.Date;
            DateTime end = EndDateTimePicker.Value.Date;
            // If either check fails, the form stays open.
            if (!ltm.LongMeteorologyNameCheck(name, "長期気象データ管理名", ltmID)
                || !ltm.WindCheck(WindTextBox.Text, "風向・風速計高さ"))
            {
                return;
            }

            // Editing ignores the source combo and always goes through EditLongMeteorology.
            if (ltmID != -1)
            {
                EditLongMeteorology(name, start, end);
            }
            else if (SourceComboBox.SelectedIndex == 1)
            {
                // Only the name is passed on this path; the period and wind height fields are not.
                MetComponent.InsertLTMData1(name);
            }
            else if (SourceComboBox.SelectedIndex >= 3)
            {
                // The period is checked on both the listing press and the reading press.
                if (!ltm.DateCheck1(start.ToString(), end.ToString(), "対象期間"))
                {
                    return;
                }
                // 1回目は測定局の一覧を作り、選択された後に読み込む
                if (StationComboBox.SelectedIndex < 0)
                {
                    // The index is -1 until a station has been listed and chosen.
                    ListStations(SourceComboBox.SelectedIndex == 4, start, end);
                    return;
                }
                ReadStation(SourceComboBox.SelectedIndex == 4, name, start, end);
            }
            else if (SourceComboBox.SelectedIndex == 2)
            {
                // A blank wind height becomes 10 m; any other text is converted after WindCheck
                // has passed.
                MetComponent.InsertLTMData2(name, Convert.ToDouble(WindTextBox.Text.Trim() == "" ? "10" : WindTextBox.Text));
            }
            else
            {
                if (!ltm.DateCheck1(start.ToString(), end.ToString(), "対象期間"))
                {
                    return;
                }
                // The second file dialog opens only if the first one returned a file; cancelling
                // either leaves dataFile null.
                string termFile = OpenCsv("期間帯・時間帯ファイルを選択してください。");
                string dataFile = (termFile == null) ? null : OpenCsv("ユーザ気象ファイルを選択してください。");
                if (dataFile == null)
                {
                    return;
                }
                DataSet lds = MeteorologyComponent.LTMeteorologyDataSet(-1, true);
                // Source type 3 matches the constructor's mapping of index 0. The term and time
                // file is read first, then the data file into the same lds, and both must succeed.
                if (!ltm.ReadLongMeteorologyDateHourUserCSV(termFile, -1, ref lds, WindTextBox.Text, 3, name, start, end)
                    || !ltm.ReadLongMeteorologyUserCSV(dataFile, ref lds, StatusPBar))
                {
                    return;
                }
                using (LongMeteorologyUserForm frm = new LongMeteorologyUserForm(ref lds, name, 3))
                {
                    frm.ShowDialog();
                }
            }
            // Reached by every branch that did not return early.
            this.Close();
        }

        /// <summary>
        /// 登録済みデータの期間帯・時間帯（LTM_TermTime）と気象データ（LongMeteorologyUserForm）を編集する
        /// </summary>
        private void EditLongMeteorology(string name, DateTime start, DateTime end)
        {
            DataSet ds = new DataSet();
            // If loading fails, nothing is shown and the caller still closes the form.
            if (!ltm.GetLongMeteorology(ltmID, true, ref ds))
            {
                return;
            }
            // The term and time dialog is shown before the data form, and both receive the same
            // ds.
            using (LTM_TermTime ltmt = new LTM_TermTime(start, end, ds, ltmID))
            {
                ltmt.ShowDialog();
            }
            using (LongMeteorologyUserForm frm = new LongMeteorologyUserForm(ref ds, name, (int)ControlTask.EDIT))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// amedasフォルダ（国環研は観測所インデックスとデータのファイル）を選び、対象期間の観測所インデックス
        /// （なければファイルから作成）から測定局の一覧を作る
        /// </summary>
        private void ListStations(bool nies, DateTime start, DateTime end)
        {
            string[] indexFiles;
            if (nies)
            {
                // Both the index file and the data file are required. niesFiles is set only after
                // both have been chosen.
                string index = OpenCsv("国環研の測定局インデックスファイルを選択してください。");
                string data = (index == null) ? null : OpenCsv("国環研の時間値ファイルを選択してください。");
                if (data == null)
                {
                    return;
                }
                indexFiles = new string[] { index };
                niesFiles = new string[] { data };
            }
            else
            {
                // For AMeDAS, the folder path itself is passed as the index source.
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    fbd.Description = "「amedas」フォルダを指定してください。";
                    if (fbd.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    amedasFolder = fbd.SelectedPath;
                    indexFiles = new string[] { amedasFolder };
                }
            }
            // Type 0 is AMeDAS and 1 is NIES, used for both the index lookup and the list.
            int type = nies ? 1 : 0;
            if (!lms.GetStationIndex(type, ref ids, start, end))
            {
                return;
            }
            // With no index for this period, one is built from the files. The chain reads the CSV
            // into an empty clone, converts it into ids, adds NIES stations from the data file
            // (NIES only), saves the index and reloads it. Short-circuiting stops at the first
            // step that fails.
            if (ids.Tables["station_index"].Rows.Count == 0)
            {
                DataSet nids = ids.Clone();
                int[] format = null;
                if (!ltm.ReadStationIndexCSV(indexFiles, ref nids, start, end, ref format, nies, false, StatusPBar)
                    || !ltm.NewStationIndexData(nids, ref ids, type, start, end, StatusPBar)
                    || (nies && !ltm.MakeStationIndexNIES(niesFiles, ref ids, StatusPBar))
                    || !ltm.SetStationIndex(ids, type, start, end)
                    || !lms.GetStationIndex(type, ref ids, start, end))
                {
                    return;
                }
            }
            string[] names = null;
            int[] area = null, pref = null;
            // 地域・都道府県による絞り込みはしないため、その対応表は空で渡す
            lms.MakeStationList(type, -1, new int[100], new int[100], new int[47], ids, ref names, ref stationIDs, ref area, ref pref, 0, 0);
            StationComboBox.Items.Clear();
            StationComboBox.Items.AddRange(names);
            // The next press of Next, with a station chosen, goes to ReadStation.
            MessageBoxComment.InformationMessage("測定局を選択して「次へ」を押してください。");
        }

        /// <summary>
        /// 選択した測定局のデータを読み込み、気象データ画面に進む
        /// </summary>
        private void ReadStation(bool nies, string name, DateTime start, DateTime end)
        {
            int id = stationIDs[StationComboBox.SelectedIndex];
            // The first row with the selected station id supplies the coordinates and height.
            DataRow st = ids.Tables["station_index"].Select("station_id = " + id)[0];
            DataSet mds = MeteorologyComponent.LTMeteorologyDataSet(-1, true);
            // Creates the header row for a new dataset (id -1) with source type 0 or 1. The
            // station name, coordinates and, when present, the height are then overwritten below.
            ltm.SetLongMeteorology1(-1, ref mds, WindTextBox.Text, nies ? 1 : 0, name, start, end, 1, new DateTime[] { start, start, start, start }, 1, new int[] { 1, 0, 0, 0 });
            DataRow row = mds.Tables["lt_meteorology"].Rows[0];
            row["station_name"] = StationComboBox.Text;
            Latitude_Longitude ll = new Latitude_Longitude()
            {
                intLatDeg = Convert.ToInt32(st["lat_degrees"]), intLatMin = Convert.ToInt32(st["lat_arcmin"]), intLatSec = Convert.ToInt32(st["lat_second"]),
                intLongDeg = Convert.ToInt32(st["long_degrees"]), intLongMin = Convert.ToInt32(st["long_arcmin"]), intLongSec = Convert.ToInt32(st["long_second"])
            };
            // 日本測地系の測定局は、世界測地系の緯度経度を入力する
            if (st["gcs_f"] != DBNull.Value && Convert.ToInt32(st["gcs_f"]) == 1)
            {
                using (LongMeteorologyTKYForm tky = new LongMeteorologyTKYForm(ll))
                {
                    tky.ShowDialog();
                    // Cancelling stops the read; the caller still closes the form.
                    if (!tky.boolOK)
                    {
                        return;
                    }
                    ll = tky.Lat_LongJGD;
                }
            }
            row["latitude"] = lms.LatLong_DegMinSecToDM(ll.intLatDeg, ll.intLatMin, ll.intLatSec);
            row["longitude"] = lms.LatLong_DegMinSecToDM(ll.intLongDeg, ll.intLongMin, ll.intLongSec);
            if (st["anemometer_height"] != DBNull.Value)
            {
                // 観測所インデックスの風向風速計高さは10倍値
                row["anemometer_height"] = Convert.ToDouble(st["anemometer_height"]) / 10.0;
            }
            int[] format = null;
            // Both the folder and the NIES file arrays are passed, and the nies flag decides which
            // one is read, so the unused one may be null.
            if (!lms.ReadLongMeteorologyData(new string[] { amedasFolder }, niesFiles, id, ref mds, ref format, nies, -1, false, this))
            {
                return;
            }
            // The source type passed matches the one used in SetLongMeteorology1 above.
            using (LongMeteorologyUserForm frm = new LongMeteorologyUserForm(ref mds, name, nies ? 1 : 0))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the chosen path, or null on cancel, which callers use to stop their chain of
        /// dialogs.
        /// </summary>
        private string OpenCsv(string title)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "CSVファイル(*.csv)|*.csv";
                dialog.Title = title;
                return (dialog.ShowDialog() == DialogResult.OK) ? dialog.FileName : null;
            }
        }
    }
}
