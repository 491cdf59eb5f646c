using System;
using System.Data;

namespace DALROTRA
{
    /// <summary>
    /// 気象データの取得・保存
    /// </summary>
    public static class MeteorologyComponent
    {
        /// <summary>
        /// 長期気象データ（lt_meteorology・ltm_data・ltm_class）の変更を保存する。
        /// 新規データ（LTM_ID が負）には新しいIDを振る
        /// </summary>
        public static void SubmitChangeLTMeteorology(DataSet mds)
        {
            int newID = -1;
            foreach (string table in new[] { "LT_METEOROLOGY", "LTM_DATA", "LTM_CLASS" })
            {
                DataTable dt = mds.Tables[table];
                if (dt == null) continue;
                foreach (DataRow row in dt.Rows)
                {
                    if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Unchanged) continue;
                    if (Convert.ToInt32(row["LTM_ID"]) < 0)
                    {
                        if (newID < 0) newID = Common.GetMaxID(TableName.LT_METEOROLOGY);
                        row["LTM_ID"] = newID;
                    }
                    row["UPDATE_DATE"] = DateTime.Now.ToString();
                }
            }
            using (var db = Common.GetDbInstance())
            {
                db.UpdateDBTable("", mds);
            }
        }
    }
}
