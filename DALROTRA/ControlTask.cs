namespace DALROTRA
{
    /// <summary>
    /// 画面の処理区分
    /// </summary>
    public enum ControlTask
    {
        /// <summary>新規登録</summary>
        NEW,
        /// <summary>編集</summary>
        EDIT
    }
}
