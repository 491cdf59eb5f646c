/*
 * Maps each TableName value to its main ID column, secondary ID column, name column and Japanese
 * display name through extension methods. Each method indexes a 26-entry string array by the
 * enum's integer value, so the arrays must stay in step with TableName. A value outside 0 to 25
 * throws IndexOutOfRangeException. An empty string marks an entry that has no such column.
 */
using System;

namespace DALROTRA
{
    public static class TableNameHelper
    {
        //MainIDColumnを主キーとして使うテーブル
        public static string MainIDColumn(this TableName name)
        {
            // Several entries share one ID column. CheckValues uses this column to exclude the
            // current row in its duplicate-name checks.
            return new string[] { "PROJECT_ID", "BUILDING_ID", "BUILDING_ID", "BUILDING_ID",
                "LINE_ID", "LINE_ID", "LINE_ID", "POINT_ID", "POINT_ID", "POINT_ID", "RECEPTOR_ID", "RECEPTOR_ID",
                "CASE_ID", "CASE_ID", "CASE_ID", "CASE_ID", "CASE_ID",
                "PATTERN_ID", "PATTERN_ID", "PATTERN_ID", "LTM_ID", "LTM_ID", "LTM_ID", "STM_ID", "STM_ID", "SUBSTANCE_ID" }
            [Convert.ToInt32(name)];
        }
        //サブIDカラム
        public static string SubIDColumn(this TableName name)
        {
            // Only three entries have a secondary column, and all of them are CASE_ID.
            return new string[]{"","","","",
                "","","CASE_ID","","CASE_ID","CASE_ID",
                "","","","","","","","","","","","","","","",""}
            [Convert.ToInt32(name)];
        }
        //NameColumnを持つテーブル
        public static string NameColumn(this TableName name)
        {
            // CheckValues compares the user's name against this column.
            return new string[] { "PROJECT_NAME", "BUILDING_NAME", "BUILDING_NAME", "",
                "LINE_NAME", "", "", "POINT_NAME", "", "", "RECEPTOR_NAME", "",
                "CASE_NAME", "", "", "", "", "PATTERN_NAME",  "", "", "LTM_NAME", "", "", "STM_NAME", "", "SUBSTANCE_NAME" }
            [Convert.ToInt32(name)];
        }

        public static string DisplayName(this TableName name)
        {
            return new string[] { "プロジェクト", "建屋", "敷地境界", "建屋（敷地境界）座標",
                "線源", "線源座標", "線源詳細", "点源", "点源詳細", "粒径情報",
                "計算点", "計算点座標", "計算ケース", "計算パラメータ", "計算結果", "計算結果データ","計算結果ファイル",
                "稼動パターン","稼動率","休日","長期気象","長期気象データ","長期気象クラス","短期気象","短期気象データ","計算対象物質" }
            [Convert.ToInt32(name)];
        }

    }
}
