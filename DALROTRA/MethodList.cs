namespace DALROTRA
{
    /// <summary>
    /// 長期計算の出力リスト（S_PARAMETER の OUTPUT_LIST）
    /// </summary>
    public enum MethodList
    {
        /// <summary>時刻別</summary>
        INSTANTANEOUS,
        /// <summary>期間平均</summary>
        PERIODMEAN,
        /// <summary>期間平均と最大</summary>
        PERIODMEANMAX
    }
}
