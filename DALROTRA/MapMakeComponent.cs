using System.Collections.Generic;
using System.Text;
using System.Drawing;

namespace DALROTRA
{
    /// <summary>
    /// Map drawing helpers: keep a copy of clicked points and find where a line meets the view
    /// rectangle.
    /// </summary>
    public class MapMakeComponent
    {
        #region 内部プロパティ

        /// <summary>
        /// 座標逃がしの実施
        /// </summary>
        /// <param name="pixcelCoordinate">ピクセル座標</param>
        /// <param name="meterCoordinate">実座標</param>
        public static void EscapeCoordinate(List<Point> pixcelCoordinate, List<PointD> meterCoordinate)
        {
            // 前回情報の消去
            if (TempMeterCoordinate != null)
                TempMeterCoordinate.Clear();

            // GetRange copies the list, so later edits to the caller's list do not change the
            // saved points.
            TempMeterCoordinate = meterCoordinate.GetRange(0, meterCoordinate.Count);

            if (TempPixcelCoordinate != null)
                TempPixcelCoordinate.Clear();

            TempPixcelCoordinate = pixcelCoordinate.GetRange(0, pixcelCoordinate.Count);
        }

        /// <summary>
        /// 座標情報を逃がしから戻して返す
        /// </summary>
        /// <param name="pixcelCoordinate">ピクセル座標</param>
        /// <param name="meterCoordinate">実座標</param>
        /// <returns>座標情報</returns>
        public static string RestorCoordinate(ref List<Point> pixcelCoordinate, ref List<PointD> meterCoordinate)
        {
            // 前回座標を破棄
            if (meterCoordinate != null)
                meterCoordinate.Clear();

            // The caller's lists are replaced by fresh copies, so restoring twice gives the same
            // points.
            meterCoordinate = TempMeterCoordinate.GetRange(0, TempMeterCoordinate.Count);

            // クリックしたポイントを消去
            if (pixcelCoordinate != null)
                pixcelCoordinate.Clear();

            pixcelCoordinate = TempPixcelCoordinate.GetRange(0, TempPixcelCoordinate.Count);

            // 画面表示用への値の設定し、返す
            StringBuilder sb = new StringBuilder();

            foreach (PointD pd in meterCoordinate)
            {
                // Shown relative to the project origin, two decimals per axis, one point per line.
                sb.AppendFormat("{0:F2}, {1:F2}\r\n", pd.X - ProjectInfo.X, pd.Y - ProjectInfo.Y);
            }

            return sb.ToString();
        }

        /// <summary>
        /// 線煙源と線が交わった座標を返す
        /// </summary>
        /// <param name="rectangle">画面の四角形領域</param>
        /// <param name="line">目的の線</param>
        /// <returns>交点座標</returns>
        public static Point CrossedPoint(Point[] rectangle, Point[] line)
        {
            // 上横線と交点
            Point pt1 = line[0], pt2 = line[1], pt3 = rectangle[0], pt4 = new Point(rectangle[1].X, rectangle[0].Y);
            // The line and each rectangle edge are passed crosswise (line start, edge start, line
            // end, edge end), matching GetIntersectionPoint's argument order.
            Point point = GetIntersectionPoint(pt1, pt3, pt2, pt4);

            // Only a line that ends above the view (Y below 0) and crosses inside the top edge's X
            // span counts. Each edge is tried only when the line ends beyond it, so the crossing
            // lies on the line and not on its extension behind the start.
            if (pt2.Y < 0 && pt3.X < point.X && point.X < pt4.X)
                return point;

            // 左縦線と交点
            pt4 = new Point(rectangle[0].X, rectangle[1].Y);
            // Left edge runs from the top-left corner down to the bottom-left.
            point = GetIntersectionPoint(pt1, pt3, pt2, pt4);

            if (pt2.X < 0 && pt3.Y < point.Y && point.Y < pt4.Y)
                return point;

            // 右縦線と交点
            pt3 = rectangle[1];
            pt4 = new Point(rectangle[1].X, rectangle[0].Y);
            // Right edge runs from the bottom-right corner up to the top-right.
            point = GetIntersectionPoint(pt1, pt3, pt2, pt4);

            if (pt3.X < pt2.X && pt4.Y < point.Y && point.Y < pt3.Y)
                return point;

            // 下横線と交点
            pt4 = new Point(rectangle[0].X, rectangle[1].Y);
            point = GetIntersectionPoint(pt1, pt3, pt2, pt4);

            if (pt3.Y < pt2.Y && pt4.X < point.X && point.X < pt3.X)
                return point;

            // 交点が無かった場合は0を返す。
            return new Point();
        }

        /// <summary>
        /// 交点を計算し、座標を返す
        /// </summary>
        /// <param name="p1">座標１</param>
        /// <param name="p2">座標２</param>
        /// <param name="p3">座標３</param>
        /// <param name="p4">座標４</param>
        /// <returns>交点の座標</returns>
        private static Point GetIntersectionPoint(Point p1, Point p2, Point p3, Point p4)
        {
            Point result;

            result = new Point();

            // d1 and d2 are half cross products, areas of triangles against the p2-p4 line; their
            // ratio places the crossing along p1-p3. Integer division by 2 happens before the
            // value becomes double.
            double d1 = ((p4.X - p2.X) * (p1.Y - p2.Y) - (p4.Y - p2.Y) * (p1.X - p2.X)) / 2;
            double d2 = ((p4.X - p2.X) * (p2.Y - p3.Y) - (p4.Y - p2.Y) * (p2.X - p3.X)) / 2;

            // 平行な場合は交点無し
            if (d1 + d2 == 0)
                return result;

            // Example: p1=(0,0), p3=(10,0), d1=3, d2=7 gives X = 0 + 10*3/10 = 3. Halves round
            // away from zero.
            result.X = System.Convert.ToInt32(System.Math.Round((double)p1.X + (double)(p3.X - p1.X) * d1 / (d1 + d2), 0, System.MidpointRounding.AwayFromZero));
            result.Y = System.Convert.ToInt32(System.Math.Round((double)p1.Y + (double)(p3.Y - p1.Y) * d1 / (d1 + d2), 0, System.MidpointRounding.AwayFromZero));

            return result;
        }

        #endregion

        #region メンバ変数

        // 座標逃がし用
        static List<Point> TempPixcelCoordinate;
        static List<PointD> TempMeterCoordinate;

        #endregion
    }
}
