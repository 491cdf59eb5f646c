/*
 * Panel that edits one point source: its name, position, stack height and altitude, plus emission
 * settings for one calculation case unless it was opened from the map button. The position is held
 * twice. CurrentPoint stores the pixel at 100% zoom, while the X and Y boxes show metres relative
 * to the display origin (ProjectInfo.X, ProjectInfo.Y), and MapPanelHelper converts each side into
 * the other. A host can set the pixel with DisplayPSCoordinate, save and restore it around picking
 * on the map, and disable the inputs meanwhile; typed coordinates that parse raise
 * ValidCoordinate. Saving validates the fields, writes the source row, then the detail row when
 * shown, and closes the containing form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 点源の設定パネル（地図ボタンからは位置と名称、計算ケースからは排出条件も設定する）
    /// </summary>
    public class PointSource : UserControl
    {
        /// <summary>
        /// 点源の位置（100％のピクセル座標）
        /// </summary>
        public Point CurrentPoint;

        /// <summary>
        /// 新規登録かどうか
        /// </summary>
        public bool isNew;

        /// <summary>
        /// 手入力した座標が正しかったときのイベント
        /// </summary>
        public event EventHandler ValidCoordinate;

        /// <summary>
        /// Pixel position saved by EscapePointCoordinate, for RestorePointCoordinate to bring back.
        /// </summary>
        private Point escapedPoint;
        private readonly int pointID;
        private readonly int caseID;
        private readonly bool isMapButton;
        private readonly TextBox NameTextBox = new TextBox();
        private readonly TextBox XTextBox = new TextBox();
        private readonly TextBox YTextBox = new TextBox();
        private readonly TextBox HeightTextBox = new TextBox();
        private readonly TextBox AltitudeTextBox = new TextBox();
        private readonly TextBox VolumeTextBox = new TextBox();
        private readonly ComboBox UnitComboBox = new ComboBox();
        private readonly ComboBox PatternComboBox = new ComboBox();
        private readonly CheckBox DownwashCheckBox = new CheckBox();
        private readonly CheckBox PlumePuffCheckBox = new CheckBox();
        private readonly CheckBox SpeedCheckBox = new CheckBox();
        private readonly TextBox BoreTextBox = new TextBox();
        private readonly TextBox GasTempTextBox = new TextBox();
        private readonly TextBox GasSpeedTextBox = new TextBox();
        private readonly TextBox GasVolumeTextBox = new TextBox();
        private readonly Button FinishButton = new Button();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pointID">点源ID（-1は新規）</param>
        /// <param name="caseId">計算ケースID（地図ボタンからは-1）</param>
        /// <param name="isMapButton">地図画面から開いたかどうか（位置と名称のみ設定）</param>
        public PointSource(int pointID, int caseId, bool isMapButton)
        {
            this.pointID = pointID;
            this.caseID = caseId;
            this.isMapButton = isMapButton;
            // A point ID of -1 marks a new source: nothing is loaded into the fields, and saving
            // creates the record.
            this.isNew = pointID == -1;
            AutoScroll = true;
            // y is the running top of the next row and each AddRow call updates it by reference,
            // so rows stack in call order and the emission rows follow the basic ones.
            int y = 10;
            MapPanelHelper.AddRow(this, "点源名", NameTextBox, ref y);
            MapPanelHelper.AddRow(this, "X座標（表示原点からのｍ）", XTextBox, ref y);
            MapPanelHelper.AddRow(this, "Y座標（表示原点からのｍ）", YTextBox, ref y);
            MapPanelHelper.AddRow(this, "煙突の高さ（ｍ）", HeightTextBox, ref y);
            MapPanelHelper.AddRow(this, "標高（ｍ）", AltitudeTextBox, ref y);
            XTextBox.Validated += new EventHandler(CoordinateTextBox_Validated);
            YTextBox.Validated += new EventHandler(CoordinateTextBox_Validated);

            // The row is fetched even for a new source, but it is only read when editing an
            // existing one.
            DataRow row = PointSourceInfo.GetPointSourceInfo(pointID);
            if (!isNew)
            {
                NameTextBox.Text = row["POINT_NAME"].ToString();
                HeightTextBox.Text = row["STACK_HEIGHT"].ToString();
                AltitudeTextBox.Text = row["ALTITUDE"].ToString();
                // Stored X and Y are absolute metres; SetPoint turns them into the pixel and into
                // origin-relative text.
                SetPoint(new PointD(Convert.ToDouble(row["X"]), Convert.ToDouble(row["Y"])));
            }

            if (!isMapButton)
            {
                MapPanelHelper.AddRow(this, "排出量", VolumeTextBox, ref y);
                MapPanelHelper.AddRow(this, "単位", UnitComboBox, ref y);
                MapPanelHelper.AddRow(this, "稼動パターン", PatternComboBox, ref y);
                DownwashCheckBox.Text = "ダウンウォッシュ";
                PlumePuffCheckBox.Text = "プルーム・パフ";
                SpeedCheckBox.Text = "排出速度";
                MapPanelHelper.AddRow(this, null, DownwashCheckBox, ref y);
                MapPanelHelper.AddRow(this, null, PlumePuffCheckBox, ref y);
                MapPanelHelper.AddRow(this, null, SpeedCheckBox, ref y);
                MapPanelHelper.AddRow(this, "口径（ｍ）", BoreTextBox, ref y);
                MapPanelHelper.AddRow(this, "排ガス温度（℃）", GasTempTextBox, ref y);
                MapPanelHelper.AddRow(this, "排ガス速度（ｍ/ｓ）", GasSpeedTextBox, ref y);
                MapPanelHelper.AddRow(this, "排ガス量（ｍ3/ｈ）", GasVolumeTextBox, ref y);
                // The combo boxes are bound before the stored detail values are assigned to
                // SelectedValue, because a value can only be selected once the list has items.
                SetComboBox(UnitComboBox, PointSourceInfo.GetUnitInfo(), "UNIT_NAME", "UNIT_ID");
                SetComboBox(PatternComboBox, PointSourceInfo.GetRunningPatternInfo(), "PATTERN_NAME", "PATTERN_ID");
                DataRow detail = PointSourceInfo.GetPSDetailInfo(pointID, caseId);
                // A detached row means no detail exists yet for this source and case, so the
                // emission fields stay empty.
                if (detail.RowState != DataRowState.Detached)
                {
                    VolumeTextBox.Text = detail["VOLUME"].ToString();
                    UnitComboBox.SelectedValue = detail["UNIT"];
                    PatternComboBox.SelectedValue = detail["PATTERN_ID"];
                    DownwashCheckBox.Checked = Convert.ToBoolean(detail["DOWNWASH_F"]);
                    PlumePuffCheckBox.Checked = Convert.ToBoolean(detail["PLUMEPUFF_F"]);
                    SpeedCheckBox.Checked = Convert.ToBoolean(detail["SPEED_F"]);
                    BoreTextBox.Text = detail["BORE"].ToString();
                    GasTempTextBox.Text = detail["GAS_TEMP"].ToString();
                    GasSpeedTextBox.Text = detail["GAS_SPEED"].ToString();
                    GasVolumeTextBox.Text = detail["GAS_VOLUME"].ToString();
                }
            }
            FinishButton.Text = "保存して終了";
            MapPanelHelper.AddRow(this, null, FinishButton, ref y);
            FinishButton.Click += new EventHandler(FinishButton_Click);
        }

        private static void SetComboBox(ComboBox cb, DataTable table, string display, string value)
        {
            // DropDownList allows only listed items to be chosen, so typed text never reaches
            // SelectedValue.
            cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cb.DisplayMember = display;
            cb.ValueMember = value;
            cb.DataSource = table;
        }

        /// <summary>
        /// 地図上でクリックした位置を表示する
        /// </summary>
        /// <param name="pixel">100％のピクセル座標</param>
        public void DisplayPSCoordinate(Point pixel)
        {
            // Example: if the pixel converts to 1250.5 m and the display origin X is 1000, the X
            // box shows 250.50.
            CurrentPoint = pixel;
            PointD pd = MapPanelHelper.ToMeter(pixel);
            XTextBox.Text = (pd.X - ProjectInfo.X).ToString("F2");
            YTextBox.Text = (pd.Y - ProjectInfo.Y).ToString("F2");
        }

        /// <summary>
        /// 位置を退避する
        /// </summary>
        public void EscapePointCoordinate()
        {
            // Only the pixel is saved; restoring recomputes both text boxes from it.
            escapedPoint = CurrentPoint;
        }

        /// <summary>
        /// 退避した位置に戻す
        /// </summary>
        public void RestorePointCoordinate()
        {
            DisplayPSCoordinate(escapedPoint);
        }

        /// <summary>
        /// 入力欄の有効／無効（地図上で位置を指定している間は無効）
        /// </summary>
        public void SetToolsProperties(bool enabled)
        {
            // Disables every child control, including the save button, not only the text boxes.
            foreach (Control c in Controls) c.Enabled = enabled;
        }

        /// <summary>
        /// 保存して終了ボタンをクリックする
        /// </summary>
        public void ClickSaveButton()
        {
            // Lets the host trigger the same validation and save as a click, so a failed check
            // still leaves the panel open.
            FinishButton.PerformClick();
        }

        private void SetPoint(PointD meter)
        {
            // This goes from metres to pixel, the reverse of DisplayPSCoordinate, but the text
            // boxes get the same origin-relative format either way.
            CurrentPoint = MapPanelHelper.ToPixel(meter);
            XTextBox.Text = (meter.X - ProjectInfo.X).ToString("F2");
            YTextBox.Text = (meter.Y - ProjectInfo.Y).ToString("F2");
        }

        /// <summary>
        /// 手入力した座標の反映
        /// </summary>
        private void CoordinateTextBox_Validated(object sender, EventArgs e)
        {
            double x, y;
            // Nothing happens until both boxes hold numbers, so editing X while Y is still blank
            // does not move the point.
            if (!double.TryParse(XTextBox.Text, out x) || !double.TryParse(YTextBox.Text, out y)) return;
            // Typed values are origin-relative, so the origin is added back before conversion to a
            // pixel: X 250 with origin 1000 becomes 1250 m.
            SetPoint(new PointD(x + ProjectInfo.X, y + ProjectInfo.Y));
            // The event fires only after CurrentPoint has been updated, so handlers can redraw at
            // the new pixel.
            ValidCoordinate?.Invoke(this, e);
        }

        /// <summary>
        /// 入力値の確認（エラーがあればメッセージを出して false）
        /// </summary>
        private static bool CheckNumber(TextBox tb, string name, bool positive)
        {
            // The non-empty check comes first, and the number is checked only when it passes. With
            // positive set, the value is checked against a minimum of 0; otherwise it only has to
            // convert to a double.
            string message = CheckValues.CheckInputValue(tb.Text, name);
            if (message.Length == 0)
            {
                message = positive ? CheckValues.CheckMinValue(tb.Text.Trim(), name, ValueType.DOUBLE, 0, true)
                    : CheckValues.CanConvertValue(tb.Text.Trim(), name, ValueType.DOUBLE);
            }
            // The message is passed to the box display even when it is empty.
            CheckValues.ShowTextBoxValidatedResult(tb, message);
            return message.Length == 0;
        }

        /// <summary>
        /// 保存して終了
        /// </summary>
        private void FinishButton_Click(object sender, EventArgs e)
        {
            string name = NameTextBox.Text.Trim();
            string message = CheckValues.CheckInputValue(name, "点源名");
            // The duplicate-name check runs only after the name is known to be non-empty.
            if (message.Length == 0) message = CheckValues.CheckDuplicateName(ProjectInfo.ProjectID, pointID, TableName.POINT_SOURCE, name);
            CheckValues.ShowTextBoxValidatedResult(NameTextBox, message);
            if (message.Length != 0) return;
            // Checks stop at the first failing field, so only one field's error is shown at a
            // time.
            if (!CheckNumber(XTextBox, "X座標", false) || !CheckNumber(YTextBox, "Y座標", false)
                || !CheckNumber(HeightTextBox, "煙突の高さ", true) || !CheckNumber(AltitudeTextBox, "標高", false)) return;
            if (!isMapButton)
            {
                foreach (TextBox tb in new[] { VolumeTextBox, BoreTextBox, GasTempTextBox, GasSpeedTextBox, GasVolumeTextBox })
                {
                    // Gas temperature in degrees Celsius only has to be a number. Volume, bore,
                    // gas speed and gas volume must pass the minimum-0 check and share the label
                    // 排出条件 in messages.
                    if (!CheckNumber(tb, tb == GasTempTextBox ? "排ガス温度" : "排出条件", tb != GasTempTextBox)) return;
                }
            }

            // The boxes show origin-relative values, so the origin is added back to store absolute
            // metres: 250.5 + 1000 gives 1250.5.
            string x = (Convert.ToDouble(XTextBox.Text) + ProjectInfo.X).ToString();
            string y = (Convert.ToDouble(YTextBox.Text) + ProjectInfo.Y).ToString();
            // The returned ID is written into the detail row, so a newly created source's detail
            // gets the new ID instead of -1.
            int id = PointSourceInfo.UpdatePointSource(pointID, name, x, y, HeightTextBox.Text.Trim(), AltitudeTextBox.Text.Trim());

            if (!isMapButton)
            {
                DataRow detail = PointSourceInfo.GetPSDetailInfo(pointID, caseID);
                detail["POINT_ID"] = id;
                detail["CASE_ID"] = caseID;
                detail["VOLUME"] = Convert.ToDouble(VolumeTextBox.Text);
                // An empty combo selection is stored as a database null.
                detail["UNIT"] = UnitComboBox.SelectedValue ?? DBNull.Value;
                detail["PATTERN_ID"] = PatternComboBox.SelectedValue ?? DBNull.Value;
                detail["DOWNWASH_F"] = DownwashCheckBox.Checked;
                detail["PLUMEPUFF_F"] = PlumePuffCheckBox.Checked;
                detail["SPEED_F"] = SpeedCheckBox.Checked;
                detail["BORE"] = Convert.ToDouble(BoreTextBox.Text);
                detail["GAS_TEMP"] = Convert.ToDouble(GasTempTextBox.Text);
                detail["GAS_SPEED"] = Convert.ToDouble(GasSpeedTextBox.Text);
                detail["GAS_VOLUME"] = Convert.ToDouble(GasVolumeTextBox.Text);
                // DISTRIBUTION is not edited here: an empty value gets 0, while an existing value
                // is kept.
                if (detail["DISTRIBUTION"] == DBNull.Value) detail["DISTRIBUTION"] = 0;
                detail["UPDATE_DATE"] = DateTime.Now.ToLocalTime().ToString("yyyy/MM/dd HH:mm:ss");
                // A detail that did not exist yet is still detached, so it is attached here and
                // the update sees it as an added row.
                if (detail.RowState == DataRowState.Detached) detail.Table.Rows.Add(detail);
                using (IDatabase db = Common.GetDbInstance())
                {
                    // The whole DataSet holding the detail's table is passed to the update.
                    db.UpdateDBTable("", detail.Table.DataSet);
                }
            }
            // Closes whichever form hosts the panel, and only after the writes above have run.
            FindForm().Close();
        }
    }
}
