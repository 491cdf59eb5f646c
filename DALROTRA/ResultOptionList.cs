namespace DALROTRA
{
    /// <summary>
    /// 長期計算の結果オプション（S_PARAMETER の LT_RESULT）
    /// </summary>
    public enum ResultOptionList
    {
        /// <summary>発生源別の寄与を出力する</summary>
        POLLUTANTCTRES = 1
    }
}
