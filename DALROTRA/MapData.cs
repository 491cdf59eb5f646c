/*
 * Holds one project's map settings as plain settable properties with no logic: pixel size, the
 * Scale_F flag, DPI, map scale, Scale, X, Y, Width, Height and the image bytes.
 */
namespace DALROTRA
{
    /// <summary>
    /// 地図情報（PROJECT テーブルの地図関連列）
    /// </summary>
    public class MapData
    {
        public int MapWidth { get; set; }
        public int MapHeight { get; set; }
        public bool Scale_F { get; set; }
        public int Dpi { get; set; }
        public int MapScale { get; set; }
        public double Scale { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public byte[] MapImage { get; set; }
    }
}
