namespace DALROTRA
{
    /// <summary>
    /// 風向の乱数の組数（S_PARAMETER の RANDOM。0 は乱数なし）
    /// </summary>
    public enum RandomList
    {
        /// <summary>乱数なし</summary>
        OFF = 0,
        /// <summary>乱数あり（既定の組数）</summary>
        ON = 10
    }
}
