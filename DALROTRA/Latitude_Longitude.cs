/*
 * Value struct of seven public int fields: degree, minute and second parts for latitude and
 * longitude, plus intMetID.
 */
namespace DALROTRA
{
    public struct Latitude_Longitude
    {
        public int intLatDeg;
        public int intLatMin;
        public int intLatSec;
        public int intLongDeg;
        public int intLongMin;
        public int intLongSec;
        public int intMetID;
    }
}
