/*
 * Carries one case's settings from the SIMULATION table. The constructor fills the identifying
 * fields from its arguments and gives every calculation option a default value.
 */
using DALROTRA.Resources;
using System;

namespace DALROTRA
{
    //SIMULATIONテーブルに登録されている情報
    internal struct SimulationInfo
    {
        public int CaseID;
        public string CaseName;
        public bool TermFlg;
        public string ChemicalName;
        public double MolarWeight;
        public bool AspectFlg;
        public double Dmc;//吸着パラメータ
        public string SettingHash;
        public string ResultHash;

        public int OutputList;
        public int Random;
        public int MinInteration;
        public int MaxInteration;
        public double Truncationerror;
        public int StMeteorology;
        public int StResult;
        public int LtMeteorology;
        public int LtResult;

        public SimulationInfo(int caseID, string caseName, bool bTerm, string chemicalName, double molarWeight, bool bAspect,string settingHash,string resultHash)
        {
            this.CaseID = caseID;
            this.CaseName = caseName;
            this.TermFlg = bTerm;
            this.ChemicalName = chemicalName;
            this.MolarWeight = molarWeight;
            this.AspectFlg = bAspect;
            this.SettingHash = settingHash;
            this.ResultHash = resultHash;

            this.Dmc = 0;
            this.OutputList = (int)MethodList.INSTANTANEOUS;
            // Random defaults to ON when the term flag is set and OFF otherwise. Both iteration
            // counts default to 5, the truncation error to 0.030, and the four meteorology and
            // result fields to -1.
            this.Random = bTerm ? (int)RandomList.ON : (int)RandomList.OFF;
            this.MinInteration = 5;
            this.MaxInteration = 5;
            this.Truncationerror = 0.030;
            this.StMeteorology = -1;
            this.StResult = -1;
            this.LtMeteorology = -1;
            this.LtResult = -1;
        }
    }
}
