/*
 * Reads and writes simulation settings for a case. Each call opens its own database instance from
 * Common and disposes it before returning. The lookups handle failure differently: one returns
 * false, one returns an empty string, and one lets the exception reach the caller. CreateInFiles
 * copies the user's choices from a SimulationDetailControl into S_PARAMETER rows and saves the
 * changes. Only after that does it clear the temporary folder and start the calculation for the
 * case.
 */
using System;

namespace DALROTRA
{
    public class SimulationDetailComponent
    {

        /// <summary>
        /// Fills the passed data set with every SIMULATION and S_PARAMETER row of the case, one
        /// query per dictionary entry keyed by table name. Any exception is logged and reported as
        /// false instead of being thrown.
        /// </summary>
        public static bool GetSimulation(ref System.Data.DataSet dsSimulation, int caseID)
        {
            try
            {
                var query = new System.Collections.Generic.Dictionary<string, string>();
                string strDataAdapter = string.Format("SELECT * FROM SIMULATION WHERE CASE_ID = {0}", caseID);
                query.Add("SIMULATION", strDataAdapter);
                strDataAdapter = string.Format("SELECT * FROM S_PARAMETER WHERE CASE_ID = {0}", caseID);
                query.Add("S_PARAMETER", strDataAdapter);
                using (var db = Common.GetDbInstance())
                {
                    db.SelectData(query, dsSimulation);
                }
            }
            catch (System.Exception ex)
            {
                Common.WriteExceptionLog(ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the lookup from the table's name and ID columns. For a given table and id 7, it
        /// selects that table's name column where its main ID column equals 7. A missing row is
        /// turned into an exception. That exception, like any database error, is shown in an error
        /// message box, and the empty string is returned.
        /// </summary>
        public static string GetParameterName(int id, TableName tn)
        {
            try
            {
                string strQuery = string.Format("SELECT {0} FROM {1} WHERE {2} = {3}",
                    TableNameHelper.NameColumn(tn),
                    tn.ToString(),
                    TableNameHelper.MainIDColumn(tn),
                    id);

                using (var db = Common.GetDbInstance())
                {
                    var sc = db.ExecuteScalar(strQuery);
                    if (sc == null)
                    {
                        throw new System.Exception(string.Format("指定されたIDの{0}データは存在しません。", TableNameHelper.DisplayName(tn)));
                    }
                    return sc.ToString();
                }
            }
            catch (System.Exception exc)
            {
                MessageBoxComment.ErrorMessage(exc.Message);
                return "";
            }
        }

        /// <summary>
        /// Returns the receptor's GRID_F value converted to bool. A DBNull result throws, and
        /// nothing here catches it, so the caller has to handle the exception.
        /// </summary>
        public static bool GetGridReceptor(int intReceptorID)
        {
            string strCommand = string.Format("SELECT GRID_F FROM RECEPTOR WHERE RECEPTOR_ID = {0}", intReceptorID);
            using (var db = Common.GetDbInstance())
            {
                var value = db.ExecuteScalar(strCommand);
                if (value.Equals(DBNull.Value))
                {
                    throw (new System.Exception("指定されたIDの計算点は存在しません。"));
                }
                return System.Convert.ToBoolean(value);
            }
        }

        /// <summary>
        /// Exceptions from loading, the row check or saving are not caught here, so they stop the
        /// method before the temporary folder is cleared and the calculation starts.
        /// </summary>
        public static void CreateInFiles(int projectID, int caseID, SimulationDetailControl sdc)
        {
            // Takes the first checked option in order: button 1 gives INSTANTANEOUS, otherwise
            // button 2 gives PERIODMEAN, otherwise PERIODMEANMAX. The pollutant contribution is 0
            // when its box is unchecked.
            int intOutList = sdc.ListOptionRadioButton1.Checked ? (int)MethodList.INSTANTANEOUS : sdc.ListOptionRadioButton2.Checked ? (int)MethodList.PERIODMEAN : (int)MethodList.PERIODMEANMAX;
            int intShortOption = sdc.ShortOptionRadioButton1.Checked ? (int)ShortMethodList.INSTANTANEOUS : (int)ShortMethodList.MAX;
            int intPollutantContribution = sdc.PollutantContributionCheckBox.Checked ? (int)ResultOptionList.POLLUTANTCTRES : 0;

            using (var dsSimulation = ResultComponent.GetSimulation(caseID))
            using (var dtSP = dsSimulation.Tables["S_PARAMETER"])
            {
                // Counts LINE_SOURCE items in S_PARAMETER. The three iteration settings below are
                // written only when at least one such item exists.
                const string stringFilterString = "item = 'LINE_SOURCE'";
                int rowCount = 0;
                using (var dv = new System.Data.DataView(dtSP))
                {
                    dv.RowFilter = stringFilterString;
                    rowCount = dv.Count;
                }
                //入力データ作成
                CalculationComponent.InputS_Parameter(dtSP, caseID, "RANDOM", sdc.RandomComboBox.Text);
                CalculationComponent.InputS_Parameter(dtSP, caseID, "OUTPUT_LIST", intOutList.ToString());
                if (0 < rowCount)
                {
                    CalculationComponent.InputS_Parameter(dtSP, caseID, "MIN_ITERATION", sdc.SimulationMinCountComboBox.Text);
                    CalculationComponent.InputS_Parameter(dtSP, caseID, "MAX_ITERATION", sdc.SimulationMaxCountComboBox.Text);
                    CalculationComponent.InputS_Parameter(dtSP, caseID, "TRUNCATIONERROR", sdc.SimulationEndErrorTextBox.Text);
                }
                //テーブルデータの読込
                string filterString = string.Format("PROJECT_ID = '{0}' AND CASE_ID = '{1}'", projectID, caseID);
                var dataRow = dsSimulation.Tables[TableName.SIMULATION.ToString()].Select(filterString);
                if (dataRow.Length != 1) { throw new System.Exception("致命的なエラーが発生しました。"); }

                // TERM_F chooses which result option is stored. True stores the pollutant
                // contribution as LT_RESULT, and false stores the short-term option as ST_RESULT.
                if (System.Convert.ToBoolean(dataRow[0]["TERM_F"]))
                {
                    CalculationComponent.InputS_Parameter(dtSP, caseID, "LT_RESULT", intPollutantContribution.ToString());
                }
                else
                {
                    CalculationComponent.InputS_Parameter(dtSP, caseID, "ST_RESULT", intShortOption.ToString());
                }
                // The edited rows are turned into queries and executed on a new connection. This
                // happens before the calculation call at the end, so the new parameters are saved
                // when it runs.
                var queries = CalculationComponent.SubmitChangeSimulation(dsSimulation, ProjectInfo.ProjectID);
                using (var db = Common.GetDbInstance())
                {
                    db.ExecuteQueries(queries.ToArray());
                }
            }
            //一時ファイルのフォルダのクリア
            Common.ClearTmpFolder();

            //演算処理本体のメソッド
            CalculationComponent.Caluculation2(caseID, true);
        }
    }
}
