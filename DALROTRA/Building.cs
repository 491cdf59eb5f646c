/*
 * Provides an edit panel for one building or one site boundary, drawn as a polygon and built on
 * PolylinePanel. It fills that base class's meterCoordinate list, CoordinateTextBox and
 * FinishButton. The constructor lays out its rows with MapPanelHelper. For an existing id it loads
 * the name, height and vertices from BuildingInfo and derives pixel positions from them. Saving
 * checks the name, the height (buildings only) and the vertex count, and for buildings derives a
 * rectangle and width through BuildingToRectangle. It then writes everything with
 * BuildingInfo.SetBuildingData and closes the hosting form. The two public wrappers expose the
 * base class's coordinate save and restore.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 建屋（個別）、敷地境界の設定パネル
    /// </summary>
    public class Building : PolylinePanel
    {
        private readonly MapType type;
        private readonly int id;
        private readonly TextBox NameTextBox = new TextBox();
        private readonly TextBox HeightTextBox = new TextBox();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type">建屋（Building）または敷地境界（Boundary）</param>
        /// <param name="id">建屋ID（-1は新規）</param>
        public Building(MapType type, int id)
        {
            this.type = type;
            this.id = id;
            // An id of -1 marks a new record, so nothing is loaded and the save passes -1 through.
            this.isNew = id == -1;
            string title = MapType.Building.Equals(type) ? "建屋" : "敷地境界";
            int y = 10;
            MapPanelHelper.AddRow(this, title + "名", NameTextBox, ref y);
            // Only buildings get a height row; for a boundary HeightTextBox is never placed and
            // the saved height stays 0.
            if (MapType.Building.Equals(type)) MapPanelHelper.AddRow(this, "高さ（ｍ）", HeightTextBox, ref y);
            CoordinateTextBox.Multiline = true;
            CoordinateTextBox.ScrollBars = ScrollBars.Vertical;
            CoordinateTextBox.Height = 200;
            // y is passed by reference so each AddRow places the next row below the previous one.
            MapPanelHelper.AddRow(this, "頂点の座標（表示原点からのｍ：X, Y）", CoordinateTextBox, ref y);
            FinishButton.Text = "保存して終了";
            MapPanelHelper.AddRow(this, null, FinishButton, ref y);
            FinishButton.Click += new EventHandler(FinishButton_Click);
            CoordinateTextBox.Validated += new EventHandler(CoordinateTextBox_Validated);

            if (!isNew)
            {
                DataRow row = BuildingInfo.GetBuildingInfo(id);
                NameTextBox.Text = row["BUILDING_NAME"].ToString();
                // This box is filled for both types, but for a boundary it is not on the panel and
                // its value is not read at save.
                HeightTextBox.Text = row["BUILDING_HEIGHT"].ToString();
                foreach (DataRow dr in BuildingInfo.GetCoordinates(id))
                {
                    // Rows whose CONVERT_F is true are skipped, so only the other rows become
                    // editable vertices.
                    if (Convert.ToBoolean(dr["CONVERT_F"])) continue;
                    meterCoordinate.Add(new PointD(Convert.ToDouble(dr["X"]), Convert.ToDouble(dr["Y"])));
                }
                // Pixel positions are derived from the loaded meter vertices so the stored polygon
                // can be drawn.
                SetPixelFromMeter(meterCoordinate);
            }
        }

        /// <summary>
        /// 座標を退避する
        /// </summary>
        public void EscapeBuildingCoordinate()
        {
            EscapeCoordinate();
        }

        /// <summary>
        /// 退避した座標に戻す
        /// </summary>
        public void RestorBuildingCoordinate()
        {
            RestorCoordinate();
        }

        /// <summary>
        /// 保存して終了
        /// </summary>
        private void FinishButton_Click(object sender, EventArgs e)
        {
            bool isBuilding = MapType.Building.Equals(type);
            TableName table = isBuilding ? TableName.BUILDING : TableName.BOUNDARY;
            string name = NameTextBox.Text.Trim();
            // The duplicate check runs only if the emptiness check passed. The result is shown on
            // the box even when empty, which clears an earlier error mark.
            string message = CheckValues.CheckInputValue(name, table.DisplayName() + "名");
            if (message.Length == 0) message = CheckValues.CheckDuplicateName(ProjectInfo.ProjectID, id, table, name);
            CheckValues.ShowTextBoxValidatedResult(NameTextBox, message);
            if (message.Length != 0) return;

            double height = 0, width = 0;
            if (isBuilding)
            {
                // The height must pass CheckMinValue as a double with minimum 0 before it is
                // converted below.
                message = CheckValues.CheckMinValue(HeightTextBox.Text.Trim(), "高さ", ValueType.DOUBLE, 0);
                CheckValues.ShowTextBoxValidatedResult(HeightTextBox, message);
                if (message.Length != 0) return;
                height = Convert.ToDouble(HeightTextBox.Text.Trim());
            }
            // A building needs at least 4 vertices and a boundary 3. For example, 3 points are
            // enough for a boundary but are rejected for a building.
            int minPointCount = isBuilding ? 4 : 3;
            if (meterCoordinate.Count < minPointCount)
            {
                MessageBoxComment.ErrorMessage(string.Format("{0}を設定するには{1}つ以上の頂点を指定して下さい。", table.DisplayName(), minPointCount));
                return;
            }
            PointD[] rect = new PointD[0];
            if (isBuilding)
            {
                // width is filled through the ref argument; a result of 0 or less means no usable
                // rectangle and stops the save.
                rect = BuildingToRectangle.MakeBuilding(meterCoordinate.ToArray(), ref width);
                if (width <= 0)
                {
                    MessageBoxComment.ErrorMessage("建屋の幅を求められません。頂点の座標を確認してください。");
                    return;
                }
            }
            // For a boundary, height and width stay 0 and rect stays an empty array.
            BuildingInfo.SetBuildingData(id, name, height, width, meterCoordinate.ToArray(), rect);
            // The hosting form closes only after the data has been written.
            FindForm().Close();
        }
    }
}
