namespace DALROTRA
{
    /// <summary>
    /// 発生源の種類（RESULT.SOURCE_TYPE 等の値）
    /// </summary>
    public enum RoadSource
    {
        /// <summary>点煙源</summary>
        PointSource = 1,
        /// <summary>線煙源</summary>
        LineSource = 2
    }
}
