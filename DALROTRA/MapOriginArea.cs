/*
 * Edits a map's origin and its view-area upper-right corner, each kept both as meters and as image
 * pixels. Initialize loads both points from ProjectInfo and sets the check boxes, radio buttons
 * and text boxes; a guard flag keeps the corner radio handlers from overwriting the loaded values
 * meanwhile. Afterwards, radio choices and validated text edits go through the
 * OriginX/OriginY/AreaX/AreaY setters, which update the meter values and the *Tmp pixel fields,
 * while the committed pixel fields keep their loaded values. The host learns of changes through
 * three events, and the finish button writes origin and size back to ProjectInfo and closes the
 * form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DALROTRA {

    /// <summary>
    /// 原点と表示範囲
    /// </summary>
    public partial class MapOriginArea : UserControl {
        /// <summary>
        /// 原点と表示範囲の指定の変更通知用
        /// </summary>
        public event EventHandler OriginOrAreaChecked;
        /// <summary>
        /// 原点と表示範囲の地図上での指定の変更通知用
        /// </summary>
        public event EventHandler OnMapChecked;
        /// <summary>
        /// 座標の変更通知用
        /// </summary>
        public event EventHandler UpdateCoordinate;
        /// <summary>
        /// 初期化中
        /// </summary>
        private bool initializing;

        /// <summary>
        /// 原点の描画座標
        /// </summary>
        public Point pixelOrigin;
        /// <summary>
        /// 原点の描画座標（編集中）
        /// </summary>
        public Point pixelOriginTmp;
        /// <summary>
        /// 原点の地理座標
        /// </summary>
        public PointD meterOrigin;

        /// <summary>
        /// 表示エリアの右上座標
        /// </summary>
        public Point pixcelClipArea;
        /// <summary>
        /// 表示エリアの右上座標（編集中）
        /// </summary>
        public Point pixcelClipAreaTmp;
        /// <summary>
        /// 表示エリアの右上の地理座標
        /// </summary>
        public PointD meterClipArea;

        /// <summary>
        /// 座標値の変換用
        /// </summary>
        private double _dvl;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MapOriginArea() {
            InitializeComponent();
            // The font family comes from the stored system-font setting at a fixed 9 points; this
            // runs after InitializeComponent so it replaces the font the designer assigned.
            Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9);
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mode"></param>
        public void Initialize(string mode = "E") {
            // While true, the two image-corner radio handlers return at once, so selecting a radio
            // button below does not reset the loaded coordinates to the image corners or raise
            // UpdateCoordinate.
            initializing = true;
            meterOrigin = new PointD(ProjectInfo.X, ProjectInfo.Y);
            // Pixel coordinates depend on the current map height as well as the scale, so the
            // pixel value is recomputed here rather than stored.
            pixelOrigin = ConvertPixelMeter.ConvertMeterToPixel(meterOrigin, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);

            // Mode "N" places the area corner at the image's top-right pixel (MapWidth, 0),
            // converts it to meters and back to pixels. Any other mode, including the default "E",
            // uses the stored extent: X = 10 and Width = 90 give a corner X of 100.
            if (mode == "N") {
                Point point = new Point(ProjectInfo.MapWidth, 0);
                meterClipArea = ConvertPixelMeter.ConvertPixelToMeter(point, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
                pixcelClipArea = ConvertPixelMeter.ConvertMeterToPixel(meterClipArea, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);

            }
            else {
                meterClipArea = new PointD(ProjectInfo.X + ProjectInfo.Width, ProjectInfo.Y + ProjectInfo.Height);
                pixcelClipArea = ConvertPixelMeter.ConvertMeterToPixel(meterClipArea, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
            }

            // The Tmp copies start equal to the committed points; the coordinate setters only ever
            // change the Tmp copies.
            pixelOriginTmp = pixelOrigin;
            pixcelClipAreaTmp = pixcelClipArea;

            OriginChecked = true;
            OriginXTextBox.Text = meterOrigin.X.ToString("F2");
            OriginYTextBox.Text = meterOrigin.Y.ToString("F2");
            // MapOrigin compares the committed pixel origin with the image's bottom-left (0,
            // CurrentMapHeight). When they differ, selecting the on-map button runs its handler,
            // which has no initializing guard, so OnMapChecked is raised during initialization.
            if (!MapOrigin) {
                OnMapOriginRadioButton.Checked = true;
            }
            else {
                LeftBottomOriginRadioButton.Checked = true;
                OriginGroupBox.Enabled = false;
            }

            // Both section check boxes are set to true through the properties here, not through
            // the click handlers that keep them exclusive.
            AreaChecked = true;
            AreaXTextBox.Text = meterClipArea.X.ToString("F2");
            AreaYTextBox.Text = meterClipArea.Y.ToString("F2");
            // Same choice as for the origin, using MapArea to test whether the corner sits at the
            // image's top-right.
            if (!MapArea) {
                OnMapAreaRadioButton.Checked = true;
            }
            else {
                RightTopAreaRadioButton.Checked = true;
                AreaGroupBox.Enabled = false;
            }

            // Whatever radio button was chosen for the area, initialization ends with the origin
            // section checked and the area text boxes disabled.
            OriginChecked = true;
            AreaGroupBox.Enabled = false;

            initializing = false;
        }

        /// <summary>
        /// 「原点を設定する」のチェック状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OriginPointGroupBox_CheckBoxClicked(object sender, EventArgs e) {
            // The two section check boxes are kept exclusive: clicking one sets the other to the
            // opposite state. The enabled states are then recomputed before the host is told, so
            // the host sees the final state.
            ViewAreaGroupBox.Checked = !OriginPointGroupBox.Checked;
            SetGroupBoxStatus();
            OriginOrAreaChecked?.Invoke(this, e);
        }
        /// <summary>
        /// 「表示範囲を設定する」のチェック状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewAreaGroupBox_CheckBoxClicked(object sender, EventArgs e) {
            // Mirror of the origin handler, with the roles of the two check boxes swapped.
            OriginPointGroupBox.Checked = !ViewAreaGroupBox.Checked;
            SetGroupBoxStatus();
            OriginOrAreaChecked?.Invoke(this, e);
        }
        /// <summary>
        /// グループボックスの入力可否状態を設定する
        /// </summary>
        private void SetGroupBoxStatus() {
            // A text-box group is enabled only when its section is checked and its on-map option
            // is chosen. For example, a checked origin section with the bottom-left option still
            // leaves the origin fields disabled.
            OriginGroupBox.Enabled = OriginPointGroupBox.Checked && OnMapOriginRadioButton.Checked;
            AreaGroupBox.Enabled = ViewAreaGroupBox.Checked && OnMapAreaRadioButton.Checked;
        }

        /// <summary>
        /// ラジオボタン[画像の左下隅を原点とする]チェック状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LeftBottomOriginRadioButton_CheckedChanged(object sender, EventArgs e) {
            if (initializing) return;
            OriginGroupBox.Enabled = false;
            // Bottom-left pixel: x is 0 and y is the map height, because pixel y counts down from
            // the top. The OriginX/OriginY setters then put the meter origin at (0, 0), recompute
            // both Tmp pixel components and rewrite the text boxes.
            pixelOriginTmp = new Point(0, ProjectInfo.CurrentMapHeight);
            OriginX = 0;
            OriginY = 0;
            UpdateCoordinate?.Invoke(this, e);
        }
        /// <summary>
        /// ラジオボタン[地図上で原点を設定する]チェック状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMapOriginRadioButton_CheckedChanged(object sender, EventArgs e) {
            // Has no initializing guard, so selecting this button in Initialize also enables the
            // fields and raises OnMapChecked.
            OriginGroupBox.Enabled = true;
            OnMapChecked?.Invoke(this, e);
        }
        /// <summary>
        /// ラジオボタン[画像の右上隅を表示範囲の上限とする]チェック状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RightTopAreaRadioButton_CheckedChanged(object sender, EventArgs e) {
            if (initializing) return;
            AreaGroupBox.Enabled = false;
            // The image's top-right pixel converted to meters gives the largest allowed area
            // corner; the setters store it, update the Tmp pixel and show it with two decimals.
            pixcelClipAreaTmp = new Point(ProjectInfo.MapWidth, 0);
            var meterPointD = ConvertPixelMeter.ConvertPixelToMeter(pixcelClipAreaTmp, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
            AreaX = meterPointD.X;
            AreaY = meterPointD.Y;
            UpdateCoordinate?.Invoke(this, e);
        }
        /// <summary>
        /// ラジオボタン[地図上で表示範囲を設定する]チェック状態変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMapAreaRadioButton_CheckedChanged(object sender, EventArgs e) {
            AreaGroupBox.Enabled = true;
            OnMapChecked?.Invoke(this, e);
        }

        #region 現在の設定値の確認プロパティ
        /// <summary>
        /// 「原点を設定する」にチェックが入っているか取得とチェック状態を変更
        /// </summary>
        public bool OriginChecked {
            // Only forwards to the group box's check box.
            get { return OriginPointGroupBox.Checked; }
            set { OriginPointGroupBox.Checked = value; }
        }

        /// <summary>
        /// 「表示範囲を設定する」が設定されているかを取得とチェック状態を変更
        /// </summary>
        public bool AreaChecked {
            get { return ViewAreaGroupBox.Checked; }
            set { ViewAreaGroupBox.Checked = value; }
        }

        /// <summary>
        /// 原点が画像の左下になっているかを返す
        /// </summary>
        public bool MapOrigin => pixelOrigin.Equals(new Point(0, ProjectInfo.CurrentMapHeight));

        /// <summary>
        /// 表示エリアが画像の右上になっているかを返す
        /// </summary>
        public bool MapArea => pixcelClipArea.Equals(new Point(ProjectInfo.MapWidth, 0));

        /// <summary>
        /// 「地図上で原点を設定する」が選択されているかを返す
        /// </summary>
        public bool OnMapOriginChecked => OnMapOriginRadioButton.Checked;

        /// <summary>
        /// 「地図上で範囲を設定する」が選択されているかを返す
        /// </summary>
        public bool OnMapAreaChecd => OnMapAreaRadioButton.Checked;
        #endregion

        /// <summary>
        /// originGroupBoxを設定している
        /// </summary>
        public void SetOriginGroupBox() {
            // Origin fields are editable when the origin section is checked and the committed
            // origin is not the image's bottom-left.
            OriginGroupBox.Enabled = OriginChecked && !MapOrigin;
        }

        /// <summary>
        /// areaGroupBoxを設定している
        /// </summary>
        public void SetAreaGroupBox() {
            // The area fields are enabled from !OriginChecked rather than AreaChecked, so this
            // relies on the click handlers keeping the two sections exclusive.
            AreaGroupBox.Enabled = !OriginChecked && !MapArea;
        }

        #region 原点と表示範囲座標のセット・ゲットをしているプロパティ
        /// <summary>
        /// 原点の座標X
        /// </summary>
        public double OriginX {
            // Formats the meter value as text and parses it back into the shared _dvl scratch
            // field; if the parse fails, the getter returns 0.
            get { return double.TryParse(meterOrigin.X.ToString(), out _dvl) ? _dvl : 0; }
            set {
                // Only this axis of the converted point is used, so the zero placed on the other
                // axis has no effect. The committed pixelOrigin is not touched, and the text box
                // shows two decimals (12.345 becomes "12.35") while meterOrigin keeps the full
                // value.
                var meter = new PointD(value, 0);
                Point point = ConvertPixelMeter.ConvertMeterToPixel(meter, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
                pixelOriginTmp.X = point.X;
                meterOrigin.X = value;
                OriginXTextBox.Text = value.ToString("F2");
            }
        }

        /// <summary>
        /// 原点の座標Y
        /// </summary>
        public double OriginY {
            get { return double.TryParse(meterOrigin.Y.ToString(), out _dvl) ? _dvl : 0; }
            set {
                // Only the Y pixel is taken; it depends on CurrentMapHeight because meter Y grows
                // upward while pixel Y grows downward.
                var meter = new PointD(0, value);
                Point point = ConvertPixelMeter.ConvertMeterToPixel(meter, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
                pixelOriginTmp.Y = point.Y;
                meterOrigin.Y = value;
                OriginYTextBox.Text = value.ToString("F2");
            }
        }

        /// <summary>
        /// 表示範囲の座標X
        /// </summary>
        public double AreaX {
            get { return double.TryParse(meterClipArea.X.ToString(), out _dvl) ? _dvl : 0; }
            set {
                // Same pattern as OriginX, applied to the area corner's X.
                var meter = new PointD(value, 0);
                Point point = ConvertPixelMeter.ConvertMeterToPixel(meter, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
                pixcelClipAreaTmp.X = point.X;
                meterClipArea.X = value;
                AreaXTextBox.Text = value.ToString("F2");
            }
        }

        /// <summary>
        /// 表示範囲の座標Y
        /// </summary>
        public double AreaY {
            get { return double.TryParse(meterClipArea.Y.ToString(), out _dvl) ? _dvl : 0; }
            set {
                // Same pattern as OriginY, applied to the area corner's Y.
                var meter = new PointD(0, value);
                Point point = ConvertPixelMeter.ConvertMeterToPixel(meter, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
                pixcelClipAreaTmp.Y = point.Y;
                meterClipArea.Y = value;
                AreaYTextBox.Text = value.ToString("F2");
            }
        }
        #endregion

        #region 入力フィールドの妥当性チェック
        /// <summary>
        /// originXTextBoxの妥当性チェック
        /// Validatingイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OriginXTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Checks run in order: number format, not beyond the area corner, not negative. Each
            // failure restores the last accepted value and returns without setting e.Cancel, so
            // focus still leaves the box and Validated raises UpdateCoordinate. With AreaX = 100,
            // the value 150 is rejected, -5 is rejected by the third check, and 100 is accepted.
            string originX = OriginXTextBox.Text.Trim();
            if (!double.TryParse(originX, out double originXd)) {
                MessageBox.Show($"原点座標Xの書式が不正です［{originX}］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginXTextBox.Text = OriginX.ToString("F2");
                return;
            }
            if (AreaX < originXd) {
                MessageBox.Show($"原点の座標は表示画面の座標より左下になければなりません［{AreaX.ToString("F2")}未満］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginXTextBox.Text = OriginX.ToString("F2");
                return;
            }
            if (originXd < 0) {
                MessageBox.Show($"原点座標が地図内に設定する必要があります［0以上］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginXTextBox.Text = OriginX.ToString("F2");
                return;
            }
            OriginX = originXd;
        }

        /// <summary>
        /// originYTextBoxの妥当性チェック
        /// Validatingイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OriginYTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Same three checks as for origin X, using AreaY as the upper bound; a value equal to
            // AreaY is accepted.
            string originY = OriginYTextBox.Text.Trim();
            if (!double.TryParse(originY, out double originYd)) {
                MessageBox.Show($"原点座標Yの書式が不正です［{originY}］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginYTextBox.Text = OriginY.ToString("F2");
                return;
            }
            if (AreaY < originYd) {
                MessageBox.Show($"原点の座標は表示画面の座標より左下になければなりません［{AreaY.ToString("F2")}未満］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginYTextBox.Text = OriginY.ToString("F2");
                return;
            }
            if (originYd < 0) {
                MessageBox.Show($"原点座標が地図内に設定する必要があります［0以上］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                OriginYTextBox.Text = OriginY.ToString("F2");
                return;
            }
            OriginY = originYd;
        }

        /// <summary>
        /// areaXTextBoxの妥当性チェック
        /// Validatingイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AreaXTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // The area corner X must lie between OriginX and the map's right edge in meters, both
            // limits included. With origin 10 and edge 200, 5 and 250 are rejected and 200 is
            // accepted.
            string areaX = AreaXTextBox.Text.Trim();
            if (!double.TryParse(areaX, out double areaXd)) {
                MessageBox.Show($"表示範囲Xの書式が不正です［{areaX}］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaXTextBox.Text = AreaX.ToString("F2");
                return;
            }
            // Converting the top-right pixel gives the map extent in meters. It is computed before
            // the checks but used only in the last one.
            var meterMapSize = ConvertPixelMeter.ConvertPixelToMeter(new Point(ProjectInfo.MapWidth, 0), ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
            if (areaXd < OriginX) {
                MessageBox.Show($"原点の座標は表示画面の座標より左下になければなりません［{OriginX.ToString("F2")}以上］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaXTextBox.Text = AreaX.ToString("F2");
                return;
            }
            if (meterMapSize.X < areaXd) {
                MessageBox.Show($"表示エリアは地図内に設定する必要があります［{meterMapSize.X.ToString("F2")}以下］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaXTextBox.Text = AreaX.ToString("F2");
                return;
            }
            AreaX = areaXd;
        }

        /// <summary>
        /// areaYTextBoxの妥当性チェック
        /// Validatingイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AreaYTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // Mirror of the X check: the value must be at least OriginY and no more than the map's
            // top edge in meters from the converted top-right pixel.
            string areaY = AreaYTextBox.Text.Trim();
            if (!double.TryParse(areaY, out double areaYd)) {
                MessageBox.Show($"表示範囲Yの書式が不正です［{areaY}］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaYTextBox.Text = AreaY.ToString("F2");
                return;
            }
            var meterMapSize = ConvertPixelMeter.ConvertPixelToMeter(new Point(ProjectInfo.MapWidth, 0), ProjectInfo.CurrentMapHeight, ProjectInfo.Scale);
            if (areaYd < OriginY) {
                MessageBox.Show($"原点の座標は表示画面の座標より左下になければなりません［{OriginY.ToString("F2")}以上］。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaYTextBox.Text = AreaY.ToString("F2");
                return;
            }
            if (meterMapSize.Y < areaYd) {
                MessageBox.Show($"表示エリアは地図内に設定する必要があります［{meterMapSize.Y.ToString("F2")}以下］", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                AreaYTextBox.Text = AreaY.ToString("F2");
                return;
            }
            AreaY = areaYd;
        }
        #endregion

        #region フィールドの妥当性が正常だった場合の処理
        /// <summary>
        /// originXTextBoxの妥当性OKのときの処理
        /// Validatedイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OriginXTextBox_Validated(object sender, EventArgs e) {
            // Validated also follows a rejected entry, because no Validating handler cancels, so
            // the host is notified every time focus leaves this box.
            UpdateCoordinate?.Invoke(this, e);
        }

        /// <summary>
        /// originYTextBoxの妥当性OKのときの処理
        /// Validatedイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OriginYTextBox_Validated(object sender, EventArgs e) {
            // Same notification as the origin X box.
            UpdateCoordinate?.Invoke(this, e);
        }
        /// <summary>
        /// areaXTextBoxの妥当性OKのときの処理
        /// Validatedイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AreaXTextBox_Validated(object sender, EventArgs e) {
            // Same notification for the area X box.
            UpdateCoordinate?.Invoke(this, e);
        }
        /// <summary>
        /// areaYTextBoxの妥当性OKのときの処理
        /// Validatedイベントに設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AreaYTextBox_Validated(object sender, EventArgs e) {
            // Same notification for the area Y box.
            UpdateCoordinate?.Invoke(this, e);
        }
        #endregion

        /// <summary>
        /// 保存して終了ボタンをクリックする
        /// </summary>
        public void ClickSaveButton() {
            // Lets the host trigger the same save-and-close path as a user click on the finish
            // button.
            FinishButton.PerformClick();
        }

        /// <summary>
        /// 保存して終了ボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FinishButton_Click(object sender, EventArgs e) {
            ProjectInfo.Width = Convert.ToDouble(AreaXTextBox.Text) - Convert.ToDouble(OriginXTextBox.Text);
            ProjectInfo.Height = Convert.ToDouble(AreaYTextBox.Text) - Convert.ToDouble(OriginYTextBox.Text);
            ProjectInfo.X = meterOrigin.X;
            ProjectInfo.Y = meterOrigin.Y;
            // The project is updated before the form closes, so a failure here leaves the form
            // open.
            ProjectInfo.UpdateProjectData();
            FindForm().Close();
        }

        /// <summary>
        /// 戻るボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackToScaleButton_Click(object sender, EventArgs e) {
            // Closes the hosting form without writing to ProjectInfo, so coordinate edits held in
            // this control go no further.
            FindForm().Close();
        }

    }
}
