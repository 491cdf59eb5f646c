/*
 * Shows the project's simulation cases in a three-level tree and lets the user open contour
 * results, export result lists, or restore a case's results from a context menu. The constructor
 * refreshes every case's setting hash and then builds the tree. Node tags carry the state and IDs
 * that the button and menu handlers later read back by climbing parent links. Selecting a node
 * switches the two action buttons between contour and list results. On load, receptor points
 * inside zero-size building outlines are marked by writing UPDATE statements to a temporary file
 * and running them in one batch.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;


namespace DALROTRA
{
    public partial class ResultControl : UserControl
    {
        /// <summary>
        /// Project whose cases are listed; set once in the constructor and used by the output and
        /// restore handlers.
        /// </summary>
        private int _projectID;
        /// <summary>
        /// Case picked by the last right-click on a calculated case; read by the restore menu
        /// handler.
        /// </summary>
        private int _caseID;
        /// <summary>
        /// True only between a right-button MouseDown and the MouseUp that consumes it.
        /// </summary>
        private bool isMouseDown = false;

        public ResultControl()
        {
            this.InitializeComponent();

            //タイトルフォント設定
            string fontname = Common.ReadSettingValue(SettingItem.SystemFont, null).ToString();
            // Size 9 in the configured family, replacing the font set in InitializeComponent.
            this.Font = new System.Drawing.Font(fontname, 9);

            //計算結果ツリービューを生成する
            this._projectID = ProjectInfo.ProjectID;

            //計算ケースのSetting Hash計算
            string sql = $"SELECT CASE_ID FROM SIMULATION WHERE PROJECT_ID = {ProjectInfo.ProjectID}";
            // Hashes are recalculated for every case of the project before the tree is built,
            // because RefreshResultTreeView labels each case by comparing SETTING_HASH with
            // RESULT_HASH.
            using (IDatabase db = Common.GetDbInstance(null))
            {
                using (DataSet ds = db.SelectData(sql, "Table"))
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        Common.CalculateSettingHash2(Convert.ToInt32(row[0]), true);
                    }
                }
            }

            //計算結果一覧を更新する
            this.RefreshResultTreeView(this._projectID);

            // Nothing is selected yet, so both actions start disabled; AfterSelect enables one of
            // them for a result leaf.
            this.ResultViewButton.Enabled = false;
            this.ResultOutputButton.Enabled = false;
        }

        //任意のノードが選択されたときのイベントハンドラ
        private void ResultTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.ResultTreeView.Nodes.Count == 0)
            {
                //計算結果が無いとき
                this.ResultViewButton.Enabled = false;
                this.ResultOutputButton.Enabled = false;
                return;
            }
            else
            {
                // Level 0 is a case, level 1 a result group, level 2 a single result; only level 2
                // can be viewed or exported.
                switch (this.ResultTreeView.SelectedNode.Level)
                {
                    case 0:
                    case 1:
                        //計算結果以外が選択されたとき
                        this.ResultViewButton.Enabled = false;
                        this.ResultOutputButton.Enabled = false;
                        return;
                    case 2:
                        break;
                    default:
                        // The tree built by RefreshResultTreeView has at most three levels, so
                        // this branch leaves the buttons as they are.
                        return;
                }

                //0:コンター 1:計算結果リスト
                int parentType = Convert.ToInt32(e.Node.Parent.Tag);

                // Group tag 0 marks contours and 1 marks lists, so exactly one button is enabled:
                // a contour leaf enables viewing, a list leaf enables output.
                this.ResultViewButton.Enabled = parentType == 0 ? true : false;
                this.ResultOutputButton.Enabled = parentType == 0 ? false : true;
            }
        }

        //計算結果ツリービューを更新する
        private void RefreshResultTreeView(int projectID)
        {
            // The tree is rebuilt from scratch on every call; nothing from the old tree is kept.
            this.ResultTreeView.Nodes.Clear();

            using (IDatabase db = Common.GetDbInstance(null))
            {
                //点源名の一覧
                Dictionary<int, string> pointNames = new Dictionary<int, string>();
                string query = $"SELECT POINT_ID, POINT_NAME FROM POINT_SOURCE WHERE PROJECT_ID = {projectID};";
                using (DataSet ds = db.SelectData(query, "Table"))
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Names are looked up by ID when a long-term case lists results per
                        // source; Add throws if an ID repeats.
                        pointNames.Add(Convert.ToInt32(row["POINT_ID"]), row["POINT_NAME"].ToString());
                    }
                }

                //線源名の一覧
                Dictionary<int, string> lineNames = new Dictionary<int, string>();
                query = $"SELECT LINE_ID, LINE_NAME FROM LINE_SOURCE WHERE PROJECT_ID = {projectID};";
                using (DataSet ds = db.SelectData(query, "Table"))
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lineNames.Add(Convert.ToInt32(row["LINE_ID"]), row["LINE_NAME"].ToString());
                    }
                }

                //計算ケースの一覧
                query = $"SELECT CASE_ID, CASE_NAME, TERM_F, SETTING_HASH, RESULT_HASH FROM SIMULATION WHERE PROJECT_ID = {projectID} ORDER BY CASE_ID desc;";
                // Cases come newest first (highest CASE_ID). Each case node's tag is the string
                // "state:caseID", which the handlers split on ':'.
                using (DataSet caseSet = db.SelectData(query, "SIMULATION"))
                {
                    foreach (DataRow caseRow in caseSet.Tables["SIMULATION"].Rows)
                    {
                        int caseID = Convert.ToInt32(caseRow["CASE_ID"]);

                        //-1:未計算 0:計算済み 1:計算後に設定変更あり
                        int state = 1;
                        // 計算条件の保存（CalculationComponent.SubmitChangeSimulation）は未計算の RESULT_HASH を '' で書くため、空も未計算とする
                        if (caseRow["SETTING_HASH"].Equals(DBNull.Value) || caseRow["RESULT_HASH"].ToString().Length == 0)
                        {
                            // A null RESULT_HASH also reaches here, because DBNull.ToString()
                            // returns an empty string.
                            state = -1;
                        }
                        else if (caseRow["SETTING_HASH"].Equals(caseRow["RESULT_HASH"]))
                        {
                            // Both values are compared as objects, which for two strings is a
                            // value comparison: "ab12" and "ab12" give state 0, while "ab12" and
                            // "ab13" keep state 1.
                            state = 0;
                        }

                        TreeNode caseNode;
                        if (state == -1)
                        {
                            caseNode = new TreeNode($"{caseRow["CASE_NAME"].ToString()}［未計算］");
                            caseNode.Tag = $"{state}:{caseID}";
                            this.ResultTreeView.Nodes.Add(caseNode);
                            // An uncalculated case gets no children, so it cannot be viewed or
                            // exported, and MouseUp will not offer the restore menu for it.
                            continue;
                        }

                        List<TreeNode> caseChildren = new List<TreeNode>();

                        //コンター
                        List<TreeNode> contourNodes = new List<TreeNode>();
                        // Only rows with SOURCE_TYPE 0 and SOURCE_ID 0 become contour leaves; each
                        // leaf's tag is RESULT_ID as a string, which ResultViewButton_Click
                        // converts back to an integer.
                        query = $"SELECT CASE_ID, RESULT_ID, RESULT_NAME FROM RESULT WHERE CASE_ID = {caseID} AND SOURCE_TYPE = 0 AND SOURCE_ID = 0 ORDER BY RESULT_ID asc;";
                        using (DataSet ds = db.SelectData(query, "Table"))
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                TreeNode resultNode = new TreeNode(row["RESULT_NAME"].ToString());
                                resultNode.Tag = row["RESULT_ID"].ToString();
                                contourNodes.Add(resultNode);
                            }
                        }

                        TreeNode contourNode = new TreeNode("コンター", contourNodes.ToArray());
                        // The contour group is added even when it has no leaves; its integer tag 0
                        // is what AfterSelect tests.
                        contourNode.Tag = 0;
                        caseChildren.Add(contourNode);

                        //計算結果リスト
                        List<TreeNode> listNodes = new List<TreeNode>();
                        query = $"SELECT * FROM S_PARAMETER WHERE CASE_ID = {caseID};";
                        using (DataSet ds = db.SelectData(query, "Table"))
                        {
                            // S_PARAMETER rows are split by ITEM; for source rows the VALUE column
                            // holds a source ID.
                            DataRow[] pointRows = ds.Tables[0].Select("ITEM = 'POINT_SOURCE'");
                            DataRow[] lineRows = ds.Tables[0].Select("ITEM = 'LINE_SOURCE'");
                            bool termF = Convert.ToBoolean(caseRow["TERM_F"]);

                            //長期計算の結果区分
                            int ltResult = -999;
                            // A long-term case must carry an integer LT_RESULT row; otherwise the
                            // exception ends the whole refresh, and when called from the
                            // constructor it ends construction.
                            if (termF)
                            {
                                DataRow[] ltRows = ds.Tables[0].Select("ITEM = 'LT_RESULT'");
                                if (ltRows.Length == 0)
                                {
                                    throw new Exception("長期計算結果フラグが設定されていません。");
                                }

                                if (!int.TryParse(ltRows[0]["VALUE"].ToString(), out ltResult))
                                {
                                    throw new Exception("長期計算結果フラグに整数以外の値が設定されています。");
                                }
                            }

                            // Short-term cases and LT_RESULT 0 give one combined leaf per source
                            // kind, tagged 0; LT_RESULT 1 gives one leaf per source, tagged with
                            // its ID; any other value leaves the list group empty.
                            if (!termF || ltResult == 0)
                            {
                                //発生源の種類ごとにまとめて出力
                                if (pointRows.Length != 0)
                                {
                                    TreeNode allPointNode = new TreeNode("全点源");
                                    allPointNode.Tag = 0;
                                    listNodes.Add(allPointNode);
                                }

                                if (lineRows.Length != 0)
                                {
                                    TreeNode allLineNode = new TreeNode("全線源");
                                    allLineNode.Tag = 0;
                                    listNodes.Add(allLineNode);
                                }
                            }
                            else if (ltResult == 1)
                            {
                                //発生源ごとに出力
                                foreach (DataRow row in pointRows)
                                {
                                    int pointID = Convert.ToInt32(row["VALUE"]);
                                    // The ID must exist among the project's POINT_SOURCE rows, or
                                    // the dictionary lookup throws KeyNotFoundException.
                                    TreeNode pointNode = new TreeNode(pointNames[pointID]);
                                    pointNode.Tag = pointID;
                                    listNodes.Add(pointNode);
                                }

                                foreach (DataRow row in lineRows)
                                {
                                    int lineID = Convert.ToInt32(row["VALUE"]);
                                    // Same rule as for points, against the project's LINE_SOURCE
                                    // rows.
                                    TreeNode lineNode = new TreeNode(lineNames[lineID]);
                                    lineNode.Tag = lineID;
                                    listNodes.Add(lineNode);
                                }
                            }
                        }

                        TreeNode listNode = new TreeNode("計算結果リスト", listNodes.ToArray());
                        // The list group always follows the contour group and is tagged 1.
                        listNode.Tag = 1;
                        caseChildren.Add(listNode);

                        // State 1 appends a note that settings changed after calculation; this
                        // becomes part of the node text, which other handlers read as the case
                        // name.
                        caseNode = new TreeNode($"{caseRow["CASE_NAME"].ToString()}{(state == 1 ? "（計算後設定が変更されています）" : "")}", caseChildren.ToArray());
                        caseNode.Tag = $"{state}:{caseID}";
                        this.ResultTreeView.Nodes.Add(caseNode);
                    }
                }
            }
        }

        //計算結果表示ボタンが押されたときのイベントハンドラ
        private void ResultViewButton_Click(object sender, EventArgs e)
        {
            //計算ケースのインデックス取得
            int caseID = Convert.ToInt32(ResultTreeView.SelectedNode.Parent.Parent.Tag.ToString().Split(':')[1]);

            //計算ケース名取得
            string caseName = ResultTreeView.SelectedNode.Parent.Parent.Text;

            //計算結果のインデックス取得
            int resultID = Convert.ToInt32(ResultTreeView.SelectedNode.Tag);
            //計算結果名取得
            string resultName = ResultTreeView.SelectedNode.Text;

            //マップメーカー呼び出し
            using (MapMake fMap = new MapMake(MapType.ResultView, caseID.ToString(), resultID))
            {
                // Case ID and name come from the grandparent case node: a tag "0:12" gives case
                // 12, and the name is the node text, so a state 1 case shows its changed-settings
                // note in this title.
                fMap.Text = $"GARVOLIX-LIS version {Properties.Resources.Version} ［計算結果］{caseName}：{resultName}";
                // The host form stays hidden while the map dialog runs modally and is shown again
                // once ShowDialog returns.
                this.FindForm().Hide();                
                fMap.WindowState = FormWindowState.Maximized;
                fMap.ShowDialog();
                this.FindForm().Show();
            }                
        }

        //テキスト出力ボタンが押されたときのイベントハンドラ
        private void ResultOutputButton_Click(object sender, EventArgs e)
        {
            string caseName = "", sourceName = "", resultname = "";
            // A level 0 selection keeps these defaults, so empty names and case ID -1 are passed
            // on.
            int caseId = -1;

            //2022/10/15 現行の処理では、計算結果リスト出力 ＝ 単一計算ケースの出力  であるため、メソッドを呼び出す前にcase名、sourceID、caseIDを決定している
            //2022/10/21 計算結果出力を単一の計算ケースに対して行うように変更したため、単独の計算ケースでの出力のみ利用可能
            if (ResultTreeView.SelectedNode.Level == 1)
            {
                // At level 1 the whole group is exported: the case name is the case node text and
                // sourceName stays empty.
                caseName = ResultTreeView.SelectedNode.Parent.Text;
                resultname = ResultTreeView.SelectedNode.Text;

                //CaseIDが参照できるようにする
                caseId = Convert.ToInt32(ResultTreeView.SelectedNode.Parent.Tag.ToString().Split(':')[1]);

            }
            else if (ResultTreeView.SelectedNode.Level == 2)
            {
                // At level 2 the leaf is a source or all-sources entry under its group, and the
                // case name is read from SIMULATION rather than the node text, so it carries no
                // state note.
                resultname = ResultTreeView.SelectedNode.Parent.Text;
                sourceName = ResultTreeView.SelectedNode.Text;
                caseId = Convert.ToInt32(ResultTreeView.SelectedNode.Parent.Parent.Tag.ToString().Split(':')[1]);

                string query = $"SELECT CASE_NAME FROM SIMULATION WHERE CASE_ID = {caseId}";
                using (IDatabase db = Common.GetDbInstance(null))
                {
                    caseName = db.ExecuteScalar(query).ToString();
                }
            }

            //計算結果出力処理呼び出し //ここでは1つの計算ケースのみで計算結果を保存
            ResultComponent.ResultOutput(caseName, resultname, sourceName, this._projectID, caseId, ProjectInfo.ProjectName);

            //ボタン調整
            if (ResultTreeView.SelectedNode != null && ResultTreeView.SelectedNode.Level == 1)
            {
                // After output, View stays enabled only for a level 1 selection and Output only
                // for a level 2 selection.
                ResultViewButton.Enabled = true;
            }
            else
            {
                ResultViewButton.Enabled = false;
            }

            if (ResultTreeView.SelectedNode != null && ResultTreeView.SelectedNode.Level == 2)
            {
                ResultOutputButton.Enabled = true;
            }
            else
            {
                ResultOutputButton.Enabled = false;
            }
        }

        //終了ボタンが押されたときのイベントハンドラ
        private void ExitBbutton_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not just the form hosting this control.
            Application.Exit();
        }

        //フォームロード時のイベントハンドラ
        private void ResultControl_Load(object sender, EventArgs e)
        {
            // Runs after the constructor has built the tree; site flags are rewritten in the
            // database each time the control loads.
            UpdateSiteFlags();
        }

        //敷地内フラグ更新処理
        private static void UpdateSiteFlags()
        {
            //Query
            string query;

            //tmpファイル取得
            string tmpFile = Common.CreateTmpFile();

            #region   旧MainForm.MakeTablesForSettingテーブル

            // Statements go to a temporary UTF-8 file (code page 65001, opened for appending) and
            // are run together by ExecuteQueries after the writer's using block has closed the
            // file.
            using (IDatabase db = Common.GetDbInstance(null))
            {
                using (StreamWriter sw = new StreamWriter(tmpFile, true, System.Text.Encoding.GetEncoding(65001)))
                {

                    //----クエリの作成に使うための情報（IDなど）を先に取得しておく

                    //敷地内のレセプタ
                    query = $"SELECT RECEPTOR_ID FROM RECEPTOR WHERE PROJECT_ID = {ProjectInfo.ProjectID}";
                    List<int> receptorIDList = new List<int>();
                    using (DataSet ds = db.SelectData(query, "Table"))
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            receptorIDList.Add(Convert.ToInt32(row["RECEPTOR_ID"]));
                            // Every coordinate of every project receptor is first set to SITE_F 1;
                            // these lines come before all SITE_F 0 lines, so when the file runs in
                            // order the later per-point updates win.
                            sw.WriteLine(
                                $"UPDATE RECEPTOR_COORDINATES SET SITE_F = 1 WHERE RECEPTOR_ID = {Convert.ToInt32(row["RECEPTOR_ID"])}");
                        }
                    }

                    //高さが０の建物が持つ建物図形のID
                    query =
                        $"SELECT BUILDING_ID FROM BUILDING WHERE PROJECT_ID = {ProjectInfo.ProjectID} AND BUILDING_HEIGHT = 0 AND BUILDING_WIDTH = 0";
                    // Only buildings with both height and width 0 serve as site outlines.
                    List<int> buildingIDList = new List<int>();
                    using (DataSet ds = db.SelectData(query, "Table"))
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            buildingIDList.Add(Convert.ToInt32(row["BUILDING_ID"]));
                        }
                    }

                    foreach (int buildingID in buildingIDList)
                    {

                        List<PointD> bldg = new List<PointD>();
                        // Polygon vertices are the coordinates with CONVERT_F 0 in BUILDING_SQ
                        // order; IsInsideBoundary treats them as a closed ring.
                        query = $"SELECT X, Y FROM BUILDING_COORDINATES WHERE BUILDING_ID = {buildingID} AND CONVERT_F = 0 ORDER BY BUILDING_SQ";
                        using (DataSet ds = db.SelectData(query, "Table"))
                        {
                            foreach (DataRow row in ds.Tables[0].Rows)
                            {
                                bldg.Add(new PointD(Convert.ToDouble(row["X"]), Convert.ToDouble(row["Y"])));
                            }
                        }
                            
                            
                        //建物の包絡領域を求める
                        query = $"SELECT min(cast(X as DOUBLE)) as XMIN, min(cast(Y as DOUBLE)) as YMIN, max(cast(X as DOUBLE)) as XMAX, max(cast(Y as DOUBLE)) as YMAX FROM BUILDING_COORDINATES WHERE BUILDING_ID = {buildingID}";
                        // The bounding box comes from all of the building's coordinates and acts
                        // as a coarse filter before the exact polygon test.
                        Dictionary<string, object> dic = db.SelectUniqueRecord(query);

                        foreach (int receptorID in receptorIDList)
                        {
                            //包絡領域内のレセプタ座標を抽出
                            query = $"SELECT RECEPTOR_SQ, cast(X as DOUBLE) as X, cast(Y as DOUBLE) as Y  " +
                                $"FROM RECEPTOR_COORDINATES " +
                                $"WHERE RECEPTOR_ID = {receptorID} " +
                                $"AND {Convert.ToDouble(dic["XMIN"])} < cast(X as DOUBLE) AND cast(X as DOUBLE) < {Convert.ToDouble(dic["XMAX"])} " +
                                $"AND {Convert.ToDouble(dic["YMIN"])} < cast(Y as DOUBLE) AND cast(Y as DOUBLE) < {Convert.ToDouble(dic["YMAX"])}";
                            // The box bounds are strict, so receptor points lying exactly on the
                            // box edge are never tested and keep SITE_F 1.
                            using (DataSet ds = db.SelectData(query, "Table"))
                            {
                                foreach (DataRow row in ds.Tables[0].Rows)
                                {                                
                                    // A point strictly inside the outline is marked SITE_F 0; a
                                    // point on an edge counts as outside and keeps 1.
                                    if (IsInsideBoundary(new PointD(Convert.ToDouble(row["X"]), Convert.ToDouble(row["Y"])), bldg.ToArray()))
                                    {
                                        query = $"UPDATE RECEPTOR_COORDINATES SET SITE_F = 0 WHERE RECEPTOR_ID = {receptorID} AND RECEPTOR_SQ = {Convert.ToInt32(row["RECEPTOR_SQ"])}";
                                        sw.WriteLine(query);
                                    }
                                }
                            }
                        }
                    }
                }

                // The temporary file is deleted only after ExecuteQueries returns.
                db.ExecuteQueries(tmpFile);
                System.IO.File.Delete(tmpFile);
            }

            #endregion
        }

        //指定した面が、建物の内側にあるか判定
        private static bool IsInsideBoundary(PointD pt, PointD[] polygon)
        {
            // Sums the signed angle each edge subtends at pt; the total is near ±2π inside and
            // near 0 outside. Example: square (0,0),(2,0),(2,2),(0,2) with pt (1,1) gives four
            // angles of π/2, total 2π, so true; pt (3,1) gives a total near 0, so false.
            double sumAngle = 0.0;

            // (i + 1) % j wraps the last vertex back to the first, closing the ring; an empty
            // polygon skips the loop and returns false.
            for (int j = polygon.Length, i = 0; i < j; i++)
            {
                PointD p1 = new PointD(polygon[i].X - pt.X, polygon[i].Y - pt.Y);
                PointD p2 = new PointD(polygon[(i + 1) % j].X - pt.X, polygon[(i + 1) % j].Y - pt.Y);

                if (IsOnLine(pt, polygon[i], polygon[(i + 1) % j]))
                {
                    // A point on any edge returns false at once, before the angle sum is finished.
                    return false;
                }
                
                double cross = (p1.X * p2.Y) - (p1.Y * p2.X);
                double dot = (p1.X * p2.X) + (p1.Y * p2.Y);

                // Atan2 of cross and dot yields the signed angle from p1 to p2, in the range -π to
                // π.
                sumAngle += Math.Atan2(cross, dot);  // 偏角を加算
            }

            // The 0.0001 threshold absorbs floating-point rounding in the near-zero total of an
            // outside point.
            if (Math.Abs(sumAngle) >= 0.0001)
            {
                // 0でないならば、領域内外チェック
                return true;  // 領域内
            }

            return false;  //領域外                
        }

        /// <summary>
        /// A point is on the segment when its vector from the start points the same way as the
        /// segment (dot product exactly equal to the product of lengths) and it is no farther from
        /// the start than the end is. Example: start (0,0), end (4,0): (2,0) gives 8 = 2×4 and 2 ≤
        /// 4, true; (5,0) gives 20 = 5×4 but 5 &gt; 4, false; (-1,0) gives -4 ≠ 4, false.
        /// </summary>
        private static bool IsOnLine(PointD ptd, PointD spt, PointD ept)
        {
            double ds = Math.Sqrt(Math.Pow(ept.X - spt.X, 2) + Math.Pow(ept.Y - spt.Y, 2));/*始点終点の距離D, POW:二乗の計算*/
            double ts = Math.Sqrt(Math.Pow(ptd.X - spt.X, 2) + Math.Pow(ptd.Y - spt.Y, 2));/*始点から太郎への距離T*/
            bool result = ((ept.X - spt.X) * (ptd.X - spt.X) + (ept.Y - spt.Y) * (ptd.Y - spt.Y) == ts * ds)/*始点太郎ベクトルと始点終点ベクトルの内積が距離の積に等しい*/
                            && ts <= ds;/*始点から太郎への距離が始点終点の距離より短いことを確認し直線上を太郎が歩いてるか判定する*/
            return result;
        }

        //マウスボタンが押されたときのイベントハンドラ
        private void ResultTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            //押下された位置のノードを選択状態とする
            this.ResultTreeView.SelectedNode = this.ResultTreeView.GetNodeAt(e.X, e.Y);
            // Selecting the node under the cursor makes right-clicks select too; a click away from
            // any node leaves no selection, so both actions are disabled.
            if (this.ResultTreeView.SelectedNode == null)
            {
                this.ResultViewButton.Enabled = false;
                this.ResultOutputButton.Enabled = false;
            }

            //ノードが右クリックされたとき
            if (e.Button == MouseButtons.Right)
            {
                // Only a right press arms MouseUp to show the context menu.
                this.isMouseDown = true;
            }
            else
            {
                this.isMouseDown = false;
            }
        }

        //マウスボタンが離されたときのイベントハンドラ
        private void ResultTreeView_MouseUp(object sender, MouseEventArgs e)
        {
            // A release without a matching right press is ignored.
            if (!this.isMouseDown)
            {
                return;
            }

            //選択されているノードがあるとき
            if (this.ResultTreeView.SelectedNode != null)
            {
                TreeNode node = this.ResultTreeView.SelectedNode;
                string[] tag = new string[0];

                // Whatever level was right-clicked, the case node's "state:caseID" tag is found by
                // climbing to level 0; the menu is shown only for states 0 and 1, and _caseID is
                // then set for the menu handler.
                switch (node.Level)
                {
                    case 0:
                        tag = node.Tag.ToString().Split(':');
                        break;
                    case 1:
                        tag = node.Parent.Tag.ToString().Split(':');
                        break;
                    case 2:
                        tag = node.Parent.Parent.Tag.ToString().Split(':');
                        break;
                    default:
                        // Not reached with the tree built here, which has only levels 0 to 2.
                        break;
                }

                //計算が実行済みかどうかを判定
                if (Convert.ToInt32(tag[0]) > -1)
                {
                    //コンテキストメニューを表示
                    this.ResultContextMenuStrip.Show(this, new System.Drawing.Point(e.X, e.Y));
                    //計算ケースのインデックス取得
                    this._caseID = Convert.ToInt32(tag[1]);
                }
            }

            // Disarmed so the next release needs a fresh right press.
            this.isMouseDown = false;
        }

        //計算結果をRESULTテーブルから復元するを選択したときのイベントハンドラ
        private void ResultContextMenuStrip_Click(object sender, EventArgs e)
        {
            // Target folder is ResultFolder, then project name, then case name: with ResultFolder
            // "results", project "P1" and case "C1", SQLite's || concatenation yields "P1\C1" and
            // Path.Combine gives "results\P1\C1".
            string projectDirectory = Common.ReadSettingValue(SettingItem.ResultFolder, null).ToString();

            string query = $"SELECT P.PROJECT_NAME || '\\' || S.CASE_NAME FROM SIMULATION S LEFT JOIN PROJECT P USING(PROJECT_ID) WHERE S.PROJECT_ID = {this._projectID} AND CASE_ID = {this._caseID}";
            using (IDatabase db = Common.GetDbInstance(null))
            {
                // This handler is attached to the strip's Click, so any click on the menu restores
                // results for the _caseID chosen in MouseUp.
                object scalar = db.ExecuteScalar(query);
                string targetdir = Path.Combine(projectDirectory, scalar.ToString());

                //DBから計算結果リストを作成
                ResultFile.RestoreResult(this._caseID, targetdir);
            }
        }
    }
}
