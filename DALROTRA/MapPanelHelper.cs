/*
 * Provides shared helpers for map editing panels: stacking labelled inputs vertically, converting
 * between displayed-map pixels and absolute metres, and turning point lists into editable text and
 * back. Conversions and text read ProjectInfo's current map height, scale and X/Y origin at call
 * time, so results follow any change to those values. Text shows coordinates relative to that
 * origin, and ParseText adds it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 地図編集パネル（建屋・点源・線源）の共通処理：配置と座標の変換
    /// </summary>
    public static class MapPanelHelper
    {
        /// <summary>
        /// 見出しと入力欄を上から順に並べる
        /// </summary>
        public static void AddRow(Control parent, string caption, Control c, ref int y)
        {
            // A null caption adds no label; otherwise the caption takes 22 px above the control,
            // and every row then advances y by the control height plus 8.
            if (caption != null)
            {
                parent.Controls.Add(new Label() { Text = caption, Location = new Point(10, y), Width = 230 });
                y += 22;
            }
            c.Location = new Point(10, y);
            c.Width = 230;
            parent.Controls.Add(c);
            y += c.Height + 8;
        }

        /// <summary>
        /// 表示中の地図のピクセル座標を絶対座標（ｍ）にする
        /// </summary>
        public static PointD ToMeter(Point pixel)
        {
            return ConvertPixelMeter.ConvertPixelToMeter(pixel, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
        }

        public static List<PointD> ToMeter(List<Point> pixels)
        {
            return pixels.ConvertAll(p => ToMeter(p));
        }

        /// <summary>
        /// 絶対座標（ｍ）を表示中の地図のピクセル座標にする
        /// </summary>
        public static Point ToPixel(PointD meter)
        {
            return ConvertPixelMeter.ConvertMeterToPixel(meter, ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
        }

        public static List<Point> ToPixel(List<PointD> meters)
        {
            return meters.ConvertAll(m => ToPixel(m));
        }

        /// <summary>
        /// 座標の表示（表示原点からの距離、1行に「X, Y」）
        /// </summary>
        public static string ToText(List<PointD> meters)
        {
            StringBuilder sb = new StringBuilder();
            foreach (PointD pd in meters)
            {
                // Example: point (1050.5, 2003) with origin (1000, 2000) becomes the line "50.50,
                // 3.00".
                sb.AppendFormat("{0:F2}, {1:F2}\r\n", pd.X - ProjectInfo.X, pd.Y - ProjectInfo.Y);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 入力された座標（表示原点からの距離）を絶対座標にする。不正な場合はメッセージを出して null を返す
        /// </summary>
        public static List<PointD> ParseText(TextBox tb)
        {
            List<PointD> meters = new List<PointD>();
            // Splitting on both CR and LF with empty entries removed skips blank lines, so i
            // counts only non-blank lines, and empty text yields an empty list rather than null.
            string[] lines = tb.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] xy = lines[i].Split(',');
                double x, y;
                // Each line needs exactly one comma and two parsable numbers; the first bad line
                // stops parsing, shows its 1-based position and returns null.
                if (xy.Length != 2 || !double.TryParse(xy[0], out x) || !double.TryParse(xy[1], out y))
                {
                    CheckValues.ShowTextBoxValidatedResult(tb, string.Format("{0}行目の座標の書式が不正です。\r\n「X, Y」の半角数値で指定してください。", i + 1));
                    return null;
                }
                // Reverses ToText: "50.5, 3" with origin (1000, 2000) gives the absolute point
                // (1050.5, 2003).
                meters.Add(new PointD(x + ProjectInfo.X, y + ProjectInfo.Y));
            }
            CheckValues.ShowTextBoxValidatedResult(tb);
            return meters;
        }
    }
}
