namespace DALROTRA
{
    /// <summary>
    /// 短期計算の結果（S_PARAMETER の ST_RESULT）
    /// </summary>
    public enum ShortMethodList
    {
        /// <summary>気象条件ごと</summary>
        INSTANTANEOUS = 0,
        /// <summary>最大（代表値）のみ</summary>
        MAX = 1
    }
}
