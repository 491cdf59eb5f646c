/*
 * Shows the buildings registered for the current project in a checkbox list and keeps the checks
 * in step with S_PARAMETER rows, where ITEM is 'BUILDING' and VALUE holds a building ID for the
 * current case. RefreshBuildingListView loads everything into _ds and rebuilds the list. The
 * create, edit, copy and delete handlers each change the database and then call it again, so the
 * list and button states are rebuilt after every change. Checking or unchecking a row writes to
 * S_PARAMETER at once, with no save step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 建屋画面用UserControl
    /// </summary>
    public partial class buildingControl : UserControl
    {
        // プロジェクトID
        private int _projectID = 0;
        // ケースID
        private int _caseID = 0;
        // リストビューに表示するデータ
        private DataSet _ds;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="caseID">ケースID</param>
        public buildingControl(int projectID, int caseID)
        {
            InitializeComponent();

            // フォントの変更
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont, null).ToString();
            // The font name comes from the settings at 9 points and replaces the font the designer
            // set.
            Font = new Font(fontName, 9);

            // 親画面から引き継ぎ
            _projectID = projectID;
            _caseID = caseID;

            // リストビュー初期設定
            BuildingListView.FullRowSelect = true;
            BuildingListView.GridLines = true;
            BuildingListView.Sorting = SortOrder.None;
            BuildingListView.View = View.Details;
            BuildingListView.HideSelection = false;
            BuildingListView.CheckBoxes = true;
            // ヘッダー作成
            BuildingListView.Columns.Clear();
            // Column order matters: the copy handler reads the name from sub-item 0, and
            // BuildingListView_Resize sizes columns by index.
            BuildingListView.Columns.Add("建屋名", 200, HorizontalAlignment.Left);
            BuildingListView.Columns.Add("高さ[m]", 100, HorizontalAlignment.Right);
            BuildingListView.Columns.Add("最終更新日", 200, HorizontalAlignment.Left);

            // リストビュー更新
            RefreshBuildingListView();
        }
        /// <summary>
        /// リストビュー更新
        /// </summary>
        private void RefreshBuildingListView()
        {
            BuildingListView.Items.Clear();

            // テーブルBUILDINGから登録済みのデータでプロジェクトが一致するデータを取得する
            int[] ids = Common.GetRegisteredIDs(TableName.BUILDING, _projectID);
            // The same BUILDING_ID condition built from the registered IDs limits both the
            // building rows and their coordinate rows to this project.
            string coordSql = string.Format("SELECT * FROM BUILDING_COORDINATES WHERE BUILDING_ID {0}", Common.Array2StringID(ids));
            var sqls = new Dictionary<string, string>();
            sqls.Add("BUILDING", string.Format("SELECT * FROM BUILDING WHERE BUILDING_ID {0}", Common.Array2StringID(ids)));
            sqls.Add("BUILDING_COORDINATES", coordSql);
            // The VALUE column of these rows holds the IDs of buildings checked for this case, and
            // is read below to restore the checkboxes.
            sqls.Add("S_PARAMETER", string.Format("SELECT * FROM S_PARAMETER WHERE ITEM = 'BUILDING' AND CASE_ID = {0}", _caseID));

            using (var db = Common.GetDbInstance())
            {
                // The dictionary keys become the table names used below, such as
                // _ds.Tables["BUILDING"].
                _ds = db.SelectData(sqls);
            }

            foreach (DataRow buildingRecord in _ds.Tables["BUILDING"].Rows)
            {
                string[] data = new string[] {
                    buildingRecord["BUILDING_NAME"].ToString(),
                    buildingRecord["BUILDING_HEIGHT"].ToString(),
                    string.Format("{0:yyyy/MM/dd}", buildingRecord["UPDATE_DATE"].ToString())
                };

                ListViewItem item = new ListViewItem(data);
                // The Tag holds BUILDING_ID. GetSelectedItem, copy, delete and ItemCheck all read
                // the ID back from here, not from the visible text.
                item.Tag = buildingRecord["BUILDING_ID"];
                BuildingListView.Items.Add(item);
            }

            // 使用する建屋にチェックボックスのチェックを入れる
            var activeItems = _ds.Tables["S_PARAMETER"].Select();
            List<int> list = new List<int>();
            foreach (DataRow item in activeItems)
            {
                list.Add(Convert.ToInt32(item["VALUE"]));
            }
            for (int i = 0; i < BuildingListView.Items.Count; i++)
            {
                ListViewItem item = BuildingListView.Items[i];
                int id = Convert.ToInt32(item.Tag);
                // Example: if S_PARAMETER lists IDs {3, 7} and this item's Tag is 7, IndexOf
                // returns 1, so the item is checked. An ID not in the list gives -1, so the item
                // is left unchecked.
                item.Checked = -1 < Array.IndexOf(list.ToArray(), id) ? true : false;
            }

            // A rebuilt list has no selection, so edit, copy and delete start disabled.
            SetButtonState(false);
        }
        /// <summary>
        /// ボタン活性状態のリセット
        /// </summary>
        /// <param name="bvl"></param>
        private void SetButtonState(bool bvl, int selectedItems = -1)
        {
            // With no selection, every button goes off, whatever bvl says.
            if (selectedItems == 0)
            {
                bvl = false;
            }
            // Edit needs exactly one selected row, while copy and delete accept several. Example:
            // bvl true with 3 selected turns edit off and copy and delete on. The default of -1
            // with bvl false turns all three off.
            BuildingEditButton.Enabled = bvl && selectedItems == 1 ? true : false;
            BuildingCopyButton.Enabled = bvl ? true : false;
            BuildingDeleteButton.Enabled = bvl ? true : false;
        }
        /// <summary>
        /// 選択されたデータIDを取得
        /// </summary>
        /// <returns></returns>
        private int GetSelectedItem()
        {
            // Returns -1 unless exactly one row is selected. The edit button is only enabled in
            // that case.
            if (BuildingListView.SelectedItems.Count != 1)
            {
                return -1;
            }

            try
            {
                var index = BuildingListView.SelectedIndices[0];
                return Convert.ToInt32(BuildingListView.Items[index].Tag);
            }
            catch (ArgumentOutOfRangeException)
            {
                return -1;
            }
        }
        /// <summary>
        /// 新規ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingRegistrationButton_Click(object sender, EventArgs e)
        {
            using (var buildingMapMake = new MapMake(MapType.Building, "", -1))
            {
                buildingMapMake.Text = "建屋の設定";
                // The host form is hidden while the modal dialog runs and shown again after it
                // closes. The list is then reloaded to pick up anything the dialog saved.
                FindForm().Hide();
                buildingMapMake.ShowDialog();
                FindForm().Show();
            }

            RefreshBuildingListView();
        }
        /// <summary>
        /// 編集ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingEditButton_Click(object sender,EventArgs e)
        {
            int dataID = GetSelectedItem();
            // dataID is the Tag of the single selected row, which tells the dialog which building
            // to open.
            using (var buildingMapMake = new MapMake(MapType.Building, "", dataID))
            {
                buildingMapMake.MinimumSize = new Size(250, 350);
                buildingMapMake.Text = "建屋の編集";
                FindForm().Hide();
                buildingMapMake.ShowDialog();
                FindForm().Show();
            }

            RefreshBuildingListView();
        }
        /// <summary>
        /// 複製ボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingCopyButton_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in BuildingListView.SelectedItems)
            {
                int oldID = Convert.ToInt32(item.Tag);
                // The new name is built from the first column's text, the building name, for this
                // project.
                string copyName = Common.CreateCopyName(item.SubItems[0].Text, TableName.BUILDING, _projectID);
                int newID = Common.GetMaxID(TableName.BUILDING);

                // Each selected building is copied under the new ID and name, with _caseID also
                // passed to CopyDbTable.
                Common.CopyDbTable(TableName.BUILDING, oldID, newID, copyName, _caseID);
            }

            RefreshBuildingListView();
        }
        /// <summary>
        /// 削除ボタンクリック
        ///    UIの表示更新とS_PARAMETERテーブルのデータは続けて操作するので、
        ///    利便性のため各フォームの値は引数では受け取らない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingDeleteButton_Click(object sender, EventArgs e)
        {
            List<int> deletedID = new List<int>();
            if (MessageBox.Show("選択された建屋を削除します。\r\nよろしいですか？", "確認",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button3) == DialogResult.Yes)
            {
                foreach (var item in BuildingListView.SelectedItems)
                {
                    int id = Convert.ToInt32(((ListViewItem)item).Tag);
                    deletedID.Add(id);
                    // Each ID is collected while its BUILDING data is deleted, so the S_PARAMETER
                    // cleanup below can run for the same IDs.
                    Common.DeleteDbData(TableName.BUILDING, id, -1);
                }

                // S_PARAMETERからデータを消す
                if (0 < deletedID.Count)
                {
                    var sqls = new List<string>();
                    foreach (int id in deletedID)
                    {
                        // This condition has no CASE_ID, so the building's use flag is removed for
                        // every case, not only the current one.
                        sqls.Add(string.Format("DELETE FROM S_PARAMETER WHERE ITEM = 'BUILDING' AND VALUE ='{0}'", id));
                    }

                    using (var db = Common.GetDbInstance())
                    {
                        db.ExecuteQueries(sqls.ToArray());
                    }
                }
            }

            // The list is reloaded even when the user answers No.
            RefreshBuildingListView();
        }
        /// <summary>
        /// 閉じるボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingExitButton_Click(object sender, EventArgs e)
        {
            FindForm().Close();
        }
        /// <summary>
        /// リストビューのチェックボックスクリック
        ///     使用する建屋の存在情報はS_PARAMETERテーブルに書き込む
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so the new state is taken from
            // e.NewValue rather than from the item.
            int id = Convert.ToInt32(BuildingListView.Items[e.Index].Tag);
            string sql = "";
            if (e.NewValue == CheckState.Checked)
            {
                // REPLACE INTO writes the row for this case and building, setting UPDATE_DATE to
                // the current local time.
                sql = string.Format("REPLACE INTO S_PARAMETER (CASE_ID, ITEM, VALUE, UPDATE_DATE) VALUES ({0}, '{1}', '{2}', '{3}')",
                                        _caseID, "BUILDING", id, DateTime.Now.ToLocalTime().ToString());
            }
            else if(e.NewValue == CheckState.Unchecked)
            {
                // Unchecking removes only the row for the current case. Rows for other cases are
                // left alone.
                sql = string.Format("DELETE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}' AND VALUE = '{2}'",
                                       _caseID, "BUILDING", id);
            }

            using (var db = Common.GetDbInstance())
            {

                db.ExecuteNonQuery(sql);
            }
        }
        /// <summary>
        /// リストビューの選択状態変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Passing the live selection count lets SetButtonState apply its rules for zero,
                // one or many rows.
                SetButtonState(true, BuildingListView.SelectedItems.Count);
            }
            catch (ArgumentOutOfRangeException)
            {
                SetButtonState(false);
            }
        }
        /// <summary>
        /// Resizeは画面の初期化時にも発生する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BuildingListView_Resize(object sender, EventArgs e)
        {
            // リストビューの幅に合わせて表示を調整
            if (2 < BuildingListView.Columns.Count)
            {
                // Resize also fires inside InitializeComponent, before the constructor adds the
                // columns, which is why the count is checked first.
                int w = BuildingListView.Width;
                BuildingListView.Columns[2].Width = 130;
                BuildingListView.Columns[1].Width = 100;
                // The name column takes whatever width the fixed 130 and 100 leave. Example: a
                // width of 600 gives 370 + 100 + 130 = 600.
                BuildingListView.Columns[0].Width = w - 230;
            }

            // 背景色の再設定
            for (int i = 0; i < BuildingListView.Items.Count; i++)
            {
                // Even-indexed rows are painted GhostWhite and odd rows keep the default color.
                // This striping happens only here, on resize.
                if (i % 2 == 0)
                {
                    BuildingListView.Items[i].BackColor = Color.GhostWhite;
                }
            }
        }

    }
}
