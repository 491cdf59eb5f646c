/*
 * Edits one set of short-term meteorology data. The constructor lays out the header inputs, a
 * four-column grid and the buttons, then loads the set into the DataSet sds through
 * ShortTermMeteorologyForm and shows it with ShowData. The grid can be refilled by cutting hourly
 * rows from a chosen long-term set, or by reading a CSV file into sds. Registering checks the
 * header fields and every grid row, stops at the first failure, and otherwise passes sds and the
 * grid to EditShortMeteorology, closing with DialogResult.OK on success.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 短期気象データの登録・編集画面（処理は ShortTermMeteorologyForm）
    /// </summary>
    public class ShortTermMetForm : Form
    {
        /// <summary>
        /// Stability codes 1 to 7 map to these labels at code minus one, so code 4 is DD.
        /// </summary>
        private string[] strStability = { "A", "B", "C", "DD", "DN", "E", "F" };
        /// <summary>
        /// Wind-direction codes 1 to 16 map at code minus one, so 1 is NNE and 16 is N; code 0
        /// means calm and has no entry here.
        /// </summary>
        private string[] strWD = { "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW", "N" };

        private ShortTermMeteorologyForm stm = new ShortTermMeteorologyForm();
        private DataSet sds = new DataSet();
        private int stmID;

        private TextBox NameTextBox = new TextBox() { Width = 300 };
        private TextBox WindTextBox = new TextBox() { Width = 60, Text = "10" };
        private TextBox CoefTextBox = new TextBox() { Width = 60, Text = "0.2" };
        private RadioButton Time3RadioButton = new RadioButton() { Text = "3分", AutoSize = true, Checked = true };
        private RadioButton Time60RadioButton = new RadioButton() { Text = "60分", AutoSize = true };
        private RadioButton TimeRadioButton = new RadioButton() { Text = "任意", AutoSize = true };
        private TextBox TimeTextBox = new TextBox() { Width = 60 };
        private ComboBox MinSecComboBox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 50 };
        private DataGridView STMDataGridView = new DataGridView();
        private ComboBox LongMetComboBox = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
        private DateTimePicker FromDateTimePicker = new DateTimePicker() { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy/MM/dd HH時", Width = 140 };
        private DateTimePicker ToDateTimePicker = new DateTimePicker() { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy/MM/dd HH時", Width = 140 };
        private Button CutButton = new Button() { Text = "長期気象から切り出し", AutoSize = true };
        private Button RegisterButton = new Button() { Text = "登録", AutoSize = true };
        private Button CsvButton = new Button() { Text = "CSV読込", AutoSize = true };

        /// <param name="stmID">短期気象ID（-1：新規）</param>
        public ShortTermMetForm(int stmID)
        {
            this.stmID = stmID;
            // The font family comes from the stored settings, at size 9.
            this.Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9);
            this.Text = "短期気象データ";
            this.ClientSize = new Size(760, 560);
            this.StartPosition = FormStartPosition.CenterScreen;

            MinSecComboBox.Items.AddRange(new object[] { "分", "秒" });
            MinSecComboBox.SelectedIndex = 0;

            FlowLayoutPanel top = new FlowLayoutPanel() { Dock = DockStyle.Top, Height = 96 };
            top.Controls.AddRange(new Control[] {
                new Label() { Text = "短期気象データ管理名", AutoSize = true }, NameTextBox,
                new Label() { Text = "風向・風速計高さ[m]", AutoSize = true }, WindTextBox,
                new Label() { Text = "評価時間", AutoSize = true }, Time3RadioButton, Time60RadioButton, TimeRadioButton, TimeTextBox, MinSecComboBox,
                new Label() { Text = "時間修正係数", AutoSize = true }, CoefTextBox,
                new Label() { Text = "長期気象", AutoSize = true }, LongMetComboBox, FromDateTimePicker, new Label() { Text = "～", AutoSize = true }, ToDateTimePicker, CutButton });

            STMDataGridView.Dock = DockStyle.Fill;
            STMDataGridView.ColumnCount = 4;
            string[] header = { "風向", "風速[m/s]", "大気安定度", "稼働率[%]" };
            for (int i = 0; i < 4; i++)
            {
                STMDataGridView.Columns[i].Name = header[i];
                STMDataGridView.Columns[i].Width = 150;
                STMDataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            FlowLayoutPanel bottom = new FlowLayoutPanel() { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button closeButton = new Button() { Text = "閉じる", AutoSize = true };
            bottom.Controls.AddRange(new Control[] { closeButton, RegisterButton, CsvButton });
            closeButton.Click += (s, e) => this.Close();
            RegisterButton.Click += RegisterButton_Click;
            CsvButton.Click += CsvButton_Click;
            CutButton.Click += CutButton_Click;

            // The grid is added before the docked panels. WinForms docks the later-added top and
            // bottom panels first, so the Fill grid takes the space left between them.
            Controls.Add(STMDataGridView);
            Controls.Add(top);
            Controls.Add(bottom);

            // 長期気象データがあるときだけ切り出しを有効にする
            CutButton.Enabled = stm.SearchLongMeteorologyData();
            // The list is bound before its selection handler is attached, so SetLongMetRange is
            // called once by hand for the first entry.
            if (CutButton.Enabled)
            {
                DataTable lt = MeteorologyComponent.LTMeteorologyDataSet(0, false).Tables["LT_METEOROLOGY"];
                LongMetComboBox.DisplayMember = "LTM_NAME";
                LongMetComboBox.ValueMember = "LTM_ID";
                LongMetComboBox.DataSource = lt;
                LongMetComboBox.SelectedIndexChanged += (s, e) => SetLongMetRange();
                SetLongMetRange();
            }

            // If loading fails, the form stays open with its default values; if there is no header
            // row, nothing is shown.
            if (!stm.GetShortMeteorology(stmID, true, ref sds))
            {
                return;
            }
            if (0 < sds.Tables["st_meteorology"].Rows.Count)
            {
                ShowData();
            }
        }

        /// <summary>
        /// データセットの内容を画面に表示する
        /// </summary>
        private void ShowData()
        {
            DataRow dr = sds.Tables["st_meteorology"].Rows[0];
            // A blank name leaves the text box unchanged.
            if (dr["stm_name"].ToString().Trim() != "")
            {
                NameTextBox.Text = dr["stm_name"].ToString().Trim();
            }
            WindTextBox.Text = dr["anemometer_height"].ToString();
            CoefTextBox.Text = dr["coef"].ToString();
            string time = dr["time"].ToString();
            bool blMin = true;
            // The helper returns the radio choice (1 is 3 minutes, 2 is 60 minutes, 3 is a custom
            // time). Through its ref arguments it also gives the custom value for the text box and
            // whether that value is in minutes.
            int rb = stm.AsessingTimeToRadioButton(ref time, ref blMin);
            Time3RadioButton.Checked = (rb == 1);
            Time60RadioButton.Checked = (rb == 2);
            TimeRadioButton.Checked = (rb == 3);
            TimeTextBox.Text = (rb == 3) ? time : "";
            MinSecComboBox.SelectedIndex = blMin ? 0 : 1;

            STMDataGridView.Rows.Clear();
            foreach (DataRow row in sds.Tables["stm_data"].Rows)
            {
                // Rows already marked deleted in sds are skipped, so only live rows are shown.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                // A text direction is shown as stored. Otherwise the numeric direction is used,
                // and a negative value is shown as calm.
                string wd = (row["wind_direction1"] != DBNull.Value) ? row["wind_direction1"].ToString()
                    : (Convert.ToDouble(row["wind_direction2"]) < 0) ? "(無風)" : row["wind_direction2"].ToString();
                int st = Convert.ToInt32(row["stability"]);
                // Codes outside 1 to 7 leave the stability cell blank.
                STMDataGridView.Rows.Add(wd, row["wind_speed"].ToString(), (1 <= st && st <= 7) ? strStability[st - 1] : "", row["running_rate"].ToString());
            }
        }

        /// <summary>
        /// 選択した長期気象データの期間を切り出し範囲に設定する
        /// </summary>
        private void SetLongMetRange()
        {
            DataRowView v = LongMetComboBox.SelectedItem as DataRowView;
            if (v == null)
            {
                return;
            }
            DateTime s = Convert.ToDateTime(v["DATE_START"]);
            DateTime e = Convert.ToDateTime(v["DATE_END"]);
            // The limits are widened first, because assigning a Value outside the current MinDate
            // and MaxDate throws an exception.
            FromDateTimePicker.MinDate = ToDateTimePicker.MinDate = DateTimePicker.MinimumDateTime;
            FromDateTimePicker.MaxDate = ToDateTimePicker.MaxDate = DateTimePicker.MaximumDateTime;
            // Hour 1 of the start day is the first hourly record and hour 24 of the end day is the
            // last, which matches how CutButton_Click adds HOUR to DATE.
            FromDateTimePicker.Value = s.AddHours(1);
            ToDateTimePicker.Value = e.AddHours(24);
        }

        /// <summary>
        /// 長期気象データの指定範囲（時刻1～24）を短期気象の行にする
        /// </summary>
        private void CutButton_Click(object sender, EventArgs e)
        {
            DataSet lds = MeteorologyComponent.LTMeteorologyDataSet(Convert.ToInt32(LongMetComboBox.SelectedValue), true);
            STMDataGridView.Rows.Clear();
            foreach (DataRow row in lds.Tables["LTM_DATA"].Rows)
            {
                // DATE plus HOUR gives the time of the record, so hour 24 falls at 0:00 of the
                // next day.
                DateTime t = Convert.ToDateTime(row["DATE"]).AddHours(Convert.ToInt32(row["HOUR"]));
                int wd = Convert.ToInt32(row["WIND_DIRECTION"]);
                int st = Convert.ToInt32(row["STABILITY"] == DBNull.Value ? 9 : row["STABILITY"]);
                // 欠測（9999）と安定度未計算（9）の行は除く
                if (t < FromDateTimePicker.Value || ToDateTimePicker.Value < t || 16 < wd || st < 1 || 7 < st || 9000 <= Convert.ToDouble(row["WIND_SPEED"]))
                {
                    continue;
                }
                // Each row that is kept gets a running rate of 100.
                STMDataGridView.Rows.Add(wd == 0 ? "(無風)" : strWD[wd - 1], row["WIND_SPEED"].ToString(), strStability[st - 1], "100");
            }
            // The evaluation time is set to 60 minutes, matching the hourly rows.
            Time60RadioButton.Checked = true;
        }

        /// <summary>
        /// ユーザ作成CSVファイルの読み込み
        /// </summary>
        private void CsvButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "CSVファイル(*.csv)|*.csv";
                dialog.Title = "短期気象ファイルを選択してください。";
                // ShowData runs only when a file is chosen and the read succeeds, so a failed read
                // leaves the grid as it was.
                if (dialog.ShowDialog() == DialogResult.OK && stm.ReadShortMeteorologyUserCSV(dialog.FileName, ref sds))
                {
                    ShowData();
                }
            }
        }

        /// <summary>
        /// 入力チェックをして登録する
        /// </summary>
        private void RegisterButton_Click(object sender, EventArgs e)
        {
            // The checks short-circuit, so only the first failing field reports an error; the
            // custom time is checked only when 任意 is selected.
            if (!stm.ShortMetNameCheck(NameTextBox.Text, "短期気象データ管理名", stmID)
                || !stm.WindHeightCheck(WindTextBox.Text, "風向・風速計高さ")
                || !stm.TimeCoefCheck(CoefTextBox.Text, "時間修正係数")
                || (TimeRadioButton.Checked && !stm.TimeCheck(TimeTextBox.Text, "評価時間")))
            {
                return;
            }
            // The grid keeps an empty new-row line at the end, so a count of 1 means there are no
            // data rows; the loop below also stops before that line.
            if (STMDataGridView.Rows.Count <= 1)
            {
                MessageBoxComment.ErrorMessage("気象データが登録されていません。");
                return;
            }
            for (int i = 0; i < STMDataGridView.Rows.Count - 1; i++)
            {
                DataGridViewCellCollection c = STMDataGridView.Rows[i].Cells;
                // Messages number the rows from 1, so the first row reads 1行目：風向.
                string n = (i + 1) + "行目：";
                if (stm.WindDirectionCheck(Convert.ToString(c[0].Value), n + "風向") == -1
                    || !stm.WindSpeedCheck(Convert.ToString(c[1].Value), n + "風速")
                    || !stm.StabilityCheck(Convert.ToString(c[2].Value), n + "大気安定度", strStability)
                    || !stm.RunningRateCheck(Convert.ToString(c[3].Value), n + "稼働率"))
                {
                    // The first cell of the failing row becomes the current cell so the user sees
                    // which row failed.
                    STMDataGridView.CurrentCell = STMDataGridView.Rows[i].Cells[0];
                    return;
                }
            }
            // This uses the same 1, 2, 3 coding that AsessingTimeToRadioButton returns.
            // MinSecComboBox index 0 means minutes and index 1 means seconds.
            int rb = Time3RadioButton.Checked ? 1 : Time60RadioButton.Checked ? 2 : 3;
            if (stm.EditShortMeteorology(sds, stmID, NameTextBox.Text, WindTextBox.Text, CoefTextBox.Text, rb, TimeTextBox.Text, MinSecComboBox.SelectedIndex, STMDataGridView))
            {
                MessageBoxComment.RegistrationMessage("短期気象データ");
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
    }
}
