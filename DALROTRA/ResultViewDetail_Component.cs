/*
 * Validates legend-position and contour-level input from WinForms text boxes and fills a combo box
 * with unit choices. Each validator checks its boxes in order and stops at the first failure: it
 * shows a message through MessageBoxComment, focuses the offending box and returns false. True
 * means every check passed. The unit list is built from rows of the UNIT table filtered on
 * SOURCE_TYPE, each wrapped in a UnitMember, and that list becomes the combo box's data source.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace DALROTRA
{
	public class ResultViewDetail_Component
	{
        /// <summary>
        /// 表示位置（X座標、Y座標）のチェック
        /// </summary>
        public bool validateLegendXY(TextBox XtextBox, TextBox YtextBox)
        {
            // X is checked before Y, and presence before integer format, so only the earliest
            // failing check produces a message.
            if (!CheckData.InputCheck(XtextBox.Text))
            {
                MessageBoxComment.InputError("凡例のX方向の表示位置");
                XtextBox.Focus();
                return false;
            }
            if (!CheckData.IntegerCheck(XtextBox.Text))
            {
                MessageBoxComment.IntegerError("凡例のX方向の表示位置");
                XtextBox.Focus();
                return false;
            }
            if (!CheckData.InputCheck(YtextBox.Text))
            {
                MessageBoxComment.InputError("凡例のY方向の表示位置");
                YtextBox.Focus();
                return false;
            }
            if (!CheckData.IntegerCheck(YtextBox.Text))
            {
                MessageBoxComment.IntegerError("凡例のY方向の表示位置");
                YtextBox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// コンター値のチェック
        /// </summary>
        public bool validateLevel(int Count, TextBox[] textBoxes)
        {
            // Only the first Count boxes are examined, so Count must not exceed the array length;
            // a Count of zero returns true.
            for (int i = 0; i < Count; i++)
            {
                if (!CheckData.InputCheck(textBoxes[i].Text))
                {
                    MessageBoxComment.InputError("コンター値");
                    textBoxes[i].Focus();
                    return false;
                }

                if (!CheckData.RealCheck(textBoxes[i].Text))
                {
                    MessageBoxComment.RealError("コンター値");
                    textBoxes[i].Focus();
                    return false;
                }

                // The first level must be strictly positive; for example, 0 or -1.5 is rejected.
                if (i == 0)
                {
                    if (Convert.ToDouble(textBoxes[i].Text) <= 0)
                    {
                        MessageBoxComment.ErrorMessage("コンター値は正の値を指定して下さい。");
                        textBoxes[i].Focus();
                        return false;
                    }
                }

                if (i > 0)
                {
                    // Levels must strictly increase: for 1, 2, 2 the third box fails because 2 >=
                    // 2. The previous box already passed the real-number check in the prior
                    // iteration.
                    if (Convert.ToDouble(textBoxes[i - 1].Text) >= Convert.ToDouble(textBoxes[i].Text))
                    {
                        MessageBoxComment.ErrorMessage("コンター値は小さいものから順に指定して下さい。");
                        textBoxes[i].Focus();
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 単位リスト取得
        /// </summary>
        /// <param name="cmbBox">表示対象のコンボボックス</param>
        public void getUnitList(ComboBox cmbBox)
        {
            // The data source is detached first because WinForms does not allow Items to be
            // modified while DataSource is set.
            cmbBox.DataSource = null;
            cmbBox.Items.Clear();
            DataRow[] drs = ResultComponent.GetUnit().Tables["UNIT"].Select("SOURCE_TYPE = 2");
            ArrayList unitList = new ArrayList();
            foreach (DataRow dr in drs)
            {
                unitList.Add(new UnitMember(dr["UNIT_NAME"].ToString(), Convert.ToInt32(dr["UNIT_ID"])));

            }
            cmbBox.DataSource = unitList;
            cmbBox.DisplayMember = "UNIT_NAME";
            cmbBox.ValueMember = "UNIT_ID";
        }
    }

    /// <summary>
    /// 単位メンバ情報
    /// </summary>
    class UnitMember
    {
        /// <summary>
        /// Set only by the constructor and exposed through read-only properties.
        /// </summary>
        string strUnitName;
        int intUnitID;

        // コンストラクタ
        public UnitMember(string unitName, int unitID)
        {
            this.strUnitName = unitName;
            this.intUnitID = unitID;
        }

        // 単位IDプロパティ
        public int unit_id
        {
            get { return this.intUnitID; }
        }

        public string unit_name
        {
            get { return this.strUnitName; }
        }
    }
}
