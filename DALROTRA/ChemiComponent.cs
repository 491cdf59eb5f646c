/*
 * Loads the ID, name, molar weight, user-define flag and update date of every CHEMICAL_SUBSTANCE
 * row into a DataSet for the substance list.
 */
namespace DALROTRA
{
    /// <summary>
    /// 物質情報 -化学物質の物性値-
    /// </summary>
    public class ChemiComponent
    {
        /// <summary>
        /// 化学物質のデータセット
        /// </summary>
        /// <returns>DataSet</returns>
        public static System.Data.DataSet ChemicalSubstanceDataSet()
        {
            string strSql = "SELECT SUBSTANCE_ID, SUBSTANCE_NAME, MOLAR_WEIGHT, USER_DEFINE, UPDATE_DATE FROM CHEMICAL_SUBSTANCE";

            System.Data.DataSet ds = new System.Data.DataSet();

            using (IDatabase dbAccess = Common.GetDbInstance())
            {
                // The DataSet returned by SelectData replaces the empty one created above, and the
                // database handle is disposed before the result is returned.
                ds = dbAccess.SelectData(strSql, "Table");
            }
            return ds;
        }
    }
}
