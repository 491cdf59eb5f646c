/*
 * Displays a map with two overlay layers and an optional grid, all flattened into one bitmap at
 * the current zoom. Only PictureBox3 sits in the scrolling panel. PictureBox1 holds the map and
 * its scaled size, PictureBox2 holds the point layer, and layer3 the editing layer. Every image
 * setter, zoom change and grid change calls Compose, which discards the previous bitmap and
 * redraws all layers stretched to PictureBox3's size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 地図表示用のピクチャーボックス（3枚のレイヤーを重ね、拡大縮小とグリッド表示を行う）
    /// </summary>
    public class MapScalePicBox : UserControl
    {
        /// <summary>
        /// レイヤー1（地図）
        /// </summary>
        public PictureBox PictureBox1 = new PictureBox();

        /// <summary>
        /// レイヤー2（計算点）
        /// </summary>
        public PictureBox PictureBox2 = new PictureBox();

        /// <summary>
        /// レイヤー3（編集中の図形、マウス操作を受ける最上位のレイヤー）
        /// </summary>
        public PictureBox PictureBox3 = new PictureBox();

        /// <summary>
        /// 現在の表示倍率（％）
        /// </summary>
        public int intCurrentScalePercent = 100;

        private readonly Panel panel = new Panel();
        private Image picture1;
        private Image layer3;
        /// <summary>
        /// Metres per pixel and grid spacing in metres; a gridLength of 0 or a non-positive
        /// gridScale draws no grid.
        /// </summary>
        private double gridScale;
        private int gridLength;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MapScalePicBox()
        {
            panel.Dock = DockStyle.Fill;
            panel.AutoScroll = true;
            // 3枚のレイヤーは最上位の PictureBox3 に重ねて描く（PictureBox1 は表示サイズを持つ）
            panel.Controls.Add(PictureBox3);
            Controls.Add(panel);
        }

        /// <summary>
        /// 地図の画像（設定すると現在の倍率で表示し直す）
        /// </summary>
        public Image Picture1
        {
            get { return picture1; }
            set
            {
                picture1 = value;
                PictureBox1.Image = value;
                // Applies the stored zoom to the new image; with a null image ZoomGiven returns
                // early and this Compose clears the display.
                ZoomGiven(intCurrentScalePercent);
                Compose();
            }
        }

        /// <summary>
        /// 計算点のレイヤー画像（nullで消去）
        /// </summary>
        public Image Picture2
        {
            get { return PictureBox2.Image; }
            set { PictureBox2.Image = value; Compose(); }
        }

        /// <summary>
        /// 編集中のレイヤー画像（nullで消去）
        /// </summary>
        public Image Picture3
        {
            get { return layer3; }
            set { layer3 = value; Compose(); }
        }

        /// <summary>
        /// 地図の表示方法
        /// </summary>
        public PictureBoxSizeMode ImageSizeMode { get; set; }

        /// <summary>
        /// 指定の倍率で表示する
        /// </summary>
        /// <param name="percent">倍率（％）</param>
        public void ZoomGiven(int percent)
        {
            // Non-positive percentages are ignored; the percentage is kept even without a map, so
            // the next Picture1 assignment uses it.
            if (percent <= 0) return;
            intCurrentScalePercent = percent;
            if (picture1 == null) return;
            // Integer arithmetic: a 1000×800 map at 150% becomes 1500×1200, and at 33% becomes
            // 330×264.
            PictureBox1.Size = new Size(picture1.Width * percent / 100, picture1.Height * percent / 100);
            PictureBox3.Size = PictureBox1.Size;
            Compose();
        }

        /// <summary>
        /// 地図全体が表示領域に収まる倍率で表示する
        /// </summary>
        public void ZoomWhole()
        {
            if (picture1 == null) return;
            // Long arithmetic keeps size × 100 from overflowing, and the smaller ratio wins. A
            // panel of 800×600 with a 1600×900 map gives min(50, 66) = 50%.
            int percent = (int)Math.Min(panel.ClientSize.Width * 100L / picture1.Width, panel.ClientSize.Height * 100L / picture1.Height);
            // Clamped to at least 1%, because ZoomGiven ignores 0.
            ZoomGiven(Math.Max(1, percent));
        }

        /// <summary>
        /// 地図の上にグリッド（メジャー）を描く
        /// </summary>
        /// <param name="scale">メートル／ピクセルの比</param>
        /// <param name="length">グリッドの間隔（ｍ）</param>
        public void DrawGrid(double scale, int length)
        {
            gridScale = scale;
            gridLength = length;
            Compose();
        }

        /// <summary>
        /// グリッドを消す
        /// </summary>
        public void DeleteGrid()
        {
            gridLength = 0;
            Compose();
        }

        /// <summary>
        /// 地図・計算点・編集中の各レイヤーとグリッドを表示倍率で重ねて PictureBox3 に表示する（グリッドは地図の左下を起点とする）
        /// </summary>
        private void Compose()
        {
            Image old = PictureBox3.Image;
            PictureBox3.Image = null;
            // PictureBox3 only ever receives bitmaps created here, so the previous one is disposed
            // before being replaced.
            if (old != null) old.Dispose();
            if (picture1 == null) return;
            int w = PictureBox3.Width, h = PictureBox3.Height;
            Bitmap view = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(view))
            {
                foreach (Image layer in new[] { picture1, Picture2, layer3 })
                {
                    // Each layer is stretched to the display size, so layers of any pixel size
                    // line up with the map.
                    if (layer != null) g.DrawImage(layer, 0, 0, w, h);
                }
                // Grid spacing in displayed pixels: 100 m at 0.5 m/px and 150% gives 200 × 1.5 =
                // 300 px.
                double step = gridScale <= 0 ? 0 : gridLength / gridScale * intCurrentScalePercent / 100d;
                // A spacing under 2 px, including 0 when the grid is off, draws nothing, which
                // also keeps these loops from running with a zero step.
                for (double x = 0; 2 <= step && x <= w; x += step)
                {
                    g.DrawLine(Pens.Blue, (float)x, 0, (float)x, h);
                }
                // Horizontal lines start at the bottom edge and move up, matching vertical lines
                // from the left edge, so the grid origin is the bottom-left corner.
                for (double y = h; 2 <= step && 0 <= y; y -= step)
                {
                    g.DrawLine(Pens.Blue, 0, (float)y, w, (float)y);
                }
            }
            PictureBox3.Image = view;
        }
    }
}
