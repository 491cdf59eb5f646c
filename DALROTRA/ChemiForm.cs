/*
 * Shows the substances from ChemiComponent in a read-only grid, rebuilt through
 * RefreshDataGridView on construction, on Load and after every new, edit or delete action. New and
 * Edit open SubstanceForm modally while this form is hidden. Delete builds an ID list and runs a
 * DELETE statement after a Yes/No confirmation. The grid's hidden column 3 holds the numeric
 * USER_DEFINE flag, and both Edit and Delete read it to act only on user-defined substances. Only
 * the constructor that takes a path fills the grid.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;

namespace DALROTRA
{
    /// <summary>
    /// 化学物質編集画面
    /// </summary>
    public partial class ChemiForm : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ChemiForm()
        {
            InitializeComponent();

            // The font name comes from the settings and the size is fixed at 9 points, replacing
            // the font set in the designer.
            string strFont = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            this.Font = new Font(strFont, 9);
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="strIniFilePath"></param>
        public ChemiForm(string strIniFilePath)
        {
            InitializeComponent();

            string strFont = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            this.Font = new Font(strFont, 9);

            InitializeTable(strIniFilePath);
            RefreshDataGridView();
            // Mono は表示時に一覧の列を作り直すため、表示時に列の設定をやり直す
            this.Load += (o, e) => RefreshDataGridView();
        }

        /// <summary>
        /// 表の初期化
        /// </summary>
        /// <param name="strIniFilePath">設定ファイルパス（*.ini）</param>
        private void InitializeTable(string strIniFilePath)
        {
        }

        /// <summary>
        /// リスト表示を更新する
        /// </summary>
        private void RefreshDataGridView()
        {
            try
            {
                using (DataSet ds = DALROTRA.ChemiComponent.ChemicalSubstanceDataSet())
                using (DataTable dt = ds.Tables[0])
                {
                    // The copy adds USER_DEFINE2, a text column, directly after the numeric flag,
                    // so the bound grid has exactly six columns in the order the arrays below
                    // expect.
                    DataTable dataTable = new DataTable();
                    dataTable.Columns.Add("SUBSTANCE_ID", Type.GetType("System.Int32"));
                    dataTable.Columns.Add("SUBSTANCE_NAME", Type.GetType("System.String"));
                    dataTable.Columns.Add("MOLAR_WEIGHT", Type.GetType("System.Single"));
                    dataTable.Columns.Add("USER_DEFINE", Type.GetType("System.Int32"));
                    dataTable.Columns.Add("USER_DEFINE2", Type.GetType("System.String"));
                    dataTable.Columns.Add("UPDATE_DATE", Type.GetType("System.String"));

                    foreach (DataRow row in dt.Rows)
                    {
                        DataRow newRow = dataTable.NewRow();
                        newRow["SUBSTANCE_ID"] = row["SUBSTANCE_ID"];
                        newRow["SUBSTANCE_NAME"] = row["SUBSTANCE_NAME"];
                        newRow["MOLAR_WEIGHT"] = row["MOLAR_WEIGHT"];
                        newRow["USER_DEFINE"] = row["USER_DEFINE"];
                        // Any nonzero flag shows as "YES" and 0 as "NO", so a flag of 1 becomes
                        // "YES".
                        newRow["USER_DEFINE2"] = Convert.ToBoolean(row["USER_DEFINE"]) ? "YES" : "NO";
                        newRow["UPDATE_DATE"] = row["UPDATE_DATE"];
                        dataTable.Rows.Add(newRow);
                    }
                    // Binding creates grid columns in the table's column order, and the loop below
                    // addresses them only by position.
                    SubstanceDataGridView.DataSource = dataTable;
                    SubstanceDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
                    SubstanceDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
                }

                // These four arrays are parallel, with six entries each: entry i configures grid
                // column i, so a change to the column list must be made in all four.
                string[] strTitle = { "", "物質名", "分子量", "ユーザ定義", "ユーザ定義", "更新日" };
                int[] iWidth = { 50, 500, 80, 50, 50, 120 };
                DataGridViewContentAlignment[] aliegnment = {DataGridViewContentAlignment.MiddleRight,DataGridViewContentAlignment.MiddleLeft,
                                                             DataGridViewContentAlignment.MiddleRight, DataGridViewContentAlignment.MiddleCenter,
                                                             DataGridViewContentAlignment.MiddleCenter,DataGridViewContentAlignment.MiddleLeft };
                DataGridViewColumnSortMode[] SortMode = { DataGridViewColumnSortMode.NotSortable, DataGridViewColumnSortMode.NotSortable, 
                                                          DataGridViewColumnSortMode.NotSortable, DataGridViewColumnSortMode.NotSortable,
                                                          DataGridViewColumnSortMode.NotSortable, DataGridViewColumnSortMode.NotSortable };
                // 列の設定
                for (int i = 0; i < strTitle.Length; i++)
                {
                    SubstanceDataGridView.Columns[i].HeaderText = strTitle[i];
                    SubstanceDataGridView.Columns[i].ReadOnly = true;
                    SubstanceDataGridView.Columns[i].Width = iWidth[i];

                    SubstanceDataGridView.Columns[i].DefaultCellStyle.Alignment = aliegnment[i];
                    SubstanceDataGridView.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    SubstanceDataGridView.Columns[i].SortMode = SortMode[i];
                }
                // This hides the numeric flag and leaves the YES/NO text visible; Edit and Delete
                // still read the hidden cell through Cells[3].
                SubstanceDataGridView.Columns[3].Visible = false;

                SubstanceDataGridView.AlternatingRowsDefaultCellStyle.BackColor = Color.Lavender;

                SubstanceDataGridView.RowHeadersWidth = 40;

                // 初期表示はID降順でソートする
                SubstanceDataGridView.Sort(SubstanceDataGridView.Columns[0], ListSortDirection.Descending);
            }
            catch (Exception ex)
            {
                // Any exception during loading or column setup is shown with its stack trace, and
                // the grid is left as far as it got.
                MessageBoxComment.ErrorMessage(ex.Message + "\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 新規ボタン押下時
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベントデータ</param>
        private void RegistrationButton_Click(object sender, EventArgs e)
        {
            // An ID of -1, an empty name and a weight of 0 are what this form passes to
            // SubstanceForm for a new substance.
            using (SubstanceForm regForm = new SubstanceForm(-1, "", 0.0f))
            {
                // The list is hidden while the modal dialog is open and shown again after it
                // closes; the refresh afterwards runs whether or not anything was saved.
                this.FindForm().Hide();
                regForm.ShowDialog();
                this.FindForm().Show();
            }
            RefreshDataGridView();
        }

        /// <summary>
        /// 編集ボタン押下時
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベントデータ</param>
        private void EditButton_Click(object sender, EventArgs e)
        {
            // Edit works on the first selected row; with no row selected, nothing is edited.
            if (SubstanceDataGridView.SelectedRows.Count == 0)
            {
                return; // 編集しない。
            }
            DataGridViewRow dr = SubstanceDataGridView.SelectedRows[0];

            // Cells[3] is the hidden USER_DEFINE value, and 0 marks a substance that cannot be
            // edited.
            if (Convert.ToInt32(dr.Cells[3].Value) == 0)
            {
                MessageBoxComment.ErrorMessage("編集可能な物質はユーザ定義物質のみです。");
                return; // 編集しない。
            }

            int id = Convert.ToInt32(dr.Cells[0].Value);
            string name = dr.Cells[1].Value.ToString();
            // The variable named wait holds the molar weight taken from column 2.
            float wait = Convert.ToSingle(dr.Cells[2].Value);
            using (SubstanceForm regForm = new SubstanceForm(id, name, wait))
            {
                this.FindForm().Hide();
                regForm.ShowDialog();
                this.FindForm().Show();
            }
            RefreshDataGridView();
        }

        /// <summary>
        /// 削除ボタン押下時
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベントデータ</param>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Each eligible ID is appended with a leading ", ", so selected user rows 12 and 15
            // give ", 12, 15".
            StringBuilder deleteIDList = new StringBuilder();
            foreach (DataGridViewRow dr in SubstanceDataGridView.SelectedRows)
            {
                int id = System.Convert.ToInt32(dr.Cells[0].Value);
                // Only a flag of exactly 1 qualifies; other selected rows are skipped without a
                // message.
                if (System.Convert.ToInt32(dr.Cells[3].Value) == 1)
                {
                    // システム定義でなければ対象。
                    deleteIDList.AppendFormat(", {0}", id);
                }
            }
            // The list is empty when no selected row is user-defined, including when nothing is
            // selected.
            if (deleteIDList.ToString().Length == 0)
            {
                MessageBoxComment.ErrorMessage("削除できるのはユーザ定義物質のみです。");
                return; // 削除しない。
            }
            DialogResult result = MessageBox.Show("選択された計算対象物質を削除します（ユーザ定義物質のみです）。\r\nよろしいですか？"
                , "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                // Substring(1) drops the first comma, so ", 12, 15" becomes " 12, 15" and the
                // statement ends in IN ( 12, 15).
                string strSQL = string.Format("DELETE FROM CHEMICAL_SUBSTANCE WHERE SUBSTANCE_ID IN ({0})"
                    , deleteIDList.ToString().Substring(1));
                using (IDatabase dbAccess = Common.GetDbInstance())
                {
                    dbAccess.ExecuteNonQuery(strSQL);
                }
            }
            // The refresh also runs when the user answers No.
            RefreshDataGridView();
        }

        /// <summary>
        /// 閉じるボタン押下時
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベントデータ</param>
        private void EndButton_Click(object sender, EventArgs e)
        {
            // Because this class is itself a Form, FindForm resolves to this window.
            this.FindForm().Close();
        }

        /// <summary>
        /// リスト表示選択変更時
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベントデータ</param>
        private void SubstanceDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            int devmeteCnt = SubstanceDataGridView.SelectedRows.Count;

            // Edit needs exactly one selected row, while Delete is enabled for one or more rows.
            EditButton.Enabled = (devmeteCnt == 1) ? true : false;
            DeleteButton.Enabled = (devmeteCnt == 0) ? false : true;
        }
    }
}
