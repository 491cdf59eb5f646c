/*
 * Lets the user set the map's metres-per-pixel ratio in one of two ways: from a line dragged on
 * the map plus its real length, or from DPI and map scale. The constructor stacks the inputs and
 * fills them from ProjectInfo. The line array and flags are public, so the map view can record the
 * drag. On save, the ratio and mode flag are written to ProjectInfo, along with DPI and scale in
 * DPI mode. UpdateProjectData is then called and the hosting window closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 距離と単位面積の設定（地図上の距離、またはDPIと縮尺からメートル／ピクセルの比を求める）
    /// </summary>
    public class MapScale : UserControl
    {
        /// <summary>
        /// 地図上に引いた線（100％のピクセル座標、未設定は(-1,-1)）
        /// </summary>
        public Point[] line = new Point[2] { new Point(-1, -1), new Point(-1, -1) };
        public bool blMouseDown = false;
        public bool blMouseMoving = false;
        /// <summary>
        /// Must be true before distance mode can save.
        /// </summary>
        public bool blHasLine = false;

        private readonly RadioButton DistanceRadioButton = new RadioButton();
        private readonly RadioButton DpiRadioButton = new RadioButton();
        private readonly TextBox DistanceTextBox = new TextBox();
        private readonly TextBox DpiTextBox = new TextBox();
        private readonly TextBox MapScaleTextBox = new TextBox();
        private readonly Label ScaleLabel = new Label();
        private readonly Button FinishButton = new Button();

        /// <summary>
        /// 距離の測定中かどうか
        /// </summary>
        public bool distanceMode
        {
            get { return DistanceRadioButton.Checked; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="mapPath">地図画像のファイル</param>
        public MapScale(string mapPath)
        {
            int y = 10;
            AddLabel("地図：" + Path.GetFileName(mapPath), ref y);
            DistanceRadioButton.Text = "地図上の距離で設定する";
            AddControl(DistanceRadioButton, ref y);
            AddLabel("地図上で2点間をドラッグし、実際の距離を入力してください。", ref y);
            AddLabel("距離（ｍ）", ref y);
            AddControl(DistanceTextBox, ref y);
            DpiRadioButton.Text = "DPIと縮尺で設定する";
            AddControl(DpiRadioButton, ref y);
            AddLabel("DPI", ref y);
            AddControl(DpiTextBox, ref y);
            AddLabel("縮尺　1／", ref y);
            AddControl(MapScaleTextBox, ref y);
            AddControl(ScaleLabel, ref y);
            FinishButton.Text = "保存して終了";
            AddControl(FinishButton, ref y);
            FinishButton.Click += new EventHandler(FinishButton_Click);

            // ScaleFlag true means DPI mode, so exactly one radio button starts checked.
            DistanceRadioButton.Checked = !ProjectInfo.ScaleFlag;
            DpiRadioButton.Checked = ProjectInfo.ScaleFlag;
            // Zero or negative stored values leave these boxes empty instead of showing 0.
            if (0 < ProjectInfo.Dpi) DpiTextBox.Text = ProjectInfo.Dpi.ToString();
            if (0 < ProjectInfo.MapScale) MapScaleTextBox.Text = ProjectInfo.MapScale.ToString();
            ScaleLabel.Text = string.Format("現在の比：{0} ｍ／ピクセル", ProjectInfo.Scale);
        }

        private void AddLabel(string text, ref int y)
        {
            // AutoSize is off so the fixed 230 px width set in AddControl applies to the label.
            AddControl(new Label() { Text = text, AutoSize = false }, ref y);
        }

        private void AddControl(Control c, ref int y)
        {
            c.Location = new Point(10, y);
            c.Width = 230;
            Controls.Add(c);
            // Rows sit 4 px apart; after each call y points just below the control added.
            y += c.Height + 4;
        }

        /// <summary>
        /// 保存して終了：メートル／ピクセルの比を求めてプロジェクトに保存する
        /// </summary>
        private void FinishButton_Click(object sender, EventArgs e)
        {
            double scale;
            if (distanceMode)
            {
                string message = CheckValues.CheckInputValue(DistanceTextBox.Text, "距離");
                if (message.Length == 0) message = CheckValues.CheckMinValue(DistanceTextBox.Text.Trim(), "距離", ValueType.DOUBLE, 0);
                CheckValues.ShowTextBoxValidatedResult(DistanceTextBox, message);
                // An empty message means the value passed both checks; otherwise the box shows the
                // message and saving stops.
                if (message.Length != 0) return;
                if (!blHasLine)
                {
                    MessageBoxComment.ErrorMessage("地図上で距離を測る2点間をドラッグしてください。");
                    return;
                }
                // Length of the dragged line in 100% pixels, so the ratio does not depend on the
                // current zoom. Example: (100,200) to (400,600) gives 500 px, and 250 m then
                // yields 0.5 m per pixel.
                double pixel = Math.Sqrt(Math.Pow(line[1].X - line[0].X, 2) + Math.Pow(line[1].Y - line[0].Y, 2));
                scale = Convert.ToDouble(DistanceTextBox.Text.Trim()) / pixel;
            }
            else
            {
                // Validates DPI, then scale, stopping at the first invalid box before anything is
                // stored.
                foreach (TextBox tb in new[] { DpiTextBox, MapScaleTextBox })
                {
                    string name = tb == DpiTextBox ? "DPI" : "縮尺";
                    string message = CheckValues.CheckInputValue(tb.Text, name);
                    if (message.Length == 0) message = CheckValues.CheckMinValue(tb.Text.Trim(), name, ValueType.INT32, 0);
                    CheckValues.ShowTextBoxValidatedResult(tb, message);
                    if (message.Length != 0) return;
                }
                // Stored before the ratio is computed, which reads them back from ProjectInfo.
                // Example: DPI 200 and scale 25000 give 0.0254 / 200 × 25000 = 3.175 m per pixel.
                ProjectInfo.Dpi = Convert.ToInt32(DpiTextBox.Text.Trim());
                ProjectInfo.MapScale = Convert.ToInt32(MapScaleTextBox.Text.Trim());
                // 1ピクセル = 1/DPI インチ（0.0254ｍ）を縮尺分の実距離にする
                scale = 0.0254 / ProjectInfo.Dpi * ProjectInfo.MapScale;
            }
            // Distance mode leaves the stored DPI and scale untouched and replaces only the ratio
            // and the flag.
            ProjectInfo.ScaleFlag = !distanceMode;
            ProjectInfo.Scale = scale;
            ProjectInfo.UpdateProjectData();
            // Closes whichever form hosts this control, such as a window created by
            // MainForm.ShowPanel.
            FindForm().Close();
        }
    }
}
