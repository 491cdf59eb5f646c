/*
 * Converts latitude and longitude between decimal degrees and a "degrees,minutes" string. It also
 * measures the distance between two points with the Hubeny formula on the GRS80 ellipsoid. The
 * methods keep no state.
 */
using System;

namespace DALROTRA
{
    /// <summary>
    /// 緯度経度の表記変換と距離計算
    /// </summary>
    public static class Datum
    {
        /// <summary>
        /// 「度,分」（例：35,39.3）を10進の度に変換する
        /// </summary>
        /// <param name="dmm">度,分</param>
        /// <returns>10進の度</returns>
        public static double DMM2DEG(string dmm)
        {
            // Without a comma the whole string is degrees; "35,39.3" gives 35 + 39.3/60 = 35.655.
            string[] s = dmm.Split(',');
            double deg = Convert.ToDouble(s[0]);
            return (s.Length < 2) ? deg : deg + Convert.ToDouble(s[1]) / 60.0;
        }

        /// <summary>
        /// 10進の度を「度,分」（分は0.1分単位、100度以上は度を3桁）に変換する
        /// </summary>
        /// <param name="degrees">10進の度</param>
        /// <returns>度,分</returns>
        public static string DEG2DMM(string degrees)
        {
            decimal decD = Convert.ToDecimal(degrees);
            int intDeg = Convert.ToInt32(Math.Floor(decD));
            // The fraction is scaled to tenths of a minute and then rounded to an integer by
            // JISAdjust. For 35.655 this gives 0.655 × 600 = 393, which prints as "35,39.3".
            int intMinN = Convert.ToInt32(LongTermMeteorology.JISAdjust(Convert.ToDouble((decD - intDeg) * 600m), 0));
            // Degrees of 100 or more take three digits: 139.75 gives 0.75 × 600 = 450, printed as
            // "139,45.0".
            return string.Format(intDeg < 100 ? "{0:D2},{1:D2}.{2:D1}" : "{0:D3},{1:D2}.{2:D1}", intDeg, intMinN / 10, intMinN % 10);
        }

        /// <summary>
        /// 2地点間の距離（Hubenyの式、GRS80楕円体）
        /// </summary>
        /// <param name="lat1">地点1の緯度[度]</param>
        /// <param name="lon1">地点1の経度[度]</param>
        /// <param name="lat2">地点2の緯度[度]</param>
        /// <param name="lon2">地点2の経度[度]</param>
        /// <returns>距離[m]</returns>
        public static double LLDistance(double lat1, double lon1, double lat2, double lon2)
        {
            const double a = 6378137.0;
            const double e2 = 0.00669438002301188;
            double rad = Math.PI / 180.0;
            // The differences and the mean latitude are in radians. m is the meridian radius of
            // curvature and n the prime-vertical radius at the mean latitude, so the result is in
            // metres.
            double dy = (lat1 - lat2) * rad;
            double dx = (lon1 - lon2) * rad;
            double my = (lat1 + lat2) / 2.0 * rad;
            double w = Math.Sqrt(1.0 - e2 * Math.Sin(my) * Math.Sin(my));
            double m = a * (1.0 - e2) / (w * w * w);
            double n = a / w;
            return Math.Sqrt(dy * m * dy * m + dx * n * Math.Cos(my) * dx * n * Math.Cos(my));
        }
    }
}
