/*
 * Approximates a building outline, given as an ordered array of plane coordinates, by a rectangle
 * of the same area centred on the outline's centroid. MakeBuilding takes the farthest pair and
 * then the next farthest pair of non-consecutive vertices as the rectangle's diagonals. It folds
 * their directions into [0, π], averages them, and sizes the half-diagonal from the polygon's
 * area. GetRadian supplies the direction angles, and GetPointD shifts the first edge sideways to
 * give the last two corners. Four corners come back in order around the rectangle, and width
 * receives the length of the sides that leave that first edge.
 */
using System;

namespace DALROTRA{
    /// <summary>
    /// 建物平面直角座標値配列から建物を近似する長方形を求めるクラス
    /// </summary>
    public class BuildingToRectangle
    {
        /// <summary>
        /// 建物平面直角座標値配列から近似長方形の四隅座標値を求める静的メソッド
        /// <param name="pointBuilding">建物平面直角座標値配列</param>
        /// <param name="width">長方形の幅</param>
        /// <return>長方形の四隅座標値配列</return>
        public static PointD[] MakeBuilding(PointD[] pointBuilding, ref double width) {
            // Example: vertices (0,0),(2,0),(2,2),(0,2) give diagonals 0–2 and 1–3, so d = π/4, b
            // = 3π/4, a = π/2 and p = q = √2. The area is 4, the centroid is (1,1) and c = √2. The
            // corners come out as (2,2),(0,2),(0,0),(2,0), and width is 2.
            bool[] del = new bool[pointBuilding.Length];
            int num = pointBuilding.Length;
            double max = 0;
            double dis;
            int[] pos = new int[2];
            int[] pos2;
            double d, b;         //最も遠い二点、次に遠い二点を結ぶ直線の角度
            double a;            //二つの角度の平均
            double p, q;         //角度の差計算値
            PointD pd, pd2;      //座標値の最大値、最小値
            double h, x, y;      //面積、重心計算用の累計値
            double w, z;         //長方形の幅、長方形の辺の角度
            double m;            //建物の重心のｘ座標値
            double u;            //建物の重心のｙ座標値
            double c;            //重心から長方形の角までの距離
            PointD[] pointFour;  //戻り値

            //最も遠い二点を探す
            for (int i = 0; i < num - 1; i++) {
                for (int j = i + 1; j < num; j++) {
                    if (!del[i] && !del[j]) {
                        dis = (pointBuilding[i].X - pointBuilding[j].X) * (pointBuilding[i].X - pointBuilding[j].X) +
                              (pointBuilding[i].Y - pointBuilding[j].Y) * (pointBuilding[i].Y - pointBuilding[j].Y);

                        // Squared distances are compared, which avoids a square root. Only pairs
                        // whose indices differ by exactly 1 are skipped, so consecutive vertices
                        // never form a diagonal. Because the comparison is strict, the earliest
                        // pair wins a tie.
                        if (max < dis &&
                           (1 < Math.Abs(i - j))) {
                            pos[0] = i;
                            pos[1] = j;
                            max = dis;
                        }
                    }
                }
            }

            // Marking both endpoints forces the second diagonal to share no vertex with the first.
            del[pos[0]] = true;
            del[pos[1]] = true;

            max = 0;
            dis = 0;

            pos2 = new int[2];
            for (int i = 0; i < num - 1; i++) {
                for (int j = i + 1; j < num; j++) {
                    if (!del[i] && !del[j]) {
                        dis = (pointBuilding[i].X - pointBuilding[j].X) * (pointBuilding[i].X - pointBuilding[j].X) +
                              (pointBuilding[i].Y - pointBuilding[j].Y) * (pointBuilding[i].Y - pointBuilding[j].Y);

                        if (max < dis &&
                           (1 < Math.Abs(i - j))) {
                            pos2[0] = i;
                            pos2[1] = j;
                            max = dis;
                        }
                    }
                }
            }

            del[pos2[0]] = true;
            del[pos2[1]] = true;

            d = GetRadian(pointBuilding[pos[1]].X - pointBuilding[pos[0]].X,
                                 pointBuilding[pos[1]].Y - pointBuilding[pos[0]].Y);

            // GetRadian returns an angle in [0, 2π), but a diagonal's direction only matters
            // modulo π. Larger angles are therefore folded, e.g. 5π/4 becomes π/4, and the
            // endpoints are swapped to match.
            if (d > Math.PI) {
                d -= Math.PI;
                int t = pos[0];
                pos[0] = pos[1];
                pos[1] = t;
            }

            b = GetRadian(pointBuilding[pos2[1]].X - pointBuilding[pos2[0]].X,
                                 pointBuilding[pos2[1]].Y - pointBuilding[pos2[0]].Y);

            if (b > Math.PI) {
                b -= Math.PI;
                int t = pos2[0];
                pos2[0] = pos2[1];
                pos2[1] = t;
            }

            a = (d + b) / 2;

            // Let c be the half-diagonal and θ = d − a be half the angle between the diagonals.
            // Then the side between the first two corners placed below is c·q, the other side is
            // c·p, and the area is c²·p·q.
            p = 2 * Math.Abs(Math.Cos(d - a));
            q = 2 * Math.Abs(Math.Sin(d - a));

            pd = new PointD();
            pd.X = pointBuilding[0].X;
            pd.Y = pointBuilding[0].Y;
            
            pd2 = new PointD();
            pd2.X = pointBuilding[0].X;
            pd2.Y = pointBuilding[0].Y;

            for (int i = 1; i < num; i++) {
                pd.X = Math.Max(pd.X, pointBuilding[i].X);
                pd.Y = Math.Max(pd.Y, pointBuilding[i].Y);
                pd2.X = Math.Min(pd2.X, pointBuilding[i].X);
                pd2.Y = Math.Min(pd2.Y, pointBuilding[i].Y);
            }

            // These are edge-by-edge trapezoid sums. Each edge adds a triangle (dblS, centroid one
            // third back from the edge's end) and a strip (dblSx or dblSy, centroid at the edge
            // midpoint). h is the signed area, negative for counter-clockwise order as in the
            // example, and x is the first moment in X. ibf wraps to 0 so that the closing edge is
            // included.
            h = 0;
            x = 0;
            y = 0;

            for (int i = 0; i < num; i++) {

                int ibf = (i + 1) % num;

                double dltCody = pointBuilding[ibf].Y - pointBuilding[i].Y;
                double dltCodx = pointBuilding[ibf].X - pointBuilding[i].X;

                double dblS = (dltCodx * dltCody) / 2.0;
                double dblSx = dltCodx * pointBuilding[i].Y;
                double dblSy = dltCody * pointBuilding[i].X;

                double dblGx = pointBuilding[ibf].X - (dltCodx / 3.0);
                double dblGy = pointBuilding[ibf].Y - (dltCody / 3.0);

                double dblGx1 = pointBuilding[ibf].X - (dltCodx / 2.0);
                double dblGy1 = pointBuilding[ibf].Y - (dltCody / 2.0);

                x += dblS * dblGx + dblSx * dblGx1;
                y += dblS * dblGy + dblSy * dblGy1;
                h += dblS + dblSx;
            }

            m = x / h;
            // y is summed with strips along Y, whose total signed area is −h. So y / h is the
            // centroid's Y negated, and the −1 restores it.
            u = (y / h) * (-1);

            pointFour = new PointD[4];

            // c is chosen so that c²·p·q equals the polygon's absolute area.
            c = Math.Sqrt(Math.Abs(h) / (p * q));
            // Corner 0 lies along the smaller angle and corner 1 along the larger, so edge 0→1
            // points at a + π/2, between π/2 and 3π/2. Both branches give w = c·p.
            if (b > d) {
                pointFour[0].X = m + (c * Math.Cos(d));
                pointFour[0].Y = u + (c * Math.Sin(d));
                pointFour[1].X = m + (c * Math.Cos(b));
                pointFour[1].Y = u + (c * Math.Sin(b));
                w = 2 * c * Math.Abs(Math.Cos(b - a));
            } else {
                pointFour[0].X = m + (c * Math.Cos(b));
                pointFour[0].Y = u + (c * Math.Sin(b));
                pointFour[1].X = m + (c * Math.Cos(d));
                pointFour[1].Y = u + (c * Math.Sin(d));
                w = 2 * c * Math.Abs(Math.Cos(d - a));
            }
            
            z = GetRadian(pointFour[1].X - pointFour[0].X, pointFour[1].Y - pointFour[0].Y);

            // Corners 1 and 0 are moved by w across edge 0→1 toward the centroid, which gives
            // corners 2 and 3 in order around the rectangle.
            pointFour[2] = GetPointD(pointFour[1], pointFour[1].X - pointFour[0].X,
                                                   pointFour[1].Y - pointFour[0].Y, z, w);
            pointFour[3] = GetPointD(pointFour[0], pointFour[1].X - pointFour[0].X,
                                                   pointFour[1].Y - pointFour[0].Y, z, w);
            width = w;

            return pointFour;
        }

