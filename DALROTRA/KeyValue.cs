namespace DALROTRA
{
    /// <summary>
    /// 長期気象データの種別などの定数
    /// </summary>
    public static class KeyValue
    {
        /// <summary>気象庁からダウンロードしたAMeDASデータ（LT_METEOROLOGY.SOURCE_TYPE）</summary>
        public const int INT_METEOROLOGICAL_DATA_ZISA = 5;
    }
}
