/*
 * Shows a project's receptor (計算点) records in a checkable ListView and lets the user import them
 * from CSV, create, edit, copy and delete them. The constructor stores the project and case IDs in
 * static ReceptorComponent fields, and RefreshReceptorListView reads them to query the database
 * and rebuild every list item. Each button handler that changes data finishes by calling
 * RefreshReceptorListView again. A check box mirrors an S_PARAMETER row for the current case, and
 * ItemCheck writes each change straight to the database. MouseDown and MouseClick record the
 * double-click state and the pointer position, which ItemCheck and DoubleClick then read.
 */
namespace DALROTRA
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Threading.Tasks;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// 計算点
    /// </summary>
    public class ReceptorControl : UserControl
    {
        /// <summary>
        /// マウスポインタ位置
        /// </summary>
        private Point _mousePoint = new Point();

        /// <summary>
        /// ダブルクリック制御フラグ
        /// </summary>
        private bool _doubleClicked;

        /// <summary>
        /// 必要なデザイナ変数
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer-created controls; InitializeComponent creates them and wires their events, and
        /// the constructor adds the ListView columns afterwards.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Button ReceptorUserInputButton;
        private Button ReceptorRegistrationButton;
        private Button ReceptorEditButton;
        private Button ReceptorCopyButton;
        private Button ReceptorDeleteButton;
        private Button ReceptorExitButton;
        /// <summary>
        /// Each item's Tag holds its RECEPTOR_ID as an int, and its five cells follow the column
        /// order set in the constructor.
        /// </summary>
        private ListView ReceptorListView;
        private Label label1;

        /// <summary>
        /// 計算点初期化
        /// </summary>
        /// <param name="projectID">プロジェクトID</param>
        /// <param name="caseID">年次ケースコントロール画面での使用時に指定。計算点データ利用データ管理テーブルへの登録に使用。</param>
        public ReceptorControl(int projectID, int caseID)
        {
            // Must run first, because the font and ListView setup below use the controls it
            // creates.
            InitializeComponent();

            // フォント情報
            string font = DALROTRA.Common.ReadSettingValue(
                SettingItem.SystemFont).ToString();
            // Replaces the designer font "Yu Gothic UI" with the configured system font at 9
            // points.
            this.Font = new Font(font, 9);

            // 画面データ設定処理
            using (var form = new WaitProgressForm("計算点データの初期化中"))
            {
                // Set to true by the continuation below; the loop that follows repaints the
                // progress form until then.
                bool done = false;
                form.Show();
                // The IDs are stored before RefreshReceptorListView runs, because that method
                // reads them from ReceptorComponent rather than from parameters.
                var task = Task.Factory.StartNew(() =>
                {
                    // 計算点データとして使用するプロジェクトIDを記憶
                    ReceptorComponent.ProjectID = projectID;
                    // CaseID selects which S_PARAMETER rows decide each item's check state, and
                    // ItemCheck writes under the same case.
                    ReceptorComponent.CaseID = caseID;

                    // ListViewの初期設定
                    this.ReceptorListView.FullRowSelect = true;
                    this.ReceptorListView.GridLines = true;
                    this.ReceptorListView.Sorting = SortOrder.None;
                    this.ReceptorListView.View = View.Details;
                    this.ReceptorListView.HideSelection = false;
                    // With check boxes on, each item's check state stands for the receptor being
                    // registered for the current case in S_PARAMETER.
                    this.ReceptorListView.CheckBoxes = true;
                    // Columns are cleared before they are added, so there are exactly five; their
                    // order must match the five cells each item receives in
                    // RefreshReceptorListView, and the Resize handler sets widths only once more
                    // than four columns exist.
                    this.ReceptorListView.Columns.Clear();
                    this.ReceptorListView.Columns.Add("計算点管理名", 200, HorizontalAlignment.Left);
                    this.ReceptorListView.Columns.Add("種類", 70, HorizontalAlignment.Left);
                    this.ReceptorListView.Columns.Add("計算点高さ[m]", 100, HorizontalAlignment.Right);
                    this.ReceptorListView.Columns.Add("東西方向幅[m]", 100, HorizontalAlignment.Right);
                    this.ReceptorListView.Columns.Add("南北方向幅[m]", 100, HorizontalAlignment.Right);

                    // 計算点データを取得して、一覧表示設定
                    RefreshReceptorListView();

                    // ボタン初期化
                    SetButtonState(false);
                });
                // The continuation runs whether the task finishes normally or with an exception,
                // so the wait loop ends in both cases.
                task.ContinueWith((t) => { done = true; });
                while (!done)
                {
                    // Repaints the progress form on the calling thread while the task is still
                    // running.
                    form.Refresh();
                }

                // Wait rethrows an exception from the task, wrapped in an AggregateException,
                // before the progress form is closed.
                task.Wait();
                form.Close();
            }
        }

        /// <summary>
        /// 計算点データを取得して、一覧表示設定
        /// </summary>
        private void RefreshReceptorListView()
        {
            // プロジェクトID直下で作成されている計算点管理名の一覧を取得する
            DALROTRA.Common.GetRegisteredIDs(TableName.RECEPTOR, ReceptorComponent.ProjectID);

            // Queryを生成
            ReceptorComponent.queries = new Dictionary<string, string>();

            // 計算点テーブル
            string query = string.Format("SELECT * FROM RECEPTOR WHERE PROJECT_ID = {0}",
                ReceptorComponent.ProjectID);
            // The list loop below reads its result table by this same key, "RECEPTOR".
            ReceptorComponent.queries.Add("RECEPTOR", query);

            // 座標データテーブル
            using (var db = DALROTRA.Common.GetDbInstance())
            {
                // Collects the IDs of non-grid receptors as a comma-prefixed list; for IDs 3 and 7
                // this gives ",3,7", and Substring(1) later turns it into "3,7".
                StringBuilder sb = new StringBuilder();
                query = string.Format("SELECT RECEPTOR_ID FROM RECEPTOR WHERE GRID_F = 0 AND PROJECT_ID = {0}", ReceptorComponent.ProjectID);
                using (DataSet ds = db.SelectData(query))
                {
                    foreach (DataRow d in ds.Tables[0].Rows)
                    {
                        sb.AppendFormat(",{0}", d[0].ToString());
                    }
                }

                // With no non-grid receptors the IN list would be empty, so a LIMIT 0 query is
                // used instead; it keeps the "RECEPTOR_COORDINATES" key present while returning no
                // rows.
                if (0 < sb.ToString().Length)
                {
                  query = string.Format("SELECT * FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID in ({0})",
                      sb.ToString().Substring(1));
                  ReceptorComponent.queries.Add("RECEPTOR_COORDINATES", query);
                }
                else
                {
                  ReceptorComponent.queries.Add("RECEPTOR_COORDINATES", "SELECT * FROM RECEPTOR_COORDINATES LIMIT 0;");
                }

                // Queryを実行してデータセットを取得
                ReceptorComponent.ds = db.SelectData(ReceptorComponent.queries);
            }

            // 一覧制御変数初期化
            this.ReceptorListView.Items.Clear();

            // データを1行ずつ追加
            foreach (DataRow dr in ReceptorComponent.ds.Tables["RECEPTOR"].Rows)
            {
                // Receives exactly five strings, one per column: name, kind, height, east-west
                // width and north-south width.
                List<string> data = new List<string>();

                // 計算点管理名
                data.Add(dr["RECEPTOR_NAME"].ToString());

                // グリッドフラグ
                var is_grid = false;
                // A DBNull GRID_F leaves is_grid false, so the row is shown as an arbitrary (任意)
                // receptor.
                if (!dr["GRID_F"].Equals(DBNull.Value))
                {
                    is_grid = Convert.ToBoolean(dr["GRID_F"]);
                }
                data.Add(is_grid ? "グリッド" : "任意");

                // Later holds the S_PARAMETER count query that decides this item's check state.
                string str;
                using (var db = DALROTRA.Common.GetDbInstance())
                {
                    // Reads the distinct Z values of this receptor's coordinates; more than one
                    // row puts a message in the height cell, otherwise the Z of the first row is
                    // shown.
                    string query2 = string.Format("SELECT distinct Z FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {0}", dr["RECEPTOR_ID"].ToString());
                    using (DataSet ds = db.SelectData(query2))
                    {
                        // A single shared height is shown as stored, while mixed heights are
                        // reported as text rather than listing every value.
                        data.Add(1 < ds.Tables[0].Rows.Count ? "複数の計算点高さが設定されています。" : ds.Tables[0].Rows[0]["Z"].ToString());
                    }
                }

                // 東西方向幅、南北方向幅
                if (is_grid)
                {
                    // When DIVISION_F is true, DIV_X and DIV_Y are already the cell widths and are
                    // shown with two decimals.
                    if (Convert.ToBoolean(dr["DIVISION_F"]))
                    {
                        data.Add(Convert.ToDouble(dr["DIV_X"]).ToString("F2"));
                        data.Add(Convert.ToDouble(dr["DIV_Y"]).ToString("F2"));
                    }
                    else
                    {
                        // Otherwise DIV_X and DIV_Y are grid counts, so the width is the area size
                        // divided by the count; GRID_WIDTH 1000 with DIV_X 20 shows "50.00".
                        var dx = Convert.ToDouble(dr["GRID_WIDTH"]) / Convert.ToDouble(dr["DIV_X"]);
                        var dy = Convert.ToDouble(dr["GRID_HEIGHT"]) / Convert.ToDouble(dr["DIV_Y"]);
                        data.Add(dx.ToString("F2"));
                        data.Add(dy.ToString("F2"));
                    }
                }
                else
                {
                    // Arbitrary receptors have no grid spacing, so two empty cells keep the item
                    // at five cells.
                    data.Add("");
                    data.Add("");
                }

                // ListViewに登録するアイテムを作成します
                var item = new ListViewItem(data.ToArray());

                // 計算点IDをTagで持ちます
                item.Tag = Convert.ToInt32(dr["RECEPTOR_ID"]);

                // チェック情報
                str = string.Format(
                       "SELECT count(*) FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}' AND VALUE = {2}",
                       ReceptorComponent.CaseID,
                       "RECEPTOR",
                       Convert.ToInt32(dr["RECEPTOR_ID"]));

                // Counts S_PARAMETER rows for this case with ITEM 'RECEPTOR' and VALUE equal to
                // this receptor ID; any count above zero marks the item as checked.
                using (var db = DALROTRA.Common.GetDbInstance())
                {
                    int cnt = Convert.ToInt32(db.ExecuteScalar(str));
                    item.Checked = 0 < cnt ? true : false;
                }

                // Items are appended in the row order of the RECEPTOR result table.
                this.ReceptorListView.Items.Add(item);
            }
        }

        /// <summary>
        /// ボタンの状態を選択件数に基づいて変更する
        /// </summary>
        /// <param name="bvl">処理対象プロジェクトが存在するか</param>
        /// <param name="selectedItems">ListView で選択されているレイヤーの数</param>
        private void SetButtonState(bool bvl, int selectedItems = -1)
        {
            // 対象が存在しないなら何もしない
            if (selectedItems == 0)
            {
                // No selection forces every managed button off, whatever was passed as bvl.
                bvl = false;
            }

            // Edit needs exactly one selected item, while Copy and Delete accept one or more. With
            // the default of -1 the value of bvl decides alone, so the constructor's call with
            // false disables all three. The import and New buttons are never changed here.
            this.ReceptorEditButton.Enabled = bvl && selectedItems == 1;
            this.ReceptorCopyButton.Enabled = bvl;
            this.ReceptorDeleteButton.Enabled = bvl;
        }

        /// <summary>
        /// ユーザ計算点設定ボタンのクリックイベント
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ReceptorUserInputButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                // The user picks a CSV file; the format is chosen in the next prompt rather than
                // from the file itself.
                ofd.Filter = "CSVファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
                ofd.Title = "ユーザ計算点ファイルを選択してください。";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // ファイル名を表示
                    var sFilePath = ofd.FileName;
                    // Yes reads the file in grid format and No reads it in arbitrary-point format.
                    // Both register the data under ProjectInfo.ProjectID, while the list is
                    // filtered by ReceptorComponent.ProjectID.
                    if (System.Windows.Forms.MessageBox.Show("グリッド計算点の場合は「はい」\r\n任意計算点の場合は「いいえ」\r\nを押してください。",
                                           "読み込むファイルはグリッド計算点ですか？",
                                           System.Windows.Forms.MessageBoxButtons.YesNo,
                                           System.Windows.Forms.MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        SetUserGridReceptor(sFilePath, ProjectInfo.ProjectID);
                    }
                    else
                    {
                        SetUserVoluntaryReceptor(sFilePath, ProjectInfo.ProjectID);
                    }

                    // Both import methods log an exception and rethrow it, so this message and the
                    // refresh are reached only after an import has finished without error.
                    if (MessageBox.Show("計算点データを登録しました。", "成功", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                    {
                        // 計算点データを取得して、一覧表示設定
                        RefreshReceptorListView();
                    }
                }
            }
        }

        /// <summary>
        /// ★新規クリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorRegistrationButton_Click(object sender, EventArgs e)
        {
            // MapMake in receptor mode without an ID is the editor for a new receptor.
            using (var ctl = new MapMake(MapType.Receptor, ""))
            {
                // The host form is hidden while the modal editor is open and shown again once it
                // closes.
                FindForm().Hide();

                // 画面高さ変更
                ctl.Height = 900;

                // ShowDialog blocks until the editor closes, so the refresh below sees anything it
                // saved.
                ctl.ShowDialog();
                FindForm().Show();
            }

            // 計算点データを取得して、一覧表示設定
            RefreshReceptorListView();
        }

        /// <summary>
        /// ★編集クリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorEditButton_Click(object sender, EventArgs e)
        {
            // クリックした計算点のIDを取得
            int projectId = GetSelectedItem();
            // GetSelectedItem returns -1 unless exactly one item is selected; despite its name,
            // projectId holds the receptor ID taken from the item's Tag.
            if (projectId == -1)
            {
                return;
            }

            // Altitude data for the chosen receptor is loaded before the editor is opened with
            // that ID.
            ReceptorComponent.SetAltitudeData(projectId);

            // Same flow as New, but MapMake receives the receptor ID so that it opens that record.
            using (var ctl = new MapMake(MapType.Receptor, "", projectId))
            {
                FindForm().Hide();

                // 画面高さ変更
                ctl.Height = 900;

                ctl.ShowDialog();
                FindForm().Show();
            }

            // 計算点データを取得して、一覧表示設定
            RefreshReceptorListView();
        }

        /// <summary>
        /// ★複製クリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorCopyButton_Click(object sender, EventArgs e)
        {
            // Each selected receptor is copied separately, so selecting three items creates three
            // new records.
            foreach (ListViewItem lvi in ReceptorListView.SelectedItems)
            {
                var projectId = Convert.ToInt32(lvi.Tag);

                // プロジェクトIDが採番した「○○のコピー」という名前のレコードをRECEPTORテーブルに作成し、
                // 編集対象にする。
                string copyName = DALROTRA.Common.CreateCopyName(
                    lvi.SubItems[0].Text, TableName.RECEPTOR, ReceptorComponent.ProjectID);

                // The value from GetMaxID is used directly as the new record's ID, the same way
                // the two import methods use it.
                int newId = DALROTRA.Common.GetMaxID(TableName.RECEPTOR);

                // 計算点管理名
                DALROTRA.Common.CopyDbTable(TableName.RECEPTOR, projectId, newId, copyName);
            }

            // 一覧と再表示
            RefreshReceptorListView();
        }

        /// <summary>
        /// ★削除クリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorDeleteButton_Click(object sender, EventArgs e)
        {
            // Collects the IDs of the deleted receptors so that their S_PARAMETER registrations
            // can be removed after the loop.
            List<int> receptorIds = new List<int>();

            // Nothing is deleted unless the user answers Yes; the list is refreshed either way.
            if (MessageBox.Show("選択された計算点を削除します。\r\nよろしいですか？",
                           "確認",
                           MessageBoxButtons.YesNo,
                           MessageBoxIcon.Question,
                           MessageBoxDefaultButton.Button3) == DialogResult.Yes)
            {
                foreach (ListViewItem lvi in ReceptorListView.SelectedItems)
                {
                    receptorIds.Add(Convert.ToInt32(lvi.Tag));
                    // Each selected receptor is deleted through DeleteDbData using the ID stored
                    // in its Tag.
                    DALROTRA.Common.DeleteDbData(TableName.RECEPTOR, Convert.ToInt32(lvi.Tag));
                }

                // 計算点の削除対象があれば利用データ管理テーブルの削除処理を実施
                if (0 < receptorIds.Count)
                {
                    List<string> queries = new List<string>();

                    // 登録が無くなるまで削除
                    foreach (var id in receptorIds)
                    {
                        // Has no CASE_ID condition, so the receptor's registration is removed from
                        // every case, not just the current one.
                        string query = string.Format(@"DELETE FROM S_PARAMETER WHERE ITEM = 'RECEPTOR' AND VALUE = '{0}'", id);
                        queries.Add(query);
                    }

                    using (var db = DALROTRA.Common.GetDbInstance())
                    {
                        // All the S_PARAMETER deletions are sent to ExecuteQueries together in a
                        // single call.
                        db.ExecuteQueries(queries.ToArray());
                    }
                }
           }

            // 一覧と再表示
            RefreshReceptorListView();
        }

        /// <summary>
        /// ★閉じるクリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorExitButton_Click(object sender, EventArgs e)
        {
            // Closes the form that hosts this control rather than the control itself.
            FindForm().Close();
        }

        /// <summary>
        /// ★一覧の表示内容が変更された場合
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Passes the current selection count so that Edit, Copy and Delete follow the
                // rules in SetButtonState.
                this.SetButtonState(true, this.ReceptorListView.SelectedItems.Count);
            }
            catch (ArgumentOutOfRangeException)
            {
                // If reading the selection throws ArgumentOutOfRangeException, every managed
                // button is turned off.
                this.SetButtonState(false);
            }
        }

        /// <summary>
        /// ★マウスのクリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorListView_MouseClick(object sender, MouseEventArgs e)
        {
            // クリックした位置のListViewを取得する
            _mousePoint.X = e.X;
            // Stores the click position so that the DoubleClick handler can find the item under
            // the pointer.
            _mousePoint.Y = e.Y;
        }

        /// <summary>
        /// ★マウスのダブルクリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorListView_MouseDown(object sender, MouseEventArgs e)
        {
            // True only on the second press of a double-click; the flag stays set until the next
            // MouseDown.
            _doubleClicked = e.Clicks.Equals(2);
        }

        /// <summary>
        /// 一覧クリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // In a ListView with check boxes, double-clicking an item also toggles its check box;
            // this return keeps that toggle from being written to S_PARAMETER.
            if (_doubleClicked)
            {
                return;
            }

            // The item is found from e.Index; its check state has not changed yet, and e.NewValue
            // holds the state it is about to take.
            ListViewItem lvi = this.ReceptorListView.Items[e.Index];
            string name = lvi.SubItems[0].Text;
            int id = Convert.ToInt32(lvi.Tag);

            string query = "";
            // Unchecking deletes this case's row for the receptor. Checking uses REPLACE INTO, so
            // a row that already exists is overwritten instead of duplicated.
            switch (e.NewValue)
            {
                // チェックが外れた場合
                case CheckState.Unchecked:
                    query = string.Format(
                        "DELETE FROM S_PARAMETER WHERE CASE_ID = {0} AND ITEM = '{1}' AND VALUE = {2}",
                        ReceptorComponent.CaseID,
                        "RECEPTOR",
                        id);
                    break;

                // チェックが付けられた場合
                case CheckState.Checked:
                    query = string.Format(
                       "REPLACE INTO S_PARAMETER (CASE_ID, ITEM, VALUE) VALUES ({0}, '{1}', {2})",
                       ReceptorComponent.CaseID,
                       "RECEPTOR",
                       id);
                    break;
            }

            using (var db = DALROTRA.Common.GetDbInstance())
            {
                // Each check change is written at once, without waiting for any save action.
                db.ExecuteNonQuery(query);
            }
        }

        /// <summary>
        /// ★一覧のダブルクリック
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorListView_DoubleClick(object sender, EventArgs e)
        {
            // クリックした計算点のIDを取得
            int projectId = Convert.ToInt32(this.ReceptorListView.GetItemAt(_mousePoint.X, _mousePoint.Y).Tag);
            // The double-click then follows the same path as Edit: load altitude data, open
            // MapMake with the ID, and refresh.
            if (projectId == -1)
            {
                return;
            }

            ReceptorComponent.SetAltitudeData(projectId);

            using (var ctl = new MapMake(MapType.Receptor, "", projectId))
            {
                FindForm().Hide();

                // 画面高さ変更
                ctl.Height = 900;

                ctl.ShowDialog();
                FindForm().Show();
            }

            // 計算点データを取得して、一覧表示設定
            RefreshReceptorListView();
        }

        /// <summary>
        /// 選択中の計算点ｉｄを取得します。
        /// </summary>
        /// <returns>存在する場合は、計算点。
        /// 選択されていない、若しくは選択された決算点が複数存在する場合は-1。</returns>
        private int GetSelectedItem()
        {
            // Zero or several selected items both return -1, which is how Edit rejects a multiple
            // selection.
            if (this.ReceptorListView.SelectedItems.Count != 1)
            {
                return -1;
            }

            try
            {
                // Reads the single selected index and returns the RECEPTOR_ID stored in that
                // item's Tag.
                var ret = this.ReceptorListView.SelectedIndices[0];
                return Convert.ToInt32(this.ReceptorListView.Items[ret].Tag);
            }
            catch (ArgumentOutOfRangeException)
            {
                return -1;
            }
        }

        /// <summary>
        /// ユ－ザグリッド原点ファイル登録
        /// </summary>
        /// <param name="sFilePath">入力ファイルパス</param>
        /// <param name="projectID">プロジェクトID</param>
        /// <exception cref="System.FormatException">計算点数 + 1行数の不一致。
        /// 座標データに不備。</exception>
        /// <exception cref="System.Exception">登録済みのグリッド名称と重複している。</exception>
        private void SetUserGridReceptor(string sFilePath, int projectID)
        {
            try
            {
                // 初期化＆スキーマ取得
                using (var ds = ResultComponent.GetReceptor(new int[] { -1 }, true))
                using (var receptor = ds.Tables["receptor"])
                using (var coordinates = ds.Tables["receptor_coordinates"])
                using (var sr = new StreamReader(sFilePath, System.Text.Encoding.Default))
                {
                    // GetMaxID's value becomes the new receptor's ID, and every coordinate row
                    // below uses the same ID.
                    int id = DALROTRA.Common.GetMaxID(TableName.RECEPTOR);

                    // データ初期化
                    DataRow dr = receptor.NewRow();

                    // 計算点数
                    var sArray = sr.ReadLine().Trim().Split(',');
                    string str;
                    int sqCount;
                    if (!int.TryParse(sArray[0], out sqCount))
                    {
                        throw new FormatException(
                            string.Format(
                                "計算点数は半角整数で指定してください。［{0}］\r\n登録を中止します。",
                                sArray[0]));
                    }

                    int sqLen = sqCount;

                    // 2行目
                    sArray = sr.ReadLine().Trim().Split(',');

                    // 以下、各行の値を取得する処理

                    // 2 計算点管理名
                    str = sArray[0].Trim();
                    // A non-empty message means the name is already registered, so the import
                    // stops before anything is written.
                    var msg = DALROTRA.CheckValues.CheckDuplicateName(-1, TableName.RECEPTOR, str);
                    if (0 < msg.Length)
                    {
                        throw new Exception(
                            "指定された計算点名は既に登録済みです。\r\n計算点名はシステム内で一意となるように設定してください。\r\n登録を中止します。");
                    }

                    dr["PROJECT_ID"] = projectID;
                    dr["RECEPTOR_ID"] = id;
                    dr["RECEPTOR_NAME"] = str;

                    // 3 グリッドフラグ（=グリッド計算点である）
                    dr["GRID_F"] = 1;

                    // 4 分割数指定フラグ（=グリッド数で設定する）
                    dr["DIVISION_F"] = 0;

                    // 5 標高データフラグ
                    if (!int.TryParse(sArray[1].Trim(), out var num))
                    {
                        throw new FormatException(
                            string.Format(
                                "標高データフラグは0（=使用しない）か、1（=使用する）で指定してください。［{0}］\r\n登録を中止します。",
                                sArray[1].Trim()));
                    }

                    // Only 0 and 1 are accepted; any other integer is rejected with the same
                    // message as text that does not parse.
                    if (num < 0 || 1 < num)
                    {
                        throw new FormatException(
                            string.Format(
                                "標高データフラグは0（=使用しない）か、1（=使用する）で指定してください。［{0}］\r\n登録を中止します。",
                                sArray[1].Trim()));
                    }

                    dr["ALTITUDE_F"] = num;

                    // 3行目  グリッド原点X座標,グリッド原点Y座標,グリッド計算領域幅（東西）,グリッド計算領域高さ（南北）
                    string[] colNames = { "原点 X 座標", "原点 Y 座標", "計算領域幅（東西）", "計算領域高さ（南北）" };
                    string[] tableCol = { "GRID_X", "GRID_Y", "GRID_WIDTH", "GRID_HEIGHT" };
                    sArray = sr.ReadLine().Trim().Split(',');

                    double dNum;
                    for (int i = 0; i < 4; i++)
                    {
                        if (!double.TryParse(sArray[i].Trim(), out dNum))
                        {
                            throw new FormatException(
                                string.Format(
                                    "{0}は半角数値で指定してください。［{1}］\r\n登録を中止します。",
                                    colNames[i],
                                    sArray[i].Trim()));
                        }
                        else
                        {
                            dr[tableCol[i]] = dNum;
                        }
                    }

                    // 3行目  グリッド数（東西）、グリッド数（南北）
                    int chk_row_count = 0;
                    if (!int.TryParse(sArray[4].Trim(), out num))
                    {
                        throw new FormatException(
                            string.Format(
                                "グリッド数（東西）は半角整数で指定してください。 ［{0}］\r\n登録を中止します。",
                                sArray[4].Trim()));
                    }

                    dr["DIV_X"] = num;
                    // Grid counts describe cells, so there is one more point than cells along each
                    // side.
                    chk_row_count += (num + 1);

                    if (!int.TryParse(sArray[5].Trim(), out num))
                    {
                        throw new FormatException(
                            string.Format(
                                "グリッド数（南北）は半角整数で指定してください。 ［{0}］\r\n登録を中止します。",
                                sArray[5].Trim()));
                    }

                    dr["DIV_Y"] = num;
                    // The expected point total is (DIV_X + 1) × (DIV_Y + 1); DIV_X 10 and DIV_Y 5
                    // require 11 × 6 = 66 coordinate lines.
                    chk_row_count *= (num + 1);

                    // SQL作成
                    string query = string.Format(
                        "INSERT INTO RECEPTOR VALUES ({0}, {1}, '{2}', 1, '{3}', '{4}', '{5}', '{6}', 0, '{7}', '{8}', {9}, '{10}');",
                        projectID,
                        id,
                        dr["RECEPTOR_NAME"].ToString().Replace("'", "''"),
                        dr["GRID_X"],
                        dr["GRID_Y"],
                        dr["GRID_WIDTH"],
                        dr["GRID_HEIGHT"],
                        dr["DIV_X"],
                        dr["DIV_Y"],
                        Convert.ToBoolean(dr["ALTITUDE_F"]) ? 1 : 0,
                        DateTime.Now);
                    var queries = new List<string>();
                    queries.Add(query);

                    // This check runs after the query is built but before anything is executed, so
                    // a mismatch aborts the import with nothing written.
                    if (sqLen != chk_row_count)
                    {
                        throw new Exception(string.Format("1行目の計算点数［{0}］とグリッド分割数から算出される計算点数［{1}］が一致しません。\r\n登録を中止します。", sqLen, chk_row_count));
                    }

                    // 座標データ取得
                    // 4行目以降～
                    int i2 = 4;
                    colNames = new string[] { "X 座標", "Y 座標", "Z 座標", "標高" };
                    tableCol = new string[] { "X", "Y", "Z", "ALTITUDE" };

                    // Reads exactly sqLen coordinate lines; any lines after them are not read.
                    for (int irow = 0; irow < sqLen; irow++)
                    {
                        sArray = sr.ReadLine().Trim().Split(',');

                        dr = coordinates.NewRow();

                        // The four fields are parsed as doubles; the first one that fails stops
                        // the import and reports the file line number kept in i2.
                        for (int i = 0; i < 4; i++)
                        {
                            if (!double.TryParse(sArray[i], out dNum))
                            {
                                throw new FormatException(
                                    string.Format(
                                        "{0}行目：{1}は半角数値で指定してください。［{2}］\r\n登録を中止します。",
                                        i2,
                                        colNames[i],
                                        sArray[i]));
                            }
                            else
                            {
                                dr[tableCol[i]] = dNum;
                            }
                        }

                        // i2 starts at 4, the file line of the first point, so RECEPTOR_SQ = i2 -
                        // 3 numbers the points 1, 2, 3 and so on; grid points all take the name
                        // 'Grid'.
                        query = string.Format(@"INSERT INTO RECEPTOR_COORDINATES (RECEPTOR_ID, RECEPTOR_SQ, X, Y, Z, ALTITUDE, RECEPTOR_NAME, UPDATE_DATE) VALUES ({0}, {1}, '{2}', '{3}', '{4}', '{5}', 'Grid', '{6}');",
                            id,
                            i2 - 3,
                            dr["X"],
                            dr["Y"],
                            dr["Z"],
                            dr["ALTITUDE"],
                            DateTime.Now);
                        queries.Add(query);
                        i2++;
                    }

                    // エラーが発生した場合はトランザクション制御にてロールバックされる。
                    using (var db = DALROTRA.Common.GetDbInstance())
                    {
                        // All the inserts go to ExecuteQueries in a single call, after every line
                        // has been read and checked.
                        db.ExecuteQueries(queries.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown, so the caller's success message is
                // not shown.
                DALROTRA.Common.WriteExceptionLog(ex);
                throw;
            }
        }

        /// <summary>
        /// ユーザ任意計算点登録
        /// </summary>
        /// <param name="sFilePath">入力ファイルパス</param>
        /// <param name="projectID">プロジェクトID</param>
        /// <exception cref="System.Exception">座標データに不備。
        /// 登録済みの任意計算点名称と重複している。</exception>
        private void SetUserVoluntaryReceptor(string sFilePath, int projectID)
        {
            try
            {
                // 初期化＆スキーマ取得
                using (var ds = ResultComponent.GetReceptor(new int[] { -1 }, true))
                using (var receptor = ds.Tables["receptor"])
                using (var coordinates = ds.Tables["receptor_coordinates"])
                using (var sr = new StreamReader(sFilePath, System.Text.Encoding.Default))
                {
                    // 1行目取り出し
                    string[] sArray = sr.ReadLine().Trim().Split(',');

                    // 標高データフラグ
                    if (!int.TryParse(sArray[0], out var num))
                    {
                        throw new Exception(string.Format("標高データフラグは半角の\r\n0（使用しない）か\r\n1（使用する）で\r\n指定してください。［{0}］\r\n登録を中止します。", sArray[0]));
                    }

                    // As in the grid import, only 0 and 1 are accepted for the altitude flag.
                    if (num < 0 || 1 < num)
                    {
                        throw new Exception(string.Format("標高データフラグは半角の\r\n0（使用しない）か\r\n1（使用する）で\r\n指定してください。［{0}］\r\n登録を中止します。", num));
                    }

                    int alt_flag = num;

                    // 以下、各行の値を取得する処理

                    // 座標データ取得
                    string[] colNames = new string[] { "X 座標", "Y 座標", "Z 座標", "標高" };
                    string[] tableCol = new string[] { "X", "Y", "Z", "ALTITUDE" };

                    var queries = new List<string>();

                    // 座標用のテーブルを作る
                    using (DataTable tmpCoordinates = new DataTable())
                    {
                        // A temporary table holds every parsed line, so that points can be grouped
                        // by name before any SQL is built.
                        tmpCoordinates.Columns.Add("X");
                        tmpCoordinates.Columns.Add("Y");
                        tmpCoordinates.Columns.Add("Z");
                        tmpCoordinates.Columns.Add("ALTITUDE");
                        tmpCoordinates.Columns.Add("NAME");

                        int rowCount = 2;
                        // Peek returns -1 at end of file, so reading continues until the file
                        // ends; blank lines are skipped.
                        while (-1 < sr.Peek())
                        {
                            var str = sr.ReadLine().Trim();
                            if (0 < str.Length)
                            {
                                sArray = str.Split(',');
                                DataRow tmpRow = tmpCoordinates.NewRow();

                                double dNum;
                                for (var i = 0; i < 4; i++)
                                {
                                    // The first four fields must parse as doubles; the fifth field
                                    // is read as the receptor name.
                                    if (!double.TryParse(sArray[i], out dNum))
                                    {
                                        throw new FormatException(
                                            string.Format(
                                                "{0}行目：{1}は半角数値で指定してください。［{2}］\r\n登録を中止します。",
                                                rowCount,
                                                colNames[i],
                                                sArray[i]));
                                    }
                                    else
                                    {
                                        tmpRow[tableCol[i]] = dNum;
                                    }
                                }

                                // The name field decides which receptor the point belongs to when
                                // the lines are grouped below.
                                tmpRow["NAME"] = sArray[4];
                                tmpCoordinates.Rows.Add(tmpRow);
                                rowCount++;
                            }
                        }

                        // 計算点管理名をキーに、計算点毎にデータを分割して、テーブルデータを設定
                        int receptorId;
                        string query;

                        // 座標用のテーブルをグルーピングしつつ、内部でのIDを決める
                        Dictionary<string, int> dic = new Dictionary<string, int>();
                        // IDs for the new receptors start at GetMaxID's value and increase by one
                        // for each distinct name.
                        receptorId = DALROTRA.Common.GetMaxID(TableName.RECEPTOR);
                        // ToTable(true, "NAME") yields one row per distinct name, so names A and B
                        // with a start ID of m are given m and m + 1.
                        using (var tableView = tmpCoordinates.DefaultView)
                        using (var tableName = tableView.ToTable(true, "NAME"))
                        {
                            foreach (DataRow tmpDe in tableName.Rows)
                            {
                                // Any name that is already registered stops the import before any
                                // query runs.
                                var msg = DALROTRA.CheckValues.CheckDuplicateName(-1, TableName.RECEPTOR, tmpDe["NAME"].ToString());
                                if (0 < msg.Length)
                                {
                                    throw new Exception(
                                        "指定された計算点名は既に登録済みです。\r\n計算点名はシステム内で一意となるように設定してください。\r\n登録を中止します。");
                                }

                                // Names from ToTable are distinct, so each name gets its own ID
                                // here.
                                dic.Add(tmpDe["NAME"].ToString(), receptorId);
                                receptorId++;
                            }
                        }

                        // 計算点管理テーブルの出力
                        foreach (var key in dic.Keys)
                        {
                            // 「RECEPTOR」テーブルに登録
                            // 種類：任意（任意計算点の種類は、0始まり、1で設定する）
                            // 標高データフラグ：ファイルの指定値
                            query = string.Format("INSERT INTO RECEPTOR (PROJECT_ID, RECEPTOR_ID, RECEPTOR_NAME, GRID_F, ALTITUDE_F, UPDATE_DATE) VALUES ({0}, {1}, '{2}', 0, {3}, '{4}');",
                               projectID,
                               dic[key],
                               key.Replace("'", "''"),
                               alt_flag,
                               DateTime.Now);
                            queries.Add(query);

                            // 座標抽出
                            var tmpDatas = tmpCoordinates.Select(string.Format("NAME = '{0}'", key.Replace("'", "''")));

                            // 座標の登録
                            int i = 1;
                            // Point numbers restart at 1 for each receptor, so RECEPTOR_SQ counts
                            // within a name and not across the file.
                            foreach (var d in tmpDatas)
                            {
                                // 「RECEPTOR_COORDINATES」テーブル
                                query = string.Format("INSERT INTO RECEPTOR_COORDINATES (RECEPTOR_ID, RECEPTOR_SQ, X, Y, Z, ALTITUDE, RECEPTOR_NAME, UPDATE_DATE) VALUES ({0}, {1}, '{2}', '{3}', '{4}', '{5}', '{6}', '{7}');",
                                dic[key],
                                i,
                                d["X"],
                                d["Y"],
                                d["Z"],
                                d["ALTITUDE"],
                                d["NAME"].ToString().Replace("'", "''"),
                                DateTime.Now);
                                queries.Add(query);
                                i++;
                            }
                        }
                    }

                    // エラーが発生した場合はトランザクション制御にてロールバックされる。
                    using (var db = DALROTRA.Common.GetDbInstance())
                    {
                        // The receptor and coordinate inserts for all names go to ExecuteQueries
                        // in a single call, after every line has been checked.
                        db.ExecuteQueries(queries.ToArray());
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown, the same as in the grid import.
                DALROTRA.Common.WriteExceptionLog(ex);
                throw;
            }
        }

        /// <summary>
        /// ★一覧リサイズ
        /// </summary>
        /// <param name="sender">イベント発生源オブジェクト</param>
        /// <param name="e">実行時に処理系により生成されるイベント情報</param>
        private void ReceptorListView_Resize(object sender, EventArgs e)
        {
            // 最初のリストビューのカラムで実験的にリサイズで列の幅の変更を行う
            if (4 < ReceptorListView.Columns.Count)
            {
                // The first column takes the width left after the four 100-pixel columns; a list
                // 933 pixels wide gives it 533.
                int width = ReceptorListView.Width;
                ReceptorListView.Columns[0].Width = width - 400;
                ReceptorListView.Columns[1].Width = 100;
                ReceptorListView.Columns[2].Width = 100;
                ReceptorListView.Columns[3].Width = 100;
                ReceptorListView.Columns[4].Width = 100;

                // 偶数ならば背景色を変更する
                for (int i = 0; i < ReceptorListView.Items.Count; i++)
                {
                    // Items with even indexes (0, 2, 4 and so on) get GhostWhite; odd items keep
                    // whatever color they already have.
                    if ((i % 2) == 0)
                    {
                        ReceptorListView.Items[i].BackColor = Color.GhostWhite;
                    }
                }
            }
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only when disposing is true and it has been created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// 画面部品の初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.ReceptorUserInputButton = new Button();
            this.ReceptorRegistrationButton = new Button();
            this.ReceptorEditButton = new Button();
            this.ReceptorCopyButton = new Button();
            this.ReceptorDeleteButton = new Button();
            this.ReceptorExitButton = new Button();
            this.ReceptorListView = new ListView();
            this.label1 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();

            // tableLayoutPanel1
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 187F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 117F));
            this.tableLayoutPanel1.Controls.Add(this.ReceptorUserInputButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.ReceptorRegistrationButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.ReceptorEditButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.ReceptorCopyButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.ReceptorDeleteButton, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.ReceptorExitButton, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.ReceptorListView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new Size(933, 500);
            this.tableLayoutPanel1.TabIndex = 0;

            // ReceptorUserInputButton
            this.ReceptorUserInputButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.ReceptorUserInputButton.Location = new Point(3, 466);
            this.ReceptorUserInputButton.Name = "ReceptorUserInputButton";
            this.ReceptorUserInputButton.Size = new Size(181, 28);
            this.ReceptorUserInputButton.TabIndex = 0;
            this.ReceptorUserInputButton.Text = "ユーザ計算点ファイルの読み込み";
            this.ReceptorUserInputButton.UseVisualStyleBackColor = true;
            this.ReceptorUserInputButton.Click += new EventHandler(this.ReceptorUserInputButton_Click);

            // ReceptorRegistrationButton
            this.ReceptorRegistrationButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.ReceptorRegistrationButton.Location = new Point(351, 466);
            this.ReceptorRegistrationButton.Name = "ReceptorRegistrationButton";
            this.ReceptorRegistrationButton.Size = new Size(111, 28);
            this.ReceptorRegistrationButton.TabIndex = 1;
            this.ReceptorRegistrationButton.Text = "新規(&N)";
            this.ReceptorRegistrationButton.UseVisualStyleBackColor = true;
            this.ReceptorRegistrationButton.Click += new EventHandler(this.ReceptorRegistrationButton_Click);

            // ReceptorEditButton
            this.ReceptorEditButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.ReceptorEditButton.Location = new Point(468, 466);
            this.ReceptorEditButton.Name = "ReceptorEditButton";
            this.ReceptorEditButton.Size = new Size(111, 28);
            this.ReceptorEditButton.TabIndex = 2;
            this.ReceptorEditButton.Text = "編集(&E)";
            this.ReceptorEditButton.UseVisualStyleBackColor = true;
            this.ReceptorEditButton.Click += new EventHandler(this.ReceptorEditButton_Click);

            // ReceptorCopyButton
            this.ReceptorCopyButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.ReceptorCopyButton.Location = new Point(585, 466);
            this.ReceptorCopyButton.Name = "ReceptorCopyButton";
            this.ReceptorCopyButton.Size = new Size(111, 28);
            this.ReceptorCopyButton.TabIndex = 3;
            this.ReceptorCopyButton.Text = "複製(&C)";
            this.ReceptorCopyButton.UseVisualStyleBackColor = true;
            this.ReceptorCopyButton.Click += new EventHandler(this.ReceptorCopyButton_Click);

            // ReceptorDeleteButton
            this.ReceptorDeleteButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.ReceptorDeleteButton.Location = new Point(702, 466);
            this.ReceptorDeleteButton.Name = "ReceptorDeleteButton";
            this.ReceptorDeleteButton.Size = new Size(111, 28);
            this.ReceptorDeleteButton.TabIndex = 4;
            this.ReceptorDeleteButton.Text = "削除(&D)";
            this.ReceptorDeleteButton.UseVisualStyleBackColor = true;
            this.ReceptorDeleteButton.Click += new EventHandler(this.ReceptorDeleteButton_Click);

            // ReceptorExitButton
            this.ReceptorExitButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.ReceptorExitButton.Location = new Point(819, 466);
            this.ReceptorExitButton.Name = "ReceptorExitButton";
            this.ReceptorExitButton.Size = new Size(111, 28);
            this.ReceptorExitButton.TabIndex = 5;
            this.ReceptorExitButton.Text = "閉じる(&X)";
            this.ReceptorExitButton.UseVisualStyleBackColor = true;
            this.ReceptorExitButton.Click += new EventHandler(this.ReceptorExitButton_Click);

            // ReceptorListView
            this.tableLayoutPanel1.SetColumnSpan(this.ReceptorListView, 7);
            this.ReceptorListView.Dock = DockStyle.Fill;
            this.ReceptorListView.Location = new Point(3, 43);
            this.ReceptorListView.Name = "ReceptorListView";
            this.ReceptorListView.Size = new Size(927, 414);
            this.ReceptorListView.TabIndex = 6;
            this.ReceptorListView.UseCompatibleStateImageBehavior = false;
            this.ReceptorListView.ItemCheck += new ItemCheckEventHandler(this.ReceptorListView_ItemCheck);
            this.ReceptorListView.SelectedIndexChanged += new EventHandler(this.ReceptorListView_SelectedIndexChanged);
            this.ReceptorListView.DoubleClick += new EventHandler(this.ReceptorListView_DoubleClick);
            this.ReceptorListView.MouseClick += new MouseEventHandler(this.ReceptorListView_MouseClick);
            this.ReceptorListView.MouseDown += new MouseEventHandler(this.ReceptorListView_MouseDown);
            this.ReceptorListView.Resize += new EventHandler(this.ReceptorListView_Resize);

            // label1
            this.label1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 3);
            this.label1.Location = new Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(459, 15);
            this.label1.TabIndex = 7;
            this.label1.Text = "使用する計算点にチェックを入れてください";

            // ReceptorControl
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new Font("Yu Gothic UI", 9F);
            this.Name = "ReceptorControl";
            this.Size = new Size(933, 500);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
