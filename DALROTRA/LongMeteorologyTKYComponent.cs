using System;

namespace DALROTRA
{
    public class LongMeteorologyTKYComponent
    {
        /// <summary>
        /// 緯度・経度を範囲チェック。
        /// </summary>
        /// <param name="strLatD"> 緯度（度）。 </param>
        /// <param name="strLatM"> 緯度（分）。 </param>
        /// <param name="strLatS"> 緯度（秒）。 </param>
        /// <param name="strLongD"> 経度（度）。 </param>
        /// <param name="strLongM"> 経度（分）。 </param>
        /// <param name="strLongS"> 経度（秒）。 </param>
        /// <returns> 結果。 </returns>
        public int LatLongCheck(string strLatD, string strLatM, string strLatS, string strLongD, string strLongM, string strLongS)
        {
            double dblLat;
            double dblLong;
            double[,] dblLimit = new double[2, 4];
            // Fields are checked in a fixed order and the first fault returns straight away, so
            // the user gets one message at a time. The return code names the field: 1 to 3 for
            // latitude and 4 to 6 for longitude.
            if (!LLCheck("緯度(度)", strLatD, 45, true, 20, true))
            {
                return 1;
            }

            if (!LLCheck("緯度(分)", strLatM, 60, false, 0, true))
            {
                return 2;
            }

            if (!LLCheck("緯度(秒)", strLatS, 60, false, 0, true))
            {
                return 3;
            }

            // The range check works on the degrees field alone. With 153 allowed, minutes and
            // seconds up to 60 can still take the point past the east limit, so the limit check
            // below has to run after this one.
            if (!LLCheck("経度(度)", strLongD, 153, true, 122, true))
            {
                return 4;
            }

            if (!LLCheck("経度(分)", strLongM, 60, false, 0, true))
            {
                return 5;
            }

            if (!LLCheck("経度(秒)", strLongS, 60, false, 0, true))
            {
                return 6;
            }

            dblLat = this.DegMinSecToDeg(strLatD, strLatM, strLatS);
            dblLong = this.DegMinSecToDeg(strLongD, strLongM, strLongS);
            // Row 0 of each limit table is latitude and row 1 is longitude. For example, the north
            // limit is 45 + 33/60 + 28/3600 ≈ 45.5578 degrees.
            for (int i = 0; i < 2; i++)
            {
                dblLimit[i, 0] = this.DegMinSecToDeg(this.intFarthestEast[i, 0], this.intFarthestEast[i, 1], this.intFarthestEast[i, 2]);
                dblLimit[i, 1] = this.DegMinSecToDeg(this.intFarthestWest[i, 0], this.intFarthestWest[i, 1], this.intFarthestWest[i, 2]);
                dblLimit[i, 2] = this.DegMinSecToDeg(this.intFarthestSouth[i, 0], this.intFarthestSouth[i, 1], this.intFarthestSouth[i, 2]);
                dblLimit[i, 3] = this.DegMinSecToDeg(this.intFarthestNorth[i, 0], this.intFarthestNorth[i, 1], this.intFarthestNorth[i, 2]);
            }

            // Only the latitude of the north and south limits and the longitude of the east and
            // west limits are compared, so the point is checked against a rectangle. A point can
            // pass here while lying outside the country.
            if (dblLat > (double)dblLimit[0, 3] || dblLat < (double)dblLimit[0, 2])
            {
                MessageBoxComment.ErrorMessage("緯度の範囲が日本国内にありません。");
                // Codes 1 and 4 are reused here, so a caller cannot tell a degrees-field fault
                // from an out-of-country fault without the message text.
                return 1;
            }

            // The east limit works out to 153 + 59/60 + 11/3600 ≈ 153.9864 degrees. Any
            // whole-degree entry of 153 therefore passes, whatever the minutes and seconds.
            if (dblLong > (double)dblLimit[1, 0] || dblLong < (double)dblLimit[1, 1])
            {
                MessageBoxComment.ErrorMessage("経度の範囲が日本国内にありません。");
                return 4;
            }

            return 0;
        }

        /// <summary>
        /// 緯度・経度の入力をチェック。
        /// </summary>
        /// <param name="strItem"> 対象の項目。 </param>
        /// <param name="strL"> 対象の値。 </param>
        /// <param name="intMax"> 最大値。 </param>
        /// <param name="blMax"> 最大値が含むか。 </param>
        /// <param name="intMin"> 最小値。 </param>
        /// <param name="blMin"> 最小値が含むか。 </param>
        /// <returns> チェック結果。 </returns>
        private bool LLCheck(string strItem, string strL, int intMax, bool blMax, int intMin, bool blMin)
        {
            // The checks run in order: present, then whole number, then within range. Each one
            // shows its own message and stops at the first fault.
            if (!CheckData.InputCheck(strL))
            {
                MessageBoxComment.InputError(strItem);
                return false;
            }

            if (!CheckData.IntegerCheck(strL))
            {
                MessageBoxComment.IntegerError(strItem);
                return false;
            }

            if (!CheckData.NumericRangeCheck(strL, intMax, blMax, intMin, blMin))
            {
                MessageBoxComment.NumericRangeError(strItem, intMax, blMax, intMin, blMin);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 度分秒を度に変換。
        /// </summary>
        /// <param name="dblD"> 度。 </param>
        /// <param name="dblM"> 分。 </param>
        /// <param name="dblS"> 秒。 </param>
        /// <returns> 度。 </returns>
        private double DegMinSecToDeg(double dblD, double dblM, double dblS) => dblD + (dblM / 60.0) + (dblS / 3600.0);

        /// <summary>
        /// 度分秒を度に変換。
        /// </summary>
        /// <param name="strD"> 度。 </param>
        /// <param name="strM"> 分。 </param>
        /// <param name="strS"> 秒。 </param>
        /// <returns> 度。 </returns>
        private double DegMinSecToDeg(string strD, string strM, string strS) => Convert.ToDouble(strD) + (Convert.ToDouble(strM) / 60.0) + (Convert.ToDouble(strS) / 3600.0);

        /// <summary>
        /// 度分秒を度に変換。
        /// </summary>
        /// <param name="intD"> 度。 </param>
        /// <param name="intM"> 分。 </param>
        /// <param name="intS"> 秒。 </param>
        /// <returns> 度。 </returns>
        private double DegMinSecToDeg(int intD, int intM, int intS) => intD + (intM / 60.0) + (intS / 3600.0);

        private int[,] intFarthestEast = new int[,]
{
    { 24, 16, 59 },
    { 153, 59, 11 }
};

        private int[,] intFarthestWest = new int[,]
        {
            { 24, 26, 58 },
            { 122, 56, 1 }
        };

        private int[,] intFarthestSouth = new int[,]
        {
            { 20, 25, 31 },
            { 136, 4, 11 }
        };

        private int[,] intFarthestNorth = new int[,]
        {
            { 45, 33, 28 },
            { 148, 45, 14 }
        };
    }
}
