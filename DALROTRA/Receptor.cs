using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// Panel with a grid tab (index 0) and an optional-points tab (index 1). Each save writes SQL
    /// to a temp file and runs it in one ExecuteQueries call.
    /// </summary>
    public class Receptor : UserControl
    {
        // 計算点プロパティ
        public bool isNew;
        /// <summary>
        /// 0 for the grid tab, 1 for the optional-points tab.
        /// </summary>
        public int currentTabPage;
        public Point currentPoint;
        /// <summary>
        /// The detached copy bound to ReceptorDataGridView.
        /// </summary>
        public DataTable dtOptional;
        /// <summary>
        /// Grid point counts as loaded, used by SaveButton_Click.
        /// </summary>
        private int xd0;
        private int yd0;
        private bool _initializing;
        public Point pixelOrigin;
        /// <summary>
        /// Working pixel values changed by the setters and radio handlers. In this class
        /// pixelOrigin and pixcelClipArea are set only in the constructor.
        /// </summary>
        public Point pixelOriginTmp;
        public PointD meterOrigin;
        public Point pixcelClipArea;
        public Point pixcelClipAreaTmp;
        public PointD meterClipArea;
        private double _dvl;

        /// <summary>
        /// Raised only for a new receptor when a tab is being selected.
        /// </summary>
        public event EventHandler TabPageChanged;
        /// <summary>
        /// Raised after ReceptorComponent.GridPixcelPoints is replaced.
        /// </summary>
        public event EventHandler SetGridPoint;
        public event EventHandler OriginOrAreaChecked;
        /// <summary>
        /// Raised whenever either on-map radio button changes, on check and on uncheck.
        /// </summary>
        public event EventHandler OnMapChecked;
        /// <summary>
        /// Raised after the origin or area boxes are validated and when a corner option changes.
        /// </summary>
        public event EventHandler UpdateCoordinate;

        public Receptor(int receptorID)
        {
            InitializeComponent();

            // ユーザフォントに変更
            string fonttype = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            // Replaces the designer font with the user setting at a fixed 9 pt.
            this.Font = new Font(fonttype, 9f);

            // While this is set, the two corner radio handlers return at once. Loading stored
            // values therefore neither resets origin and area nor raises UpdateCoordinate.
            _initializing = true;

            // 計算点データ初期値
            meterOrigin = new PointD(0, 0);
            pixelOrigin = ConvertPixelMeter.ConvertMeterToPixel(meterOrigin, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
            meterClipArea = new PointD(ProjectInfo.Width, ProjectInfo.Height);
            pixcelClipArea = ConvertPixelMeter.ConvertMeterToPixel(meterClipArea, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);

            // This row is never added to the table. It only supplies DBNull columns for a new
            // receptor. Zero or several matches both count as new.
            DataRow dr = ReceptorComponent.ds.Tables["RECEPTOR"].NewRow();
            string cond = String.Format("RECEPTOR_ID = {0}", receptorID);
            DataRow[] rows = ReceptorComponent.ds.Tables["RECEPTOR"].Select(cond);
            if (rows.Length == 1)
            {
                dr = rows[0];
            }
            else
            {
                isNew = true;
            }

            // GRID_F null (a new row) or true selects tab 0, the grid tab. False selects tab 1.
            currentTabPage = dr["GRID_F"].Equals(DBNull.Value) ? 0 : (Convert.ToBoolean(dr["GRID_F"]) ? 0 : 1);
            ReceptorTabControl.SelectTab(currentTabPage);

            // コントロールTAGプロパティに入力コントロール名を設定
            GridReceptorNameTextBox.Tag = "Grid計算点管理名";
            OriginXTextBox.Tag = "Grid計算点原点のX座標";
            OriginYTextBox.Tag = "Grid計算点原点のY座標";
            AreaXTextBox.Tag = "Grid計算点範囲のX座標";
            AreaYTextBox.Tag = "Grid計算点範囲のY座標";
            GridNumberXTextBox.Tag = "東西方向の分割数";
            GridNumberYTextBox.Tag = "南北方向の分割数";
            GridSizeXTextBox.Tag = "東西方向の分割サイズ［ｍ］";
            GridSizeYTextBox.Tag = "南北方向の分割サイズ［ｍ］";
            GridHeightTextBox.Tag = "Grid計算点の計算点高さ";
            AltitudeTextBox.Tag = "標高点ファイル";

            OptionReceptorNameTextBox.Tag = "任意計算点管理名";
            OptionHeightTextBox.Tag = "任意計算点の計算点高さ";

            if (currentTabPage == 0)
            {
                // Grid計算点
                GridReceptorNameTextBox.Text = dr["RECEPTOR_NAME"].ToString();
                if (isNew)
                {
                    // Both radio buttons are already Checked from InitializeComponent, so these
                    // assignments raise no CheckedChanged.
                    LeftBottomOriginRadioButton.Checked = true;
                    RightTopAreaRadioButton.Checked = true;
                    SetGridDivisionMethod(true);

                    OriginXTextBox.Text = "0";
                    OriginYTextBox.Text = "0";
                    AreaXTextBox.Text = ProjectInfo.Width.ToString();
                    AreaYTextBox.Text = ProjectInfo.Height.ToString();

                    pixelOriginTmp = pixelOrigin;
                    pixcelClipAreaTmp = pixcelClipArea;

                    // Its handler unchecks viewAreaCheckBox and sets the group boxes. The two
                    // Enabled assignments after this if-block override them.
                    originPointCheckBox.Checked = true;
                }
                else
                {
                    // 原点座標
                    bool mapOrigin = Convert.ToDouble(dr["GRID_X"]) == ProjectInfo.X && Convert.ToDouble(dr["GRID_Y"]) == ProjectInfo.Y;
                    LeftBottomOriginRadioButton.Checked = mapOrigin;
                    OnMapOriginRadioButton.Checked = !mapOrigin;
                    var dvl = 0.0;
                    dvl = Convert.ToDouble(dr["GRID_X"]) - ProjectInfo.X;
                    var dvl2 = 0.0;
                    dvl2 = Convert.ToDouble(dr["GRID_Y"]) - ProjectInfo.Y;
                    OriginXTextBox.Text = $"{dvl.ToString():F2}";
                    OriginYTextBox.Text = $"{dvl2.ToString():F2}";
                    meterOrigin = new PointD(dvl, dvl2);
                    pixelOriginTmp = ConvertPixelMeter.ConvertMeterToPixel(meterOrigin, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);



                    // 表示範囲
                    bool mapArea = Convert.ToDouble(dr["GRID_WIDTH"]) == ProjectInfo.Width && Convert.ToDouble(dr["GRID_HEIGHT"]) == ProjectInfo.Height;
                    RightTopAreaRadioButton.Checked = mapArea;
                    OnMapAreaRadioButton.Checked = !mapArea;

                    // The area boxes show the far corner as an offset from the project origin.
                    // Example: GRID_X 1000, GRID_WIDTH 500 and ProjectInfo.X 800 give origin 200
                    // and area 700. Saving computes the width back as 700 − 200 = 500.
                    dvl = Convert.ToDouble(dr["GRID_X"]) + Convert.ToDouble(dr["GRID_WIDTH"]) - ProjectInfo.X;
                    dvl2 = Convert.ToDouble(dr["GRID_Y"]) + Convert.ToDouble(dr["GRID_HEIGHT"]) - ProjectInfo.Y;

                    AreaXTextBox.Text = $"{dvl.ToString():F2}";
                    AreaYTextBox.Text = $"{dvl2.ToString():F2}";
                    meterClipArea = new PointD(dvl, dvl2);
                    pixcelClipAreaTmp = ConvertPixelMeter.ConvertMeterToPixel(meterClipArea, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);


                    // 分割計算方法
                    bool b = Convert.ToBoolean(dr["DIVISION_F"]);
                    SetGridDivisionMethod(!b);
                    if (!b)
                    {
                        GridNumberXTextBox.Text = dr["DIV_X"].ToString();
                        GridNumberYTextBox.Text = dr["DIV_Y"].ToString();
                    }
                    else
                    {
                        GridSizeXTextBox.Text = string.Format("{0:F2}", dr["DIV_X"]);
                        GridSizeYTextBox.Text = string.Format("{0:F2}", dr["DIV_Y"]);
                    }

                    // Shows "*" when the points have no height or several different heights.
                    GridHeightTextBox.Text = GetReceptorHeight(receptorID);
                    // Any non-empty text here is later read by SaveButton_Click as an elevation
                    // file being set.
                    AltitudeTextBox.Text = Convert.ToBoolean(dr["ALTITUDE_F"]) ? "設定済み" : "";
                }
                originPointGroupBox.Enabled = true;
                viewAreaGroupBox.Enabled = false;

                if (!isNew)
                {
                    // Snapshot of the point counts as loaded, compared in SaveButton_Click before
                    // stored altitudes are reused. For a new receptor xd0 and yd0 stay 0 and are
                    // not consulted.
                    GetNumbetOfGrid(out xd0, out yd0);
                }

            }
            else
            {
                // 任意計算点

                if (!isNew)
                {
                    OptionReceptorNameTextBox.Text = dr["RECEPTOR_NAME"].Equals(DBNull.Value) ? "" : dr["RECEPTOR_NAME"].ToString();
                    OptionHeightTextBox.Text = GetReceptorHeight(receptorID);
                }

                // Fills the grid for ReceptorComponent.ReceptorID, not for the receptorID
                // argument.
                RefreshOptionalReceptorPoint();
            }

            this._initializing = false;
        }

        /// <summary>
        /// 計算点の高さを返す
        /// </summary>
        /// <param name="receptorID"></param>
        /// <returns>高さ・一意に定まらない場合は "*" を返す</returns>
        private string GetReceptorHeight(int receptorID)
        {
            using (IDatabase idb = Common.GetDbInstance())
            {
                string query = $"SELECT distinct Z FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {receptorID}";
                using (DataSet ds = idb.SelectData(query, "Table"))
                {
                    // No rows and more than one distinct Z both give "*".
                    if (ds.Tables[0].Rows.Count == 1)
                    {
                        return ds.Tables[0].Rows[0]["Z"].ToString();
                    }
                    else
                    {
                        return "*";
                    }
                }
            }
        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes for values placed inside '...' literals. Null becomes an empty
            // string.
            return value == null ? "" : value.Replace("'", "''");
        }

        // 任意計算点データグリッドを更新する
        public void RefreshOptionalReceptorPoint()
        {
            // Clearing first lets this run again after a deletion without stacking duplicate
            // columns.
            ReceptorDataGridView.Controls.Clear();
            ReceptorDataGridView.Columns.Clear();

            // 表示するレコードをフィルタリングする
            string cond = string.Format("RECEPTOR_ID = {0}", ReceptorComponent.ReceptorID);

            // 列の自動生成を無効にする
            ReceptorDataGridView.AutoGenerateColumns = false;

            // 列のHeaderTextとDataPropertyNameを設定
            // ① Noの列
            DataGridViewTextBoxColumn ColId = new DataGridViewTextBoxColumn();
            // Column order fixes the cell indices used elsewhere: 0 RECEPTOR_SQ, 1 X, 2 Y, 3
            // ALTITUDE, 4 delete button. OptionSaveButton_Click reads Cells[1] to Cells[3], and
            // the click handler acts only on column 4.
            ColId.Name = "RECEPTOR_SQ";
            ColId.HeaderText = "No.";
            ColId.DataPropertyName = "RECEPTOR_SQ";
            ColId.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ColId.Width = 30;
            ReceptorDataGridView.Columns.Add(ColId);

            // ② xの列
            DataGridViewTextBoxColumn ColName = new DataGridViewTextBoxColumn();
            ColName.Name = "X";
            ColName.HeaderText = "東西[m]";
            ColName.DataPropertyName = "X";
            ColName.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ColName.Width = 75;
            ReceptorDataGridView.Columns.Add(ColName);

            // ③ yの列
            DataGridViewTextBoxColumn Coly = new DataGridViewTextBoxColumn();
            Coly.Name = "Y";
            Coly.HeaderText = "南北[m]";
            Coly.DataPropertyName = "Y";
            Coly.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            Coly.Width = 75;
            ReceptorDataGridView.Columns.Add(Coly);

            // ③ 標高の列
            DataGridViewTextBoxColumn ColAltitude = new DataGridViewTextBoxColumn();
            ColAltitude.Name = "ALTITUDE";
            ColAltitude.HeaderText = "標高[m]";
            ColAltitude.DataPropertyName = "ALTITUDE";
            ColAltitude.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            ColAltitude.Width = 75;
            ReceptorDataGridView.Columns.Add(ColAltitude);

            // ④ Delボタンの列
            DataGridViewButtonColumn ColDelButton = new DataGridViewButtonColumn();
            ColDelButton.Name = "";
            ColDelButton.UseColumnTextForButtonValue = true;
            ColDelButton.Text = "削除";
            ColDelButton.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ColDelButton.Width = 45;
            ReceptorDataGridView.Columns.Add(ColDelButton);

            // データソース
            DataTable dt = ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Clone();
            // The altitude is shown and edited as text (empty when not given).
            dt.Columns["ALTITUDE"].DataType = typeof(string);

            // Rows are copied into a separate table with the same schema, so the grid edits
            // dtOptional and not ReceptorComponent.ds. X and Y become offsets from the project
            // origin, e.g. X 1250 with ProjectInfo.X 1000 shows 250.
            foreach (DataRow dr in ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Select(cond, "RECEPTOR_SQ"))
            {
                DataRow dr2 = dt.NewRow();
                dr2.ItemArray = dr.ItemArray;
                dr2["X"] = Convert.ToDouble(dr2["X"]) - ProjectInfo.X;
                dr2["Y"] = Convert.ToDouble(dr2["Y"]) - ProjectInfo.Y;
                dr2["ALTITUDE"] = dr2["ALTITUDE"].ToString();
                dt.Rows.Add(dr2);
            }

            dtOptional = dt;
            ReceptorDataGridView.DataSource = dt;

            // 行ヘッダー非表示
            ReceptorDataGridView.RowHeadersVisible = false;
            // 行追加を禁止
            ReceptorDataGridView.AllowUserToAddRows = false;
        }

        /// <summary>
        /// TabPage選択時
        /// </summary>
        private void ReceptorTabControl_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // Only a new receptor may switch tabs. currentTabPage follows the selection, and
            // TabPageChanged receives the TabControlCancelEventArgs. An existing receptor stays on
            // the tab it was loaded on.
            if (isNew)
            {
                currentTabPage = e.TabPageIndex;
                if (this.TabPageChanged != null)
                {
                    this.TabPageChanged(this, e);
                }
            }
            else
            {
                // 変更できない
                if (e.TabPageIndex != currentTabPage)
                {
                    // TABの変更禁止
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 原点設定チェックボックスにチェックが入った場合
        /// </summary>
        private void originPointCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Setting the other box re-enters its handler, which assigns this box the value it
            // already has. No further event fires, and exactly one of the two ends checked.
            this.viewAreaCheckBox.Checked = originPointCheckBox.Checked ? false : true;
            SetGroupBoxStatus();
        }

        /// <summary>
        /// 表示範囲設定チェックボックスにチェックが入った場合
        /// </summary>
        private void viewAreaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.originPointCheckBox.Checked = viewAreaCheckBox.Checked ? false : true;
            SetGroupBoxStatus();
        }

        private void OriginPointGroupBox_CheckBoxClicked(object sender, EventArgs e)
        {
        }

        private void ViewAreaGroupBox_CheckBoxClicked(object sender, EventArgs e)
        {
        }

        private void SetGroupBoxStatus()
        {
            this.originPointGroupBox.Enabled = originPointCheckBox.Checked;
            this.viewAreaGroupBox.Enabled = viewAreaCheckBox.Checked;

            if (originPointCheckBox.Checked)
            {
                label01.Enabled = this.OnMapOriginRadioButton.Checked;
                label02.Enabled = this.OnMapOriginRadioButton.Checked;
                label03.Enabled = this.OnMapOriginRadioButton.Checked;
                label04.Enabled = this.OnMapOriginRadioButton.Checked;

                this.OriginXTextBox.Enabled = OnMapOriginRadioButton.Checked;
                this.OriginYTextBox.Enabled = OnMapOriginRadioButton.Checked;
            }

            // After the assignment above this equals viewAreaCheckBox.Checked.
            if (viewAreaGroupBox.Enabled)
            {
                label05.Enabled = this.OnMapAreaRadioButton.Checked;
                label06.Enabled = this.OnMapAreaRadioButton.Checked;
                label07.Enabled = this.OnMapAreaRadioButton.Checked;
                label08.Enabled = this.OnMapAreaRadioButton.Checked;

                this.AreaXTextBox.Enabled = OnMapAreaRadioButton.Checked;
                this.AreaYTextBox.Enabled = OnMapAreaRadioButton.Checked;
            }

            originPointCheckBox.Enabled = true;
            viewAreaCheckBox.Enabled = true;
        }

        /// <summary>
        /// 画像の左下隅を原点とするのチェック状態変化時
        /// </summary>
        private void LeftBottomOriginRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // RadioButton raises CheckedChanged on uncheck as well. Selecting
            // OnMapOriginRadioButton therefore also runs this reset to 0 and raises
            // UpdateCoordinate.
            if (_initializing) return;

            // (0, CurrentMapHeight) is the bottom-left pixel. The OriginX setter below converts
            // again and overwrites X.
            pixelOriginTmp = new Point(0, ProjectInfo.CurrentMapHeight);
            this.OriginX = 0;
            this.OriginY = 0;

            label01.Enabled = this.OnMapOriginRadioButton.Checked;
            label02.Enabled = this.OnMapOriginRadioButton.Checked;
            label03.Enabled = this.OnMapOriginRadioButton.Checked;
            label04.Enabled = this.OnMapOriginRadioButton.Checked;

            OriginXTextBox.Enabled = OnMapOriginRadioButton.Checked;
            OriginYTextBox.Enabled = OnMapOriginRadioButton.Checked;

            if (this.UpdateCoordinate != null)
            {
                this.UpdateCoordinate(this, e);
            }
        }

        private void OnMapOriginRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            label01.Enabled = this.OnMapOriginRadioButton.Checked;
            label02.Enabled = this.OnMapOriginRadioButton.Checked;
            label03.Enabled = this.OnMapOriginRadioButton.Checked;
            label04.Enabled = this.OnMapOriginRadioButton.Checked;

            OriginXTextBox.Enabled = OnMapOriginRadioButton.Checked;
            OriginYTextBox.Enabled = OnMapOriginRadioButton.Checked;

            if (this.OnMapChecked != null)
            {
                this.OnMapChecked(this, e);
            }
        }

        private void RightTopAreaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // As with the origin, this also runs when the button is unchecked.
            if (_initializing) return;

            AreaX = ProjectInfo.Width;
            AreaY = ProjectInfo.Height;

            label05.Enabled = this.OnMapAreaRadioButton.Checked;
            label06.Enabled = this.OnMapAreaRadioButton.Checked;
            label07.Enabled = this.OnMapAreaRadioButton.Checked;
            label08.Enabled = this.OnMapAreaRadioButton.Checked;

            AreaXTextBox.Enabled = OnMapAreaRadioButton.Checked;
            AreaYTextBox.Enabled = OnMapAreaRadioButton.Checked;

            if (this.UpdateCoordinate != null)
            {
                this.UpdateCoordinate(this, e);
            }
        }

        private void OnMapAreaRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            label05.Enabled = this.OnMapAreaRadioButton.Checked;
            label06.Enabled = this.OnMapAreaRadioButton.Checked;
            label07.Enabled = this.OnMapAreaRadioButton.Checked;
            label08.Enabled = this.OnMapAreaRadioButton.Checked;

            AreaXTextBox.Enabled = OnMapAreaRadioButton.Checked;
            AreaYTextBox.Enabled = OnMapAreaRadioButton.Checked;

            if(this.OnMapChecked != null)
            {
                this.OnMapChecked(this, e);
            }
        }

        /// <summary>
        /// 分割数のチェック状態変化時
        /// </summary>
        private void gridNumberCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetGridDivisionMethod(gridNumberCheckBox.Checked);
        }

        /// <summary>
        /// 分割サイズのチェック状態変化時
        /// </summary>
        private void gridSizeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            SetGridDivisionMethod(!gridSizeCheckBox.Checked);
        }

        /// <summary>
        /// グリッド分割方法を制御する
        /// </summary>
        /// <param name="b">true: グリッド数で分割を選択, false グリッドサイズで分割を選択</param>
        private void SetGridDivisionMethod(bool b)
        {
            // Assigning Checked re-enters through the two CheckedChanged handlers. The nested call
            // assigns the same values, so it stops after one level and the two boxes always end
            // opposite.
            gridNumberCheckBox.Checked = b;
            gridSizeCheckBox.Checked = !b;

            label2.Enabled = b;
            label3.Enabled = b;
            GridNumberXTextBox.Enabled = b;
            GridNumberYTextBox.Enabled = b;

            label4.Enabled = !b;
            label5.Enabled = !b;
            GridSizeXTextBox.Enabled = !b;
            GridSizeYTextBox.Enabled = !b;
        }


        /// <summary>
        /// 原点設定チェックボックス値ゲッター・セッタ
        /// </summary>
        public bool OriginChecked { get { return originPointCheckBox.Checked; } set { originPointCheckBox.Checked = value; } }

        /// <summary>
        /// 表示範囲設定チェックボックス値ゲッター・セッタ
        /// </summary>
        public bool AreaChecked { get { return viewAreaCheckBox.Checked; } set { viewAreaCheckBox.Checked = value; } }

        /// <summary>
        /// 画像の左下隅原点フラグ値
        /// </summary>
        public bool MapOrigin { get { return pixelOrigin.Equals( new Point(0, ProjectInfo.CurrentMapHeight)); } }

        /// <summary>
        /// 画像の右上隅表示範囲フラグ値
        /// </summary>
        public bool MapArea { get { return pixcelClipArea.Equals(new Point(ProjectInfo.MapWidth, 0)); } }

        /// <summary>
        /// 地図上の原点設定ラジオボタン値ゲッター
        /// </summary>
        public bool OnMapOriginChecked { get { return OnMapOriginRadioButton.Checked; } }

        /// <summary>
        /// 地図上の表示範囲設定ラジオボタン値ゲッター
        /// </summary>
        public bool OnMapAreaChecd { get { return OnMapAreaRadioButton.Checked; } }

        /// <summary>
        /// Enabled only while the origin box is checked and pixelOrigin is not the bottom-left
        /// corner. In this class pixelOrigin is set only in the constructor.
        /// </summary>
        public void SetOriginGroupBox()
        {
            originPointGroupBox.Enabled = OriginChecked && !MapOrigin;
        }

        /// <summary>
        /// Enabled only while the origin box is unchecked and pixcelClipArea is not the top-right
        /// corner (MapWidth, 0).
        /// </summary>
        public void SetAreaGroupBox()
        {
            viewAreaGroupBox.Enabled = !OriginChecked && !MapArea;
        }

        /// <summary>
        /// 原点座標Xゲッター・セッタ
        /// </summary>
        public double OriginX
        {
            get
            {
                // Returns the field meterOrigin.X through a ToString/TryParse round trip in the
                // current culture. It gives 0.0 only if that parse fails. _dvl is shared scratch
                // for all four getters.
                if (!double.TryParse(meterOrigin.X.ToString(), out _dvl))
                {
                    return 0.0;
                }
                else
                {
                    return _dvl;
                }
            }
            set
            {
                // Updates the pixel working point, the meter value and the text together. The
                // pixel is converted with no project offset because the value is relative to the
                // project origin. Writing Text does not run the Validating handlers.
                pixelOriginTmp.X = ConvertPixelMeter.ConvertMeterToPixel(new PointD(value, 0), ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0).X;
                meterOrigin.X = value;
                OriginXTextBox.Text = value.ToString("F2");
            }
        }


        /// <summary>
        /// 原点座標Yゲッター・セッタ
        /// </summary>
        public double OriginY
        {
            get
            {
                if (!double.TryParse(meterOrigin.Y.ToString(), out _dvl))
                {
                    return 0.0;
                }
                else
                {
                    return _dvl;
                }
            }
            set
            {

                pixelOriginTmp.Y = ConvertPixelMeter.ConvertMeterToPixel(new PointD(0, value), ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0).Y;
                meterOrigin.Y = value;
                OriginYTextBox.Text = value.ToString("F2");
            }
        }

        /// <summary>
        /// 表示範囲X座標ゲッター・セッタ
        /// </summary>
        public double AreaX
        {
            get
            {
                if (!double.TryParse(meterClipArea.X.ToString(), out _dvl))
                {
                    return 0.0;
                }
                else
                {
                    return _dvl;
                }
            }
            set
            {
                pixcelClipAreaTmp.X = ConvertPixelMeter.ConvertMeterToPixel(new PointD(value, 0), ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0).X;
                meterClipArea.X = value;
                AreaXTextBox.Text = value.ToString("F2");
            }
        }

        /// <summary>
        /// 表示範囲Y座標ゲッター・セッタ
        /// </summary>
        public double AreaY
        {
            get
            {
                if (!double.TryParse(meterClipArea.Y.ToString(), out _dvl))
                {
                    return 0.0;
                }
                else
                {
                    return _dvl;
                }
            }
            set
            {
                pixcelClipAreaTmp.Y = ConvertPixelMeter.ConvertMeterToPixel(new PointD(0, value), ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0).Y;
                meterClipArea.Y = value;
                AreaYTextBox.Text = value.ToString("F2");
            }
        }


        /// <summary>
        /// グリッド表示の更新ボタンクリック
        /// </summary>
        private void GridReDrawButton_Click(object sender, EventArgs e)
        {
            try
            {
                PointD[] meterPoints = GetGridMeterPoint();

                List<Point> pixcelPoint = new List<Point>();
                foreach (PointD pt in meterPoints)
                {
                    // Grid points are absolute meters, so the project origin is passed here,
                    // unlike in the setters.
                    Point pixcel = ConvertPixelMeter.ConvertMeterToPixel(pt, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
                    pixcelPoint.Add(pixcel);
                }
                // Stored before SetGridPoint is raised so handlers read the new points.
                ReceptorComponent.GridPixcelPoints = pixcelPoint.ToArray();

                if (SetGridPoint != null)
                {
                    SetGridPoint(this, e);
                }
            }
            catch (Exception ex)
            {
                // Validation errors from GetGridMeterPoint arrive here as a message, and no points
                // are stored.
                MessageBoxComment.ErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Grid計算で設定しているメートル座標を取得する
        /// </summary>
        /// <returns></returns>
        private PointD[] GetGridMeterPoint()
        {
            List<TextBox> textBoxs = new List<TextBox>();
            textBoxs.Add(OriginXTextBox);
            textBoxs.Add(OriginYTextBox);
            textBoxs.Add(AreaXTextBox);
            textBoxs.Add(AreaYTextBox);

            // Only the boxes of the active division mode are checked. The inactive pair may hold
            // anything.
            if (gridNumberCheckBox.Checked)
            {
                textBoxs.Add(GridNumberXTextBox);
                textBoxs.Add(GridNumberYTextBox);
            }
            else
            {
                textBoxs.Add(GridSizeXTextBox);
                textBoxs.Add(GridSizeYTextBox);
            }
            string result = CheckValues.CheckInputTextBox(textBoxs.ToArray());
            if (result.Length > 0)
            {
                throw new Exception(result);
            }

            var rootPoint = new PointD();
            // The boxes hold offsets, and adding the project origin gives absolute meters, e.g. 10
            // + 500 = 510.
            rootPoint.X = Convert.ToDouble(OriginXTextBox.Text.Trim()) + ProjectInfo.X;
            rootPoint.Y = Convert.ToDouble(OriginYTextBox.Text.Trim()) + ProjectInfo.Y;
            var endPoint = new PointD();
            endPoint.X = Convert.ToDouble(AreaXTextBox.Text.Trim()) + ProjectInfo.X;
            endPoint.Y = Convert.ToDouble(AreaYTextBox.Text.Trim()) + ProjectInfo.Y;

            // 分割数指定
            PointD[] meterPoints = null;
            if (gridNumberCheckBox.Checked)
            {
                // Int32 arguments select the division-count overload of GetGridPoints, and the
                // doubles below select the cell-size one. Changing the conversion changes the
                // meaning.
                meterPoints = ReceptorComponent.GetGridPoints(rootPoint, endPoint, Convert.ToInt32(GridNumberXTextBox.Text.Trim()), Convert.ToInt32(GridNumberYTextBox.Text.Trim()));
            }
            // 分割サイズ指定
            else
            {
                meterPoints = ReceptorComponent.GetGridPoints(rootPoint, endPoint, Convert.ToDouble(GridSizeXTextBox.Text.Trim()), Convert.ToDouble(GridSizeYTextBox.Text.Trim()));
            }

            return meterPoints;
        }


        /// <summary>
        /// 標高点ファイルを選択して標高データを設定する
        /// </summary>
        private void ReferElevationButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Gridに必要な情報のチェック
                CheckGridReceptorSettings();

                // The validation above runs first so that GetNumbetOfGrid converts valid numbers.
                // The height box is not required here.
                int xd = 0;
                int yd = 0;
                GetNumbetOfGrid(out xd, out yd);

                using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
                {
                    openFileDialog1.Title = $"東西［{xd}］×南北［{yd}］の標高データファイル（csv形式）を選択して下さい。";
                    openFileDialog1.Filter = "csvファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";

                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        string[] tmp = File.ReadAllLines(openFileDialog1.FileName);
                        List<string> tmpList = new List<string>();

                        foreach (string item in tmp)
                        {
                            // Whitespace-only lines are dropped, so the line number in the
                            // messages counts non-blank lines, not file lines.
                            if (item.Trim().Length > 0)
                            {
                                tmpList.Add(item);
                            }
                        }
                        string[] csv1 = tmpList.ToArray();

                        // The file needs one line per north-south point (yd lines), each with xd
                        // values.
                        if (csv1.Length != yd)
                        {
                            throw new Exception($"標高データの行数（南北方向）が{(csv1.Length < yd ? "不足しています" : "多すぎます")}。");
                        }
                        double dvl;
                        int no = 1;
                        tmpList = new List<string>();
                        foreach (var item in csv1)
                        {
                            string[] csv2 = item.Split(',');
                            // A trailing comma yields an extra empty field and fails this count.
                            if (csv2.Length != xd)
                            {
                                throw new Exception($"［Line:{no}］標高データの個数（東西方向）が{(csv2.Length < xd ? "不足しています" : "多すぎます")}。");
                            }
                            foreach (var child in csv2)
                            {
                                if (!double.TryParse(child, out dvl))
                                {
                                    throw new Exception($"［Line:{no}, '{child}'］標高データの書式が不正です。半角数値で指定してください。");
                                }
                                // Values are kept as the original text. TryParse only checks them
                                // and accepts surrounding spaces.
                                tmpList.Add(child);
                            }
                            no++;
                        }

                        // 入れ替える(順番は整理されていない任意の順番のままだが、必要な順番でのデータとする)
                        List<string> tmpList2 = new List<string>();
                        // Reorders the row-major file values column by column, each column read
                        // from the last non-blank line up to the first. With xd = 3 and yd = 2,
                        // file lines "a,b,c" and "d,e,f" become d a e b f c. The result has xd ×
                        // yd entries, one per grid point.
                        for (int i = xd * yd - xd + 1; i < (xd * yd + 1); i++)
                        {
                            for (int j = 0; j < yd; j++)
                            {
                                tmpList2.Add(tmpList[i - xd * j - 1]);
                            }
                        }

                        // Assigned only after every check passes. Any error leaves the previous
                        // ReceptorComponent.Altitude untouched.
                        ReceptorComponent.Altitude = tmpList2.ToArray();
                        AltitudeTextBox.Text = "設定済み";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxComment.ErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// グリッド計算点設定にあるTextBoxを検証する
        /// </summary>
        /// <param name="z">高さ要素を含んでいるかを示す</param>
        private void CheckGridReceptorSettings(bool z = false)
        {

            string result = "";
            List<TextBox> textBoxs = new List<TextBox>();
            // 検証するTextBoxをリストに詰める
            textBoxs.Add(GridReceptorNameTextBox);
            textBoxs.Add(OriginXTextBox);
            textBoxs.Add(OriginYTextBox);
            textBoxs.Add(AreaXTextBox);
            textBoxs.Add(AreaYTextBox);
            // 高さ：Grid計算点であるか
            if (z)
            {
                textBoxs.Add(GridHeightTextBox);
            }
            if (gridNumberCheckBox.Checked)
            {
                // 分割数指定
                textBoxs.Add(GridNumberXTextBox);
                textBoxs.Add(GridNumberYTextBox);
            }
            else
            {
                // 分割サイズ指定
                textBoxs.Add(GridSizeXTextBox);
                textBoxs.Add(GridSizeYTextBox);
            }
            result = CheckValues.CheckInputTextBox(textBoxs.ToArray());
            if (result.Length > 0)
            {
                throw new Exception(result);
            }
        }

        /// <summary>
        /// グリッドの計算点数を求める
        /// </summary>
        /// <param name="xd">東西方向の点数（指定数の＋１となる</param>
        /// <param name="yd">南北方向の点数（指定数の＋１となる</param>
        private void GetNumbetOfGrid(out int xd, out int yd)
        {
            if (gridNumberCheckBox.Checked)
            {
                // 分割数指定
                xd = Convert.ToInt32(GridNumberXTextBox.Text.Trim()) + 1;
                yd = Convert.ToInt32(GridNumberYTextBox.Text.Trim()) + 1;
            }
            else
            {
                // 分割サイズ指定
                double wx = Convert.ToDouble(AreaXTextBox.Text.Trim()) - Convert.ToDouble(OriginXTextBox.Text.Trim());
                double wy = Convert.ToDouble(AreaYTextBox.Text.Trim()) - Convert.ToDouble(OriginYTextBox.Text.Trim());
                // Convert.ToInt32 rounds to the nearest integer (halves to even), not down. The
                // check below adds one only when the rounded step count still fits in the width,
                // so the result is floor(width / size) + 1 either way. Example: width 100 and size
                // 30 give 3, then 4 points (0, 30, 60, 90). Size 35 rounds 2.857 up to 3, and 105
                // exceeds 100, so it stays at 3 points (0, 35, 70). Size 50 gives 2, then 3 points
                // (0, 50, 100).
                xd = Convert.ToInt32(wx / Convert.ToDouble(GridSizeXTextBox.Text.Trim()));
                yd = Convert.ToInt32(wy / Convert.ToDouble(GridSizeYTextBox.Text.Trim()));
                if (xd * Convert.ToDouble(GridSizeXTextBox.Text.Trim()) <= wx)
                {
                    xd = xd + 1;
                }
                if (yd * Convert.ToDouble(GridSizeYTextBox.Text.Trim()) <= wy)
                {
                    yd = yd + 1;
                }
            }
        }

        /// <summary>
        /// 保存して終了ボタンを押した場合、Gridの計算点を保存する
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            // Created before the try so that finally deletes it on success and on error.
            string sqlPath = Common.CreateTmpFile();

            try
            {
                // Runs before a new ID is taken, so invalid input leaves
                // ReceptorComponent.ReceptorID unchanged. A failure after the ID is taken leaves
                // the new value assigned.
                this.CheckGridReceptorSettings(true);

                // 新規追加・更新
                if (isNew)
                {
                    ReceptorComponent.ReceptorID = Common.GetMaxID(TableName.RECEPTOR);
                }

                // Statements are only written here. The using block must end, flushing the file,
                // before ExecuteQueries runs them all below.
                using (StreamWriter sw = new StreamWriter(sqlPath, true, Encoding.GetEncoding("utf-8")))
                {
                    int xd = 0;
                    int yd = 0;
                    GetNumbetOfGrid(out xd, out yd);

                    // 標高（ファイルで標高点を指定しているか）
                    bool HeightF = false;
                    // For a new receptor, any text in AltitudeTextBox means the array from
                    // ReferElevationButton_Click is used.
                    if (isNew)
                    {
                        // 新規の場合は、標高点ファイルが設定されているか
                        if (AltitudeTextBox.Text.Trim().Length > 0)
                        {
                            HeightF = true;
                        }
                    }
                    else
                    {
                        // 更新の場合は、標高点ファイルが設定されているか、
                        // 計算点・標高点の数が一致しているか
                        if (AltitudeTextBox.Text.Trim().Length > 0)
                        {
                            // xd0 and yd0 are the point counts taken when the form was loaded.
                            // Stored altitudes are kept only if the grid has the same number of
                            // points in each direction. Otherwise HeightF stays false, ALTITUDE_F
                            // is saved as 0 and every ALTITUDE ends up NULL.
                            if (xd0 == xd && yd0 == yd)
                            {
                                HeightF = true;
                            }
                            else
                            {
                                MessageBox.Show("計算点データ数と標高点データ数が一致しません。\r\n標高データは破棄されます。\r\n標高データを再度読み直してください。", "警告", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }
                    }

                    // 計算点
                    // RECEPTOR
                    string sql1 = "REPLACE INTO RECEPTOR VALUES ({0}, {1}, '{2}', {3}, '{4}', '{5}', '{6}', '{7}', {8}, '{9}', '{10}', {11}, '{12}');";
                    // VALUES are positional and must follow the RECEPTOR column order listed in
                    // the INSERT of OptionSaveButton_Click. REPLACE INTO serves both new and
                    // existing receptors. GRID_X and GRID_Y are absolute (offset plus
                    // ProjectInfo.X/Y). Width and height are area minus origin, e.g. origin 200
                    // and area 700 store 500. DIVISION_F is 1 in size mode, and DIV_X/DIV_Y then
                    // hold sizes instead of counts.
                    sql1 = string.Format(sql1,
                                                    ReceptorComponent.ProjectID,
                                                    ReceptorComponent.ReceptorID,
                                                    EscapeSql(GridReceptorNameTextBox.Text.Trim()),
                                                    1,
                                                    Convert.ToDouble(OriginXTextBox.Text.Trim()) + ProjectInfo.X,
                                                    Convert.ToDouble(OriginYTextBox.Text.Trim()) + ProjectInfo.Y,
                                                    Convert.ToDouble(AreaXTextBox.Text) - Convert.ToDouble(OriginXTextBox.Text),
                                                    Convert.ToDouble(AreaYTextBox.Text) - Convert.ToDouble(OriginYTextBox.Text),
                                                    gridSizeCheckBox.Checked ? 1 : 0,
                                                    EscapeSql(gridSizeCheckBox.Checked ? GridSizeXTextBox.Text : GridNumberXTextBox.Text),
                                                    EscapeSql(gridSizeCheckBox.Checked ? GridSizeYTextBox.Text : GridNumberYTextBox.Text),
                                                    HeightF ? 1 : 0,
                                                    DateTime.Now.ToString()
                                                );
                    sw.WriteLine(sql1);

                    // RECEPTOR_COORDINATES
                    string sql2 = String.Format("DELETE FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {0};", ReceptorComponent.ReceptorID);
                    sw.WriteLine(sql2);

                    // Gridの計算点
                    PointD[] meterPoints = GetGridMeterPoint();

                    // 標高点データ (csvファイル)
                    string[] Altitude = null;
                    if (HeightF)
                    {
                        if (isNew)
                        {
                            Altitude = ReceptorComponent.Altitude;
                        }
                        else
                        {
                            // DBから標高を取得する
                            using (IDatabase idb = Common.GetDbInstance())
                            {
                                // This read runs before the DELETE written above is executed,
                                // because the statements only run together at ExecuteQueries. The
                                // previous rows and their altitudes are still in the database
                                // here. For an existing receptor the altitudes come from these
                                // rows in RECEPTOR_SQ order, not from ReceptorComponent.Altitude.
                                string query = $"SELECT ALTITUDE FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {ReceptorComponent.ReceptorID} ORDER BY RECEPTOR_SQ;";
                                List<string> res = new List<string>();
                                using (DataSet ds = idb.SelectData(query, "Table"))
                                {
                                    foreach (DataRow dr in ds.Tables[0].Rows)
                                    {
                                        res.Add(dr["ALTITUDE"].ToString());
                                    }
                                }
                                Altitude = res.ToArray();
                            }
                        }
                    }

                    for (int i = 0; i < meterPoints.Length; i++)
                    {
                        string sql3 = "INSERT INTO RECEPTOR_COORDINATES (RECEPTOR_ID, RECEPTOR_SQ, X, Y, Z, ALTITUDE, RECEPTOR_NAME, SITE_F, UPDATE_DATE) VALUES ({0}, {1}, '{2}', '{3}', '{4}', '{5}', '{6}', {7}, '{8}');";
                        // Altitude[i] pairs with meterPoints[i], so Altitude needs at least one
                        // entry per grid point. A shorter array throws inside the try before
                        // ExecuteQueries, so nothing reaches the database.
                        sql3 = string.Format(sql3,
                                                        ReceptorComponent.ReceptorID,
                                                        i + 1,
                                                        meterPoints[i].X,
                                                        meterPoints[i].Y,
                                                        EscapeSql(GridHeightTextBox.Text.Trim()),
                                                        HeightF ? EscapeSql(Altitude[i]) : "",
                                                        "Grid",
                                                        1,
                                                        DateTime.Now.ToLocalTime().ToString()
                                        );
                        sw.WriteLine(sql3);
                    }
                    // DB上1文字以上の長さがあるが、トリム結果が0のものがあるため、nullに書き換える
                    sw.WriteLine(string.Format("UPDATE RECEPTOR_COORDINATES SET ALTITUDE = NULL WHERE RECEPTOR_ID = {0} AND ALTITUDE = '';", ReceptorComponent.ReceptorID));
                }

                using (IDatabase idb = Common.GetDbInstance())
                {
                    idb.ExecuteQueries(sqlPath);
                }

                // Reached only after ExecuteQueries succeeds. On error the message is shown and
                // the form stays open.
                this.FindForm().Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // SQLファイルは最後に削除する
                File.Delete(sqlPath);
            }
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxComment.QuestionMessage("保存せずにフォームを閉じてもよろしいですか？") == DialogResult.Yes)
            {
                this.FindForm().Close();
            }
        }

        /// <summary>
        /// 任意計算点 保存して終了ボタンをクリック
        /// </summary>
        private void OptionSaveButton_Click(object sender, EventArgs e)
        {
            // Becomes true if any row has a numeric altitude. It then sets ALTITUDE_F and decides
            // how blank altitudes are written for an existing receptor.
            bool HeightF = false;

            string result = "";
            List<TextBox> textBoxs = new List<TextBox>();
            // 検証するTextBoxをリストに詰める
            textBoxs.Add(OptionReceptorNameTextBox);
            textBoxs.Add(OptionHeightTextBox);

            result = CheckValues.CheckInputTextBox(textBoxs.ToArray());
            if (result.Length > 0)
            {
                MessageBoxComment.ErrorMessage(result);
                return;
            }

            // 追加している任意計算点の座標が数値であるか
            double dvl;
            StringBuilder returnString = new StringBuilder();
            foreach (DataGridViewRow row in ReceptorDataGridView.Rows)
            {
                // Cells 1 to 3 are X, Y and ALTITUDE. An empty or DBNull cell gives "", which
                // fails for X and Y but is allowed for the altitude.
                string res1 = row.Cells[1].Value.ToString().Trim();
                if (!double.TryParse(res1, out dvl))
                {
                    returnString.AppendFormat("座標値は半角数値で指定してください。X = {0}{1}", res1, "\r\n");
                }

                string res2 = row.Cells[2].Value.ToString().Trim();
                if (!double.TryParse(res2, out dvl))
                {
                    returnString.AppendFormat("座標値は半角数値で指定してください。Y = {0}{1}", res2, "\r\n");
                }

                string res3 = row.Cells[3].Value.ToString().Trim();
                if (res3.Length > 0)
                {
                    if (!double.TryParse(res3, out dvl))
                    {
                        returnString.AppendFormat("標高値は半角数値で指定してください。Y = {0}{1}", res3, "\r\n");
                    }
                    else
                    {
                        HeightF = true;
                    }
                }
            }
            // All rows are checked before reporting, and nothing is written on failure. The temp
            // file is created only after this point.
            if (returnString.ToString().Length > 0)
            {
                MessageBoxComment.ErrorMessage(returnString.ToString());
                return;
            }

            string sqlPath = Common.CreateTmpFile();
            try
            {
                // 新規追加・更新
                if (isNew)
                {
                    ReceptorComponent.ReceptorID = Common.GetMaxID(TableName.RECEPTOR);
                }

                using (StreamWriter sw = new StreamWriter(sqlPath, true, Encoding.GetEncoding("utf-8")))
                {
                    // 計算点
                    // RECEPTOR
                    string sql1 = "";

                    if (isNew)
                    {
                        // A new optional receptor gets GRID_F 0 and NULL in every grid column and
                        // in ALTITUDE_F.
                        sql1 = String.Format("INSERT INTO RECEPTOR (PROJECT_ID, RECEPTOR_ID, RECEPTOR_NAME, GRID_F, GRID_X, GRID_Y, GRID_WIDTH, GRID_HEIGHT, DIVISION_F, DIV_X, DIV_Y, ALTITUDE_F, UPDATE_DATE) VALUES ({0}, {1}, '{2}', 0, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, '{3}');",
                                            ReceptorComponent.ProjectID,
                                            ReceptorComponent.ReceptorID,
                                            EscapeSql(OptionReceptorNameTextBox.Text.Trim()),
                                            DateTime.Now.ToString());
                    }
                    else
                    {
                        sql1 = String.Format("UPDATE RECEPTOR SET RECEPTOR_NAME = '{0}', ALTITUDE_F = {1}, UPDATE_DATE = '{3}' WHERE RECEPTOR_ID = {2};",
                                            EscapeSql(OptionReceptorNameTextBox.Text.Trim()),
                                            HeightF ? 1 : 0,
                                            ReceptorComponent.ReceptorID,
                                            DateTime.Now.ToString());
                    }

                    sw.WriteLine(sql1);

                    // RECEPTOR_COORDINATES
                    string sql2 = String.Format("DELETE FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {0};", ReceptorComponent.ReceptorID);
                    sw.WriteLine(sql2);

                    // 任意計算点
                    int sq = 1;
                    foreach (DataGridViewRow row in ReceptorDataGridView.Rows)
                    {
                        string res3 = row.Cells[3].Value.ToString().Trim();

                        // ALTITUDE is always "0" for a new receptor. For an existing one, a blank
                        // cell becomes "0.0" when any row has an altitude; otherwise every row
                        // gets "".
                        string sql3 = "INSERT INTO RECEPTOR_COORDINATES (RECEPTOR_ID, RECEPTOR_SQ, X, Y, Z, ALTITUDE, RECEPTOR_NAME, SITE_F, UPDATE_DATE) VALUES ({0}, {1}, '{2}', '{3}', '{4}', '{5}', '{6}', 1, '{7}');";
                        sql3 = String.Format(sql3,
                                                        ReceptorComponent.ReceptorID,
                                                        sq,
                                                        Convert.ToDouble(row.Cells[1].Value) + ProjectInfo.X,
                                                        Convert.ToDouble(row.Cells[2].Value) + ProjectInfo.Y,
                                                        EscapeSql(OptionHeightTextBox.Text.Trim()),
                                                        isNew ? "0" : (HeightF ? (res3.Length == 0 ? "0.0" : EscapeSql(res3)) : ""),
                                                        EscapeSql(OptionReceptorNameTextBox.Text.Trim()),
                                                        DateTime.Now.ToString()
                                        );
                        sw.WriteLine(sql3);
                        // Sequence numbers restart at 1 in grid order.
                        sq = sq + 1;
                    }
                }
                using (IDatabase idb = Common.GetDbInstance())
                {
                    idb.ExecuteQueries(sqlPath);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                System.IO.File.Delete(sqlPath);
            }

            // Reached only when the save succeeded. Exceptions propagate after the temp file is
            // deleted.
            this.FindForm().Close();
        }

        private void OptionCancelButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxComment.QuestionMessage("保存せずにフォームを閉じてもよろしいですか？") == DialogResult.Yes)
            {
                this.FindForm().Close();
            }
        }

        /// <summary>
        /// 削除ボタンクリック時イベント
        /// </summary>
        private void ReceptorDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Console.WriteLine($"({e.ColumnIndex}, {e.RowIndex})");

            // セル指定が間違っている場合
            if (e.ColumnIndex != 4)
            {
                return;
            }

            //レコードを削除する
            string cond = String.Format("RECEPTOR_ID = {0} AND RECEPTOR_SQ = {1}", ReceptorComponent.ReceptorID, ReceptorDataGridView.Rows[e.RowIndex].Cells[0].Value);
            foreach (DataRow dr in ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Select(cond))
            {
                dr.Delete();
            }

            // 削除の後、残りの計算点SQで再描画する
            cond = String.Format("RECEPTOR_ID = {0}", ReceptorComponent.ReceptorID);
            // Select returns current rows only, so rows just marked Deleted are skipped and only
            // the remaining points are renumbered.
            DataRow[] drs = ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Select(cond, "RECEPTOR_SQ");

            int j = 1;
            foreach (DataRow dr in drs)
            {
                dr["RECEPTOR_SQ"] = j;
                j++;
            }

            // The grid is rebuilt from ReceptorComponent.ds, so values typed into the previous
            // grid copy are not carried over.
            RefreshOptionalReceptorPoint();
        }

        private void GridReceptorNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = GridReceptorNameTextBox.Text.Trim();
            // Skipped while the cancel button has focus, so moving to it shows no message. Empty
            // names are not checked here.
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckDuplicateName(ReceptorComponent.ProjectID, ReceptorComponent.ReceptorID, TableName.RECEPTOR, inputText);
            CheckValues.ShowTextBoxValidatedResult(GridReceptorNameTextBox, result);
        }

        private void OriginXTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Checks run in order: number format, not beyond AreaX (equal is allowed), not
            // negative. A rejected value is replaced by the last accepted OriginX. e.Cancel is
            // never set, so focus still moves and Validated still raises UpdateCoordinate.
            if (this.CancelButton.Focused) return;

            double nw = 0;
            string inputText = OriginXTextBox.Text.Trim();
            if (!double.TryParse(inputText, out nw))
            {
                MessageBox.Show(string.Format("計算原点座標Xの書式が不正です［{0}］。", inputText), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginXTextBox.Text = OriginX.ToString("F2");
            }
            else if (AreaX < nw)
            {
                MessageBox.Show(string.Format("計算原点の座標は計算範囲の座標より左下になければなりません［{0}未満］。", AreaX.ToString("F2")), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginXTextBox.Text = OriginX.ToString("F2");
            }
            else if (nw < 0)
            {
                MessageBox.Show("計算原点座標は地図内に設定する必要があります［0以上］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginXTextBox.Text = OriginX.ToString("F2");
            }
            else
            {
                OriginX = nw;
            }
        }

        private void OriginYTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.CancelButton.Focused) return;

            double sh = 0;
            string inputText = OriginYTextBox.Text.Trim();
            if (!double.TryParse(inputText, out sh))
            {
                MessageBox.Show(string.Format("計算原点座標Yの書式が不正です［{0}］。", inputText), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginYTextBox.Text = OriginY.ToString("F2");
            }
            else if (AreaY < sh)
            {
                MessageBox.Show(string.Format("計算原点の座標は計算範囲の座標より左下になければなりません［{0}未満］。", AreaY.ToString("F2")), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginYTextBox.Text = OriginY.ToString("F2");
            }
            else if(sh < 0)
            {
                MessageBox.Show("計算原点座標は地図内に設定する必要があります［0以上］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginYTextBox.Text = OriginY.ToString("F2");
            }
            else
            {
                OriginY = sh;
            }
        }

        /// <summary>
        /// AreaX must be at least OriginX and at most ProjectInfo.Width. Accepted values therefore
        /// keep 0 ≤ OriginX ≤ AreaX ≤ Width.
        /// </summary>
        private void AreaXTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.CancelButton.Focused) return;

            double nw = 0;
            string inputText = AreaXTextBox.Text.Trim();
            if (!double.TryParse(inputText, out nw))
            {
                MessageBox.Show(string.Format("計算範囲Xの書式が不正です［{0}］。", inputText), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaXTextBox.Text = AreaX.ToString("F2");
            }
            else if (nw < OriginX)
            {
                MessageBox.Show(string.Format("計算原点の座標は計算範囲の座標より左下になければなりません［{0}以上］。", OriginX.ToString("F2")), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaXTextBox.Text = AreaX.ToString("F2");
            }
            else if (ProjectInfo.Width < nw)
            {
                MessageBox.Show(string.Format("計算範囲座標は地図内に設定する必要があります［{0:F2}以下］。", ProjectInfo.Width), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaXTextBox.Text = AreaX.ToString("F2");
            }
            else
            {
                AreaX = nw;
            }
        }

        private void AreaYTextBox_Validating(object sender, CancelEventArgs e)
        {
            if (this.CancelButton.Focused) return;

            double sh = 0;
            string inputText = AreaYTextBox.Text.Trim();
            if (!double.TryParse(inputText, out sh))
            {
                MessageBox.Show(string.Format("計算範囲Yの書式が不正です［{0}］。", inputText), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaYTextBox.Text = AreaY.ToString("F2");
            }
            else if (sh < OriginY)
            {
                MessageBox.Show(string.Format("計算原点の座標は計算範囲の座標より左下になければなりません［{0}以上］。", OriginY.ToString("F2")), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaYTextBox.Text = AreaY.ToString("F2");
            }
            else if (ProjectInfo.Height < sh)
            {
                MessageBox.Show(string.Format("計算範囲座標は地図内に設定する必要があります［{0:F2}以下］", ProjectInfo.Height), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaYTextBox.Text = AreaY.ToString("F2");
            }
            else
            {
                AreaY = sh;
            }
        }

        private void OriginXTextBox_Validated(object sender, EventArgs e)
        {
            // Raised after every validation of these boxes, including ones that restored the old
            // text.
            if (this.UpdateCoordinate != null)
            {
                this.UpdateCoordinate(this, e);
            }
        }

        private void OriginYTextBox_Validated(object sender, EventArgs e)
        {
            if (this.UpdateCoordinate != null)
            {
                this.UpdateCoordinate(this, e);
            }
        }

        private void AreaXTextBox_Validated(object sender, EventArgs e)
        {
            if (this.UpdateCoordinate != null)
            {
                this.UpdateCoordinate(this, e);
            }
        }

        private void AreaYTextBox_Validated(object sender, EventArgs e)
        {
            if (this.UpdateCoordinate != null)
            {
                this.UpdateCoordinate(this, e);
            }
        }

        private void GridNumberXTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = GridNumberXTextBox.Text.Trim();
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckMinValue(inputText, "Grid分割数（東西方向）", ValueType.INT32, 0);
            CheckValues.ShowTextBoxValidatedResult(GridNumberXTextBox, result);
        }

        private void GridNumberYTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = GridNumberYTextBox.Text.Trim();
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckMinValue(inputText, "Grid分割数（南北方向）", ValueType.INT32, 0);
            CheckValues.ShowTextBoxValidatedResult(GridNumberYTextBox, result);
        }

        private void GridSizeXTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = GridSizeXTextBox.Text.Trim();
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckMinValue(inputText, "Grid分割サイズ（東西方向）", ValueType.FLOAT, 0);
            CheckValues.ShowTextBoxValidatedResult(GridSizeXTextBox, result);
        }

        private void GridSizeYTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = GridSizeYTextBox.Text.Trim();
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckMinValue(inputText, "Grid分割サイズ（南北方向）", ValueType.FLOAT, 0);
            CheckValues.ShowTextBoxValidatedResult(GridSizeYTextBox, result);
        }

        private void GridHeightTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = GridHeightTextBox.Text.Trim();
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckMinValue(inputText, "Grid計算点の高さ", ValueType.FLOAT, 0.0, true);
            CheckValues.ShowTextBoxValidatedResult(GridHeightTextBox, result);
        }

        private void OptionReceptorNameTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = OptionReceptorNameTextBox.Text.Trim();
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckDuplicateName(ReceptorComponent.ProjectID, ReceptorComponent.ReceptorID, TableName.RECEPTOR, inputText);
            CheckValues.ShowTextBoxValidatedResult(OptionReceptorNameTextBox, result);
        }
        private void OptionHeightTextBox_Validating(object sender, CancelEventArgs e)
        {
            // 入力された値の取得
            string inputText = OptionHeightTextBox.Text.Trim();
            if (this.CancelButton.Focused || inputText.Length == 0) return;

            string result = CheckValues.CheckMinValue(inputText, "任意計算点の高さ", ValueType.FLOAT, 0.0, true);
            CheckValues.ShowTextBoxValidatedResult(OptionHeightTextBox, result);
        }

        /// <summary>
        /// 保存して終了ボタンをクリックする無引数のメソッドを公開する
        /// </summary>
        public void ClickSaveButton()
        {
            // PerformClick raises Click only when the button can be selected, that is, enabled and
            // shown.
            this.SaveButton.PerformClick();
        }

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private TabControl ReceptorTabControl;
        private TabPage GridTab;
        private TableLayoutPanel tableLayoutPanel1;
        private GroupBox GridDevisionGroupBox;
        private Button SaveButton;
        private Button CancelButton;
        private TabPage OptionalTab;
        private RadioButton OnMapOriginRadioButton;
        private RadioButton LeftBottomOriginRadioButton;
        private RadioButton OnMapAreaRadioButton;
        private RadioButton RightTopAreaRadioButton;
        private Label label04;
        private TextBox OriginYTextBox;
        private Label label03;
        private Label label02;
        private TextBox OriginXTextBox;
        private Label label01;
        private Label label08;
        private TextBox AreaYTextBox;
        private Label label07;
        private Label label06;
        private TextBox AreaXTextBox;
        private Label label05;
        private TableLayoutPanel tableLayoutPanel2;
        private TextBox GridSizeYTextBox;
        private Label label4;
        private TextBox GridSizeXTextBox;
        private Label label5;
        private TextBox GridNumberYTextBox;
        private Label label3;
        private TextBox GridNumberXTextBox;
        private Label label2;
        private Button GridReDrawButton;
        private TableLayoutPanel tableLayoutPanel3;
        private TextBox OptionHeightTextBox;
        private TextBox OptionReceptorNameTextBox;
        private Button OptionSaveButton;
        private Button OptionCancelButton;
        private DataGridView ReceptorDataGridView;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableLayoutPanel8;
        private Label label7;
        private GroupBox originPointGroupBox;
        private CheckBox originPointCheckBox;
        private GroupBox viewAreaGroupBox;
        private CheckBox viewAreaCheckBox;
        private TextBox GridHeightTextBox;
        private Label label8;
        private TextBox AltitudeTextBox;
        private Button ReferElevationButton;
        private Label label9;
        private TableLayoutPanel tableLayoutPanel4;
        private TextBox GridReceptorNameTextBox;
        private Label label11;
        private Label label10;
        private CheckBox gridNumberCheckBox;
        private CheckBox gridSizeCheckBox;
        private Panel gridNumberPanel;
        private Panel gridSizePanel;

        private void InitializeComponent()
        {
            this.ReceptorTabControl = new TabControl();
            this.GridTab = new TabPage();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label7 = new Label();
            this.originPointGroupBox = new GroupBox();
            this.tableLayoutPanel8 = new TableLayoutPanel();
            this.label04 = new Label();
            this.label01 = new Label();
            this.label02 = new Label();
            this.OriginYTextBox = new TextBox();
            this.label03 = new Label();
            this.OriginXTextBox = new TextBox();
            this.LeftBottomOriginRadioButton = new RadioButton();
            this.OnMapOriginRadioButton = new RadioButton();
            this.viewAreaCheckBox = new CheckBox();
            this.viewAreaGroupBox = new GroupBox();
            this.tableLayoutPanel9 = new TableLayoutPanel();
            this.label08 = new Label();
            this.label06 = new Label();
            this.AreaYTextBox = new TextBox();
            this.label07 = new Label();
            this.AreaXTextBox = new TextBox();
            this.label05 = new Label();
            this.RightTopAreaRadioButton = new RadioButton();
            this.OnMapAreaRadioButton = new RadioButton();
            this.originPointCheckBox = new CheckBox();
            this.GridDevisionGroupBox = new GroupBox();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.GridReDrawButton = new Button();
            this.gridNumberPanel = new Panel();
            this.GridNumberYTextBox = new TextBox();
            this.gridNumberCheckBox = new CheckBox();
            this.GridNumberXTextBox = new TextBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.gridSizePanel = new Panel();
            this.label5 = new Label();
            this.gridSizeCheckBox = new CheckBox();
            this.GridSizeXTextBox = new TextBox();
            this.label4 = new Label();
            this.GridSizeYTextBox = new TextBox();
            this.ReferElevationButton = new Button();
            this.AltitudeTextBox = new TextBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.SaveButton = new Button();
            this.CancelButton = new Button();
            this.GridHeightTextBox = new TextBox();
            this.GridReceptorNameTextBox = new TextBox();
            this.OptionalTab = new TabPage();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.OptionSaveButton = new Button();
            this.OptionCancelButton = new Button();
            this.OptionHeightTextBox = new TextBox();
            this.label11 = new Label();
            this.label10 = new Label();
            this.OptionReceptorNameTextBox = new TextBox();
            this.ReceptorDataGridView = new DataGridView();
            this.panel1 = new Panel();
            this.ReceptorTabControl.SuspendLayout();
            this.GridTab.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.originPointGroupBox.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            this.viewAreaGroupBox.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.GridDevisionGroupBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.gridNumberPanel.SuspendLayout();
            this.gridSizePanel.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.OptionalTab.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((ISupportInitialize)(this.ReceptorDataGridView)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // ReceptorTabControl
            //
            this.ReceptorTabControl.Controls.Add(this.GridTab);
            this.ReceptorTabControl.Controls.Add(this.OptionalTab);
            this.ReceptorTabControl.Dock = DockStyle.Fill;
            this.ReceptorTabControl.Location = new Point(0, 0);
            this.ReceptorTabControl.Name = "ReceptorTabControl";
            this.ReceptorTabControl.SelectedIndex = 0;
            this.ReceptorTabControl.Size = new Size(260, 740);
            this.ReceptorTabControl.TabIndex = 0;
            this.ReceptorTabControl.Selecting += new TabControlCancelEventHandler(this.ReceptorTabControl_Selecting);
            //
            // GridTab
            //
            this.GridTab.Controls.Add(this.tableLayoutPanel1);
            this.GridTab.Location = new Point(4, 24);
            this.GridTab.Name = "GridTab";
            this.GridTab.Padding = new Padding(3);
            this.GridTab.Size = new Size(252, 712);
            this.GridTab.TabIndex = 0;
            this.GridTab.Text = "グリッド計算点";
            this.GridTab.UseVisualStyleBackColor = true;
            //
            // tableLayoutPanel1
            //
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel1.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.originPointGroupBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.viewAreaCheckBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.viewAreaGroupBox, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.originPointCheckBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.GridDevisionGroupBox, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.ReferElevationButton, 4, 7);
            this.tableLayoutPanel1.Controls.Add(this.AltitudeTextBox, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.label9, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.GridHeightTextBox, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.GridReceptorNameTextBox, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 10;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 155F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 155F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 200F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 45F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel1.Size = new Size(246, 706);
            this.tableLayoutPanel1.TabIndex = 0;
            //
            // label7
            //
            this.label7.Anchor = AnchorStyles.Left;
            this.label7.AutoSize = true;
            this.label7.Location = new Point(3, 6);
            this.label7.Name = "label7";
            this.label7.Size = new Size(43, 15);
            this.label7.TabIndex = 11;
            this.label7.Text = "管理名";
            //
            // originPointGroupBox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.originPointGroupBox, 5);
            this.originPointGroupBox.Controls.Add(this.tableLayoutPanel8);
            this.originPointGroupBox.Controls.Add(this.LeftBottomOriginRadioButton);
            this.originPointGroupBox.Controls.Add(this.OnMapOriginRadioButton);
            this.originPointGroupBox.Dock = DockStyle.Fill;
            this.originPointGroupBox.Location = new Point(3, 59);
            this.originPointGroupBox.Name = "originPointGroupBox";
            this.originPointGroupBox.Size = new Size(240, 149);
            this.originPointGroupBox.TabIndex = 14;
            this.originPointGroupBox.TabStop = false;
            this.originPointGroupBox.Text = "原点";
            //
            // tableLayoutPanel8
            //
            this.tableLayoutPanel8.ColumnCount = 3;
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 66.66666F));
            this.tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 52F));
            this.tableLayoutPanel8.Controls.Add(this.label04, 2, 1);
            this.tableLayoutPanel8.Controls.Add(this.label01, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.label02, 2, 0);
            this.tableLayoutPanel8.Controls.Add(this.OriginYTextBox, 1, 1);
            this.tableLayoutPanel8.Controls.Add(this.label03, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.OriginXTextBox, 1, 0);
            this.tableLayoutPanel8.Location = new Point(13, 71);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel8.Size = new Size(220, 67);
            this.tableLayoutPanel8.TabIndex = 11;
            //
            // label04
            //
            this.label04.Anchor = AnchorStyles.Left;
            this.label04.AutoSize = true;
            this.label04.Location = new Point(171, 42);
            this.label04.Name = "label04";
            this.label04.Size = new Size(25, 15);
            this.label04.TabIndex = 5;
            this.label04.Text = "[m]";
            //
            // label01
            //
            this.label01.Anchor = AnchorStyles.Right;
            this.label01.AutoSize = true;
            this.label01.Location = new Point(15, 9);
            this.label01.Name = "label01";
            this.label01.Size = new Size(38, 15);
            this.label01.TabIndex = 0;
            this.label01.Text = "X座標";
            //
            // label02
            //
            this.label02.Anchor = AnchorStyles.Left;
            this.label02.AutoSize = true;
            this.label02.Location = new Point(171, 9);
            this.label02.Name = "label02";
            this.label02.Size = new Size(25, 15);
            this.label02.TabIndex = 2;
            this.label02.Text = "[m]";
            //
            // OriginYTextBox
            //
            this.OriginYTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.OriginYTextBox.Location = new Point(59, 38);
            this.OriginYTextBox.MaxLength = 31;
            this.OriginYTextBox.Name = "OriginYTextBox";
            this.OriginYTextBox.Size = new Size(106, 23);
            this.OriginYTextBox.TabIndex = 4;
            this.OriginYTextBox.TextAlign = HorizontalAlignment.Right;
            this.OriginYTextBox.Validating += new CancelEventHandler(this.OriginYTextBox_Validating);
            this.OriginYTextBox.Validated += new EventHandler(this.OriginYTextBox_Validated);
            //
            // label03
            //
            this.label03.Anchor = AnchorStyles.Right;
            this.label03.AutoSize = true;
            this.label03.Location = new Point(15, 42);
            this.label03.Name = "label03";
            this.label03.Size = new Size(38, 15);
            this.label03.TabIndex = 3;
            this.label03.Text = "Y座標";
            //
            // OriginXTextBox
            //
            this.OriginXTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.OriginXTextBox.Location = new Point(59, 5);
            this.OriginXTextBox.MaxLength = 31;
            this.OriginXTextBox.Name = "OriginXTextBox";
            this.OriginXTextBox.Size = new Size(106, 23);
            this.OriginXTextBox.TabIndex = 1;
            this.OriginXTextBox.TextAlign = HorizontalAlignment.Right;
            this.OriginXTextBox.Validating += new CancelEventHandler(this.OriginXTextBox_Validating);
            this.OriginXTextBox.Validated += new EventHandler(this.OriginXTextBox_Validated);
            //
            // LeftBottomOriginRadioButton
            //
            this.LeftBottomOriginRadioButton.AutoSize = true;
            this.LeftBottomOriginRadioButton.Checked = true;
            this.LeftBottomOriginRadioButton.Location = new Point(13, 47);
            this.LeftBottomOriginRadioButton.Margin = new Padding(10, 2, 1, 2);
            this.LeftBottomOriginRadioButton.Name = "LeftBottomOriginRadioButton";
            this.LeftBottomOriginRadioButton.Size = new Size(156, 19);
            this.LeftBottomOriginRadioButton.TabIndex = 3;
            this.LeftBottomOriginRadioButton.TabStop = true;
            this.LeftBottomOriginRadioButton.Text = "画像の左下隅を原点とする";
            this.LeftBottomOriginRadioButton.UseVisualStyleBackColor = true;
            this.LeftBottomOriginRadioButton.CheckedChanged += new EventHandler(this.LeftBottomOriginRadioButton_CheckedChanged);
            //
            // OnMapOriginRadioButton
            //
            this.OnMapOriginRadioButton.AutoSize = true;
            this.OnMapOriginRadioButton.Location = new Point(13, 24);
            this.OnMapOriginRadioButton.Margin = new Padding(10, 2, 1, 2);
            this.OnMapOriginRadioButton.Name = "OnMapOriginRadioButton";
            this.OnMapOriginRadioButton.Size = new Size(147, 19);
            this.OnMapOriginRadioButton.TabIndex = 4;
            this.OnMapOriginRadioButton.Text = "地図上で原点を設定する";
            this.OnMapOriginRadioButton.UseVisualStyleBackColor = true;
            this.OnMapOriginRadioButton.CheckedChanged += new EventHandler(this.OnMapOriginRadioButton_CheckedChanged);
            //
            // viewAreaCheckBox
            //
            this.viewAreaCheckBox.Anchor = AnchorStyles.Left;
            this.viewAreaCheckBox.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.viewAreaCheckBox, 5);
            this.viewAreaCheckBox.Location = new Point(10, 215);
            this.viewAreaCheckBox.Margin = new Padding(10, 3, 3, 3);
            this.viewAreaCheckBox.Name = "viewAreaCheckBox";
            this.viewAreaCheckBox.Size = new Size(126, 19);
            this.viewAreaCheckBox.TabIndex = 13;
            this.viewAreaCheckBox.Text = "表示範囲を設定する";
            this.viewAreaCheckBox.UseVisualStyleBackColor = true;
            this.viewAreaCheckBox.CheckedChanged += new EventHandler(this.viewAreaCheckBox_CheckedChanged);
            //
            // viewAreaGroupBox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.viewAreaGroupBox, 5);
            this.viewAreaGroupBox.Controls.Add(this.tableLayoutPanel9);
            this.viewAreaGroupBox.Controls.Add(this.RightTopAreaRadioButton);
            this.viewAreaGroupBox.Controls.Add(this.OnMapAreaRadioButton);
            this.viewAreaGroupBox.Dock = DockStyle.Fill;
            this.viewAreaGroupBox.Location = new Point(3, 242);
            this.viewAreaGroupBox.Name = "viewAreaGroupBox";
            this.viewAreaGroupBox.Size = new Size(240, 149);
            this.viewAreaGroupBox.TabIndex = 15;
            this.viewAreaGroupBox.TabStop = false;
            this.viewAreaGroupBox.Text = "表示範囲";
            //
            // tableLayoutPanel9
            //
            this.tableLayoutPanel9.ColumnCount = 3;
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 66.66666F));
            this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 52F));
            this.tableLayoutPanel9.Controls.Add(this.label08, 2, 1);
            this.tableLayoutPanel9.Controls.Add(this.label06, 2, 0);
            this.tableLayoutPanel9.Controls.Add(this.AreaYTextBox, 1, 1);
            this.tableLayoutPanel9.Controls.Add(this.label07, 0, 1);
            this.tableLayoutPanel9.Controls.Add(this.AreaXTextBox, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.label05, 0, 0);
            this.tableLayoutPanel9.Location = new Point(13, 73);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 2;
            this.tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel9.Size = new Size(220, 62);
            this.tableLayoutPanel9.TabIndex = 11;
            //
            // label08
            //
            this.label08.Anchor = AnchorStyles.Left;
            this.label08.AutoSize = true;
            this.label08.Location = new Point(171, 39);
            this.label08.Name = "label08";
            this.label08.Size = new Size(25, 15);
            this.label08.TabIndex = 5;
            this.label08.Text = "[m]";
            //
            // label06
            //
            this.label06.Anchor = AnchorStyles.Left;
            this.label06.AutoSize = true;
            this.label06.Location = new Point(171, 8);
            this.label06.Name = "label06";
            this.label06.Size = new Size(25, 15);
            this.label06.TabIndex = 2;
            this.label06.Text = "[m]";
            //
            // AreaYTextBox
            //
            this.AreaYTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.AreaYTextBox.Location = new Point(59, 35);
            this.AreaYTextBox.MaxLength = 31;
            this.AreaYTextBox.Name = "AreaYTextBox";
            this.AreaYTextBox.Size = new Size(106, 23);
            this.AreaYTextBox.TabIndex = 4;
            this.AreaYTextBox.TextAlign = HorizontalAlignment.Right;
            this.AreaYTextBox.Validating += new CancelEventHandler(this.AreaYTextBox_Validating);
            this.AreaYTextBox.Validated += new EventHandler(this.AreaYTextBox_Validated);
            //
            // label07
            //
            this.label07.Anchor = AnchorStyles.Right;
            this.label07.AutoSize = true;
            this.label07.Location = new Point(15, 39);
            this.label07.Name = "label07";
            this.label07.Size = new Size(38, 15);
            this.label07.TabIndex = 3;
            this.label07.Text = "Y座標";
            //
            // AreaXTextBox
            //
            this.AreaXTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.AreaXTextBox.Location = new Point(59, 4);
            this.AreaXTextBox.MaxLength = 31;
            this.AreaXTextBox.Name = "AreaXTextBox";
            this.AreaXTextBox.Size = new Size(106, 23);
            this.AreaXTextBox.TabIndex = 1;
            this.AreaXTextBox.TextAlign = HorizontalAlignment.Right;
            this.AreaXTextBox.Validating += new CancelEventHandler(this.AreaXTextBox_Validating);
            this.AreaXTextBox.Validated += new EventHandler(this.AreaXTextBox_Validated);
            //
            // label05
            //
            this.label05.Anchor = AnchorStyles.Right;
            this.label05.AutoSize = true;
            this.label05.Location = new Point(15, 8);
            this.label05.Name = "label05";
            this.label05.Size = new Size(38, 15);
            this.label05.TabIndex = 0;
            this.label05.Text = "X座標";
            //
            // RightTopAreaRadioButton
            //
            this.RightTopAreaRadioButton.Checked = true;
            this.RightTopAreaRadioButton.Location = new Point(13, 23);
            this.RightTopAreaRadioButton.Margin = new Padding(10, 1, 1, 1);
            this.RightTopAreaRadioButton.Name = "RightTopAreaRadioButton";
            this.RightTopAreaRadioButton.Size = new Size(220, 23);
            this.RightTopAreaRadioButton.TabIndex = 3;
            this.RightTopAreaRadioButton.TabStop = true;
            this.RightTopAreaRadioButton.Text = "画像の右上隅を表示範囲の上限とする";
            this.RightTopAreaRadioButton.UseVisualStyleBackColor = true;
            this.RightTopAreaRadioButton.CheckedChanged += new EventHandler(this.RightTopAreaRadioButton_CheckedChanged);
            //
            // OnMapAreaRadioButton
            //
            this.OnMapAreaRadioButton.AutoSize = true;
            this.OnMapAreaRadioButton.Location = new Point(13, 49);
            this.OnMapAreaRadioButton.Margin = new Padding(10, 2, 1, 2);
            this.OnMapAreaRadioButton.Name = "OnMapAreaRadioButton";
            this.OnMapAreaRadioButton.Size = new Size(147, 19);
            this.OnMapAreaRadioButton.TabIndex = 4;
            this.OnMapAreaRadioButton.Text = "地図上で範囲を設定する";
            this.OnMapAreaRadioButton.UseVisualStyleBackColor = true;
            this.OnMapAreaRadioButton.CheckedChanged += new EventHandler(this.OnMapAreaRadioButton_CheckedChanged);
            //
            // originPointCheckBox
            //
            this.originPointCheckBox.Anchor = AnchorStyles.Left;
            this.originPointCheckBox.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.originPointCheckBox, 5);
            this.originPointCheckBox.Location = new Point(10, 32);
            this.originPointCheckBox.Margin = new Padding(10, 3, 3, 3);
            this.originPointCheckBox.Name = "originPointCheckBox";
            this.originPointCheckBox.Size = new Size(102, 19);
            this.originPointCheckBox.TabIndex = 12;
            this.originPointCheckBox.Text = "原点を設定する";
            this.originPointCheckBox.UseVisualStyleBackColor = true;
            this.originPointCheckBox.CheckedChanged += new EventHandler(this.originPointCheckBox_CheckedChanged);
            //
            // GridDevisionGroupBox
            //
            this.tableLayoutPanel1.SetColumnSpan(this.GridDevisionGroupBox, 5);
            this.GridDevisionGroupBox.Controls.Add(this.tableLayoutPanel2);
            this.GridDevisionGroupBox.Dock = DockStyle.Fill;
            this.GridDevisionGroupBox.Location = new Point(3, 397);
            this.GridDevisionGroupBox.Name = "GridDevisionGroupBox";
            this.GridDevisionGroupBox.Size = new Size(240, 194);
            this.GridDevisionGroupBox.TabIndex = 1;
            this.GridDevisionGroupBox.TabStop = false;
            this.GridDevisionGroupBox.Text = "グリッド分割";
            //
            // tableLayoutPanel2
            //
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.GridReDrawButton, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.gridNumberPanel, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.gridSizePanel, 0, 1);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(3, 19);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new Size(234, 172);
            this.tableLayoutPanel2.TabIndex = 0;
            //
            // GridReDrawButton
            //
            this.GridReDrawButton.Anchor = AnchorStyles.Right;
            this.GridReDrawButton.Location = new Point(103, 143);
            this.GridReDrawButton.Name = "GridReDrawButton";
            this.GridReDrawButton.Size = new Size(128, 26);
            this.GridReDrawButton.TabIndex = 10;
            this.GridReDrawButton.Text = "グリッド表示の更新";
            this.GridReDrawButton.UseVisualStyleBackColor = true;
            this.GridReDrawButton.Click += new EventHandler(this.GridReDrawButton_Click);
            //
            // gridNumberPanel
            //
            this.gridNumberPanel.BorderStyle = BorderStyle.FixedSingle;
            this.gridNumberPanel.Controls.Add(this.GridNumberYTextBox);
            this.gridNumberPanel.Controls.Add(this.gridNumberCheckBox);
            this.gridNumberPanel.Controls.Add(this.GridNumberXTextBox);
            this.gridNumberPanel.Controls.Add(this.label3);
            this.gridNumberPanel.Controls.Add(this.label2);
            this.gridNumberPanel.Dock = DockStyle.Fill;
            this.gridNumberPanel.Location = new Point(3, 3);
            this.gridNumberPanel.Name = "gridNumberPanel";
            this.gridNumberPanel.Size = new Size(228, 64);
            this.gridNumberPanel.TabIndex = 13;
            //
            // GridNumberYTextBox
            //
            this.GridNumberYTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.GridNumberYTextBox.Location = new Point(149, 30);
            this.GridNumberYTextBox.Margin = new Padding(1, 2, 1, 2);
            this.GridNumberYTextBox.Name = "GridNumberYTextBox";
            this.GridNumberYTextBox.Size = new Size(40, 23);
            this.GridNumberYTextBox.TabIndex = 4;
            this.GridNumberYTextBox.TextAlign = HorizontalAlignment.Right;
            this.GridNumberYTextBox.Validating += new CancelEventHandler(this.GridNumberYTextBox_Validating);
            //
            // gridNumberCheckBox
            //
            this.gridNumberCheckBox.AutoSize = true;
            this.gridNumberCheckBox.Location = new Point(6, 6);
            this.gridNumberCheckBox.Name = "gridNumberCheckBox";
            this.gridNumberCheckBox.Size = new Size(105, 19);
            this.gridNumberCheckBox.TabIndex = 0;
            this.gridNumberCheckBox.Text = "グリッド数で分割";
            this.gridNumberCheckBox.UseVisualStyleBackColor = true;
            this.gridNumberCheckBox.CheckedChanged += new EventHandler(this.gridNumberCheckBox_CheckedChanged);
            //
            // GridNumberXTextBox
            //
            this.GridNumberXTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.GridNumberXTextBox.Location = new Point(63, 30);
            this.GridNumberXTextBox.Margin = new Padding(1, 2, 1, 2);
            this.GridNumberXTextBox.Name = "GridNumberXTextBox";
            this.GridNumberXTextBox.Size = new Size(40, 23);
            this.GridNumberXTextBox.TabIndex = 2;
            this.GridNumberXTextBox.TextAlign = HorizontalAlignment.Right;
            this.GridNumberXTextBox.Validating += new CancelEventHandler(this.GridNumberXTextBox_Validating);
            //
            // label3
            //
            this.label3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new Point(105, 33);
            this.label3.Margin = new Padding(1, 0, 1, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(42, 15);
            this.label3.TabIndex = 3;
            this.label3.Text = "× 南北";
            //
            // label2
            //
            this.label2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(29, 33);
            this.label2.Margin = new Padding(1, 0, 1, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(31, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "東西";
            //
            // gridSizePanel
            //
            this.gridSizePanel.BorderStyle = BorderStyle.FixedSingle;
            this.gridSizePanel.Controls.Add(this.label5);
            this.gridSizePanel.Controls.Add(this.gridSizeCheckBox);
            this.gridSizePanel.Controls.Add(this.GridSizeXTextBox);
            this.gridSizePanel.Controls.Add(this.label4);
            this.gridSizePanel.Controls.Add(this.GridSizeYTextBox);
            this.gridSizePanel.Dock = DockStyle.Fill;
            this.gridSizePanel.Location = new Point(3, 73);
            this.gridSizePanel.Name = "gridSizePanel";
            this.gridSizePanel.Size = new Size(228, 64);
            this.gridSizePanel.TabIndex = 14;
            //
            // label5
            //
            this.label5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.Location = new Point(29, 33);
            this.label5.Margin = new Padding(1, 0, 1, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(31, 15);
            this.label5.TabIndex = 5;
            this.label5.Text = "東西";
            //
            // gridSizeCheckBox
            //
            this.gridSizeCheckBox.AutoSize = true;
            this.gridSizeCheckBox.Location = new Point(6, 6);
            this.gridSizeCheckBox.Name = "gridSizeCheckBox";
            this.gridSizeCheckBox.Size = new Size(165, 19);
            this.gridSizeCheckBox.TabIndex = 0;
            this.gridSizeCheckBox.Text = "グリッドのサイズで分割［m］";
            this.gridSizeCheckBox.UseVisualStyleBackColor = true;
            this.gridSizeCheckBox.CheckedChanged += new EventHandler(this.gridSizeCheckBox_CheckedChanged);
            //
            // GridSizeXTextBox
            //
            this.GridSizeXTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.GridSizeXTextBox.Location = new Point(63, 30);
            this.GridSizeXTextBox.Margin = new Padding(1, 2, 1, 2);
            this.GridSizeXTextBox.Name = "GridSizeXTextBox";
            this.GridSizeXTextBox.Size = new Size(40, 23);
            this.GridSizeXTextBox.TabIndex = 6;
            this.GridSizeXTextBox.TextAlign = HorizontalAlignment.Right;
            this.GridSizeXTextBox.Validating += new CancelEventHandler(this.GridSizeXTextBox_Validating);
            //
            // label4
            //
            this.label4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.AutoSize = true;
            this.label4.Location = new Point(105, 33);
            this.label4.Margin = new Padding(1, 0, 1, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(42, 15);
            this.label4.TabIndex = 7;
            this.label4.Text = "× 南北";
            //
            // GridSizeYTextBox
            //
            this.GridSizeYTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.GridSizeYTextBox.Location = new Point(149, 30);
            this.GridSizeYTextBox.Margin = new Padding(1, 2, 1, 2);
            this.GridSizeYTextBox.Name = "GridSizeYTextBox";
            this.GridSizeYTextBox.Size = new Size(40, 23);
            this.GridSizeYTextBox.TabIndex = 8;
            this.GridSizeYTextBox.TextAlign = HorizontalAlignment.Right;
            this.GridSizeYTextBox.Validating += new CancelEventHandler(this.GridSizeYTextBox_Validating);
            //
            // ReferElevationButton
            //
            this.ReferElevationButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.ReferElevationButton.Location = new Point(217, 633);
            this.ReferElevationButton.Name = "ReferElevationButton";
            this.ReferElevationButton.Size = new Size(26, 23);
            this.ReferElevationButton.TabIndex = 18;
            this.ReferElevationButton.Text = "...";
            this.ReferElevationButton.UseVisualStyleBackColor = true;
            this.ReferElevationButton.Click += new EventHandler(this.ReferElevationButton_Click);
            //
            // AltitudeTextBox
            //
            this.AltitudeTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.AltitudeTextBox, 3);
            this.AltitudeTextBox.Location = new Point(58, 633);
            this.AltitudeTextBox.Name = "AltitudeTextBox";
            this.AltitudeTextBox.Size = new Size(153, 23);
            this.AltitudeTextBox.TabIndex = 17;
            //
            // label8
            //
            this.label8.Anchor = AnchorStyles.Left;
            this.label8.AutoSize = true;
            this.label8.Location = new Point(3, 629);
            this.label8.Name = "label8";
            this.label8.Size = new Size(43, 30);
            this.label8.TabIndex = 16;
            this.label8.Text = "標高点ファイル";
            //
            // label9
            //
            this.label9.Anchor = AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label9, 2);
            this.label9.Location = new Point(3, 600);
            this.label9.Name = "label9";
            this.label9.Size = new Size(97, 15);
            this.label9.TabIndex = 19;
            this.label9.Text = "計算点高さ［m］";
            //
            // tableLayoutPanel4
            //
            this.tableLayoutPanel4.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel4, 5);
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.Controls.Add(this.SaveButton, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.CancelButton, 1, 0);
            this.tableLayoutPanel4.Location = new Point(3, 673);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new Size(240, 30);
            this.tableLayoutPanel4.TabIndex = 20;
            //
            // SaveButton
            //
            this.SaveButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.SaveButton.Location = new Point(3, 4);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new Size(114, 22);
            this.SaveButton.TabIndex = 4;
            this.SaveButton.Text = "保存して終了";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new EventHandler(this.SaveButton_Click);
            //
            // CancelButton
            //
            this.CancelButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.CancelButton.Location = new Point(123, 4);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new Size(114, 22);
            this.CancelButton.TabIndex = 5;
            this.CancelButton.Text = "キャンセル";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new EventHandler(this.CancelButton_Click);
            //
            // GridHeightTextBox
            //
            this.GridHeightTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.GridHeightTextBox, 2);
            this.GridHeightTextBox.Location = new Point(111, 597);
            this.GridHeightTextBox.Name = "GridHeightTextBox";
            this.GridHeightTextBox.Size = new Size(100, 23);
            this.GridHeightTextBox.TabIndex = 0;
            this.GridHeightTextBox.TextAlign = HorizontalAlignment.Right;
            this.GridHeightTextBox.Validating += new CancelEventHandler(this.GridHeightTextBox_Validating);
            //
            // GridReceptorNameTextBox
            //
            this.GridReceptorNameTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.SetColumnSpan(this.GridReceptorNameTextBox, 4);
            this.GridReceptorNameTextBox.Location = new Point(58, 3);
            this.GridReceptorNameTextBox.Name = "GridReceptorNameTextBox";
            this.GridReceptorNameTextBox.Size = new Size(185, 23);
            this.GridReceptorNameTextBox.TabIndex = 21;
            //
            // OptionalTab
            //
            this.OptionalTab.Controls.Add(this.tableLayoutPanel3);
            this.OptionalTab.Location = new Point(4, 24);
            this.OptionalTab.Name = "OptionalTab";
            this.OptionalTab.Padding = new Padding(3);
            this.OptionalTab.Size = new Size(252, 712);
            this.OptionalTab.TabIndex = 1;
            this.OptionalTab.Text = "任意計算点";
            this.OptionalTab.UseVisualStyleBackColor = true;
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 55F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel3.Controls.Add(this.OptionSaveButton, 1, 3);
            this.tableLayoutPanel3.Controls.Add(this.OptionCancelButton, 2, 3);
            this.tableLayoutPanel3.Controls.Add(this.OptionHeightTextBox, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.label11, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.OptionReceptorNameTextBox, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.ReceptorDataGridView, 0, 2);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(3, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 36F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new Size(246, 706);
            this.tableLayoutPanel3.TabIndex = 0;
            //
            // OptionSaveButton
            //
            this.OptionSaveButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.OptionSaveButton.Location = new Point(58, 674);
            this.OptionSaveButton.Name = "OptionSaveButton";
            this.OptionSaveButton.Size = new Size(89, 28);
            this.OptionSaveButton.TabIndex = 0;
            this.OptionSaveButton.Text = "保存して終了";
            this.OptionSaveButton.UseVisualStyleBackColor = true;
            this.OptionSaveButton.Click += new EventHandler(this.OptionSaveButton_Click);
            //
            // OptionCancelButton
            //
            this.OptionCancelButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.OptionCancelButton.Location = new Point(153, 674);
            this.OptionCancelButton.Name = "OptionCancelButton";
            this.OptionCancelButton.Size = new Size(90, 28);
            this.OptionCancelButton.TabIndex = 1;
            this.OptionCancelButton.Text = "キャンセル";
            this.OptionCancelButton.UseVisualStyleBackColor = true;
            this.OptionCancelButton.Click += new EventHandler(this.OptionCancelButton_Click);
            //
            // OptionHeightTextBox
            //
            this.OptionHeightTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.OptionHeightTextBox.Location = new Point(153, 31);
            this.OptionHeightTextBox.Name = "OptionHeightTextBox";
            this.OptionHeightTextBox.Size = new Size(90, 23);
            this.OptionHeightTextBox.TabIndex = 0;
            this.OptionHeightTextBox.TextAlign = HorizontalAlignment.Right;
            this.OptionHeightTextBox.Validating += new CancelEventHandler(this.OptionHeightTextBox_Validating);
            //
            // label11
            //
            this.label11.Anchor = AnchorStyles.Left;
            this.label11.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.label11, 2);
            this.label11.Location = new Point(3, 34);
            this.label11.Name = "label11";
            this.label11.Size = new Size(97, 15);
            this.label11.TabIndex = 6;
            this.label11.Text = "計算点高さ［m］";
            //
            // label10
            //
            this.label10.Anchor = AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Location = new Point(3, 6);
            this.label10.Name = "label10";
            this.label10.Size = new Size(43, 15);
            this.label10.TabIndex = 5;
            this.label10.Text = "管理名";
            //
            // OptionReceptorNameTextBox
            //
            this.OptionReceptorNameTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel3.SetColumnSpan(this.OptionReceptorNameTextBox, 2);
            this.OptionReceptorNameTextBox.Location = new Point(58, 3);
            this.OptionReceptorNameTextBox.Name = "OptionReceptorNameTextBox";
            this.OptionReceptorNameTextBox.Size = new Size(185, 23);
            this.OptionReceptorNameTextBox.TabIndex = 0;
            this.OptionReceptorNameTextBox.Validating += new CancelEventHandler(this.OptionReceptorNameTextBox_Validating);
            //
            // ReceptorDataGridView
            //
            this.ReceptorDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel3.SetColumnSpan(this.ReceptorDataGridView, 3);
            this.ReceptorDataGridView.Dock = DockStyle.Fill;
            this.ReceptorDataGridView.Location = new Point(3, 59);
            this.ReceptorDataGridView.Name = "ReceptorDataGridView";
            this.ReceptorDataGridView.RowTemplate.Height = 21;
            this.ReceptorDataGridView.Size = new Size(240, 608);
            this.ReceptorDataGridView.TabIndex = 4;
            this.ReceptorDataGridView.CellContentClick += new DataGridViewCellEventHandler(this.ReceptorDataGridView_CellContentClick);
            //
            // panel1
            //
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.ReceptorTabControl);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(260, 740);
            this.panel1.TabIndex = 1;
            //
            // Receptor
            //
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Font = new Font("Yu Gothic UI", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.MinimumSize = new Size(260, 0);
            this.Name = "Receptor";
            this.Size = new Size(260, 740);
            this.ReceptorTabControl.ResumeLayout(false);
            this.GridTab.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.originPointGroupBox.ResumeLayout(false);
            this.originPointGroupBox.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.viewAreaGroupBox.ResumeLayout(false);
            this.viewAreaGroupBox.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.GridDevisionGroupBox.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.gridNumberPanel.ResumeLayout(false);
            this.gridNumberPanel.PerformLayout();
            this.gridSizePanel.ResumeLayout(false);
            this.gridSizePanel.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.OptionalTab.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((ISupportInitialize)(this.ReceptorDataGridView)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