        /// <summary>
        /// 二点の直線に対する角度を求める静的メソッド
        /// <param name="dblXPos">建物平面直角座標値X座標差</param>
        /// <param name="dblYPos">建物平面直角座標値Y座標差</param>
        /// <return>角度（ラジアン）</return>
        private static double GetRadian(double dblXPos, double dblYPos) {
            double ml = Math.Sqrt(dblXPos * dblXPos + dblYPos * dblYPos);
            // A zero vector returns 0 before the divisions. Otherwise the result is acos for y ≥
            // 0, π − asin in the third quadrant and 2π + asin in the fourth, which covers [0, 2π).
            if (dblXPos * dblXPos + dblYPos * dblYPos == 0) return 0;

            double ml2 = dblXPos / ml;
            double mr2 = dblYPos / ml;

            if (ml2 >= 0 && mr2 >= 0) {
                return Math.Acos(ml2);
            }
            else if (ml2 <= 0 && mr2 >= 0) {
                return Math.Acos(ml2);
            }
            else if (ml2 <= 0 && mr2 <= 0) {
                return Math.PI - Math.Asin(mr2);
            }
            else {
                return Math.PI * 2 + Math.Asin(mr2);
            }
        }

        /// <summary>
        /// 基準点から辺に垂直な方向へ移動した座標値を求める静的メソッド
        /// <param name="pointGive">基準点の座標値</param>
        /// <param name="dblXPos">辺のX座標差</param>
        /// <param name="dblYPos">辺のY座標差</param>
        /// <param name="dblRadian">辺の角度</param>
        /// <param name="dblLength">移動する距離</param>
        /// <return>移動後の座標値</return>
        private static PointD GetPointD(PointD pointGive, double dblXPos, double dblYPos,
                                                          double dblRadian, double dblLength) {
            PointD pointReturn = new PointD();
            
            // Each branch matches the quadrant of the edge vector. In the first three quadrants
            // the point moves dblLength along the edge direction turned 90° counter-clockwise.
            // MakeBuilding's edge always falls in the second or third quadrant.
            if (dblXPos >= 0 && dblYPos >= 0) {
                pointReturn.X = pointGive.X - dblLength * Math.Sin(dblRadian);
                pointReturn.Y = pointGive.Y + dblLength * Math.Cos(dblRadian);
                return pointReturn;
            }
            else if (dblXPos <= 0 && dblYPos >= 0) {
                pointReturn.X = pointGive.X - dblLength * Math.Sin(Math.PI - dblRadian);
                pointReturn.Y = pointGive.Y - dblLength * Math.Cos(Math.PI - dblRadian);
                return pointReturn;
            }
            else if (dblXPos <= 0 && dblYPos <= 0) {
                pointReturn.X = pointGive.X + dblLength * Math.Sin(dblRadian - Math.PI);
                pointReturn.Y = pointGive.Y - dblLength * Math.Cos(dblRadian - Math.PI);
                return pointReturn;
            }
            else {
                pointReturn.X = pointGive.X + dblLength * Math.Cos(Math.PI * 2 - dblRadian);
                pointReturn.Y = pointGive.Y + dblLength * Math.Sin(Math.PI * 2 - dblRadian);
                return pointReturn;
            }
        }

    }
}
