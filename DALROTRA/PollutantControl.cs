/*
 * Shows the point and line emission sources of one project in a checkable list and stores, per
 * case, which of them are used in the calculation. RefreshPollutantListView loads every needed
 * table into _ds in one batch of queries. It builds one row per source with that case's volume,
 * unit and pattern, then sets each check box from the case's S_PARAMETER rows. Checking or
 * unchecking a row writes straight to S_PARAMETER through PollutantListView_ItemCheck, while the
 * new, edit, copy, delete and import actions open other forms or call Common and then reload the
 * list. Every handler tells point from line sources by the text in the type column, so that text
 * and the column order set in the constructor are shared by all methods.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Linq;


namespace DALROTRA
{
    public partial class PollutantControl : UserControl
    {
        //プロジェクトID
        private int _projectID;
        //ケースID
        private int _caseID;
        /// <summary>
        /// Holds the tables loaded by the latest RefreshPollutantListView call, read back by the
        /// keys of its query dictionary; it is replaced whole on each refresh.
        /// </summary>
        private DataSet _ds;
        private int _selectedCaseID;

        /// <summary>
        /// ダブルクリック時にチェック状態の変更処理を行わないためのフラグ。
        /// </summary>
        private bool _doubleClicked;


        /// <summary>
        /// 発生源制御クラス
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="caseID">ケースID</param>
        public PollutantControl(int projectID, int caseID)
        {
            InitializeComponent();

            // The font named in the settings overrides the designer font; the size is fixed at 9
            // points.
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            this.Font = new System.Drawing.Font(fontName, 9);

            _projectID = projectID;
            _caseID = caseID;

            // Details view with check boxes is required: the check box marks a source for the
            // calculation, and each column is read back later by sub-item index.
            PollutantListView.FullRowSelect = true;
            PollutantListView.GridLines = true;
            PollutantListView.Sorting = System.Windows.Forms.SortOrder.None;
            PollutantListView.View = System.Windows.Forms.View.Details;
            PollutantListView.HideSelection = false;
            PollutantListView.CheckBoxes = true;

            // Column order is relied on elsewhere: index 1 holds the type text, 2 the volume that
            // ItemCheck tests for emptiness, and 4 the pattern that may be hidden; Resize also
            // sets widths by these indices.
            PollutantListView.Columns.Clear();
            PollutantListView.Columns.Add("発生源名", 250, System.Windows.Forms.HorizontalAlignment.Left);
            PollutantListView.Columns.Add("種別", 80, System.Windows.Forms.HorizontalAlignment.Left);
            PollutantListView.Columns.Add("排出量", 70, System.Windows.Forms.HorizontalAlignment.Right);
            PollutantListView.Columns.Add("単位", 80, System.Windows.Forms.HorizontalAlignment.Left);
            PollutantListView.Columns.Add("稼働パターン", 150, System.Windows.Forms.HorizontalAlignment.Left);
            PollutantListView.Columns.Add("最終更新日", 150, System.Windows.Forms.HorizontalAlignment.Left);

            //発生源に応じてボタンの表示を変更
            SetButtonState(false, -1);
            // Buttons start disabled because nothing is selected yet; the list is then filled from
            // the database.
            RefreshPollutantListView();
        }


        /// <summary>
        /// リストビューを更新する
        /// </summary>
        private void RefreshPollutantListView()
        {
            // Clearing first makes the list mirror the database after every edit, copy, delete or
            // import; any current selection is lost.
            PollutantListView.Items.Clear();

            // Detail rows are restricted to the ids Common.GetRegisteredIDs returns for this
            // project, turned into the WHERE condition by Common.Array2StringID.
            int[] idArrayP = Common.GetRegisteredIDs(TableName.POINT_SOURCE, _projectID);
            string sqlP = string.Format("SELECT * FROM PS_DETAIL WHERE POINT_ID {0}", Common.Array2StringID(idArrayP));

            int[] idArrayL = Common.GetRegisteredIDs(TableName.LINE_SOURCE, _projectID);
            string sqlL = string.Format("SELECT * FROM LS_DETAIL WHERE LINE_ID {0}", Common.Array2StringID(idArrayL));

            // Later code reads the loaded tables by these exact keys, such as _ds.Tables["UNIT"],
            // so renaming a key breaks those lookups.
            Dictionary<string, string> infoDic = new Dictionary<string, string>();
            infoDic.Add("POINT_SOURCE", string.Format("SELECT * FROM POINT_SOURCE WHERE PROJECT_ID = {0}", _projectID));
            infoDic.Add("PS_DETAIL", sqlP);

            infoDic.Add("LINE_SOURCE", string.Format("SELECT * FROM LINE_SOURCE WHERE PROJECT_ID = {0}", _projectID));
            infoDic.Add("LS_DETAIL", sqlL);

            // Unit and pattern tables are read in full because they serve only as id-to-name
            // lookups below.
            infoDic.Add("RUNNING_PATTERN", "SELECT * FROM RUNNING_PATTERN");
            infoDic.Add("UNIT", "SELECT * FROM UNIT");

            infoDic.Add("SIMULATION", string.Format("SELECT * FROM SIMULATION WHERE CASE_ID = {0}", _caseID));
            infoDic.Add("S_PARAMETER", string.Format("SELECT * FROM S_PARAMETER WHERE CASE_ID = {0}", _caseID));

            // The connection is disposed as soon as the data is loaded; everything afterwards
            // works on the in-memory DataSet.
            using (IDatabase db = Common.GetDbInstance())
            {
                _ds = db.SelectData(infoDic);
            }

            // Add throws on a duplicate UNIT_ID or PATTERN_ID, and every UNIT and PATTERN_ID named
            // by a detail row must be a key here for the indexers below to succeed.
            var unitDic = new Dictionary<int, string>();
            foreach (DataRow dr in _ds.Tables["UNIT"].Rows)
            {
                unitDic.Add(Convert.ToInt32(dr["UNIT_ID"]), dr["UNIT_NAME"].ToString());
            }
            var pattern = new Dictionary<int, string>();
            foreach (DataRow dr in _ds.Tables["RUNNING_PATTERN"].Rows)
            {
                pattern.Add(Convert.ToInt32(dr["PATTERN_ID"]), dr["PATTERN_NAME"].ToString());
            }

            // 発生源一覧の作成
            foreach (DataRow dr in _ds.Tables["POINT_SOURCE"].Rows)
            {
                // Each point source yields one row even without detail for this case; the tag
                // keeps POINT_ID so later handlers can act on it.
                var dataList = new List<string> { dr["POINT_NAME"].ToString(), "点源" };
                string sqlPDetail = string.Format("POINT_ID = {0} AND CASE_ID = {1}", Convert.ToInt32(dr["POINT_ID"]), _caseID);
                // Volume, unit and pattern are shown only when exactly one detail row exists for
                // this case; with none or several, those three cells stay empty, which ItemCheck
                // uses to refuse checking the row.
                DataRow[] rows = _ds.Tables["PS_DETAIL"].Select(sqlPDetail);
                dataList.Add(rows.Length == 1 ? rows[0]["VOLUME"].ToString() : "");
                dataList.Add(rows.Length == 1 ? unitDic[Convert.ToInt32(rows[0]["UNIT"])] : "");
                dataList.Add(rows.Length == 1 ? pattern[Convert.ToInt32(rows[0]["PATTERN_ID"])] : "");
                // The date comes from the source row itself, not from the detail row.
                dataList.Add(string.Format("{0:yyyy/MM/dd}", dr["UPDATE_DATE"]));

                var item = new ListViewItem(dataList.ToArray()) { Tag = dr["POINT_ID"] };
                PollutantListView.Items.Add(item);
            }
            // Line sources are appended after all point sources, so point rows come first in the
            // list.
            foreach (DataRow dr in _ds.Tables["LINE_SOURCE"].Rows)
            {
                var dataList = new List<string> { dr["LINE_NAME"].ToString(), "線源" };
                string sqlLDetail = string.Format("LINE_ID = {0} AND CASE_ID = {1}", Convert.ToInt32(dr["LINE_ID"]), _caseID);
                DataRow[] rows = _ds.Tables["LS_DETAIL"].Select(sqlLDetail);

                dataList.Add(rows.Length == 1 ? rows[0]["VOLUME"].ToString() : "");
                dataList.Add(rows.Length == 1 ? unitDic[Convert.ToInt32(rows[0]["UNIT"])] : "");
                dataList.Add(rows.Length == 1 ? pattern[Convert.ToInt32(rows[0]["PATTERN_ID"])] : "");
                dataList.Add(string.Format("{0:yyyy/MM/dd}", dr["UPDATE_DATE"]));

                var item = new ListViewItem(dataList.ToArray()) { Tag = dr["LINE_ID"] };
                PollutantListView.Items.Add(item);
            }

            // Without exactly one SIMULATION row for the case the method stops here, leaving every
            // box unchecked and the pattern column at its width.
            if (_ds.Tables["SIMULATION"].Rows.Count != 1)
                return;


            // term_fに従ってパターンIDを非表示にする。
            if (!Convert.ToBoolean(_ds.Tables["SIMULATION"].Rows[0]["TERM_F"]))
            {
                // Hiding by zero width keeps the column in place, so sub-item indices stay valid.
                PollutantListView.Columns[4].Width = 0;
            }

            // s_parameter
            var sqlSimPoint = string.Format("CASE_ID = {0} AND ITEM = 'POINT_SOURCE'", _caseID);
            // S_PARAMETER holds one row per source in use, with ITEM naming the kind and VALUE the
            // source id; ItemCheck writes rows in this same shape.
            DataRow[] simparamPointRows = _ds.Tables["S_PARAMETER"].Select(sqlSimPoint);
            var usePoint = new List<int>();
            foreach (DataRow dr in simparamPointRows)
            {
                usePoint.Add(Convert.ToInt32(dr["VALUE"]));
            }

            var sqlSimLine = string.Format("CASE_ID = {0} AND ITEM = 'LINE_SOURCE'", _caseID);
            DataRow[] simparamLineRows = _ds.Tables["S_PARAMETER"].Select(sqlSimLine);
            var useLine = new List<int>();
            foreach (DataRow dr in simparamLineRows)
            {
                useLine.Add(Convert.ToInt32(dr["VALUE"]));
            }

            // Matching is done per kind because point and line ids are separate: point id 5 and
            // line id 5 are checked independently.
            for (int i = 0; i < PollutantListView.Items.Count; i++)
            {
                ListViewItem item = PollutantListView.Items[i];
                int id = Convert.ToInt32(item.Tag);

                if (item.SubItems[1].Text == "点源")
                {
                    item.Checked = Array.IndexOf(usePoint.ToArray(), id) > -1 ? true : false;
                }
                else if (item.SubItems[1].Text == "線源")
                {
                    item.Checked = Array.IndexOf(useLine.ToArray(), id) > -1 ? true : false;
                }
            }
        }


        /// <summary>
        /// ボタンの状態を設定
        /// </summary>
        /// <param name="bvl">有効無効を決める値</param>
        private void SetButtonState(bool bvl, int selectedItems = -1)
        {
            // Example: bvl true with 2 selected enables copy and delete but not edit; with 1
            // selected all three are enabled; a count of 0 forces all three off.
            if (selectedItems == 0)
            {
                bvl = false;
            }
            PollutantEditButton.Enabled = bvl && selectedItems == 1;
            PollutantCopyButton.Enabled = bvl;
            PollutantDeleteButton.Enabled = bvl;
        }


        /// <summary>
        /// ユーザ発生源ファイルの取込ボタン押下時の処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgs</param>
        private void PollutantUserInputButton_Click(object sender, EventArgs e)
        {
            // The host form is hidden while the modal import dialog runs and shown again
            // afterwards; the list is reloaded whether or not anything was imported.
            using (var f = new SelectSourceTypeForm(_caseID))
            {
                this.FindForm().Hide();
                f.ShowDialog();
                this.FindForm().Show();
            }
            RefreshPollutantListView();
        }

        private void PollutantRegistrationButton_Click(object sender, EventArgs e)
        {
            // Yes and No are relabelled as point and line, so the DialogResult picks the kind of
            // source to create.
            var result = new ButtonTextCustomizableMessageBox
            {
                ButtonText = { Yes = "点源(&P)", No = "線源(&L)", Cancel = "キャンセル(&C)" }
            }.Show("発生源の種類を選択してください。", "選択", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

            switch (result)
            {
                case DialogResult.Yes:
                    {
                        // 点源新規追加
                        using (var f = new MapMake(MapType.PointSource, _caseID.ToString(), -1))
                        {
                            f.Text = "点源の設定";
                            this.FindForm().Hide();
                            f.ShowDialog();
                            this.FindForm().Show();
                        }
                        break;
                    }
                case DialogResult.No:
                    {
                        using (var f = new MapMake(MapType.LineSource, _caseID.ToString(), -1))
                        {
                            f.Text = "線源の設定";
                            this.FindForm().Hide();
                            f.ShowDialog();
                            this.FindForm().Show();
                        }
                        break;
                    }
                case DialogResult.Cancel:
                    Console.WriteLine("Cancel");
                    break;
            }

            // Reloads in every case, Cancel included.
            RefreshPollutantListView();
        }



        /// <summary>
        /// 編集
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgs</param>
        private void PollutantEditButton_Click(object sender, EventArgs e)
        {
            TableName tableName;
            // When not exactly one row is selected, tableName stays S_PARAMETER, so neither branch
            // runs and only the refresh happens.
            int id = GetSelectedItem(out tableName);

            if (tableName == TableName.LINE_SOURCE)
            {
                using (var f = new MapMake(MapType.LineSource, _caseID.ToString(), id))
                {
                    f.Text = "線源の編集";
                    this.FindForm().Hide();
                    f.ShowDialog();
                    this.FindForm().Show();
                }
            }
            else if (tableName == TableName.POINT_SOURCE)
            {
                using (var f = new MapMake(MapType.PointSource, _caseID.ToString(), id))
                {
                    f.Text = "点源の編集";
                    this.FindForm().Hide();
                    f.ShowDialog();
                    this.FindForm().Show();
                }
            }

            RefreshPollutantListView();
        }

        /// <summary>
        ///  複製
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgs</param>
        private void PollutantCopyButton_Click(object sender, EventArgs e)
        {
            // Each selected row is copied on its own, so selecting 3 sources makes 3 CopyDbTable
            // calls, each with its own name and id.
            foreach (ListViewItem item in PollutantListView.SelectedItems)
            {
                var id = Convert.ToInt32(item.Tag);
                TableName tableName = (item.SubItems[1].Text == "点源") ? TableName.POINT_SOURCE : TableName.LINE_SOURCE;

                // 新名称を作る。
                string defName = Common.CreateCopyName(item.SubItems[0].Text, tableName, _projectID);
                // 新IDを作る。
                int newCaseID = Common.GetMaxID(tableName);
                // The copy gets the name from CreateCopyName and the id from GetMaxID, with
                // _caseID passed alongside.
                Common.CopyDbTable(tableName, id, newCaseID, defName, _caseID);

            }

            RefreshPollutantListView();
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgs</param>
        private void PollutantDeleteButton_Click(object sender, EventArgs e)
        {

            // Nothing is deleted on Cancel, but the list is still reloaded.
            if (MessageBox.Show("発生源の詳細情報（排出量など）を削除します。よろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                foreach (ListViewItem item in PollutantListView.SelectedItems)
                {
                    var id = Convert.ToInt32(item.Tag);
                    // The type column decides which table is targeted, and the call is scoped by
                    // this case id.
                    Common.DeleteDbData((item.SubItems[1].Text == "点源") ? TableName.POINT_SOURCE : TableName.LINE_SOURCE, id, _caseID);
                }
            }
            RefreshPollutantListView();
        }


        /// <summary>
        /// 閉じる
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">EventArgs</param>
        private void PollutantExitButton_Click(object sender, EventArgs e)
        {
            // Closes the whole form hosting this control, not only the control.
            FindForm().Close();
        }


        private void PollutantListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The live selection count decides whether edit is enabled; if reading it throws
                // ArgumentOutOfRangeException, all three buttons are disabled.
                SetButtonState(true, PollutantListView.SelectedItems.Count);
            }
            catch (ArgumentOutOfRangeException)
            {
                SetButtonState(false, -1);
            }
        }

        /// <summary>
        /// list中の選択されたテーブルのテーブル、IDを返す。
        /// </summary>
        /// <returns>id</returns>
        private int GetSelectedItem(out TableName tn)
        {
            // S_PARAMETER acts as a value meaning no source, since callers compare only against
            // POINT_SOURCE and LINE_SOURCE.
            tn = TableName.S_PARAMETER;

            // Zero or several selected rows return -1 without touching the item.
            if (PollutantListView.SelectedItems.Count != 1)
                return -1;

            try
            {
                var index = PollutantListView.SelectedIndices[0];
                var item = PollutantListView.Items[index];
                tn = (item.SubItems[1].Text == "点源") ? TableName.POINT_SOURCE : TableName.LINE_SOURCE;
                return Convert.ToInt32(item.Tag);
            }
            catch (ArgumentOutOfRangeException)
            {
                return -1;
            }
        }

        private void PollutantListView_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown comes before the check box toggles, so e.Clicks == 2 marks the second
            // click of a double click; the next single click clears the flag again.
            _doubleClicked = (e.Clicks == 2);
        }

        private void PollutantListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // A toggle caused by a double click is not saved; DoubleClick then reloads the list,
            // which resets the box from S_PARAMETER.
            if (_doubleClicked) return;
            // An empty volume cell means no single detail row for this case; setting NewValue to
            // Unchecked stops the check before it is applied.
            if (e.NewValue == CheckState.Checked && PollutantListView.Items[e.Index].SubItems[2].Text.Trim().Length == 0)
            {
                MessageBoxComment.InformationMessage("この項目を選択するには「編集」ボタンをクリックして排出量を設定して下さい。");
                e.NewValue = CheckState.Unchecked;
                return;
            }

            int id = Convert.ToInt32(PollutantListView.Items[e.Index].Tag);
            var name = PollutantListView.Items[e.Index].SubItems[0].Text;
            var pType = PollutantListView.Items[e.Index].SubItems[1].Text;

            var sql = "";
            // Checking writes a row with the case, kind, source id and current local time;
            // unchecking deletes the row with the same case, kind and id.
            if (e.NewValue == CheckState.Checked)
            {
                sql = string.Format("REPLACE INTO S_PARAMETER (CASE_ID, ITEM, VALUE, UPDATE_DATE) VALUES ({0}, '{1}', '{2}', '{3}')"
                    , _caseID, (pType == "線源") ? "LINE_SOURCE" : "POINT_SOURCE", id, DateTime.Now.ToLocalTime().ToString());
            }
            else if (e.NewValue == CheckState.Unchecked)
            {
                sql = string.Format("DELETE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}' AND VALUE = '{2}'"
                    , _caseID, (pType == "線源") ? "LINE_SOURCE" : "POINT_SOURCE", id);
            }

            // SQLを実行する。
            using (var db = Common.GetDbInstance())
            {
                // The statement runs at once, so each click is stored without any separate save
                // step.
                db.ExecuteNonQuery(sql);
            }
        }

        /// <summary>
        /// Works like the edit button: opens the editor for the single selected row and reloads
        /// afterwards.
        /// </summary>
        private void PollutantListView_DoubleClick(object sender, EventArgs e)
        {
            TableName tableName;
            int id = GetSelectedItem(out tableName);

            if (tableName == TableName.LINE_SOURCE)
            {
                using (var f = new MapMake(MapType.LineSource, _caseID.ToString(), id))
                {
                    f.Text = "線源の編集";
                    this.FindForm().Hide();
                    f.ShowDialog();
                    this.FindForm().Show();
                }
            }
            else if (tableName == TableName.POINT_SOURCE)
            {
                using (var f = new MapMake(MapType.PointSource, _caseID.ToString(), id))
                {
                    f.Text = "点源の編集";
                    this.FindForm().Hide();
                    f.ShowDialog();
                    this.FindForm().Show();
                }
            }

            RefreshPollutantListView();
        }

        private void PollutantListView_Resize(object sender, EventArgs e)
        {
            // The guard skips resizes that happen before the constructor has added the six
            // columns, such as those during InitializeComponent.
            if (PollutantListView.Columns.Count > 5)
            {
                var width = PollutantListView.Width;
                // The fixed columns total 50+60+60+120+130 = 420, so the name column takes the
                // rest; at the designer width of 927 it gets 507.
                PollutantListView.Columns[0].Width = width - 420;
                PollutantListView.Columns[1].Width = 50;
                PollutantListView.Columns[2].Width = 60;
                PollutantListView.Columns[3].Width = 60;
                PollutantListView.Columns[4].Width = 120;
                PollutantListView.Columns[5].Width = 130;

                for (int i = 0; i < PollutantListView.Items.Count; i += 1)
                {
                    // Only even-indexed rows are tinted, giving alternating stripes; this runs on
                    // resize, not when the list is refilled.
                    if (i % 2 == 0)
                    {

                        PollutantListView.Items[i].BackColor = System.Drawing.Color.GhostWhite;
                    }
                }
            }

        }
    }
}
