/*
 * Lists short-term meteorology records by name and last update date, filled from
 * MetComponent.ReadoutMetData(false), and runs the new, edit, copy, delete and output actions on
 * them. Each row's Tag holds its STM_ID, which the handlers convert back to int. Handlers that
 * change data end with RefreshMeteorologyListView, so the view is rebuilt from the ST_METEOROLOGY
 * table. SetButtonState enables the buttons from the selection count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    public partial class ST_MeteorologyControl : UserControl
    {
        private Point mousePoint;

        public ST_MeteorologyControl()
        {
            InitializeComponent();

            // フォントの設定
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            // The settings font replaces the designer's at size 9 before the columns are built.
            this.Font = new System.Drawing.Font(fontName, 9);

            // ListViewの設定
            MeteorologyListView.FullRowSelect = true;
            MeteorologyListView.GridLines = true;
            MeteorologyListView.Sorting = SortOrder.None;
            MeteorologyListView.View = View.Details;
            MeteorologyListView.HideSelection = false;
            // Two columns, in the order of the two subitems built in RefreshMeteorologyListView;
            // their widths are reset on Resize.
            MeteorologyListView.Columns.Add("短期気象管理名", 560, HorizontalAlignment.Left);
            MeteorologyListView.Columns.Add("最終更新日", 130, HorizontalAlignment.Left);

            // 一覧作成
            RefreshMeteorologyListView();
        }

        /// <summary>
        /// Clears and refills the whole view, so it can follow any change without tracking which
        /// rows moved.
        /// </summary>
        private void RefreshMeteorologyListView()
        {
            // 一覧をクリア
            MeteorologyListView.Items.Clear();

            // 短期気象テーブルからデータを取得してユーザーの気象を一覧に追加する。
            var dt = MetComponent.ReadoutMetData(false);
            foreach (DataRow datarow in dt.Tables["ST_METEOROLOGY"].Rows)
            {
                var lvitem = new ListViewItem(new string[] {
                    datarow["STM_NAME"].ToString(),         // 短期気象名
                    string.Format("{0:yyyy/MM/dd}", datarow["UPDATE_DATE"]) // 最終更新日
                });
                // Tag carries the record ID; the displayed name is not used to find the record.
                lvitem.Tag = datarow["STM_ID"];
                MeteorologyListView.Items.Add(lvitem);

            }
        }

        private void MeteorologyRegistrationButton_Click(object sender, EventArgs e)
        {
            // -1 goes in place of a row ID; the host form stays hidden until the modal dialog
            // closes, and the list is then rebuilt.
            using (var form = new ShortTermMetForm(-1))
            {
                this.FindForm().Hide();
                form.ShowDialog();
                this.FindForm().Show();
            }
            RefreshMeteorologyListView();
        }

        private void MeteorologyEditButton_Click(object sender, EventArgs e)
        {
            // Does nothing unless exactly one row is selected.
            if (MeteorologyListView.SelectedItems.Count != 1) { return; }

            var lvitem = MeteorologyListView.SelectedItems[0];
            using (var form = new ShortTermMetForm(Convert.ToInt32(lvitem.Tag)))
            {
                this.FindForm().Hide();
                form.ShowDialog();
                this.FindForm().Show();
            }
            RefreshMeteorologyListView();
        }

        private void MeteorologyCopyButton_Click(object sender, EventArgs e)
        {
            const int OWNERID_NONE = -1; // 管理テーブルを持たないデータ
            var id = OWNERID_NONE;

            // With nothing selected the loop is skipped; otherwise each selected row gets a copy
            // name and the ID from Common.GetMaxID.
            foreach (ListViewItem item in MeteorologyListView.SelectedItems)
            {
                id = Convert.ToInt32(item.Tag);
                var newName = Common.CreateCopyName(item.Text, TableName.ST_METEOROLOGY, OWNERID_NONE);
                var newId = Common.GetMaxID(TableName.ST_METEOROLOGY);
                Common.CopyDbTable(TableName.ST_METEOROLOGY, id, newId, newName, OWNERID_NONE);
            }
            RefreshMeteorologyListView();
        }

        private void MeteorologyDeleteButton_Click(object sender, EventArgs e)
        {
            var deleteIDs = new List<int>();
            if (MessageBox.Show("選択された短期気象データを削除します。\r\nよろしいですか？",
                    "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                const int OWNERID_NONE = -1;
                var id = OWNERID_NONE;
                foreach (ListViewItem item in MeteorologyListView.SelectedItems)
                {
                    id = Convert.ToInt32(item.Tag);
                    deleteIDs.Add(id);
                    Common.DeleteDbData(TableName.ST_METEOROLOGY, id, OWNERID_NONE);
                }

                // Runs only after confirmation; each deleted ID becomes one S_PARAMETER delete
                // matching ITEM 'ST_METEOROLOGY' and VALUE as text, so ID 12 matches VALUE '12'.
                if (0 < deleteIDs.Count)
                {
                    // 削除したIDがグローバルパラメータの値になっていたら削除する
                    var queries = new List<string>();
                    foreach (var i in deleteIDs)
                    {
                        queries.Add(string.Format("DELETE FROM S_PARAMETER WHERE ITEM = 'ST_METEOROLOGY' AND VALUE = '{0}'", i));
                    }
                    using (var db = Common.GetDbInstance())
                    {
                        db.ExecuteQueries(queries.ToArray());
                    }
                }
            }
            RefreshMeteorologyListView();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Called once before the loop, even when no row is selected.
            MetComponent.UpdateStmWD();

            foreach (ListViewItem li in MeteorologyListView.SelectedItems)
            {
                MetComponent.OutputSTMetData(Convert.ToInt32(li.Tag), li.Text);
            }
        }

        private void MeteorologyCloseButton_Click(object sender, EventArgs e)
        {
            this.FindForm().Close();
        }

        private void MeteorologyListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The live count lets SetButtonState tell none, one and several apart; the catch
                // path passes false and disables edit, copy and delete.
                SetButtonState(true, MeteorologyListView.SelectedItems.Count);
            }
            catch (ArgumentOutOfRangeException)
            {
                // 選択アイテムがContainsFocus = falseでも取得されることがあるようなのでそれ対策
                // ※二重で評価されることはない
                SetButtonState(false);
            }
        }

        private void SetButtonState(bool bvl, int selectedItems = -1)
        {
            // Edit needs a count of exactly 1, and copy and delete need at least 1; the default of
            // -1 only arrives with bvl false.
            if (selectedItems == 0) { bvl = false; }
            MeteorologyEditButton.Enabled = bvl && selectedItems == 1;
            MeteorologyCopyButton.Enabled = bvl;
            MeteorologyDeleteButton.Enabled = bvl;
        }

        private void MeteorologyListView_MouseDown(object sender, MouseEventArgs e)
        {
            mousePoint = new Point(e.X, e.Y);
        }
        private void MeteorologyListView_Resize(object sender, EventArgs e)
        {
            var width = MeteorologyListView.Width;

            // Skipped until the constructor has added both columns.
            if (1 < MeteorologyListView.Columns.Count)
            {
                // The name column takes all but the 130-pixel date column, so a width of 811 gives
                // 681.
                MeteorologyListView.Columns[0].Width = width - 130;
                MeteorologyListView.Columns[1].Width = 130;

                // 縞々の背景
                for (int i = 0; i < MeteorologyListView.Items.Count; i++)
                {
                    // Stripes even-indexed rows; striping happens only here, not in the refresh.
                    if (i % 2 == 0)
                    {
                        MeteorologyListView.Items[i].BackColor = System.Drawing.Color.GhostWhite;
                    }
                }
            }
        }
    }
}
