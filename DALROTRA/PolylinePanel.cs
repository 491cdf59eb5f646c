/*
 * Base panel for shapes given as a list of vertices on the map. It keeps pixel vertices at 100%
 * zoom and their metre equivalents as two lists, matched by the text in the coordinate box.
 * ConvertCoordinate goes from pixels to metres and text, while a validated edit of the box parses
 * metres, rebuilds the pixels and raises ValidCoordinate. Subclasses supply the save behind
 * FinishButton and use the escape and restore pair around picking on the map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 頂点の列を地図上で指定する設定パネル（建屋・敷地境界、線源）の共通部分
    /// </summary>
    public class PolylinePanel : UserControl
    {
        /// <summary>
        /// 頂点の座標（100％のピクセル座標）
        /// </summary>
        public List<Point> pixcelCoordinate = new List<Point>();

        /// <summary>
        /// 新規登録かどうか
        /// </summary>
        public bool isNew;

        /// <summary>
        /// 手入力した座標が正しかったときのイベント
        /// </summary>
        public event EventHandler ValidCoordinate;

        protected List<PointD> meterCoordinate = new List<PointD>();
        protected readonly TextBox CoordinateTextBox = new TextBox();
        protected readonly Button FinishButton = new Button();

        /// <summary>
        /// 座標を退避する
        /// </summary>
        protected void EscapeCoordinate()
        {
            MapMakeComponent.EscapeCoordinate(pixcelCoordinate, meterCoordinate);
        }

        /// <summary>
        /// 退避した座標に戻す
        /// </summary>
        protected void RestorCoordinate()
        {
            // The lists are passed by reference so the helper can replace them, and the text it
            // returns refills the box.
            CoordinateTextBox.Text = MapMakeComponent.RestorCoordinate(ref pixcelCoordinate, ref meterCoordinate);
        }

        /// <summary>
        /// 座標を消去する
        /// </summary>
        public void ClearCoordinate()
        {
            pixcelCoordinate.Clear();
            meterCoordinate.Clear();
            CoordinateTextBox.Text = "";
        }

        /// <summary>
        /// ピクセル座標をメートル座標に変換して表示する
        /// </summary>
        public void ConvertCoordinate()
        {
            // The metre list is rebuilt from the pixel list, so metres typed earlier are
            // overwritten by the pixel positions.
            meterCoordinate = MapPanelHelper.ToMeter(pixcelCoordinate);
            CoordinateTextBox.Text = MapPanelHelper.ToText(meterCoordinate);
        }

        /// <summary>
        /// 入力欄の有効／無効（地図上で頂点を指定している間は無効）
        /// </summary>
        public void SetToolsProperties(bool enabled)
        {
            foreach (Control c in Controls) c.Enabled = enabled;
        }

        /// <summary>
        /// 保存して終了ボタンをクリックする
        /// </summary>
        public void ClickSaveButton()
        {
            FinishButton.PerformClick();
        }

        protected void SetPixelFromMeter(List<PointD> meters)
        {
            meterCoordinate = meters;
            pixcelCoordinate = MapPanelHelper.ToPixel(meters);
            CoordinateTextBox.Text = MapPanelHelper.ToText(meters);
        }

        /// <summary>
        /// 手入力した座標の反映
        /// </summary>
        protected void CoordinateTextBox_Validated(object sender, EventArgs e)
        {
            List<PointD> meters = MapPanelHelper.ParseText(CoordinateTextBox);
            // Text that does not parse leaves both lists unchanged, and no event is raised.
            if (meters == null) return;
            SetPixelFromMeter(meters);
            ValidCoordinate?.Invoke(this, e);
        }
    }
}
