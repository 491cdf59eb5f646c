/*
 * Provides an edit panel for a line source polyline, built on PolylinePanel like the building
 * panel. Opened from the map (isMapButton true), it edits only the name, road width and vertices.
 * Opened from a calculation case, it also shows emission volume, unit and operating pattern for
 * that case. An existing line is loaded from LineSourceInfo as segments and rebuilt into a vertex
 * list. Saving validates the inputs, writes the line, its coordinates and, in case mode, the case
 * detail. It then calls UpdateLineSourceData and closes the hosting form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 線源の設定パネル（地図ボタンからは経路と名称、計算ケースからは排出条件も設定する）
    /// </summary>
    public class LineSource : PolylinePanel
    {
        private readonly int lineID;
        private readonly int caseID;
        private readonly bool isMapButton;
        private readonly TextBox NameTextBox = new TextBox();
        private readonly TextBox WidthTextBox = new TextBox();
        private readonly TextBox VolumeTextBox = new TextBox();
        private readonly ComboBox UnitComboBox = new ComboBox();
        private readonly ComboBox PatternComboBox = new ComboBox();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="lineID">線源ID（-1は新規）</param>
        /// <param name="caseId">計算ケースID（地図ボタンからは-1）</param>
        /// <param name="isMapButton">地図画面から開いたかどうか（経路と名称のみ設定）</param>
        public LineSource(int lineID, int caseId, bool isMapButton)
        {
            this.lineID = lineID;
            this.caseID = caseId;
            this.isMapButton = isMapButton;
            // A lineID of -1 marks a new line, so nothing is loaded.
            this.isNew = lineID == -1;
            // Scrolling is enabled because case mode adds three more rows below the coordinates.
            AutoScroll = true;
            int y = 10;
            MapPanelHelper.AddRow(this, "線源名", NameTextBox, ref y);
            MapPanelHelper.AddRow(this, "道路幅（ｍ）", WidthTextBox, ref y);
            CoordinateTextBox.Multiline = true;
            CoordinateTextBox.ScrollBars = ScrollBars.Vertical;
            CoordinateTextBox.Height = 160;
            MapPanelHelper.AddRow(this, "頂点の座標（表示原点からのｍ：X, Y）", CoordinateTextBox, ref y);
            CoordinateTextBox.Validated += new EventHandler(CoordinateTextBox_Validated);

            if (!isNew)
            {
                DataRow row = LineSourceInfo.GetLineSourceInfo(lineID);
                NameTextBox.Text = row["LINE_NAME"].ToString();
                WidthTextBox.Text = row["LINE_WIDTH"].ToString();
                DataRow[] segments = LineSourceInfo.GetCoordinates(lineID);
                // Coordinates are stored as segments. The first segment contributes its start and
                // end, and each later segment only its end. For example, (0,0)-(10,0) and
                // (10,0)-(10,5) give the vertices (0,0), (10,0), (10,5).
                for (int i = 0; i < segments.Length; i++)
                {
                    if (i == 0) meterCoordinate.Add(new PointD(Convert.ToDouble(segments[i]["XS"]), Convert.ToDouble(segments[i]["YS"])));
                    meterCoordinate.Add(new PointD(Convert.ToDouble(segments[i]["XE"]), Convert.ToDouble(segments[i]["YE"])));
                }
                // Pixel positions are derived from the rebuilt meter vertices so the stored line
                // can be drawn.
                SetPixelFromMeter(meterCoordinate);
            }

            // These rows go below the coordinate box and above the finish button because y keeps
            // growing.
            if (!isMapButton)
            {
                MapPanelHelper.AddRow(this, "排出量", VolumeTextBox, ref y);
                MapPanelHelper.AddRow(this, "単位", UnitComboBox, ref y);
                MapPanelHelper.AddRow(this, "稼動パターン", PatternComboBox, ref y);
                foreach (ComboBox cb in new[] { UnitComboBox, PatternComboBox })
                {
                    bool unit = cb == UnitComboBox;
                    cb.DropDownStyle = ComboBoxStyle.DropDownList;
                    // One loop sets up both combo boxes; DataSource is assigned after
                    // DisplayMember and ValueMember.
                    cb.DisplayMember = unit ? "UNIT_NAME" : "PATTERN_NAME";
                    cb.ValueMember = unit ? "UNIT_ID" : "PATTERN_ID";
                    cb.DataSource = unit ? LineSourceInfo.GetUnitInfo() : LineSourceInfo.GetRunningPatternInfo();
                }
                // For a new line -1 is passed. A Detached row means no stored detail, so the
                // volume stays blank and the combo boxes keep their first item.
                DataRow detail = LineSourceInfo.GetLSDetailInfo(lineID, caseId);
                if (detail.RowState != DataRowState.Detached)
                {
                    VolumeTextBox.Text = detail["VOLUME"].ToString();
                    // SelectedValue is matched against UNIT_ID and PATTERN_ID respectively.
                    UnitComboBox.SelectedValue = detail["UNIT"];
                    PatternComboBox.SelectedValue = detail["PATTERN_ID"];
                }
            }
            FinishButton.Text = "保存して終了";
            MapPanelHelper.AddRow(this, null, FinishButton, ref y);
            FinishButton.Click += new EventHandler(FinishButton_Click);
        }

        /// <summary>
        /// 座標を退避する
        /// </summary>
        public void EscapeLineCoordinate()
        {
            EscapeCoordinate();
        }

        /// <summary>
        /// 退避した座標に戻す
        /// </summary>
        public void RestorLineCoordinate()
        {
            RestorCoordinate();
        }

        /// <summary>
        /// 保存して終了
        /// </summary>
        private void FinishButton_Click(object sender, EventArgs e)
        {
            string name = NameTextBox.Text.Trim();
            string message = CheckValues.CheckInputValue(name, "線源名");
            // The duplicate check looks at LINE_SOURCE within the project, passing lineID along
            // with the name.
            if (message.Length == 0) message = CheckValues.CheckDuplicateName(ProjectInfo.ProjectID, lineID, TableName.LINE_SOURCE, name);
            CheckValues.ShowTextBoxValidatedResult(NameTextBox, message);
            if (message.Length != 0) return;
            // The width is checked as a FLOAT with minimum 0 and later converted with
            // Convert.ToSingle.
            message = CheckValues.CheckMinValue(WidthTextBox.Text.Trim(), "道路幅", ValueType.FLOAT, 0);
            CheckValues.ShowTextBoxValidatedResult(WidthTextBox, message);
            if (message.Length != 0) return;
            // Two vertices, one segment, are the least a line can have.
            if (meterCoordinate.Count < 2)
            {
                MessageBoxComment.ErrorMessage("線源を設定するには2点以上指定して下さい。");
                return;
            }
            if (!isMapButton)
            {
                // The volume is checked only in case mode, since the box exists only there.
                message = CheckValues.CheckMinValue(VolumeTextBox.Text.Trim(), "排出量", ValueType.DOUBLE, 0, true);
                CheckValues.ShowTextBoxValidatedResult(VolumeTextBox, message);
                if (message.Length != 0) return;
            }

            // The id returned here, not lineID, is used for the coordinate and detail writes that
            // follow.
            int id = LineSourceInfo.UpdateLineSource(ProjectInfo.ProjectID, lineID, name, Convert.ToSingle(WidthTextBox.Text.Trim()));
            LineSourceInfo.UpdateLineCoordinate(id, meterCoordinate.ToArray());
            if (!isMapButton)
            {
                LineSourceInfo.UpdateDetail(id, caseID, Convert.ToDouble(VolumeTextBox.Text.Trim()),
                    Convert.ToInt32(UnitComboBox.SelectedValue), Convert.ToInt32(PatternComboBox.SelectedValue));
            }
            // Runs only after the line, its coordinates and any case detail have been written.
            LineSourceInfo.UpdateLineSourceData();
            FindForm().Close();
        }
    }
}
