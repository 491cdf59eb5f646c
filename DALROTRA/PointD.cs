/*
 * Value type holding a real-valued X/Y pair, such as metres, plus an untyped Tag that the
 * constructor leaves null.
 */
namespace DALROTRA
{
    /// <summary>
    /// 実数座標（メートル等）
    /// </summary>
    public struct PointD
    {
        /// <summary>X座標</summary>
        public double X;
        /// <summary>Y座標</summary>
        public double Y;
        /// <summary>付加情報（標高など）</summary>
        public object Tag;

        public PointD(double x, double y)
        {
            X = x;
            Y = y;
            Tag = null;
        }
    }
}
